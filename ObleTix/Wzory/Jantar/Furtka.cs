/*
 * Computes and draws one gate leaf: two posts, top, middle and bottom rails plus an optional extra
 * rail, evenly spaced vertical bars with end caps, ornaments in a band under the top rail, hinges,
 * a lock with its catch and an optional letter box. The constructor decodes the XML parameters.
 * LiczParametry then fixes profiles, heights and the infill width So. PoliczPrety and
 * PoliczRozstaw then search for a bar count and pitch whose end gaps fit the allowed range.
 * GetElementKonstrukcji validates through SprawdzPoprawnosc and lays every part out from PktWstaw,
 * mirroring positions by opening direction.
 */
namespace ObleTix.Wzory.Jantar
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Xml.Linq;

    using ObleTix.Konstrukcje;
    using ObleTix.Konstrukcje.Pozostale;
    using ObleTix.Konstrukcje.PozostaleKonstrukcja;
    using ObleTix.Konstrukcje.Poprzeczki;
    using ObleTix.Konstrukcje.Rama;
    using ObleTix.Konstrukcje.Wypelnienie;

    internal class Furtka : JantarMain
    {
        /// <summary>
        /// Result container, rebuilt on each GetElementKonstrukcji call and passed by ref to
        /// SprawdzPoprawnosc; every drawn part is added to it.
        /// </summary>
        private ElementKonstrukcji elemFurtka;

        /// <summary>
        /// Set once PoliczRozstaw has added or removed a bar. If a second count change would be
        /// needed, the search gives up with ilPret = 0, which also ends the recursion.
        /// </summary>
        private bool juzZmienianoIloscPretow = false;

        /// <summary>
        /// The call order is fixed: LiczParametry reads the decoded L, H, hinge and lock data, and
        /// PoliczPrety needs the So and rozstaw that LiczParametry sets.
        /// </summary>
        public Furtka(object xml)
        {
            this.DekodujParametryXML(xml);
            this.LiczParametry();
            this.PoliczPrety();
        }

        /// <summary>
        /// Fixes the profiles, the 40 frame depth, the starting bar pitch, the rail heights, and
        /// the free infill width So between the inner edges of the two posts.
        /// </summary>
        private void LiczParametry()
        {
            this.szerProfilWyp = 15.0;
            // Only the P0 bar end uses the 1.0 wall profile; every other end gets the 1.2 wall.
            this.ProfilWypelnienia = this.ZakonczeniePretow == Grot.P0 ? "15x15x1.0" : "15x15x1.2";
            this.ProfilPoprzeczki = "40x40x2.0";
            this.PrzekrojKonstrukcji = "40x40x2.0";
            this.DRamy = 40;
            this.ProfilPoprzeczkaDodatkowa = "25x25x1.5";
            this.DPoprzeczkaDodatkowa = 25;
            // Starting bar pitch; PoliczRozstaw steps it by 1 and resets it to this value whenever
            // it changes the bar count.
            this.rozstaw = 112.2;

            this.szerWypelnienia = this.L;
            // PoliczPrety overwrites these bounds with 42.5 and 114.2 before any gap is checked.
            this.o1_ZakresMax = 102.4;
            this.o1_ZakresMin = 50;

            this.wysPG = 150;
            // Distance from the top rail to the middle rail: the top rail's own DRamy plus a 97
            // band, which matches the 97 height of the ornaments drawn there.
            this.wysPG2 = this.DRamy + 97;
            // The bottom rail is placed 140 up from the bottom edge.
            this.wysPD = 100 + this.DRamy;

            this.WyznaczRodzajZawiasowFurtkaWzoryPionowe();
            // DZawias and DZamek are the clear spaces at the hinge side and the lock side of the
            // leaf; together with both posts they are taken out of L below.
            this.DZawias = this.GetPrzestrzenNaZawias();
            this.DZamek = this.GetPrzestrzenNaZderzakFurtka();

            // odejmuje od długości skrzydła wymagane odstępy do montażu i obróbki konstrukcji
            this.So = this.L - (this.DZawias + this.DZamek + (2 * this.DRamy));

            // Channel-strip mounting takes another 20, the width of each channel drawn later.
            // Example: L = 1200, DZawias 40 and DZamek 60 give So = 1200 - 180 = 1020, or 1000
            // with channels.
            if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                this.So -= 20;
            }

            // With an arc the posts stop where the arc begins, so H1 is the straight height below
            // it.
            if (this.CzyLuk)
            {
                this.H1 = this.H - this.wysLuku;
            }
            else
            {
                this.H1 = this.H;
            }

            // wysokość wypełnienia konstrukcji
            if (this.H1 < 1410)
            {
                // 1030 to bazowa wysokość konstrukcji w zalenosci od wysokości klamki.
                this.Hk = 1030 - (1410 - this.H1);
            }
            else
            {
                // From H1 = 1410 upward the lock height stays at 1030; below that it drops by the
                // same amount as H1, so H1 = 1200 gives Hk = 1030 - 210 = 820, measured up from
                // the bottom edge.
                this.Hk = 1030;
            }
        }

        /// <summary>
        /// Starts from as many whole pitches as fit in So: So = 1020 gives 1020 / 112.2 = 9.09,
        /// truncated to 9 bars. PoliczRozstaw then corrects the count and the pitch.
        /// </summary>
        private void PoliczPrety()
        {
            // These are the gap bounds PoliczRozstaw actually tests; they replace the values set
            // in LiczParametry.
            this.o1_ZakresMin = 42.5;
            this.o1_ZakresMax = 114.2;

            // wylicza ilosc pretow
            this.ilPret = (int)(this.So / this.rozstaw);
            this.PoliczRozstaw();
        }

        /// <summary>
        /// Recursive search. Each pass centres ilPret bars at pitch rozstaw, slides them clear of
        /// the lock cylinder socket, then tests the first gap o1. A gap too large widens the pitch
        /// by 1 until it reaches 114.2 and then adds a bar. A gap too small narrows the pitch by 1
        /// until it reaches 108.2 and then removes a bar. After a count change the pitch restarts
        /// at 112.2.
        /// </summary>
        private void PoliczRozstaw()
        {

            // Poniżej liczony jest rozstaw pretów początkowy. Sprawdzane jest czy mieszczą się w odpowiedniej odległości. Jeżeli odległość jest za mała to ilość pretów jest powiększana o 1, jeżeli odległość jest zbyt duża to ilość pretów jest zmniejszana o 1
            this.o1 = Math.Round(((this.So - ((this.ilPret - 1) * this.rozstaw)) / 2), 2);
            // o1 and o1bis are the two end gaps between the frame and the outer bars; the shift
            // below keeps their sum equal to So minus the span of the bars.
            this.o1bis = this.o1;

            // Poniżej sprawdzane jest czy nie ma kolizji z gniazdem wkładki w szyldzie
            double o1_odleglosc_od_gniazda_minimalna = 0;
            if (this.zamek == RodzajZamka.LAKQ)
            {
                o1_odleglosc_od_gniazda_minimalna = 107.5;
            }
            else
            {
                o1_odleglosc_od_gniazda_minimalna = 97.5;
            }

            // When the gap is under the socket clearance, the whole bar row slides: o1bis is
            // raised exactly to the clearance and o1 shrinks by the same amount. Example: So =
            // 1020 with 9 bars at 112.2 gives o1 = (1020 - 897.6) / 2 = 61.2. With the 97.5
            // clearance the shift is 36.3, so o1 = 24.9 and o1bis = 97.5.
            if (this.o1bis < o1_odleglosc_od_gniazda_minimalna)
            {
                double przesuniecie_pretow = Math.Round(o1_odleglosc_od_gniazda_minimalna - this.o1, 2);
                // przesuwa pierwszy i drugi
                this.o1 = Math.Round(this.o1 - przesuniecie_pretow, 2);
                this.o1bis = Math.Round(this.o1bis + przesuniecie_pretow, 2);
            }

            if (this.o1 > this.o1_ZakresMax)
            {
                // Once the pitch has grown to 114.2 it is not widened further; one more bar is
                // added instead and the pitch is reset.
                if (this.rozstaw >= 114.2)
                {
                    // jeżeli juz zmieniano iloscPretow to przerywamy rysowanie
                    if (this.juzZmienianoIloscPretow)
                    {
                        // The search fails here. SprawdzPoprawnosc turns ilPret == 0 into
                        // BladWzoruRozstawPretowWypelnienia, and the leaf is drawn as the
                        // placeholder for individual design.
                        this.ilPret = 0;
                        return;
                    }

                    this.ilPret++;
                    this.rozstaw = 112.2;
                    this.juzZmienianoIloscPretow = true;
                }
                else
                {
                    this.rozstaw++;
                }

                // The nested pass recomputes o1 and o1bis from scratch. Back here, the lower-bound
                // test below runs on its result.
                this.PoliczRozstaw();
            }

            // Continuing the example, o1 = 24.9 is below 42.5, so the pitch steps to 111.2, 110.2
            // and 109.2, giving o1 = 32.9, 40.9 and finally 48.9, with o1bis = 97.5. The result is
            // 9 bars at 109.2, and 48.9 + 8 * 109.2 + 97.5 = 1020.
            if (this.o1 < this.o1_ZakresMin)
            {
                // Pitches at or below 108.2 are not narrowed further; a bar is removed instead.
                if (this.rozstaw <= 108.2)
                {
                    // jeżeli juz zmieniano iloscPretow to przerywamy rysowanie
                    if (this.juzZmienianoIloscPretow)
                    {
                        this.ilPret = 0;
                        return;
                    }

                    this.ilPret--;
                    this.rozstaw = 112.2;
                    this.juzZmienianoIloscPretow = true;
                }
                else
                {
                    this.rozstaw--;
                }

                this.PoliczRozstaw();
            }
        }

        /// <summary>
        /// Builds a fresh element on every call. Horizontally the leaf runs from PktWstaw.X: a side
        /// space, the left post DRamy, the infill So, the right post DRamy and the other side
        /// space, which add back up to L. PktWstaw.Y is the top and PktWstaw.Y + H the bottom edge,
        /// and heights such as wysPD and Hk are measured up from that edge.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            this.elemFurtka = new ElementKonstrukcji();

            // Any failed check leaves BladWzoru set and returns only the placeholder drawing, so
            // the ilPret-based layout below never runs after a failed bar search.
            if (!this.SprawdzPoprawnosc(ref this.elemFurtka))
            {
                this.elemFurtka.AddToListaPrymitywow(this.RysujDoIndywidualnegoOpracowania());
                return this.elemFurtka;
            }

            // rysowanie
            double XPocWstaw = this.PktWstaw.X;

            // For P_PO and L_UL the hinge space DZawias comes first on the left. For L_PO and P_UL
            // the lock space DZamek is on the left instead, plus 20 for channel strips.
            if (this.kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ||
               this.kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                // L_UL np. przy zawiasach lewych otwireanych do wewnątrz
                XPocWstaw = this.PktWstaw.X + this.DZawias;
            }
            else if (this.kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO ||
                      this.kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                // L_PO np. przy zawiasach lewych otwieranych na zewnątrz
                // P_UL np. przy zawoasach pranych otwieranych do wewnątrz
                XPocWstaw = this.PktWstaw.X + this.DZamek;

                if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    XPocWstaw += 20; // rozszerzenie
                }
            }

            // The posts are H1 long and stand on the bottom edge, so with an arc their tops stay
            // wysLuku below PktWstaw.Y.
            ProfilRamy profLewy = new ObleTix.Konstrukcje.Rama.ProfilLewy
            {
                XWstaw = XPocWstaw,
                DlugoscProfil = this.H1,
                SzerokoscProfil = this.DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = this.PktWstaw.Y + this.H,
                PrzekrojProfil = this.PrzekrojKonstrukcji,
            };
            this.elemFurtka.AddToList(profLewy);

            // The end cap sits on the post top, centred on the post's width.
            ZakonczenieKsztaltownikowNOFPionowe zakLewy = new ObleTix.Konstrukcje.Pozostale.ZakonczenieKsztaltownikowNOFPionowe
            {
                pktWstawienia = new Point(XPocWstaw + (this.DRamy / 2), this.PktWstaw.Y + this.H - this.H1),
                SzerokoscZakonczenia = this.DRamy,
                WysokoscZakonczenia = 15,
            };
            this.elemFurtka.AddToList(zakLewy);

            ProfilRamy profPrawy = new ObleTix.Konstrukcje.Rama.ProfilPrawy
            {
                XWstaw = XPocWstaw + this.DRamy + this.So,
                DlugoscProfil = this.H1,
                SzerokoscProfil = this.DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = this.PktWstaw.Y + this.H,
                PrzekrojProfil = this.PrzekrojKonstrukcji,
            };
            this.elemFurtka.AddToList(profPrawy);

            ZakonczenieKsztaltownikowNOFPionowe zakPrawy = new ObleTix.Konstrukcje.Pozostale.ZakonczenieKsztaltownikowNOFPionowe
            {
                pktWstawienia = new Point(XPocWstaw + this.DRamy + this.So + (this.DRamy / 2), this.PktWstaw.Y + this.H - this.H1),
                SzerokoscZakonczenia = this.DRamy,
                WysokoscZakonczenia = 15,
            };
            this.elemFurtka.AddToList(zakPrawy);

            // Every rail is also collected here and handed to each bar as PoprzeczkiKolizyjne.
            List<Poprzeczka> lPoprzeczki = new List<Poprzeczka>();

            // The top rail is wysPG below the top, moved down by wysLuku when there is an arc so
            // that it stays under the arc.
            Poprzeczka poprzeczkaGorna = new ObleTix.Konstrukcje.Poprzeczki.PoprzeczkaGorna
            {
                Dp = this.So,
                Gp = this.DRamy,
                X = XPocWstaw + this.DRamy,
                wysokoscMontazu = this.CzyLuk ? this.PktWstaw.Y + this.wysLuku + this.wysPG : this.PktWstaw.Y + this.wysPG,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = this.ProfilPoprzeczki,
            };
            this.elemFurtka.AddToList(poprzeczkaGorna);
            lPoprzeczki.Add(poprzeczkaGorna);

            // The middle rail uses the lighter 25 profile and sits wysPG2 below the top rail,
            // leaving the ornament band between the two.
            Poprzeczka poprzeczkaSrodkowa = new ObleTix.Konstrukcje.Poprzeczki.PoprzeczkaSrodkowa
            {
                Dp = this.So,
                Gp = this.DPoprzeczkaDodatkowa,
                X = XPocWstaw + this.DRamy,
                wysokoscMontazu = this.CzyLuk ? this.PktWstaw.Y + this.wysLuku + this.wysPG + this.wysPG2 : this.PktWstaw.Y + this.wysPG + this.wysPG2,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = this.ProfilPoprzeczkaDodatkowa,
            };
            this.elemFurtka.AddToList(poprzeczkaSrodkowa);
            lPoprzeczki.Add(poprzeczkaSrodkowa);

            // The bottom rail is placed wysPD = 140 up from the bottom edge.
            Poprzeczka poprzeczkaDolna = new ObleTix.Konstrukcje.Poprzeczki.PoprzeczkaDolna
            {
                Dp = this.So,
                Gp = this.DRamy,
                X = XPocWstaw + this.DRamy,
                wysokoscMontazu = this.PktWstaw.Y + this.H - this.wysPD,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = this.ProfilPoprzeczki,
            };
            this.elemFurtka.AddToList(poprzeczkaDolna);
            lPoprzeczki.Add(poprzeczkaDolna);

            // poprzeczka dodatkowa
            if (this.CzyDodatkowaPoprzeczka)
            {
                Poprzeczka poprzeczkaDodatkowa = new ObleTix.Konstrukcje.Poprzeczki.PoprzeczkaDodatkowa
                {
                    Dp = this.So,
                    Gp = this.DRamy,
                    X = XPocWstaw + this.DRamy,
                    wysokoscMontazu = this.PktWstaw.Y + this.H - this.wysPD2,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = this.ProfilPoprzeczki,
                };
                this.elemFurtka.AddToList(poprzeczkaDodatkowa);
                lPoprzeczki.Add(poprzeczkaDodatkowa);
            }

            if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                // Channel strips flank the full width L, one 20 wide at each edge, each running
                // the post height H1.
                CeownikMontazowyZawias ceownikLewy = new ObleTix.Konstrukcje.PozostaleKonstrukcja.CeownikMontazowyZawias
                {
                    XWstaw = this.PktWstaw.X,
                    DlugoscCeownik = this.H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = this.PktWstaw.Y + this.H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true,
                };
                this.elemFurtka.AddToList(ceownikLewy);

                CeownikMontazowyZawias ceownikPrawy = new ObleTix.Konstrukcje.PozostaleKonstrukcja.CeownikMontazowyZawias
                {
                    XWstaw = this.PktWstaw.X + this.L - 20,
                    DlugoscCeownik = this.H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = this.PktWstaw.Y + this.H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true,
                };
                this.elemFurtka.AddToList(ceownikPrawy);
            }

            // zawiasy - wyznaczenie punktów wstawienia.
            Point pktWstawZawLewy = new Point(0, 0);
            Point pktWstawZawPrawy = new Point(0, 0);
            bool czyZawiasyPrawe = false;

            double XDoWstawianiaZawiasow = this.PktWstaw.X;

            if (this.kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ||
                this.kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                // L_UL np. przy zawiasach lewych otwireanych do wewnątrz
                if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    XDoWstawianiaZawiasow += 20; // rozszerzenie
                }

                if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    XDoWstawianiaZawiasow += this.DZawias;
                }

                pktWstawZawLewy = new Point(
                    XDoWstawianiaZawiasow,
                   this.CzyLuk ? this.PktWstaw.Y + this.wysLuku + this.wysPG + (this.DRamy / 2) : this.PktWstaw.Y + this.wysPG + (this.DRamy / 2));
                pktWstawZawPrawy = new Point(XDoWstawianiaZawiasow, this.PktWstaw.Y + this.H - this.wysPD + (this.DRamy / 2));
            }
            else if (this.kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO ||
                     this.kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                // Hinges on the right: the X is measured back from the right edge by the same
                // channel and 180-degree hinge allowances used on the left.
                XDoWstawianiaZawiasow = this.PktWstaw.X + this.L;

                // L_PO np. przy zawiasach lewych otwieranych na zewnątrz
                // P_UL np. przy zawoasach pranych otwieranych do wewnątrz
                if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    XDoWstawianiaZawiasow -= 20;
                }

                if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    XDoWstawianiaZawiasow -= this.DZawias;
                }

                czyZawiasyPrawe = true;
                pktWstawZawLewy = new Point(
                    XDoWstawianiaZawiasow,
                    this.CzyLuk ? this.PktWstaw.Y + this.wysLuku + this.wysPG + (this.DRamy / 2) : this.PktWstaw.Y + this.wysPG + (this.DRamy / 2));
                pktWstawZawPrawy = new Point(XDoWstawianiaZawiasow, this.PktWstaw.Y + this.H - this.wysPD + (this.DRamy / 2));
            }

            ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias zawiasLewy = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias
            {
                pktWstawienia = pktWstawZawLewy,
                typMontazu = this.typMontazuFurtkaBrama,
                rodzajZawiasu = this.rodzajZawiasow,
                ZawiasyPrawe = czyZawiasyPrawe,
                KierunekOtwierania = this.GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = this.DZawias,
            };
            this.elemFurtka.AddToList(zawiasLewy);

            ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias zawiasPrawy = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias
            {
                pktWstawienia = pktWstawZawPrawy,
                typMontazu = this.typMontazuFurtkaBrama,
                rodzajZawiasu = this.rodzajZawiasow,
                ZawiasyPrawe = czyZawiasyPrawe,
                KierunekOtwierania = this.GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = this.DZawias,
            };
            this.elemFurtka.AddToList(zawiasPrawy);

            // dodanie kotew przy montazu zawiasów wklejanych.
            if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                // Anchors for bonded hinges go at the same two points as the hinges.
                ObleTix.Konstrukcje.PozostaleKonstrukcja.Kotwa kotwa_lewy_gore = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Kotwa
                {
                    PktWstawienia = pktWstawZawLewy,
                    RodzajZawiasu = this.rodzajZawiasow,
                    ZawiasyPrawe = czyZawiasyPrawe,
                };
                this.elemFurtka.AddToList(kotwa_lewy_gore);

                ObleTix.Konstrukcje.PozostaleKonstrukcja.Kotwa kotwa_lewy_dol = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Kotwa
                {
                    PktWstawienia = pktWstawZawPrawy,
                    RodzajZawiasu = this.rodzajZawiasow,
                    ZawiasyPrawe = czyZawiasyPrawe,
                };
                this.elemFurtka.AddToList(kotwa_lewy_dol);
            }

            // LukWzoru turns a bar's offset from the middle of So into that bar's length, measured
            // up from the bottom edge.
            double powRysH = this.So;
            LukWzoru lukWzoru;
            if (this.CzyLuk)
            {
                lukWzoru = new LukWzoru(150, powRysH, this.H);
            }
            else
            {
                lukWzoru = new LukWzoru(0, powRysH, this.H); // punkt srodkowy nie jest istotny dla brak luku wystarczy tylko promien
            }

            double o1Rysowanie = 0;

            // The row is drawn from the left, so the left gap is o1 when the lock is on the right
            // (P_PO, L_UL) and o1bis when it is on the left. Either way, the socket clearance
            // o1bis ends up on the lock side.
            if (this.kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ||
                this.kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                o1Rysowanie = this.o1;
            }
            else if (this.kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO ||
                     this.kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                o1Rysowanie = this.o1bis;
            }

            for (int i = 0; i < this.ilPret; i++) // i to nr pretu
            {
                // podstawienie kolejnego pretu
                double dlugoscPretu;
                double odlOdSrodka = 0;
                double x = 0;
                double srodek = XPocWstaw + this.DRamy + (this.So / 2);
                // Bar i stands at o1Rysowanie + i * rozstaw from the inner edge of the left post.
                // Its offset from the centre, corrected by the delta from
                // WyznaczDeltaDlaRysowaniaPretow, selects its length from the arc.
                double xAktPretu = XPocWstaw + this.DRamy + o1Rysowanie + (i * this.rozstaw);
                x = this.WyznaczDeltaDlaRysowaniaPretow(xAktPretu, srodek, TypElementu.Furtka);
                odlOdSrodka = (powRysH / 2) - o1Rysowanie - (i * this.rozstaw) + x;

                dlugoscPretu = lukWzoru.LiczDlugoscProfiluWPozycji(odlOdSrodka);
                ZakonczeniePreta zak = new ObleTix.Konstrukcje.Pozostale.ZakonczeniePreta(new Point(XPocWstaw + this.DRamy + o1Rysowanie + (i * this.rozstaw), this.PktWstaw.Y + this.H - dlugoscPretu))
                {
                    grot = this.ZakonczeniePretow,
                };
                // From here on the variant returned by WybierzZakonczeniePreta is used, chosen by
                // grot. It sits on the bar top, and the bar below it is shortened by
                // SkrocPretODlugosc so that bar and cap together reach the computed length.
                zak = zak.WybierzZakonczeniePreta();
                KsztaltownikPionowy ksztPion = new KsztaltownikPionowy
                {
                    DlugoscKszt = dlugoscPretu - zak.SkrocPretODlugosc(), // tej wartości podawana jest wartosc do rysowania
                    PoprzeczkiKolizyjne = lPoprzeczki,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = this.szerProfilWyp,
                    XWstaw = XPocWstaw + this.DRamy + o1Rysowanie + (i * this.rozstaw),
                    YDolnejKrawedziKszt = this.PktWstaw.Y + this.H,
                    Przekroj = this.ProfilWypelnienia,
                };
                this.elemFurtka.AddToList(ksztPion);
                this.elemFurtka.AddToList(zak);
            }

            // ELEMENTY  OZDOBNE
            double szerokosc_elementu = this.rozstaw - this.szerProfilWyp;
            bool czyOtwieraneNaZewnatrz = this.kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO ||
                                          this.kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL;
            // Each ornament is rozstaw - 15 wide and fills the gap between two bars.
            // ucieciePoLewej and ucieciePoPrawej are the clear widths from each post to the
            // nearest bar edge. Example: So = 1020, o1Rysowanie = 48.9, pitch 109.2 and 9 bars
            // give 94.2-wide ornaments, 41.4 on the left and 1020 - (48.9 + 873.6 + 7.5) = 90 on
            // the right.
            double ucieciePoLewej = o1Rysowanie - (szerProfilWyp / 2);
            double ucieciePoPrawej = this.So - (o1Rysowanie + ((ilPret - 1) * rozstaw) + (szerProfilWyp / 2));
            for (int i = 0; i < this.ilPret; i++)
            {
                // pierwszy
                if (i == 0)
                {
                    // A left end ornament is added only when there is at least 70 of clear width.
                    // It is centred one pitch left of the first regular ornament and trimmed on
                    // the left by whatever exceeds the space, never by less than 0. In the example
                    // 41.4 is too narrow, so none is drawn.
                    if (czyOtwieraneNaZewnatrz && ucieciePoLewej >= 70 ||
                        !czyOtwieraneNaZewnatrz && ucieciePoLewej >= 70)
                    {
                        ElementOzdobnyX eoz = new ObleTix.Konstrukcje.Wypelnienie.ElementOzdobnyX
                        {
                            pktWstawienia = new Point(XPocWstaw + this.DRamy + o1Rysowanie + (szerProfilWyp / 2) + (szerokosc_elementu / 2) - this.rozstaw,
                            this.CzyLuk ? this.PktWstaw.Y + this.wysLuku + this.wysPG + this.DRamy + 48 : this.PktWstaw.Y + this.wysPG + this.DRamy + 48),
                            szerX = szerokosc_elementu,
                            wysX = 97,
                            profil = string.Empty,
                            ucieciezLewej = szerokosc_elementu - ucieciePoLewej > 0 ? szerokosc_elementu - ucieciePoLewej : 0,
                        };
                        this.elemFurtka.AddToList(eoz);
                    }
                }

                // ostatni
                if (i == this.ilPret - 1)
                {
                    // A right space over 70 gets an end ornament trimmed by its width minus the
                    // space, here 94.2 - 90 = 4.2, and continue skips the regular ornament for the
                    // last bar.
                    if (czyOtwieraneNaZewnatrz && ucieciePoPrawej > 70 ||
                         !czyOtwieraneNaZewnatrz && ucieciePoPrawej > 70)
                    {
                        ElementOzdobnyX eoz = new ObleTix.Konstrukcje.Wypelnienie.ElementOzdobnyX
                        {
                            pktWstawienia = new Point(XPocWstaw + this.DRamy + o1Rysowanie + (szerProfilWyp / 2) + (szerokosc_elementu / 2) + (i * this.rozstaw),
                            this.CzyLuk ? this.PktWstaw.Y + this.wysLuku + this.wysPG + this.DRamy + 48 : this.PktWstaw.Y + this.wysPG + this.DRamy + 48),
                            szerX = szerokosc_elementu,
                            wysX = 97,
                            profil = string.Empty,
                            ucieciezPrawej = szerokosc_elementu - ucieciePoPrawej > 0 ? szerokosc_elementu - ucieciePoPrawej : 0,
                        };
                        this.elemFurtka.AddToList(eoz);
                        continue;
                    }
                }

                // Each bar before the last gets the ornament in the gap to its right. The last bar
                // reaches this point only when the branch above was not taken, and then adds one
                // only when ucieciePoPrawej is exactly 70.
                if (i != this.ilPret - 1 || ucieciePoPrawej >= 70)
                {
                    ElementOzdobnyX eoz = new ObleTix.Konstrukcje.Wypelnienie.ElementOzdobnyX
                    {
                        pktWstawienia = new Point(XPocWstaw + this.DRamy + o1Rysowanie + (szerProfilWyp / 2) + (szerokosc_elementu / 2) + (i * this.rozstaw),
                        this.CzyLuk ? this.PktWstaw.Y + this.wysLuku + this.wysPG + this.DRamy + 48 : this.PktWstaw.Y + this.wysPG + this.DRamy + 48),
                        szerX = szerokosc_elementu,
                        wysX = 97,
                        profil = string.Empty,
                    };
                    this.elemFurtka.AddToList(eoz);
                }
            }

            // ramy
            Point ramaZamek = new Point(0, 0);
            Point pktWstawZamka = new Point(0, 0);
            bool czyZamekPoPrawej = false;

            // Przestzeń na zamek.
            double ramaZamekPrzestrzenNaZderzak = this.GetPrzestrzenNaZderzakFurtka();

            // With the lock on the right it goes at the inner edge of the right post, and the
            // catch goes outside the leaf beyond the stopper space. With the lock on the left, the
            // lock takes the inner edge of the left post and the catch sits the stopper space left
            // of XPocWstaw. Both are at Hk up from the bottom edge, so Hk = 820 places them 820
            // above it.
            if (this.kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ||
                this.kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                czyZamekPoPrawej = true;
                ramaZamek = new Point(XPocWstaw + this.DRamy + this.So, this.PktWstaw.Y + this.H - this.Hk);
                pktWstawZamka = new Point(XPocWstaw + (2 * this.DRamy) + this.So + ramaZamekPrzestrzenNaZderzak, ramaZamek.Y);
            }
            else if (this.kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO ||
                     this.kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                ramaZamek = new Point(XPocWstaw + this.DRamy, this.PktWstaw.Y + this.H - this.Hk);
                pktWstawZamka = new Point(XPocWstaw - ramaZamekPrzestrzenNaZderzak, ramaZamek.Y);
            }

            ObleTix.Konstrukcje.PozostaleKonstrukcja.Zamek zamekFurtka = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Zamek
            {
                czyElektrozaczep = this.CzyElektrozaczep,
                rodzajKlamki = this.klamka,
                rodzajZamka = this.zamek,
                zamekPoPrawej = czyZamekPoPrawej,
                pktWstawienia = ramaZamek,
            };
            this.elemFurtka.AddToList(zamekFurtka);

            ObleTix.Konstrukcje.PozostaleKonstrukcja.ChwytakFurtki chwytakFurtki = new ObleTix.Konstrukcje.PozostaleKonstrukcja.ChwytakFurtki
            {
                czyElektrozaczep = this.CzyElektrozaczep,
                rodzajZamka = this.zamek,
                zamekPoPrawej = czyZamekPoPrawej,
                pktWstawienia = pktWstawZamka,
            };

            this.elemFurtka.AddToList(chwytakFurtki);

            // -Skrzynka na listy
            if (this.SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new ObleTix.Konstrukcje.Pozostale.SkrzynkaNaListy(this.SkrzynkaPocztowa, this.SkrzynkaPocztowaInnaWymiary);
                // The letter box sits just below the top rail.
                double ySkrzynki = this.CzyLuk ? this.PktWstaw.Y + this.wysLuku + this.wysPG + this.DRamy : this.PktWstaw.Y + this.wysPG + this.DRamy;
                double xSkrzynki = this.WyznaczXPolozeniaSkrzynka(XPocWstaw + this.DRamy, skrzynka.GetSzerokoscSkrzynki, this.So, RodzajWzoru.pionowy, o1Rysowanie);
                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = this.StringSkrzynkaPocztowa;
                this.elemFurtka.AddToList(skrzynka);
            }

            return this.elemFurtka;
        }
    }
}
