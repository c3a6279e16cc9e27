/*
 * Builds the drawing of one fence panel with louvre infill from XML parameters. The constructor
 * decodes the XML and then derives the dimensions that GetElementKonstrukcji reads later. That
 * method validates first. It then adds the top and bottom rails, a side channel and connector on
 * each side, and the louvre infill. A centre brace follows on panels wider than 1500, then the
 * installation-box cut-out and, if ordered, a mailbox. Every part is positioned relative to the
 * insertion point PktWstaw.
 */
using System;
using System.Linq;

namespace ObleTix.Wzory.Beryl
{
    /// <summary>
    /// Klasa zawierająca metody pozwalające zbudować przęsło.
    /// </summary>
    class Przeslo : BerylMain
    {
        private Konstrukcje.ElementKonstrukcji elemPrzeslo;

        //Konstruktor klasy Przęsło
        public Przeslo(object xml)
        {
            DekodujParametryXML(xml);
            // LiczParametry reads L and H, so it runs only after the XML has been decoded.
            LiczParametry();
        }

        private void LiczParametry()
        {
            szerCeownik = 35;
            odsunYDol = 5;
            odsunYGora = 5;
            DRamy = 40;
            PrzekrojKonstrukcji = "40x20x1.5";
            // The panel has no side frame, so the clear width is L minus the two 35 mm channels,
            // e.g. L = 2000 gives So = 1930.
            So = L - (2 * szerCeownik);
            // The louvre height is H less both 5 mm offsets and two 40 mm frame depths, e.g. H =
            // 1500 gives 1500 - 10 - 80 = 1410.
            HZaluzja = H - odsunYDol - odsunYGora - (2 * DRamy);
            wsuniecieProfliWyp = 30;
            // Half of the clear width less half a frame width; this places the centre brace, e.g.
            // So = 1930 gives 945.
            szerPola = (So / 2) - (DRamy / 2);
            // This 10 mm gap separates the louvre from the top rail and also shortens and shifts
            // that rail below.
            przeswitGorny = 10;
        }

        /// <summary>
        /// Metoda zwracająca elementy konstrukcji: poszczególne profile
        /// poprzęsła wraz z wypełnieniem pionowym.
        /// </summary>
        public override Konstrukcje.ElementKonstrukcji GetElementKonstrukcji()
        {
            // A fresh element is created on each call, so calling this again does not duplicate
            // parts.
            elemPrzeslo = new Konstrukcje.ElementKonstrukcji();
            // If the check fails, only the placeholder drawing is returned.
            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemPrzeslo;
            }

