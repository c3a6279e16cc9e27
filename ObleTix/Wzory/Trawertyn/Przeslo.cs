/*
 * Builds the drawing of a Trawertyn fence span. The constructor reads parameters from XML, sets
 * the span's fixed dimensions and counts how many 200-high horizontal strips fit between the top
 * and bottom rails, storing the count in inherited fields. GetElementKonstrukcji first validates
 * through SprawdzPoprawnosc. If that passes, it adds to a new ElementKonstrukcji the top and
 * bottom rails, two channel posts with connectors, the strips stacked upward from the bottom rail,
 * a cutout for an installation box and an optional mailbox.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System.Windows.Media;
using System.Windows;
using System.Xml.Linq;

namespace ObleTix.Wzory.Trawertyn
{
	class Przeslo : TrawertynMain
	{
        /// <summary>
        /// Rebuilt from scratch on each GetElementKonstrukcji call.
        /// </summary>
        ElementKonstrukcji elemPrzeslo;
        /// <summary>
        /// Set when the strip-area remainder is anything other than 200, including 0; the strip
        /// loop then resizes the bottom strip and shifts the others.
        /// </summary>
        bool niestandardowaWysokosc;
        /// <summary>
        /// Remainder of the strip area after whole strip-plus-gap steps, read again by the strip
        /// loop.
        /// </summary>
        dynamic modulo;
        public Przeslo(object xml)
        {
            // Order matters: LiczParametry needs L from the decoded XML to compute So, and the
            // strip count needs the offsets and DRamy set by LiczParametry.
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczTasmyWypelnienia();
        }

        /// <summary>
        /// Fixed dimensions of this pattern; So is the clear span between the two 35-wide channels,
        /// e.g. L = 2000 gives So = 1930.
        /// </summary>
        private void LiczParametry()
        {
            szerCeownik = 35;
            odsunYDol = 5;
            odsunYGora = 5;
            szerProfilWyp = 200;
            rozstaw = 10;
            So = L - 2 * szerCeownik;
            DRamy = 40;
            wsuniecieProfliWyp = 30;
            odstepSlupaDoPoprzeczkiGornej = 10;
        }
        /// <summary>
        /// The strip area is H minus the 5 top and bottom offsets and two 40 frame depths, less a
        /// 10 gap o1 at each end, divided into 210 steps (200 strip plus 10 gap). Example: H = 1500
        /// gives Hprofile 1410, then 1390 / 210 = 6 remainder 130; 130 is over 90, so a seventh
        /// strip is added. H = 200 gives 90 / 210 = 0 remainder 90, so ilPret stays 0 and
        /// validation rejects the span. The constructor ignores the return value; callers read
        /// ilPret.
        /// </summary>
        int PoliczTasmyWypelnienia()
        {
            Hprofile = H - odsunYGora - odsunYDol - 2 * DRamy;
            o1 = 10;
            ilPret = (int)((Hprofile - 2 * o1) / (rozstaw + szerProfilWyp));
            modulo = (Hprofile - 2 * o1) % (rozstaw + szerProfilWyp);

            // A remainder of exactly 200 fits one more full strip (H = 1360 gives 1250 = 5 * 210 +
            // 200, so 6 strips), and only this case keeps all strips standard.
            if (modulo == 200) ilPret += 1;
            else
                niestandardowaWysokosc = true;

            // Remainders of 91 to 199 or above 200 add a strip; the loop then sizes the bottom
            // strip to absorb the remainder.
            if (modulo > 90 && modulo != 200) ilPret += 1;

            return ilPret;
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {

            elemPrzeslo = new ElementKonstrukcji();
            // The strip count is recorded before validation, so it is present even on an element
            // that fails the check.
            DodajWartoscDoSlownikaZmienneElementy(elemPrzeslo, ZmienneElementy.IlePretow, ilPret);

            // On failure the element carries the error set by SprawdzPoprawnosc plus the drawing
            // from RysujDoIndywidualnegoOpracowania, and no parts are added.
            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemPrzeslo;
            }

            // Top rail: its bottom edge is at Y + 45 (5 offset plus 40 depth); it starts 25 inside
            // the left channel's inner edge and is 40 shorter than the clear span So.
            var slupP = new ProfilGorny()
            {
                XWstaw = PktWstaw.X + szerCeownik + (odsunYGora + 2 * odstepSlupaDoPoprzeczkiGornej),
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy,
                PrzekrojProfil = "40x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = So - 4 * odstepSlupaDoPoprzeczkiGornej,
                SzerokoscProfil = DRamy,
            };

            elemPrzeslo.AddToList(slupP);
            // The bottom rail spans the full clear width, with its bottom edge 5 above the span's
            // lower edge.
            var slupD = new ProfilDolny()
            {
                XWstaw = PktWstaw.X + szerCeownik,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                PrzekrojProfil = "40x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = So,
                SzerokoscProfil = DRamy
            };

            elemPrzeslo.AddToList(slupD);
            // Channel posts stand on the span's lower edge and are H - 55 long, so their tops end
            // at Y + 55, 10 below the top rail.
            var slupLewy = new CeownikWypelnieniaPionowy()
            {
                XWstaw = PktWstaw.X,
                YDolnejKrawedzi = PktWstaw.Y + H,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerCeownik,
                DlugoscRys = H - (odsunYGora + DRamy + odstepSlupaDoPoprzeczkiGornej),
                DlugoscRzeczywista = H - (odsunYGora + DRamy + odstepSlupaDoPoprzeczkiGornej),
                RysowacWypelnienie = true
            };

            elemPrzeslo.AddToList(slupLewy);
            // Connectors sit 5 outside each outer edge, at the span's top Y; CzyPrawe marks the
            // right one.
            var lacznikL = new Lacznik
            {
                pktWstawienia = new Point(PktWstaw.X - 5, PktWstaw.Y),
                CzyPrawe = false
            };

            elemPrzeslo.AddToList(lacznikL);
            var slupPrawy = new CeownikWypelnieniaPionowy()
            {
                XWstaw = PktWstaw.X + L - szerCeownik,
                YDolnejKrawedzi = PktWstaw.Y + H,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerCeownik,
                DlugoscRys = H - (odsunYGora + DRamy + odstepSlupaDoPoprzeczkiGornej),
                DlugoscRzeczywista = H - (odsunYGora + DRamy + odstepSlupaDoPoprzeczkiGornej),
                RysowacWypelnienie = true
            };

            elemPrzeslo.AddToList(slupPrawy);
            var lacznikP = new Lacznik
            {
                pktWstawienia = new Point(PktWstaw.X + L + 5, PktWstaw.Y),
                CzyPrawe = true
            };

            elemPrzeslo.AddToList(lacznikP);

            // Rysowanie wypełnienia
            double YpolaTasmy = 0;

            // Y grows downward: the first strip's bottom edge is 10 above the bottom rail, and
            // each next strip is placed 210 higher.
            for (int i = 0; i < ilPret; i++)
            {

                if (i == 0)
                {
                    YpolaTasmy = PktWstaw.Y + H - odsunYDol - DRamy - o1;
                }
                else
                    YpolaTasmy -= (rozstaw + szerProfilWyp);

                double odStepOdGoryPierwszejTasmy = 0;
                double ostatniaTasma = 0;

                // The bottom strip's height changes by the offset, and the strips above it are
                // shifted by the same amount. With remainder 50 the offset is 60, giving a 260
                // bottom strip. With remainder 150 it is 160 - 210 = -50, giving a 150 bottom
                // strip.
                if (niestandardowaWysokosc)
                {

                    // With remainder 130 (H = 1500), the offset is 140 - 210 = -70, so the bottom
                    // strip is 130 high and the strips above move down 70, keeping a 10 gap.
                    odStepOdGoryPierwszejTasmy = (10 + modulo);
                    odStepOdGoryPierwszejTasmy = modulo > 90 ? odStepOdGoryPierwszejTasmy - (rozstaw + szerProfilWyp) : odStepOdGoryPierwszejTasmy;

                    // Only the bottom strip (i = 0) takes the offset as extra height and stays
                    // anchored; the others take it as a shift.
                    if (i == 0)
                    {
                        ostatniaTasma = odStepOdGoryPierwszejTasmy;
                        odStepOdGoryPierwszejTasmy = 0;
                    }
                }

                // When the channels have their own colour that differs from the product's and
                // their count equals the strip count, every strip is drawn dark grey.
                if (KolorCeownikow != "Brak" &&
                KolorWyrobu != KolorCeownikow &&
                ilPret == IloscCeownikow)
                {
                    // The drawn length is the clear span; the real length adds the 30 insertion
                    // into each channel, e.g. So = 1930 gives 1990.
                    var wypelnienie = new Tasma
                    {
                        // Wartość 35 przesuwa profil po dolnej krawędzi ceownika/profila
                        
                        XWstaw = PktWstaw.X + szerCeownik,
                        YDolnejKrawedzi = YpolaTasmy - odStepOdGoryPierwszejTasmy,
                        DlugoscKszt = So,
                        DlugoscRzeczywista = So + 2 * wsuniecieProfliWyp,
                        Przekroj = "Taśma h=200",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp + ostatniaTasma,
                        Kolor = Brushes.DarkGray
                    };

                    elemPrzeslo.AddToList(wypelnienie);
                }
                else if ((KolorCeownikow != "Brak" &&
                      KolorWyrobu != KolorCeownikow) &&
                     (i > ilPret - 2 - IloscCeownikow && i < ilPret - 1))
                {
                    // Grey range otherwise covers indices ilPret-1-IloscCeownikow through
                    // ilPret-2: with 7 strips and 2 channels, strips 4 and 5, just below the
                    // topmost strip 6.
                    var wypelnienie = new Tasma
                    {
                        XWstaw = PktWstaw.X + szerCeownik,
                        YDolnejKrawedzi = YpolaTasmy - odStepOdGoryPierwszejTasmy,
                        DlugoscKszt = So,
                        DlugoscRzeczywista = So + 2 * wsuniecieProfliWyp,
                        Przekroj = "Taśma h=200",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp + ostatniaTasma,
                        Kolor = Brushes.DarkGray
                    };

                    elemPrzeslo.AddToList(wypelnienie);
                }
                else
                {
                    // Every remaining strip keeps the default colour.
                    var wypelnienie = new Tasma
                    {
                        XWstaw = PktWstaw.X + szerCeownik,
                        YDolnejKrawedzi = YpolaTasmy - odStepOdGoryPierwszejTasmy,
                        DlugoscKszt = So,
                        DlugoscRzeczywista = So + 2 * wsuniecieProfliWyp,
                        Przekroj = "Taśma h=200",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp + ostatniaTasma,
                    };

                    elemPrzeslo.AddToList(wypelnienie);
                }
            }

            //---------------------SKRZYNKA POD SCIANKE---------------------
            var wyciecie = new SkrzynkaWyciecie();

            // The cutout's position and size come from inherited parameters; its bottom edge sits
            // on the span's lower edge.
            wyciecie.pktWstawienia = new System.Windows.Point(XWycieciaPodSkrzynke, PktWstaw.Y + H);
            wyciecie.WyciecieSzerokosc = SzerWycieciaPodSkrzynke;
            wyciecie.WyciecieWysokosc = WysWycieciaPodSkrzynke;

            elemPrzeslo.AddToList(wyciecie);

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                var skrzyneczka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                // Spans taller than 1570 put the box's insertion Y at 1130 plus its height above
                // the lower edge; shorter spans put it just under the top rail at Y + 45.
                double wysSkrzynki = H > 1570 ? PktWstaw.Y + H - 1130 - skrzyneczka.GetWysokoscSkrzynki : PktWstaw.Y + odsunYGora + DRamy;
                // The horizontal position comes from the inherited helper, using the start X, the
                // box width and the clear span.
                double xSkrzynki = WyznaczXPolozeniaSkrzynka(PktWstaw.X, skrzyneczka.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy, 0);

                skrzyneczka.pktWstawienia = new Point(xSkrzynki, wysSkrzynki);
                skrzyneczka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;

                elemPrzeslo.AddToList(skrzyneczka);
            }

            return elemPrzeslo;
        }
    }
}
