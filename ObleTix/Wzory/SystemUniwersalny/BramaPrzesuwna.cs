/*
 * Builds the drawing of a sliding gate from parameters decoded from an XML object. The constructor
 * decodes the parameters, then LiczParametry derives the frame sizes, the guide post and the angle
 * of the slanted member, and then PoliczPrety sets the bar count. GetElementKonstrukcji later
 * turns this state into frame profiles, crossbars, bars, lock, grip and mailbox. All sizes live in
 * fields shared with the base class, so PoliczPrety must run after LiczParametry because it reads
 * So and rozstaw. The sign in wspKier flips every horizontal offset and length, so one set of
 * formulas serves both opening directions.
 */
using System;
using System.Collections.Generic;
using ObleTix.Konstrukcje;
using System.Windows;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Pozostale;
using System.Xml.Linq;
using System.Runtime.ConstrainedExecution;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Poprzeczki;

namespace ObleTix.Wzory.SystemUniwersalny
{
    class BramaPrzesuwna : SystemUniwersalnyMain
    {
        /// <summary>
        /// Replaced with a new element on every GetElementKonstrukcji call, so repeated calls do
        /// not add parts to an earlier result.
        /// </summary>
        private ElementKonstrukcji elemBP;
        /// <summary>
        /// Direction sign: 1 for opening direction P and -1 otherwise; every x offset, length and
        /// width along the gate is multiplied by it, so the drawing grows leftward when it is -1.
        /// </summary>
        private int wspKier = 1;
        public BramaPrzesuwna(Object xml)
        {
            DekodujParametryXML(xml);

            LiczParametry();
            PoliczPrety();
        }

        private void LiczParametry()
        {
            UstawProfilWypelnienia();

            odsunYGora = 5;
            rozstaw = 100;
            // The space between the bars is the full width L; PoliczPrety and the mailbox
            // placement both use So.
            So = L;

            // With an arch, the straight part H1 is shorter than H by the arch height, and the end
            // plug and top crossbar are placed lower by the same amount.
            if (CzyLuk)
                H1 = H - wysLuku;
            else
                H1 = H;

            WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Pionowe();

            Hn = 80;
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej(false, "SystemUniwersalny");
            Ld = Ln - DRamy;
            Hd = DRamy;
            Hc = H1 - Hn;
            // Height of the end post, which stands on the lower profile; e.g. H1 = 1500 and DRamy
            // = Hd = 40 give 1500 - 80 - 40 - 40 - 5 = 1335.
            Hko = H1 - Hn - Hd - DRamy - odsunYGora;
            Lz = 240;
            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor, false, "");
            wysPG = odsunYGora;
            wysPD = 200 + DRamy;

            Hk = 1020;
            Hp = H + 100;

            // The guide post section follows the drive type, and Lp is set to the side length of
            // that section.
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
                wspKier = 1;
            else
                wspKier = -1;

            // Must come after Ln and Lprzeciwwaga are set, because for direction other than P the
            // start point is derived from both.
            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(DRamy, DRamy);
            // Vertical rise of the slanted member, from below the top crossbar down to the top of
            // the lower profiles; the angle is the arctangent of rise over counterweight length,
            // e.g. rise 1335 over a length of 1335 gives 45 degrees.
            double bokH = H1 - wysPG - 2 * DRamy - Hn;
            KatNaciagRadiany = Math.Atan(bokH / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);
            
            zamek = RodzajZamka.GNS;
            klamka = RodzajKlamki.brak;
        }

