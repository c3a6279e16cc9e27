/*
 * Builds the drawing model of a horizontally filled sliding gate. The constructor reads parameters
 * from the passed XML object, derives the frame sizes, the field division and the number of 200 mm
 * infill strips, and keeps them in fields. GetElementKonstrukcji then turns those fields into
 * frame profiles, channels, strips and fittings, all added to a new ElementKonstrukcji. Every
 * horizontal position is multiplied by wspKier, so one code path draws both opening directions as
 * mirror images. Y grows downward: the beam's lower edge is at PktStartBrama.Y + H, and the top
 * profile's lower edge is at PktStartBrama.Y + DRamy.
 */
using netDxf;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Rysunek;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Falbana = ObleTix.Konstrukcje.Wypelnienie.Falbana;

namespace ObleTix.Wzory.Trawertyn
{
    /// <summary>
    /// The constructor computes state, both its own fields and inherited ones such as So, Hko,
    /// szerPola and ilPret. GetElementKonstrukcji only reads that state back and never repeats the
    /// layout math.
    /// </summary>
    internal class BramaPrzesuwna : TrawertynMain
    {
        /// <summary>
        /// Replaced with a fresh ElementKonstrukcji on every GetElementKonstrukcji call and passed
        /// by ref to SprawdzPoprawnosc.
        /// </summary>
        ElementKonstrukcji elemBP;

        /// <summary>
        /// PoliczTasmyWypelnienia sets this whenever the strip-height remainder is not exactly 200.
        /// It switches on the offset t, which shifts the 200 mm strips and resizes the bottom
        /// strip.
        /// </summary>
        bool niestandardowaWysokosc = false;

        /// <summary>
        /// Remainder of the strip height divided by the 210 mm pitch, kept boxed and read through
        /// dynamic in comparisons and in the offset t.
        /// </summary>
        private object modulo;

        /// <summary>
        /// Top profile length, So + DRamy + Lz, so the profile runs the 200 mm Lz past the outer
        /// side of the end post.
        /// </summary>
        int LGornyProfilRamy;

        /// <summary>
        /// Number of half-width sub-fields. When it differs from ilePol, each field is split in the
        /// middle by a dashed reinforcing channel.
        /// </summary>
        int ilPolMalych;

        /// <summary>
        /// Enters the lock-height formula. At 0 the term o1 + (ProfilZamek - 1) * rozstaw +
        /// ProfilZamek * szerProfilWyp + 5 evaluates to 5 - 10 + 0 + 5 = 0.
        /// </summary>
        readonly int ProfilZamek = 0;

        /// <summary>
        /// Height of the bottom infill strip without a valance; it and its 10 mm gap are taken off
        /// the infill height before the 200 mm strips are counted.
        /// </summary>
        readonly int szerTasmyH280 = 280;

        /// <summary>
        /// Half-field width, (szerPola - DRamy) / 2, so two halves plus one DRamy post fill one
        /// field; it equals szerPola when no split is made.
        /// </summary>
        double szerPolaMalego;

        /// <summary>
        /// Bottom strip height used instead of 280 when the valance is on.
        /// </summary>
        readonly int szerTasmyH140 = 140;

        /// <summary>
        /// Result of CzyRysowacZamekKlamkaBramyPrzesuwnej. When true, the first field's near
        /// channel is split around a 155 by 220 lock box, and the lock is drawn.
        /// </summary>
        bool BramaZKlamka = false;

        /// <summary>
        /// Set in LiczParametry to 1 when kierunekOtwieraniaBP is P and to -1 otherwise. With -1
        /// every length and offset flips, so the gate is drawn to the left of PktStartBrama.X.
        /// </summary>
        int wspKier = 1; //lewa = 1 prawa = -1

        public BramaPrzesuwna(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            // The return value is discarded; the count stays in ilPret, and modulo and
            // niestandardowaWysokosc are left for the drawing step.
            PoliczTasmyWypelnienia();
        }

