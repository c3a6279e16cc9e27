/*
 * Builds the drawing model of a sliding gate from XML parameters. The constructor fixes the
 * dimensions first, then the number of fields, then their widths, then the bar spacing, and each
 * step reads what the one before it wrote. GetElementKonstrukcji then puts the carrier, the frame,
 * the tension profile, the crossbars, the reinforcing verticals and the vertical bars into one
 * ElementKonstrukcji, field by field. Optional parts follow: skirt, catcher, handle frame, lock
 * and mailbox. Most of the state is inherited fields such as H, L, So, Ln, ilePol, ilPret, rozstaw
 * and o1bis. PoliczRozstaw overwrites the spacing fields for each field, so the drawing loop must
 * call it before it reads them.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Pozostale;
using System;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Wzory.Kwarc
{
    /// <summary>
    /// Most dimensions this class sets or reads (H, L, So, Ln, Hn, Hd, DRamy, ilePol and others)
    /// are inherited from KwarcMain and are not declared here.
    /// </summary>
    internal class BramaPrzesuwna : KwarcMain
    {
        /// <summary>
        /// Created anew on each GetElementKonstrukcji call; SprawdzPoprawnosc may replace it
        /// through its ref parameter.
        /// </summary>
        private ElementKonstrukcji elemBP;
        /// <summary>
        /// Cached result of CzyRysowacZamekKlamkaBramyPrzesuwnej, used for the width and
        /// start-point helpers; the drawing code calls the method again instead of reading this
        /// field.
        /// </summary>
        private bool BramaZKlamka;
        /// <summary>
        /// Width of the first and last bar in a field: 80 by default, 60 when PoliczRozstaw finds
        /// the first-bar offset outside 50..90.5. When it is 60, those two bars are shifted 10
        /// inward.
        /// </summary>
        private double szerSkrajnychProfili;
        /// <summary>
        /// Total bar count over all fields; reset at the start of GetElementKonstrukcji and stored
        /// under IlePretow at its end.
        /// </summary>
        private int IlWszystPret;
        /// <summary>
        /// Widths of the second and third fields, set only by PoliczSzerokoscPol.
        /// </summary>
        private double szerPola2, szerPola3;
        /// <summary>
        /// Direction sign: +1 when opening is P, otherwise -1. Every X offset and signed length
        /// along the gate is multiplied by it, which mirrors the whole drawing.
        /// </summary>
        private int wspKier = 1;
        /// <summary>
        /// Holds the last spacing calculation; each PoliczRozstaw call replaces it.
        /// </summary>
        private VerticalSpacing VS;
        /// <summary>
        /// The call order matters: LiczParametry produces So, PoliczIloscPol sets ilePol,
        /// PoliczSzerokoscPol needs both to split So, and PoliczPrety sizes the bars of the first
        /// field from szerPola.
        /// </summary>
        public BramaPrzesuwna(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczIloscPol();
            PoliczSzerokoscPol();
            PoliczPrety();
        }
        /// <summary>
        /// Fixes the constant frame sizes, then derives heights, widths, the guide post, the
        /// direction sign and the tension angle. Later steps depend on H1, So, Ln and Lprzeciwwaga
        /// computed here.
        /// </summary>
        private void LiczParametry()
        {
            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();
            DRamy = 60;
            DRamyCzolowy = 40;
            rozstaw = 125;
            szerProfilWyp = 80;
            szerSkrajnychProfili = 80;
            DKontow = 22;
            // H1 is the height of the straight part: with an arch, wysLuku is taken off the top.
            if (CzyLuk == true)
            {
                H1 = H - wysLuku;
            }
            else
            {
                H1 = H;
            }
            CzyFalbana = false;
            // The front reserve Lc equals the front frame depth, 40.
            Lc = DRamyCzolowy;
            // So is the width used for drawing the infill. It comes from L, Lc, the handle flag
            // and the run-on kind passed as a string.
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());
            // The counterweight length is computed from So truncated to int.
            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor, false, "");
            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);
            Hn = 80;
            // Ln is the total length, including the counterweight part, as returned by the helper.
            // Ld is Ln less one frame depth.
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej(CzyFalbana, "");
            Ld = Ln - DRamy;
            Hd = 80;
            // Example without an arch, H = 1500: H1 = 1500, Hc = 1500 - 80 = 1420, and the end
            // profile Hko = 1500 - 80 - 80 - 60 = 1280.
            Hc = H1 - Hn;
            Hko = H1 - Hn - Hd - DRamy;
            Lz = 200;
            wysPG = 0;
            wysPD = 0;
            wysPG2 = 0;
            // Lock height Hk is 1030 for gates of 1300 or more; lower gates lose the shortfall,
            // e.g. H = 1200 gives Hk = 1030 - 100 = 930.
            if (H < 1300)
            {
                Hk = 1030 - (1300 - H);
            }
            else
            {
                Hk = 1030;
            }

            // With a skirt, the lower frame grows to Hfalbana plus two frame depths (100 + 120 =
            // 220), and Hko shrinks to match.
            if (CzyFalbana == true)
            {
                Hfalbana = 100;
                HDolZFalbana = Hfalbana + 2 * DRamy;
                Hko = H - Hn - HDolZFalbana - DRamy;
            }
            Hp = H + 100;
            // Guide post: without a drive, gates under 4500 use 100x100 and wider ones 140x140;
            // with a drive it is 140x140 whatever L is.
            if (NapedBramy != RodzajNapeduBramy.Naped)
            {
                if (L < 4500)
                {
                    PrzekrojSlupaProwadzacego = "100x100";
                    Lp = 100;
                }
                else if (L >= 4500)
                {
                    PrzekrojSlupaProwadzacego = "140x140";
                    Lp = 140;
                }
            }
            else
            {
                PrzekrojSlupaProwadzacego = "140x140";
                Lp = 140;
            }
            // P opens in the positive X direction (wspKier = 1); any other value mirrors the
            // drawing with -1.
            if (kierunekOtwieraniaBP == KierunekOtwieraniaBP.P)
            {
                wspKier = 1;
            }
            else
            {
                wspKier = -1;
            }
            // Vertical rise of the tension member: the straight height less the top offset, two
            // frame depths and the carrier. Example: H1 = 1500 gives 1500 - 0 - 120 - 80 = 1300,
            // and a 1300 counterweight gives atan(1) = 45 degrees.
            double przeElem = H1 - wysPG - 2 * DRamy - Hn;
            KatNaciagRadiany = Math.Atan(przeElem / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);
        }

        /// <summary>
        /// Fits bars into a field of the given width. VerticalSpacing takes the allowed first-bar
        /// offset range, the current rozstaw as the preferred spacing and 2. The count, spacing and
        /// first offset it returns are written back to the shared fields. Because rozstaw is both
        /// input and output, each call starts from the spacing the previous one produced.
        /// </summary>
        public void PoliczRozstaw(double szerokosc)
        {
            VS = new VerticalSpacing(o1_ZakresMin, o1_ZakresMax, rozstaw, 2);
            VS.SetWidth(szerokosc);
            ilPret = VS.BarCount;
            rozstaw = VS.BarSpacing;
            o1 = VS.SpacingToFirstBar;
            // Offset correction: under 50, only the edge bars narrow to 60. Over 90.5, the edge
            // bars narrow to 60, one bar is added and the offset drops by 62.5, e.g. 100 becomes
            // 37.5. Between the two, the edge bars stay 80.
            if (o1 < 50)
            {
                szerSkrajnychProfili = 60;
            }
            else if (o1 > 90.5)
            {
                szerSkrajnychProfili = 60;
                ilPret = ilPret + 1;
                o1 -= 62.5;
            }
            else
            {
                szerSkrajnychProfili = 80;
            }
            // o1bis carries the final offset; the drawing loop reads o1bis, not o1.
            o1bis = o1;
        }

        /// <summary>
        /// Sets the first-bar offset range to 41..141 and sizes the bars for the first field.
        /// GetElementKonstrukcji recomputes this per field later.
        /// </summary>
        public void PoliczPrety()
        {
            o1_ZakresMin = 41;
            o1_ZakresMax = 141;
            // Rough estimate only; PoliczRozstaw below overwrites ilPret.
            ilPret = (int)((double)szerPola / rozstaw);
            PoliczRozstaw(szerPola);
        }

        /// <summary>
        /// Splits the gate by its nominal width: up to and including 3500 gives two fields, above
        /// it three, e.g. L = 3500 gives 2 and L = 3600 gives 3.
        /// </summary>
        public void PoliczIloscPol()
        {
            ilePol = 1;
            if (L <= 3500)
            {
                ilePol = 2;
            }
            else if (L > 3500)
            {
                ilePol = 3;
            }
        }

        /// <summary>
        /// Divides So, truncated to int, among the fields after taking out one 80-wide separator
        /// profile between each pair of neighbouring fields.
        /// </summary>
        public void PoliczSzerokoscPol()
        {
            if (ilePol == 1)
            {
                szerPola = (int)So;
            }
            else if (ilePol == 2)
            {
                // Two fields, So = 3000: (3000 - 80) / 2 = 1460 for each.
                szerPola = ((int)So - szerProfilWyp) / 2;
                szerPola2 = szerPola;
            }
            else if (ilePol == 3)
            {
                // Three fields: outer widths are truncated to int and the middle field gets the
                // remainder. So = 4001 gives 3841 / 3 = 1280 for the outer ones and 3841 - 2560 =
                // 1281 for the middle.
                szerPola = (int)((int)So - 2 * szerProfilWyp) / 3;
                szerPola3 = (int)((int)So - 2 * szerProfilWyp) / 3;
                szerPola2 = (int)So - 2 * szerProfilWyp - szerPola - szerPola3;
            }
        }

        /// <summary>
        /// Assembles the full drawing in a fixed order: frame and carrier, crossbars,
        /// reinforcements, bars per field, skirt, handle, lock and mailbox. If validation fails, it
        /// returns only the individual-design placeholder.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ElementKonstrukcji();
            // The real gate width stored for later use is the drawn width plus the front reserve.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, So + Lc);
            IlWszystPret = 0;
            if (SprawdzPoprawnosc(ref elemBP) == false)
            {
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }
            // The catcher is drawn only for a front run-on with a lock. Its X offset
            // differs by direction so it meets the front profile on either side.
            if (NajazdBP == Najazd.OdCzola && zamek != RodzajZamka.brak)
            {
                ChwytakBramyPS chwytak = new ChwytakBramyPS();

                // The catcher's Y sits H - Hk below the top, the same height reference the lock
                // uses further down.
                chwytak.pktWstawienia = new Point(kierunekOtwieraniaBP == KierunekOtwieraniaBP.P ? PktStartBrama.X - 20 : PktStartBrama.X - 5, PktStartBrama.Y + H - Hk);
                chwytak.SzerChwytak = 25;
                chwytak.WysChwytak = 185;
                elemBP.AddToList(chwytak);
            }

            List<Poprzeczka> p = new List<Poprzeczka>();
            // Carrier profile under the whole gate: its length Ln is signed by direction, its
            // height is Hn, and its bottom edge is on the gate's base line (start Y + H).
            ProfilRamy ch = new ProfilNosny();
            ch.XWstaw = PktStartBrama.X; ch.PrzekrojProfil = "80x80x.40"; ch.DlugoscProfil = Ln * wspKier;
            ch.RysowacWypelnienie = true; ch.SzerokoscProfil = Hn; ch.YDolnejKrawedzi = PktStartBrama.Y + H;
            elemBP.AddToList(ch);
            // Skirt variant: two 60x60 bottom profiles with Hfalbana plus one frame depth between
            // them, closed at the far end by a 220-tall vertical, which equals Hfalbana + 2 *
            // DRamy.
            if (CzyFalbana == true)
            {
                ProfilRamyPoziomy pr = new ProfilDolny();
                pr.XWstaw = PktStartBrama.X + (DRamyCzolowy + Lc) * wspKier;
                pr.PrzekrojProfil = "60x60x3.0";
                pr.DlugoscProfil = (Ln - Lc - DRamyCzolowy) * wspKier;
                pr.RysowacWypelnienie = true;
                pr.SzerokoscProfil = DRamy;
                pr.YDolnejKrawedzi = PktStartBrama.Y + H - Hn;
                pr.CieciePrawo = SposobCieciaProfiliPoziomych.Gora;
                pr.CieciePrawoWartosc = wspKier * DRamy;
                elemBP.AddToList(pr);
                ProfilRamyPoziomy pr2 = new ProfilDolny();
                pr2.XWstaw = PktStartBrama.X + (DRamyCzolowy + Lc) * wspKier;
                pr2.PrzekrojProfil = "60x60x3.0";
                pr2.DlugoscProfil = (Ln - Lc - DRamyCzolowy) * wspKier;
                pr2.RysowacWypelnienie = true;
                pr2.SzerokoscProfil = DRamy;
                pr2.YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy - Hfalbana;
                pr2.CieciePrawo = SposobCieciaProfiliPoziomych.Dolem;
                pr2.CieciePrawoWartosc = wspKier * DRamy;
                elemBP.AddToList(pr2);
                ProfilRamyPionowy pr3 = new ProfilRamyPionowy();
                // The end vertical always covers the last DRamy of the run: to the right it starts
                // DRamy before X + Ln, and to the left it starts at X - Ln.
                pr3.XWstaw = wspKier == 1 ? PktStartBrama.X + Ln - DRamy : PktStartBrama.X - Ln;
                pr3.PrzekrojProfil = "60x60x3.0";
                pr3.DlugoscProfil = 220;
                pr3.RysowacWypelnienie = true;
                pr3.SzerokoscProfil = DRamy;
                pr3.YDolnejKrawedzi = PktStartBrama.Y + H - Hn;
                pr3.CiecieGora = wspKier == 1 ? SposobCiecieProfiliPionowych.Prawo : SposobCiecieProfiliPionowych.Lewo;
                pr3.CiecieGoraWartosc = wspKier == 1 ? DRamy : -DRamy;
                pr3.CiecieDol = wspKier == 1 ? SposobCiecieProfiliPionowych.Prawo : SposobCiecieProfiliPionowych.Lewo;
                pr3.CiecieDolWartosc = DRamy;
                elemBP.AddToList(pr3);
            }
            else
            {
                // Without a skirt, a single bottom profile of height Hd sits on the carrier and
                // starts after the front profile.
                ProfilRamyPoziomy pr = new ProfilDolny();
                pr.XWstaw = PktStartBrama.X + (DRamyCzolowy) * wspKier;
                pr.PrzekrojProfil = PrzekrojKonstrukcji;
                pr.DlugoscProfil = (Ln - DRamyCzolowy) * wspKier;
                pr.RysowacWypelnienie = true;
                pr.SzerokoscProfil = Hd;
                pr.YDolnejKrawedzi = PktStartBrama.Y + H - Hn;
                elemBP.AddToList(pr);
            }
            // Front profile: its width is signed by direction, its height Hc reaches from the
            // carrier top to the top of the straight part.
            ProfilRamy pionpcz = new ProfilCzolowy();
            pionpcz.XWstaw = PktStartBrama.X;
            pionpcz.PrzekrojProfil = PrzekrojKonstrukcji;
            pionpcz.DlugoscProfil = Hc;
            pionpcz.RysowacWypelnienie = true;
            pionpcz.SzerokoscProfil = DRamyCzolowy * wspKier;
            pionpcz.YDolnejKrawedzi = PktStartBrama.Y + H - Hn;
            elemBP.AddToList(pionpcz);
            // End profile placed after the front profile and So of infill. It stands on the bottom
            // profile (or on the skirt frame), so its bottom edge follows the same choice.
            ProfilRamy pionTyl = new ProfilKoncowy();
            pionTyl.XWstaw = PktStartBrama.X + (DRamyCzolowy + (int)So) * wspKier;
            pionTyl.PrzekrojProfil = PrzekrojKonstrukcji;
            pionTyl.DlugoscProfil = Hko;
            pionTyl.RysowacWypelnienie = true;
            pionTyl.SzerokoscProfil = DRamy * wspKier;
            pionTyl.YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana;
            elemBP.AddToList(pionTyl);

            // Diagonal tension profile: it starts at the end of the run (X + Ln) on the bottom
            // profile and rises to a point just past the end profile at the top. Its slope is the
            // angle computed in LiczParametry.
            ProfilNaciag pNaciag = new ProfilNaciag();
            pNaciag.XWstaw = PktStartBrama.X + Ln * wspKier;
            pNaciag.PrzekrojProfil = PrzekrojKonstrukcji;
            pNaciag.RysowacWypelnienie = true;
            pNaciag.SzerokoscProfil = 60;
            pNaciag.YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - 2 * DRamy - Hfalbana;
            pNaciag.Xgora = PktStartBrama.X + (2 * DRamy - 20 + (int)So) * wspKier;
            pNaciag.Ygora = PktStartBrama.Y + H - H1 + wysPG + DRamy;
            pNaciag.katNaciag = KatNaciagRadiany;
            pNaciag.wspK = (int)wspKier;
            elemBP.AddToList(pNaciag);

            // Top crossbar spanning the infill plus 200 and one frame depth, signed by direction.
            // With an arch it is mounted lower, by the arch height.
            Poprzeczka poprzeczk = new PoprzeczkaGorna();
            poprzeczk.X = PktStartBrama.X + DRamyCzolowy * wspKier;
            poprzeczk.PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji;
            poprzeczk.RysowacWypelnienie = true;
            poprzeczk.Gp = DRamy;
            poprzeczk.Dp = ((int)So + 200 + DRamy) * wspKier;

            poprzeczk.wysokoscMontazu = CzyLuk ? PktStartBrama.Y + wysLuku + wysPG : PktStartBrama.Y;
            elemBP.AddToList(poprzeczk);
            p.Add(poprzeczk);
            // Each field gets a pair of thin crossbars (height DKontow = 22): a lower one just
            // above the bottom profile and an additional one under the top. They start 2.5 inside
            // the front profile and are 5 shorter than the span.
            if (ilePol == 1)
            {
                Poprzeczka poprzeczk1 = new PoprzeczkaDolna();
                poprzeczk1.X = PktStartBrama.X + (DRamyCzolowy + 2.5) * wspKier;
                poprzeczk1.PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji;
                poprzeczk1.RysowacWypelnienie = true;
                poprzeczk1.Gp = DKontow;
                poprzeczk1.Dp = ((int)So - 5) * wspKier;
                // Lower crossbar height: H - Hn - Hd - DKontow below the start point; with a skirt
                // it sits a further Hfalbana + DRamy higher.
                poprzeczk1.wysokoscMontazu = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd - DKontow : PktStartBrama.Y + H - Hn - Hd - DKontow - Hfalbana - DRamy;
                elemBP.AddToList(poprzeczk1);
                p.Add(poprzeczk1);
                Poprzeczka poprzeczk2 = new PoprzeczkaDodatkowa();
                poprzeczk2.X = PktStartBrama.X + (DRamyCzolowy + 2.5) * wspKier;
                poprzeczk2.PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji;
                poprzeczk2.RysowacWypelnienie = true;
                poprzeczk2.Gp = DKontow;
                poprzeczk2.Dp = ((int)So - 5) * wspKier;
                // The additional crossbar sits right under the top frame (one DRamy down). With an
                // arch it follows the arch height instead.
                poprzeczk2.wysokoscMontazu = CzyLuk ? PktStartBrama.Y + wysLuku + wysPG + wysPG2 : PktStartBrama.Y + DRamy;
                elemBP.AddToList(poprzeczk2);
                p.Add(poprzeczk2);
            }
            else if (ilePol == 2)
            {
                // Two fields: the first pair runs forward from the front profile, and the second
                // pair starts at the far end of the infill with a negated length, so it runs back
                // toward the front.
                Poprzeczka poprzeczk1 = new PoprzeczkaDolna();
                poprzeczk1.X = PktStartBrama.X + (DRamyCzolowy + 2.5) * wspKier;
                poprzeczk1.PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji;
                poprzeczk1.RysowacWypelnienie = true;
                poprzeczk1.Gp = DKontow;
                poprzeczk1.Dp = (szerPola - 5) * wspKier;
                poprzeczk1.wysokoscMontazu = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd - DKontow : PktStartBrama.Y + H - Hn - Hd - DKontow - Hfalbana - DRamy;
                elemBP.AddToList(poprzeczk1);
                p.Add(poprzeczk1);
                Poprzeczka poprzeczk2 = new PoprzeczkaDodatkowa();
                poprzeczk2.X = PktStartBrama.X + (DRamyCzolowy + 2.5) * wspKier;
                poprzeczk2.PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji;
                poprzeczk2.RysowacWypelnienie = true;
                poprzeczk2.Gp = DKontow;
                poprzeczk2.Dp = (szerPola - 5) * wspKier;
                poprzeczk2.wysokoscMontazu = CzyLuk ? PktStartBrama.Y + wysLuku + wysPG + wysPG2 : PktStartBrama.Y + DRamy;
                elemBP.AddToList(poprzeczk2);
                p.Add(poprzeczk2);
                Poprzeczka poprzeczk3 = new PoprzeczkaDolna();
                poprzeczk3.X = PktStartBrama.X + ((int)So + DRamyCzolowy - 2.5) * wspKier;
                poprzeczk3.PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji;
                poprzeczk3.RysowacWypelnienie = true;
                poprzeczk3.Gp = DKontow;
                poprzeczk3.Dp = -(szerPola - 5) * wspKier;
                poprzeczk3.wysokoscMontazu = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd - DKontow : PktStartBrama.Y + H - Hn - Hd - DKontow - Hfalbana - DRamy;
                elemBP.AddToList(poprzeczk3);
                p.Add(poprzeczk3);
                Poprzeczka poprzeczk4 = new PoprzeczkaDodatkowa();
                poprzeczk4.X = PktStartBrama.X + ((int)So + DRamyCzolowy - 2.5) * wspKier;
                poprzeczk4.PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji;
                poprzeczk4.RysowacWypelnienie = true;
                poprzeczk4.Gp = DKontow;
                poprzeczk4.Dp = -(szerPola - 5) * wspKier;
                poprzeczk4.wysokoscMontazu = CzyLuk ? PktStartBrama.Y + wysLuku + wysPG + wysPG2 : PktStartBrama.Y + DRamy;
                elemBP.AddToList(poprzeczk4);
                p.Add(poprzeczk4);
            }
            else if (ilePol == 3)
            {
                // Three fields: the outer pairs work as in the two-field case, using szerPola3 at
                // the far end. The middle pair starts after the first field and one separator
                // profile.
                Poprzeczka poprzeczk1 = new PoprzeczkaDolna();
                poprzeczk1.X = PktStartBrama.X + (DRamyCzolowy + 2.5) * wspKier;
                poprzeczk1.PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji;
                poprzeczk1.RysowacWypelnienie = true;
                poprzeczk1.Gp = DKontow;
                poprzeczk1.Dp = (szerPola - 5) * wspKier;
                poprzeczk1.wysokoscMontazu = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd - DKontow : PktStartBrama.Y + H - Hn - Hd - DKontow - Hfalbana - DRamy;
                elemBP.AddToList(poprzeczk1);
                p.Add(poprzeczk1);
                Poprzeczka poprzeczk2 = new PoprzeczkaDodatkowa();
                poprzeczk2.X = PktStartBrama.X + (DRamyCzolowy + 2.5) * wspKier;
                poprzeczk2.PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji;
                poprzeczk2.RysowacWypelnienie = true;
                poprzeczk2.Gp = DKontow;
                poprzeczk2.Dp = (szerPola - 5) * wspKier;
                poprzeczk2.wysokoscMontazu = CzyLuk ? PktStartBrama.Y + wysLuku + wysPG + wysPG2 : PktStartBrama.Y + DRamy;
                elemBP.AddToList(poprzeczk2);
                p.Add(poprzeczk2);
                Poprzeczka poprzeczk3 = new PoprzeczkaDolna();
                poprzeczk3.X = PktStartBrama.X + ((int)So + DRamyCzolowy - 2.5) * wspKier;
                poprzeczk3.PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji;
                poprzeczk3.RysowacWypelnienie = true;
                poprzeczk3.Gp = DKontow;
                poprzeczk3.Dp = -(szerPola3 - 5) * wspKier;
                poprzeczk3.wysokoscMontazu = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd - DKontow : PktStartBrama.Y + H - Hn - Hd - DKontow - Hfalbana - DRamy;
                elemBP.AddToList(poprzeczk3);
                p.Add(poprzeczk3);
                Poprzeczka poprzeczk4 = new PoprzeczkaDodatkowa();
                poprzeczk4.X = PktStartBrama.X + ((int)So + DRamyCzolowy - 2.5) * wspKier;
                poprzeczk4.PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji;
                poprzeczk4.RysowacWypelnienie = true;
                poprzeczk4.Gp = DKontow;
                poprzeczk4.Dp = -(szerPola3 - 5) * wspKier;
                poprzeczk4.wysokoscMontazu = CzyLuk ? PktStartBrama.Y + wysLuku + wysPG + wysPG2 : PktStartBrama.Y + DRamy;
                elemBP.AddToList(poprzeczk4);
                p.Add(poprzeczk4);
                Poprzeczka poprzeczk5 = new PoprzeczkaDolna();
                poprzeczk5.X = PktStartBrama.X + (DRamyCzolowy + (szerPola + szerProfilWyp) + 2.5) * wspKier;
                poprzeczk5.PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji;
                poprzeczk5.RysowacWypelnienie = true;
                poprzeczk5.Gp = DKontow;
                poprzeczk5.Dp = (szerPola2 - 5) * wspKier;
                poprzeczk5.wysokoscMontazu = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd - DKontow : PktStartBrama.Y + H - Hn - Hd - DKontow - Hfalbana - DRamy;
                elemBP.AddToList(poprzeczk5);
                p.Add(poprzeczk5);
                Poprzeczka poprzeczk6 = new PoprzeczkaDodatkowa();
                poprzeczk6.X = PktStartBrama.X + (DRamyCzolowy + (szerPola + szerProfilWyp) + 2.5) * wspKier;
                poprzeczk6.PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji;
                poprzeczk6.RysowacWypelnienie = true;
                poprzeczk6.Gp = DKontow;
                poprzeczk6.Dp = (szerPola2 - 5) * wspKier;
                poprzeczk6.wysokoscMontazu = CzyLuk ? PktStartBrama.Y + wysLuku + wysPG + wysPG2 : PktStartBrama.Y + DRamy;
                elemBP.AddToList(poprzeczk6);
                p.Add(poprzeczk6);
            }

            // Reinforcing vertical after the first field. For wspKier = 1 and szerPola = 1460, X =
            // start + (1460 + 80 + 20 - 20) - 40, i.e. 1500 past the start.
            ProfilRamyPionowy pionpr = new ProfilRamyPionowyWzmacniajacy();
            pionpr.XWstaw = PktStartBrama.X + wspKier * (szerPola + szerProfilWyp + szerProfilWyp / 4 - 20) - szerProfilWyp / 2;
            // The height runs from the bottom profile up to the top frame: H1 less the top offset,
            // carrier, bottom profile and one frame depth. The skirt takes away another DRamy +
            // Hfalbana.
            pionpr.DlugoscProfil = !CzyFalbana ? H1 - wysPG - Hn - Hd - DRamy : H1 - wysPG - Hn - Hd - 2 * DRamy - Hfalbana;
            pionpr.PrzekrojProfil = PrzekrojKonstrukcji;
            pionpr.RysowacWypelnienie = true;
            pionpr.SzerokoscProfil = szerProfilWyp;
            pionpr.YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - 2 * DRamy - Hfalbana;
            elemBP.AddToList(pionpr);
            // Only a three-field gate has a second reinforcement, placed after the middle field.
            if (ilePol == 3)
            {
                pionpr = new ProfilRamyPionowyWzmacniajacy();
                pionpr.XWstaw = PktStartBrama.X + wspKier * (szerPola + szerPola2 + 2 * szerProfilWyp + szerProfilWyp / 4 - 20) - szerProfilWyp / 2;
                pionpr.DlugoscProfil = !CzyFalbana ? H1 - wysPG - Hn - Hd - DRamy : H1 - wysPG - Hn - Hd - 2 * DRamy - Hfalbana;
                pionpr.PrzekrojProfil = PrzekrojKonstrukcji;
                pionpr.RysowacWypelnienie = true;
                pionpr.SzerokoscProfil = szerProfilWyp;
                pionpr.YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - 2 * DRamy - Hfalbana;
                elemBP.AddToList(pionpr);
            }

            // The arch model spans the whole infill width with a 150 rise when arched and none
            // otherwise. It gives each bar's length from its distance to the centre.
            double szerwolne = So;
            KsztaltownikPionowy.SetColors(KolorCeownikow, KolorWyrobu);
            LukWzoru lukWzoru;
            if (CzyLuk == true)
            {
                lukWzoru = new LukWzoru(150, szerwolne, H - Hn - Hd);
            }
            else
            {
                lukWzoru = new LukWzoru(0, szerwolne, H - Hn - Hd);
            }
            // Each field recomputes the spacing for its own width before its bars are drawn. Field
            // 1 of a two-field gate has no branch and keeps the spacing left by the last
            // PoliczRozstaw call, which after the constructor is the one for szerPola.
            for (int i = 1; i <= ilePol; i++)
            {
                double ProfilPozycjaX = PktStartBrama.X;
                if (i == 2 && ilePol == 2)
                {
                    PoliczRozstaw(szerPola2);
                    ProfilPozycjaX = PktStartBrama.X + wspKier * (DRamy + szerPola + szerProfilWyp / 4);
                }
                else if (i == 1 && ilePol == 3)
                {
                    PoliczRozstaw(szerPola);
                    ProfilPozycjaX = PktStartBrama.X;
                }
                else if (i == 2 && ilePol == 3)
                {
                    PoliczRozstaw(szerPola2);
                    ProfilPozycjaX = PktStartBrama.X + wspKier * (DRamy + szerPola + szerProfilWyp / 4);
                }
                else if (i == 3)
                {
                    PoliczRozstaw(szerPola3);
                    ProfilPozycjaX = PktStartBrama.X + wspKier * (DRamy + szerPola + szerPola2 + szerProfilWyp + szerProfilWyp / 4);
                }

                // The count is added before drawing, so it includes bars drawn in two pieces only
                // once.
                IlWszystPret += ilPret;
                for (int j = 0; j < ilPret; j++)
                {
                    double przesuniecieY;
                    double dlugoscprf = 0;
                    double deltaMinus = 0;
                    double deltaPlus = 0;
                    double deltaX;

                    double lewaKrawedz;

                    // Narrow 60 edge bars are moved 10 inward: the first bar by +10, the last by
                    // -10.
                    if (szerSkrajnychProfili == 60)
                    {
                        deltaMinus = 10;
                    }
                    else
                    {
                        deltaMinus = 0;
                    }
                    // lewaKrawedz is the bar's position from the gate start: field offset plus
                    // first offset plus j spacings. przesuniecieY is its signed distance from the
                    // centre of So. Example: So = 3000, lewaKrawedz = 500, deltaPlus = 0 gives
                    // 1000.
                    deltaX = (int)So / 2;
                    lewaKrawedz = (ProfilPozycjaX - PktStartBrama.X) * wspKier + o1bis + j * rozstaw;
                    deltaPlus = WyznaczDeltaDlaRysowaniaPretow(lewaKrawedz, deltaX, TypElementu.BramaPrzesuwna, 0);

                    przesuniecieY = szerwolne / 2 - lewaKrawedz + deltaPlus;
                    dlugoscprf = lukWzoru.LiczDlugoscProfiluWPozycji(przesuniecieY);

                    // Only the bar tip uses the arch-dependent length. Its X is measured from the
                    // frame depth plus the field offset.
                    Point spoint = new Point(PktStartBrama.X + wspKier * (DRamy + lewaKrawedz), PktWstaw.Y + H - Hn - Hd - dlugoscprf);
                    ZakonczeniePreta zak = new ZakonczeniePreta(spoint);
                    zak.grot = ZakonczeniePretow;
                    zak.WybierzZakonczeniePreta();

                    // Inner bars use the full 80 profile width; the first and last bar of a field
                    // use szerSkrajnychProfili and the deltaMinus shift.
                    if (!(j == 0 || j == ilPret - 1))
                    {
                        KsztaltownikPionowy str2 = new KsztaltownikPionowy();
                        str2.RysowacWypelnienie = true;
                        str2.SzerokoscKszt = szerProfilWyp * wspKier;
                        // A bar fits between the crossbars: the arch length less one frame depth
                        // and two crossbar heights, e.g. 1340 - 60 - 44 = 1236.
                        str2.DlugoscKszt = !CzyFalbana ? dlugoscprf - DRamy - 2 * DKontow : dlugoscprf - 2 * DRamy - 2 * DKontow - Hfalbana;
                        str2.XWstaw = ProfilPozycjaX + wspKier * (DRamyCzolowy + (o1bis + j * rozstaw));
                        str2.YDolnejKrawedziKszt = !CzyFalbana ? PktWstaw.Y + H - Hn - Hd - DKontow : PktWstaw.Y + H - Hn - Hd - Hfalbana - DRamy - DKontow;
                        str2.Przekroj = ProfilWypelnienia;
                        elemBP.AddToList(str2);
                    }

                    else if (j == 0)
                    {
                        // With a handle, the first bar of the first field is drawn in two pieces
                        // around the lock area. The lower piece is shortened by H - Hk + 63; the
                        // upper piece starts H - Hk - 105 below the start point.
                        if (CzyRysowacZamekKlamkaBramyPrzesuwnej() == true && i == 1)
                        {
                            KsztaltownikPionowy str2 = new KsztaltownikPionowy();
                            str2.RysowacWypelnienie = true;
                            str2.SzerokoscKszt = szerSkrajnychProfili * wspKier;
                            str2.DlugoscKszt = !CzyFalbana ? dlugoscprf - DRamy - 2 * DKontow - (H - Hk + 63) : dlugoscprf - 2 * DRamy - 2 * DKontow - Hfalbana - (H - Hk + 63);
                            str2.XWstaw = ProfilPozycjaX + wspKier * (DRamyCzolowy + (o1bis + j * rozstaw) + deltaMinus);
                            str2.YDolnejKrawedziKszt = !CzyFalbana ? PktWstaw.Y + H - Hn - Hd - DKontow : PktWstaw.Y + H - Hn - Hd - Hfalbana - DRamy - DKontow;
                            str2.Przekroj = ProfilWypelnienia;
                            elemBP.AddToList(str2);

                            str2 = new KsztaltownikPionowy();
                            str2.RysowacWypelnienie = true;
                            str2.SzerokoscKszt = szerSkrajnychProfili * wspKier;
                            str2.DlugoscKszt = dlugoscprf - DRamy - Hk + 13;
                            str2.XWstaw = ProfilPozycjaX + wspKier * (DRamyCzolowy + (o1bis + j * rozstaw) + deltaMinus);
                            str2.YDolnejKrawedziKszt = PktWstaw.Y + H - Hk - 105;
                            str2.Przekroj = ProfilWypelnienia;
                            elemBP.AddToList(str2);
                        }
                        else
                        {
                            KsztaltownikPionowy str2 = new KsztaltownikPionowy();
                            str2.RysowacWypelnienie = true;
                            str2.SzerokoscKszt = szerSkrajnychProfili * wspKier;
                            str2.DlugoscKszt = !CzyFalbana ? dlugoscprf - DRamy - 2 * DKontow : dlugoscprf - 2 * DRamy - 2 * DKontow - Hfalbana;
                            str2.XWstaw = ProfilPozycjaX + wspKier * (DRamyCzolowy + (o1bis + j * rozstaw) + deltaMinus);
                            str2.YDolnejKrawedziKszt = !CzyFalbana ? PktWstaw.Y + H - Hn - Hd - DKontow : PktWstaw.Y + H - Hn - Hd - Hfalbana - DRamy - DKontow;
                            str2.Przekroj = ProfilWypelnienia;
                            elemBP.AddToList(str2);
                        }

                    }
                    else if (j == ilPret - 1)
                    {
                        KsztaltownikPionowy str2 = new KsztaltownikPionowy();
                        str2.RysowacWypelnienie = true;
                        str2.SzerokoscKszt = szerSkrajnychProfili * wspKier;
                        str2.DlugoscKszt = !CzyFalbana ? dlugoscprf - DRamy - 2 * DKontow : dlugoscprf - 2 * DRamy - 2 * DKontow - Hfalbana;
                        str2.XWstaw = ProfilPozycjaX + wspKier * (DRamyCzolowy + (o1bis + j * rozstaw) - deltaMinus);
                        str2.YDolnejKrawedziKszt = !CzyFalbana ? PktWstaw.Y + H - Hn - Hd - DKontow : PktWstaw.Y + H - Hn - Hd - Hfalbana - DRamy - DKontow;
                        str2.Przekroj = ProfilWypelnienia;
                        elemBP.AddToList(str2);
                    }
                }
            }
            // Skirt segments: a 100-tall vertical is placed after each field, a running sum of
            // field widths plus 80 per separator fixes its X, and a skirt panel fills the space
            // back to the previous post.
            if (CzyFalbana == true)
            {
                double a = 0;
                double DostepnaPrzestrzen = 0;
                double PozycjaXwst = 0;
                double delta = 0;
                for (int i = 1; i < ilePol + 1; i++)
                {
                    if (i == 1)
                    {
                        DostepnaPrzestrzen = szerPola;
                        delta = 10;
                    }
                    else if (i == 2)
                    {
                        DostepnaPrzestrzen = szerPola2;
                        delta = 20;
                    }
                    else if (i == 3)
                    {
                        // The third field's available space is reduced by 10, and fields after the
                        // first add 20 instead of 10 to the panel width.
                        DostepnaPrzestrzen = szerPola3 - 10;
                        delta = 20;
                    }
                    a += DostepnaPrzestrzen;
                    // Example, first field, wspKier = 1, szerPola = 1460: X = start + 1460 + 10 +
                    // 40 = start + 1510.
                    PozycjaXwst = PktStartBrama.X + wspKier * (a + 10 + DRamyCzolowy + (i - 1) * 80);
                    ProfilRamyPionowy prW = new ProfilRamyPionowy();
                    prW.XWstaw = PozycjaXwst;
                    prW.YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy;
                    prW.PrzekrojProfil = "60x60x3.0";
                    prW.SzerokoscProfil = wspKier * DRamy;
                    prW.DlugoscProfil = 100;
                    prW.RysowacWypelnienie = true;
                    elemBP.AddToList(prW);
                    Falbana falbana = new Falbana();
                    falbana.XWstaw = PozycjaXwst - wspKier * (DostepnaPrzestrzen + delta);
                    falbana.YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy;
                    falbana.DostepnaPrzestrzenNaFalbane = DostepnaPrzestrzen + delta;
                    falbana.WysokoscFalbany = Hfalbana;
                    falbana.RysujOdLewejDoPrawej = wspKier == 1;
                    elemBP.AddToList(falbana);
                    // After the last field the position moves on by half the counterweight plus
                    // 60, where the two counterweight segments below start.
                    if (i == ilePol)
                    {
                        PozycjaXwst = PozycjaXwst + wspKier * (Lprzeciwwaga / 2 + 60);
                    }
                    else
                    {
                        PozycjaXwst = PozycjaXwst + wspKier * (DRamyCzolowy + DostepnaPrzestrzen);
                    }

                }
                // Two skirt segments under the counterweight; only the first has its own post.
                // Lprzeciwwaga = 1000 gives panel widths 500 - 60 + 60 = 500 and 500 - 120 + 0 =
                // 380.
                for (int i = 0; i < 2; i++)
                {
                    if (i == 0)
                    {
                        ProfilRamyPionowy prW = new ProfilRamyPionowy();
                        prW.XWstaw = PozycjaXwst;
                        prW.YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy;
                        prW.PrzekrojProfil = "60x60x3.0";
                        prW.SzerokoscProfil = wspKier * DRamy;
                        prW.DlugoscProfil = 100;
                        prW.RysowacWypelnienie = true;
                        elemBP.AddToList(prW);
                    }
                    int zaleznoscDlaxFalbanyOD1do2 = 0;
                    if (i == 0)
                    {
                        zaleznoscDlaxFalbanyOD1do2 = 1;
                        delta = 60;
                    }
                    else
                    {
                        zaleznoscDlaxFalbanyOD1do2 = 2;
                        delta = 0;
                    }

                    Falbana falbana = new Falbana();
                    falbana.XWstaw = PozycjaXwst - wspKier * (Lprzeciwwaga / 2 - zaleznoscDlaxFalbanyOD1do2 * DRamy + delta);
                    falbana.YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy;
                    falbana.DostepnaPrzestrzenNaFalbane = Lprzeciwwaga / 2 - zaleznoscDlaxFalbanyOD1do2 * DRamy + delta;
                    falbana.WysokoscFalbany = Hfalbana;
                    falbana.RysujOdLewejDoPrawej = wspKier == 1;
                    elemBP.AddToList(falbana);
                    PozycjaXwst = PozycjaXwst + wspKier * (Lprzeciwwaga / 2 - DRamy);
                }
            }

            // Handle frame: two 155-long horizontals 210 apart (250 less one 40 profile) and a
            // 250-tall vertical closing their outer end. All of it starts just inside the front
            // profile, 145 below the lock line.
            double klamkaLokalizacjaX = 0, klamkaLokalizacjaY = 0;
            if (CzyRysowacZamekKlamkaBramyPrzesuwnej())
            {
                klamkaLokalizacjaX = PktStartBrama.X + wspKier * (Lc + DRamyCzolowy);
                klamkaLokalizacjaY = PktWstaw.Y + H - Hk + 135 + 10;
                #region uchwyt klamki
                ProfilRamyPoziomy kla = new ProfilRamyPoziomy();
                kla.XWstaw = klamkaLokalizacjaX;
                kla.YDolnejKrawedzi = klamkaLokalizacjaY;
                kla.DlugoscProfil = wspKier * 155;
                kla.RysowacWypelnienie = true;
                kla.SzerokoscProfil = 40;
                kla.PrzekrojProfil = "60x40x2.0";
                kla.CieciePrawo = SposobCieciaProfiliPoziomych.Gora;
                kla.CieciePrawoWartosc = wspKier * 40;
                elemBP.AddToList(kla);

                ProfilRamyPoziomy kla2 = new ProfilRamyPoziomy();
                kla2.XWstaw = klamkaLokalizacjaX;
                kla2.YDolnejKrawedzi = klamkaLokalizacjaY - 250 + 40;
                kla2.DlugoscProfil = wspKier * 155;
                kla2.RysowacWypelnienie = true;
                kla2.SzerokoscProfil = 40;
                kla2.PrzekrojProfil = "60x40x2.0";
                kla2.CieciePrawo = SposobCieciaProfiliPoziomych.Dolem;
                kla2.CieciePrawoWartosc = wspKier * 40;
                elemBP.AddToList(kla2);

                ProfilRamyPionowy kla3 = new ProfilRamyPionowy();
                // The vertical sits in the last 40 of the 155 run: to the right at +115, to the
                // left at -155.
                kla3.XWstaw = wspKier == 1 ? klamkaLokalizacjaX + 155 - 40 : klamkaLokalizacjaX + wspKier * 155;
                kla3.YDolnejKrawedzi = klamkaLokalizacjaY;
                kla3.DlugoscProfil = 250;
                kla3.SzerokoscProfil = 40;
                kla3.PrzekrojProfil = "60x40x2.0";
                kla3.RysowacWypelnienie = true;
                kla3.CiecieGora = wspKier == 1 ? SposobCiecieProfiliPionowych.Prawo : SposobCiecieProfiliPionowych.Lewo;
                kla3.CiecieGoraWartosc = wspKier * 40;
                kla3.CiecieDol = wspKier == 1 ? SposobCiecieProfiliPionowych.Prawo : SposobCiecieProfiliPionowych.Lewo;
                kla3.CiecieDolWartosc = 40;
                elemBP.AddToList(kla3);
                #endregion
            }

            // The lock is placed at the inner edge of the front profile, at lock height Hk above
            // the base. zamekPoPrawej is set for the mirrored direction.
            if (CzyRysowacZamekKlamkaBramyPrzesuwnej() == true)
            {
                Zamek zamPN = new Zamek();
                zamPN.czyElektrozaczep = CzyElektrozaczep;
                zamPN.rodzajKlamki = klamka;
                zamPN.rodzajZamka = zamek;
                zamPN.zamekPoPrawej = wspKier != 1;
                zamPN.pktWstawienia = new Point(PktStartBrama.X + wspKier * DRamyCzolowy, PktWstaw.Y + H - Hk);
                zamPN.ZamekBramyPrzesuwnej = true;
                elemBP.AddToList(zamPN);
            }
            // The mailbox is 1450 above the base on gates taller than 1500; on lower gates it goes
            // just under the top frame. Its X comes from the helper within the infill width.
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double ySkrzynki;
                if (H > 1500)
                {
                    ySkrzynki = PktWstaw.Y + H - 1450;
                }
                else
                {
                    ySkrzynki = PktWstaw.Y + DRamy + 5;
                }
                double xSkrzynki = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier * DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.pionowy);
                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa=StringSkrzynkaPocztowa;
                elemBP.AddToList(skrzynka);
            }
            // Reports the total number of bars accumulated over all fields.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.IlePretow, IlWszystPret);
            return elemBP;
        }
    }
}
