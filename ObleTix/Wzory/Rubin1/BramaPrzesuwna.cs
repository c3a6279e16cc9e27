/*
 * Computes the dimensions of a sliding gate with vertical bars and builds its drawing as a list of
 * construction elements. The constructor decodes the passed object with DekodujParametryXML and
 * then runs a fixed chain: overall sizes, number of fields, bar count and spacing, field widths
 * and bars before the ornament. Later steps read fields set by earlier ones, so the order must be
 * kept. GetElementKonstrukcji then turns those fields into frame profiles, crossbars, bars with
 * end caps, ornament groups, posts between fields, and the optional grip, lock and mailbox. Most
 * horizontal offsets and widths are multiplied by wspKier, so one code path draws both opening
 * directions.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Konstrukcje.Poprzeczki;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using static ObleTix.Wzory.Rubin1.Rubin1Main;

namespace ObleTix.Wzory.Rubin1
{
    /// <summary>
    /// Most size fields used here (So, H, H1, DRamy, o1, o1bis, rozstaw, ilPret, ilePol) come from
    /// Rubin1Main and are filled by the methods of this class.
    /// </summary>
    class BramaPrzesuwna : Rubin1Main
    {
        //Pozostałe zmienne i stałe dla Rubin'a
        private int wspKier = 1;
        /// <summary>
        /// Built anew on each GetElementKonstrukcji call and returned from it.
        /// </summary>
        private ElementKonstrukcji elemBP;
        /// <summary>
        /// Number of three-bar ornament groups; stays 1 unless PoliczPrety finds So of at least
        /// 3750.
        /// </summary>
        int ileOzdobnych = 1;
        bool BramaZKlamka;
        /// <summary>
        /// Lets PoliczRozstaw change the bar count once; a second change request sets ilPret to 0
        /// instead.
        /// </summary>
        bool juzZmienianoIloscPretow = false;
        /// <summary>
        /// Widths of the second and third field; PoliczSzerokoscPol sets them only when there are
        /// two or three fields.
        /// </summary>
        double szerPola2,
            szerPola3;
        /// <summary>
        /// Bar counts per field and, for two fields, the 1-based number of the middle bar that is
        /// drawn as a post.
        /// </summary>
        int ilePretowPoleSrodkowe,
            ilePretowPolaBoczne,
            ktoryPretSrodkowy;
        /// <summary>
        /// Bars before the ornament, for the whole leaf or a side field and for the middle field;
        /// set by PoliczElementOzdobny.
        /// </summary>
        int ilePretowPrzedOzdobnym,
            ilePretowPrzedOzdobnymPoleSrodkowe;
        /// <summary>
        /// Extra gap next to the post bars, copied from RozmieszczeniePretow in PoliczPrety; 0
        /// until then.
        /// </summary>
        double dodatkowy_odstep_do_srodkowego_preta = 0;

        public BramaPrzesuwna(object xml)
        {
            // Must run first, since every later step reads the values it decodes.
            DekodujParametryXML(xml);
            // Sets So, H1 and the frame sizes that the bar layout and field widths depend on.
            LiczParametry();
            // ilePol must be known before PoliczPrety passes it to the bar layout.
            PoliczIloscPol();
            PoliczPrety();
            // Needs ilPret, rozstaw and o1bis from PoliczPrety; its per-field bar counts are read
            // by PoliczElementOzdobny.
            PoliczSzerokoscPol();
            PoliczElementOzdobny();
        }
        /// <summary>
        /// Derives heights, lengths, the drawing start point and the brace angle; So computed here
        /// drives all bar calculations.
        /// </summary>
        private void LiczParametry()
        {
            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();

            // Fill bars are 15x15 with a starting spacing of 112.2; PoliczPrety later replaces the
            // spacing.
            szerProfilWyp = 15;
            ProfilWypelnienia = "15x15";
            rozstaw = 112.2;
            // With an arch, H1 is the height without the arch rise; posts and crossbars are sized
            // from H1, bar lengths from H through the arch.
            if (CzyLuk)
            {
                H1 = H - wysLuku;
            }
            else
            {
                H1 = H;
            }

            WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Pionowe();

            // So is the drawn leaf width between the front post and the end post; it depends on L,
            // Lc, lock presence and the approach side.
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());

            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor);
            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);

            // Hn is the height of the bottom carrier profile drawn as 80x80.
            Hn = 80;

            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej();

            // Hd equals one frame width; the front post Hc stands on the carrier, while the end
            // post Hko also stands above the bottom rail, so it is Hd shorter.
            Ld = Ln - DRamy;
            Hd = DRamy;
            Hc = H1 - Hn;
            Hko = H1 - Hn - Hd;
            Lz = 200;
            wysPG = 150;
            wysPD = 100 + DRamy;
            wysPG2 = 235;
            // Handle height Hk is 1030 for gates of at least 1380 and drops by the shortfall below
            // that, e.g. H1 = 1200 gives 1030 - 180 = 850.
            Hk = H1 < 1380 ? 1030 - (1380 - H1) : 1030;
            Hp = H + 100;


            // The guide post section grows from 80 to 140 when the gate has a drive.
            if (NapedBramy != RodzajNapeduBramy.Naped)
            {
                PrzekrojSlupaProwadzacego = "80x80";
                Lp = 80;
            }
            else
            {
                PrzekrojSlupaProwadzacego = "140x140";
                Lp = 140;
            }

            if (kierunekOtwieraniaBP == KierunekOtwieraniaBP.P)
            {
                wspKier = 1;
            }
            else
            {
                wspKier = -1;
            }

            // Vertical leg of the brace triangle: H1 less the upper crossbar offset, two frame
            // widths and the carrier; the angle is atan of that over the counterweight length,
            // e.g. H1 = 1500, DRamy = 40, Lprzeciwwaga = 1000 give 1190 / 1000, about 50 degrees.
            double bokTrojkataPrzeciwwaga = H1 - wysPG - 2 * DRamy - Hn;
            KatNaciagRadiany = Math.Atan(bokTrojkataPrzeciwwaga / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);

            LiczPolozenieElementuOzdobnego();
        }

        /// <summary>
        /// Adjusts rozstaw in steps of 1 within 110.2 to 114.2 and, at most once, the bar count,
        /// calling itself until the edge distance o1 fits between o1_ZakresMin and o1_ZakresMax;
        /// ilPret = 0 marks a failed layout.
        /// </summary>
        public void PoliczRozstaw()
        {
            // Edge space is split equally, e.g. So = 2000 with 17 bars at 112.2 gives (2000 -
            // 1795.2) / 2 = 102.4 on each side.
            o1 = Math.Round((So - (ilPret - 1) * rozstaw) / 2, 2);
            o1bis = o1;

            double o1_ZakresMin_PomniejszenieZZAM = 0;
            // With an LAKQ lock, o1bis must reach at least 122.5 and the shortfall is taken from
            // o1, e.g. 102.4 becomes o1 = 82.3 and o1bis = 122.5.
            if (zamek == RodzajZamka.LAKQ)
            {
                o1_ZakresMin_PomniejszenieZZAM = 122.5;
            }
            if (o1bis < o1_ZakresMin_PomniejszenieZZAM)
            {
                double deltaRozstawPoczatkowy = Math.Round(o1_ZakresMin_PomniejszenieZZAM - o1, 2);
                o1 = Math.Round(o1 - deltaRozstawPoczatkowy, 2);
                o1bis = Math.Round(o1bis + deltaRozstawPoczatkowy, 2);
            }

            // Too much edge space: widen the spacing by 1 until 114.2, then add one bar and reset
            // to 112.2; the recursive call recomputes o1 from the new values.
            if (o1 > o1_ZakresMax)
            {
                if (rozstaw >= 114.2)
                {
                    // Only one bar count change is allowed; a second request ends with ilPret = 0.
                    if (juzZmienianoIloscPretow)
                    {
                        ilPret = 0;
                        return;
                    }

                    ilPret += 1;
                    rozstaw = 112.2;
                    juzZmienianoIloscPretow = true;
                }
                else
                {
                    rozstaw += 1;
                }
                PoliczRozstaw();
            }
            // Too little edge space: narrow the spacing down to 110.2, then drop one bar, with the
            // same one-change limit.
            if (o1 < o1_ZakresMin)
            {
                if (rozstaw <= 110.2)
                {
                    if (juzZmienianoIloscPretow)
                    {
                        ilPret = 0;
                        return;
                    }


                    ilPret -= 1;
                    rozstaw = 112.2;
                    juzZmienianoIloscPretow = true;
                }
                else
                {
                    rozstaw -= 1;
                }
                PoliczRozstaw();
            }
        }
        /// <summary>
        /// Hands the bar layout to RozmieszczeniePretow and copies its results into the fields read
        /// by the later steps and the drawing.
        /// </summary>
        public void PoliczPrety()
        {

            // Ornament count from So: above 4500 three, from 3750 up to 4500 two, otherwise the
            // default 1.
            if (So > 4500)
            {
                ileOzdobnych = 3;
            }
            else if (So >= 3750)
            {
                ileOzdobnych = 2;
            }

            // Passes the edge range 50 to 106, spacing limits 110.2 to 114.2 around 112.2, the
            // field and ornament counts, and a lock axis distance that is nonzero only for LAKQ.
            RozmieszczeniePretow rozmieszczeniePretow = new RozmieszczeniePretow()
            {
                So = So,
                szerokoscPreta = szerProfilWyp,
                szerokoscPretaWzmocnieniowego = 40,

                o1_ZakresMin = 50,
                o1_ZakresMax = 106,

                rozstawKsiazkowy = 112.2,
                ileSzywnoRazyRozstawKsiazkowy = 2,
                rozstawKsiazkowyMax = 114.2,
                rozstawKsiazkowyMin = 110.2,
                dopuszczamySzerszyRozstawNaSrodkowymPrecie = true,


                ilePol = ilePol,
                ileElementowOzdobnych = ileOzdobnych,

                 odlegloscDoOsiPretaOdKlamki = zamek == RodzajZamka.LAKQ ? 115 + szerProfilWyp / 2 : 0,
                wymuszonaLiczbaPretow = RozmieszczeniePretow.WymuszonaLiczbaPretow.dowolna,
                typElementu = RozmieszczeniePretow.TypElementu.bramaP
            };

            // Results exist only after Policz, so the fields below must be copied after this call.
            rozmieszczeniePretow.Policz();

            ilPret = rozmieszczeniePretow.iloscPretow;
            rozstaw = rozmieszczeniePretow.rozstaw;
            dodatkowy_odstep_do_srodkowego_preta = rozmieszczeniePretow.dodatkoweRozsuniecieNaSrodkowymPrecie;
            o1 = rozmieszczeniePretow.odlegloscDoOsiPierszegoPreta;
            o1bis = rozmieszczeniePretow.odlegloscDoOsiOstatniegoPreta;
        }
        /// <summary>
        /// Fields from clear width L: below 4500 one, from 4500 up to 5000 two, 5000 and above
        /// three.
        /// </summary>
        public void PoliczIloscPol()
        {
            ilePol = 1;
            if (L >= 4500 && L < 5000)
            {
                ilePol = 2;
                return;
            }
            else if (L >= 5000)
            {
                ilePol = 3;
                return;
            }
        }
        public void PoliczSzerokoscPol()
        {
            // One field spans the whole So, truncated to a whole number.
            if (ilePol == 1)
            {
                szerPola = (int)So;
                return;
            }
            else if (ilePol == 2)
            {
                // ktoryPretSrodkowy is 1-based, so 21 bars give 11 and 20 bars also give 11; the
                // bars before it form the first field.
                if (ilPret % 2 != 0)
                {
                    ktoryPretSrodkowy = (ilPret + 1) / 2;
                }
                else
                {
                    ktoryPretSrodkowy = ilPret / 2 + 1;
                }
                ilePretowPolaBoczne = ktoryPretSrodkowy - 1;
                // 224.4 is two spacings of 112.2, so at that spacing this is o1bis +
                // (ktoryPretSrodkowy - 1) * rozstaw, less half a frame width plus the extra gap;
                // the second field is what remains after the first and one frame width.
                szerPola = o1bis + (ktoryPretSrodkowy - 3) * rozstaw + 224.4 - DRamy / 2 + dodatkowy_odstep_do_srodkowego_preta;
                szerPola2 = So - szerPola - DRamy;
                return;
            }
            else if (ilePol == 3)
            {
                // Two bars become posts and the rest are split in three; a remainder of 1 goes to
                // the middle and of 2 to the sides, so 32 bars give 10/10/10, 33 give 10/11/10 and
                // 34 give 11/10/11.
                int reszta = (ilPret - 2) % 3;
                if (reszta == 0)
                {
                    ilePretowPoleSrodkowe = (ilPret - 2) / 3;
                    ilePretowPolaBoczne = ilePretowPoleSrodkowe;
                }
                else if (reszta == 1)
                {
                    ilePretowPoleSrodkowe = ((ilPret - 2) / 3) + 1;
                    ilePretowPolaBoczne = (ilPret - 2 - ilePretowPoleSrodkowe) / 2;
                }
                else if (reszta == 2)
                {
                    ilePretowPoleSrodkowe = ((ilPret - 2) / 3);
                    ilePretowPolaBoczne = ilePretowPoleSrodkowe + 1;
                }

                // At spacing 112.2 the side field is o1bis + ilePretowPolaBoczne * rozstaw less
                // half a frame width, the middle field (ilePretowPoleSrodkowe + 1) * rozstaw less
                // one frame width, both plus the extra gap; the third takes what is left after two
                // frame widths.
                szerPola = o1bis + (ilePretowPolaBoczne - 2) * rozstaw + 224.4 - DRamy / 2 + dodatkowy_odstep_do_srodkowego_preta;
                szerPola2 = (ilePretowPoleSrodkowe - 1) * rozstaw + 224.4 - DRamy + dodatkowy_odstep_do_srodkowego_preta;
                szerPola3 = So - szerPola - szerPola2 - 2 * DRamy;
                return;
            }
        }
        /// <summary>
        /// Bar count before the ornament, chosen by clear width L, e.g. below 3750 with 21 bars (21
        /// - 3) / 2 = 9, so the three ornament bars have 9 bars on each side.
        /// </summary>
        private void PoliczElementOzdobny()
        {
            if (L < 3750)
            {
                ilePretowPrzedOzdobnym = (ilPret - 3) / 2;
            }
            else if (L >= 3750 && L < 4500)
            {
                // Splits ilPret - 3 by three; a remainder of 2 adds one, e.g. 32 bars give 29 / 3
                // = 9 remainder 2, hence 10.
                int multiply = (ilPret - 3) / 3;
                int reszta = (ilPret - 3) % 3;
                if (reszta == 0 || reszta == 1)
                {
                    ilePretowPrzedOzdobnym = multiply;
                }
                else if (reszta == 2)
                {
                    ilePretowPrzedOzdobnym = multiply + 1;
                }
            }
            else if (L >= 4500 && L < 5000)
            {
                // With fields, the count is taken within a side field, and for three fields also
                // within the middle one, from the counts set by PoliczSzerokoscPol.
                ilePretowPrzedOzdobnym = (ilePretowPolaBoczne - 3) / 2;
            }
            else if (L >= 5000)
            {
                ilePretowPrzedOzdobnym = ilePretowPolaBoczne / 2 - 1;
                ilePretowPrzedOzdobnymPoleSrodkowe = ilePretowPoleSrodkowe / 2 - 1;
            }
        }
        /// <summary>
        /// Builds the drawing from the computed fields; when SprawdzPoprawnosc rejects the element,
        /// only the primitives from RysujDoIndywidualnegoOpracowania are added.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ElementKonstrukcji() { IloscPretow = this.ilPret };

            // The recorded real width is So plus Lc.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, So + Lc);

            // elemBP is passed by ref, so the check can replace or alter it before parts are
            // added.
            if (SprawdzPoprawnosc(ref elemBP))
            {
                // The separate handle grip is drawn only for the front approach with a lock.
                if (this.NajazdBP == Najazd.OdCzola && this.zamek != RodzajZamka.brak)
                {
                    // Grip X sits 20 before the start point for direction P and 5 otherwise; Y is
                    // Hk above the bottom edge.
                    ChwytakBramyPS chwytak = new ChwytakBramyPS
                    {
                        pktWstawienia = new Point(kierunekOtwieraniaBP == KierunekOtwieraniaBP.P ? PktStartBrama.X - 20 : PktStartBrama.X - 5, PktStartBrama.Y + H - Hk),
                        SzerChwytak = 25,
                        WysChwytak = 185,
                    };
                    elemBP.AddToList(chwytak);
                }
                // Crossbars collected here are given to bars as PoprzeczkiKolizyjne, so each must
                // be added to the list before the bar loop.
                List<Poprzeczka> poprzeczki = new List<Poprzeczka>();

                // The carrier spans the whole length Ln; its lower edge is PktStartBrama.Y + H,
                // and parts higher up use smaller Y.
                ProfilRamy profilNosny = new ProfilNosny
                {
                    XWstaw = PktStartBrama.X,
                    PrzekrojProfil = "80x80",
                    DlugoscProfil = Ln * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = Hn,
                    YDolnejKrawedzi = PktStartBrama.Y + H
                };
                elemBP.AddToList(profilNosny);
                // The bottom rail lies on the carrier and starts one frame width in, after the
                // front post.
                ProfilRamy dolnyProfil = new ProfilDolny
                {
                    XWstaw = PktStartBrama.X + DRamy * wspKier,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    DlugoscProfil = (Ln - DRamy) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = Hd,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn
                };
                elemBP.AddToList(dolnyProfil);
                // The front post stands on the carrier and rises Hc up to H1; its signed width
                // makes it extend in the opening direction.
                ProfilRamy przedniProfil = new ProfilCzolowy
                {
                    XWstaw = PktStartBrama.X,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    DlugoscProfil = Hc,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy * wspKier,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn
                };
                elemBP.AddToList(przedniProfil);

                #region Zakonczenie górnego ramienia kątownika od strony zaczepu prowadnicy
                // A cap DRamy wide and 15 high, centered on the front post at height H1; its Y
                // uses PktWstaw, not PktStartBrama.
                ZakonczenieKsztaltownikowNOFPionowe zakonczenieGorneH1NajazdBP = new ZakonczenieKsztaltownikowNOFPionowe
                {
                    pktWstawienia = new Point(PktStartBrama.X + wspKier * DRamy / 2, PktWstaw.Y + H - H1),
                    SzerokoscZakonczenia = DRamy,
                    WysokoscZakonczenia = 15
                };
                elemBP.AddToList(zakonczenieGorneH1NajazdBP);
                #endregion

                // The end post starts after the front post and the leaf width So and stands on the
                // bottom rail, hence length Hko.
                ProfilRamy przedniProfilKONCOWY = new ProfilKoncowy
                {
                    XWstaw = PktStartBrama.X + (DRamy + (int)So) * wspKier,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    DlugoscProfil = Hko,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy * wspKier,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd
                };
                elemBP.AddToList(przedniProfilKONCOWY);

                #region Zakonczenie górnego ramienia kątownika od strony konca bramy
                ZakonczenieKsztaltownikowNOFPionowe zakonczenieGorneH1KoniecBRAMY = new ZakonczenieKsztaltownikowNOFPionowe
                {
                    pktWstawienia = new Point(PktStartBrama.X + (DRamy + (int)So) * wspKier + wspKier * DRamy / 2, PktWstaw.Y + H - H1),
                    SzerokoscZakonczenia = DRamy,
                    WysokoscZakonczenia = 15
                };
                elemBP.AddToList(zakonczenieGorneH1KoniecBRAMY);
                #endregion

                // The brace runs from the far end Ln up to the top just beyond the end post, at
                // the angle from LiczParametry; wspK mirrors it.
                ProfilRamy naciagProfil = new ProfilNaciag
                {
                    XWstaw = PktStartBrama.X + Ln * wspKier,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = 40,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd,
                    Xgora = PktStartBrama.X + (2 * DRamy + (int)So) * wspKier,
                    Ygora = PktStartBrama.Y + H - H1 + wysPG + DRamy,
                    katNaciag = KatNaciagRadiany,
                    wspK = wspKier
                };
                elemBP.AddToList(naciagProfil);

                // The upper crossbar spans So between the posts at wysPG below the top, lowered by
                // the arch rise when CzyLuk.
                Poprzeczka gornaPoprzeczka = new PoprzeczkaGorna
                {
                    X = PktStartBrama.X + DRamy * wspKier,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    Gp = DRamy,
                    Dp = (int)So * wspKier,
                    wysokoscMontazu = CzyLuk ? PktStartBrama.Y + wysLuku + wysPG : PktStartBrama.Y + wysPG
                };
                elemBP.AddToList(gornaPoprzeczka);
                poprzeczki.Add(gornaPoprzeczka);

                // A piece Lz long continues beyond the end post one frame width below the upper
                // crossbar level.
                ProfilRamy poprzeczkaGoraElement0 = new ProfilRamyPoziomy
                {
                    XWstaw = PktStartBrama.X + (2 * DRamy + (int)So) * wspKier,
                    YDolnejKrawedzi = CzyLuk ? PktStartBrama.Y + wysLuku + wysPG + DRamy : PktStartBrama.Y + wysPG + DRamy,
                    DlugoscProfil = Lz * wspKier,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy
                };
                elemBP.AddToList(poprzeczkaGoraElement0);

                // The lower crossbar sits wysPD above the bottom rail's lower edge.
                Poprzeczka dolnaPoprzeczka = new PoprzeczkaDolna
                {
                    X = PktStartBrama.X + DRamy * wspKier,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    Gp = DRamy,
                    Dp = (int)So * wspKier,
                    wysokoscMontazu = PktStartBrama.Y + H - Hn - Hd - wysPD,
                };
                elemBP.AddToList(dolnaPoprzeczka);

                poprzeczki.Add(dolnaPoprzeczka);
                // Gates higher than 1700 get a third crossbar wysPG2 below the upper one.
                if (H > 1700)
                {
                    Poprzeczka poprzeczka2 = new PoprzeczkaDodatkowa
                    {
                        X = PktStartBrama.X + DRamy * wspKier,
                        PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
                        RysowacWypelnienie = true,
                        Gp = DRamy,
                        Dp = (int)So * wspKier,
                        wysokoscMontazu = CzyLuk ? PktStartBrama.Y + wysLuku + wysPG + wysPG2 : PktStartBrama.Y + wysPG + wysPG2,
                    };
                    elemBP.AddToList(poprzeczka2);
                    poprzeczki.Add(poprzeczka2);
                }

                // The arch spans the leaf width above the rail level H - Hn - Hd, with 150 as
                // first argument when CzyLuk and 0 otherwise; LiczDlugoscProfiluWPozycji gives a
                // bar's length at a distance from the middle.
                double wznoszenie = So;
                LukWzoru luk = CzyLuk ? new LukWzoru(150, wznoszenie, H - Hn - Hd) : new LukWzoru(0, wznoszenie, H - Hn - Hd);

                // pomocnicza is the running offset of bar i from o1bis; it grows by rozstaw per
                // bar, and by more at posts and ornament groups.
                double pomocnicza = 0;
                for (int i = 0; i < ilPret; i++)
                {
                    #region Tworzenie pionowych profili wypełnienia
                    double dlugoscProfWyp;
                    double delta = 0;
                    double DST = 0;
                    // DST is the bar's distance from the leaf's middle, corrected by delta, and
                    // selects the bar length from the arch.
                    delta = WyznaczDeltaDlaRysowaniaPretow(o1bis + (rozstaw * (i)), (int)So / 2, TypElementu.BramaPrzesuwna);
                    DST = (wznoszenie / 2) - o1bis - (rozstaw * (i)) + (delta);
                    dlugoscProfWyp = luk.LiczDlugoscProfiluWPozycji(DST);
                    #endregion

                    #region Tworzenie zakonczeń grotów pionowych profili wypełnienia
                    // For an ornament, three bars at fixed 112.2 steps get their end caps, and one
                    // RubinPretyElOzd at the middle bar's X stands for all three.
                    if (CzyJestToPierwszyPretElemOzdobnego(ilPret, ileOzdobnych, ilePol, i))
                    {
                        List<Tuple<double, double>> pretDlugoscXSortedList = new List<Tuple<double, double>>();
                        for (int g = 0; g < 3; g++)
                        {
                            double odleglosc_tmp = o1bis + (pomocnicza) + (g * 112.2);
                            double delta_tmp = WyznaczDeltaDlaRysowaniaPretow(odleglosc_tmp, (int)So / 2, TypElementu.BramaPrzesuwna);
                            double DST_tmp = (wznoszenie / 2) - o1bis - (pomocnicza) - (g * 112.2) + (delta_tmp);
                            double dlugoscProf_tmp = luk.LiczDlugoscProfiluWPozycji(DST_tmp);

                            #region Tworzenie w pętli zakonczeń pretów
                            ZakonczeniePreta zakonczenieKsztaltownika = new ZakonczeniePreta(new Point(PktStartBrama.X + wspKier * (DRamy + o1bis + (pomocnicza) + (g * 112.2)), PktWstaw.Y + H - Hn - Hd - dlugoscProf_tmp))
                            {
                                grot = ZakonczeniePretow
                            };
                            #endregion
                            zakonczenieKsztaltownika = zakonczenieKsztaltownika.WybierzZakonczeniePreta();
                            elemBP.AddToList(zakonczenieKsztaltownika);
                            // Each entry pairs the length less the cap's shortening with its X;
                            // the longest, less Hn and Hd, sets the ornament's length.
                            pretDlugoscXSortedList.Add(new Tuple<double, double>(dlugoscProf_tmp - zakonczenieKsztaltownika.SkrocPretODlugosc(), PktStartBrama.X + wspKier * (DRamy + o1bis + (pomocnicza) + (g * 112.2))));

                        }
                        #region Tworzenie po wyznaczeniu profil pionowego o wyznaczonym zakończeniu grotu
                        RubinPretyElOzd profilPionowyEl = new RubinPretyElOzd()
                        {
                            PoprzeczkiKolizyjne = poprzeczki,
                            XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + (pomocnicza) + 112.2),
                            DlugoscKszt = pretDlugoscXSortedList.OrderByDescending(c => c.Item1).ElementAt(0).Item1 - Hn - Hd,
                            YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                            SzerokoscKszt = szerProfilWyp,
                            RysowacWypelnienie = true,
                            Przekroj = ProfilWypelnienia,
                            DlugoscPretowWynikajacaZLuku = pretDlugoscXSortedList,
                            YPolozenieOzdobnego = YPolozeniaElementuOzdobnego
                        };
                        #endregion
                        elemBP.AddToList(profilPionowyEl);
                        // With the loop's own i++, this skips the group's two other bars;
                        // pomocnicza moves past the two inner gaps and one more rozstaw to the
                        // next bar.
                        i += 2;
                        pomocnicza += 224.4 + rozstaw;
                        continue;
                    }
                    else
                    {
                        ZakonczeniePreta zakonczenieKsztaltownika = new ZakonczeniePreta(new Point(PktStartBrama.X + wspKier * (DRamy + o1bis + (pomocnicza)), PktWstaw.Y + H - Hn - Hd - dlugoscProfWyp))
                        {
                            grot = ZakonczeniePretow
                        };
                        zakonczenieKsztaltownika = zakonczenieKsztaltownika.WybierzZakonczeniePreta();

                        KsztaltownikPionowy profilPionowy;
                        // Bars at field borders become 40x40 posts up to the upper crossbar, with
                        // a normal fill bar above them for the rest of the arch length, e.g. 33
                        // bars split 10/11/10 put posts at indexes 10 and 22.
                        if (
                           (ilePol == 2 && i == ktoryPretSrodkowy - 1) ||
                           (
                               (ilePol == 3 && i == ilePretowPolaBoczne) || (ilePol == 3 && i == ilePretowPolaBoczne + ilePretowPoleSrodkowe + 1)
                           )
                         )
                        {
                            profilPionowy = new KsztaltownikPionowy
                            {
                                DlugoscKszt = H1 - wysPG - Hn - Hd,
                                PoprzeczkiKolizyjne = poprzeczki,
                                RysowacWypelnienie = true,
                                SzerokoscKszt = DRamy * wspKier,
                                XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + (pomocnicza)),
                                YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                                Przekroj = "40x40x2.0",
                            };
                            KsztaltownikPionowy wypelnienieGorne = new KsztaltownikPionowy
                            {
                                DlugoscKszt = dlugoscProfWyp - (H1 - wysPG - Hn - Hd) - zakonczenieKsztaltownika.SkrocPretODlugosc(),
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWyp * wspKier,
                                XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + (pomocnicza)),
                                YDolnejKrawedziKszt = PktWstaw.Y + H - H1 + wysPG,
                                Przekroj = ProfilWypelnienia
                            };
                            elemBP.AddToList(wypelnienieGorne);
                        }
                        else
                        {
                            profilPionowy = new KsztaltownikPionowy
                            {
                                DlugoscKszt = dlugoscProfWyp - zakonczenieKsztaltownika.SkrocPretODlugosc(),
                                PoprzeczkiKolizyjne = poprzeczki,
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWyp * wspKier,
                                XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + (pomocnicza)),
                                YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                                Przekroj = ProfilWypelnienia
                            };
                        }
                        elemBP.AddToList(profilPionowy);
                        elemBP.AddToList(zakonczenieKsztaltownika);
                    }
                    #endregion
                    // The gap after each post bar and after the bar that follows it also gets the
                    // extra gap.
                    if ((ilePol == 2 && i == ktoryPretSrodkowy - 1) ||
                        (
                            (ilePol == 3 && i == ilePretowPolaBoczne) || (ilePol == 3 && i == ilePretowPolaBoczne + ilePretowPoleSrodkowe + 1) ||
                            (ilePol == 2 && i == ktoryPretSrodkowy) ||
                                (ilePol == 3 && i == ilePretowPolaBoczne + 1) || (ilePol == 3 && i == ilePretowPolaBoczne + ilePretowPoleSrodkowe + 2)
                        )
                      )
                    {
                        pomocnicza += rozstaw + dodatkowy_odstep_do_srodkowego_preta;
                    }
                    else
                    {
                        pomocnicza += rozstaw;
                    }
                }
                // Uses the same check that set BramaZKlamka; the lock sits inside the front post
                // at height Hk and is placed on the right when wspKier is -1.
                if (CzyRysowacZamekKlamkaBramyPrzesuwnej())
                {
                    Zamek zamekBramy = new Zamek
                    {
                        czyElektrozaczep = CzyElektrozaczep,
                        rodzajKlamki = klamka,
                        rodzajZamka = this.zamek,
                        zamekPoPrawej = !(wspKier == 1),
                        pktWstawienia = new Point(PktStartBrama.X + wspKier * DRamy, (PktWstaw.Y + H - Hk)),
                        ZamekBramyPrzesuwnej = true
                    };
                    elemBP.AddToList(zamekBramy);
                }
                // The mailbox sits one frame width below the upper crossbar level, lowered by the
                // arch rise, at an X chosen by WyznaczXPolozeniaSkrzynka within So.
                if (SkrzynkaPocztowa != SkrzynkaListy.brak)
                {
                    SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                    double Y = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy : PktWstaw.Y + wysPG + DRamy;
                    double X = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier * DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.pionowy);
                    skrzynka.pktWstawienia = new Point(X, Y);
                    skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                    elemBP.AddToList(skrzynka);
                }
            }
            else
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());

            return elemBP;
        }
        /// <summary>
        /// Tells whether bar i starts a three-bar ornament group; the reversed index counts the
        /// same start from the other end, e.g. 33 bars and i = 9 give 21, so groups 9-11 and 21-23
        /// mirror each other.
        /// </summary>
        private bool CzyJestToPierwszyPretElemOzdobnego(int ilPretow, int ileElemOzdobnych, int ilePrzedzialow, int biezacyIndexPreta)
        {
            int reversedBiezacyIndexPreta = ilPretow - biezacyIndexPreta - 3;

            // One field, one ornament: the group is centered, so 21 bars start it at 9 (around bar
            // 10) and 20 bars start it at 8.
            if (ilePrzedzialow == 1 && ileElemOzdobnych == 1)
            {
                int korektaDlaParzystych = ilPretow % 2 == 0 ? 1 : 0;
                if (biezacyIndexPreta == ((ilPretow / 2) - 1 - korektaDlaParzystych))
                    return true;

            }
            else if (ilePrzedzialow == 1 && ileElemOzdobnych == 2)
            {
                // Two ornaments: the start index is fixed for each range of bar counts and
                // mirrored from the other end; counts above 42 match no index in this branch.
                if (ilPretow <= 33)
                {
                    if (biezacyIndexPreta == 9 || reversedBiezacyIndexPreta == 9)
                        return true;
                }
                else if (ilPretow <= 36)
                {
                    if (biezacyIndexPreta == 10 || reversedBiezacyIndexPreta == 10)
                        return true;
                }
                else if (ilPretow <= 39)
                {
                    if (biezacyIndexPreta == 11 || reversedBiezacyIndexPreta == 11)
                        return true;
                }
                else if (ilPretow <= 42)
                {
                    if (biezacyIndexPreta == 12 || reversedBiezacyIndexPreta == 12)
                        return true;
                }
            }
            else if (ilePrzedzialow == 2)
            {
                // Two fields: one group per side field, using the ilePretowPolaBoczne field, e.g.
                // 41 bars with 20 per field give starts 9 and 29.
                int korektaDlaParzystych = ilePretowPolaBoczne % 2 != 0 ? 1 : 0;
                if (biezacyIndexPreta == ilPretow - ilePretowPolaBoczne - (ilePretowPolaBoczne / 2) - 2 - korektaDlaParzystych)
                    return true;
                if (biezacyIndexPreta == ilePretowPolaBoczne + (ilePretowPolaBoczne / 2) - 1 + korektaDlaParzystych)
                    return true;
            }
            else if (ilePrzedzialow == 3)
            {
                // Three fields: one group per field, e.g. 33 bars split 10/11/10 give starts 4, 15
                // and 26.
                if (biezacyIndexPreta == (ilePretowPolaBoczne / 2) - 1)
                    return true;
                if (biezacyIndexPreta == ilPretow - ilePretowPolaBoczne - ilePretowPoleSrodkowe / 2 - 3)
                    return true;
                if (biezacyIndexPreta == ilPretow - ilePretowPolaBoczne / 2 - 2)
                    return true;
            }
            return false;
        }
    }
}
