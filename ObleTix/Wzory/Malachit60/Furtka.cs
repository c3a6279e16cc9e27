/*
 * Builds the drawing of a single-leaf gate in the Malachit60 pattern family. The constructor
 * decodes the XML and calls LiczParametry, which sets fixed sizes, the gaps for hinge and lock,
 * the inner width So and the lock height Hk. It then counts the horizontal fill bars.
 * GetElementKonstrukcji reads those fields and fills an ElementKonstrukcji in a fixed order: frame
 * with end caps, vertical channels, fill bars, optional mounting channels, hinges and anchors,
 * lock, handle plate, catch, cover angle and mailbox. The opening direction picks which side
 * carries the hinges and which the lock, and through xStart it shifts every part.
 */
using ObleTix.Konstrukcje;
using System.Windows;

namespace ObleTix.Wzory.Malachit60
{
    /// <summary>
    /// Furtka's constructor makes no explicit base call, so it runs the parameterless
    /// Malachit60Main constructor and not the one that builds a Furtka from XML.
    /// </summary>
    public class Furtka : Malachit60Main
    {
        /// <summary>
        /// Replaced by a new instance on every GetElementKonstrukcji call, so earlier results are
        /// not added to.
        /// </summary>
        private ElementKonstrukcji elemFurtka = null;
        /// <summary>
        /// Handle plate size chosen from H in LiczParametry and passed to the Antaba element when
        /// the handle type is Antaba.
        /// </summary>
        private RodzajAntaba antaba;
        /// <summary>
        /// Vertical distance of the upper hinge below the top edge and of the lower hinge above the
        /// bottom edge. LiczParametry sets it to 185.
        /// </summary>
        private int odsuniecieZawias;

        /// <summary>
        /// The order matters: XML values such as L and H must be decoded before LiczParametry, and
        /// LiczParametry sets its fields before the fill bars are counted.
        /// </summary>
        public Furtka(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();

            // PoliczProfileWypelnienia runs once for each tuple item, so the count is computed
            // twice. Each run also resets o1 and rozstaw to 40.
            ilPret = PoliczProfileWypelnienia().Item1;
            ilPretNiestandardowych = PoliczProfileWypelnienia().Item2;
        }

        /// <summary>
        /// Sets the fixed sizes of this gate: channel width 35, 5 of clearance top and bottom,
        /// 60-wide fill bars spaced 40 apart and 40-wide frame profiles. It then derives So, Hk and
        /// the handle plate size from L and H.
        /// </summary>
        private void LiczParametry()
        {
            szerCeownik = 35;

            odsunYDol = 5;
            odsunYGora = 5;
            szerProfilWyp = 60;
            rozstaw = 40;

            WyznaczRodzajZawiasowFurtkaWzoryPoziome();

            DRamy = 40;
            DRamyDol = DRamy;
            DZamek = GetPrzestrzenNaZderzakFurtka();
            DZawias = GetPrzestrzenNaZawias();
            // So is the clear span between the two side posts. For example, with L 1000, DZamek 50
            // and DZawias 30, So = 1000 - (50 + 30 + 80) = 840. With channel strips it drops to
            // 820, because a 20-wide mounting channel is drawn at the outer edge.
            So = L - (DZamek + DZawias + 2 * DRamy);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                So -= 20;

            wsuniecieProfliWyp = 30;
            odsuniecieZawias = 185;

            #region wyb√≥r odleg≈Ço≈õci antaby

            // Hk is the lock height measured up from the bottom, since the lock Y is PktWstaw.Y +
            // H - Hk. H 1010 gives 940 - 200 = 740, H 1500 gives 1020, and H 1690 or more gives
            // 1110.
            if (H <= 1210)
                Hk = 940 - (1210 - H);
            else if (H > 1210 && H < 1690)
                Hk = 1020;
            else
                Hk = 1110;

            #endregion wyb√≥r odleg≈Ço≈õci antaby

            #region wyb√≥r rodzaju za≈õlepki

            // H up to 1210 gives a600, 1211 to 1330 gives a680, and any H above 1330 reaches the
            // last branch and gives a800.
            if (H <= 1210)
                antaba = RodzajAntaba.a600;
            else if (H <= 1330)
                antaba = RodzajAntaba.a680;
            else if (H > 1300)
                antaba = RodzajAntaba.a800;

            #endregion wyb√≥r rodzaju za≈õlepki
        }

