/*
 * Computes the dimensions of a sliding gate in the SodalitMD1 pattern and builds its drawing:
 * carrier beam, front and end posts, counterweight tail, diagonal tension bar, vertical bars and
 * optional catcher, lock and mailbox. The constructor decodes the XML parameters and then runs the
 * sizing steps in a fixed order, each reading fields the previous one set: So and the profile
 * sizes, then the bar count and first offset, then the pane count, then the pane widths.
 * GetElementKonstrukcji reads all of these to place the primitives, and wspKier mirrors every
 * horizontal offset for the opening direction.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Collections.Generic;
using System.Windows;
using static ObleTix.Konstrukcje.Wypelnienie.KsztaltownikPionowy;

namespace ObleTix.Wzory.SodalitMD1
{
    class BramaPrzesuwna : SodalitMD1Main
    {
        /// <summary>
        /// Rebuilt from scratch on each GetElementKonstrukcji call.
        /// </summary>
        ElementKonstrukcji elemBP;
        bool BramaZKlamka;
        /// <summary>
        /// Widths of the second and third panes; set only when ilePol is 2 or 3 respectively.
        /// </summary>
        double szerPola2;
        double szerPola3;

        /// <summary>
        /// Bar counts of the middle pane and of each side pane, used only when there are three
        /// panes.
        /// </summary>
        int ilePretowSrodek;
        int ilePretowPolaBoczne;
        /// <summary>
        /// One-based index of the bar that becomes the divider post in a two-pane gate.
        /// </summary>
        int ktoryPretSrodkowy;
        /// <summary>
        /// +1 for opening direction P, -1 otherwise; multiplies X offsets and profile widths so the
        /// whole drawing mirrors.
        /// </summary>
        int wspKier = 1;

        public BramaPrzesuwna(object xml)
        {
            DekodujParametryXML(xml);
            // Order matters: PoliczPrety needs So and rozstaw from LiczParametry, and
            // PoliczSzerokoscPol needs ilPret, o1bis and ilePol.
            LiczParametry();
            PoliczPrety();
            PoliczIloscPol();
            PoliczSzerokoscPol();
        }

        private void LiczParametry()
        {
            typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpieniowe;

            szerProfilWyp = 60;
            ProfilWypelnienia = "60x80x1.5";
            DRamy = 60;
            ProfilPoprzeczki = "60x60x2.0";
            PrzekrojKonstrukcji = "60x60x2.0";
            rozstaw = 120;

            H1 = H;

            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();

            Lc = DRamy;

            // Lc must be set before this call, and Lprzeciwwaga and the start point below depend
            // on So.
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());

            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor, true);

            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);

            Hn = 80;
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej(true);
            Ld = Ln - DRamy;
            Hd = 100;
            // Hc is the height above the carrier beam (Hn); Hko additionally drops Hd, giving the
            // post height above the whole beam.
            Hc = H1 - Hn; 
            Hko = H1 - Hn - Hd; 
            Lz = 200;
            wysPG = 150; //przeniesienie profilu podłużnego
            wysPD = 100 + DRamy; //przeniesienie profilu dolnego
            wysPG2 = WariantAgat == WariantWypelnieniaAgat.v15_15 ? 235 : 250; //przeniesienie profilu podłużnego

            // Lock height is 1030 from a 1380 reference and drops by the shortfall for lower
            // gates, e.g. H = 1200 gives Hk = 1030 - 180 = 850.
            if (H < 1380)
            {
                Hk = 1030d - (1380d - H1);
            }
            else
            {
                Hk = 1030;
            }

            Hp = H + 100;

            // A guide post of 100x100 is used only without a drive and for L below 4500; otherwise
            // 140x140.
            if (NapedBramy != RodzajNapeduBramy.Naped)
            {
                PrzekrojSlupaProwadzacego = "100x100";
                Lp = 100;

                if (L >= 4500)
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

            if (kierunekOtwieraniaBP == KierunekOtwieraniaBP.P)
            {
                wspKier = 1;
            }
            else
            {
                wspKier = -1;
            }

            // Slope of the tension bar: rise from the top of the beam to the top of the gate over
            // the counterweight length, e.g. H = 1500 gives a rise of 1320.
            double bokTrojkataPrzeciwwaga = H - Hd - Hn;
            KatNaciagRadiany = Math.Atan(bokTrojkataPrzeciwwaga / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);
        }

        public void PoliczPrety()
        {
            // Bars fit one per spacing, minus one, plus one more if the leftover is at least a
            // frame width. So = 3070 gives 25 - 1 = 24, leftover 70 ≥ 60, so 25 bars.
            ilPret = (int)(So / rozstaw) - 1;

            if ((So % rozstaw) >= DRamy)
                ilPret++;

            // Centres the bar group in So: for So = 3070 and 25 bars, o1bis = (3070 - 24*120)/2 =
            // 95, the offset of the first bar from the inner frame edge.
            o1bis = (So - ((ilPret - 1) * rozstaw)) / 2;
        }

        public void PoliczIloscPol()
        {
            // Below 4500 one pane, 4500 to 4999 two panes, 5000 and above three.
            ilePol = 1;

            if (L >= 4500 && L < 5000)
            {
                ilePol = 2;
            }
            else if (L >= 5000)
            {
                ilePol = 3;
            }
        }

        public void PoliczSzerokoscPol()
        {
            if (ilePol == 1)
            {
                szerPola = (int)So;
            }
            else if (ilePol == 2)
            {
                //ustaw który pret ma puste pole z prawej w stosunku do pretu
                if (ilPret % 2 != 0)
                    ktoryPretSrodkowy = (ilPret + 1) / 2;
                else
                    ktoryPretSrodkowy = (ilPret / 2) + 1;

                // Left pane runs to the centre of the divider minus half its width; with o1bis =
                // 120 and 24 bars this is 120 + 12*120 - 30 = 1530, leaving 3000 - 1530 - 60 =
                // 1410 for the second pane.
                szerPola = o1bis + (ktoryPretSrodkowy - 1) * rozstaw - DRamy / 2;
                szerPola2 = So - szerPola - DRamy;
            }
            else if (ilePol == 3)
            {
                // Two bars become dividers and the rest are split into three groups: any single
                // extra bar goes to the middle, and two extras go one to each side. 36 bars give
                // sides 11 and middle 12; 37 give sides 12 and middle 11.
                int reszta = (ilPret - 2) % 3;
                if (reszta == 0)
                {
                    ilePretowSrodek = (ilPret - 2) / 3;
                    ilePretowPolaBoczne = ilePretowSrodek;
                }
                else if (reszta == 1)
                {
                    ilePretowSrodek = (ilPret - 2) / 3 + 1;
                    ilePretowPolaBoczne = (ilPret - 2 - ilePretowSrodek) / 2;
                }
                else if (reszta == 2)
                {
                    ilePretowSrodek = (ilPret - 2) / 3;
                    ilePretowPolaBoczne = ilePretowSrodek + 1;
                }

                szerPola = o1bis + ilePretowPolaBoczne * rozstaw - DRamy / 2;
                // Middle pane spans the gap between the two divider centres minus one divider
                // width; the third pane takes whatever of So remains.
                szerPola2 = (ilePretowSrodek + 1) * rozstaw - DRamy;
                szerPola3 = So - szerPola - szerPola2 - 2 * DRamy;
            }
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ElementKonstrukcji();

            // Records the real gate width as the infill width plus the front post width.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, So + Lc);

            // If validation fails, the element holds only the individual-design drawing and
            // nothing else is added.
            if (!SprawdzPoprawnosc(ref elemBP))
            {
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }
            // The catcher is drawn only for the front approach with a lock chosen. Its X offset
            // differs by opening direction.
            if (NajazdBP == Najazd.OdCzola && zamek != 0)
            {
                // Placed at lock height Hk measured down from the top of the gate.
                ChwytakBramyPS chw = new ChwytakBramyPS
                {
                    pktWstawienia = new Point(kierunekOtwieraniaBP == KierunekOtwieraniaBP.P ? PktStartBrama.X - 20 : PktStartBrama.X - 5, PktStartBrama.Y + H - Hk),
                    SzerChwytak = 25,
                    WysChwytak = 185
                };

                elemBP.AddToList(chw);
            }

            List<Poprzeczka> groty = new List<Poprzeczka>();
            // Carrier beam of height Hn + Hd along the whole length Ln; with wspKier = -1 the
            // negative length extends it leftwards.
            ProfilRamy podw = new ProfilNosny
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "180x80x.40",
                DlugoscProfil = Ln * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hn + Hd,
                YDolnejKrawedzi = PktStartBrama.Y + H
            };

            elemBP.AddToList(podw);

            double tanA = (H - Hd - Hn) / (double)Lprzeciwwaga;

            // The horizontal rail stops where it meets the tension bar: the full run Ln - DRamy
            // minus the horizontal distance the diagonal covers between its base and the rail
            // height, found by dividing that vertical gap by tanA.
            double delta = (Ln - DRamy) * wspKier - (PktStartBrama.Y + H - Hn - Hd - (PktWstaw.Y + H / 2 + 150)) * wspKier / tanA;

            ProfilRamyPoziomy profPoz = new ProfilRamyPoziomy
            {
                XWstaw = PktStartBrama.X + DRamy * wspKier,
                YDolnejKrawedzi = PktWstaw.Y + H / 2 + 150,
                PrzekrojProfil = "80x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = delta,
                SzerokoscProfil = 80,
                CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
                CieciePrawoWartosc = 80 * wspKier / tanA
            };

            elemBP.AddToList(profPoz);

            // Front post sits on top of the beam; its length Hc - Hd equals Hko.
            ProfilRamy profPionLewy = new ProfilCzolowy
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = Hc - Hd,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd
            };
            elemBP.AddToList(profPionLewy);

            ZakonczenieKsztaltownikowAluminium zakmalL = new ZakonczenieKsztaltownikowAluminium
            {
                pktWstawienia = new Point(PktStartBrama.X + wspKier * DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 4
            };
            elemBP.AddToList(zakmalL);

            // End post sits at DRamy + So from the start, with So truncated to whole units.
            ProfilRamy profPionPraw = new ProfilKoncowy
            {
                XWstaw = PktStartBrama.X + (DRamy + (int)So) * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = Hko,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd
            };

            // A closed top shortens the end post by 5 + DRamy and the end cap below is then left
            // out.
            if (CzyZakonczenieZamkniete)
            {
                profPionPraw.DlugoscProfil -= 5 + DRamy;
            }

            elemBP.AddToList(profPionPraw);

            ZakonczenieKsztaltownikowAluminium zakmalP = new ZakonczenieKsztaltownikowAluminium
            {
                pktWstawienia = new Point(PktStartBrama.X + (DRamy + (int)So) * wspKier + wspKier * DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 4
            };

            if (!CzyZakonczenieZamkniete)
            {
                elemBP.AddToList(zakmalP);
            }

            // The tension bar runs from the far end of the beam up to the top outer corner of the
            // end post at the angle from LiczParametry.
            ProfilRamy nac = new ProfilNaciag
            {
                XWstaw = PktStartBrama.X + Ln * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = 40,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd,
                Xgora = PktStartBrama.X + (2 * DRamy + (int)So) * wspKier,
                Ygora = PktStartBrama.Y,
                katNaciag = KatNaciagRadiany,
                wspK = wspKier
            };

            elemBP.AddToList(nac);

            double dlugosc = So;

            LukWzoru luk;
            // With CzyLuk the bar tops follow an arch rising 150 over the infill width; a rise of
            // 0 keeps them level.
            if (CzyLuk)
                luk = new LukWzoru(150, dlugosc, H - Hn - Hd);
            else
                luk = new LukWzoru(0, dlugosc, H - Hn - Hd);

            //rysuj pionowe pręty:
            for (int i = 0; i < ilPret; i++)
            {
                double xPret;
                double deltaWzM = 0;
                double deltaPola2 = 0;

                double o1 = (int)So / 2;
                double o2 = o1bis + i * rozstaw;

                deltaPola2 = WyznaczDeltaDlaRysowaniaPretow(o2, o1, TypElementu.BramaPrzesuwna);

                // Signed distance of this bar from the centre of the span, corrected by
                // deltaPola2, which the arch turns into the bar height xPret.
                deltaWzM = dlugosc / 2 - o1bis - i * rozstaw + deltaPola2;

                xPret = luk.LiczDlugoscProfiluWPozycji(deltaWzM);

                ZakonczeniePreta p = new ZakonczeniePreta(new Point(PktStartBrama.X + wspKier * (DRamy + (o1bis + i * rozstaw)), PktWstaw.Y + H - Hn - Hd - xPret))
                {
                    grot = Grot.AL,
                    szerokoscZaslepki = szerProfilWyp
                };

                // The chosen end variant sets how much the bar is shortened via SkrocPretODlugosc.
                p = p.WybierzZakonczeniePreta();
                KsztaltownikPionowy prp;

                // Selects divider bars: index ktoryPretSrodkowy - 1 for two panes, or indices
                // ilePretowPolaBoczne and ilePretowPolaBoczne + ilePretowSrodek + 1 for three;
                // with 36 bars these are 11 and 24, leaving 11, 12 and 11 bars in the panes.
                if (ilePol == 2 && i == ktoryPretSrodkowy - 1 || ilePol == 3 && (i == ilePretowPolaBoczne || i == ilePretowPolaBoczne + ilePretowSrodek + 1))
                {
                    // A divider is a frame-section post stopping wysPG below the gate top, topped
                    // by an infill piece reaching the bar height; with a closed top the post loses
                    // DRamy and the infill piece is not added.
                    prp = new KsztaltownikPionowy
                    {
                        DlugoscKszt = H1 - wysPG - Hn - Hd,
                        PoprzeczkiKolizyjne = groty,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = DRamy * wspKier,
                        XWstaw = PktStartBrama.X + wspKier * (DRamy + (o1bis + i * rozstaw)),
                        YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                        Przekroj = PrzekrojKonstrukcji

                    };
                    if (CzyZakonczenieZamkniete)
                    {
                        prp.DlugoscKszt -= DRamy;
                    }

                    KsztaltownikPionowy przet = new KsztaltownikPionowy
                    {
                        DlugoscKszt = xPret - (H1 - wysPG - Hn - Hd) - (p.SkrocPretODlugosc()),
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp * wspKier,
                        XWstaw = PktStartBrama.X + wspKier * (DRamy + (o1bis + i * rozstaw)),
                        YDolnejKrawedziKszt = PktWstaw.Y + H - H1 + wysPG,
                        Przekroj = ProfilWypelnienia
                    };
                    if (!CzyZakonczenieZamkniete)
                    {
                        elemBP.AddToList(przet);
                    }
                }
                else
                {
                    // An ordinary bar rises to the arch height minus its end shortening; a closed
                    // top removes a further DRamy + 5.
                    prp = new KsztaltownikPionowy
                    {
                        DlugoscKszt = xPret - p.SkrocPretODlugosc(),
                        PoprzeczkiKolizyjne = groty,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp * wspKier,
                        XWstaw = PktStartBrama.X + wspKier * (DRamy + (o1bis + i * rozstaw)),
                        YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                        Przekroj = ProfilWypelnienia
                    };
                    if (CzyZakonczenieZamkniete)
                    {
                        prp.DlugoscKszt -= DRamy + 5;
                    }
                }

                // Each bar is added before its end cap.
                elemBP.AddToList(prp);
                elemBP.AddToList(p);
            }

            if (CzyRysowacZamekKlamkaBramyPrzesuwnej())
            {
                // The lock sits just inside the front post at height Hk and is flagged as on the
                // right when the gate is mirrored.
                Zamek zamekBramy = new Zamek
                {
                    czyElektrozaczep = CzyElektrozaczep,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = !(wspKier == 1),
                    pktWstawienia = new Point(PktStartBrama.X + wspKier * DRamy, PktWstaw.Y + H - Hk),
                    ZamekBramyPrzesuwnej = true
                };

                elemBP.AddToList(zamekBramy);
            }

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                // By default the mailbox sits wysPG + DRamy below the top; with a closed top,
                // heights from 1500 to 1600 and above 1800 place it 1450 above the bottom, 1600 to
                // 1800 below the second rail, and 1500 or less keep the default.
                double wysokoscS = PktWstaw.Y + wysPG + DRamy;
                double xSkrzynki = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier * DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.pionowy);
                if (CzyZakonczenieZamkniete)
                {
                    if (H > 1500 && H <= 1600)
                        wysokoscS = PktWstaw.Y + H - 1450;
                    else if (H > 1600 && H <= 1800)
                        wysokoscS = PktWstaw.Y + DRamy + wysPG2 + 5;
                    else if (H > 1800)
                        wysokoscS = PktWstaw.Y + H - 1450;
                }

                skrzynka.pktWstawienia = new Point(xSkrzynki, wysokoscS);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBP.AddToList(skrzynka);
            }

            return elemBP;
        }
    }
}
