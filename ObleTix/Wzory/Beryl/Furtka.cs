/*
 * Builds the drawing model of a gate for the Beryl pattern, with its frame, filling, hinges, lock
 * and accessories. The constructor decodes the XML parameters and then LiczParametry derives the
 * dimensions. GetElementKonstrukcji reads those dimensions (So, HZaluzja, Hk, antaba,
 * odsuniecieZawias) and adds each profile and fitting to a fresh ElementKonstrukcji. The parts are
 * placed left to right, from the outer edge on the hinge or lock side. If SprawdzPoprawnosc
 * rejects the parameters, the method returns early with only the placeholder drawing.
 */
using System;
using System.Linq;

namespace ObleTix.Wzory.Beryl
{
    //    Klasa zawierająca metody pozwalające zbudować furtkę.
    class Furtka : BerylMain
    {
        /// <summary>
        /// Recreated on every GetElementKonstrukcji call. It is passed by ref to SprawdzPoprawnosc,
        /// which writes the error kind into it when validation fails.
        /// </summary>
        private Konstrukcje.ElementKonstrukcji elemFurtka;
        /// <summary>
        /// Chosen from the gate height in LiczParametry. It is only drawn when the handle type is
        /// RodzajKlamki.Antaba.
        /// </summary>
        private RodzajAntaba antaba;
        /// <summary>
        /// Vertical distance of each hinge from the top edge and from the bottom edge.
        /// </summary>
        private int odsuniecieZawias;
        //        Konstruktor  klasy Furtka
        public Furtka(object xml)
        {
            // Decoding must come first, because LiczParametry reads L, H, the mounting type and
            // the opening direction that it fills in.
            DekodujParametryXML(xml);
            LiczParametry();
        }

        /// <summary>
        /// Every value set here is read later by GetElementKonstrukcji, so this must run before
        /// drawing; the constructor guarantees that order.
        /// </summary>
        private void LiczParametry()
        {
            // Fixed geometry for this pattern: side channel width 35, frame inset 5 at top and
            // bottom, and a 5 gap above the louvre.
            szerCeownik = 35;
            odsunYDol = 5;
            odsunYGora = 5;
            przeswitGorny = 5;
            //            Określenie rodzaju zawiasów
            WyznaczRodzajZawiasowFurtkaWzoryPoziome();
            //            Określenie szerokości profilu ramy furtki.
            DRamy = 40;
            //            Przypisanie typu profilu ramy.
            PrzekrojKonstrukcji = "40x40x2.0";
            //            Przypisanie przestrzeni na zawiasy.
            DZawias = GetPrzestrzenNaZawias();
            //            Przypisanie przestrzeni na zamek.
            DZamek = GetPrzestrzenNaZderzakFurtka();
            //            Wyliczenie szerokości światła z uwzględnieniem zawiasu lub zamka.
            So = L - (DZamek + DZawias + (2 * DRamy));
            // Clear width between the posts is L minus lock space, hinge space and two 40 posts.
            // For example, L=1000 with DZamek=30 and DZawias=20 gives So=1000-(30+20+80)=870.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                // With channel mounting strips the clear width loses a further 20, so the example
                // above becomes 850.
                So -= 20;
            }
            //            Wyliczenie wysokości zaluzji.
            HZaluzja = H - odsunYGora - odsunYDol - (2 * DRamy);
            // Ustalenie wielkości uchwutów regulacji.
            wsuniecieProfliWyp = 30;
            //            Wielkość odsunięcia zawiasów od krawędzi furtki.
            odsuniecieZawias = 185;
            //            Określenie wysokości wypłytki
            if (H <= 1210)
            {
                // Hk is the lock height above the bottom edge. Up to 1210 it falls 1 for each 1
                // the gate is lower: H=1000 gives Hk=940-210=730.
                Hk = 940 - (1210 - H);
            }
            else if (H > 1210 && H < 1690)
            {
                // Heights strictly between 1210 and 1690 share a fixed lock height.
                Hk = 1020;
            }
            else
            {
                // Heights of 1690 and above use the tallest fixed lock height.
                Hk = 1110;
            }
            //            Określenie rodzaju antaby.
            if (H <= 1210)
            {
                // Bar handle length by height: up to 1210 gives a600, up to 1330 gives a680, and
                // anything taller falls to a800.
                antaba = RodzajAntaba.a600;
            }
            else if (H <= 1330)
            {
                antaba = RodzajAntaba.a680;
            }
            else if (H > 1300)
            {
                antaba = RodzajAntaba.a800;
            }
        }

