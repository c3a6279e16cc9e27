/*
 * Works out how many horizontal infill profiles fit into a fence panel, gate or wicket of a given
 * height, and reports the count either as standard, when the spacing arithmetic comes out exact,
 * or as non-standard. Each Policz* entry point first stores the usable height in the shared
 * Hprofile field, then calls the counting helpers that read it, and finally mirrors its result
 * into the ileProfili and ileProfiliNiestandardowych fields as well as the returned tuple. In the
 * returned tuple at least one of the two counts is zero. The lowercased Wzor name chooses the
 * remainder that counts as an exact fit. The private Rozstaw* scans depend on ileProfili and
 * Hprofile having been set by an earlier Policz* call.
 */
using netDxf.Collections;
using netDxf.Entities;
using netDxf;
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using netDxf.Tables;

namespace ObleTix.Wzory
{
    /// <summary>
    /// Adds profile-counting arithmetic for Malachit and Trawertyn patterns on top of WzorMain,
    /// whose dimension fields supply the input values.
    /// </summary>
    public class WzorMain_Malachity : WzorMain
    {
        /// <summary>
        /// Usable infill height. It is overwritten by every Policz* entry point before any helper
        /// reads it.
        /// </summary>
        protected int Hprofile;
        protected int DRamyDol;
        protected int ileProfili;
        protected int ileProfiliNiestandardowych;
        /// <summary>
        /// Bounds of the 0.5-step spacing scan used by the Malachit 60/80 spacing searches.
        /// </summary>
        private readonly int RozstawDol_Malachit_60_80 = 34;
        private readonly int RozstawGora_Malachit_60_80 = 46;
        /// <summary>
        /// Parsed once per instance from an ARGB hex string.
        /// </summary>
        public Brush cieniowanieProfilaPoziomego = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF949494"));

