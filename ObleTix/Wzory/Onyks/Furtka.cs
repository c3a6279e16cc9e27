/*
 * Builds the drawing of a hinged gate leaf in the Onyks vertical-bar pattern. The constructor
 * first reads the XML parameters. It then fixes profile sizes and the clear width So between the
 * two frame posts. Next it makes a pair-based spacing estimate and finally runs
 * RozmieszczeniePretow, whose bar count, pitch, edge distances and end-bar count are the values
 * the drawing reads. GetElementKonstrukcji validates these fields, then adds posts, caps,
 * crossbars, optional channels, hinges, anchors, bars, lock, catcher and mailbox to one
 * ElementKonstrukcji, mirrored by the opening direction. Y grows downward: the top edge is at
 * PktWstaw.Y and the bottom edge at PktWstaw.Y + H.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace ObleTix.Wzory.Onyks
{
    class Furtka : OnyksMain
    {
        /// <summary>
        /// End-bar count reported by RozmieszczeniePretow; GetElementKonstrukcji rounds a half
        /// value to a whole one by opening side and then uses 2 or 3 to pick which bars get the
        /// extra 46 gap after them.
        /// </summary>
        float ileSkrajnymPretowOnyks;
        ElementKonstrukcji elemFurtka;
        /// <summary>
        /// Set the first time PoliczRozstaw changes the pair count; a second need for a change
        /// stops the search by setting the pair count to zero instead of changing it again.
        /// </summary>
        bool juzZmienianoIloscPretow;
        /// <summary>
        /// The order matters: LiczParametry needs the decoded XML, and the So, gaps and pitch it
        /// sets feed both spacing steps that follow.
        /// </summary>
        public Furtka(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczParyPretow();
            PoliczPrety();
        }

        /// <summary>
        /// Estimates the pairs as the whole number of pitches that fit in So, e.g. So 1000 / 170
        /// truncates to 5. PoliczRozstaw then adjusts that estimate, and ilPret becomes two bars
        /// per pair, or 0 when no pair is left.
        /// </summary>
        void PoliczParyPretow()
        {
            // Accepted range for the first edge distance, fixed here from the starting small gap:
            // with 62 it is 73.5 to 145.2. Gap changes made later inside PoliczRozstaw do not move
            // it.
            o1_ZakresMin = 42.5 + rozstawMaly / 2;
            o1_ZakresMax = 114.2 + rozstawMaly / 2;

            iloscParPretow = (int)(So / rozstaw);
            PoliczRozstaw();

            if (iloscParPretow > 0)
            {
                ilPret = iloscParPretow * 2;
            }
            else
            {
                ilPret = 0;
            }
        }
        /// <summary>
        /// Centers the pairs in So and first moves any lock-side shortfall between the two margins.
        /// Then, while o1 is outside the accepted range, it widens or narrows both gaps by 1 (pitch
        /// by 2) and calls itself. At a pitch of 174 or more, or 166 or less, it changes the pair
        /// count by one and resets the pitch to 170, but only once. After a recursive call returns,
        /// the caller still runs the second range check on the fields that call left behind.
        /// </summary>
        void PoliczRozstaw()
        {
            // Example: So 1000, 5 pairs and pitch 170 give (1000 - 4 * 170) / 2 = 160 on each
            // side.
            o1 = Math.Round((So - (iloscParPretow - 1) * rozstaw) / 2, 2);
            o1bis = o1;
            double ileBrakujeDoKrawedzi = 0;

            // Minimum lock-side margin: 107.5 with the LAKQ lock, otherwise 97.5, plus half the
            // current small gap, e.g. 97.5 + 31 = 128.5 for gap 62.
            ileBrakujeDoKrawedzi = zamek == RodzajZamka.LAKQ ? ileBrakujeDoKrawedzi = 107.5 : ileBrakujeDoKrawedzi = 97.5;
            ileBrakujeDoKrawedzi = ileBrakujeDoKrawedzi + rozstawMaly / 2;

            // Shifts the shortfall from the first margin to the last, keeping their sum unchanged:
            // o1 100 against 128.5 becomes o1 71.5 and o1bis 128.5.
            if (o1bis < ileBrakujeDoKrawedzi)
            {
                double roznicaLukowa = Math.Round(ileBrakujeDoKrawedzi - o1, 2);
                o1 = Math.Round(o1 - roznicaLukowa, 2);
                o1bis = Math.Round(o1bis + roznicaLukowa, 2);
            }

            // In the So 1000 example, 160 > 145.2 with pitch 170, so the gaps become 63 and 109
            // (pitch 172) and the layout is recomputed.
            if (o1 > o1_ZakresMax)
            {
                if (rozstaw >= 174)
                {
                    if (juzZmienianoIloscPretow)
                    {
                        iloscParPretow = 0;
                        return;
                    }
                    iloscParPretow++;
                    rozstaw = 170;
                    juzZmienianoIloscPretow = true;
                }
                else
                {
                    rozstawMaly = rozstawMaly + 1;
                    rozstawDuzy = rozstawDuzy + 1;
                    rozstaw = PoliczRozstawMiedzyParami(rozstawMaly, rozstawDuzy);
                }
                PoliczRozstaw();
            }

            // Mirror case: a margin below the range narrows the pitch step by step down to 166,
            // and only at that point drops one pair.
            if (o1 < o1_ZakresMin)
            {
                if (rozstaw <= 166)
                {
                    if (juzZmienianoIloscPretow)
                    {
                        iloscParPretow = 0;
                        return;
                    }
                    iloscParPretow--;
                    rozstaw = 170;
                    juzZmienianoIloscPretow = true;
                }
                else
                {
                    rozstawMaly--;
                    rozstawDuzy--;
                    rozstaw = PoliczRozstawMiedzyParami(rozstawMaly, rozstawDuzy);
                }
                PoliczRozstaw();
            }
        }

        /// <summary>
        /// Sets the 40-wide frame and crossbar profiles and picks the bar profile from the tip
        /// type. It also sets the starting gaps 62 and 108 (pitch 170) and the crossbar offsets,
        /// then derives So, H1 and the handle height Hk.
        /// </summary>
        void LiczParametry()
        {
            DRamy = 40;
            ProfilPoprzeczki = "40x40x2.0";
            PrzekrojKonstrukcji = "40x40x2.0";
            szerProfilWyp = 15;
            ProfilWypelnienia = ZakonczeniePretow == Grot.P0 ? "15x15x1.0" : "15x15x1.2";
            rozstawMaly = 62;
            rozstawDuzy = 108;
            rozstaw = PoliczRozstawMiedzyParami(rozstawMaly, rozstawDuzy);
            wysPG = 150;
            wysPG2 = 235;
            // The bottom crossbar is mounted 140 above the bottom edge: 100 plus the frame depth.
            wysPD = 100 + DRamy;

            WyznaczRodzajZawiasowFurtkaWzoryPionowe();
            DZawias = GetPrzestrzenNaZawias();
            DZamek = GetPrzestrzenNaZderzakFurtka();
            // Clear width between the posts, e.g. L 1000 with 30 for the hinge space and 30 for
            // the lock space gives 1000 - (30 + 30 + 80) = 860. Channel mounting takes another 20.
            So = L - (DZawias + DZamek + 2 * DRamy);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe) So = So - 20;

            // H1 is the post height; with an arch the posts end wysLuku below the top edge.
            if (CzyLuk) H1 = H - wysLuku;
            else H1 = H;

            // Handle height above the bottom edge: 1030 when H1 is 1290 or more, otherwise lowered
            // by the shortfall, e.g. H1 1200 gives 940.
            if (H1 < 1290)
                Hk = 1030 - (1290 - H1);
            else
                Hk = 1030;
        }
        /// <summary>
        /// Runs RozmieszczeniePretow.PoliczOnyks over So and copies back the bar count, pitch, both
        /// edge distances and the end-bar count. These are the fields GetElementKonstrukcji and
        /// SprawdzPoprawnosc read.
        /// </summary>
        public void PoliczPrety()
        {
            double ileBrakujeDoKrawedzi = 0;

            // Same 107.5 or 97.5 lock distance as in PoliczRozstaw, but passed on without the
            // half-gap term.
            ileBrakujeDoKrawedzi = zamek == RodzajZamka.LAKQ ? ileBrakujeDoKrawedzi = 107.5 : ileBrakujeDoKrawedzi = 97.5;

            RozmieszczeniePretow p = new RozmieszczeniePretow()
            {
                So = So,
                szerokoscPreta = szerProfilWyp,
                szerokoscPretaWzmocnieniowego = 40,
                o1_ZakresMin = 42.5,
                o1_ZakresMax = 112,
                rozstawKsiazkowy = 62,
                rozstawKsiazkowyMax = 65,
                rozstawKsiazkowyMin = 59,
                rozstawKsiazkowy2 = 108,
                ilePol = 1,
                odlegloscDoOsiPretaOdKlamki = ileBrakujeDoKrawedzi,
                typElementu = RozmieszczeniePretow.TypElementu.furtka
            };
            p.PoliczOnyks();
            ilPret = p.iloscPretow;
            rozstaw = p.rozstaw;
            o1 = p.odlegloscDoOsiPierszegoPreta;
            o1bis = p.odlegloscDoOsiOstatniegoPreta;
            ileSkrajnymPretowOnyks = p.ileSkrajnychPretowOnyks;
        }
        /// <summary>
        /// If the check fails, returns an element that holds only the error written by
        /// SprawdzPoprawnosc and the placeholder drawing. Otherwise every x position follows from
        /// the left post: left post, then the clear width So, then the right post.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemFurtka = new ElementKonstrukcji();
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }

            // X of the left frame post. It sits after the hinge space for the P_PO and L_UL
            // openings and after the lock space for the others.
            double XDoDolnegoZawiasuLubListwy = PktWstaw.X;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                XDoDolnegoZawiasuLubListwy = PktWstaw.X + DZawias;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                XDoDolnegoZawiasuLubListwy = PktWstaw.X + DZamek;

                // Only this lock-space branch adds the 20 channel width here; the hinge-space
                // branch uses DZawias alone.
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe) XDoDolnegoZawiasuLubListwy += 20;
            }

            Konstrukcje.Rama.ProfilRamy ramaLewa = new Konstrukcje.Rama.ProfilLewy()
            {
                XWstaw = XDoDolnegoZawiasuLubListwy,
                DlugoscProfil = H1,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = PrzekrojKonstrukcji
            };
            elemFurtka.AddToList(ramaLewa);

            // Each cap is centered on its post top, which lies H - H1 below the top edge: wysLuku
            // when arched, 0 when not.
            ZakonczenieKsztaltownikowNOFPionowe nakladkaLewa = new Konstrukcje.Pozostale.ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new System.Windows.Point(XDoDolnegoZawiasuLubListwy + (DRamy / 2), PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 15
            };
            elemFurtka.AddToList(nakladkaLewa);

            // The right post starts after the left post's depth plus the clear width So.
            Konstrukcje.Rama.ProfilRamy ramaPrawa = new Konstrukcje.Rama.ProfilPrawy()
            {
                XWstaw = XDoDolnegoZawiasuLubListwy + DRamy + So,
                DlugoscProfil = H1,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = PrzekrojKonstrukcji,
            };
            elemFurtka.AddToList(ramaPrawa);

            ZakonczenieKsztaltownikowNOFPionowe nakladkaPrawa = new Konstrukcje.Pozostale.ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new System.Windows.Point(XDoDolnegoZawiasuLubListwy + DRamy + So + (DRamy / 2), PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 15,
            };
            elemFurtka.AddToList(nakladkaPrawa);

            // The crossbars collected here are passed to every bar drawing call below.
            List<Poprzeczka> poprzeczki = new List<Poprzeczka>();

            // The top crossbar sits wysPG below the top edge, moved down by the arch height when
            // arched.
            Poprzeczka poprzeczkaGorna = new Konstrukcje.Poprzeczki.PoprzeczkaGorna()
            {
                Dp = So,
                Gp = DRamy,
                X = XDoDolnegoZawiasuLubListwy + DRamy,
                wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG : PktWstaw.Y + wysPG,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczki
            };
            elemFurtka.AddToList(poprzeczkaGorna);
            poprzeczki.Add(poprzeczkaGorna);

            Poprzeczka poprzeczkaDolna = new Konstrukcje.Poprzeczki.PoprzeczkaDolna()
            {
                Dp = So,
                Gp = DRamy,
                X = XDoDolnegoZawiasuLubListwy + DRamy,
                wysokoscMontazu = PktWstaw.Y + H - wysPD,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczki
            };
            elemFurtka.AddToList(poprzeczkaDolna);
            poprzeczki.Add(poprzeczkaDolna);

            // Leaves taller than 1700 get a third crossbar wysPG2 under the top one, 385 below the
            // top edge without an arch. CzyDodatkowaPoprzeczka can add one more wysPD2 above the
            // bottom edge, so both extras may be drawn.
            if (H > 1700)
            {
                Poprzeczka poprzeczkaDodatkowa = new Konstrukcje.Poprzeczki.PoprzeczkaDodatkowa()
                {
                    Dp = So,
                    Gp = DRamy,
                    X = XDoDolnegoZawiasuLubListwy + DRamy,
                    wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 : PktWstaw.Y + wysPG + wysPG2,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = ProfilPoprzeczki
                };
                elemFurtka.AddToList(poprzeczkaDodatkowa);
                poprzeczki.Add(poprzeczkaDodatkowa);
            }

            if (CzyDodatkowaPoprzeczka)
            {
                Poprzeczka poprzeczkaDodatkowa = new Konstrukcje.Poprzeczki.PoprzeczkaDodatkowa()
                {
                    Dp = So,
                    Gp = DRamy,
                    X = XDoDolnegoZawiasuLubListwy + DRamy,
                    wysokoscMontazu = PktWstaw.Y + H - wysPD2,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = ProfilPoprzeczki
                };
                elemFurtka.AddToList(poprzeczkaDodatkowa);
                poprzeczki.Add(poprzeczkaDodatkowa);
            }

            // Channel strips sit on both outer edges of L, 20 wide and as tall as the posts.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                CeownikMontazowyZawias lewyCeownik = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(lewyCeownik);

                CeownikMontazowyZawias prawyCeownik = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(prawyCeownik);
            }

            System.Windows.Point pktGorny = new System.Windows.Point(0, 0);
            System.Windows.Point pktDolny = new System.Windows.Point(0, 0);
            bool ZawiasDolnyPrawy = false;
            double xDladolnego = PktWstaw.X;

            // Hinges go on the left outer edge for P_PO and L_UL and on the right one otherwise.
            // They are moved inward by 20 for channels or by DZawias for 180 hinges. Both hinges
            // share this x, each half a frame depth below its crossbar's mounting height.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe) xDladolnego = xDladolnego + 20;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180) xDladolnego = xDladolnego + DZawias;

                pktGorny = new System.Windows.Point(xDladolnego, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy / 2 : PktWstaw.Y + wysPG + DRamy / 2);
                pktDolny = new System.Windows.Point(xDladolnego, PktWstaw.Y + H - wysPD + DRamy / 2);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                xDladolnego = PktWstaw.X + L;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe) xDladolnego = xDladolnego - 20;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180) xDladolnego = xDladolnego - DZawias;

                ZawiasDolnyPrawy = true;
                pktGorny = new System.Windows.Point(xDladolnego, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy / 2 : PktWstaw.Y + wysPG + DRamy / 2);
                pktDolny = new System.Windows.Point(xDladolnego, PktWstaw.Y + H - wysPD + DRamy / 2);
            }

            Zawias zawiasGorny = new Konstrukcje.PozostaleKonstrukcja.Zawias()
            {
                pktWstawienia = pktGorny,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = ZawiasDolnyPrawy,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemFurtka.AddToList(zawiasGorny);

            Zawias zawiasDolny = new Konstrukcje.PozostaleKonstrukcja.Zawias()
            {
                pktWstawienia = pktDolny,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = ZawiasDolnyPrawy,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemFurtka.AddToList(zawiasDolny);

            // Anchors are added only for glued hinges, at the same two points as the hinges.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaGora = new Konstrukcje.PozostaleKonstrukcja.Kotwa()
                {
                    PktWstawienia = pktGorny,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = ZawiasDolnyPrawy
                };
                elemFurtka.AddToList(kotwaGora);

                Kotwa kotwaDol = new Konstrukcje.PozostaleKonstrukcja.Kotwa()
                {
                    PktWstawienia = pktDolny,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = ZawiasDolnyPrawy
                };
                elemFurtka.AddToList(kotwaDol);
            }

            double odleglosc = 0;

            // Bars are always drawn from the left post. The left margin is o1 when the lock is on
            // the right (P_PO, L_UL) and o1bis when it is on the left, so the layout mirrors. A
            // half end-bar count rounds up on the first branch and down on the second, e.g. 2.5
            // becomes 3 or 2.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                odleglosc = o1;

                if (ileSkrajnymPretowOnyks % 1 == 0.5f)
                    ileSkrajnymPretowOnyks += 0.5f;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                odleglosc = o1bis;
                if (ileSkrajnymPretowOnyks % 1 == 0.5f)
                    ileSkrajnymPretowOnyks -= 0.5f;
            }

            #region Rysowanie prętów 
            double szerWypelnienia = So;
            LukWzoru lw = CzyLuk ? new LukWzoru(150, szerWypelnienia, H) : new LukWzoru(0, szerWypelnienia, H);
            double dlUGosc = 0;

            double a = 0;
            double deltaX = 0;
            double deltaY = 0;


            // deltaY grows by the pitch r after each bar, plus 46 after selected bars, which forms
            // the pairs. With 6 bars and end count 2 the gaps are r, r+46, r, r+46, r. End count 3
            // instead adds 46 after even bars from index 2. The ilPret - 2 guard keeps the gap
            // before the last bar at plain pitch.
            for (int i = 0; i < ilPret; i++)
            {
                deltaX = odleglosc + deltaY;
                // Signed offset of the bar axis from the field center; LukWzoru turns it into the
                // bar length, so bars shorten under an arch.
                a = szerWypelnienia / 2 - deltaX;
                dlUGosc = lw.LiczDlugoscProfiluWPozycji(a);
                // XDoDolnegoZawiasuLubListwy already contains PktWstaw.X.
                elemFurtka.AddToList(RysujPretWypelnienia(XDoDolnegoZawiasuLubListwy + DRamy + odleglosc + deltaY, PktWstaw.Y + H, dlUGosc, poprzeczki));
                deltaY += rozstaw;

                if ((i != ilPret - 2))
                {
                    if (i > 1 && i < ilPret - 2 && i % 2 == 0 && ileSkrajnymPretowOnyks == 3)
                        deltaY = deltaY + 46;
                    else
                        if (i > 0 && i < ilPret - 1 && i % 2 == 1 && ileSkrajnymPretowOnyks == 2)
                        deltaY = deltaY + 46;
                }
            }
            #endregion

            System.Windows.Point pktWstawieniaKlamki = new System.Windows.Point(0, 0);
            System.Windows.Point pktWstawieniaChwytacza = new System.Windows.Point(0, 0);
            bool zamekPoPrawej = false;

            double przestrzenNaOkucie = GetPrzestrzenNaZderzakFurtka();
            // With the lock on the right, the handle is at the right post's inner edge and the
            // catcher is past the right post by the lock space. Otherwise the handle is at the
            // left post's inner edge and the catcher is the lock space left of the left post. Both
            // sit Hk above the bottom edge.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                zamekPoPrawej = true;
                pktWstawieniaKlamki = new System.Windows.Point(XDoDolnegoZawiasuLubListwy + DRamy + So, PktWstaw.Y + H - Hk);
                pktWstawieniaChwytacza = new System.Windows.Point(XDoDolnegoZawiasuLubListwy + (2 * DRamy) + So + przestrzenNaOkucie, pktWstawieniaKlamki.Y);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                pktWstawieniaKlamki = new System.Windows.Point(XDoDolnegoZawiasuLubListwy + DRamy, PktWstaw.Y + H - Hk);
                pktWstawieniaChwytacza = new System.Windows.Point(XDoDolnegoZawiasuLubListwy - przestrzenNaOkucie, pktWstawieniaKlamki.Y);
            }

            Zamek zamek = new Konstrukcje.PozostaleKonstrukcja.Zamek()
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = klamka,
                rodzajZamka = this.zamek,
                zamekPoPrawej = zamekPoPrawej,
                pktWstawienia = pktWstawieniaKlamki
            };
            elemFurtka.AddToList(zamek);

            ChwytakFurtki chwytakFurtki = new Konstrukcje.PozostaleKonstrukcja.ChwytakFurtki()
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajZamka = this.zamek,
                zamekPoPrawej = zamekPoPrawej,
                pktWstawienia = pktWstawieniaChwytacza
            };
            elemFurtka.AddToList(chwytakFurtki);

            //Rysowanie skrzynki pocztowej
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                Konstrukcje.Pozostale.SkrzynkaNaListy skrzynka = new Konstrukcje.Pozostale.SkrzynkaNaListy(this.SkrzynkaPocztowa, this.SkrzynkaPocztowaInnaWymiary);
                // The mailbox goes just below the top crossbar, plus the arch height. Its x comes
                // from the field that starts at the left post's inner edge, with width So and the
                // left margin.
                double Y = CzyLuk ? (PktWstaw.Y + wysLuku + wysPG + DRamy) : (PktWstaw.Y + wysPG + DRamy);
                double X = WyznaczXPolozeniaSkrzynka(XDoDolnegoZawiasuLubListwy + DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.pionowy, odleglosc);

                skrzynka.pktWstawienia = new System.Windows.Point(X, Y);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemFurtka.AddToList(skrzynka);
            }

            return elemFurtka;
        }
    }
}