            //            Rama górna
            var ramaGorna = new Konstrukcje.Rama.ProfilGorny
            {
                XWstaw = PktWstaw.X + szerCeownik + (odsunYGora + (2 * przeswitGorny)),
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy,
                PrzekrojProfil = "40x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = So - (4 * przeswitGorny),
                SzerokoscProfil = DRamy
            };
            // The top rail starts 5 + 20 = 25 mm past the left channel and is 40 mm shorter than
            // So, e.g. So = 1930 gives 1890.
            elemPrzeslo.AddToList(ramaGorna);
            //            Rama dolna.
            var ramaDolna = new Konstrukcje.Rama.ProfilDolny
            {
                XWstaw = PktWstaw.X + szerCeownik,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                PrzekrojProfil = "40x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = So,
                SzerokoscProfil = DRamy
            };
            // The bottom rail spans the full clear width So, starting at the left channel, with
            // its lower edge 5 mm above the panel bottom.
            elemPrzeslo.AddToList(ramaDolna);
            //            Lewe wypełnienie.
            var ceowLewyPrzeslo = new Konstrukcje.Wypelnienie.CeownikWypelnieniaPionowy
            {
                XWstaw = PktWstaw.X,
                YDolnejKrawedzi = PktWstaw.Y + H,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerCeownik,
                DlugoscRys = H - (odsunYGora + DRamy + przeswitGorny),
                DlugoscRzeczywista = H - (odsunYGora + DRamy + przeswitGorny),
                RysowacWypelnienie = true
            };
            // Drawn and real lengths are both H - 55, e.g. H = 1500 gives 1445.
            elemPrzeslo.AddToList(ceowLewyPrzeslo);
            //            Lewy łącznik
            var lewyLacznik = new Konstrukcje.Rama.Lacznik
            {
                pktWstawienia = new System.Windows.Point(PktWstaw.X - 5, PktWstaw.Y),
                CzyPrawe = false
            };
            // The left connector sits 5 mm outside the panel's left edge; the right one mirrors it
            // 5 mm past L.
            elemPrzeslo.AddToList(lewyLacznik);
            //            Prawe wypełnienie.
            var ceowPrawyPrzeslo = new Konstrukcje.Wypelnienie.CeownikWypelnieniaPionowy
            {
                XWstaw = PktWstaw.X + L - szerCeownik,
                YDolnejKrawedzi = PktWstaw.Y + H,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerCeownik,
                DlugoscRys = H - (odsunYGora + DRamy + przeswitGorny),
                DlugoscRzeczywista = H - (odsunYGora + DRamy + przeswitGorny),
                RysowacWypelnienie = true
            };
            // Placing the channel at L - 35 puts its outer face on the panel's right edge.
            elemPrzeslo.AddToList(ceowPrawyPrzeslo);
            //            Prawy łącznik
            var prawyLacznik = new Konstrukcje.Rama.Lacznik
            {
                pktWstawienia = new System.Windows.Point(PktWstaw.X + L + 5, PktWstaw.Y),
                CzyPrawe = true
            };
            elemPrzeslo.AddToList(prawyLacznik);
            //            Wypełnienie.
            var wypelnienie = new Konstrukcje.Wypelnienie.ZaluzjaBeryl(
                PktWstaw.X + szerCeownik,
                PktWstaw.Y + odsunYGora + DRamy + przeswitGorny,
                So,
                HZaluzja,
                odsunYGora,
                TypElementu.Przeslo,
                false,
                false
                );
            // The infill must be added before the mailbox block, which reads its insertion point,
            // segment count and segment height.
            elemPrzeslo.AddToList(wypelnienie);
            //            Profile pionowe  CW 40x10. mają zastosowanie tylko gdy szerokość przęsła > 1500
            if (L > 1500)
            {
                // With L = 2000 the brace starts at 35 + 945 = 980 and, being 40 wide, ends at
                // 1020, centred on L / 2 = 1000.
                var profPion = new Konstrukcje.Rama.CeownikWzmacniajacyPionowyBezWypelnienia
                {
                    XWstaw = PktWstaw.X + szerCeownik + szerPola,
                    YDolnejKrawedzi = PktWstaw.Y + H - DRamy,
                    PrzekrojProfil = "40x10x1.5",
                    SzerokoscProfil = DRamy,
                    DlugoscProfil = H - odsunYDol - (2 * DRamy)
                };
                elemPrzeslo.AddToList(profPion);
            }
            //            Wycięcie na skrzynkę instalacyjną
            var skrzynkaWyciecieZAluzja = new Konstrukcje.Pozostale.SkrzynkaWyciecie
            {
                pktWstawienia = new System.Windows.Point(XWycieciaPodSkrzynke, PktWstaw.Y + H),
                WyciecieSzerokosc = SzerWycieciaPodSkrzynke,
                WyciecieWysokosc = WysWycieciaPodSkrzynke
            };
            // The cut-out is added on every valid panel, at the position and size held in the
            // XWycieciaPodSkrzynke fields.
            elemPrzeslo.AddToList(skrzynkaWyciecieZAluzja);

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                var skrzynka = new Konstrukcje.Pozostale.SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                // The same box placement as the wicket: 10 segments from the louvre end, clamped
                // to the top rail above 1500 mm.
                double wsp0 = wypelnienie.pktWstawienia.Y + ((wypelnienie.iloscSegmentow - 10) * wypelnienie.wysSegmentObliczony) - skrzynka.GetWysokoscSkrzynki;
                double yProfilGorny = PktWstaw.Y + odsunYGora + DRamy;
                // Up to H = 1500 the box sits directly under the top rail; above that, Math.Max
                // stops wsp0 from placing it higher than the rail's lower edge.
                double ySkrzynki = H > 1500 ? Math.Max(wsp0, yProfilGorny) : yProfilGorny;
                double xSkrzynki = WyznaczXPolozeniaSkrzynka(
                    PktWstaw.X,
                    skrzynka.GetSzerokoscSkrzynki,
                    So,
                    RodzajWzoru.poziomy,
                    0
                );
                skrzynka.pktWstawienia = new System.Windows.Point(xSkrzynki, ySkrzynki);
                // The box carries its language-layer text with it so the label is drawn with the
                // part.
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(skrzynka);
            }


            return elemPrzeslo;
        }
    }
}