        //        Metoda zwracająca elementy konstrukcji: poszczególne profile
        //        furtki wraz z wypełnieniem pionowym oraz zawiasami i zamkami.
        public override Konstrukcje.ElementKonstrukcji GetElementKonstrukcji()
        {
            // A new element is built on every call, so repeated calls do not accumulate
            // primitives.
            elemFurtka = new Konstrukcje.ElementKonstrukcji();
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                // On invalid input only the placeholder drawing is added, and the error kind has
                // already been set by SprawdzPoprawnosc.
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }
            //            Rama lewa pionowa.
            var odsxP = PktWstaw.X;

            // odsxP is the X of the left post. For P_PO and L_UL the hinges sit on the left, so
            // the hinge space is left free. For L_PO and P_UL the lock sits on the left, so the
            // lock space is left free, plus 20 for a channel strip.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                odsxP = PktWstaw.X + DZawias;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                odsxP = PktWstaw.X + DZamek;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    odsxP += 20;
                }
            }
            // Both posts run the full height H with their bottom edge at PktWstaw.Y + H. The rails
            // fit between them.
            var ramaLewaPionowaFurtka = new Konstrukcje.Rama.ProfilLewy
            {
                XWstaw = odsxP,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "40x40x2.0"
            };
            // Each post gets an end cap centred on it at the top edge, PktWstaw.Y.
            elemFurtka.AddToList(ramaLewaPionowaFurtka);
            //            Zakończenie ramy lewej pionowej.
            var zakRamLewPion = new Konstrukcje.Pozostale.ZakonczenieKsztaltownikowNOFPoziome
            {
                pktWstawienia = new System.Windows.Point(odsxP + (DRamy / 2), PktWstaw.Y),
                CzyPrzeslo = false
            };
            elemFurtka.AddToList(zakRamLewPion);
            //            Rama prawa pionowa.
            var ramaPrawaPion = new Konstrukcje.Rama.ProfilPrawy
            {
                XWstaw = odsxP + DRamy + So,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "40x40x2.0"
            };
            // The right post starts after the left post and the clear width, so the opening
            // between them is exactly So.
            elemFurtka.AddToList(ramaPrawaPion);
            //            Zakończenie prawe pionowe.
            var zakRamPraPion = new Konstrukcje.Pozostale.ZakonczenieKsztaltownikowNOFPoziome
            {
                pktWstawienia = new System.Windows.Point(odsxP + DRamy + So + (DRamy / 2), PktWstaw.Y),
                CzyPrzeslo = false
            };
            elemFurtka.AddToList(zakRamPraPion);
            //            Rama górna.
            var ramaGorna = new Konstrukcje.Rama.ProfilGorny
            {
                XWstaw = odsxP + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy
            };
            // The top rail spans only So between the posts. Its bottom edge sits odsunYGora +
            // DRamy below the top, so the rail is inset 5 from the top.
            elemFurtka.AddToList(ramaGorna);
            //            Rama dolna.
            var ramaDolna = new Konstrukcje.Rama.ProfilDolny
            {
                XWstaw = odsxP + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
            };
            // The bottom rail's bottom edge is 5 above the overall bottom, mirroring the top
            // inset.
            elemFurtka.AddToList(ramaDolna);
            //            Wypełnienie lewe.
            var ceowLewyFurtka = new Konstrukcje.Wypelnienie.CeownikWypelnieniaPionowy
            {
                XWstaw = odsxP + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerCeownik,
                DlugoscRys = HZaluzja,
                DlugoscRzeczywista = HZaluzja,
                RysowacWypelnienie = true
            };
            // The side channels stand inside the frame against each post. Their length HZaluzja is
            // H - 10 - 80, the height between the rails.
            elemFurtka.AddToList(ceowLewyFurtka);
            //            Wypełnienie prawe.
            var ceowPrawyFurtka = new Konstrukcje.Wypelnienie.CeownikWypelnieniaPionowy
            {
                XWstaw = odsxP + DRamy + So - szerCeownik,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerCeownik,
                DlugoscRys = HZaluzja,
                DlugoscRzeczywista = HZaluzja,
                RysowacWypelnienie = true
            };
            // The right channel is shifted left by its own width so that its outer face touches
            // the right post.
            elemFurtka.AddToList(ceowPrawyFurtka);
            //            Wypełnienie.
            var wypelnienie = new Konstrukcje.Wypelnienie.ZaluzjaBeryl(
                odsxP + DRamy + szerCeownik,
                PktWstaw.Y + odsunYGora + DRamy + przeswitGorny,
                So - (2 * szerCeownik),
                H - odsunYDol - odsunYGora - (2 * DRamy),
                odsunYGora,
                TypElementu.Furtka,
                false,
                false
            );
            // The louvre fills the space between the two channels, width So - 70, starting below
            // the top rail plus the 5 top gap. For So=850 it is 780 wide.
            elemFurtka.AddToList(wypelnienie);
            //            montaż zawiasów na ceowniku
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                // Channel mounting strips, 20 wide and full height, sit at both outer edges of the
                // overall width L.
                var ceowMontazowyZawias1 = new Konstrukcje.PozostaleKonstrukcja.CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(ceowMontazowyZawias1);
                var ceowMontazowyZawias2 = new Konstrukcje.PozostaleKonstrukcja.CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(ceowMontazowyZawias2);
            }
            //            Zawiasy
            var pktZawiasaLewego = new System.Windows.Point(0, 0);
            var pktZawiasaPrawego = new System.Windows.Point(0, 0);
            bool czyLustrzane = false;
            // Hinge X starts at the outer edge on the hinge side. It moves inwards by 20 for
            // channel strips, or by DZawias for 180-degree hinges.
            double odsuniecieZawiasPomocnicza = PktWstaw.X;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    odsuniecieZawiasPomocnicza += 20;
                }
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    odsuniecieZawiasPomocnicza += DZawias;
                }
                // pktZawiasaLewego holds the upper hinge and pktZawiasaPrawego the lower one. For
                // H=1500 they sit at PktWstaw.Y+185 and PktWstaw.Y+1315.
                pktZawiasaLewego = new System.Windows.Point(odsuniecieZawiasPomocnicza, PktWstaw.Y + odsuniecieZawias);
                pktZawiasaPrawego = new System.Windows.Point(odsuniecieZawiasPomocnicza, PktWstaw.Y + H - odsuniecieZawias);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                // Hinges on the right start from the right outer edge, PktWstaw.X + L, and move
                // left by the same allowances.
                odsuniecieZawiasPomocnicza = PktWstaw.X + L;

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    odsuniecieZawiasPomocnicza -= 20;
                }
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    odsuniecieZawiasPomocnicza -= DZawias;
                }
                // Right-side hinges are drawn mirrored, and the same flag is passed to the
                // anchors.
                czyLustrzane = true;
                pktZawiasaLewego = new System.Windows.Point(odsuniecieZawiasPomocnicza, PktWstaw.Y + odsuniecieZawias);
                pktZawiasaPrawego = new System.Windows.Point(odsuniecieZawiasPomocnicza, PktWstaw.Y + H - odsuniecieZawias);
            }
            var zawiasLewy = new Konstrukcje.PozostaleKonstrukcja.Zawias
            {
                pktWstawienia = pktZawiasaLewego,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = czyLustrzane,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180()
            };
            elemFurtka.AddToList(zawiasLewy);
            var zawiasPrawy = new Konstrukcje.PozostaleKonstrukcja.Zawias
            {
                pktWstawienia = pktZawiasaPrawego,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = czyLustrzane,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180()
            };
            elemFurtka.AddToList(zawiasPrawy);

            //            Kotwy zawiasów
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                // Anchors are drawn only for glued-in hinges, at the same two points as the
                // hinges.
                var kotwaGorna = new Konstrukcje.PozostaleKonstrukcja.Kotwa
                {
                    PktWstawienia = pktZawiasaLewego,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = czyLustrzane
                };
                elemFurtka.AddToList(kotwaGorna);
                var kotwaDolna = new Konstrukcje.PozostaleKonstrukcja.Kotwa
                {
                    PktWstawienia = pktZawiasaPrawego,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = czyLustrzane
                };
                elemFurtka.AddToList(kotwaDolna);
            }


            //            Zamek.
            var pktZamka = new System.Windows.Point(0, 0);
            var pktZderzakaZamka = new System.Windows.Point(0, 0);
            bool czyZamekPrawy = false;
            // The keeper offset uses the same call that gave DZamek, so the keeper lands inside
            // the lock space beside the post.
            double odsuniecieZaderzak = GetPrzestrzenNaZderzakFurtka();

            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                // The lock sits on the post opposite the hinges, 23 in from that post's outer
                // face. Its Y places it Hk above the bottom edge: H=1500 with Hk=1020 gives
                // PktWstaw.Y+480.
                czyZamekPrawy = true;
                pktZamka = new System.Windows.Point(odsxP + (2 * DRamy) + So - 23, PktWstaw.Y + H - Hk);
                pktZderzakaZamka = new System.Windows.Point(odsxP + (2 * DRamy) + So + odsuniecieZaderzak, pktZamka.Y);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                // Lock on the left: 23 inside the left post's outer face, with the keeper the same
                // offset further out to the left.
                pktZamka = new System.Windows.Point(odsxP + 23, PktWstaw.Y + H - Hk);
                pktZderzakaZamka = new System.Windows.Point(odsxP - odsuniecieZaderzak, pktZamka.Y);
            }

            var zamekFurtka = new Konstrukcje.PozostaleKonstrukcja.Zamek
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = klamka,
                rodzajZamka = zamek,
                zamekPoPrawej = czyZamekPrawy,
                pktWstawienia = pktZamka
            };
            elemFurtka.AddToList(zamekFurtka);

            // The bar handle reuses pktZamka at the lock height, but inset 20 instead of 23, on
            // the same side as the lock.
            if (klamka == RodzajKlamki.Antaba)
            {
                if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                {
                    pktZamka = new System.Windows.Point(odsxP + (2 * DRamy) + So - 20, PktWstaw.Y + H - Hk);
                }
                else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                {
                    pktZamka = new System.Windows.Point(odsxP + 20, PktWstaw.Y + H - Hk);
                }

                var antabaDoFurtki = new Konstrukcje.PozostaleKonstrukcja.Antaba { pktWstawienia = pktZamka, antabaPoPrawej = czyZamekPrawy, antaba = antaba };
                elemFurtka.AddToList(antabaDoFurtki);


            }
            // The keeper is always added, whatever the handle type, at the point computed beside
            // the lock.
            var zaczepDoFurtki = new Konstrukcje.PozostaleKonstrukcja.ChwytakFurtki
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajZamka = zamek,
                zamekPoPrawej = czyZamekPrawy,
                pktWstawienia = pktZderzakaZamka
            };
            elemFurtka.AddToList(zaczepDoFurtki);

            // For P_PO the masking angle starts DZawias left of the left post. For any other
            // direction it ends DZawias beyond the right post's outer face, with its 70 width laid
            // back to the left.
            if (CzyRysowacKatownikMaskujacyFurtka())
            {
                var katownikMaskujacyFurtka = new Konstrukcje.PozostaleKonstrukcja.MaskownicaZawiasow
                {
                    XWstaw = kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ?
                    odsxP - DZawias : odsxP + (2 * DRamy) + So + DZawias - 70,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "70x30x2.0",
                    SzerokoscCeownik = 70,
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(katownikMaskujacyFurtka);
            }
            //            Skrzynka pocztowa

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                var skrzynka = new Konstrukcje.Pozostale.SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                // wsp0 places the box so that its bottom is (iloscSegmentow - 10) segments below
                // the louvre's top. For 20 segments of 50 that is 500 down, minus the box height.
                double wsp0 = wypelnienie.pktWstawienia.Y + ((wypelnienie.iloscSegmentow - 10) * wypelnienie.wysSegmentObliczony) - skrzynka.GetWysokoscSkrzynki;
                double yProfilGorny = PktWstaw.Y + odsunYGora + DRamy;
                // Above 1500 high, Math.Max takes the lower of the two positions, so the box never
                // rises above the top rail's lower edge. Lower gates place it right under the top
                // rail.
                double ySkrzynki = H > 1500 ? Math.Max(wsp0, yProfilGorny) : yProfilGorny;
                // X is computed over the clear opening, from the inner face of the left post
                // across the width So, for a horizontal pattern.
                double xSkrzynki = WyznaczXPolozeniaSkrzynka(
                    odsxP + DRamy,
                    skrzynka.GetSzerokoscSkrzynki,
                    So,
                    RodzajWzoru.poziomy,
                    0
                );
                skrzynka.pktWstawienia = new System.Windows.Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemFurtka.AddToList(skrzynka);
            }

            return elemFurtka;
        }
    }
}