        /// <summary>
        /// Passes o1 and rozstaw, both 40, with TypElementu.Furtka to PoliczMalachit_60_80 and
        /// returns its pair of counts unchanged.
        /// </summary>
        private (int, int) PoliczProfileWypelnienia()
        {
            o1 = 40;
            rozstaw = 40;

            return PoliczMalachit_60_80(o1, rozstaw, TypElementu.Furtka);
        }

        /// <summary>
        /// Works out Hprofile as H minus the two 5 clearances and the two 40 frame depths, then
        /// fits bars at a pitch of rozstaw + szerProfilWyp. The count is kept, plus one, only when
        /// the remainder is exactly 60; otherwise it becomes 0. For example, H 1330 gives Hprofile
        /// 1240, then 1160 / 100 = 11 with remainder 60, so the result is 12. H 1290 leaves
        /// remainder 20 and gives 0. It writes the Hprofile and ilPret fields as well as returning
        /// the count.
        /// </summary>
        private int PoliczProfileWypelnienia2()
        {
            Hprofile = H - odsunYGora - odsunYDol - 2 * DRamy;

            o1 = 40;
            ilPret = (int)((Hprofile - 2 * o1) / (rozstaw + szerProfilWyp));
            dynamic c = (Hprofile - 2 * o1) % (rozstaw + szerProfilWyp);
            if (c == 60)
                ilPret = ilPret + 1;
            else
                ilPret = 0;

            return ilPret;
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemFurtka = new ElementKonstrukcji();

            // The non-standard count is stored only when the standard count is zero and the
            // non-standard one is not.
            if (ilPret == 0 && ilPretNiestandardowych != 0)
                DodajWartoscDoSlownikaZmienneElementy(elemFurtka, ZmienneElementy.IlePretow, ilPretNiestandardowych);
            else
                DodajWartoscDoSlownikaZmienneElementy(elemFurtka, ZmienneElementy.IlePretow, ilPret);

            // In SprawdzPoprawnosc, ilPret 0 sets an error code but still returns true, so drawing
            // goes on with no fill bars.
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                // When validation fails, the element holds only a placeholder drawing plus the
                // error code set by SprawdzPoprawnosc.
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }

            #region ustal punkt zaczepienia uk≈Çadu ram

            // xStart is the outer left edge of the left post. It clears the hinge gap when hinges
            // are on the left (P_PO, L_UL), or the lock gap plus any 20-wide mounting channel when
            // the lock is on the left. Any other direction leaves it at PktWstaw.X.
            double xStart = PktWstaw.X;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                xStart = PktWstaw.X + DZawias;
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                xStart = PktWstaw.X + DZamek;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                    xStart += 20;
            }

            #endregion ustal punkt zaczepienia uk≈Çadu ram

            #region rysowanie ramy

            //lewy
            Konstrukcje.Rama.ProfilRamy lewyRama = new Konstrukcje.Rama.ProfilLewy
            {
                XWstaw = xStart,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "40x40x2.0"
            };
            // Y grows downward: each part gives its bottom edge, and the posts run the full height
            // H from PktWstaw.Y.
            elemFurtka.AddToList(lewyRama);

            //put do zakoczenia
            Konstrukcje.Pozostale.ZakonczenieKsztaltownikowNOFPoziome zakonczNOFLewy = new Konstrukcje.Pozostale.ZakonczenieKsztaltownikowNOFPoziome
            {
                pktWstawienia = new Point(xStart + DRamy / 2, PktWstaw.Y),
                CzyPrzeslo = false
            };
            // The end cap is centred on the top of the left post.
            elemFurtka.AddToList(zakonczNOFLewy);

            //prawy
            Konstrukcje.Rama.ProfilRamy prawyRama = new Konstrukcje.Rama.ProfilPrawy
            {
                XWstaw = xStart + DRamy + So,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "40x40x2.0"
            };
            // The right post starts where the span So ends, so the total frame width is So + 2 *
            // DRamy.
            elemFurtka.AddToList(prawyRama);

