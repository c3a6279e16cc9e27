/*
 * Builds the drawing of a sliding gate whose infill is horizontal slats held between vertical
 * channels. The constructor decodes the XML parameters, derives every dimension in LiczParametry
 * and then counts the slats, so these steps must run in that order. GetElementKonstrukcji reads
 * only that stored state and emits the primitives: carrier rail, front profile, bottom rail, end
 * post, top rail, diagonal brace, channels, slats, stiffeners, an optional lock and an optional
 * mailbox. Every horizontal offset and length is multiplied by wspKier, which mirrors the whole
 * gate around PktStartBrama.X for the other opening direction.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Windows;
using System.Windows.Media;

namespace ObleTix.Wzory.MalachitAL100
{
    public class BramaPrzesuwna : MalachitAL100Main
    {
        /// <summary>
        /// Recreated on every GetElementKonstrukcji call, so a new call does not add to primitives
        /// from an earlier one.
        /// </summary>
        ElementKonstrukcji elemBP = null;

        /// <summary>
        /// Length of the top rail: the drawing width So plus one frame depth plus the 200 overhang
        /// Lz.
        /// </summary>
        int LGornyProfilRamy;
        int DRamyGornyProfil;

        /// <summary>
        /// Number of sub-fields the width is split into by dashed stiffeners: 4 when L is above
        /// 4990, otherwise 3.
        /// </summary>
        int ilPolMalych;

        /// <summary>
        /// Half the drawing width minus half the 60 centre-profile width, e.g. So 4000 gives 2000 -
        /// 30 = 1970.
        /// </summary>
        double XprofilPionowyPosrodku;

        double szerPolaMalego;

        int dProfilSrodkowy;

        /// <summary>
        /// +1 when the gate opens to the right (KierunekOtwieraniaBP.P), -1 otherwise; multiplies
        /// all horizontal positions and lengths.
        /// </summary>
        int wspKier = 1;

        bool BramaZKlamka;

        readonly bool profilPoziomyWypelnieniaRomb = true;
        readonly double profilRombDlugoscSciecia = 20;

        /// <summary>
        /// LiczParametry must run before the slat count because it sets Hko, rozstaw, szerProfilWyp
        /// and the cut height that the count divides by.
        /// </summary>
        public BramaPrzesuwna(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            // The count method also changes ilPret internally, but its return value replaces that
            // here, so ilPret ends up as the whole number of slats that fit into Hko.
            ilPret = PoliczProfileWypelnienia();
        }
        private void LiczParametry()
        {
            // Fixed profile sizes: channel width 40, slat height 100, slat gap 20, gap 20 between
            // the first and second slat, and a 20 high cut part on each slat.
            szerokoscProfilu = 40;
            szerProfilWyp = 100;
            rozstaw = 20;
            odstepMiedzyProfilemPierwszymDrugim = 20;
            wysokoscScietejCzesciProfila = 20;
            dProfilSrodkowy = 60;

            DRamyGornyProfil = 80;

            // Decided before the handle height so that it reflects the decoded lock and handle
            // settings.
            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();
            // Cleared here, so Hko and the slat layout below use the plain bottom rail of height
            // Hd.
            CzyFalbana = false;

            // Handle height Hk is set only when a lock is chosen, in three height bands.
            if (this.zamek != RodzajZamka.brak)
            {
                if (this.H <= 1210)
                {
                    // Below 1210 the handle drops with the gate, e.g. H 1100 gives 940 - 110 =
                    // 830.
                    this.Hk = 940 - (1210 - this.H);
                }
                else if (this.H > 1210 && this.H < 1690)
                {
                    this.Hk = 1020;
                }
                else
                {
                    this.Hk = 1110;
                }
            }

            WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Poziome();

            // Drawing width of the gate leaf; every later horizontal quantity derives from it.
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, this.NajazdBP.ToString());

            XprofilPionowyPosrodku = So / 2 - (double)dProfilSrodkowy / 2;

            // Counterweight length depends on the truncated width and is the horizontal leg of the
            // brace angle below.
            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor, true);
            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);
            Hn = 80;
            // Ln is the total carrier length; Hn 80 is the carrier height and Hd 100 the bottom
            // rail height.
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej(true, "");
            Ld = Ln - DRamy;
            Hd = 100;
            Hc = H - Hn;
            // Infill height between carrier plus bottom rail and the top, e.g. H 1180 gives 1180 -
            // 80 - 100 = 1000.
            Hko = H - Hn - Hd;

            if (CzyFalbana)
            {
                Hfalbana = 100;
                HDolZFalbana = Hfalbana + 2 * DRamy;

                Hko = H - Hn - HDolZFalbana - DRamy;
            }

            Lz = 200;
            // Top rail runs past the end post by DRamy plus Lz, e.g. So 4000 with DRamy 60 gives
            // 4260.
            LGornyProfilRamy = (int)So + DRamy + Lz;
            Hp = H + 100;

            // A drive needs the 140x140 guide post; without one 80x80 is used, and Lp matches the
            // section.
            if (this.NapedBramy != RodzajNapeduBramy.Naped)
            {
                this.PrzekrojSlupaProwadzacego = "80x80";
                this.Lp = 80;
            }
            else
            {
                this.PrzekrojSlupaProwadzacego = "140x140";
                this.Lp = 140;
            }


            if (this.kierunekOtwieraniaBP == KierunekOtwieraniaBP.P)
            {
                this.wspKier = 1;
            }
            else
            {
                this.wspKier = -1;
            }

            double H1 = this.H - DRamy;

            // Brace angle from the frame height and the counterweight length, e.g. a height of
            // 1200 over a counterweight of 1200 gives 45 degrees.
            KatNaciagRadiany = Math.Atan(H1 / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);

            // The leaf is one field as wide as So; the small fields only place stiffeners inside
            // it.
            this.ilePol = 1;
            this.szerPola = (int)this.So;

            // Remaining width after one frame depth is shared equally, e.g. szerPola 4000, DRamy
            // 60 and 3 fields give about 1313 each.
            if (this.L > 4990)
            {
                this.ilPolMalych = 4;
                this.szerPolaMalego = (this.szerPola - DRamy) / 4;
            }
            else
            {
                this.ilPolMalych = 3;
                this.szerPolaMalego = (this.szerPola - DRamy) / 3;

            }
        }

        /// <summary>
        /// Sets the edge offset o1 and the gap, then hands the slat count to the shared
        /// PoliczMalachit_100AL routine for this element type.
        /// </summary>
        private (int ilscia, int ilniest) PoliczProfileWypelnienia2()
        {
            if (CzyFalbana)
                this.o1 = 15;
            else
                this.o1 = 25;

            this.rozstaw = 20;

            return PoliczMalachit_100AL(this.o1, this.rozstaw, this.wysokoscScietejCzesciProfila, TypElementu.BramaPrzesuwna);
        }

        /// <summary>
        /// Counts the slats and sorts the result into standard or non-standard by the leftover
        /// height.
        /// </summary>
        private int PoliczProfileWypelnienia()
        {
            Hprofile = Hko;

            if (CzyFalbana)
                this.o1 = 15;
            else
                this.o1 = 25;

            // With the values from LiczParametry the divisor is 100 - (20 - 20) = 100, so Hko 1000
            // yields 10 slats.
            double ilosc = Hprofile / (szerProfilWyp - (wysokoscScietejCzesciProfila - rozstaw));
            // Leftover of the height without both edge offsets over one slat pitch of 120; exactly
            // 100 counts as standard and clears the non-standard count.
            if ((Hprofile - 2 * o1) % (rozstaw + szerProfilWyp) == 100)
            {
                ilPret += 1;
                ilPretNiestandardowych = 0;
            }
            else
            {
                // Any other leftover marks the set as non-standard, one more when the leftover
                // exceeds 100, e.g. (1000 - 50) % 120 = 110 adds the extra one.
                ilPretNiestandardowych = ilPret + 1;
                if ((Hprofile - 2 * o1) % (rozstaw + szerProfilWyp) > 100)
                {
                    ilPretNiestandardowych += 1;
                }
                ilPret = 0;
            }
            return (int)ilosc;
        }

        /// <summary>
        /// Emits all primitives of the gate from the state prepared in the constructor; Y grows
        /// downward, so a larger YDolnejKrawedzi sits lower.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ElementKonstrukcji();

            // The non-standard count is reported only when the standard count is zero and a
            // non-standard count exists.
            if (ilPret == 0 && ilPretNiestandardowych != 0)
                DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.IlePretow, ilPretNiestandardowych);
            else
                DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.IlePretow, ilPret);
            // Real gate width reported to the element is the leaf plus the front profile.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, (So + Lc));

            // On a failed check only the individual-design drawing is added, and no profile is
            // drawn.
            if (!SprawdzPoprawnosc(ref elemBP))
            {
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }
            // Carrier rail along the whole length Ln, with its bottom edge at the gate bottom Y +
            // H.
            ProfilNosny prR = new ProfilNosny
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "80x80",
                DlugoscProfil = Ln * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hn,
                YDolnejKrawedzi = PktStartBrama.Y + H,
            };

            elemBP.AddToList(prR);

            // Front profile Lc wide standing on the carrier; the end cap below is centred on it at
            // the insertion line.
            ProfilCzolowy prC = new ProfilCzolowy
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "60x40x3.0",
                DlugoscProfil = Hc,
                RysowacWypelnienie = true,
                SzerokoscProfil = Lc * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn
            };
            ZakonczeniePreta zCP = new ZakonczeniePreta(new Point(PktStartBrama.X + Lc * wspKier / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = Lc,
                wysokoscParametryczna = wysZaslepProfilWypel
            };
            zCP = zCP.WybierzZakonczeniePreta();
            elemBP.AddToList(prC);
            elemBP.AddToList(zCP);

            if (CzyFalbana)
            {
                ProfilDolny pdF1 = new ProfilDolny
                {
                    XWstaw = PktStartBrama.X + Lc * wspKier,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
                    CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
                    CieciePrawoWartosc = wspKier * DRamy
                };
                elemBP.AddToList(pdF1);

                ProfilDolny pdF2 = new ProfilDolny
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
                elemBP.AddToList(pdF2);

                ProfilRamyPionowy prpf = new ProfilRamyPionowy
                {
                    XWstaw = wspKier == 1 ? PktStartBrama.X + Ln - Lc : PktStartBrama.X - Ln,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = 220,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
                    CiecieGora = (SposobCiecieProfiliPionowych)(wspKier == 1 ? 0 : 1),
                    CiecieGoraWartosc = wspKier == 1 ? DRamy : -DRamy,
                    CiecieDol = (SposobCiecieProfiliPionowych)(wspKier == 1 ? 0 : 1),
                    CiecieDolWartosc = DRamy
                };
                elemBP.AddToList(prpf);
            }
            else
            {
                // Bottom rail from the front profile to the end of the carrier, sitting directly
                // on the carrier.
                ProfilDolny pd = new ProfilDolny
                {
                    XWstaw = PktStartBrama.X + Lc * wspKier,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = Hd,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn
                };
                elemBP.AddToList(pd);
            }

            // End post at the far edge of the leaf, from the top of the bottom rail up to the
            // underside of the top rail.
            ProfilKoncowy pkO = new ProfilKoncowy
            {
                XWstaw = PktStartBrama.X + (Lc + (int)So) * wspKier,
                PrzekrojProfil = "60x80x4.0",
                DlugoscProfil = Hko - DRamyGornyProfil,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana
            };
            elemBP.AddToList(pkO);

            ProfilRamy ppS = new ProfilRamy
            {
                XWstaw = PktStartBrama.X - XprofilPionowyPosrodku,
                PrzekrojProfil = "60x40x2",
                DlugoscProfil = Hko - DRamyGornyProfil,
                RysowacWypelnienie = true,
                SzerokoscProfil = (DRamy) * wspKier,
                YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana
            };
            ProfilRamyPionowyWzmacniajacy ppW = new ProfilRamyPionowyWzmacniajacy
            {
                XWstaw = PktStartBrama.X - XprofilPionowyPosrodku,
                PrzekrojProfil = "60x40x2",
                DlugoscProfil = Hko - DRamyGornyProfil,
                RysowacWypelnienie = true,
                SzerokoscProfil = (DRamy) * wspKier,
                YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana
            };

            // Top rail starts at the front profile; its bottom edge lies DRamyGornyProfil below
            // the start point, so it is drawn at the very top.
            ProfilGorny pG = new ProfilGorny
            {
                XWstaw = PktStartBrama.X + Lc * wspKier,
                PrzekrojProfil = "80x40x3.0",
                DlugoscProfil = LGornyProfilRamy * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyGornyProfil,
                YDolnejKrawedzi = (PktStartBrama.Y + DRamyGornyProfil)
            };

            elemBP.AddToList(pG);

            // Diagonal brace from the carrier end at the height of the bottom rail top up to the
            // top corner just beyond the end post, using the angle from LiczParametry.
            ProfilNaciag pN = new ProfilNaciag
            {
                XWstaw = PktStartBrama.X + Ln * wspKier,
                PrzekrojProfil = "80x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyGornyProfil,
                YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - 2 * DRamy - Hfalbana,
                Xgora = PktStartBrama.X + (Lc + DRamy + (int)So) * wspKier,
                Ygora = PktStartBrama.Y + DRamyGornyProfil,
                katNaciag = KatNaciagRadiany,
                wspK = wspKier
            };
            elemBP.AddToList(pN);

            // Channel widths are drawn as positive szerokoscProfilu, so for the left direction the
            // start is moved by one channel width to keep the channel beside the front profile.
            double xPolozWyp = wspKier == 1 ? PktStartBrama.X + wspKier * Lc : PktStartBrama.X + wspKier * (Lc + szerokoscProfilu);

            // Visible slat height is the 100 profile minus its 20 cut part, i.e. 80.
            double wysWyp = szerProfilWyp - wysokoscScietejCzesciProfila;
            CeownikWypelnieniaPionowy cwp = new CeownikWypelnieniaPionowy
            {
                XWstaw = xPolozWyp,
                YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerokoscProfilu,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true
            };
            ZakonczeniePreta
            zCPSP = new ZakonczeniePreta(new Point(xPolozWyp + szerokoscProfilu / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = szerokoscProfilu,
                wysokoscParametryczna = wysZaslepProfilWypel
            };
            zCPSP = zCPSP.WybierzZakonczeniePreta();
            elemBP.AddToList(cwp);
            elemBP.AddToList(zCPSP);

            // Second channel closes the field at the far side, szerPola - szerokoscProfilu from
            // the first, e.g. 4000 - 40 = 3960.
            CeownikWypelnieniaPionowy cwSRP = new CeownikWypelnieniaPionowy
            {
                XWstaw = xPolozWyp + wspKier * (szerPola - szerokoscProfilu),
                YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerokoscProfilu,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true
            };

            ZakonczeniePreta zCPSP2 = new ZakonczeniePreta(new Point(xPolozWyp + wspKier * (szerPola - szerokoscProfilu) + szerokoscProfilu / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = szerokoscProfilu,
                wysokoscParametryczna = wysZaslepProfilWypel
            };
            zCPSP2 = zCPSP2.WybierzZakonczeniePreta();
            elemBP.AddToList(cwSRP);
            elemBP.AddToList(zCPSP2);

            double wys = 0;
            double xWypPoziomy = 0;
            double szerWypel = 0;
            double szerWypelMax = 0;

            // Slats are stacked upward from the bottom rail: the first sits 20 above it, the
            // second 20 + 80 higher, the rest 20 + 80 each, e.g. bottom rail top at 1000 gives
            // 980, 880, 780.
            for (int ci = 0; ci < ilPret; ci++)
            {
                if (ci == 0)
                {
                    wys = PktStartBrama.Y + H - Hn - Hd - wysokoscScietejCzesciProfila;
                }
                else if (ci == 1)
                {
                    wys -= odstepMiedzyProfilemPierwszymDrugim + wysWyp;
                }
                else
                {
                    wys -= rozstaw + wysWyp;
                }
                // The drawn length lies between the two channels; the real length adds the
                // insertion into each channel on both ends.
                szerWypel = szerPola - 2 * szerokoscProfilu;
                szerWypelMax = szerWypel + 2 * wsuniecieProfliWyp;

                // For the right direction the slat starts after the first channel; for the left
                // one the shifted channel start already is its outer edge.
                xWypPoziomy = wspKier == 1 ? xPolozWyp + szerokoscProfilu : xPolozWyp;

                KsztaltownikPoziomy ksztaltownikWypelnienia = new KsztaltownikPoziomy();
                // When channels have their own colour differing from the product and their count
                // equals the slat count, every slat is shaded dark gray.
                if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret == IloscCeownikow)
                {

                    ksztaltownikWypelnienia = new KsztaltownikPoziomy
                    {
                        XWstaw = (xWypPoziomy),
                        YDolnejKrawedzi = wys,
                        DlugoscKszt = wspKier * szerWypel,
                        DlugoscRzeczywista = szerWypelMax,
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = wysWyp,
                        Kolor = Brushes.DarkGray,
                        czyRomb = profilPoziomyWypelnieniaRomb,
                        dlugoscScieciaDol = profilRombDlugoscSciecia,
                        KolorSciecia = cieniowanieProfilaPoziomego,
                    };
                }
                else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ci > ilPret - 2 - IloscCeownikow && ci < ilPret - 1)
                {
                    ksztaltownikWypelnienia = new KsztaltownikPoziomy
                    {
                        XWstaw = (xWypPoziomy),
                        YDolnejKrawedzi = wys,
                        DlugoscKszt = wspKier * szerWypel,
                        DlugoscRzeczywista = szerWypelMax,
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = wysWyp,
                        Kolor = Brushes.DarkGray,
                        czyRomb = profilPoziomyWypelnieniaRomb,
                        dlugoscScieciaDol = profilRombDlugoscSciecia,
                        KolorSciecia = cieniowanieProfilaPoziomego,
                    };
                }
                else
                {
                    ksztaltownikWypelnienia = new KsztaltownikPoziomy
                    {
                        XWstaw = (xWypPoziomy),
                        YDolnejKrawedzi = wys,
                        DlugoscKszt = wspKier * szerWypel,
                        DlugoscRzeczywista = szerWypelMax,
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = wysWyp,
                        czyRomb = profilPoziomyWypelnieniaRomb,
                        dlugoscScieciaDol = profilRombDlugoscSciecia,
                        KolorSciecia = cieniowanieProfilaPoziomego,
                    };
                }
                elemBP.AddToList(ksztaltownikWypelnienia);
            }

            // Stiffeners separate the small fields, so there is one fewer than the number of
            // fields, each DRamy + szerPolaMalego further on.
            double xPolozWypMale = PktStartBrama.X + wspKier * (Lc + szerPolaMalego);
            for (int ci = 1; ci < ilPolMalych; ci++)
            {
                ProfilRamyPionowy ww = new CeownikWzmacniajacyPionowy
                {
                    XWstaw = xPolozWypMale,
                    YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                    PrzekrojProfil = "60x20x3.0",
                    SzerokoscProfil = wspKier * DRamy,
                    DlugoscProfil = Hprofile - DRamyGornyProfil,
                    RysowacWypelnienie = false,
                    RysujPrzerywana = true,
                };
                elemBP.AddToList(ww);
                xPolozWypMale += wspKier * (DRamy + szerPolaMalego);

            }
            double xklamki = 0;
            double yklamki = 0;
            // The lock sits at the middle of the front profile, Hk above the gate bottom, and is
            // mirrored to the right side for the left opening direction.
            if (BramaZKlamka)
            {
                xklamki = PktStartBrama.X + wspKier * Lc / 2;
                yklamki = PktStartBrama.Y + H - Hk;

                ObleTix.Konstrukcje.PozostaleKonstrukcja.Zamek zamek = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Zamek
                {
                    czyElektrozaczep = this.CzyElektrozaczep,
                    rodzajKlamki = this.klamka,
                    rodzajZamka = this.zamek,
                    zamekPoPrawej = wspKier == 1 ? false : true,
                    pktWstawienia = new Point(xklamki, yklamki),
                    ZamekBramyPrzesuwnej = true,
                    bezKlamki = true
                };
                elemBP.AddToList(zamek);

            }

            // The mailbox is placed just under the insertion line on gates up to 1600 high; taller
            // ones place it above the bottom reference by o1, eight gaps, nine slats and its own
            // height, e.g. 25 + 160 + 900 plus the box height.
            if (this.SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(this.SkrzynkaPocztowa, this.SkrzynkaPocztowaInnaWymiary);
                double yOdniesienia = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana;
                double ySkrzynki;
                if (this.H <= 1600)
                {
                    ySkrzynki = this.PktWstaw.Y + DRamy;
                }
                else
                {
                    ySkrzynki = yOdniesienia - o1 - 8 * rozstaw - 9 * szerProfilWyp - skrzynka.GetWysokoscSkrzynki;
                }

                // X position comes from the shared helper, starting one frame depth from the start
                // point across the drawing width So.
                double xSkrzynki = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier * DRamy, skrzynka.GetSzerokoscSkrzynki,
                    So, RodzajWzoru.poziomy, 0);

                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = this.StringSkrzynkaPocztowa;
                elemBP.AddToList(skrzynka);
            }
            return elemBP;
        }
    }
}