        protected double szerDolnyProfilWypelnienia;
        /// <summary>
        /// Counts how many profile-plus-gap pitches fit between two equal margins, truncated. For
        /// example, Hprofile 1000, margin 50, gap 20 and width 60 give (1000-100)/80 = 11.25, which
        /// returns 11.
        /// </summary>
        protected int Policz_ilPret(double odsuniecieDoPierwszego, double odsuniecieMiedzyKolejnymi)
        {
            return (int)((Hprofile - 2 * odsuniecieDoPierwszego) / (odsuniecieMiedzyKolejnymi + this.szerProfilWyp));
        }
        /// <summary>
        /// Returns an unrounded double, so a fractional result tells callers the fit is not exact.
        /// </summary>
        protected double Policz_ilPret(double odsuniecieMiedzyKolejnymi, TypElementu typEl)
        {
            // Gate types fit n profiles with n gaps, so a whole quotient means Hprofile =
            // n·(gap+width).
            if (typEl == TypElementu.Furtka || typEl == TypElementu.BramaDwuskrzydlowa || typEl == TypElementu.BramaPrzesuwna)
            {
                return Hprofile / (odsuniecieMiedzyKolejnymi + this.szerProfilWyp);
            }
            else
            {
                // Fences fit n profiles with n-1 gaps, so one gap is added back first. For
                // example, 940 with gap 20 and width 60 gives 960/80 = 12 exactly.
                return (Hprofile + odsuniecieMiedzyKolejnymi) / (odsuniecieMiedzyKolejnymi + this.szerProfilWyp);
            }
        }
        /// <summary>
        /// Splits the height into pairs of profile widths and subtracts one gap per pair, dropping
        /// one gap when the width count has no half-pair remainder. For a fence with Hprofile 1000,
        /// width 100 and gap 20: 10 widths give 5 gaps, reduced to 4, so the result is
        /// (1000-80)/100 = 9.2, which is not whole.
        /// </summary>
        protected double Policz_ilPret_Trawertyn400(double odsuniecieMiedzyKolejnymi, TypElementu typEl)
        {
            int x = 0;
            int ileOdstepow = 0;
            if (typEl == TypElementu.Furtka || typEl == TypElementu.BramaDwuskrzydlowa || typEl == TypElementu.BramaPrzesuwna)
            {
                x = 0;
                var ileSzerokosciProfilu = (Hprofile - odsuniecieMiedzyKolejnymi) / this.szerProfilWyp;
                ileOdstepow = (int)(ileSzerokosciProfilu / 2);
                if (ileSzerokosciProfilu % 2 < 1)
                {
                    ileOdstepow--;
                    x = 20;
                }
                // When ileSzerokosciProfilu is even (or odd-free below 1), one spacing is dropped and
                // 20 is reserved, so the result shifts from the plain count; a whole-number result is
                // what callers treat as a standard fit.
                return (Hprofile - x - ileOdstepow * odsuniecieMiedzyKolejnymi) / this.szerProfilWyp;
            }
            else
            {
                var ileSzerokosciProfilu = Hprofile / this.szerProfilWyp;
                ileOdstepow = (int)(ileSzerokosciProfilu / 2);
                if (ileSzerokosciProfilu % 2 < 1)
                {
                    ileOdstepow--;
                }
                return (Hprofile - ileOdstepow * odsuniecieMiedzyKolejnymi) / this.szerProfilWyp;
            }
        }
        /// <summary>
        /// Remainder of the same division that Policz_ilPret(double, double) truncates. With the
        /// numbers above, 900 % 80 = 20.
        /// </summary>
        protected double Policz_modulo(double odsuniecieDoPierwszego, double odsuniecieMiedzyKolejnymi)
        {
            return (Hprofile - 2 * odsuniecieDoPierwszego) % (odsuniecieMiedzyKolejnymi + this.szerProfilWyp);
        }
        /// <summary>
        /// Spreads the leftover height evenly over n+1 gaps around n profiles. For example,
        /// Hprofile 1040 with 9 profiles of width 60 gives (1040-540)/10 = 50.
        /// </summary>
        protected double Przelicz_Rozstaw(int iloscProfili)
        {
            dynamic tt = Hprofile - iloscProfili * this.szerProfilWyp;
            dynamic s = tt / (iloscProfili + 1);
            return (double)s;
        }
        /// <summary>
        /// A sliding gate takes Hko directly. Every other type subtracts both offsets and both
        /// frame depths from H.
        /// </summary>
        protected int Policz_Hprofile(TypElementu typElementu)
        {
            if (typElementu == TypElementu.BramaPrzesuwna)
            {
                return Hko;
            }
            else
            {
                return H - odsunYGora - odsunYDol - DRamy - DRamyDol;
            }
        }
        /// <summary>
        /// Aluminium variant: only the bottom frame depth is subtracted, and only for wickets and
        /// double-leaf gates.
        /// </summary>
        protected int Policz_HprofileAL(TypElementu typElementu)
        {
            if (typElementu == TypElementu.Furtka || typElementu == TypElementu.BramaDwuskrzydlowa)
            {
                return H - DRamyDol;
            }
            else if (typElementu == TypElementu.BramaPrzesuwna)
            {
                return Hko;
            }
            return H;
        }