        /// <summary>
        /// For direction P the start sits one leading-profile width left of the insertion point;
        /// otherwise it sits at the far end, Ln - Lprzeciwwaga further right, so the frame drawn
        /// leftward with wspKier = -1 lands in place. Entry from the front replaces both results
        /// with fixed offsets from the insertion point.
        /// </summary>
        private Point WyznaczPunktStartowyBramaPrzesuwna(int szerokoscKsztaltownikaCzolowego, int szerokoscKsztaltownikaKoncowego)
        {
            if (kierunekOtwieraniaBP == KierunekOtwieraniaBP.P)
            {
                Point pkt = new Point(PktWstaw.X - szerokoscKsztaltownikaCzolowego, PktWstaw.Y);

                if (NajazdBP == Najazd.OdCzola)
                    pkt = new Point((PktWstaw.X + 20) + 30, PktWstaw.Y);

                return pkt;
            }
            else
            {
                int kszt = szerokoscKsztaltownikaCzolowego;
                // When the trailing profile is wider, only the width difference is subtracted;
                // with both widths equal to DRamy, as in LiczParametry, kszt stays DRamy.
                if (szerokoscKsztaltownikaKoncowego > szerokoscKsztaltownikaCzolowego)
                    kszt = szerokoscKsztaltownikaKoncowego - szerokoscKsztaltownikaCzolowego;

                Point pkt = new Point(PktWstaw.X + (Ln - Lprzeciwwaga) - kszt, PktWstaw.Y);

                if (NajazdBP == Najazd.OdCzola)
                    pkt = new Point((PktWstaw.X + L - 20) + 60, PktWstaw.Y);

                return pkt;
            }
        }

        public void PoliczPrety()
        {
            o1 = 100;
            o1bis = 100;

            // Integer truncation then minus one: So = 1000 and rozstaw = 100 give 9 bars, placed
            // 100 to 900 from the leading post.
            ilPret = (int)(So / rozstaw) - 1;
        }

        #region GetElementKonstrukcji

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ElementKonstrukcji()
            {
                IloscPretow = ilPret
            };

            // If the check fails, the element holds only the primitives from
            // RysujDoIndywidualnegoOpracowania and no gate parts.
            if (!SprawdzPoprawnosc(ref elemBP))
            {
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }

            List<Poprzeczka> poprzeczkiColAlg = new List<Poprzeczka>();

