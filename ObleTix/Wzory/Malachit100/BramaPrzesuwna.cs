/*
 * Lays out the drawing of a gate leaf with horizontal infill slats and packs every piece into one
 * ElementKonstrukcji. The constructor decodes the XML parameters, then derives every dimension,
 * field split and slat count into inherited and private fields. GetElementKonstrukcji reads those
 * fields and adds frame profiles, reinforcements, channels, slats, an optional handle box with
 * lock and catch, and an optional mailbox. Its geometry uses only that stored state, so the
 * constructor must run first. wspKier multiplies every x offset and length, which mirrors the
 * whole drawing for the opposite opening direction.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using netDxf;
using System.Windows;
using ObleTix.Konstrukcje.Rama;
using System.Windows.Media;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Pozostale;

namespace ObleTix.Wzory.Malachit100
{
    /// <summary>
    /// A pattern whose dimensions are fixed once at construction; GetElementKonstrukcji can then be
    /// called to produce the drawing from that state.
    /// </summary>
    public class BramaPrzesuwna : Malachit100Main
    {
        /// <summary>
        /// A new instance is made on every GetElementKonstrukcji call, so repeated calls do not add
        /// pieces to an earlier result.
        /// </summary>
        private ElementKonstrukcji elemBP;

        /// <summary>
        /// Set in LiczParametry to So + DRamy + Lz, so the top frame profile runs one frame width
        /// plus Lz (200) past the infill width.
        /// </summary>
        private int LGornyProfilRamy;

        /// <summary>
        /// Ilo?? wszystkich wype?nie? po 25 mm pionowych w ma?ym polu
        /// </summary>
        private int ilPolMalych;
        /// <summary>
        /// Direction sign: 1 when kierunekOtwieraniaBP is P, otherwise -1. Every horizontal offset
        /// and length in the drawing is multiplied by it.
        /// </summary>
        private int wspKier = 1;
        /// <summary>
        /// Set only when L &gt; 3500; otherwise it stays 0 and ilPolMalych stays 0, so the
        /// small-field loop does not run.
        /// </summary>
        private double szerPolaMalego;
        /// <summary>
        /// Numer pr?ta (w przypadku pola z klamk?) na którym znajduje si? zamek
        /// </summary>
        private int ProfilZamek;
        /// <summary>
        /// Je?li true to bramaZKlamk? i zamkiem
        /// </summary>
        private bool BramaZKlamka;

        /// <summary>
        /// The order matters: LiczParametry reads values that DekodujParametryXML fills, and
        /// PoliczProfileWypelnienia reads the Hko that LiczParametry computes.
        /// </summary>
        public BramaPrzesuwna(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczProfileWypelnienia();
        }

        private void LiczParametry()
        {
            // Channel width 35, slat width 100 and gap 20 give a slat pitch of 120 mm, which the
            // slat count, the lock band and the mailbox position all depend on.
            szerCeownik = 35;
            szerProfilWyp = 100;
            rozstaw = 20;
            
            CzyFalbana = false;

            // Example: with H = 1000 the first three tests fail at 850 and 970, and H <= 1090
            // gives ProfilZamek 4.
            if (zamek != RodzajZamka.brak)
            {
                if (H <= 850)
                {
                    ProfilZamek = 2;
                }
                else if (H <= 970)
                {
                    ProfilZamek = 3;
                }
                else if (H <= 1090)
                {
                    ProfilZamek = 4;
                }
                else if (H <= 1210)
                {
                    ProfilZamek = 5;
                }
                else if (H > 1210)
                {
                    ProfilZamek = 6;
                }
            }

            // Decides whether the first infill field gets a handle box, split channels and
            // shortened slats.
            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();

            WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Poziome();

            // So is the infill width the drawing uses; it depends on L, Lc, the handle flag and
            // the approach side passed as text.
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());

            // The counterweight length is derived from the truncated infill width and feeds the
            // diagonal angle below.
            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor, false, "");

            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);

            Hn = 80;
            // Ln is the full leaf length, and the top carrier, bottom profile and diagonal are
            // measured along it; Ld is that length less one frame width.
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej(false, "");

            Ld = Ln - DRamy;

            Hd = 80;
            // Hc is the front profile height below the Hn carrier, and Hko is what remains for the
            // infill after the carrier, the bottom profile and one frame width.
            Hc = H - Hn;
            // Example: with H = 1200, Hn = Hd = 80 and a frame width of 60, Hko is 1200 - 80 - 80
            // - 60 = 980.
            Hko = H - Hn - Hd - DRamy;

            //fragment pomocniczy
            if (CzyFalbana)
            {
                // With a valance, the bottom zone becomes the valance height plus two frame
                // profiles, and this zone replaces Hd when computing the infill height.
                Hfalbana = 100;
                HDolZFalbana = Hfalbana + 2 * DRamy;
                Hko = H - Hn - HDolZFalbana - DRamy;
            }

            Lz = 200;
            // The top profile spans the infill, one frame width and a further Lz beyond the end
            // profile.
            LGornyProfilRamy = (int)So + DRamy + Lz;

            Hp = H + 100;

            // A driven gate gets a 140x140 guide post; any other drive setting gets 80x80, and Lp
            // holds the matching size.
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

            // The diagonal's angle is atan of the vertical run (H - DRamy) over the counterweight
            // length, and it is also stored in degrees.
            double bokTrojkataPrzeciwwaga = H - DRamy;
            KatNaciagRadiany = Math.Atan(bokTrojkataPrzeciwwaga / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);

            // By default there is one field as wide as the infill.
            ilePol = 1;
            szerPola = (int)So;

            // For L >= 3000 the infill splits into two fields with one frame width between them: 2
            // × (So/2 - DRamy/2) + DRamy gives back So.
            if (L >= 3000)
            {
                ilePol = 2;
                szerPola = ((int)So / 2) - (DRamy / 2);
            }

            // For L > 3500 each of the two fields is split again by a reinforcing channel. This
            // gives four small fields, each (szerPola - DRamy)/2 wide, held as a double so no
            // precision is lost.
            if (L > 3500)
            {
                ilPolMalych = 4;
                szerPolaMalego = (szerPola - DRamy) / 2d;
            }
        }

        /// <summary>
        /// Liczy ilo?? profili do boków, czy?ci od góry, z falban?, oraz (ilo?? profili ?rodkowych w boku)
        /// </summary>
        /// <returns></returns>
        private (int, int) PoliczProfileWypelnienia2()
        {
            // Sets the side margin and gap, then hands the count to the shared Malachit routine,
            // which returns a pair of counts instead of storing them.
            o1 = CzyFalbana ? 15 : 25;
            rozstaw = 20;
            return PoliczMalachit_100(o1, rozstaw, TypElementu.BramaPrzesuwna);
        }

        /// <summary>
        /// Liczy ilo?? profili do boków, czy?ci od góry, z falban?.
        /// </summary>
        /// <returns></returns>
        private int PoliczProfileWypelnienia()
        {
            // Slats fill the whole infill height computed in LiczParametry.
            Hprofile = Hko;

            o1 = CzyFalbana ? 15 : 25;

            // Counts whole 120 mm pitches in the height left after a margin o1 at each end.
            ilPret = (int) ((Hprofile - 2 * o1) / (rozstaw + szerProfilWyp));

            var reszta = (Hprofile - 2 * o1) % (rozstaw + szerProfilWyp);

            // n slats need 120n - 20 mm, so a remainder of exactly 100 means one more slat fits
            // with no leftover. Example: Hprofile 990 gives 940 = 7 × 120 + 100, so ilPret becomes
            // 8.
            if (reszta == 100)
            {
                ilPret++;
                ilPretNiestandardowych = 0;
            }
            else
            {
                // Any other remainder is treated as a non-standard height: the needed count goes
                // to ilPretNiestandardowych and ilPret becomes 0, so the slat loop in
                // GetElementKonstrukcji draws no slats.
                ilPretNiestandardowych = ilPret + 1;

                ilPret = 0;
            }

            return ilPret;
        }

        /// <summary>
        /// Metoda zwraca za?adowany element konstrukcji.
        /// </summary>
        /// <returns>Element konstrukcji.</returns>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            // Every piece below is added to this element, and it is the value returned.
            elemBP = new ElementKonstrukcji();



            // The reported slat count is the standard one, or the non-standard one when no
            // standard count was found.
            if (ilPret == 0 && ilPretNiestandardowych != 0)
            {
                DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.IlePretow, ilPretNiestandardowych);
            }
            else
            {
                DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.IlePretow, ilPret);
            }

            // The reported real width is the infill width plus the front profile width.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, So + Lc);


            // SprawdzPoprawnosc takes the element by ref. When it fails, only the
            // individual-design drawing is added and none of the geometry below is built.
            if (!SprawdzPoprawnosc(ref elemBP))
            {
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }




            //Rysowanie profili wzmacniajacych ramy
            ProfilRamy gornyProfilNosny = new ProfilNosny
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "80x80",
                DlugoscProfil = (Ln) * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hn,
                YDolnejKrawedzi = PktStartBrama.Y + H
            };
            // The carrier spans the full leaf length Ln, Hn wide, starting at the leaf's start
            // point with its lower edge at Y + H.
            elemBP.AddToList(gornyProfilNosny);

            ProfilRamy profilCzolowyBSWypelnienie = new ProfilCzolowy
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "60x40x3.0",
                DlugoscProfil = Hc,
                RysowacWypelnienie = true,
                SzerokoscProfil = Lc * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn
            };
            // The front profile spans the height Hc with width Lc, placed just past the carrier.
            elemBP.AddToList(profilCzolowyBSWypelnienie);

            if (CzyFalbana)
            {
                // With a valance, two bottom profiles are drawn Hfalbana plus one frame width
                // apart, both starting after the front profile and cut at their far end by one
                // frame width.
                ProfilRamy profilDolnyBSWypelnienieZFalbana = new ProfilDolny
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
                elemBP.AddToList(profilDolnyBSWypelnienieZFalbana);

                ProfilRamy profilDolnyBSWypelnienieZFalbana2 = new ProfilDolny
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
                elemBP.AddToList(profilDolnyBSWypelnienieZFalbana2);

                // A short vertical piece closes the valance at the far end of the leaf; its x is
                // chosen per direction so it sits inside the leaf.
                ProfilRamy profilPionowyBSWypelnienie = new ProfilRamyPionowy
                {
                    XWstaw = wspKier == 1 ? PktStartBrama.X + (Ln) - Lc : PktStartBrama.X - (Ln),
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = 220,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
                    CiecieGora = (wspKier == 1) ? SposobCiecieProfiliPionowych.Lewo : SposobCiecieProfiliPionowych.Prawo,
                    CiecieGoraWartosc = wspKier == 1 ? DRamy : -DRamy,
                    CiecieDol = (wspKier == 1) ? SposobCiecieProfiliPionowych.Lewo : SposobCiecieProfiliPionowych.Prawo,
                    CiecieDolWartosc = DRamy
                };
                elemBP.AddToList(profilPionowyBSWypelnienie);
            }
            else
            {
                // Without a valance, a single bottom profile of width Hd runs from the front
                // profile to the leaf end.
                ProfilRamy profilDolnyBSWypelnienie = new ProfilDolny
                {
                    XWstaw = PktStartBrama.X + Lc * wspKier,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = Hd,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn
                };
                elemBP.AddToList(profilDolnyBSWypelnienie);
            }

            //RYSOWANIE KONSTRUKCJI
            ProfilRamy profilKoncowyBS = new ProfilKoncowy
            {
                XWstaw = PktStartBrama.X + (Lc + (int)So) * wspKier,
                PrzekrojProfil = "60x60x3.0",
                DlugoscProfil = Hko,
                RysowacWypelnienie = true,
                SzerokoscProfil = (DRamy) * wspKier,
                YDolnejKrawedzi = CzyFalbana
                    ? PktStartBrama.Y + H - Hn - HDolZFalbana
                    : PktStartBrama.Y + H - Hn - Hd
            };
            // The end profile closes the infill at Lc + So and spans the full infill height; its
            // lower edge sits on the bottom zone.
            elemBP.AddToList(profilKoncowyBS);

            // Starts after the front profile at Y + DRamy, the far boundary of the infill, since
            // infill pieces extend from the bottom zone toward smaller y over Hko.
            ProfilRamy profilGornyBS = new ProfilGorny
            {
                XWstaw = PktStartBrama.X + Lc * wspKier,
                PrzekrojProfil = "60x60x3.0",
                DlugoscProfil = LGornyProfilRamy * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktStartBrama.Y + DRamy
            };
            elemBP.AddToList(profilGornyBS);

            // The diagonal runs from the leaf end at the bottom zone to the top profile just past
            // the end profile, at the angle computed in LiczParametry.
            ProfilRamy profilNaciagBS = new ProfilNaciag
            {
                XWstaw = PktStartBrama.X + (Ln) * wspKier,
                PrzekrojProfil = "60x60x3.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = CzyFalbana
                    ? PktStartBrama.Y + H - Hn - 2 * DRamy - Hfalbana
                    : PktStartBrama.Y + H - Hn - Hd,
                Xgora = PktStartBrama.X + (Lc + DRamy + (int)So) * wspKier,
                Ygora = PktStartBrama.Y + DRamy,
                katNaciag = KatNaciagRadiany,
                wspK = wspKier
            };
            elemBP.AddToList(profilNaciagBS);

            // With two fields, a full-height reinforcement separates them at Lc + szerPola.
            if (ilePol > 1)
            {
                ProfilRamy profilWzmacniajacySrodkowy = new ProfilRamyPionowyWzmacniajacy
                {
                    XWstaw = PktStartBrama.X + (Lc + szerPola) * wspKier,
                    DlugoscProfil = Hko,
                    PrzekrojProfil = "60x60x3.0",
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy * wspKier,
                    YDolnejKrawedzi = CzyFalbana
                        ? PktStartBrama.Y + H - Hn - HDolZFalbana
                        : PktStartBrama.Y + H - Hn - Hd
                }; 
                elemBP.AddToList(profilWzmacniajacySrodkowy);
            }

            // Small-field boundaries sit at (i+1)·szerPolaMalego + i·DRamy from the front profile.
            // Example: szerPola 1470 and DRamy 60 give szerPolaMalego 705 and offsets 705, 1470,
            // 2235 and 3000.
            var x = PktStartBrama.X + wspKier * (Lc + szerPolaMalego);
            for (var i = 0; i < ilPolMalych; i++)
            {
                // Odd positions land on the middle reinforcement (Lc + szerPola) and the end
                // profile (Lc + So), which are already drawn. Only even positions get the dashed
                // reinforcing channel.
                if (i % 2 == 0)
                {
                    ProfilRamy profilWzmacniajacySrodkowyMaly = new CeownikWzmacniajacyPionowy
                    {
                        XWstaw = x,
                        YDolnejKrawedzi = CzyFalbana
                        ? PktStartBrama.Y + H - Hn - HDolZFalbana
                        : PktStartBrama.Y + H - Hn - Hd,
                        PrzekrojProfil = "60x20x3.0",
                        SzerokoscProfil = wspKier * DRamy,
                        DlugoscProfil = Hprofile,
                        RysowacWypelnienie = true,
                        RysujPrzerywana = true
                    };
                    elemBP.AddToList(profilWzmacniajacySrodkowyMaly);
                }

                // With a valance, each small field gets a 100-long vertical piece and a valance
                // filling the field just before x.
                if (CzyFalbana)
                {
                    ProfilRamy profilPionowyBSFalbanaMala = new ProfilRamyPionowy
                    {
                        XWstaw = x,
                        YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy,
                        PrzekrojProfil = "60x60x3.0",
                        SzerokoscProfil = wspKier * DRamy,
                        DlugoscProfil = 100,
                        RysowacWypelnienie = true
                    };
                    elemBP.AddToList(profilPionowyBSFalbanaMala);

                    Falbana falbanaMala = new Falbana
                    {
                        XWstaw = x - wspKier * szerPolaMalego,
                        YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy,
                        DostepnaPrzestrzenNaFalbane = szerPolaMalego,
                        WysokoscFalbany = Hfalbana,
                        RysujOdLewejDoPrawej = wspKier == 1
                    };
                    elemBP.AddToList(falbanaMala);
                }

                // Advance past one frame width and one small field to the next boundary.
                x = x + wspKier * (DRamy + szerPolaMalego);
            }

            double xKlamka = 0;
            double yKlamka = 0;

            if (BramaZKlamka)
            {
                // The handle box starts at the inner edge of the front profile.
                xKlamka = PktStartBrama.X + wspKier * Lc;

                yKlamka = CzyFalbana ? PktStartBrama.Y + H - Hn - HDolZFalbana : PktStartBrama.Y + H - Hn - Hd;
                // Moves from the infill edge past o1 and ProfilZamek slats and gaps, less 15.
                // Example: ProfilZamek 4 with o1 25 gives 25 + 60 + 400 + 5 = 490. That lands
                // inside the gap before slat index 4, so the 250-high box covers slats 4 and 5.
                yKlamka = yKlamka - (o1 + (ProfilZamek - 1) * rozstaw + ProfilZamek * szerProfilWyp + 5);

                // Two 155-long horizontal pieces, 40 wide, form the box's two horizontal sides 250
                // apart; the second is raised by its own width so it stays inside the box.
                ProfilRamy profilNaGoreKlamki =
                    new ProfilRamyPoziomy
                    {
                        XWstaw = xKlamka,
                        YDolnejKrawedzi = yKlamka,
                        DlugoscProfil = wspKier * 155,
                        RysowacWypelnienie = true,
                        SzerokoscProfil = 40,
                        PrzekrojProfil = "60x40x2.0",
                        CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
                        CieciePrawoWartosc = wspKier * 40
                    };
                elemBP.AddToList(profilNaGoreKlamki);

                ProfilRamy profilNaDoleKlamki = new ProfilRamyPoziomy
                {
                    XWstaw = xKlamka,
                    YDolnejKrawedzi = yKlamka - 250 + 40,
                    DlugoscProfil = wspKier * 155,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = 40,
                    PrzekrojProfil = "60x40x2.0",
                    CieciePrawo = SposobCieciaProfiliPoziomych.Dolem,
                    CieciePrawoWartosc = wspKier * 40
                };
                elemBP.AddToList(profilNaDoleKlamki);

                // The vertical side of the box lies 155 from its start. For wspKier 1 its 40 width
                // is subtracted so it stays inside; mirrored, the negative offset already does
                // this.
                ProfilRamy profilPionowyKlamka = new ProfilRamyPionowy
                {
                    XWstaw = wspKier == 1 ? xKlamka + 155 - 40 : xKlamka + wspKier * 155,
                    YDolnejKrawedzi = yKlamka,
                    DlugoscProfil = 250,
                    SzerokoscProfil = 40,
                    PrzekrojProfil = "60x40x2.0",
                    RysowacWypelnienie = true,
                    CiecieGora = (wspKier == 1) ? SposobCiecieProfiliPionowych.Lewo : SposobCiecieProfiliPionowych.Prawo,
                    CiecieGoraWartosc = wspKier * 40,
                    CiecieDol = (wspKier == 1) ? SposobCiecieProfiliPionowych.Lewo : SposobCiecieProfiliPionowych.Prawo,
                    CiecieDolWartosc = 40
                };
                elemBP.AddToList(profilPionowyKlamka);
            }

            // Channels are drawn with a positive width. When mirrored, the start is moved by one
            // channel width so the first channel still lies inside the field.
            var xCeownik = wspKier == 1 ? PktStartBrama.X + wspKier * Lc : PktStartBrama.X + wspKier * (Lc + szerCeownik);

            for (var i = 0; i < ilePol; i++)
            {
                // Every field gets a full-height channel at its near side, except the first field
                // of a gate with a handle box.
                if (!BramaZKlamka || i != 0)
                {
                    var ceownikWypelnienia = new CeownikWypelnieniaPionowy()
                    {
                        XWstaw = xCeownik,
                        YDolnejKrawedzi = CzyFalbana ? PktStartBrama.Y + H - Hn - HDolZFalbana : PktStartBrama.Y + H - Hn - Hd,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = Hprofile,
                        DlugoscRzeczywista = Hprofile,
                        RysowacWypelnienie = true,
                    };
                    elemBP.AddToList(ceownikWypelnienia);
                }
                else
                {
                    // The near channel is split into three pieces: from the infill edge to the
                    // box, a 250 piece offset 155 along the box side, and the rest below the box.
                    double y1 = CzyFalbana ? PktStartBrama.Y + H - Hn - HDolZFalbana : PktStartBrama.Y + H - Hn - Hd;
                    var ceownikWypelnienia = new CeownikWypelnieniaPionowy()
                    {
                        XWstaw = xCeownik,
                        YDolnejKrawedzi = y1,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = y1 - yKlamka,
                        DlugoscRzeczywista = y1 - yKlamka,
                        RysowacWypelnienie = true
                    };
                    elemBP.AddToList(ceownikWypelnienia);

                    var ksztaltownikWypelnienia = new CeownikWypelnieniaPionowy()
                    {
                        XWstaw = xCeownik + wspKier * 155,
                        YDolnejKrawedzi = yKlamka,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = 250,
                        DlugoscRzeczywista = 250,
                        RysowacWypelnienie = true
                    };
                    elemBP.AddToList(ksztaltownikWypelnienia);

                    // This piece runs from the bottom of the box to one frame width past
                    // PktWstaw.Y.
                    var ceownikWypelnienia2 = new CeownikWypelnieniaPionowy()
                    {
                        XWstaw = xCeownik,
                        YDolnejKrawedzi = yKlamka - 250,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = yKlamka - (PktWstaw.Y + DRamy) - 250,
                        DlugoscRzeczywista = yKlamka - (PktWstaw.Y + DRamy) - 250,
                        RysowacWypelnienie = true
                    };
                    elemBP.AddToList(ceownikWypelnienia2);
                }

                // The channel at the far side of each field, set back by its own width.
                var ceownikWypelnienia3 = new CeownikWypelnieniaPionowy()
                {
                    XWstaw = xCeownik + wspKier * (szerPola - szerCeownik),
                    YDolnejKrawedzi = CzyFalbana ? PktStartBrama.Y + H - Hn - HDolZFalbana : PktStartBrama.Y + H - Hn - Hd,
                    Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                    SzerokoscRys = szerCeownik,
                    DlugoscRys = Hprofile,
                    DlugoscRzeczywista = Hprofile,
                    RysowacWypelnienie = true,
                };
                elemBP.AddToList(ceownikWypelnienia3);

                double y2 = 0, y3 = 0, szerRysProf = 0, szerRzProf = 0;
                // Each slat starts o1 in from the infill edge, then every next slat is one 120 mm
                // pitch further.
                for (var j = 0; j < ilPret; j++)
                {
                    if (j == 0)
                    {
                        y2 = CzyFalbana ? PktStartBrama.Y + H - Hn - HDolZFalbana : PktStartBrama.Y + H - Hn - Hd;
                        y2 = y2 - o1;
                    }
                    else
                    {
                        y2 = y2 - (rozstaw + szerProfilWyp);
                    }

                    if (BramaZKlamka && i == 0)
                    {
                        // The two slats beside the handle box start after it and are 155 shorter.
                        // Their real length adds the insertion allowance once instead of twice,
                        // because one end meets the box.
                        if (j == ProfilZamek || j == ProfilZamek + 1)
                        {
                            szerRysProf = szerPola - 2 * szerCeownik - 155;
                            szerRzProf = szerRysProf + wsuniecieProfliWyp;
                            y3 = wspKier == 1 ? xCeownik + szerCeownik + 155 : xCeownik - 155;
                        }
                        else
                        {
                            szerRysProf = szerPola - 2 * szerCeownik;
                            szerRzProf = szerRysProf + 2 * wsuniecieProfliWyp;
                            y3 = wspKier == 1 ? xCeownik + szerCeownik : xCeownik;
                        }
                    }
                    else
                    {
                        szerRysProf = szerPola - 2 * szerCeownik;
                        szerRzProf = szerRysProf + 2 * wsuniecieProfliWyp;
                        y3 = wspKier == 1 ? xCeownik + szerCeownik : xCeownik;
                    }

                    KsztaltownikPoziomy ksztaltownikWypelnienia;
                    string PrzekrojMalegoPrzeslonyMalachit = "100x20x1.2";

                    // When the channel colour is set and differs from the product colour, slats
                    // are grey: all of them when ilPret equals IloscCeownikow. Otherwise only
                    // those with ilPret - 2 - IloscCeownikow < j < ilPret - 1 are grey; for ilPret
                    // 8 and IloscCeownikow 2 that is j 5 and 6.
                    if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret == IloscCeownikow)
                    {
                        ksztaltownikWypelnienia = new KsztaltownikPoziomy
                        {
                            XWstaw = y3,
                            YDolnejKrawedzi = y2,
                            DlugoscKszt = wspKier * szerRysProf,
                            DlugoscRzeczywista = szerRzProf,
                            Przekroj = PrzekrojMalegoPrzeslonyMalachit,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp,
                            Kolor = Brushes.DarkGray
                        };
                    }
                    else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && j > ilPret - 2 - IloscCeownikow && j < ilPret - 1)
                    {
                        // Same slat as the default case, but drawn in dark grey for the range
                        // chosen in the condition above.
                        ksztaltownikWypelnienia = new KsztaltownikPoziomy
                        {
                            XWstaw = y3,
                            YDolnejKrawedzi = y2,
                            DlugoscKszt = wspKier * szerRysProf,
                            DlugoscRzeczywista = szerRzProf,
                            Przekroj = PrzekrojMalegoPrzeslonyMalachit,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp,
                            Kolor = Brushes.DarkGray
                        };
                    }
                    else
                    {
                        ksztaltownikWypelnienia = new KsztaltownikPoziomy
                        {
                            XWstaw = y3,
                            YDolnejKrawedzi = y2,
                            DlugoscKszt = wspKier * szerRysProf,
                            DlugoscRzeczywista = szerRzProf,
                            Przekroj = PrzekrojMalegoPrzeslonyMalachit,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp
                        };
                    }
                    elemBP.AddToList(ksztaltownikWypelnienia);
                }

                // Move to the next field, skipping the frame width of the middle reinforcement.
                xCeownik += wspKier * (szerPola + DRamy);
            }

            if (BramaZKlamka)
            {
                // The lock is placed 145 in from the bottom of the handle box. It is flagged as
                // right-side when the drawing is mirrored.
                Zamek zamekBramy = new Zamek
                {
                    czyElektrozaczep = CzyElektrozaczep,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = !(wspKier == 1),
                    pktWstawienia = new Point(xKlamka, yKlamka - 250 + 105),
                    ZamekBramyPrzesuwnej = true
                };
                elemBP.AddToList(zamekBramy);
            }

            // Only the approach from the front with any lock gets a catch. For wspKier 1 it is
            // drawn 20 wide just before the leaf start, level with the lock.
            if (NajazdBP == Najazd.OdCzola && zamek != RodzajZamka.brak)
            {
                // Uses the same y as the lock, which is derived from yKlamka.
                ChwytakBramyPS chwytak = new ChwytakBramyPS
                {
                    pktWstawienia =
                        new Point(wspKier == 1 ? PktStartBrama.X - 20 : PktStartBrama.X, yKlamka - 250 + 105),
                    SzerChwytak = 20,
                    WysChwytak = 185
                };
                elemBP.AddToList(chwytak);
            }

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                var skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                var HDoProfiliPionowych = CzyFalbana ? PktStartBrama.Y + H - Hn - HDolZFalbana : PktStartBrama.Y + H - Hn - Hd;
                var yPolSkrzynka = 0d;
                // Gates up to 1600 high take the mailbox at the infill's far boundary.
                if (H <= 1600)
                {
                    yPolSkrzynka = PktWstaw.Y + DRamy;
                }
                else
                {
                    // Taller gates place it relative to the far edge of the ninth slat, o1 + 8 ×
                    // 20 + 9 × 100 = 1085 from the infill edge with o1 25, less the box height.
                    yPolSkrzynka = HDoProfiliPionowych - o1 - 8 * rozstaw - 9 * szerProfilWyp - skrzynka.GetWysokoscSkrzynki;
                }

                // The horizontal position comes from the shared helper, given the leaf start
                // shifted by one frame width, the box width and the infill width.
                var xPolSkrzynka = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier*DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy, 0);
                skrzynka.pktWstawienia = new System.Windows.Point(xPolSkrzynka, yPolSkrzynka);

                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBP.AddToList(skrzynka);
            }

            return elemBP;

        }




    }
}