            //put do zakoczenia
            Konstrukcje.Pozostale.ZakonczenieKsztaltownikowNOFPoziome zakonczNOFPrawy = new Konstrukcje.Pozostale.ZakonczenieKsztaltownikowNOFPoziome
            {
                pktWstawienia = new Point(xStart + DRamy + So + DRamy / 2, PktWstaw.Y),
                CzyPrzeslo = false
            };
            elemFurtka.AddToList(zakonczNOFPrawy);

            //gora
            Konstrukcje.Rama.ProfilRamy gornyRama = new Konstrukcje.Rama.ProfilGorny
            {
                XWstaw = xStart + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy
            };

            // The top rail fits between the posts, and its bottom edge sits odsunYGora + DRamy
            // below the top, so it is drawn 5 below the post tops.
            elemFurtka.AddToList(gornyRama);

            //dol
            Konstrukcje.Rama.ProfilRamy dolnyRama = new Konstrukcje.Rama.ProfilDolny
            {
                XWstaw = xStart + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyDol,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
            };

            // The bottom rail's lower edge sits 5 above the bottom of the posts.
            elemFurtka.AddToList(dolnyRama);

            #endregion rysowanie ramy

            #region rysowanie wypenienie

            //ceowniki wypelnienia
            Konstrukcje.Wypelnienie.CeownikWypelnieniaPionowy ceownikWL = new Konstrukcje.Wypelnienie.CeownikWypelnieniaPionowy
            {
                XWstaw = xStart + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamyDol,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerCeownik,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true
            };
            // Both channels stand on the bottom rail, inside the posts, with length Hprofile. The
            // left one touches the inner face of the left post.
            elemFurtka.AddToList(ceownikWL);

            Konstrukcje.Wypelnienie.CeownikWypelnieniaPionowy ceownikWP = new Konstrukcje.Wypelnienie.CeownikWypelnieniaPionowy
            {
                XWstaw = xStart + DRamy + So - szerCeownik,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamyDol,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerCeownik,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true
            };
            // The right channel is set back by its own width so it touches the inner face of the
            // right post.
            elemFurtka.AddToList(ceownikWP);