        /// <summary>
        /// Steps are ordered this way because Policz_ilPret and Policz_modulo read Hprofile, so it
        /// must be set before either is called.
        /// </summary>
        protected (int ilProfili, int ilProfiliNiestandardowych) PoliczMalachit_60_80(double odsuniecieDoPierwszego, double odsuniecieMiedzyKolejnymi, TypElementu typElementu)
        {
            int wymaganaWartoscModuloDla60 = ZwrocOczekiwanaWartoscModulo(typElementu);
            Hprofile = Policz_Hprofile(typElementu);
            ileProfili = Policz_ilPret(odsuniecieDoPierwszego, odsuniecieMiedzyKolejnymi);

            // The remainder is rounded to a whole millimetre so that floating-point noise cannot
            // break the equality test below.
            var modulo = Math.Round(Policz_modulo(odsuniecieDoPierwszego, odsuniecieMiedzyKolejnymi),0, MidpointRounding.AwayFromZero);
            // A remainder at or above the expected value leaves room for one more profile.
            if (modulo >= wymaganaWartoscModuloDla60)
            {
                ileProfili++;
            }
            // Any remainder other than the expected one is reported as non-standard with one extra
            // profile. For example, a count of 11 with remainder 20 against an expected 60 returns
            // (0, 12).
            if (modulo != wymaganaWartoscModuloDla60)
            {
                ileProfiliNiestandardowych = ileProfili + 1;
                return (ilProfili: 0, ilProfiliNiestandardowych: ileProfiliNiestandardowych);
            }
            else
            {
                ileProfiliNiestandardowych = 0;
                return (ilProfili: ileProfili, ilProfiliNiestandardowych: ileProfiliNiestandardowych);
            }
        }

        /// <summary>
        /// Tries spacings from 34 to 46 in 0.5 steps with n-1 gaps, and takes the first spacing
        /// whose equal top and bottom margin falls within [min, max]. On a match it writes the
        /// margin to o1 and j to rozstaw. If nothing matches it returns 0 and leaves both
        /// untouched.
        /// </summary>
        private int PoliczRozstawZwrocIloscProfili_Malachit_60_80(double minOdlDoPierwszego, double maxOdlDoPierwszego)
        {
            for (double j = RozstawDol_Malachit_60_80; j <= RozstawGora_Malachit_60_80; j += 0.5)
            {
                var wysokoscSumaryczemWypelnienia = ileProfili * szerProfilWyp + (ileProfili - 1) * j;
                var odstep = (Hprofile - wysokoscSumaryczemWypelnienia) / 2;
                if (odstep >= minOdlDoPierwszego && odstep <= maxOdlDoPierwszego)
                {
                    o1 = odstep;
                    rozstaw = j;
                    return ileProfili;
                }
            }
            return 0;
        }

        /// <summary>
        /// Gate form of the scan: n+1 gaps and no margins. The int cast truncates toward zero, so
        /// any leftover strictly between -1 and 1 is accepted. For example, 12 profiles of width 60
        /// in 1175 match at j = 35.
        /// </summary>
        private int PoliczRozstawZwrocIloscProfiliFurtkaBrama_Malachit_60_80()
        {
            for (double j = RozstawDol_Malachit_60_80; j <= RozstawGora_Malachit_60_80; j += 0.5)
            {
                var wysokoscSumaryczemWypelnienia = ileProfili * szerProfilWyp + (ileProfili + 1) * j;
                if ((int)(Hprofile - wysokoscSumaryczemWypelnienia) == 0)
                {
                    o1 = j;
                    rozstaw = j;
                    return ileProfili;
                }
            }
            return 0;
        }
        protected (int ilProfili, int ilProfiliNiestandardowych) PoliczMalachit_100(double odsuniecieDoPierwszego, double odsuniecieMiedzyKolejnymi, TypElementu typElementu)
        {
            int wymaganaWartoscModuloDla60 = ZwrocOczekiwanaWartoscModulo(typElementu);
            Hprofile = Policz_Hprofile(typElementu);

            // n profiles and n-1 gaps between two margins. For example, (1000-80+20)/(100+20) =
            // 7.83, which gives non-standard 7.
            var ileProfiliWyliczone = (Hprofile - 2 * odsuniecieDoPierwszego + odsuniecieMiedzyKolejnymi) / (szerProfilWyp + odsuniecieMiedzyKolejnymi);
            // Exact floating-point comparison: only a quotient with no fractional part counts as
            // standard.
            if (ileProfiliWyliczone == Math.Round(ileProfiliWyliczone))
            {
                ileProfili = (int)ileProfiliWyliczone;
                ileProfiliNiestandardowych = 0;
            }
            else
            {
                ileProfiliNiestandardowych = (int)ileProfiliWyliczone;
                ileProfili = 0;
            }
            return (ilProfili: ileProfili, ilProfiliNiestandardowych: ileProfiliNiestandardowych);
        }

