/*
 * Builds the drawing of a single-leaf wicket in this horizontal-profile pattern as an
 * ElementKonstrukcji. The constructor decodes the XML parameters. LiczParametry then fixes the
 * frame, hinge and lock spaces, the clear width So, the lock height and the handle type, and the
 * constructor finally counts the fill profiles. GetElementKonstrukcji reads all of these fields,
 * so it only works after construction. It records the profile count and returns an
 * individual-design drawing when validation fails. Otherwise it places the posts, rails, fill
 * channels and stacked fill profiles, the optional mounting channels, two hinges, the lock,
 * keeper, pull handle, MaskownicaZawiasow and mailbox, with the opening direction deciding the
 * hinge side.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System.Windows;

namespace ObleTix.Wzory.Malachit100
{
    /// <summary>
    /// Wicket variant of Malachit100Main; inherited members such as L, H, So, DRamy and PktWstaw
    /// carry the state from the constructor to GetElementKonstrukcji.
    /// </summary>
    public class Furtka : Malachit100Main
    {
        /// <summary>
        /// Element under construction; a new instance is made on every GetElementKonstrukcji call
        /// and passed by ref to SprawdzPoprawnosc, which may therefore replace it.
        /// </summary>
        private ElementKonstrukcji elemFurtka;
        /// <summary>
        /// Handle type chosen from H in LiczParametry; it reaches the drawing only when the handle
        /// kind is Antaba.
        /// </summary>
        private RodzajAntaba antaba;
        /// <summary>
        /// Hinge offset from the wicket edges, set in LiczParametry; it positions both hinge points
        /// and, through them, any Kotwa parts.
        /// </summary>
        private int odsuniecieZawias;

        /// <summary>
        /// The xml argument goes unchanged to DekodujParametryXML; nothing is drawn until
        /// GetElementKonstrukcji.
        /// </summary>
        public Furtka(object xml)
        {

            // Order matters: LiczParametry needs the decoded dimensions, and the fill count needs
            // So and the spacings set there.
            DekodujParametryXML(xml);
            LiczParametry();
            // PoliczProfileWypelnienia runs twice, once per tuple item; it reassigns o1 and
            // rozstaw each time to the same values.
            ilPret = PoliczProfileWypelnienia().Item1;
            ilPretNiestandardowych = PoliczProfileWypelnienia().Item2;
        }

        /// <summary>
        /// Sets the fixed profile sizes, then derives the hinge and lock spaces, So, the lock
        /// height Hk and the handle type from the decoded L and H and the mounting setting.
        /// </summary>
        private void LiczParametry()
        {
            szerCeownik = 35;
            odsunYDol = 5;
            odsunYGora = 5;
            szerProfilWyp = 100;
            rozstaw = 20;

            WyznaczRodzajZawiasowFurtkaWzoryPoziome();

            // The posts and both rails use 40; the bottom rail width is kept in its own field
            // because the channel and fill positions read DRamyDol.
            DRamy = 40;
            DRamyDol = DRamy;

            // DZawias and DZamek are the gaps left outside the frame for the hinges and the
            // keeper; both are taken off L below, and one of them shifts x_dost.
            DZawias = GetPrzestrzenNaZawias();
            DZamek = GetPrzestrzenNaZderzakFurtka();

            // Clear width between the side frame profiles. Example: L 1000, DZamek 30, DZawias 40
            // gives So = 1000 - (30 + 40 + 80) = 850.
            So = L - (DZamek + DZawias + 2 * DRamy);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                // Channel mounting strips take another 20 here; x_dost is moved by the same 20 for
                // right-hinged wickets.
                So = So - 20;
            }

            // Each fill profile's real length exceeds its drawn length by twice this value.
            wsuniecieProfliWyp = 30;
            odsuniecieZawias = 185;

            // Lock height Hk rises with H up to 1210 and is fixed above. Example: H 1100 gives 940
            // - 110 = 830; H 1500 gives 1020.
            if (H <= 1210)
            {
                Hk = 940 - (1210 - H);
            }
            else if (H > 1210 && H < 1690)
            {
                Hk = 1020;
            }
            else
            {
                // H of 1690 or more gives 1110.
                Hk = 1110;
            }
            // The third branch catches every H above 1330. The 1300 bound is never reached,
            // because H up to 1330 is taken by the branch before.
            if (H <= 1210)
            {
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

        /// <summary>
        /// Sets the first-profile offset o1 and the gap rozstaw, then has the shared Malachit 100
        /// calculation return the counts stored in ilPret and ilPretNiestandardowych for a wicket.
        /// </summary>
        private (int, int) PoliczProfileWypelnienia()
        {
            o1 = 30;
            rozstaw = 20;

            return PoliczMalachit_100(o1, rozstaw, TypElementu.Furtka);
        }

        /// <summary>
        /// Builds a fresh element from the constructor's fields. x_dost, the left edge of the
        /// frame, anchors the frame, fill, lock and mailbox positions, while the hinges and
        /// mounting channels are measured from PktWstaw.X and L.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemFurtka = new ElementKonstrukcji();

            // When the standard fill count is zero, the non-standard count, if any, is stored as
            // the profile count instead.
            if ((ilPret == 0) && (ilPretNiestandardowych != 0))
            {
                DodajWartoscDoSlownikaZmienneElementy(elemFurtka, ZmienneElementy.IlePretow, ilPretNiestandardowych);
            }
            else
            {
                DodajWartoscDoSlownikaZmienneElementy(elemFurtka, ZmienneElementy.IlePretow, ilPret);
            }

            // The profile count is recorded before validation, so it is present even on the
            // individual-design fallback.
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                // The primitives from RysujDoIndywidualnegoOpracowania are the only drawing added
                // on this path; no frame or fittings follow.
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }

            double x_dost = PktWstaw.X;

            // Hinges on the left shift the frame right by the hinge space; otherwise the shift is
            // the lock space. Other opening directions keep x_dost at PktWstaw.X.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                x_dost = PktWstaw.X + DZawias;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                x_dost = PktWstaw.X + DZamek;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    x_dost = x_dost + 20;
                }
            }

            // Y grows downward: PktWstaw.Y is the top edge and PktWstaw.Y + H the bottom, so each
            // post spans the full height with its lower edge at the bottom.
            Konstrukcje.Rama.ProfilRamy pLewyGora = new Konstrukcje.Rama.ProfilLewy
            {
                XWstaw = x_dost,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "40x40x2.0"
            };
            elemFurtka.AddToList(pLewyGora);

            // The top end piece is centred on the post, half the post width in from x_dost, at the
            // top edge.
            Konstrukcje.Pozostale.ZakonczenieKsztaltownikowNOFPoziome lewyGorny = new Konstrukcje.Pozostale.ZakonczenieKsztaltownikowNOFPoziome
            {
                pktWstawienia = new Point(x_dost + DRamy / 2, PktWstaw.Y),
                CzyPrzeslo = false
            };
            elemFurtka.AddToList(lewyGorny);

            // The right post starts after the left post and the clear width. Example for P_PO with
            // L 1000, DZawias 40, DZamek 30: x_dost 40 and So 850 give XWstaw 930, so the frame
            // ends at 970 and DZamek fills the rest up to 1000.
            Konstrukcje.Rama.ProfilRamy pPrawyGora = new Konstrukcje.Rama.ProfilPrawy
            {
                XWstaw = x_dost + DRamy + So,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "40x40x2.0"
            };
            elemFurtka.AddToList(pPrawyGora);

            Konstrukcje.Pozostale.ZakonczenieKsztaltownikowNOFPoziome prawyGorny = new Konstrukcje.Pozostale.ZakonczenieKsztaltownikowNOFPoziome
            {
                pktWstawienia = new Point(x_dost + DRamy + So + DRamy / 2, PktWstaw.Y),
                CzyPrzeslo = false
            };
            elemFurtka.AddToList(prawyGorny);

            // GÓRA
            Konstrukcje.Rama.ProfilRamy pGora = new Konstrukcje.Rama.ProfilGorny
            {
                XWstaw = x_dost + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy
            };
            // The top rail fits between the posts with length So, its lower edge odsunYGora +
            // DRamy below the top.
            elemFurtka.AddToList(pGora);

            // DÓŁ
            Konstrukcje.Rama.ProfilRamy pDol = new Konstrukcje.Rama.ProfilDolny
            {
                XWstaw = x_dost + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyDol,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
            };
            // The bottom rail's lower edge sits odsunYDol above the bottom of the posts; the
            // channels and fill profiles are measured up from its upper edge.
            elemFurtka.AddToList(pDol);

            // The fill channels sit inside the frame on top of the bottom rail; their height comes
            // from Hprofile.
            Konstrukcje.Wypelnienie.CeownikWypelnieniaPionowy lewyPion = new Konstrukcje.Wypelnienie.CeownikWypelnieniaPionowy
            {
                XWstaw = x_dost + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamyDol,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerCeownik,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true
            };
            elemFurtka.AddToList(lewyPion);

            // The right channel lies against the inner face of the right post: its left edge is
            // szerCeownik short of x_dost + DRamy + So.
            Konstrukcje.Wypelnienie.CeownikWypelnieniaPionowy prawyPion = new Konstrukcje.Wypelnienie.CeownikWypelnieniaPionowy
            {
                XWstaw = x_dost + DRamy + So - szerCeownik,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamyDol,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerCeownik,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true
            };
            elemFurtka.AddToList(prawyPion);

            // Wypełnienia
            double yWstaw = 0;

            // Profiles are stacked upward from the bottom rail: the first sits o1 above it, and
            // each next one is rozstaw + szerProfilWyp (120) higher.
            for (int licznikProfili = 0; licznikProfili < ilPret; licznikProfili++)
            {
                // Positions are lower edges, so yWstaw decreases. Example: PktWstaw.Y 0, H 1200,
                // o1 30 puts the first profile at 1200 - 5 - 40 - 30 = 1125 and the second at
                // 1005.
                if (licznikProfili == 0)
                {
                    yWstaw = (PktWstaw.Y + H) - odsunYDol - DRamyDol - o1;
                }
                else
                {
                    yWstaw = yWstaw - (rozstaw + szerProfilWyp);
                }

                // This default instance is always replaced by one of the three branches below.
                Konstrukcje.Wypelnienie.KsztaltownikPoziomy profilWypelnienia = new Konstrukcje.Wypelnienie.KsztaltownikPoziomy();

                // Contrast-coloured channels: when their count equals the profile count, every
                // profile is grey; otherwise only the indices between ilPret-2-IloscCeownikow and
                // ilPret-1, both excluded, are grey.
                if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret == IloscCeownikow)
                {
                    // Fill profiles span between the channels. Example: So 850 gives a drawn
                    // length of 850 - 70 = 780 and a real length of 780 + 60 = 840.
                    profilWypelnienia = new Konstrukcje.Wypelnienie.KsztaltownikPoziomy
                    {
                        XWstaw = x_dost + DRamy + szerCeownik,
                        YDolnejKrawedzi = yWstaw,
                        DlugoscKszt = So - 2 * szerCeownik,
                        DlugoscRzeczywista = So - 2 * szerCeownik + (2 * wsuniecieProfliWyp),
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        Kolor = System.Windows.Media.Brushes.DarkGray
                    };
                }
                else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && licznikProfili > ilPret - 2 - IloscCeownikow && licznikProfili < ilPret - 1)
                {
                    // Example: ilPret 10 and IloscCeownikow 3 grey indices 6, 7 and 8, the three
                    // just under the topmost profile, since index 0 is the lowest.
                    profilWypelnienia = new Konstrukcje.Wypelnienie.KsztaltownikPoziomy
                    {
                        XWstaw = x_dost + DRamy + szerCeownik,
                        YDolnejKrawedzi = yWstaw,
                        DlugoscKszt = So - 2 * szerCeownik,
                        DlugoscRzeczywista = So - 2 * szerCeownik + (2 * wsuniecieProfliWyp),
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        Kolor = System.Windows.Media.Brushes.DarkGray
                    };
                }
                else
                {
                    // All three branches set the same geometry and differ only in Kolor.
                    profilWypelnienia = new Konstrukcje.Wypelnienie.KsztaltownikPoziomy
                    {
                        XWstaw = x_dost + DRamy + szerCeownik,
                        YDolnejKrawedzi = yWstaw,
                        DlugoscKszt = So - 2 * szerCeownik,
                        DlugoscRzeczywista = So - 2 * szerCeownik + (2 * wsuniecieProfliWyp),
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                    };
                }
                elemFurtka.AddToList(profilWypelnienia);
            }

            // Mounting channels take the outermost 20 mm at both ends of L, matching the 20
            // removed from So.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                CeownikMontazowyZawias ceownikMontowZawiasLewy = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true,
                };
                elemFurtka.AddToList(ceownikMontowZawiasLewy);

                // The right channel starts 20 before PktWstaw.X + L, so it ends at the right end
                // of L.
                CeownikMontazowyZawias ceownikMontowZawiasPrawy = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true,
                };
                elemFurtka.AddToList(ceownikMontowZawiasPrawy);
            }

            // The hinge points stay at the origin, with czyZawiasyPoPrawej false, when the opening
            // direction matches neither pair below.
            Point z1 = new System.Windows.Point(0, 0);
            Point z2 = new System.Windows.Point(0, 0);
            bool czyZawiasyPoPrawej = false;

            // Hinge X is measured from the outer edge of L, not from x_dost: 20 in for mounting
            // channels, DZawias in for zawiasy180, and on the edge itself for other mounting
            // types.
            double offsetX = PktWstaw.X;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    offsetX = offsetX + 20;
                }

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    offsetX = offsetX + DZawias;
                }

                // Hinges sit 185 in from the top and the bottom of the wicket.
                z1 = new Point(offsetX, PktWstaw.Y + odsuniecieZawias);
                z2 = new Point(offsetX, PktWstaw.Y + H - odsuniecieZawias);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                // Mirror case: the same corrections are measured back from the right end of L.
                offsetX = PktWstaw.X + L;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    offsetX = offsetX - 20;
                }
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    offsetX = offsetX - DZawias;
                }
                czyZawiasyPoPrawej = true;
                z1 = new Point(offsetX, PktWstaw.Y + odsuniecieZawias);
                z2 = new Point(offsetX, PktWstaw.Y + H - odsuniecieZawias);
            }

            // Both hinges share every property except the point; z1 is the upper hinge and z2 the
            // lower, because Y grows downward.
            Zawias z1_0 = new Zawias
            {
                pktWstawienia = z1,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = czyZawiasyPoPrawej,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180()
            };
            elemFurtka.AddToList(z1_0);

            Zawias z2_0 = new Zawias
            {
                pktWstawienia = z2,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = czyZawiasyPoPrawej,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180()
            };
            elemFurtka.AddToList(z2_0);

            // For zawiasyWklejane mounting, a Kotwa is added at each hinge point with the same
            // side flag.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa k1 = new Kotwa
                {
                    PktWstawienia = z1,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = czyZawiasyPoPrawej
                };
                elemFurtka.AddToList(k1);

                Kotwa k2 = new Kotwa
                {
                    PktWstawienia = z2,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = czyZawiasyPoPrawej
                };
                elemFurtka.AddToList(k2);
            }

            // As with the hinges, any other opening direction leaves the lock, handle and keeper
            // at the origin with the left-side flag.
            Point pozycjaZamka = new Point(0, 0);
            Point antabaPozycja = new Point(0, 0);
            bool zamekPoPrawej = false;

            // The keeper sits outside the frame on the lock side, offset by the lock space.
            double offsetZamek = GetPrzestrzenNaZderzakFurtka();

            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                // Hk is a height above the bottom edge, so the lock Y is PktWstaw.Y + H - Hk; H
                // 1100 with Hk 830 puts it 270 below the top.
                zamekPoPrawej = true;
                // The lock body is 23 in from the outer edge of the closing post; the pull handle
                // below uses 20.
                pozycjaZamka = new Point(x_dost + 2 * DRamy + So - 23, PktWstaw.Y + H - Hk);
                // Example: x_dost 40, DRamy 40, So 850, offsetZamek 30 give 40 + 80 + 850 + 30 =
                // 1000, the right end of L.
                antabaPozycja = new Point(x_dost + 2 * DRamy + So + offsetZamek, pozycjaZamka.Y);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                // With x_dost = PktWstaw.X + DZamek, the keeper lands at PktWstaw.X, unless
                // mounting channels moved x_dost another 20.
                pozycjaZamka = new Point(x_dost + 23, PktWstaw.Y + H - Hk);
                antabaPozycja = new Point(x_dost - offsetZamek, pozycjaZamka.Y);
            }

            Konstrukcje.PozostaleKonstrukcja.Zamek zamek_0 = new Konstrukcje.PozostaleKonstrukcja.Zamek
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = klamka,
                rodzajZamka = zamek,
                zamekPoPrawej = zamekPoPrawej,
                pktWstawienia = pozycjaZamka,
            };
            elemFurtka.AddToList(zamek_0);

            // The pull handle is drawn only for the Antaba handle kind, on the lock's side and at
            // the lock's height.
            if (klamka == RodzajKlamki.Antaba)
            {
                if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                {
                    // pozycjaZamka is reused for the pull handle after the lock has been added, so
                    // the lock keeps its own point.
                    pozycjaZamka = new Point(x_dost + 2 * DRamy + So - 20, PktWstaw.Y + H - Hk);
                }
                else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                {
                    pozycjaZamka = new Point(x_dost + 20, PktWstaw.Y + H - Hk);
                }

                Konstrukcje.PozostaleKonstrukcja.Antaba antaba_0 = new Konstrukcje.PozostaleKonstrukcja.Antaba
                {
                    pktWstawienia = pozycjaZamka,
                    antabaPoPrawej = zamekPoPrawej,
                    antaba = antaba,
                };
                elemFurtka.AddToList(antaba_0);
            }

            // The keeper is added for every handle kind, at the antabaPozycja point computed with
            // the lock.
            ChwytakFurtki zamekMoocowanie = new ChwytakFurtki
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajZamka = zamek,
                zamekPoPrawej = zamekPoPrawej,
                pktWstawienia = antabaPozycja,
            };
            elemFurtka.AddToList(zamekMoocowanie);

            // Only P_PO uses the left formula, which gives PktWstaw.X because x_dost was moved
            // right by DZawias. The right formula ends DZawias past the right post minus the 70
            // width; for L_PO without mounting channels, this puts the right edge at PktWstaw.X +
            // L.
            if (CzyRysowacKatownikMaskujacyFurtka())
            {
                MaskownicaZawiasow maskownica = new MaskownicaZawiasow
                {
                    XWstaw = kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ? x_dost - DZawias : x_dost + 2 * DRamy + So + DZawias - 70,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "70x30x2.0",
                    SzerokoscCeownik = 70,
                    RysowacWypelnienie = true,
                };
                elemFurtka.AddToList(maskownica);
            }

            // With H up to 1600, the mailbox Y is the lower edge of the top rail.
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new Konstrukcje.Pozostale.SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                double yPunktWstawienia;
                double xPunktWstawienia;
                // Example for the tall case with H 1700, o1 30 and a box height of 200: 1700 - 5 -
                // 40 - 30 - 160 - 900 - 200 = 365 below PktWstaw.Y.
                if (H <= 1600)
                {
                    yPunktWstawienia = PktWstaw.Y + odsunYGora + DRamy;
                    xPunktWstawienia = yPunktWstawienia;
                }
                else
                {
                    // Tall wickets place the mailbox below the ninth fill profile: o1 + 8 gaps + 9
                    // profiles above the bottom rail, minus the box height.
                    yPunktWstawienia = PktWstaw.Y + H - odsunYDol - DRamy - o1 - (8 * rozstaw) - (9 * szerProfilWyp) - skrzynka.GetWysokoscSkrzynki;
                    xPunktWstawienia = yPunktWstawienia;
                }

                // xPunktWstawienia is not used for placement; the X comes from
                // WyznaczXPolozeniaSkrzynka.
                xPunktWstawienia = yPunktWstawienia;
                // The X search is given the inner frame edge x_dost + DRamy as the left bound and
                // So as the width.
                double punktWstawieniaSkrzynki = WyznaczXPolozeniaSkrzynka(x_dost + DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy);

                skrzynka.pktWstawienia = new Point(punktWstawieniaSkrzynki, yPunktWstawienia);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemFurtka.AddToList(skrzynka);

            }

            return elemFurtka;
        }
    }
}