            //profile wypelnienia
            double y = 0;
            // Bars stack upward from the bottom rail at a pitch of rozstaw + szerProfilWyp. For
            // example, with PktWstaw.Y 0 and H 1500, the first bottom edge is 1500 - 5 - 40 - 40 =
            // 1415, and the next ones are 1315, 1215 and so on.
            for (int i = 0; i < ilPret; i++)
            {
                if (i == 0)
                    y = PktWstaw.Y + H - odsunYDol - DRamyDol - o1;
                else
                    y = y - (rozstaw + szerProfilWyp);

                Konstrukcje.Wypelnienie.KsztaltownikPoziomy wyp;
                // When a channel colour is set and differs from the product colour, every bar is
                // shaded dark grey if ilPret equals IloscCeownikow. Otherwise only indices
                // strictly between ilPret - 2 - IloscCeownikow and ilPret - 1 are shaded; for
                // example, 10 bars and 3 channels shade i = 6, 7 and 8, but not the top bar i = 9.
                // The cut length adds 30 at each end for the part inside the channels: So 820
                // draws 750 and cuts 810.
                if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret == IloscCeownikow)
                    wyp = new Konstrukcje.Wypelnienie.KsztaltownikPoziomy
                    {
                        XWstaw = xStart + DRamy + szerCeownik,
                        YDolnejKrawedzi = y,
                        DlugoscKszt = So - 2 * szerCeownik,
                        DlugoscRzeczywista = So - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        Kolor = System.Windows.Media.Brushes.DarkGray
                    };
                else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && i > ilPret - 2 - IloscCeownikow && i < ilPret - 1)
                    wyp = new Konstrukcje.Wypelnienie.KsztaltownikPoziomy
                    {
                        XWstaw = xStart + DRamy + szerCeownik,
                        YDolnejKrawedzi = y,
                        DlugoscKszt = So - 2 * szerCeownik,
                        DlugoscRzeczywista = So - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        Kolor = System.Windows.Media.Brushes.DarkGray
                    };
                else
                    wyp = new Konstrukcje.Wypelnienie.KsztaltownikPoziomy
                    {
                        XWstaw = xStart + DRamy + szerCeownik,
                        YDolnejKrawedzi = y,
                        DlugoscKszt = So - 2 * szerCeownik,
                        DlugoscRzeczywista = So - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp
                    };
                elemFurtka.AddToList(wyp);
            }
            #endregion rysowanie wypenienie

            #region ceowniki monta≈ºowe

            // Mounting channel strips, each 20 wide and full height, sit at both outer edges of
            // the overall width L.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                Konstrukcje.PozostaleKonstrukcja.CeownikMontazowyZawias ceownik60x20 = new Konstrukcje.PozostaleKonstrukcja.CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true,
                };
                elemFurtka.AddToList(ceownik60x20);

                Konstrukcje.PozostaleKonstrukcja.CeownikMontazowyZawias ceownik60x20Prawy = new Konstrukcje.PozostaleKonstrukcja.CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true,
                };
                elemFurtka.AddToList(ceownik60x20Prawy);
            }

            #endregion ceowniki monta≈ºowe

            #region rysowanie zawias√≥w

            //zawiasy p) i lewy
            Point zawiasPG = new Point(0, 0);
            Point zawiasPD = new Point(0, 0);
            bool zawiaspPoPrawej = false;
            double xLewyZaw = PktWstaw.X;
            // Hinges on the left sit at the outer edge, moved in by 20 for channel strips or by
            // DZawias for 180-degree hinges. The right-hand branch mirrors this from PktWstaw.X +
            // L. For any other direction both points stay at the origin.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                    xLewyZaw += 20;

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                    xLewyZaw += DZawias;

                zawiasPG = new Point(xLewyZaw, PktWstaw.Y + odsuniecieZawias);
                zawiasPD = new Point(xLewyZaw, PktWstaw.Y + H - odsuniecieZawias);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                xLewyZaw = PktWstaw.X + L;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                    xLewyZaw -= 20;

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                    xLewyZaw -= DZawias;

                zawiaspPoPrawej = true;
                zawiasPG = new Point(xLewyZaw, PktWstaw.Y + odsuniecieZawias);
                zawiasPD = new Point(xLewyZaw, PktWstaw.Y + H - odsuniecieZawias);
            }
            // The upper and lower hinges share type, side and direction and differ only in their
            // insertion point.
            Konstrukcje.PozostaleKonstrukcja.Zawias zawiasG = new Konstrukcje.PozostaleKonstrukcja.Zawias
            {
                pktWstawienia = zawiasPG,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawiaspPoPrawej,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemFurtka.AddToList(zawiasG);

            Konstrukcje.PozostaleKonstrukcja.Zawias zawiasD = new Konstrukcje.PozostaleKonstrukcja.Zawias
            {
                pktWstawienia = zawiasPD,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawiaspPoPrawej,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemFurtka.AddToList(zawiasD);


            // Bonded hinges also get an anchor at each hinge point.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Konstrukcje.PozostaleKonstrukcja.Kotwa KotwaG = new Konstrukcje.PozostaleKonstrukcja.Kotwa
                {
                    PktWstawienia = zawiasPG,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawiaspPoPrawej
                };
                elemFurtka.AddToList(KotwaG);

                Konstrukcje.PozostaleKonstrukcja.Kotwa KotwaD = new Konstrukcje.PozostaleKonstrukcja.Kotwa
                {
                    PktWstawienia = zawiasPD,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawiaspPoPrawej
                };
                elemFurtka.AddToList(KotwaD);
            }
            #endregion rysowanie zawias√≥w

            #region rysowanie zamka

            Point punktZamek = new Point(0, 0);
            Point punktZderzak = new Point(0, 0);
            bool zamekpoPrawej = false;
            // The catch offset reuses the lock-side gap that LiczParametry put into DZamek.
            double wyskoscZamka = GetPrzestrzenNaZderzakFurtka();
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                zamekpoPrawej = true;
                // The lock goes on the side opposite the hinges, 23 in from the outer face of the
                // lock-side post at height Hk. The catch goes outside that post by the lock gap.
                punktZamek = new Point(xStart + 2 * DRamy + So - 23, PktWstaw.Y + H - Hk);
                punktZderzak = new Point(xStart + 2 * DRamy + So + wyskoscZamka, punktZamek.Y);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                punktZamek = new Point(xStart + 23, PktWstaw.Y + H - Hk);
                punktZderzak = new Point(xStart - wyskoscZamka, punktZamek.Y);
            }
            Konstrukcje.PozostaleKonstrukcja.Zamek zamek1 = new Konstrukcje.PozostaleKonstrukcja.Zamek
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = klamka,
                rodzajZamka = zamek,
                zamekPoPrawej = zamekpoPrawej,
                pktWstawienia = punktZamek,
            };

            elemFurtka.AddToList(zamek1);

            #endregion rysowanie zamka

            #region wstawienie za≈õlepki antaby

            // The handle plate takes the lock's height but is inset 20 rather than 23 from the
            // post face.
            if (klamka == RodzajKlamki.Antaba)
            {
                if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                    punktZamek = new Point(xStart + 2 * DRamy + So - 20, PktWstaw.Y + H - Hk);
                else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                    punktZamek = new Point(xStart + 20, PktWstaw.Y + H - Hk);

                Konstrukcje.PozostaleKonstrukcja.Antaba antaba = new Konstrukcje.PozostaleKonstrukcja.Antaba
                {
                    pktWstawienia = punktZamek,
                    antabaPoPrawej = zamekpoPrawej,
                    antaba = this.antaba,
                };
                elemFurtka.AddToList(antaba);
            }

            #endregion wstawienie za≈õlepki antaby

            #region wstawienie chwytaka furtki

            // The catch is added for every direction. Its point stays at the origin when the
            // direction matches neither pair above.
            Konstrukcje.PozostaleKonstrukcja.ChwytakFurtki chwytak = new Konstrukcje.PozostaleKonstrukcja.ChwytakFurtki
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajZamka = zamek,
                zamekPoPrawej = zamekpoPrawej,
                pktWstawienia = punktZderzak,
            };

            elemFurtka.AddToList(chwytak);

            #endregion wstawienie chwytaka furtki

            #region maskownica

            // Only P_PO places the cover at the left outer edge, xStart - DZawias. Every other
            // direction puts its right edge at the hinge-gap boundary to the right of the right
            // post.
            if (CzyRysowacKatownikMaskujacyFurtka())
            {
                Konstrukcje.PozostaleKonstrukcja.MaskownicaZawiasow katownik70 = new Konstrukcje.PozostaleKonstrukcja.MaskownicaZawiasow
                {
                    XWstaw = kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ? xStart - DZawias : xStart + 2 * DRamy + So + DZawias - 70,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "70x30x2.0",
                    SzerokoscCeownik = 70,
                    RysowacWypelnienie = true
                };

                elemFurtka.AddToList(katownik70);
            }
            #endregion maskownica

            #region rysowanie skrzynki pocztowej

            // A gate up to 1600 high has the box right under the top rail. A taller one puts its
            // bottom on the top edge of the ninth bar from the bottom: with pitch 100, that edge
            // is 85 + 8 * 100 + 60 = 945 above the frame bottom, which is what the o1, 8 * rozstaw
            // and 9 * szerProfilWyp terms sum to.
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                Konstrukcje.Pozostale.SkrzynkaNaListy skrzynka = new Konstrukcje.Pozostale.SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                double yPolozenia;
                if (H <= 1600)
                    yPolozenia = PktWstaw.Y + odsunYGora + DRamy;
                else
                    yPolozenia = PktWstaw.Y + H - odsunYDol - DRamy - o1 - 8 * rozstaw - 9 * szerProfilWyp - skrzynka.GetWysokoscSkrzynki;

                // The horizontal position is worked out within the span So, starting at the inner
                // face of the left post.
                var xPol = this.WyznaczXPolozeniaSkrzynka(xStart + DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy, 0);
                skrzynka.pktWstawienia = new Point(xPol, yPolozenia);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;

                elemFurtka.AddToList(skrzynka);
            }

            #endregion rysowanie skrzynki pocztowej

            return elemFurtka;
        }
    }
}
