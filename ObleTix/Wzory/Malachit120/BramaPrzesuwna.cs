/*
 * Builds the drawing of a sliding gate filled with horizontal 120-wide profiles. The constructor
 * decodes the XML input, derives every dimension in LiczParametry and counts the fill rows.
 * GetElementKonstrukcji then reads those shared fields to add frame profiles, channels, fill rows,
 * an optional handle frame, a lock, a catch and a mailbox to one ElementKonstrukcji. Every x
 * offset and horizontal length is multiplied by wspKier, so one code path draws both opening
 * directions, mirrored about PktStartBrama.X. It therefore relies on the constructor having run
 * the calculations first.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;

using System;
using System.Windows;

namespace ObleTix.Wzory.Malachit120
{
    /// <summary>
    /// Most dimension fields used below (H, L, Lc, DRamy, So, Hko, PktStartBrama, o1 and others)
    /// are inherited from Malachit120Main; this class only assigns and combines them.
    /// </summary>
    public class BramaPrzesuwna : Malachit120Main
    {
        /// <summary>
        /// Rebuilt from scratch on each GetElementKonstrukcji call, so repeated calls do not
        /// accumulate elements.
        /// </summary>
        private ElementKonstrukcji elemBP;
        private int LGornyProfilRamy;
        private int ilPolMalych;
        private double szerPolaMalego;
        /// <summary>
        /// Number of fill rows between the bottom edge of the fill and the handle frame; it stays 0
        /// when the gate has no lock.
        /// </summary>
        private int ProfilZamek;
        private bool BramaZKlamka;
        /// <summary>
        /// +1 for opening direction P and -1 otherwise; multiplying x offsets and lengths by it
        /// mirrors the drawing about the start point.
        /// </summary>
        private int wspKier = 1;

        public BramaPrzesuwna(object xml)
        {
            // The order matters: LiczParametry needs the decoded inputs, and
            // PoliczProfileWypelnienia needs Hko, rozstaw and szerProfilWyp set by LiczParametry.
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczProfileWypelnienia();
        }

        /// <summary>
        /// Derives all sizes from H, L and the decoded options and stores them in fields for
        /// GetElementKonstrukcji.
        /// </summary>
        private void LiczParametry()
        {
            szerCeownik = 35;
            szerProfilWyp = 120;
            rozstaw = 20;
            So = L;
            CzyFalbana = false;

            // Picks which fill row the lock sits above, by gate height. For example, H 900 falls
            // in the 831–970 band and gives ProfilZamek 3.
            if (zamek != RodzajZamka.brak)
            {
                if (H <= 830) ProfilZamek = 2;
                else if (H <= 970) ProfilZamek = 3;
                else if (H <= 1110) ProfilZamek = 4;
                else if (H <= 1250) ProfilZamek = 5;
                else if (H > 1250) ProfilZamek = 6;
            }  

            // Decides whether the handle frame, the split first-field channel and the shortened
            // rows are drawn later.
            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();

            WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Poziome();

            // So, set to L above, is replaced here by the drawn width, which depends on Lc, the
            // handle and the approach side. All later widths use So, while the field-count
            // thresholds further down still test L.
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());

            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor);

            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);

            // Vertical stack from PktStartBrama.Y + H: the carrying profile (Hn 80), the bottom
            // profile (Hd 80), the fill band Hko, and the top profile of width DRamy at
            // PktStartBrama.Y + DRamy. That is why Hko is H minus all three.
            Hn = 80;
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej();
            Ld = Ln - DRamy;
            Hd = 80;
            Hc = H - Hn;
            Hko = H - Hn - Hd - DRamy;

            // With a skirt, the single bottom profile is replaced by two DRamy-wide profiles with
            // a 100 gap between them, and the fill band shrinks accordingly.
            if (CzyFalbana)
            {
                Hfalbana = 100;
                HDolZFalbana = Hfalbana + 2 * DRamy;
                Hko = H - Hn - HDolZFalbana - DRamy;
            }

            Lz = 200;
            // The top profile runs past the end post by DRamy plus Lz. With So 4000 it is 4000 +
            // DRamy + 200 long.
            LGornyProfilRamy = ((int)So) + DRamy + Lz;

            Hp = H + 100;

            // The guide-post section and its width Lp follow the drive option: 80x80 without a
            // drive, 140x140 with one.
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

            if (kierunekOtwieraniaBP == KierunekOtwieraniaBP.P) wspKier = 1;
            else wspKier = -1;

            // The tension brace slopes over the height H - DRamy across the counterweight length;
            // its angle is stored in both radians and degrees.
            double bokTrojkataPrzeciwwaga = H - DRamy;
            KatNaciagRadiany = Math.Atan(bokTrojkataPrzeciwwaga / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);

            // Below L 3000 there is one field as wide as So. From 3000 up there are two fields
            // plus a DRamy middle post, so 2·szerPola + DRamy equals So, give or take integer
            // truncation. With So 4000, szerPola is 2000 - 30 = 1970 for DRamy 60.
            ilePol = 1;
            szerPola = (int)So;
            if (L >= 3000)
            {
                ilePol = 2;
                szerPola = ((int)So) / 2 - DRamy / 2;
            }
            // Above 3500 each of the two fields is halved again around a DRamy-wide channel: (1970
            // - 60) / 2.0 = 955. When L is 3500 or less, ilPolMalych stays 0 and the skirt loop in
            // GetElementKonstrukcji does nothing.
            if (L > 3500)
            {
                ilPolMalych = 4;
                szerPolaMalego = (szerPola - DRamy) / 2.0;
            }
        }

        private int PoliczProfileWypelnienia2()
        {
            o1 = CzyFalbana == false ? 25 : 15;
            rozstaw = 20;

            return PoliczMalachit_120(o1, rozstaw, TypElementu.BramaPrzesuwna).Item1;
        }

        /// <summary>
        /// Counts how many 120-wide rows with 20 gaps fit in Hko after a margin o1 at both ends.
        /// One row needs no trailing gap, so a remainder of exactly 120 from the 140 modulus means
        /// one more row fits.
        /// </summary>
        private int PoliczProfileWypelnienia()
        {
            Hprofile = Hko;
            o1 = CzyFalbana == false ? 35 : 35;
            ilPret = (int)((Hprofile - 2 * o1) / (rozstaw + szerProfilWyp));
            var reszta = (Hprofile - 2 * o1) % (rozstaw + szerProfilWyp);
            // For example, Hko 890 leaves 820 after the margins; 820 / 140 gives 5 remainder 120,
            // so ilPret becomes 6 and there are no non-standard rows.
            if (reszta == 120)
            {
                ilPret += 1;
                ilPretNiestandardowych = 0;
            }
            else
            {
                // Any other remainder marks the layout as non-standard. ilPret is then 0, so the
                // row loop in GetElementKonstrukcji adds no fill rows.
                ilPretNiestandardowych = ilPret + 1;
                // With remainder 90 and ilPret 6 the non-standard count is 7.
                ilPret = 0;
            }

            return ilPret;
        }

        /// <summary>
        /// Assembles the drawing from the fields computed in the constructor, adding elements in
        /// order: frame, skirt, handle frame, channels and fill rows, lock, catch, then mailbox.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ElementKonstrukcji();

            // The row count stored for the element is the non-standard count whenever the standard
            // count was zeroed.
            if (ilPret == 0 && ilPretNiestandardowych != 0)
                DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.IlePretow, ilPretNiestandardowych);
            else
                DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.IlePretow, ilPret);

            // The reported gate width is the drawn width plus the front profile width Lc.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, So + Lc);

            // Both dictionary values are added before this check, so they are present even when
            // only the individual-design placeholder is returned.
            if (!SprawdzPoprawnosc(ref elemBP))
            {
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }

            #region Rama
            //Profil Gorny
            ProfilRamy pGorny = new ProfilNosny
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "80x80",
                DlugoscProfil = Ln * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hn,
                YDolnejKrawedzi = PktStartBrama.Y + H
            };
            // The carrying profile starts at the start point and spans the full length Ln, drawn
            // Hn deep at the PktStartBrama.Y + H edge.
            elemBP.AddToList(pGorny);

            //Profil czolowy lewy
            ProfilRamy pLewy = new ProfilCzolowy
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "60x40x3.0",
                DlugoscProfil = Hc,
                RysowacWypelnienie = true,
                SzerokoscProfil = Lc * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
            };
            elemBP.AddToList(pLewy);

            ProfilRamy pProstokat;

            ProfilRamy pBok;

            // Without a skirt, one bottom profile Hd wide runs from the front profile to the end
            // of Ln.
            if (!CzyFalbana)
            {
                ProfilRamy pDol = new ProfilDolny
                {
                    XWstaw = PktStartBrama.X + Lc * wspKier,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = Hd,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
                };
                elemBP.AddToList(pDol);
            }
            else
            {
                // With a skirt, the bottom is two DRamy-wide profiles Hfalbana apart, closed at
                // the far end by a 220-long vertical piece whose mitre side follows wspKier.
                ProfilRamyPoziomy pDol = new ProfilDolny
                {
                    XWstaw = PktStartBrama.X + Lc * wspKier,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
                    CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
                    CieciePrawoWartosc = wspKier * DRamy,
                };
                elemBP.AddToList(pDol);

                ProfilRamyPoziomy pDolFalbany = new ProfilDolny
                {
                    XWstaw = PktStartBrama.X + Lc * wspKier,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy - Hfalbana,
                    CieciePrawo = SposobCieciaProfiliPoziomych.Dolem,
                    CieciePrawoWartosc = wspKier * DRamy,
                };
                elemBP.AddToList(pDolFalbany);


                ProfilRamyPionowy pBokFalbany = new ProfilRamyPionowy
                {
                    XWstaw = wspKier == 1 ? PktStartBrama.X + Ln - Lc : PktStartBrama.X - Ln,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = 220,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
                    CiecieGora = wspKier == 1 ? SposobCiecieProfiliPionowych.Lewo : SposobCiecieProfiliPionowych.Prawo,
                    CiecieGoraWartosc = wspKier == 1 ? DRamy : -DRamy,
                    CiecieDol = wspKier == 1 ? SposobCiecieProfiliPionowych.Lewo : SposobCiecieProfiliPionowych.Prawo,
                    CiecieDolWartosc = DRamy,
                };
                elemBP.AddToList(pBokFalbany);
            }


            // The end post sits So past the front profile and closes the fill band. Its bottom y
            // matches the fill band's edge with or without a skirt.
            pProstokat = new ProfilKoncowy
            {
                XWstaw = PktStartBrama.X + (Lc + (int)So) * wspKier,
                PrzekrojProfil = "60x60x3.0",
                DlugoscProfil = Hko,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
            };
            elemBP.AddToList(pProstokat);


            // The top profile starts at the front profile and runs LGornyProfilRamy, so it extends
            // beyond the end post.
            pBok = new ProfilGorny
            {
                XWstaw = PktStartBrama.X + Lc * wspKier,
                PrzekrojProfil = "60x60x3.0",
                DlugoscProfil = LGornyProfilRamy * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktStartBrama.Y + DRamy,
            };
            elemBP.AddToList(pBok);


            // Profil Naciag
            ProfilRamy pNaciag = new ProfilNaciag
            {
                XWstaw = PktStartBrama.X + Ln * wspKier,
                PrzekrojProfil = "60x60x3.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - DRamy * 2 - Hfalbana,
                Xgora = PktStartBrama.X + (Lc + DRamy + (int)So) * wspKier,
                Ygora = PktStartBrama.Y + DRamy,
                katNaciag = KatNaciagRadiany,
                wspK = wspKier
            };
            elemBP.AddToList(pNaciag);


            // With two fields, the middle post sits right after the first field, at Lc + szerPola
            // from the start.
            if (ilePol > 1)
            {
                //profil posredni
                ProfilRamy pPosredni = new ProfilRamyPionowyWzmacniajacy
                {
                    XWstaw = PktStartBrama.X + (Lc + szerPola) * wspKier,
                    DlugoscProfil = Hko,
                    PrzekrojProfil = "60x60x3.0",
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy * wspKier,
                    YDolnejKrawedzi = (!CzyFalbana) ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                };
                elemBP.AddToList(pPosredni);
            }

            //Falbana 
            var xPol = PktStartBrama.X + wspKier * (Lc + szerPolaMalego);
            for (int i = 0; i < ilPolMalych; i++)
            {
                if (i % 2 == 0)
                {
                    ProfilRamyPionowy profilWzmacniajacy = new CeownikWzmacniajacyPionowy
                    {
                        XWstaw = xPol,
                        YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                        PrzekrojProfil = "60x20x3.0",
                        SzerokoscProfil = wspKier * DRamy,
                        DlugoscProfil = Hprofile,
                        RysowacWypelnienie = true,
                        RysujPrzerywana = true,
                    };
                    elemBP.AddToList(profilWzmacniajacy);
                }

                if (CzyFalbana)
                {
                    ProfilRamyPionowy profilWzmacniajacyPoFalbanie = new ProfilRamyPionowy
                    {
                        XWstaw = xPol,
                        YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy,
                        PrzekrojProfil = "60x60x3.0",
                        SzerokoscProfil = wspKier * DRamy,
                        DlugoscProfil = 100,
                        RysowacWypelnienie = true,
                    };

                    elemBP.AddToList(profilWzmacniajacyPoFalbanie);

                    // Each skirt piece fills the small field ending at xPol, so it starts
                    // szerPolaMalego back toward the front.
                    Falbana falbana = new Falbana
                    {
                        XWstaw = xPol - wspKier * szerPolaMalego,
                        YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy,
                        DostepnaPrzestrzenNaFalbane = szerPolaMalego,
                        WysokoscFalbany = Hfalbana,
                        RysujOdLewejDoPrawej = wspKier == 1,
                    };
                    elemBP.AddToList(falbana);
                }


                xPol += wspKier * (DRamy + szerPolaMalego);
            }


            #endregion


            #region Wypelnienie

            // These keep 0 unless the handle frame below is drawn.
            double xKlamki = 0;
            double yKlamki = 0;

            if (BramaZKlamka)
            {
                xKlamki = PktStartBrama.X + wspKier * Lc;
                yKlamki = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana;
                // The handle frame sits above ProfilZamek rows, their gaps and the margin, plus
                // 25. With ProfilZamek 3 it is 35 + 40 + 360 + 25 = 460 from the fill band's edge.
                yKlamki = yKlamki - o1 - (ProfilZamek - 1) * rozstaw - ProfilZamek * szerProfilWyp - 25;

                // Together with the post below, these two profiles form a 155 by 250 box; the
                // lower profile's y accounts for its 40 width.
                ProfilRamyPoziomy PoziomyGora = new ProfilRamyPoziomy()
                {
                    XWstaw = xKlamki,
                    YDolnejKrawedzi = yKlamki,
                    DlugoscProfil = wspKier * 155,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = 40,
                    PrzekrojProfil = "60x40x2.0",
                    CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
                    CieciePrawoWartosc = wspKier * 40
                };
                elemBP.AddToList(PoziomyGora);

                ProfilRamyPoziomy PoziomyDol = new ProfilRamyPoziomy()
                {
                    XWstaw = xKlamki,
                    YDolnejKrawedzi = (yKlamki - 250) + 40,
                    DlugoscProfil = wspKier * 155,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = 40,
                    PrzekrojProfil = "60x40x2.0",
                    CieciePrawo = SposobCieciaProfiliPoziomych.Dolem,
                    CieciePrawoWartosc = wspKier * 40
                };
                elemBP.AddToList(PoziomyDol);

                ProfilRamyPionowy SlupekPionowy = new ProfilRamyPionowy
                {
                    XWstaw = wspKier == 1 ? xKlamki + 155 - 40 : xKlamki + wspKier * 155,
                    YDolnejKrawedzi = yKlamki,
                    DlugoscProfil = 250,
                    SzerokoscProfil = 40,
                    PrzekrojProfil = "60x40x2.0",
                    RysowacWypelnienie = true,
                    CiecieGora = wspKier == 1 ? SposobCiecieProfiliPionowych.Lewo : SposobCiecieProfiliPionowych.Prawo,
                    CiecieGoraWartosc = wspKier * 40,
                    CiecieDol = wspKier == 1 ? SposobCiecieProfiliPionowych.Lewo : SposobCiecieProfiliPionowych.Prawo,
                    CiecieDolWartosc = 40,
                };
                elemBP.AddToList(SlupekPionowy);
            }

            #region sprawdz
            // Channel widths are not multiplied by wspKier, so in the mirrored case the start
            // moves a further szerCeownik to keep the front channel inside the field.
            var xCL = wspKier == 1 ? PktStartBrama.X + wspKier * Lc : PktStartBrama.X + wspKier * (Lc + szerCeownik);
            for (int i = 0; i < ilePol; i++)
            {
                // Only the first field of a gate with a handle gets the split channel; every other
                // field gets one full-height channel at its front edge.
                if (!BramaZKlamka || i > 0)
                {
                    //lewy ceownik
                    CeownikWypelnieniaPionowy lewy = new CeownikWypelnieniaPionowy
                    {
                        XWstaw = xCL,
                        YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = Hprofile,
                        DlugoscRzeczywista = Hprofile,
                        RysowacWypelnienie = true
                    };

                    elemBP.AddToList(lewy);
                }
                else
                {
                    // The split replaces the full channel with three parts: one from the band edge
                    // to the handle frame, one 250 piece 155 further in on the frame's far side,
                    // and one from past the frame to the top profile.
                    var yTemp = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana;

                    CeownikWypelnieniaPionowy lewy = new CeownikWypelnieniaPionowy
                    {
                        XWstaw = xCL,
                        YDolnejKrawedzi = yTemp,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = yTemp - yKlamki,
                        DlugoscRzeczywista = yTemp - yKlamki,
                        RysowacWypelnienie = true
                    };
                    elemBP.AddToList(lewy);

                    CeownikWypelnieniaPionowy prawy = new CeownikWypelnieniaPionowy
                    {
                        XWstaw = xCL + wspKier * 155,
                        YDolnejKrawedzi = yKlamki,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = 250,
                        DlugoscRzeczywista = 250,
                        RysowacWypelnienie = true
                    };
                    elemBP.AddToList(prawy);

                    CeownikWypelnieniaPionowy reszta = new CeownikWypelnieniaPionowy
                    {
                        XWstaw = xCL,
                        YDolnejKrawedzi = yKlamki - 250,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = yKlamki - (PktWstaw.Y + DRamy) - 250,
                        DlugoscRzeczywista = yKlamki - (PktWstaw.Y + DRamy) - 250,
                        RysowacWypelnienie = true
                    };
                    elemBP.AddToList(reszta);
                }

                //prawy ceownik
                CeownikWypelnieniaPionowy prawy1 = new CeownikWypelnieniaPionowy
                {
                    XWstaw = xCL + wspKier * (szerPola - szerCeownik),
                    YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                    Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                    SzerokoscRys = szerCeownik,
                    DlugoscRys = Hprofile,
                    DlugoscRzeczywista = Hprofile,
                    RysowacWypelnienie = true
                };
                elemBP.AddToList(prawy1);


                var yTemp2 = 0.0;
                var xWyplenienie = 0.0;
                double DluWypel = 0.0d;
                var dlugoscMuszaDla120 = 0.0;
                // Rows step away from the band edge by rozstaw + szerProfilWyp, starting after
                // margin o1.
                for (int j = 0; j < ilPret; j++)
                {
                    //y tymczasowy yTemp
                    if (j == 0)
                    {
                        yTemp2 = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana;
                        yTemp2 = yTemp2 - o1;
                    }
                    else
                    {
                        yTemp2 = yTemp2 - rozstaw - szerProfilWyp;
                    }

                    // Rows at indices ProfilZamek and ProfilZamek + 1 in the first field start
                    // after the 155 handle frame. They are shorter by 155, and only one end is
                    // inserted into a channel. With szerPola 1970 the normal drawn length is 1970
                    // - 70 = 1900 and the shortened one is 1745.
                    if (BramaZKlamka && i == 0 && (j == ProfilZamek || j == ProfilZamek + 1))
                    {
                        DluWypel = szerPola - 2 * szerCeownik - 155;
                        dlugoscMuszaDla120 = DluWypel + wsuniecieProfliWyp;
                        xWyplenienie = wspKier == 1 ? xCL + szerCeownik + 155 : xCL - 155;
                    }
                    else
                    {
                        DluWypel = szerPola - 2 * szerCeownik;
                        dlugoscMuszaDla120 = DluWypel + 2 * wsuniecieProfliWyp;

                        xWyplenienie = wspKier == 1 ? xCL + szerCeownik : xCL;
                    }

                    KsztaltownikPoziomy ksztaltownikWypelnienia = new KsztaltownikPoziomy();

                    // When the channels differ in colour from the product, either every row is
                    // grey (the row count equals IloscCeownikow) or a band is grey. For example,
                    // with ilPret 10 and IloscCeownikow 3, rows 6, 7 and 8 are grey and the last
                    // row keeps the default colour.
                    if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret == IloscCeownikow)
                    {
                        ksztaltownikWypelnienia = new KsztaltownikPoziomy
                        {
                            XWstaw = xWyplenienie,
                            YDolnejKrawedzi = yTemp2,
                            DlugoscKszt = wspKier * DluWypel,
                            DlugoscRzeczywista = dlugoscMuszaDla120,
                            Przekroj = "120x20x1.2",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp,
                            Kolor = System.Windows.Media.Brushes.DarkGray
                        };
                    }
                    else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && j > ilPret - 2 - IloscCeownikow && j < ilPret - 1)
                    {
                        ksztaltownikWypelnienia = new KsztaltownikPoziomy
                        {
                            XWstaw = xWyplenienie,
                            YDolnejKrawedzi = yTemp2,
                            DlugoscKszt = wspKier * DluWypel,
                            DlugoscRzeczywista = dlugoscMuszaDla120,
                            Przekroj = "120x20x1.2",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp,
                            Kolor = System.Windows.Media.Brushes.DarkGray
                        };
                    }
                    else
                    {
                        ksztaltownikWypelnienia = new KsztaltownikPoziomy
                        {
                            XWstaw = xWyplenienie,
                            YDolnejKrawedzi = yTemp2,
                            DlugoscKszt = wspKier * DluWypel,
                            DlugoscRzeczywista = dlugoscMuszaDla120,
                            Przekroj = "120x20x1.2",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp
                        };
                    }
                    elemBP.AddToList(ksztaltownikWypelnienia);
                }


                // Jumps over the field just drawn and the middle post to the next field's front
                // channel.
                xCL += wspKier * (szerPola + DRamy);
            }

            #endregion

            #region Zamek
            if (BramaZKlamka)
            {
                // The lock is placed 105 into the 250-high handle frame and flips to the right
                // side for the mirrored direction.
                Zamek zamekBramy = new Zamek
                {
                    czyElektrozaczep = CzyElektrozaczep,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = wspKier != 1,
                    pktWstawienia = new Point(xKlamki, yKlamki - 250 + 105),
                    ZamekBramyPrzesuwnej = true
                };
                elemBP.AddToList(zamekBramy);
            }
            #endregion

            #region Chwytak

            // The catch depends only on a front approach and a lock, not on whether the handle
            // frame was drawn. Its y uses yKlamki as it stands at this point.
            if (NajazdBP == Najazd.OdCzola && zamek != RodzajZamka.brak)
            {
                ChwytakBramyPS ChwytakBPS = new ChwytakBramyPS
                {
                    pktWstawienia = new Point(kierunekOtwieraniaBP == KierunekOtwieraniaBP.P ? PktStartBrama.X - 20 : PktStartBrama.X, yKlamki - 250 + 105),
                    SzerChwytak = 20,
                    WysChwytak = 185
                };
                elemBP.AddToList(ChwytakBPS);
            }
            #endregion

            #endregion

            #region Skrzynka Pocztowa
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                var skrzynka = new Konstrukcje.Pozostale.SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                double y = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana;

                double yy;

                // Up to H 1600 the mailbox sits at the top profile. Taller gates place it past the
                // margin, 9 rows and 8 gaps, i.e. 1275 from the band edge plus the box height.
                if (H <= 1600)
                {
                    yy = PktWstaw.Y + DRamy;
                }
                else
                {
                    yy = y - o1 - 8 * rozstaw - 9 * szerProfilWyp - skrzynka.GetWysokoscSkrzynki;
                }

                // The horizontal position is found within So, starting one DRamy from the start
                // point in the opening direction.
                var x = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier * DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy, 0);

                skrzynka.pktWstawienia = new Point(x, yy);

                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;

                elemBP.AddToList(skrzynka);
            }
            #endregion

            // The same element is returned whether or not optional parts were added.
            return elemBP;
        }
    }
}