            //ramy
            ProfilRamy profG = new ProfilNosny
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "80x80x.40",
                DlugoscProfil = Ln * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hn,
                YDolnejKrawedzi = PktStartBrama.Y + H,
            };
            // Lowest member: full length Ln, height Hn, bottom edge at the gate bottom.
            elemBP.AddToList(profG);

            // Sits directly on the profile below it and starts one frame width past the start, so
            // it is DRamy shorter.
            ProfilRamy profD = new ProfilDolny
            {
                XWstaw = PktStartBrama.X + (DRamy * wspKier),
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = (Ln - DRamy) * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hd,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
            };
            elemBP.AddToList(profD);

            // Width is signed by wspKier so the leading post always extends into the gate.
            ProfilRamy profP = new ProfilCzolowy
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = Hc,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
            };
            elemBP.AddToList(profP);

            //zaslepka na brame przesuwna
            ZaslepkaUniwersalny zaslepkaJednaCzwarta = new ZaslepkaUniwersalny
            {
                pktWstawienia = new Point(PktStartBrama.X + ((DRamy * wspKier) / 2), PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 5
            };
            elemBP.AddToList(zaslepkaJednaCzwarta);

            // Placed DRamy + L from the start, closing the opening of width L; it stands on the
            // lower profile, hence the height Hko.
            ProfilRamy profK = new ProfilKoncowy
            {
                XWstaw = PktStartBrama.X + ((DRamy + L) * wspKier),
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = Hko,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd,
            };
            elemBP.AddToList(profK);

            // Starts at the end of the full length Ln and rises to the top point just past the end
            // post, at the angle from LiczParametry.
            ProfilRamy profN = new ProfilNaciag
            {
                XWstaw = PktStartBrama.X + (Ln * wspKier),
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = 40,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd,

                Xgora = PktStartBrama.X + ((2 * DRamy + L) * wspKier),
                Ygora = PktStartBrama.Y + H - H1 + wysPG + DRamy,
                katNaciag = KatNaciagRadiany,
                wspK = wspKier,
            };
            elemBP.AddToList(profN);

            // Spans the opening plus Lz and is lowered by the arch height when an arch is drawn.
            Poprzeczka p1 = new PoprzeczkaGorna
            {
                X = PktStartBrama.X + (DRamy * wspKier),
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                Gp = DRamy,
                Dp = (L + Lz) * wspKier,
                wysokoscMontazu = CzyLuk ? PktStartBrama.Y + wysLuku + wysPG : PktStartBrama.Y + wysPG,
            };
            elemBP.AddToList(p1);

            // Offsets where the cut crossbar, set wysPD above the lower profiles, meets the
            // slanted member; D shortens the counterweight span by both, so the crossbar ends on
            // the slant.
            double XBottomP = Math.Abs((wysPD - DRamy) / Math.Tan(KatNaciagRadiany));
            double XTopP = Math.Abs(DRamy / Math.Sin(KatNaciagRadiany));
            double YSideP = Math.Abs(DRamy / Math.Tan(KatNaciagRadiany));
            double D = (Lprzeciwwaga + DRamy) - XBottomP - XTopP;

            Poprzeczka p2 = new PoprzeczkaScieta
            {
                X = PktStartBrama.X + (DRamy * wspKier),
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                Gp = DRamy,
                Dp = (L + D) * wspKier,
                wysokoscMontazu = PktStartBrama.Y + H - Hn - Hd - wysPD,
                SciecieGoraKoniec = -YSideP * wspKier
            };
            elemBP.AddToList(p2);
            // Only this crossbar is given to the bars as a collision member.
            poprzeczkiColAlg.Add(p2);


            //Konstrukcja
            for (int i = 0; i < ilPret; i++)
            {
                double deltaX = 0;
                double srodekWypelnienia = L / 2;
                double odnK = (o1bis + i * rozstaw);
                deltaX = WyznaczDeltaDlaRysowaniaPretow(odnK, srodekWypelnienia, TypElementu.BramaPrzesuwna);

                // Bar height runs from the top of the lower profiles up to odsunYGora below the
                // top, leaving room for Hd at the top as well.
                double wysK = H - Hn - 2 * Hd - odsunYGora;

                // Bars start DRamy + o1bis from the start point and repeat every rozstaw in the
                // direction of wspKier.
                KsztaltownikPionowy ksz = new KsztaltownikPionowy
                {
                    DlugoscKszt = wysK,
                    PoprzeczkiKolizyjne = poprzeczkiColAlg,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp * wspKier,
                    XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + i * rozstaw),
                    YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                    Przekroj = ProfilWypelnienia
                };
                elemBP.AddToList(ksz);
            }

            if (CzyRysowacZamekKlamkaBramyPrzesuwnej())
            {
                // The lock is put on the right side only when wspKier is -1, and sits 21.48 back
                // inside the leading post, Hk above the bottom.
                Zamek zam = new Zamek
                {
                    czyElektrozaczep = CzyElektrozaczep,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = !(wspKier == 1),
                    pktWstawienia = new Point(PktStartBrama.X + wspKier * (DRamy - 21.48), PktWstaw.Y + H - Hk),
                    ZamekBramyPrzesuwnej = false
                };
                elemBP.AddToList(zam);
            }

            // The grip is added only for entry from the front, 50 outside the start point on the
            // side set by the opening direction.
            if (NajazdBP == Najazd.OdCzola)
            {
                PochwytBramyPS chw1 = new PochwytBramyPS
                {
                    czyElektrozaczep = CzyElektrozaczep,
                    rodzajZamka = zamek,
                    zamekPoPrawej = kierunekOtwieraniaBP == KierunekOtwieraniaBP.P,
                    pktWstawienia = new Point(kierunekOtwieraniaBP == KierunekOtwieraniaBP.P ? PktStartBrama.X - 50 : PktStartBrama.X + 50, PktStartBrama.Y + H - 850)
                };
                elemBP.AddToList(chw1);
            }

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrz = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                // The mailbox top is kept below the top crossbar, also lowered by the arch height
                // when present.
                double minY = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy : PktWstaw.Y + wysPG + DRamy;
                double dpX = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + (wspKier * DRamy), skrz.GetSzerokoscSkrzynki, So, RodzajWzoru.pionowy, 0);
                skrz.pktWstawienia = new Point(dpX, minY);
                skrz.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBP.AddToList(skrz);
            }

            return elemBP;
        }

        #endregion
    }
}
