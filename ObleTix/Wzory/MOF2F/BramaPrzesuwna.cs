/*
 * Builds the drawing element for a horizontal gate frame from decoded XML parameters. The
 * constructor runs three steps in a fixed order: decode the XML, derive sizes in LiczParametry,
 * then count filler bars in PoliczProfileWypelnienia, because each step reads fields set by the
 * one before. GetElementKonstrukcji then reads those shared fields, above all wspKier,
 * ProfilZamek, szerPola and the fill heights. It assembles the frame profiles, reinforcements,
 * fill modules, lock hardware, catcher and mailbox into one ElementKonstrukcji. Horizontal lengths
 * and offsets are multiplied by wspKier, so one set of formulas draws both the normal and the
 * mirrored layout.
 */
using System;
using ObleTix;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Modulowe;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Konstrukcje.Pozostale;
using System.Windows;

namespace ObleTix.Wzory.MOF2F
{
    class BramaPrzesuwna : MOF2FMain
    {
        /// <summary>
        /// Rebuilt on every GetElementKonstrukcji call, so repeated calls do not add the same
        /// primitives twice.
        /// </summary>
        ElementKonstrukcji elemBP;
        /// <summary>
        /// Length of the top profile, set to So + DRamy + Lz. It runs from the front profile past
        /// the last field by one frame width plus the 200 Lz extension.
        /// </summary>
        int LGornyProfilRamy;
        /// <summary>
        /// Stays at the default 0 unless L &gt;= 3500. With 0, the small-field loop in
        /// GetElementKonstrukcji adds nothing.
        /// </summary>
        int ilPolMalych;
        double szerPolaMalego;
        /// <summary>
        /// +1 when kierunekOtwieraniaBP is P, -1 otherwise. Every horizontal length and offset is
        /// multiplied by it, so the mirrored layout is drawn with negative lengths from the same
        /// start point.
        /// </summary>
        int wspKier = 1;
        /// <summary>
        /// Lock profile index chosen by height band, and 0 when there is no lock. Modul_2 and
        /// Modul_F receive it, and it multiplies rozstaw when the handle y is computed.
        /// </summary>
        int ProfilZamek = 0;
        bool BramaZKlamka;
        
        double wysokoscWypelnieniaModulF;
        double wysokoscRozpoczeciaRysowaniaModulF;
        /// <summary>
        /// Starts at PktWstaw.Y and gets a band offset only for H &lt;= 1550. For taller gates, the
        /// lock point is taken from m_F.wysWstawieniaRamki instead.
        /// </summary>
        double yWstawieniaZamka = 0;

        public BramaPrzesuwna(object xml)
        {
            // Order matters: LiczParametry needs the decoded H, L, Lc and zamek, and
            // PoliczProfileWypelnienia needs szerPola, Hn, Hd and PktStartBrama from
            // LiczParametry.
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczProfileWypelnienia();
        }

