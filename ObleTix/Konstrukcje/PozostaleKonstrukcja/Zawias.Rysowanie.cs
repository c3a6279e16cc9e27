/*
 * Produces a hinge drawing as one DXF block picture. RysujZawias maps the mounting type to an
 * angle and two mounting labels, then builds the block name from them. It then uses reflection to
 * find a private geometry method whose name encodes the hinge kind, angle, mounting or opening
 * direction, and space, and binds that method to the GetObiektyGraficzne delegate.
 * GetObiektyZawiasu calls the delegate, mirrors each primitive and moves it to the insertion
 * point, and wraps the result in a single Obrazek. A combination with no matching geometry method
 * still yields an Obrazek, only with no primitives.
 */
using ObleTix.Rysunek;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Windows;

namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    public partial class Zawias : ElementyKonstrukcjiInny
    {
        /// <summary>
        /// Goes into both the block name and the method name using invariant culture. A value of
        /// 57.5 appears as "57.5" in the block name and as "57_5" in the method name.
        /// </summary>
        public double PrzestrzenNaZawias { get; internal set; }

        /// <summary>
        /// Used in names only when the mounting type is zawiasy180, replacing the mounting text.
        /// </summary>
        public KierunkiOtwierania KierunekOtwierania { get; set; }
        /// <summary>
        /// Considered only for zawiasy90; every other mounting type ignores it.
        /// </summary>
        public bool ZawiasWspawany { get; set; }

        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            return RysujZawias();
        }

        /// <summary>
        /// The delegate has to be bound before GetObiektyZawiasu runs, because that method reads
        /// whatever GetObiektyGraficzne holds at that moment.
        /// </summary>
        private List<ObiektRysunku> RysujZawias()
        {
            int kat;
            string montaz, montazNazwaBloku;

            // montaz is the token used in geometry method names, and montazNazwaBloku is the
            // wording used in the DXF block name. Each case sets both together with the angle.
            switch (typMontazu)
            {
                // Only this case branches on ZawiasWspawany. A welded hinge gives "Wspawany", and
                // otherwise it falls back to the foot-mounted labels.
                case TypMontazuFurtkaBrama.zawiasy90:
                    kat = 90;
                    if (ZawiasWspawany)
                    {
                        montaz = "Wspawany";
                        montazNazwaBloku = "wspawany";
                    }
                    else
                    {
                        montaz = "Stopa";
                        montazNazwaBloku = "na stopie";
                    }
                    break;

                // This is the only case that gives 180. Further on, the opening direction replaces
                // the mounting text in both names.
                case TypMontazuFurtkaBrama.zawiasy180:
                    kat = 180;
                    montaz = "Stopa";
                    montazNazwaBloku = "na stopie";
                    break;

                case TypMontazuFurtkaBrama.listwyCeownikowe:
                    kat = 90;
                    montaz = "Listwa";
                    montazNazwaBloku = "pod listwę";
                    break;

                case TypMontazuFurtkaBrama.zawiasyWklejane:
                    kat = 90;
                    montaz = "Kotwa";
                    montazNazwaBloku = "pod kotwę";
                    break;

                // All three pin-type mountings share one label, so they resolve to the same block
                // name and geometry method.
                case TypMontazuFurtkaBrama.zawiasyTrzpieniowe:
                case TypMontazuFurtkaBrama.zawiasyTrzpienioweWklejane:
                case TypMontazuFurtkaBrama.slupekMurkowy:
                    kat = 90;
                    montaz = "trzpieniowy";
                    montazNazwaBloku = "trzpieniowy";
                    break;

                // Any other mounting type is drawn like a foot-mounted 90 degree hinge.
                default:
                    kat = 90;
                    montaz = "Stopa";
                    montazNazwaBloku = "na stopie";
                    break;
            }

            // For rodzajZawiasu M16, angle 90, foot mounting and space 57.5, this gives "Zawias
            // M16 90 na stopie Widok 57.5mm".
            string nazwaBlokuDxf = GetNazwaBlokuDxf(montazNazwaBloku, kat);

            UstawDelegatGenerowaniaElementowZawiasu(rodzajZawiasu.ToString(), kat, montaz, PrzestrzenNaZawias);
            return GetObiektyZawiasu(nazwaBlokuDxf);
        }


        /// <summary>
        /// The block name has the form "Zawias {kind} {angle} {side or mounting} Widok {space}mm",
        /// with the space written in invariant culture so the decimal separator is always a dot.
        /// </summary>
        private string GetNazwaBlokuDxf(string montazNazwaBloku, int kat)
        {
            string nazwaBloku;
            // For 180 degree hinges the montazNazwaBloku argument is ignored and the opening
            // direction is written in its place.
            if (typMontazu == TypMontazuFurtkaBrama.zawiasy180)
            {
                string strona = (this.KierunekOtwierania == KierunkiOtwierania.DoPosesji) ? "do posesji" : "na ulicę";
                nazwaBloku = String.Format("Zawias {0} {1} {2} Widok {3}mm", this.rodzajZawiasu, kat, strona, PrzestrzenNaZawias.ToString(CultureInfo.InvariantCulture));

            }
            else
            {
                nazwaBloku = String.Format("Zawias {0} {1} {2} Widok {3}mm", this.rodzajZawiasu, kat, montazNazwaBloku, PrzestrzenNaZawias.ToString(CultureInfo.InvariantCulture));
            }

            return nazwaBloku;
        }

        /// <summary>
        /// Turns the bound geometry into one Obrazek. If no delegate is bound, the list stays empty
        /// and an Obrazek is still returned under the block name.
        /// </summary>
        private List<ObiektRysunku> GetObiektyZawiasu(string nazwaBlokuDxf)
        {
            List<ObiektRysunku> prymitywZawiasu = new List<ObiektRysunku>();
            if (GetObiektyGraficzne != null)
            {
                prymitywZawiasu = GetObiektyGraficzne();
            }

            foreach (var obiekt in prymitywZawiasu)
            {
                // Every primitive is mirrored about the X axis. For right-hand hinges it is also
                // mirrored about the Y axis, and only after both reflections is it translated, so
                // the mirroring happens around the local origin of the geometry.
                obiekt.OdbicieLustrzaneWzdluzOsiX();

                if (this.ZawiasyPrawe)
                {
                    obiekt.OdbicieLustrzaneWzdluzOsiY();
                }

                // Translation comes last so that the insertion point itself is not mirrored.
                obiekt.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y);
            }

            Obrazek o = new Obrazek(prymitywZawiasu, nazwaBlokuDxf);
            // Carries the right-hand mirroring into the DXF output as a flag on the block.
            o.OdbicieLustrzaneWDXF = this.ZawiasyPrawe;
            // The block insertion point uses the negated Y, while the primitives above were moved
            // by the unnegated point.
            o.PunktWstawienia = new Point(this.pktWstawienia.X, -this.pktWstawienia.Y);

            return new List<ObiektRysunku>() { o };
        }

        /// <summary>
        /// Resets the delegate and then binds at most one geometry method, found purely by its
        /// name. A name with no matching method leaves the delegate null.
        /// </summary>
        private void UstawDelegatGenerowaniaElementowZawiasu(string rodzajZawiasu, int kat, string montaz, double przestrzen)
        {
            // Clearing first ensures that geometry from a previous call cannot leak into a
            // combination that has no method.
            GetObiektyGraficzne = null;
            string nazwaMetody = string.Empty;

            if (kat == 90)
            {
                // With M16, 90, Stopa and 57.5, this builds
                // "GetObiektyGraficzne_M16_90_Stopa_57_5". Dots are replaced because a method name
                // cannot contain them.
                nazwaMetody = String.Format("GetObiektyGraficzne_{0}_{1}_{2}_{3}", rodzajZawiasu, kat, montaz, przestrzen.ToString(CultureInfo.InvariantCulture).Replace(".", "_"));
            }
            else if(kat == 180)
            {
                // The opening direction goes in through its enum name, giving for example
                // "GetObiektyGraficzne_M16_180_DoPosesji_57_5".
                nazwaMetody = String.Format("GetObiektyGraficzne_{0}_{1}_{2}_{3}", rodzajZawiasu, kat, this.KierunekOtwierania, przestrzen.ToString(CultureInfo.InvariantCulture).Replace(".", "_"));
            }

            // Looks up only non-public instance methods on the runtime type, by exact name.
            MethodInfo mi = GetType().GetMethod(nazwaMetody, BindingFlags.NonPublic | BindingFlags.Instance);
            if (mi != null)
            {
                // Because throwOnBindFailure is false, a method with a non-matching signature
                // produces null instead of an exception, and the delegate then stays null.
                GetObiektyGraficzne += (Func<List<ObiektRysunku>>)Delegate.CreateDelegate(typeof(Func<List<ObiektRysunku>>), this, mi, false);
            }
        }

        /// <summary>
        /// Local geometry for the M16, 90 degree, foot-mounted, 57.5 combination, centred on the
        /// origin before the transformations in GetObiektyZawiasu. It is reached only through its
        /// name, so renaming it silently leaves this combination with an empty drawing.
        /// </summary>
        private List<ObiektRysunku> GetObiektyGraficzne_M16_90_Stopa_57_5()
        {
            return new List<ObiektRysunku>()
            {
                new Linia(new Point(10.9999999999709, 8), new Point(19.6435935394111, 8), false),
                new Linia(new Point(19.6435935394111, 8), new Point(19.6435935394111, -8), false),
                new Linia(new Point(19.6435935394111, -8), new Point(10.9999999999709, -8), false),
                new Linia(new Point(0, -8), new Point(-18.5000000000437, -8), false),
                new Linia(new Point(-20.5000000000437, 4), new Point(-20.5000000000437, -4), false),
                new Linia(new Point(-18.5000000000437, 8), new Point(-18.5000000000437, -8), false),
                new Linia(new Point(-20.5000000000437, 4), new Point(-18.5000000000437, 8), false),
                new Linia(new Point(-18.5000000000437, -8), new Point(-20.5000000000437, -4), false),
                new Linia(new Point(15.0999999998749, 8), new Point(15.0999999998749, -8), false),
                new Linia(new Point(17.499999999869, 8), new Point(17.499999999869, -8), false),
                new Linia(new Point(20.104571675387, 8.75), new Point(46.895428324613, 8.75), false),
                new Linia(new Point(26.5, 11.25), new Point(40.5, 11.25), false),
                new Linia(new Point(46.895428324613, -8.75), new Point(20.104571675387, -8.75), false),
                new Linia(new Point(25.3184659140243, -8.75), new Point(25.3184659140243, 8.75), false),
                new Linia(new Point(41.6815340859757, -8.75), new Point(41.6815340859757, 8.75), false),
                new Luk(new Point(33.5, 0), new Point(19.6435935394567, -8.0000000000134), new Point(20.1045716754039, -8.75000000003481), 16, 3.66519142918906, 3.72021970449149, 0.055028275302432),
                new Luk(new Point(33.5, 0), new Point(46.8954283245961, -8.75000000003482), new Point(46.8954283245961, 8.75000000003482), 16, 5.70455825627789, 0.578627050901699, 1.1572541018034),
                new Luk(new Point(33.5, 0), new Point(20.1045716754039, 8.75000000003481), new Point(19.6435935394567, 8.00000000001341), 16, 2.56296560268809, 2.61799387799053, 0.055028275302432),
                new Linia(new Point(29.5, 12.0999999999999), new Point(37.5, 12.0999999999999), false),
                new Linia(new Point(26.5, 11.25), new Point(26.5, 8.75), false),
                new Linia(new Point(40.5, 11.25), new Point(40.5, 8.75), false),
                new Linia(new Point(29.5, 12.0999999999999), new Point(29.5, 11.25), false),
                new Linia(new Point(37.5, 12.0999999999999), new Point(37.5, 11.25), false),
                new Linia(new Point(26.5, -11.25), new Point(40.5, -11.25), false),
                new Linia(new Point(29.5, -12.0999999999999), new Point(37.5, -12.0999999999999), false),
                new Linia(new Point(26.5, -11.25), new Point(26.5, -8.75), false),
                new Linia(new Point(40.5, -11.25), new Point(40.5, -8.75), false),
                new Linia(new Point(29.5, -12.0999999999999), new Point(29.5, -11.25), false),
                new Linia(new Point(37.5, -12.0999999999999), new Point(37.5, -11.25), false),
                new Linia(new Point(24.75, 18), new Point(42.25, 18), false),
                new Linia(new Point(24.75, 27.5), new Point(42.25, 27.5), false),
                new Linia(new Point(24.75, 27.5), new Point(24.75, 18), false),
                new Linia(new Point(42.25, 27.5), new Point(42.25, 18), false),
                new Luk(new Point(33.5, 27.5), new Point(40.5, 27.5), new Point(26.5, 27.5), 7, 0, 3.14159265358979, 3.14159265358979),
                new Linia(new Point(24.75, -18), new Point(42.25, -18), false),
                new Linia(new Point(24.75, -27.5), new Point(42.25, -27.5), false),
                new Linia(new Point(24.75, -27.5), new Point(24.75, -18), false),
                new Linia(new Point(42.25, -27.5), new Point(42.25, -18), false),
                new Luk(new Point(33.5, -27.5), new Point(26.5, -27.5), new Point(40.5, -27.5), 7, 3.14159265358979, 0, 3.14159265358979),
                new Linia(new Point(0, 37.5), new Point(0, -37.5), false),
                new Linia(new Point(0, -37.5), new Point(4, -37.5), false),
                new Linia(new Point(4, -37.5), new Point(4, 37.5), false),
                new Linia(new Point(4, 37.5), new Point(0, 37.5), false),
                new Linia(new Point(4, 10.0000000000223), new Point(4, -10.0000000000223), false),
                new Linia(new Point(33.5, -37.9499999999998), new Point(33.5, 37.9500000000003), false),
                new Linia(new Point(21.5, 18), new Point(49.25, 18), false),
                new Linia(new Point(21.5, 12.5), new Point(49.25, 12.5), false),
                new Linia(new Point(21.5, 12.5), new Point(49.25, 12.5), false),
                new Luk(new Point(49.25, 9.75000000000045), new Point(57.5000000000005, 9.75000000000045), new Point(49.25, 18.0000000000009), 8.25000000000045, 0, 1.5707963267949, 1.5707963267949),
                new Luk(new Point(49.25, 9.75000000000045), new Point(51.9999999999995, 9.75000000000045), new Point(49.25, 12.5), 2.74999999999955, 0, 1.5707963267949, 1.5707963267949),
                new Linia(new Point(57.5, 9.75000000000045), new Point(57.5, -9.75000000000045), false),
                new Linia(new Point(52, 9.75000000000045), new Point(52, -9.75000000000045), false),
                new Linia(new Point(49.25, -18), new Point(21.5, -18), false),
                new Linia(new Point(49.25, -12.5), new Point(21.5, -12.5), false),
                new Luk(new Point(49.25, -9.75000000000045), new Point(49.25, -12.5), new Point(51.9999999999995, -9.75000000000045), 2.74999999999955, 4.71238898038469, 0, 1.5707963267949),
                new Luk(new Point(49.25, -9.75000000000045), new Point(49.25, -18.0000000000009), new Point(57.5000000000005, -9.75000000000045), 8.25000000000045, 4.71238898038469, 0, 1.5707963267949),
                new Linia(new Point(21.5, -18), new Point(21.4999999999854, -12.4999999999995), false),
                new Linia(new Point(21.4999999999854, 12.5000000000005), new Point(21.5, 18), false),
                new Linia(new Point(-18.5000000000437, 8), new Point(0, 8), false),
                new Linia(new Point(10.9999999999709, 10.0000000000223), new Point(10.9999999999709, -10.0000000000223), false),
                new Linia(new Point(10, 13.5), new Point(5, 13.5), false),
                new Linia(new Point(10, -13.5), new Point(5, -13.5), false),
                new Luk(new Point(25.625, 0), new Point(4.99999999999914, 6.49999999999728), new Point(4.99999999999914, -6.49999999999728), 21.625, 2.83629399679939, 3.44689131038019, 0.610597313580797),
                new Luk(new Point(-10.6250000006112, 0), new Point(9.99999999999148, -6.50000000002705), new Point(9.99999999999148, 6.50000000002705), 21.6250000005829, 5.97788665039624, 0.305298656783346, 0.610597313566693),
                new Luk(new Point(4.37499999989814, -10.0000000000223), new Point(9.9999999999979, -13.5), new Point(9.99999999999519, -6.50000000004022), 6.62500000007293, 5.72658598918017, 0.556599318000184, 1.1131986359996),
                new Linia(new Point(10, -6.5), new Point(5, -6.5), false),
                new Luk(new Point(10.6250000001019, -10.0000000000223), new Point(5.00000000001054, -6.500000000031), new Point(5.00000000000919, -13.5000000000114), 6.62500000007293, 2.58499333558797, 3.69819197159123, 1.11319863600326),
                new Linia(new Point(10, 13.5), new Point(5, 13.5), false),
                new Luk(new Point(4.37499999989814, 10.0000000000223), new Point(9.99999999999519, 6.50000000004022), new Point(9.9999999999979, 13.5), 6.62500000007293, 5.7265859891794, 0.556599317999412, 1.1131986359996),
                new Linia(new Point(10, 6.5), new Point(5, 6.5), false),
                new Luk(new Point(10.6250000001019, 10.0000000000223), new Point(5.00000000000919, 13.5000000000114), new Point(5.00000000001054, 6.50000000003101), 6.62500000007293, 2.58499333558836, 3.69819197159162, 1.11319863600326),
                new Linia(new Point(61.3999999999942, -1.36424205265939e-12), new Point(-24.3999999999796, 4.54747350886464e-13), false),
                new Linia(new Point(12.6999999998807, 8), new Point(12.6999999998807, -8), false)
            };
        }

        #region Enumy
        /// <summary>
        /// When the property is never set, it holds the enum's zero value, DoPosesji, so the "do
        /// posesji" wording is used.
        /// </summary>
        public enum KierunkiOtwierania
        {
            DoPosesji,
            NaUlice
        }
        #endregion
    }
}