        /// <summary>
        /// Derives every size the drawing needs from the decoded parameters; this must run before
        /// PoliczTasmyWypelnienia, which reads Hko, rozstaw and szerProfilWyp set here.
        /// </summary>
        private void LiczParametry()
        {


            // Channel width, strip height and the gap between strips give a strip pitch of rozstaw
            // + szerProfilWyp = 210.
            szerCeownik = 35;
            szerProfilWyp = 200;
            rozstaw = 10;

            // The valance flag is cleared before Hko and the strip counts are derived. The
            // Hfalbana branches here and in GetElementKonstrukcji take effect only when CzyFalbana
            // is true.
            CzyFalbana = false;
            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();
            WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Poziome();
            // So is the drawn leaf width between the front profile and the end post, and it also
            // sets the counterweight length on the next line.
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());
            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor);

            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);
            Hn = 80;

            // Ln is the full leaf length along the beam; the beam, the bottom profile and the
            // brace foot all use it.
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej();

            Ld = Ln - DRamy;

            Hd = 80;
            // Hc is the front profile height, from the top of the beam up to PktStartBrama.Y.
            Hc = H - Hn;
            // Hko is the clear height between the bottom profile and the top profile. With H =
            // 1500 and DRamy = 60, Hko = 1500 - 80 - 80 - 60 = 1280.
            Hko = H - Hn - Hd - DRamy;

            if (CzyFalbana)
            {
                Hfalbana = 100;
                // With a valance, the bottom band is the valance plus a DRamy profile below and
                // above it, and that band replaces Hd when Hko is computed.
                HDolZFalbana = Hfalbana + 2 * DRamy;
                Hko = H - Hn - HDolZFalbana - DRamy;
            }

            Lz = 200;
            LGornyProfilRamy = (int)So + DRamy + Lz;

            Hp = (H + 100);

            // The guide post section follows the drive: 80x80 for any drive other than Naped,
            // 140x140 with it.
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

            // The brace angle is atan((H - DRamy) / Lprzeciwwaga), kept in radians and degrees.
            // With H = 1500, DRamy = 60 and Lprzeciwwaga = 1440 it is atan(1) = 45 degrees.
            double pp = H - DRamy;
            KatNaciagRadiany = Math.Atan(pp / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);

            // ilePol must be set before GetIloscPolMalych, which falls back to it.
            ilePol = GetIloscPol();
            ilPolMalych = GetIloscPolMalych();

            // The leaf width, less the ilePol - 1 posts between fields, is shared equally among
            // the fields. For example, So = 3000, ilePol = 2 and DRamy = 60 give (3000 - 60) / 2 =
            // 1470, and a split field then has halves of (1470 - 60) / 2 = 705.
            szerPola = ((int)So - (ilePol - 1) * DRamy) / ilePol;

            if (ilPolMalych != ilePol)
            {
                szerPolaMalego = (szerPola - DRamy) / 2;
            }
            else
                szerPolaMalego = szerPola;
        }

        /// <summary>
        /// Two fields up to L = 4000, three above it.
        /// </summary>
        private int GetIloscPol()
        {
            if (this.L <= 4000)
                return 2;
            else
                return 3;
        }

        /// <summary>
        /// Returns 4 for 3500 &lt; L &lt;= 4000, which splits two fields, and 6 above 5500, which
        /// splits three. At or below 3500 and between 4000 and 5500 it returns ilePol, so nothing
        /// is split. For example, L = 3800 gives 2 fields and 4 halves.
        /// </summary>
        private int GetIloscPolMalych()
        {
            if (this.L > 3500 && this.L <= 4000)
                return 4;
            else if (this.L > 5500)
                return 6;
            else
                return this.ilePol;
        }
        /// <summary>
        /// Counts the 200 mm strips stacked above the bottom strip. The usable height is Hprofile,
        /// less the bottom strip and its 10 mm gap, less o1 and o1bis (20 in all). That height is
        /// divided by the 210 pitch.
        /// </summary>
        private int PoliczTasmyWypelnienia()
        {
            Hprofile = Hko;

            o1 = 5;
            o1bis = 15;

            int wysokoscNaTasmy = Hprofile;

            // Example with Hprofile = 1280: 1280 - 290 = 990, then 990 - 20 = 970, and 970 / 210 =
            // 4 with a remainder of 130.
            if (!CzyFalbana)
                wysokoscNaTasmy = Hprofile - (szerTasmyH280 + 10);
            else
                wysokoscNaTasmy = Hprofile - (szerTasmyH140 + 10);

            // The cast truncates to whole strips; the remainder is handled below.
            ilPret = (int)(((wysokoscNaTasmy - o1 - o1bis) / (rozstaw + szerProfilWyp)));

            modulo = (wysokoscNaTasmy - o1 - o1bis) % (rozstaw + szerProfilWyp);

            // A remainder of exactly 200 is one more full strip, and the height counts as
            // standard. Any other remainder, including 0, marks the height as non-standard.
            if ((dynamic)modulo == 200)
            {
                this.ilPret++;
            }
            else
                niestandardowaWysokosc = true;

            // A remainder above 10 also adds a strip, so a remainder of 130 gives ilPret = 5. A
            // remainder of 10 or less adds none, and the offset t instead makes the bottom strip
            // taller.
            if ((dynamic)modulo > 10 && (dynamic)modulo != 200)
                this.ilPret++;

            return this.ilPret;
        }

        /// <summary>
        /// The dictionary values are stored before validation, so a rejected gate still reports its
        /// strip count and real width. It then carries only what RysujDoIndywidualnegoOpracowania
        /// returns.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ElementKonstrukcji();

            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.IlePretow, ilPret);
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.PretyDodatkowe, 1);
            // The reported real width is So plus the front profile width Lc.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, So + Lc);

            if (!SprawdzPoprawnosc(ref elemBP))
            {
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }

            // Carrying beam: full length Ln, Hn = 80 tall, with its lower edge at PktStartBrama.Y
            // + H.
            ProfilRamy rama = new ProfilNosny
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "80x80",
                DlugoscProfil = Ln * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hn,
                YDolnejKrawedzi = PktStartBrama.Y + H
            };
            elemBP.AddToList(rama);

            // Front profile: Lc wide, standing on the beam and reaching PktStartBrama.Y, so the
            // infill starts at X + Lc.
            ProfilRamy profilCzolowy = new ProfilCzolowy
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "60x40x3.0",
                DlugoscProfil = Hc,
                RysowacWypelnienie = true,
                SzerokoscProfil = Lc * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn
            };
            elemBP.AddToList(profilCzolowy);

            ProfilRamy profilDolny;

            if (CzyFalbana)
            {
                // Valance variant. One profile sits on the beam and a second sits DRamy + Hfalbana
                // higher, bracketing the valance band. A 220-long post closes the band at the far
                // end of Ln.
                ProfilRamyPoziomy profilDolny1 = new ProfilDolny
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
                elemBP.AddToList(profilDolny1);


                ProfilRamyPoziomy profilDolny2 = new ProfilDolny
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
                elemBP.AddToList(profilDolny2);

                ProfilRamyPionowy profilDolny3 = new ProfilRamyPionowy
                {
                    XWstaw = wspKier == 1 ? PktStartBrama.X + Ln - DRamy : PktStartBrama.X - Ln,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = 220,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
                    CiecieGora = wspKier == 1 ? SposobCiecieProfiliPionowych.Lewo : SposobCiecieProfiliPionowych.Prawo,
                    CiecieGoraWartosc = wspKier == 1 ? DRamy : -1 * DRamy,
                    CiecieDol = wspKier == 1 ? SposobCiecieProfiliPionowych.Lewo : SposobCiecieProfiliPionowych.Prawo,
                    CiecieDolWartosc = DRamy
                };
                elemBP.AddToList(profilDolny3);
            }
            else
            {
                // Plain variant: a single Hd-tall bottom profile from the front profile to the
                // leaf end.
                profilDolny = new ProfilDolny
                {
                    XWstaw = PktStartBrama.X + Lc * wspKier,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = Hd,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn
                };
                elemBP.AddToList(profilDolny);

            }

            // End post at X + Lc + So, standing on the bottom band (Hd, or the valance band), Hko
            // tall.
            ProfilRamy profilKoncowy = new ProfilKoncowy
            {
                XWstaw = PktStartBrama.X + (Lc + (int)So) * wspKier,
                PrzekrojProfil = "60x60x3.0",
                DlugoscProfil = Hko,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana
            };
            elemBP.AddToList(profilKoncowy);

            // Its lower edge at PktStartBrama.Y + DRamy is the upper limit for Hko and for the
            // upper lock channel.
            ProfilRamy profilGorny = new ProfilGorny
            {
                XWstaw = PktStartBrama.X + Lc * wspKier,
                PrzekrojProfil = "60x60x3.0",
                DlugoscProfil = LGornyProfilRamy * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktStartBrama.Y + DRamy
            };
            elemBP.AddToList(profilGorny);

            // Brace from the leaf end at X + Ln, on the bottom band, up to the top profile just
            // past the end post at X + Lc + DRamy + So, with the angle from LiczParametry.
            ProfilRamy profilNaciag = new ProfilNaciag
            {
                XWstaw = PktStartBrama.X + Ln * wspKier,
                PrzekrojProfil = "60x60x3.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - 2 * DRamy - Hfalbana,
                Xgora = PktStartBrama.X + (Lc + DRamy + (int)So) * wspKier,
                Ygora = PktStartBrama.Y + DRamy,
                katNaciag = KatNaciagRadiany,
                wspK = wspKier
            };
            elemBP.AddToList(profilNaciag);

            if (ilePol > 1)
            {
                // The first post sits one field width past the front profile, and each later post
                // one field plus DRamy further. With szerPola 1470 and DRamy 60, the posts are at
                // Lc + 1470 and then Lc + 3000.
                double xx = PktStartBrama.X + (Lc + szerPola) * wspKier;
                // The loop places a post between adjacent fields. With ilePol fields it draws
                // ilePol - 1 posts, since the leaf end already has its end post.
                for (int i = 0; i < ilePol - 1; i++)
                {
                    ProfilRamy profilPionowy = new ProfilRamyPionowyWzmacniajacy
                    {
                        XWstaw = xx,
                        DlugoscProfil = Hko,
                        PrzekrojProfil = "60x60x3.0",
                        RysowacWypelnienie = true,
                        SzerokoscProfil = DRamy * wspKier,
                        YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana
                    };
                    elemBP.AddToList(profilPionowy);
                    xx += szerPola * wspKier + ((DRamy * wspKier));
                }

            }

            // Half-field positions start mid-first-field and step by szerPolaMalego + DRamy. With
            // halves of 705 and DRamy 60 they fall at Lc + 705, 1470, 2235 and 3000. Even indices
            // land mid-field; odd ones fall on the posts and end post already drawn, so only even
            // indices get a dashed channel.
            double ixf = PktStartBrama.X + wspKier * (Lc + szerPolaMalego);

            for (int i = 0; i < ilPolMalych; i++)
            {
                if (ilPolMalych != ilePol && i % 2 == 0)
                {
                    ProfilRamyPionowy profilCeownikWzm = new CeownikWzmacniajacyPionowy
                    {
                        XWstaw = ixf,
                        YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                        PrzekrojProfil = "60x20x3.0",
                        SzerokoscProfil = wspKier * DRamy,
                        DlugoscProfil = Hprofile,
                        RysowacWypelnienie = true,
                        RysujPrzerywana = true

                    };
                    elemBP.AddToList(profilCeownikWzm);
                }

                // With a valance, each half field gets a 100-long post at ixf and a valance
                // filling the szerPolaMalego on its near side. The valance is drawn left to right
                // only when wspKier is 1.
                if (CzyFalbana)
                {
                    ProfilRamyPionowy profilFalbana = new ProfilRamyPionowy
                    {
                        XWstaw = ixf,
                        YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy,
                        PrzekrojProfil = "60x60x3.0",
                        SzerokoscProfil = wspKier * DRamy,
                        DlugoscProfil = 100,
                        RysowacWypelnienie = true

                    };
                    elemBP.AddToList(profilFalbana);

                    Falbana falbana = new Falbana
                    {
                        XWstaw = ixf - wspKier * szerPolaMalego,
                        YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy,
                        DostepnaPrzestrzenNaFalbane = szerPolaMalego,
                        WysokoscFalbany = this.Hfalbana,
                        RysujOdLewejDoPrawej = this.wspKier == 1 ? true : false
                    };
                    elemBP.AddToList(falbana);
                }

                ixf += wspKier * (DRamy + szerPolaMalego);
            }

            // xwsTemp is the bottom strip's height correction. It stays 0 until the first strip of
            // a field copies t into it.
            double xwsTemp = 0;
            double t = 0;

            // t is the vertical offset for a non-standard height. It is 10 + remainder when the
            // remainder is 10 or less, and otherwise -(200 - remainder). A remainder of 130 gives
            // -70, which moves the strips 70 down; a remainder of 5 gives 15.
            if(niestandardowaWysokosc)
            {
                t = 10 + (dynamic)this.modulo;

                xwsTemp = 0;

                if ((dynamic)this.modulo > 10)
                    t = -(szerProfilWyp - (dynamic)this.modulo);
            }

            double tasmaWypYWst = 0;
            double tasmaWypXWst = 0;
            int ilCeown = 0;
            if (this.BramaZKlamka)
            {
                tasmaWypXWst = PktStartBrama.X + wspKier * Lc;
                tasmaWypYWst = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd - szerTasmyH280 - o1 : PktStartBrama.Y + H - Hn - HDolZFalbana - szerTasmyH140 - o1;
                // The ProfilZamek term is 0 and xwsTemp is still 0, so the result is base - 285 -
                // t, where base is PktStartBrama.Y + H - Hn - Hd. That is the bottom strip's top
                // edge: base - 285 without the offset, or base - 215 with t = -70.
                tasmaWypYWst = tasmaWypYWst - (o1 + (ProfilZamek - 1) * rozstaw + ProfilZamek * szerProfilWyp + 5) + xwsTemp - t;

                // The box is then moved up by ilCeown strip pitches of 210. ilPret of 4 or more
                // gives 2, 3 gives 1, and 2 gives 0. An ilPret of 1 gives -1, which moves the box
                // down into the bottom strip and selects the notched outline further on.
                ilCeown = this.ilPret <= 4 ? this.ilPret - 2 : 2;
                tasmaWypYWst -= ilCeown * 210;

                // The box is 155 wide and 220 tall: two 20-wide rails 200 apart, plus a 20-wide
                // upright, with their cut ends set to match.
                ProfilRamy profilRamaPoziom1 = new ProfilRamyPoziomy
                {
                    XWstaw = tasmaWypXWst,
                    YDolnejKrawedzi = tasmaWypYWst,
                    DlugoscProfil = wspKier * 155,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = 20,
                    PrzekrojProfil = "60x40x2.0",
                    CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
                    CieciePrawoWartosc = wspKier * 20
                };
                elemBP.AddToList(profilRamaPoziom1);

                ProfilRamy profilRamaPoziom2 = new ProfilRamyPoziomy
                {
                    XWstaw = tasmaWypXWst,
                    YDolnejKrawedzi = tasmaWypYWst - 220 + 20,
                    DlugoscProfil = wspKier * 155,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = 20,
                    PrzekrojProfil = "60x40x2.0",
                    CieciePrawo = SposobCieciaProfiliPoziomych.Dolem,
                    CieciePrawoWartosc = wspKier * 20
                };
                elemBP.AddToList(profilRamaPoziom2);

                // The upright lands at the far end of the 155 span in both directions, because its
                // width stays positive.
                ProfilRamy profilRamaPion = new ProfilRamyPionowy
                {
                    XWstaw = wspKier == 1 ? tasmaWypXWst + 155 - 20 : tasmaWypXWst + wspKier * 155,
                    YDolnejKrawedzi = tasmaWypYWst,
                    DlugoscProfil = 220,
                    SzerokoscProfil = 20,
                    PrzekrojProfil = "60x40x2.0",
                    RysowacWypelnienie = true,
                    CiecieGora = wspKier == 1 ? SposobCiecieProfiliPionowych.Lewo : SposobCiecieProfiliPionowych.Prawo,
                    CiecieGoraWartosc = wspKier * 20,
                    CiecieDol = wspKier == 1 ? SposobCiecieProfiliPionowych.Lewo : SposobCiecieProfiliPionowych.Prawo,
                    CiecieDolWartosc = 20
                };
                elemBP.AddToList(profilRamaPion);
            }

            // Channels are drawn with a positive width, so for wspKier -1 the start moves a
            // further 35 left to keep the channel against the front profile.
            double cww;
            if (wspKier == 1)
                cww = PktStartBrama.X + wspKier * Lc;
            else
                cww = PktStartBrama.X + wspKier * (Lc + szerCeownik);

            for (int c = 0; c < ilePol; c++)
            {
                // Without a handle, and in every field after the first, the near channel runs the
                // full infill height. In the first field of a gate with a handle, it is split
                // around the lock box.
                if (!BramaZKlamka || c > 0)
                {
                    CeownikWypelnieniaPionowy ceownikWypelnieniaPionowy2 = new CeownikWypelnieniaPionowy
                    {
                        XWstaw = cww,
                        YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = Hprofile,
                        DlugoscRzeczywista = Hprofile,
                        RysowacWypelnienie = true
                    };
                    elemBP.AddToList(ceownikWypelnieniaPionowy2);
                }
                else
                {
                    double yCeownika = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana;

                    // The lower part runs from the infill base to the box's lower edge. A 220-long
                    // lock channel sits 155 further in. The upper part runs from the box top to
                    // PktWstaw.Y + DRamy.
                    CeownikWypelnieniaPionowy ceownikDolny = new CeownikWypelnieniaPionowy
                    {
                        XWstaw = cww,
                        YDolnejKrawedzi = yCeownika,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = yCeownika - tasmaWypYWst,
                        DlugoscRzeczywista = yCeownika - tasmaWypYWst,
                        RysowacWypelnienie = true
                    };
                    elemBP.AddToList(ceownikDolny);

                    CeownikWypelnieniaPionowy ceownikZamka = new CeownikWypelnieniaPionowy
                    {
                        XWstaw = cww + wspKier * 155,
                        YDolnejKrawedzi = tasmaWypYWst,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = 220,
                        DlugoscRzeczywista = 220,
                        RysowacWypelnienie = true
                    };
                    elemBP.AddToList(ceownikZamka);

                    CeownikWypelnieniaPionowy ceownikGorny = new CeownikWypelnieniaPionowy
                    {
                        XWstaw = cww,
                        YDolnejKrawedzi = tasmaWypYWst - 220,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = tasmaWypYWst - (PktWstaw.Y + DRamy) - 220,
                        DlugoscRzeczywista = tasmaWypYWst - (PktWstaw.Y + DRamy) - 220,
                        RysowacWypelnienie = true
                    };
                    elemBP.AddToList(ceownikGorny);
                }

                // The far channel's outer edge meets the field end, szerPola from cww.
                CeownikWypelnieniaPionowy ceownikWypelnieniaPionowy = new CeownikWypelnieniaPionowy
                {
                    XWstaw = cww + wspKier * (szerPola - szerCeownik),
                    YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                    Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                    SzerokoscRys = szerCeownik,
                    DlugoscRys = Hprofile,
                    DlugoscRzeczywista = Hprofile,
                    RysowacWypelnienie = true
                };
                elemBP.AddToList(ceownikWypelnieniaPionowy);

                double wys = 0;
                double szer = 0;
                double xws = 0;
                double xwsTmp = 0;

                // Strips are laid bottom-up: strip 0 sits o1 plus one gap above the bottom strip,
                // and each later strip is 210 higher (smaller Y). A strip spans szer = szerPola -
                // 70 between the channels (1470 gives 1400). Its real length wyd adds
                // wsuniecieProfliWyp at both ends.
                for (int i = 0; i < ilPret; i++)
                {
                    if (i == 0)
                    {
                        wys = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd - szerTasmyH280 - rozstaw : PktStartBrama.Y + H - Hn - HDolZFalbana - szerTasmyH140 - rozstaw;
                        wys -= o1;
                    }
                    else
                    {
                        wys -= rozstaw + szerProfilWyp;
                    }

                    szer = szerPola - 2 * szerCeownik;

                    var wyd = szer + 2 * wsuniecieProfliWyp;
                    if (wspKier == 1)
                        xws = cww + szerCeownik;
                    else
                        xws = cww;

                    int tasmaOffset = 0;
                    // Under manual drive, in the first field, the strip whose index equals ilCeown
                    // lies beside the lock box, so it starts 155 further in and is 155 shorter.
                    if (NapedBramy == RodzajNapeduBramy.Reczna && i == ilCeown && c == 0)
                    {
                        tasmaOffset = wspKier * 155;
                    }

                    // t is recomputed for each strip because the first strip clears it after
                    // passing it to the bottom strip, so all 200 strips of a field share one
                    // shift.
                    if (niestandardowaWysokosc)
                    {
                        t = 10 + (dynamic)this.modulo;

                        xwsTemp = 0;

                        if ((dynamic)this.modulo > 10)
                            t = -(szerProfilWyp - (dynamic)this.modulo);
                    }

                    Tasma tasma;
                    // Grey only when a channel colour is set and differs from the product colour.
                    // All strips are grey when ilPret + 1 equals IloscCeownikow; otherwise only
                    // the IloscCeownikow strips just under the top one. For example, ilPret 5 with
                    // IloscCeownikow 2 greys i = 2 and 3.
                    if (KolorCeownikow != "Brak")
                    {
                        if(KolorWyrobu != KolorCeownikow && ilPret + 1 == IloscCeownikow)
                        {
                            tasma = new Tasma
                            {
                                XWstaw = xws + tasmaOffset,
                                YDolnejKrawedzi = wys - t,
                                DlugoscKszt = wspKier * szer - tasmaOffset,
                                DlugoscRzeczywista = wyd,
                                Przekroj = "taśma h=200",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWyp,
                                Kolor = Brushes.DarkGray
                            };
                        }
                        else if(KolorWyrobu != KolorCeownikow && i > (ilPret - 2 - IloscCeownikow) && i < (ilPret - 1))
                        {
                            tasma = new Tasma
                            {
                                XWstaw = xws + tasmaOffset,
                                YDolnejKrawedzi = wys - t,
                                DlugoscKszt = wspKier * szer - tasmaOffset,
                                DlugoscRzeczywista = wyd,
                                Przekroj = "taśma h=200",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWyp,
                                Kolor = Brushes.DarkGray
                            };
                        }
                        else
                        {
                            tasma = new Tasma
                            {
                                XWstaw = xws + tasmaOffset,
                                YDolnejKrawedzi = wys - t,
                                DlugoscKszt = wspKier * szer - tasmaOffset,
                                DlugoscRzeczywista = wyd,
                                Przekroj = "taśma h=200",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWyp
                            };
                        }
                       
                    }
                    else
                    {
                        tasma = new Tasma
                        {
                            XWstaw = xws + tasmaOffset,
                            YDolnejKrawedzi = wys - t,
                            DlugoscKszt = wspKier * szer - tasmaOffset,
                            DlugoscRzeczywista = wyd,
                            Przekroj = "taśma h=200",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp
                        };
                    }
                    
                    elemBP.AddToList(tasma);

                    // The bottom strip is added after strip 0. Its lower edge, wys +
                    // szerPierwszejTasmy + rozstaw, comes to base - 5 when there is no offset.
                    if (i == 0)
                    {

                        int szerPierwszejTasmy = 0;
                        if (!CzyFalbana)
                            szerPierwszejTasmy = szerTasmyH280;
                        else
                            szerPierwszejTasmy = szerTasmyH140;

                        // The first strip's offset is passed on to the bottom strip's height
                        // (szerPierwszejTasmy + xwsTemp), so that strip absorbs the non-standard
                        // remainder. t is then cleared, so the bottom strip sits directly on the frame.
                        xwsTemp = t;
                        t = 0;

                        List<Linia> lin = new List<Linia>();
                        // When ilCeown is -1 the lock box overlaps the bottom strip. Under manual
                        // drive in the first field, the strip then gets an L-shaped outline that
                        // leaves out a 155-wide corner between tasmaWypYWst and the strip's top
                        // edge. Otherwise the list stays empty.
                        if (NapedBramy == RodzajNapeduBramy.Reczna && c == 0 && ilCeown == -1)
                        {

                            var p1 = new Point(xws, wys + szerPierwszejTasmy + rozstaw);
                            var p2 = new Point(xws, tasmaWypYWst);
                            var p3 = new Point(xws + wspKier * 155, tasmaWypYWst);
                            var p4 = new Point(xws + wspKier * 155, wys + rozstaw);
                            var p5 = new Point(xws + wspKier * szer, wys + rozstaw);
                            var p6 = new Point(xws + wspKier * szer, wys + szerPierwszejTasmy + rozstaw);


                            Linia l1 = new Linia(p1, p2);
                            lin.Add(l1);

                            Linia l2 = new Linia(p2, p3);
                            lin.Add(l2);

                            Linia l3 = new Linia(p3, p4);
                            lin.Add(l3);

                            Linia l4 = new Linia(p4, p5);
                            lin.Add(l4);

                            Linia l5 = new Linia(p5, p6);
                            lin.Add(l5);

                            Linia l6 = new Linia(p6, p1);
                            lin.Add(l6);
                        }

                        // Grey when the colours differ and ilPret is no more than IloscCeownikow.
                        // Its height includes xwsTemp, so with t = -70 it is 210.
                        if(KolorWyrobu != KolorCeownikow && ilPret <= IloscCeownikow)
                        {
                            tasma = new Tasma(lin)
                            {
                                XWstaw = xws,
                                YDolnejKrawedzi = wys + szerPierwszejTasmy + rozstaw - t,
                                DlugoscKszt = wspKier * szer,
                                DlugoscRzeczywista = wyd,
                                Przekroj = "taśma h=280",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerPierwszejTasmy + xwsTemp,
                                Kolor = Brushes.DarkGray
                            };
                        }
                        else
                        {
                            tasma = new Tasma(lin)
                            {
                                XWstaw = xws,
                                YDolnejKrawedzi = wys + szerPierwszejTasmy + rozstaw - t,
                                DlugoscKszt = wspKier * szer,
                                DlugoscRzeczywista = wyd,
                                Przekroj = "taśma h=280",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerPierwszejTasmy + xwsTemp
                            };
                        }
                        elemBP.AddToList(tasma);
                    }
                }
                // Move to the next field: one field plus the DRamy post.
                cww += wspKier * (szerPola + DRamy);
            }

            if (BramaZKlamka)
            {
                // The lock goes 90 below the box top (tasmaWypYWst - 220 + 90) and is placed on
                // the right when the gate is mirrored.
                Zamek zamekBramy = new Zamek
                {
                    czyElektrozaczep = CzyElektrozaczep,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = wspKier == 1 ? false : true,
                    pktWstawienia = new Point(tasmaWypXWst, tasmaWypYWst - 220 + 90),
                    ZamekBramyPrzesuwnej = true
                };
                elemBP.AddToList(zamekBramy);
            }

            // The catcher is drawn only with the front approach and a lock. When the opening
            // direction is P it is placed 20 mm, its own width, outside the leaf start.
            if (NajazdBP == Najazd.OdCzola && zamek != RodzajZamka.brak)
            {
                // The catcher shares the lock's Y and is 185 tall.
                ChwytakBramyPS chwytak = new ChwytakBramyPS
                {
                    pktWstawienia = new Point(kierunekOtwieraniaBP == KierunekOtwieraniaBP.P ? PktStartBrama.X - 20 : PktStartBrama.X,
                    tasmaWypYWst - 220 + 90),
                    SzerChwytak = 20,
                    WysChwytak = 185
                };
                elemBP.AddToList(chwytak);
            }

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                Konstrukcje.Pozostale.SkrzynkaNaListy skrzynkaNaListy =
                    new Konstrukcje.Pozostale.SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                double xc, yDolnejKrawedzi;
                // Gates up to H = 1570 put the mailbox's Y at PktWstaw.Y + DRamy. Taller gates use
                // PktWstaw.Y + H - 1125, less the box height.
                if (H <= 1570)
                {
                    xc = PktWstaw.Y + DRamy;
                    yDolnejKrawedzi = xc;
                }
                else
                {
                    xc = PktWstaw.Y + H - 1125 - skrzynkaNaListy.GetWysokoscSkrzynki;
                    yDolnejKrawedzi = xc;
                }
                yDolnejKrawedzi = xc;
                // X comes from WyznaczXPolozeniaSkrzynka over the leaf width So, starting DRamy
                // past PktStartBrama.X in the opening direction.
                double po = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier * DRamy,
                    skrzynkaNaListy.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy);

                skrzynkaNaListy.pktWstawienia = new Point(po, yDolnejKrawedzi);
                skrzynkaNaListy.TekstWarstwaJezykowa = this.StringSkrzynkaPocztowa;
                elemBP.AddToList(skrzynkaNaListy);
            }
            return elemBP;
        }
    }
}