        protected (int ilProfili, int ilProfiliNiestandardowych) PoliczMalachit_100AL(double odstepMiedzyPierwszymDrugim, double odsuniecieMiedzyKolejnymi, int wysokoscScietejCzesciProfila, TypElementu typElementu)
        {
            int wymaganaWartoscModuloDla60 = ZwrocOczekiwanaWartoscModulo(typElementu);
            Hprofile = Policz_HprofileAL(typElementu);

            // Standard only when the height is a whole multiple of the profile width.
            var ileProfiliWyliczone = Hprofile / this.szerProfilWyp;
            if (ileProfiliWyliczone == Math.Round(ileProfiliWyliczone))
            {
                ileProfili = (int)ileProfiliWyliczone;
                ileProfiliNiestandardowych = 0;
            }
            else
            {
                ileProfiliNiestandardowych = (int)ileProfiliWyliczone;
                ileProfili = 0;
            }
            return (ilProfili: ileProfili, ilProfiliNiestandardowych: ileProfiliNiestandardowych);
        }

        protected (int ilProfili, int ilProfiliNiestandardowych) PoliczMalachit_120(double odsuniecieDoPierwszego, double odsuniecieMiedzyKolejnymi, TypElementu typElementu)
        {
            int wymaganaWartoscModuloDla120 = ZwrocOczekiwanaWartoscModulo(typElementu);
            Hprofile = Policz_Hprofile(typElementu);
            ileProfili = Policz_ilPret(odsuniecieDoPierwszego, odsuniecieMiedzyKolejnymi);

            var modulo = Math.Round(Policz_modulo(odsuniecieDoPierwszego, odsuniecieMiedzyKolejnymi), 0, MidpointRounding.AwayFromZero);
            // Unlike the 60/80 rule, only a remainder of exactly 120 is standard.
            if (modulo == 120)
            {
                ileProfili++;
                ileProfiliNiestandardowych = 0;
            }
            else
            {
                ileProfiliNiestandardowych = ileProfili + 1;
                // A remainder above 120 adds a second extra profile. For example, a count of 11
                // with remainder 130 returns (0, 13).
                if(modulo > 120)
                {
                    ileProfiliNiestandardowych++;
                }
                ileProfili = 0;
            }
            return (ilProfili: ileProfili, ilProfiliNiestandardowych: ileProfiliNiestandardowych);
        }
        /// <summary>
        /// Same standard/non-standard split, fed by the unrounded double overload of Policz_ilPret.
        /// </summary>
        protected (int ilProfili, int ilProfiliNiestandardowych) PoliczTrawertynALU(double odsuniecieMiedzyKolejnymi, TypElementu typElementu)
        {
            Hprofile = Policz_HprofileAL(typElementu);
            var ileProfiliWyliczone = Policz_ilPret(odsuniecieMiedzyKolejnymi, typElementu);
            if (ileProfiliWyliczone == Math.Round(ileProfiliWyliczone))
            {
                ileProfili = (int)ileProfiliWyliczone;
                ileProfiliNiestandardowych = 0;
            }
            else
            {
                ileProfiliNiestandardowych = (int)ileProfiliWyliczone;
                ileProfili = 0;
            }
            return (ilProfili: ileProfili, ilProfiliNiestandardowych: ileProfiliNiestandardowych);
        }

