/*
 * Builds the drawing of a gate catch part (keeper, strike or pull handle) as one Obrazek block,
 * choosing its geometry from the lock type and whether an electric strike is fitted.
 * GetListaPrymitywow calls RysujChwytak, which dispatches to one variant method. Each variant
 * first sets the shared deltaY field, either directly or through a small wrapper, and then builds
 * its primitives in local coordinates. It mirrors them according to zamekPoPrawej and shifts them
 * by pktWstawienia plus or minus deltaY. Finally it wraps them in an Obrazek whose insertion point
 * uses the same offset with Y negated.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    class ChwytakFurtki : ElementyKonstrukcjiInny
    {
        /// <summary>
        /// Layer name set on every returned Obrazek. The closed profile shapes inside the GNS and
        /// electric-strike variants set their own "PROFILE" layer instead.
        /// </summary>
        private readonly string nazwaWarstwy = "0";
        /// <summary>
        /// Read together with czyElektrozaczep in RysujChwytak to pick the variant. A combination
        /// with no matching branch yields an empty list, so nothing is drawn.
        /// </summary>
        public RodzajZamka rodzajZamka;
        /// <summary>
        /// Base point of the part. Each variant shifts every primitive by its X and by its Y
        /// adjusted with deltaY.
        /// </summary>
        public Point pktWstawienia;
        /// <summary>
        /// When false, every primitive is also passed through OdbicieLustrzaneWzdluzOsiY, and the
        /// Obrazek gets OdbicieLustrzaneWDXF set to true.
        /// </summary>
        public bool zamekPoPrawej;
        public bool czyElektrozaczep;

        /// <summary>
        /// Only RysujZderzakFORTYLOCK reads these two heights. The difference between them, minus
        /// deltaY, sets how far the outline reaches above the local origin.
        /// </summary>
        public double wysokoscAntabySodalit;
        public double wysokoscWstawieniaKlamkiSodalit;

        /// <summary>
        /// Vertical offset for the current variant. Because it is a field rather than a parameter,
        /// RysujChwytakElektoraczep and RysujChwytakLocinoxElektro draw correctly only after their
        /// wrapper has set it. Calling them directly would reuse whatever value the previous call
        /// left behind.
        /// </summary>
        private double deltaY;

        /// <summary>
        /// Rebuilds the whole drawing from the current field values on every call; nothing is
        /// cached between calls.
        /// </summary>
        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            return RysujChwytak();
        }

        private List<ObiektRysunku> RysujChwytak()
        {
            // FORTYLOCK is handled only with an electric strike. A FORTYLOCK lock without one
            // matches no branch and falls through to the empty list.
            if (rodzajZamka == RodzajZamka.FORTYLOCK && czyElektrozaczep)
            {
                return RysujZderzakFORTYLOCK();
            }

            if (rodzajZamka == RodzajZamka.GNS && !czyElektrozaczep)
            {
                return RysujChwytakGNSReczna();
            }

            if (rodzajZamka == RodzajZamka.GNS && czyElektrozaczep)
            {
                return RysujChwytakGNSElektrozaczep();
            }

            // LAKQ and LAKY share the same Locinox geometry. This manual case is tested before the
            // electric case below.
            if ((rodzajZamka == RodzajZamka.LAKQ || rodzajZamka == RodzajZamka.LAKY) && !czyElektrozaczep)
            {
                return RysujChwytakLocinoxReczna();
            }

            if (rodzajZamka == RodzajZamka.LAKQ || rodzajZamka == RodzajZamka.LAKY)
            {
                if (czyElektrozaczep)
                {
                    return RysujChwytakLocinoxElektrozaczep();
                }
            }

            // Reached for lock types with no branch here and for FORTYLOCK without an electric
            // strike.
            return new List<ObiektRysunku>();
        }

        private List<ObiektRysunku> RysujChwytakLocinoxReczna()
        {
            // Example: with pktWstawienia (100, 500), the primitives are shifted by (100, 590) and
            // the insertion point becomes (100, -590).
            deltaY = 90;

            // Rectangle 58 wide and 190 tall, from y -37.5 to 152.5, drawn to the left of x = 0.
            List<ObiektRysunku> listaZderzak = new List<ObiektRysunku>
            {
                new Linia(new Point(0, 152.5), new Point(0, -37.5)),
                new Linia(new Point(0, 152.5), new Point(-58, 152.5)),
                new Linia(new Point(-58, 152.5), new Point(-58, -37.5)),
                new Linia(new Point(-58, -37.5), new Point(0, -37.5)),

                //obrys otworu na gałki
                new Linia(new Point(-48, 152.5), new Point(-48, -37.5)),

            };

            // Both mirrors are applied while the primitives are still in local coordinates around
            // (0, 0). The shift to pktWstawienia is done last.
            foreach (ObiektRysunku obiekt in listaZderzak)
            {
                obiekt.OdbicieLustrzaneWzdluzOsiX();
                if (!zamekPoPrawej)
                    obiekt.OdbicieLustrzaneWzdluzOsiY();
                obiekt.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y + deltaY);
            }

            // PunktWstawienia repeats the translation offset with Y negated, and
            // OdbicieLustrzaneWDXF follows the same left/right flag as the per-primitive
            // mirroring.
            Obrazek zderzak = new Obrazek(listaZderzak, "zderzak Locinox SHKL QF")
            {
                OdbicieLustrzaneWDXF = !zamekPoPrawej,
                PunktWstawienia = new Point(pktWstawienia.X, -(pktWstawienia.Y + deltaY)),
                NazwaWarstwyDXF = nazwaWarstwy
            };

            return new List<ObiektRysunku> { zderzak };
        }

        private List<ObiektRysunku> RysujChwytakGNSReczna()
        {
            // Example: pktWstawienia (100, 500) gives a shift of (100, 642.5) and an insertion
            // point of (100, -642.5).
            deltaY = 142.5;
            // Closed rectangle 37.5 wide and 300 tall, from y -27.5 to 272.5, placed on the
            // "PROFILE" layer rather than nazwaWarstwy.
            Ksztalt profilZderzaka = new Ksztalt(true, true, 0);
            profilZderzaka.DodajDoObwiedni(new Linia(new Point(-37.5, -27.5), new Point(0, -27.5)));
            profilZderzaka.DodajDoObwiedni(new Linia(new Point(0, -27.5), new Point(0, 272.5)));
            profilZderzaka.DodajDoObwiedni(new Linia(new Point(0, 272.5), new Point(-37.5, 272.5)));
            profilZderzaka.DodajDoObwiedni(new Linia(new Point(-37.5, 272.5), new Point(-37.5, -27.5)));
            profilZderzaka.NazwaWarstwyDXF = "PROFILE";


            // Two radius-4 circles sit near the ends at y -10 and y 255. The outline then runs
            // from x 0 out to x -55, with 90-degree arcs of radius 10 at each bend.
            List<ObiektRysunku> listaZderzak = new List<ObiektRysunku>
            {

                new Luk(new Point(-33.5000000000291, -9.99999999999636), 4, true),
                new Luk(new Point(-33.5000000000291, 255.000000000004), 4, true),

                new Linia(new Point(-45.0000000000291, -27.4999999999964), new Point(-2.91038304567337E-11, -27.4999999999964)),
                new Linia(new Point(-2.91038304567337E-11, -27.4999999999964), new Point(-2.91038304567337E-11, 272.5)),
                new Linia(new Point(-2.91038304567337E-11, 272.5), new Point(-45.0000000000291, 272.500000000004)),
                new Luk(((new Point(-45.0000000000291, 262.500000000004))), new Point(-45.0000000000291, 272.500000000004), new Point(-55.0000000000291, 262.500000000004), 10, MathUtils.StopnieNaRadiany(90), MathUtils.StopnieNaRadiany(180), MathUtils.StopnieNaRadiany(90)),
                new Linia(((new Point(-55.0000000000291, 262.500000000004))), new Point(-55.0000000000291, 247.500000000004)),
                new Luk(((new Point(-45.0000000000291, 247.500000000004))), new Point(-55.0000000000291, 247.500000000004), new Point(-45.0000000000291, 237.500000000004), 10, MathUtils.StopnieNaRadiany(180), MathUtils.StopnieNaRadiany(270), MathUtils.StopnieNaRadiany(90)),
                new Linia(((new Point(-45.0000000000291, 237.500000000004))), new Point(-40.0000000000291, 237.500000000004)),
                new Luk(((new Point(-40.0000000000291, 227.500000000004))), new Point(-30.0000000000291, 227.500000000004), new Point(-40.0000000000291, 237.500000000004), 10, MathUtils.StopnieNaRadiany(0), MathUtils.StopnieNaRadiany(90), MathUtils.StopnieNaRadiany(90)),
                new Linia(((new Point(-30.0000000000291, 227.500000000004))), new Point(-30.0000000000291, 17.5000000000036)),
                new Luk(((new Point(-40.0000000000291, 17.5000000000036))), new Point(-40.0000000000291, 7.50000000000364), new Point(-30.0000000000291, 17.5000000000036), 10, MathUtils.StopnieNaRadiany(270), MathUtils.StopnieNaRadiany(0), MathUtils.StopnieNaRadiany(90)),
                new Linia(((new Point(-40.0000000000291, 7.50000000000364))), new Point(-45.0000000000291, 7.50000000000364)),
                new Luk(((new Point(-45.0000000000291, -2.49999999999636))), new Point(-45.0000000000291, 7.50000000000364), new Point(-55.0000000000291, -2.49999999999636), 10, MathUtils.StopnieNaRadiany(90), MathUtils.StopnieNaRadiany(180), MathUtils.StopnieNaRadiany(90)),
                new Linia(((new Point(-55.0000000000291, -2.49999999999636))), new Point(-55.0000000000291, -17.4999999999964)),
                new Luk(((new Point(-45.0000000000291, -17.4999999999964))), new Point(-55.0000000000291, -17.4999999999964), new Point(-45.0000000000291, -27.4999999999964), 10, MathUtils.StopnieNaRadiany(180), MathUtils.StopnieNaRadiany(270), MathUtils.StopnieNaRadiany(90))

            };

            // Inserted at index 0 so the profile is the first element of the block and goes
            // through the same mirror-and-shift loop as the other primitives.
            listaZderzak.Insert(0, profilZderzaka);

            foreach (ObiektRysunku obiekt in listaZderzak)
            {
                obiekt.OdbicieLustrzaneWzdluzOsiX();
                if (!zamekPoPrawej)
                    obiekt.OdbicieLustrzaneWzdluzOsiY();
                obiekt.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y + deltaY);
            }

            Obrazek zderzak = new Obrazek(listaZderzak, "zderzak ElneFen do furtki widok")
            {
                OdbicieLustrzaneWDXF = !zamekPoPrawej,
                PunktWstawienia = new Point(pktWstawienia.X, -(pktWstawienia.Y + deltaY)),
                NazwaWarstwyDXF = nazwaWarstwy
            };

            return new List<ObiektRysunku> { zderzak };
        }

        private List<ObiektRysunku> RysujChwytakLocinoxElektrozaczep()
        {
            // Sets the offset that RysujChwytakLocinoxElektro reads; this assignment must come
            // before the call.
            deltaY = 151;
            return RysujChwytakLocinoxElektro();
        }

        private List<ObiektRysunku> RysujChwytakGNSElektrozaczep()
        {
            // Sets the offset that RysujChwytakElektoraczep reads; this assignment must come
            // before the call.
            deltaY = 141.5;
            return RysujChwytakElektoraczep();
        }

        /// <summary>
        /// Shared geometry reached only through RysujChwytakGNSElektrozaczep, so deltaY is 141.5
        /// whenever it runs.
        /// </summary>
        private List<ObiektRysunku> RysujChwytakElektoraczep()
        {
            double profilXMin = -32;
            double profilXMax = 0;
            // The base span is padded by 3.0 at both ends: -53.5 - 3.0 = -56.5 and 270.5 + 3.0 =
            // 273.5. The resulting profile is 32 wide and 330 tall.
            double profilYMin = -53.5 - 3.0;
            double profilYMax = 270.5 + 3.0;

            Ksztalt profilElektrozaczepa = new Ksztalt(true, true, 0);
            profilElektrozaczepa.DodajDoObwiedni(new Linia(new Point(profilXMin, profilYMin), new Point(profilXMax, profilYMin)));
            profilElektrozaczepa.DodajDoObwiedni(new Linia(new Point(profilXMax, profilYMin), new Point(profilXMax, profilYMax)));
            profilElektrozaczepa.DodajDoObwiedni(new Linia(new Point(profilXMax, profilYMax), new Point(profilXMin, profilYMax)));
            profilElektrozaczepa.DodajDoObwiedni(new Linia(new Point(profilXMin, profilYMax), new Point(profilXMin, profilYMin)));
            profilElektrozaczepa.NazwaWarstwyDXF = "PROFILE";




            // The same four variables are reused for a second rectangle, x -42 to -32 and y -53.5
            // to 270.5. It is 10 wide and shares the x = -32 edge with the first.
            profilXMin = -32 - 10;
            profilXMax = 0 - 32;
            profilYMin = -53.5;
            profilYMax = 270.5;
            Ksztalt profilZderzaka = new Ksztalt(true, true, 0);
            profilZderzaka.DodajDoObwiedni(new Linia(new Point(profilXMin, profilYMin), new Point(profilXMax, profilYMin)));
            profilZderzaka.DodajDoObwiedni(new Linia(new Point(profilXMax, profilYMin), new Point(profilXMax, profilYMax)));
            profilZderzaka.DodajDoObwiedni(new Linia(new Point(profilXMax, profilYMax), new Point(profilXMin, profilYMax)));
            profilZderzaka.DodajDoObwiedni(new Linia(new Point(profilXMin, profilYMax), new Point(profilXMin, profilYMin)));
            profilZderzaka.NazwaWarstwyDXF = "PROFILE";

            // Remaining outline reaching out to x -72, with radius-10 arcs at the bends, plus two
            // radius-4.5 holes at y -34.5 and y 251.5.
            List<ObiektRysunku> listaZderzak = new List<ObiektRysunku>
            {
                new Linia(new Point(-32, -56.5), new Point(-32, 269)),
                new Linia(new Point(0, -56.5), new Point(0, 273.5)),
                new Linia(new Point(-40, -52), new Point(-32, -52)),
                new Linia(new Point(-32, -56.5), new Point(0, -56.5)),
                new Linia(new Point(-40, 269), new Point(-32, 269)),
                new Linia(new Point(-32, 273.5), new Point(0, 273.5)),
                new Linia(new Point(-32, 269), new Point(-32, 273.5)),
                new Linia(new Point(-32, -56.5), new Point(-32, 269)),
                new Linia(new Point(0, -56.5), new Point(0, 273.5)),

                new Luk(((new Point(-62, -42))), new Point(-72, -42), new Point(-62, -52), 10, MathUtils.StopnieNaRadiany(180), MathUtils.StopnieNaRadiany(270), MathUtils.StopnieNaRadiany(90)),
                new Linia(new Point(-72, 244), new Point(-72, 259)),
                new Luk(((new Point(-62, 244))), new Point(-72, 244), new Point(-62, 234), 10, MathUtils.StopnieNaRadiany(180), MathUtils.StopnieNaRadiany(270), MathUtils.StopnieNaRadiany(90)),
                new Luk(((new Point(-62, 259))), new Point(-62, 269), new Point(-72, 259), 10, MathUtils.StopnieNaRadiany(90), MathUtils.StopnieNaRadiany(180), MathUtils.StopnieNaRadiany(90)),

                new Linia(new Point(-47, -16.9999999999709), new Point(-47, 234)),

                new Linia(new Point(-62, -52), new Point(-32, -52)),
                new Linia(new Point(-32, -56.5), new Point(0, -56.5)),
                new Linia(new Point(-62, 269), new Point(-32, 269)),
                new Linia(new Point(-72, -42), new Point(-72, -27)),
                new Luk(((new Point(-62, -27))), new Point(-62,-17), new Point(-72, -27), 10, MathUtils.StopnieNaRadiany(90), MathUtils.StopnieNaRadiany(180), MathUtils.StopnieNaRadiany(90)),

                new Linia(new Point(-32, 273.5), new Point(0, 273.5)),
                new Linia(new Point(-32, 269), new Point(-32, 273.5)),
                new Linia(new Point(-47, 234), new Point(-62, 234)),
                new Linia(new Point(-62, -17), new Point(-47, -16.9999999999709)),

                new Luk(new Point(-52.5, -34.5), 4.5, true),
                new Luk(new Point(-52.5, 251.5), 4.5, true),


            };

            // Both shapes are inserted at index 0, so after these two lines profilZderzaka is
            // first and profilElektrozaczepa second. Swapping the lines swaps that order in the
            // block.
            listaZderzak.Insert(0, profilElektrozaczepa);
            listaZderzak.Insert(0, profilZderzaka);

            foreach (ObiektRysunku obiekt in listaZderzak)
            {
                obiekt.OdbicieLustrzaneWzdluzOsiX();
                if (!zamekPoPrawej)
                    obiekt.OdbicieLustrzaneWzdluzOsiY();
                obiekt.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y + deltaY);
            }

            Obrazek zderzak = new Obrazek(listaZderzak, "zderzak ElneFen z elektrozaczepem widok")
            {
                OdbicieLustrzaneWDXF = !zamekPoPrawej,
                PunktWstawienia = new Point(pktWstawienia.X, -(pktWstawienia.Y + deltaY)),
                NazwaWarstwyDXF = nazwaWarstwy
            };

            return new List<ObiektRysunku> { zderzak };
        }


        /// <summary>
        /// Reads deltaY, which RysujChwytakLocinoxElektrozaczep sets to 151. The geometry is a
        /// 32-wide, 310-tall rectangle (y -15 to 295) with an outline at x -57 using radius-5 arcs,
        /// and two radius-4.5 holes at y 0 and y 280.
        /// </summary>
        private List<ObiektRysunku> RysujChwytakLocinoxElektro()
        {
            List<ObiektRysunku> listaZderzak = new List<ObiektRysunku>
            {
                new Linia(new Point(0, 295), new Point(-32, 295)),
                new Linia(new Point(0, -15), new Point(-32, -15)),
                new Linia(new Point(0, 295), new Point(0, -15)),
                new Linia(new Point(-32, 295), new Point(-32, -15)),
                new Linia(new Point(-57, 285.000000000015), new Point(-57, -5)),
                new Luk(((new Point(-52, -5))), new Point(-57, -5), new Point(-52, -10), 5, MathUtils.StopnieNaRadiany(180), MathUtils.StopnieNaRadiany(270), MathUtils.StopnieNaRadiany(90)),
                new Luk(((new Point(-52, 285.000000000015))), new Point(-52, 290.000000000015), new Point(-57, 285.000000000015), 5, MathUtils.StopnieNaRadiany(90), MathUtils.StopnieNaRadiany(180), MathUtils.StopnieNaRadiany(90)),
                new Linia(new Point(-52, 290), new Point(-32, 290)),

                new Luk(new Point(-42.5, 0), 4.5, true),
                new Linia(new Point(-32, 173.721251240437), new Point(-32,174.506331595185)),
                new Linia(new Point(-32, -10), new Point(-52, -10)),

                new Luk(new Point(-42.5, 280), 4.5, true),
            };

            foreach (ObiektRysunku obiekt in listaZderzak)
            {
                obiekt.OdbicieLustrzaneWzdluzOsiX();
                if (!zamekPoPrawej)
                    obiekt.OdbicieLustrzaneWzdluzOsiY();
                obiekt.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y + deltaY);
            }

            // Like the other variants, the insertion point mirrors the translation offset with Y
            // negated.
            Obrazek zderzak = new Obrazek(listaZderzak, "zderzak Locinox elektrozaczep")
            {
                OdbicieLustrzaneWDXF = !zamekPoPrawej,
                PunktWstawienia = new Point(pktWstawienia.X, -(pktWstawienia.Y + deltaY)),
                NazwaWarstwyDXF = nazwaWarstwy
            };

            return new List<ObiektRysunku> { zderzak };
        }

        private List<ObiektRysunku> RysujZderzakFORTYLOCK()
        {


            // Negative, and subtracted instead of added further down, so the shift is
            // pktWstawienia.Y + 45. The outline heights below also use -deltaY, which adds 45.
            deltaY = -45;
            List<ObiektRysunku> listaZderzak = new List<ObiektRysunku>();

            Ksztalt antaba = new Ksztalt(true);
            // Example: with wysokoscAntabySodalit 1200 and wysokoscWstawieniaKlamkiSodalit 1000,
            // the top is 1200 - 1000 + 45 = 245 and the bottom is -1000 + 45 = -955. The path runs
            // from (0,0) up to (0,245), across to x 65, down to -955, back to x 0, and then up to
            // (0,-100).
            antaba.DodajDoObwiedni(new Linia(new Point(0,0), new Point(0,wysokoscAntabySodalit-wysokoscWstawieniaKlamkiSodalit - deltaY)));
            antaba.DodajDoObwiedni(new Linia(new Point(0,wysokoscAntabySodalit-wysokoscWstawieniaKlamkiSodalit - deltaY), new Point(65,wysokoscAntabySodalit-wysokoscWstawieniaKlamkiSodalit - deltaY)));
            antaba.DodajDoObwiedni(new Linia(new Point(65,wysokoscAntabySodalit-wysokoscWstawieniaKlamkiSodalit - deltaY), new Point(65,-wysokoscWstawieniaKlamkiSodalit + 45)));
            antaba.DodajDoObwiedni(new Linia(new Point(65,-wysokoscWstawieniaKlamkiSodalit + 45), new Point(0,-wysokoscWstawieniaKlamkiSodalit + 45)));
            antaba.DodajDoObwiedni(new Linia(new Point(0,-wysokoscWstawieniaKlamkiSodalit + 45), new Point(0,-100)));
            listaZderzak.Add(antaba);


            Ksztalt plytka = new Ksztalt(true);
            plytka.DodajDoObwiedni(new Linia(new Point(0, 0), new Point(0, wysokoscAntabySodalit - wysokoscWstawieniaKlamkiSodalit - deltaY)));
            plytka.DodajDoObwiedni(new Linia(new Point(0, wysokoscAntabySodalit - wysokoscWstawieniaKlamkiSodalit - deltaY), new Point(65, wysokoscAntabySodalit - wysokoscWstawieniaKlamkiSodalit - deltaY)));
            plytka.DodajDoObwiedni(new Linia(new Point(65, wysokoscAntabySodalit - wysokoscWstawieniaKlamkiSodalit - deltaY), new Point(65, -wysokoscWstawieniaKlamkiSodalit + 45)));
            plytka.DodajDoObwiedni(new Linia(new Point(65, -wysokoscWstawieniaKlamkiSodalit + 45), new Point(0, -wysokoscWstawieniaKlamkiSodalit + 45)));
            plytka.DodajDoObwiedni(new Linia(new Point(0, -wysokoscWstawieniaKlamkiSodalit + 45), new Point(0, -100)));
            listaZderzak.Add(plytka);

            // These arcs and lines bridge the x = 0 edge between y -100 and y 0. They bulge out to
            // x 20, with radius-5 corners between y about -95.2 and -5.2, and join the edge
            // through two arcs of radius about 5.26.
            listaZderzak.Add(new Luk(new Point(5.25921077118274, -100.322105849122), new Point(3.99999999995213, -95.2147372322475), new Point(5.83018078259556E-11, -100.214737232187), 5.26030664077806, 1.81252328136472, 3.12118014138183, 1.30865686001711));
            listaZderzak.Add(new Linia(new Point(3.99999999994198, -95.2147372322333), new Point(15.0000000000584, -95.2147372322078)));
            listaZderzak.Add(new Luk(((new Point(15.0000000000584, -90.2147372322078))), new Point(15.0000000000584, -95.2147372322078), new Point(20.0000000000584, -90.2147372322078), 5, MathUtils.StopnieNaRadiany(270), MathUtils.StopnieNaRadiany(0), MathUtils.StopnieNaRadiany(90)));
            listaZderzak.Add(new Linia(((new Point(20.0000000000584, -90.2147372322078))), new Point(20.0000000000584, -10.2147372322078)));
            listaZderzak.Add(new Luk(((new Point(15.0000000000584, -10.2147372322078))), new Point(20.0000000000584, -10.2147372322078), new Point(15.0000000000584, -5.2147372322078), 5, MathUtils.StopnieNaRadiany(0), MathUtils.StopnieNaRadiany(90), MathUtils.StopnieNaRadiany(90)));
            listaZderzak.Add(new Linia(((new Point(15.0000000000584, -5.2147372322078))), new Point(4.00000000005841, -5.2147372322078)));
            listaZderzak.Add(new Luk(new Point(5.25921077124096, -0.10736861523938), new Point(3.71658259723517E-11, -0.214737232209213), new Point(3.99999999999564, -5.21473723219232), 5.26030664085812, 3.16200516580412, 4.47066202581574, 1.30865686001162));

            foreach (ObiektRysunku obiekt in listaZderzak)
            {
                obiekt.OdbicieLustrzaneWzdluzOsiX();
                if (!zamekPoPrawej)
                    obiekt.OdbicieLustrzaneWzdluzOsiY();
                // Uses minus deltaY, so with pktWstawienia (100, 500) the shift is (100, 545).
                obiekt.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y - deltaY);
            }

            // The insertion point uses the same offset negated, for example (100, -545) for
            // pktWstawienia (100, 500).
            Obrazek zderzak = new Obrazek(listaZderzak, "antaba sodalit widok")
            {
                OdbicieLustrzaneWDXF = !zamekPoPrawej,
                PunktWstawienia = new Point(pktWstawienia.X, -(pktWstawienia.Y - deltaY)),
                NazwaWarstwyDXF = nazwaWarstwy
            };

            return new List<ObiektRysunku> { zderzak };
        }
    }
}