        private void LiczParametry()
        {
            CzyFalbana = false;
            yWstawieniaZamka = PktWstaw.Y;
            szerProfilWyp = 15;
            rozstaw = 112.2;
            // Height bands choose the lock profile. For example, H = 1350 fails the first test,
            // passes H <= 1400, and gives ProfilZamek 3 with the lock y raised by 358. Bands above
            // 1550 set no y offset, because the lock point for those heights comes from the
            // Modul_F frame.
            if(zamek != RodzajZamka.brak)
            {
                if(H <= 1300)
                {
                    ProfilZamek = 2;
                    yWstawieniaZamka += 240;
                }
                else if (H <= 1400)
                {
                    ProfilZamek = 3;
                    yWstawieniaZamka += 358;
                }
                else if (H <= 1550)
                {
                    ProfilZamek = 4;
                    yWstawieniaZamka += 456;
                }
                else if (H <= 1800)
                    ProfilZamek = 2;
                else if (H > 1800)
                    ProfilZamek = 9;
            }
            // Evaluated after ProfilZamek is set, because the drawing width and start point below
            // both depend on BramaZKlamka.
            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();

            WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Poziome();
            // So depends on BramaZKlamka and NajazdBP. The counterweight length is then derived
            // from the truncated So, so these three calls cannot be reordered.
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());
            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, this.Wzor, false, "");
            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);
            Hn = 80;
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej(false, "");
            Ld = Ln - DRamy;
            Hd = 80;
            // The front profile spans the height above the bearing profile. For H = 1500, Hc =
            // 1420, and without falbana Hko = 1500 - 80 - 80 - DRamy = 1340 - DRamy.
            Hc = H - Hn;
            Hko = H - Hn - Hd - DRamy;
            // With falbana, the bottom band becomes two frame profiles around a 100 gap. Hko is
            // recomputed so the end and middle profiles stop on top of that band.
            if (CzyFalbana)
            {
                Hfalbana = 100;
                HDolZFalbana = Hfalbana + 2 * DRamy;
                Hko = H - Hn - HDolZFalbana - DRamy;
            }
            Lz = 200;//tymczasowo
            LGornyProfilRamy = (int)So + DRamy + Lz;
            Hp = H + 100;

            // The guide post section depends on whether a drive is fitted: 80 without one, 140
            // with one.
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
            // The tension angle comes from the frame height over the counterweight length. The
            // division is in double, so a zero Lprzeciwwaga gives π/2 rather than an exception, or
            // NaN if H equals DRamy as well.
            double proporcjaZ = H - DRamy;
            KatNaciagRadiany = Math.Atan(proporcjaZ / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);
            ilePol = 1;
            szerPola = (int)So;
            // The thresholds test L, but the widths come from So. Integer division applies, so So
            // = 3001.6 gives (int)So / 2 = 1500, and szerPola = 1500 - DRamy / 2.
            if (L >= 3000)
            {
                ilePol = 2;
                szerPola = (int)So / 2 - DRamy / 2;
            }
            // Each of the two fields is split into two small fields with one DRamy between them.
            // This is why szerPolaMalego = (szerPola - DRamy) / 2.0.
            if (L >= 3500)
            {
                ilPolMalych = 4;
                szerPolaMalego = (szerPola - DRamy) / 2.0;
            }
        }

        private void PoliczProfileWypelnienia()
        {
            // The fill module height is the space between the top frame band and the bottom
            // profile, less a 510 band. That band matches the separator that GetElementKonstrukcji
            // places at PktWstaw.Y + DRamy + 510 + DRamy. For H = 1800 without falbana it is 1800
            // - 2·DRamy - 510 - 160 = 1130 - 2·DRamy.
            wysokoscWypelnieniaModulF =  CzyFalbana
                                        ? H -DRamy - 510 - DRamy - Hn - HDolZFalbana
                                        : H -DRamy - 510 - DRamy - (Hn+Hd);
            // Y grows downward here, since bottom edges are placed at Y + H. So this value is the
            // lower edge of the fill, just above the bottom profile.
            wysokoscRozpoczeciaRysowaniaModulF = CzyFalbana
                                                ? PktWstaw.Y + H - Hn - HDolZFalbana
                                                : PktWstaw.Y + H - (Hn + Hd);
            // Built only to count the horizontal bars. It is not added to any element, and it uses
            // PktStartBrama.X without the direction adjustment applied to the drawn modules.
            Modul_F m_F = new Modul_F(new Point(PktStartBrama.X, wysokoscRozpoczeciaRysowaniaModulF), szerPola, wysokoscWypelnieniaModulF, TypElementu.BramaPrzesuwna,  false);
            ilPret = m_F.PoliczIloscProfiliPoziomych();
        }

        /// <summary>
        /// Builds the finished element from the fields set in the constructor. It records the bar
        /// count and the real width first, then validates. On a failed check it returns only the
        /// individual-design drawing; otherwise it adds parts from the frame inward to the
        /// hardware.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ElementKonstrukcji();
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.IlePretow, ilPret);
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, So + Lc);

            // SprawdzPoprawnosc receives elemBP by ref, and the early return sends back whatever
            // element it leaves in that variable, with the placeholder primitives added.
            if (!SprawdzPoprawnosc(ref elemBP))
            {
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }

            Modul_2 modul2 = null;
            Modul_F m_F = null;
            
             // The bearing profile spans the whole length Ln along the bottom. Its signed length
             // makes it run left of the start point when wspKier is -1.
             ProfilRamy prNosny = new ProfilNosny
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "80x80",
                DlugoscProfil = Ln*wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hn,
                YDolnejKrawedzi = PktStartBrama.Y+H
            };
            elemBP.AddToList(prNosny);
            
             // The front profile sits directly on top of the bearing profile, with its bottom edge
             // at Y + H - Hn, and its signed width is Lc.
             ProfilRamy prCzolowy = new ProfilCzolowy
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "60x40x3.0",
                DlugoscProfil = Hc,
                RysowacWypelnienie = true,
                SzerokoscProfil = Lc * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H-Hn
            };
            elemBP.AddToList(prCzolowy);
            
             ProfilRamy prDol;
            // In the falbana variant, two 60x60 profiles sit Hfalbana apart and both start after
            // the front profile. A 220-long vertical closes them at the far end; its X uses Ln -
            // Lc for the normal layout but the full Ln for the mirrored one.
            if (CzyFalbana)
            {
                ProfilRamyPoziomy falbana60_60 = new ProfilDolny
                {
                    XWstaw = PktStartBrama.X + Lc*wspKier,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktStartBrama.Y+H-Hn,
                    CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
                    CieciePrawoWartosc = wspKier*DRamy
                };
                elemBP.AddToList(falbana60_60);

                ProfilRamyPoziomy falbana60_60_2 = new ProfilDolny
                {
                    XWstaw = PktStartBrama.X + Lc * wspKier,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy - Hfalbana,
                    CieciePrawo = SposobCieciaProfiliPoziomych.Dolem,
                    CieciePrawoWartosc = wspKier * DRamy
                };
                elemBP.AddToList(falbana60_60_2);

                ProfilRamyPionowy prDol60_60 = new ProfilRamyPionowy
                {
                    XWstaw = wspKier == 1 ? PktStartBrama.X + Ln - Lc : PktStartBrama.X - Ln,
                    PrzekrojProfil = @"60x60x3.0",
                    DlugoscProfil = 220,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
                    CiecieGora = wspKier == 1 ? SposobCiecieProfiliPionowych.Prawo : SposobCiecieProfiliPionowych.Lewo, 
                    CiecieGoraWartosc = wspKier == 1 ? DRamy : -DRamy,
                    CiecieDol = wspKier == 1 ? SposobCiecieProfiliPionowych.Prawo : SposobCiecieProfiliPionowych.Lewo,
                    CiecieDolWartosc = DRamy
                };
                elemBP.AddToList(prDol60_60);
            }
            else
            {
                prDol = new ProfilDolny
                {
                    XWstaw = PktStartBrama.X + Lc * wspKier,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = Hd,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn
                };
                elemBP.AddToList(prDol);
            }
             // The end profile stands at Lc + (int)So from the start, which is the far edge of the
             // drawn fields, and it rests on the bottom band.
             ProfilRamy prKon = new ProfilKoncowy
            {
                XWstaw = PktStartBrama.X + (Lc + (int)So) * wspKier,
                PrzekrojProfil = "60x60x3.0",
                DlugoscProfil = Hko,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = CzyFalbana?
                            PktStartBrama.Y + H - Hn - HDolZFalbana
                            :PktStartBrama.Y + H - Hn - Hd
            };
            elemBP.AddToList(prKon);
            
             // The top profile hangs one DRamy below the start point and extends Lz beyond the end
             // profile.
             ProfilRamy prGor = new ProfilGorny
            {
                XWstaw = PktStartBrama.X + Lc * wspKier,
                PrzekrojProfil = "60x60x3.0",
                DlugoscProfil = LGornyProfilRamy * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktStartBrama.Y + DRamy
            };
            elemBP.AddToList(prGor);

             // The diagonal runs from the far end of the bearing run, Ln, up to the top corner
             // just past the end profile. It uses the angle computed in LiczParametry.
             ProfilRamy prNaciag = new ProfilNaciag
            {
                XWstaw = PktStartBrama.X + Ln * wspKier,
                PrzekrojProfil = @"60x60x3.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = CzyFalbana ? PktStartBrama.Y + H - Hn - 2 * DRamy-Hfalbana
                                     : PktStartBrama.Y + H - Hn - (Hd),
                Xgora = PktStartBrama.X + (Lc + DRamy + (int)So) * wspKier,
                Ygora = PktStartBrama.Y + DRamy,
                katNaciag = KatNaciagRadiany,
                    wspK = wspKier
            };
            elemBP.AddToList(prNaciag);

            // With two fields, one vertical goes between them at Lc + szerPola.
            if (ilePol > 1)
            {
                ProfilRamyPionowy prWzm = new ProfilRamyPionowyWzmacniajacy
                {
                    XWstaw = PktStartBrama.X + (Lc + szerPola) * wspKier,
                    DlugoscProfil = Hko,
                    PrzekrojProfil = @"60x60x3.0",
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy * wspKier,
                    YDolnejKrawedzi = CzyFalbana?
                                    PktStartBrama.Y + H - Hn - HDolZFalbana
                                    :PktStartBrama.Y + H - Hn - Hd
                };
                elemBP.AddToList(prWzm);
            }
            double lpom;
            // Positions follow the small fields. With s = szerPolaMalego and 4 fields, i = 0..3
            // give Lc+s, Lc+2s+DRamy, Lc+3s+2DRamy and Lc+4s+3DRamy. Because 2s + DRamy =
            // szerPola, the odd positions coincide with the middle vertical and the end of the
            // second field.
            lpom = PktStartBrama.X + wspKier * (Lc + szerPolaMalego);
            for (int i = 0; i < ilPolMalych; i++)
            {
                // Only even indexes, the midlines of the two large fields, get the dashed channel
                // reinforcement.
                if (i % 2 == 0)
                {
                    ProfilRamyPionowy shortModul_F = new CeownikWzmacniajacyPionowy()
                    {
                        XWstaw = lpom,
                        YDolnejKrawedzi = CzyFalbana
                                        ?PktStartBrama.Y + H - Hn - HDolZFalbana
                                        : PktStartBrama.Y + H - Hn - Hd,
                        PrzekrojProfil = @"60x20x3.0",
                        SzerokoscProfil = wspKier * DRamy,
                        DlugoscProfil = wysokoscWypelnieniaModulF,
                        RysowacWypelnienie = true,
                        RysujPrzerywana = true
                    };
                    elemBP.AddToList(shortModul_F);
                }
                // Falbana parts are added for every small field, odd ones included. Each falbana
                // starts one small field back from lpom so it fills that field.
                if (CzyFalbana)
                {
                    ProfilRamyPionowy wzm40_60 = new ProfilRamyPionowy()
                    {
                        XWstaw = lpom,
                        YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy,
                        PrzekrojProfil = @"60x60x3.0",
                        SzerokoscProfil = wspKier * DRamy,
                        DlugoscProfil = 100,
                        RysowacWypelnienie = true
                    };
                    elemBP.AddToList(wzm40_60);

                    Falbana falbana = new Falbana
                    {
                        XWstaw = lpom - wspKier * szerPolaMalego,
                        YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy,
                        DostepnaPrzestrzenNaFalbane = szerPolaMalego,
                        WysokoscFalbany = Hfalbana,
                        RysujOdLewejDoPrawej = wspKier == 1
                    };
                    elemBP.AddToList(falbana);
                }
                lpom += wspKier * (DRamy + szerPolaMalego);
            }

            double lwyp;
            lwyp = PktStartBrama.X + wspKier * Lc;
            ProfilRamyPoziomy rwyp = null;
            
            // One pass per field: the upper Modul_2, the separator at the 510 band, then the
            // Modul_F fill. lwyp then advances by a field plus the middle vertical.
            for (int i = 0; i < ilePol; i++)
            {
                  // Set inside the loop but also read later for the handle y. The loop always runs
                  // at least once, because ilePol is 1 or 2.
                  odlegloscPoYDoWstawieniaModulu = 139.2;
                    // Modules are placed by their left corner. In the mirrored layout that corner
                    // is one field width left of lwyp.
                    double localX = wspKier == 1 ? lwyp : lwyp - szerPola;
                // Only the first field carries the lock profile. Up to 1550 it sits in the upper
                // Modul_2; above that it sits in Modul_F.
                if (i == 0 && H <= 1550)
                {
                    modul2 = new Modul_2(new Point(localX, PktWstaw.Y+odlegloscPoYDoWstawieniaModulu),
                    szerPola, TypElementu.BramaPrzesuwna, ProfilZamek, 135, wspKier);
                }
                else
                {
                    modul2 = new Modul_2(new Point(localX, PktWstaw.Y + odlegloscPoYDoWstawieniaModulu),
                    szerPola, TypElementu.BramaPrzesuwna,0,0,0);
                }
                elemBP.AddToList(modul2);

                modul2 = new Modul_2(new Point(localX, PktWstaw.Y + odlegloscPoYDoWstawieniaModulu),
                    szerPola, TypElementu.BramaPrzesuwna,ProfilZamek, 135, wspKier);

               
                    // Every field's separator has the same y, so the rwyp left after the loop is
                    // the one the mailbox position reads.
                    rwyp = new ProfilRamyPoziomy
                    {
                        XWstaw = lwyp,
                        DlugoscProfil = wspKier*szerPola,
                        PrzekrojProfil = "",
                        RysowacWypelnienie = true,
                        SzerokoscProfil = DRamy,
                        YDolnejKrawedzi = PktWstaw.Y + DRamy + 510 + DRamy
                };
                    elemBP.AddToList(rwyp);
                
                //modul_F
                if (i == 0 && H > 1550)
                {
                    m_F = new Modul_F(new Point(localX, wysokoscRozpoczeciaRysowaniaModulF), szerPola,
                    wysokoscWypelnieniaModulF, TypElementu.BramaPrzesuwna, KolorCeownikow, KolorWyrobu,  false,ProfilZamek ,wspKier);
                }
                else
                {
                    m_F = new Modul_F(new Point(localX, wysokoscRozpoczeciaRysowaniaModulF), szerPola,
                    wysokoscWypelnieniaModulF, TypElementu.BramaPrzesuwna, KolorCeownikow, KolorWyrobu,  false, 0,0);
                }
               
                elemBP.AddToList(m_F);

                // This last instance, with lock parameters, is the one whose wysWstawieniaRamki
                // positions the handle profiles, lock and catcher for H > 1550.
                m_F = new Modul_F(new Point(localX, wysokoscRozpoczeciaRysowaniaModulF), szerPola,
                    wysokoscWypelnieniaModulF, TypElementu.BramaPrzesuwna, KolorCeownikow, KolorWyrobu, false, ProfilZamek,wspKier);
                lwyp += wspKier * (szerPola + DRamy);
            }

            double XILostki=0;
            double YILostki=0;
            if (BramaZKlamka)
            {
                XILostki = PktStartBrama.X + wspKier * Lc;
                // Worked example for ProfilZamek 3: 139.2 + 15 + 3·112.2 - 15 = 475.8 below
                // PktWstaw.Y.
                YILostki = PktWstaw.Y + odlegloscPoYDoWstawieniaModulu + szerProfilWyp + ProfilZamek*rozstaw -15;

                if (H <= 1550)
                {
                    // 224.4 is twice rozstaw. For H in 1401..1550 both the height and the start
                    // move up by 18, giving 191.4.
                    double wysKatownik = 224.4 - szerProfilWyp;
                    if (H > 1400)
                    {
                        wysKatownik -= 18;
                        YILostki -= 18;
                    }
                    ProfilRamyPionowy profil50 = new ProfilRamyPionowy
                    {
                        XWstaw = wspKier == 1 ? XILostki + 155 - 40 : XILostki + wspKier * 135,
                        YDolnejKrawedzi = YILostki,
                        DlugoscProfil =  wysKatownik,
                        SzerokoscProfil = 15,
                        PrzekrojProfil = @"60x40x2.0", 
                        RysowacWypelnienie = true
                    };
                    elemBP.AddToList(profil50);
                }
                else
                {
                    // Above 1550 the handle sits in a 135 by 230 frame built from two horizontals
                    // and one vertical. The frame is aligned to the Modul_F frame height; the
                    // second horizontal is 210 above the first, which is 230 less its 20 width.
                    ProfilRamyPoziomy profil40_1 = new ProfilRamyPoziomy
                    {
                        XWstaw = XILostki,
                        YDolnejKrawedzi = wysokoscRozpoczeciaRysowaniaModulF - m_F.wysWstawieniaRamki,
                        DlugoscProfil = wspKier * 135,
                        RysowacWypelnienie = true,
                        SzerokoscProfil = 20,
                        PrzekrojProfil = @"60x40x2.0",
                        CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
                        CieciePrawoWartosc = wspKier * 20
                    };
                    elemBP.AddToList(profil40_1);

                    ProfilRamyPoziomy profil40_2 = new ProfilRamyPoziomy
                    {
                        XWstaw = XILostki,
                        YDolnejKrawedzi = wysokoscRozpoczeciaRysowaniaModulF -  m_F.wysWstawieniaRamki - 230+20,
                        DlugoscProfil = wspKier * 135,
                        RysowacWypelnienie = true,
                        SzerokoscProfil = 20,
                        PrzekrojProfil = @"60x40x2.0",
                        CieciePrawo = SposobCieciaProfiliPoziomych.Dolem,
                        CieciePrawoWartosc = wspKier * 20
                    };
                    elemBP.AddToList(profil40_2);

                    ProfilRamyPionowy profil40_3 = new ProfilRamyPionowy
                    {
                        XWstaw = wspKier == 1 ? XILostki +135 - 20 : XILostki + wspKier * 135,
                        YDolnejKrawedzi = wysokoscRozpoczeciaRysowaniaModulF - m_F.wysWstawieniaRamki,
                        DlugoscProfil = 230,
                        SzerokoscProfil = 20,
                        PrzekrojProfil = @"60x40x2.0",
                        RysowacWypelnienie = true,
                        CiecieGora = wspKier == 1 ? SposobCiecieProfiliPionowych.Prawo : SposobCiecieProfiliPionowych.Lewo,
                        CiecieGoraWartosc = wspKier * 20,
                        CiecieDol = wspKier == 1 ? SposobCiecieProfiliPionowych.Prawo : SposobCiecieProfiliPionowych.Lewo,
                        CiecieDolWartosc = 20
                    };
                    elemBP.AddToList(profil40_3);
                }
            }

            if (BramaZKlamka)
            {
                // The lock point uses the band offset up to 1550. Above that it is the Modul_F
                // frame top minus 135, which is -240 + 105.
                Zamek zamekKlamka = new Zamek
                {
                    czyElektrozaczep = CzyElektrozaczep,
                    rodzajKlamki = klamka,
                    rodzajZamka = this.zamek,
                    zamekPoPrawej = wspKier != 1,
                    pktWstawienia = H <= 1550 ? new Point(XILostki, yWstawieniaZamka) : new Point(XILostki, wysokoscRozpoczeciaRysowaniaModulF - m_F.wysWstawieniaRamki - 240 + 105),
                    ZamekBramyPrzesuwnej = true
                };
                elemBP.AddToList(zamekKlamka);
            }
            
            // The catcher is drawn only for a front run-on when a lock exists. For a
            // right-opening gate it is shifted by its own width, 20, to sit before the front edge.
            if (NajazdBP == Najazd.OdCzola && this.zamek != RodzajZamka.brak)
            {
                // Its y repeats the zamekKlamka expression exactly, so both sit at the same
                // height. It is added whenever a lock exists, even when BramaZKlamka is false.
                ChwytakBramyPS chwytak = new ChwytakBramyPS
                {
                    pktWstawienia = new Point(kierunekOtwieraniaBP == KierunekOtwieraniaBP.P ? PktStartBrama.X - 20 : PktStartBrama.X, H <= 1550 ? yWstawieniaZamka : wysokoscRozpoczeciaRysowaniaModulF - m_F.wysWstawieniaRamki - 240 + 105),
                    SzerChwytak = 20,
                    WysChwytak = 185f
                };
                elemBP.AddToList(chwytak);
            }

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                double ySkrzynki;
                // The default y is just below the top frame band. Because Y grows downward,
                // Math.Max keeps the lower of the two candidates.
                ySkrzynki = PktWstaw.Y + odsunYGora + DRamy;
                // From 1501 to 1700 the box is lowered, if needed, so it ends just above the
                // separator. Above 1700 it starts no higher than the separator's lower edge. rwyp
                // is never null here, because the field loop always runs.
                if (H > 1500 && H <= 1700)
                {
                    ySkrzynki = Math.Max(ySkrzynki, rwyp.YDolnejKrawedzi - skrzynka.GetWysokoscSkrzynki - rwyp.SzerokoscProfil);
                }
                else if (H > 1700)
                {
                    ySkrzynki = Math.Max(ySkrzynki, rwyp.YDolnejKrawedzi);
                }

                // X is computed inside the drawn width So, starting one frame width in from
                // PktStartBrama in the opening direction.
                double xSkrzynki = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier * DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy, 0);
                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;

                elemBP.AddToList(skrzynka);
            }

            return elemBP;
        }
    }
}