        protected (int ilProfili, int ilProfiliNiestandardowych) PoliczTrawertyn400ALU(double odsuniecieMiedzyKolejnymi, TypElementu typElementu)
        {
            Hprofile = Policz_HprofileAL(typElementu);
            var ileProfiliWyliczone = Policz_ilPret_Trawertyn400(odsuniecieMiedzyKolejnymi, typElementu);
            if (ileProfiliWyliczone == Math.Round(ileProfiliWyliczone))
            {
                ileProfili = (int)ileProfiliWyliczone;
                ileProfiliNiestandardowych = 0;
            }
            else
            {
                ileProfiliNiestandardowych = (int)ileProfiliWyliczone;
                ileProfili = 0;
            }
            return (ilProfili: ileProfili, ilProfiliNiestandardowych: ileProfiliNiestandardowych);
        }
        /// <summary>
        /// Same gate-style scan as the 60/80 version, but over spacings from 20 to 25.
        /// </summary>
        private int PoliczRozstawZwrocIloscProfili_Malachit_100()
        {
            const int RozstawDol_Malachit_100 = 20;
            const int RozstawGora_Malachit_100 = 25;
            for (double j = RozstawDol_Malachit_100; j <= RozstawGora_Malachit_100; j += 0.5)
            {
                var wysokoscSumaryczemWypelnienia = ileProfili * szerProfilWyp + (ileProfili + 1) * j;
                if ((int)(Hprofile - wysokoscSumaryczemWypelnienia) == 0)
                {
                    o1 = j;
                    rozstaw = j;
                    return ileProfili;
                }
            }
            return 0;
        }

        /// <summary>
        /// The first matching substring wins, checked in the order 140, 100, 120, 80, 60. A "60"
        /// pattern expects 40 on sliding gates. A name containing both "trawertyn" and "200"
        /// overrides any earlier result with 200, and no match leaves 0.
        /// </summary>
        private int ZwrocOczekiwanaWartoscModulo(TypElementu typElementu)
        {
            var nazwa = Wzor.ToLower();
            int wymaganaWartoscModuloDla = 0;
            if (nazwa.Contains("malachit"))
            {
                if (nazwa.Contains("140"))
                {
                    wymaganaWartoscModuloDla = 140;
                }
                else if (nazwa.Contains("100"))
                {
                    wymaganaWartoscModuloDla = 100;
                }
                else if (nazwa.Contains("120"))
                {
                    wymaganaWartoscModuloDla = 120;
                }
                else if (nazwa.Contains("80"))
                {
                    wymaganaWartoscModuloDla = 80;
                }
                else if (nazwa.Contains("60"))
                {
                    if (typElementu == TypElementu.BramaPrzesuwna)
                    {
                        wymaganaWartoscModuloDla = 40;
                    }
                    else
                    {
                        wymaganaWartoscModuloDla = 60;
                    }
                }
            }
            if (nazwa.Contains("trawertyn") && nazwa.Contains("200"))
            {
                wymaganaWartoscModuloDla = 200;
            }
            return wymaganaWartoscModuloDla;
        }

        /// <summary>
        /// Same lookup order as ZwrocOczekiwanaWartoscModulo, without 140. It returns 0 for
        /// non-Malachit names.
        /// </summary>
        private int ZwrocWysokoscProfiluNaKtoryPomienicDolnyProfilRamyPrzesla()
        {
            var nazwa = Wzor.ToLower();
            int wysokoscProfilu = 0;
            if (nazwa.Contains("malachit"))
            {
                if (nazwa.Contains("100"))
                {
                    wysokoscProfilu = 100;
                }
                else if (nazwa.Contains("120"))
                {
                    wysokoscProfilu = 120;
                }
                else if (nazwa.Contains("80"))
                {
                    wysokoscProfilu = 80;
                }
                else if (nazwa.Contains("60"))
                {
                    wysokoscProfilu = 60;
                }
            }
            return wysokoscProfilu;
        }

        /// <summary>
        /// Only the two Antaba handle kinds map to their colour variants. Any other handle yields
        /// unknown.
        /// </summary>
        public RodzajAntaba ZwrocRodzajAntabyAL(RodzajKlamki rodzajKlamki)
        {
            return rodzajKlamki == RodzajKlamki.Antaba800 ? RodzajAntaba.a800kolor : (rodzajKlamki == RodzajKlamki.Antaba1400 ? RodzajAntaba.a1400kolor : RodzajAntaba.unknown);
        }
    }
}
