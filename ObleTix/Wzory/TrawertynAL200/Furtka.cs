/*
 * Builds a Konstrukcje.ElementKonstrukcji for the Furtka element type as a list of positioned
 * parts. These are two frame profiles with end caps, a bottom profile, two inner vertical
 * profiles, a stack of horizontal infill sections, top and bottom Zawias objects and a Zamek, plus
 * optional channels, an Antaba, a cover and a letter box. The constructor decodes the XML, then
 * LiczParametry fixes sizes, remaps the mounting type and derives the opening width So and lock
 * height Hk, and only then are the infill counts computed. GetElementKonstrukcji reads all of that
 * shared state, and the opening direction decides which side gets the 180-wide profile and which
 * the 80-wide one. Y grows downward: PktWstaw.Y is the top edge and PktWstaw.Y + H the bottom
 * edge.
 */
using System.Windows;
using System.Windows.Media;
using System.Xml.Linq;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;

namespace ObleTix.Wzory.TrawertynAL200
{
    public class Furtka : TrawertynAL200Main
    {
        /// <summary>
        /// Replaced by a new instance on every GetElementKonstrukcji call and passed by ref to
        /// SprawdzPoprawnosc before parts are added.
        /// </summary>
        private Konstrukcje.ElementKonstrukcji elemFurtka;
        /// <summary>
        /// Set by LiczParametry when the decoded mounting type is slupekMurkowy; that type is
        /// overwritten there, so after LiczParametry only this flag still carries it.
        /// </summary>
        private bool slupekMurkowy;
        /// <summary>
        /// Distance of the bottom hinge point above the bottom edge (PktWstaw.Y + H).
        /// </summary>
        private int odsuniecieZawiasDolny;
        /// <summary>
        /// Distance of the top hinge point below the top edge (PktWstaw.Y).
        /// </summary>
        private int odsuniecieZawiasGorny;
        /// <summary>
        /// Widths of the two frame profiles, 80 and 180, set in LiczParametry; both are subtracted
        /// from L to get So.
        /// </summary>
        private int DRamyProfiPrzyKlamce;
        private int DRamyProfiPrzyZawiasie;
        /// <summary>
        /// Cap heights for the left and right frame profiles, filled per opening direction from the
        /// base class's wysZaslepProfilOdZawias and wysZaslepProfilOdKlam.
        /// </summary>
        private double wysokoscZaslepkiProfilLewy;
        private double wysokoscZaslepkiProfilPrawy;
        /// <summary>
        /// Added to both DZawias and DZamek, and used as the width of the channels drawn at each
        /// outer edge.
        /// </summary>
        private readonly int slupekMurkowySzer = 40;
        /// <summary>
        /// Used together with przesuniecieMaskownicyX for the cover and the lock and handle X
        /// positions.
        /// </summary>
        private readonly int szerokoscMaskownicyZderzaka = 60;
        private readonly double przesuniecieMaskownicyX = 2;
        private readonly Brush kolorAntaby = Brushes.Gray;
        private readonly int przesuniecieZamkaX = 20;

        /// <summary>
        /// LiczParametry sets rozstaw, which PoliczProfileWypelnienia passes on, so the counts must
        /// be taken after it; the helper runs twice, once per tuple item.
        /// </summary>
        public Furtka(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            ilPret = PoliczProfileWypelnienia().Item1;
            ilPretNiestandardowych = PoliczProfileWypelnienia().Item2;
        }


        /// <summary>
        /// Sets the fixed profile sizes, remaps the mounting type, and derives the end clearances
        /// DZawias and DZamek, the opening width So and the lock height Hk used by
        /// GetElementKonstrukcji.
        /// </summary>
        private void LiczParametry()
        {
            szerokoscProfilu = 40;
            odsunYDol = 5;
            odsunYGora = 5;
            odstepMiedzyProfilemPierwszymDrugim = 20;
            szerProfilWyp = 200;
            rozstaw = 20;

            // Runs before the remapping below, so it sees the mounting type as decoded.
            WyznaczRodzajZawiasowFurtkaWzoryPoziome();

            DRamy = 180;
            DRamyProfiPrzyZawiasie = 180;
            DRamyProfiPrzyKlamce = 80;
            // DRamyDol is the bottom profile height; every infill and inner-profile Y position is
            // measured up from PktWstaw.Y + H - DRamyDol.
            DRamyDol = DRamy;

            // These ifs run in sequence, so a slupekMurkowy input becomes zawiasy180 and then at
            // once zawiasyTrzpieniowe; zawiasy180 never survives this method.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.slupekMurkowy)
            {
                slupekMurkowy = true;
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasy180;
            }

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpieniowe;
            }

            // Tested after the earlier remaps, so whatever type is set at this point becomes
            // zawiasyTrzpienioweWklejane when the hinge direction is NaUlice.
            if (GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180() == Konstrukcje.PozostaleKonstrukcja.Zawias.KierunkiOtwierania.NaUlice)
            {
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpienioweWklejane;
            }

            DZawias = GetPrzestrzenNaZawias();
            // Only the L_UL and P_UL directions keep the clearance from GetPrzestrzenNaZawias;
            // every other direction uses a fixed 30.
            if (kierunekOtwierania != KierunekOtwieraniaFurtka.L_UL &&
                kierunekOtwierania != KierunekOtwieraniaFurtka.P_UL)
            {
                DZawias = 30;
            }
            DZamek = GetPrzestrzenNaZderzakFurtka();
            // With the flag set, both end clearances grow by 40, which narrows So by 80.
            if (slupekMurkowy)
            {
                DZawias += slupekMurkowySzer;
                DZamek += slupekMurkowySzer;
            }

            // So is the width between the two frame profiles; for example L = 1000, DZawias = 30
            // and DZamek = 60 give So = 1000 - (60 + 30 + 180 + 80) = 650.
            So = L - (DZamek + DZawias + DRamyProfiPrzyZawiasie + DRamyProfiPrzyKlamce);

            // Each infill section reaches this far into the inner profile on both sides, so its
            // real length is 60 more than its drawn length.
            wsuniecieProfliWyp = 30;
            odsuniecieZawiasDolny = 185;
            odsuniecieZawiasGorny = 180;

            // Hk is the lock height above the bottom edge: up to H = 1210 it equals H - 270 (H =
            // 1000 gives 730), between 1210 and 1690 it is 1020, and from 1690 on it is 1110.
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
                Hk = 1110;
            }
        }

        /// <summary>
        /// Item1 is the count of standard infill sections and Item2 the count of non-standard ones
        /// for the current rozstaw.
        /// </summary>
        private (int, int) PoliczProfileWypelnienia()
        {
            return PoliczTrawertynALU(rozstaw, TypElementu.Furtka); ;
        }

        /// <summary>
        /// Records the infill count, validates, then adds parts in a fixed order. The left frame
        /// profile starts at wstawAbs with width c, the opening So follows, and the right profile
        /// of width k sits edge to edge after it.
        /// </summary>
        public override Konstrukcje.ElementKonstrukcji GetElementKonstrukcji()
        {
            // c and k are the left and right frame profile widths and l is the pier offset; all
            // stay 0 when the direction matches none of the four tested values.
            var c = 0;
            var k = 0;
            var l = 0;
            elemFurtka = new Konstrukcje.ElementKonstrukcji();

            // The non-standard count is recorded only when there is no standard count but a
            // non-standard one exists.
            if (ilPret == 0 && ilPretNiestandardowych != 0)
            {
                DodajWartoscDoSlownikaZmienneElementy(elemFurtka, ZmienneElementy.IlePretow, ilPretNiestandardowych);
            }
            else
            {
                DodajWartoscDoSlownikaZmienneElementy(elemFurtka, ZmienneElementy.IlePretow, ilPret);
            }

            // On a failed check only the RysujDoIndywidualnegoOpracowania primitives are added,
            // and the element carrying the error code is returned without any parts.
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }

            if (slupekMurkowy)
            {
                l = slupekMurkowySzer;
            }

            // Left edge of the left frame profile: it sits after the hinge clearance for P_PO and
            // L_UL and after the lock clearance for L_PO and P_UL.
            var wstawAbs = PktWstaw.X;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                wstawAbs = PktWstaw.X + DZawias;
                c = DRamy;
                k = DRamyProfiPrzyKlamce;

                wysokoscZaslepkiProfilLewy = wysZaslepProfilOdZawias;
                wysokoscZaslepkiProfilPrawy = wysZaslepProfilOdKlam;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO ||
                     kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                wstawAbs = PktWstaw.X + DZamek;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    // Shifts right by the 20 width of the channels drawn at each outer edge below.
                    wstawAbs += 20.0;
                }

                c = DRamyProfiPrzyKlamce;
                k = DRamy;

                wysokoscZaslepkiProfilLewy = wysZaslepProfilOdKlam;
                wysokoscZaslepkiProfilPrawy = wysZaslepProfilOdZawias;
            }

            // Channels 20 wide at both outer edges, spanning the full height H.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                var ceownikLewy = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };

                elemFurtka.AddToList(ceownikLewy);

                var ceownikPrawy = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 20.0,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(ceownikPrawy);
            }

            var zawiasGorny = new Point();
            var zawiasDolny = new Point();
            var zawiasyPrawe = false;
            // Hinges go at the left outer edge for P_PO and L_UL and at the right outer edge
            // (PktWstaw.X + L) for L_PO and P_UL, moved 40 inward when the pier flag is set.
            var xDoZawiasow = PktWstaw.X;

            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                if (slupekMurkowy)
                {
                    xDoZawiasow += 40;
                }
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    xDoZawiasow += DZawias;
                }
            }

            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO ||
                       kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                xDoZawiasow = PktWstaw.X + L;
                if (slupekMurkowy)
                {
                    xDoZawiasow -= 40;
                }
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    xDoZawiasow -= DZawias;
                }
                zawiasyPrawe = true;
            }

            // The top hinge sits 180 below the top edge and the bottom hinge 185 above the bottom
            // edge; with H = 1500 and PktWstaw.Y = 0 they are at Y = 180 and Y = 1315.
            zawiasGorny = new Point(xDoZawiasow, PktWstaw.Y + odsuniecieZawiasGorny);
            zawiasDolny = new Point(xDoZawiasow, PktWstaw.Y + H - odsuniecieZawiasDolny);

            var zawiasyGorna = new Zawias
            {
                pktWstawienia = zawiasGorny,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawiasyPrawe,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180()
            };
            elemFurtka.AddToList(zawiasyGorna);

            var zawiasyDolna = new Zawias
            {
                pktWstawienia = zawiasDolny,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawiasyPrawe,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180()
            };
            elemFurtka.AddToList(zawiasyDolna);

            // Anchors are added at both hinge points only for zawiasyWklejane.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                var kotwaGorna = new Kotwa
                {
                    PktWstawienia = zawiasGorny,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawiasyPrawe,
                };
                elemFurtka.AddToList(kotwaGorna);

                var kotwaDolna = new Kotwa
                {
                    PktWstawienia = zawiasDolny,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawiasyPrawe,
                };
                elemFurtka.AddToList(kotwaDolna);
            }

            // Profil lewy

            var lewyProfil = new Konstrukcje.Rama.ProfilLewy
            {
                XWstaw = wstawAbs,
                DlugoscProfil = H,
                SzerokoscProfil = c,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = c == DRamy ? "180x40x2.5" : "80x40x2.0"
            };

            // The section string depends on whether the width equals DRamy. The cap is centred on
            // the profile's top edge at X = wstawAbs + c / 2.
            var lewyProfilZaslepka = new Konstrukcje.Pozostale.ZakonczeniePreta(
                new Point(wstawAbs + c / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = c,
                wysokoscParametryczna = wysokoscZaslepkiProfilLewy
            };

            // WybierzZakonczeniePreta returns the object to draw, so the variable is reassigned
            // before it is added.
            lewyProfilZaslepka = lewyProfilZaslepka.WybierzZakonczeniePreta();

            elemFurtka.AddToList(lewyProfil);
            elemFurtka.AddToList(lewyProfilZaslepka);

            // Profil prawy

            var prawyProfil = new Konstrukcje.Rama.ProfilPrawy
            {
                XWstaw = wstawAbs + c + So,
                DlugoscProfil = H,
                SzerokoscProfil = k,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = k == DRamy ? "180x40x2.5" : "80x40x2.0"
            };

            // Centred on the right profile, whose left edge is wstawAbs + c + So.
            var prawyProfilZaslepka = new Konstrukcje.Pozostale.ZakonczeniePreta(
                    new Point(wstawAbs + c + So + k / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = k,
                wysokoscParametryczna = wysokoscZaslepkiProfilPrawy
            };

            prawyProfilZaslepka = prawyProfilZaslepka.WybierzZakonczeniePreta();

            elemFurtka.AddToList(prawyProfil);
            elemFurtka.AddToList(prawyProfilZaslepka);

            // Profil dolny

            var profilDolny = new Konstrukcje.Rama.ProfilDolny
            {
                XWstaw = wstawAbs + c,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyDol,
                YDolnejKrawedzi = PktWstaw.Y + H
            };

            // Spans the full opening So between the frame profiles, with height DRamyDol.
            elemFurtka.AddToList(profilDolny);

            // Profil lewy wypelnienie

            var ceownikWypelnieniaLewy = new Konstrukcje.Wypelnienie.CeownikWypelnieniaPionowy
            {
                XWstaw = wstawAbs + c,
                YDolnejKrawedzi = PktWstaw.Y + H - DRamyDol,
                Przekroj = "Profil 40x40",
                SzerokoscRys = szerokoscProfilu,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true
            };

            // This cap and the matching one on the right use wysZaslepProfilWypel as their height,
            // not the frame profile values.
            var lewyProfilWyp = new Konstrukcje.Pozostale.ZakonczeniePreta(
                new Point(wstawAbs + c + szerokoscProfilu / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = szerokoscProfilu,
                wysokoscParametryczna = wysZaslepProfilWypel
            };
            lewyProfilWyp = lewyProfilWyp.WybierzZakonczeniePreta();

            // The inner profile sits flush against the left frame profile, and its bottom rests on
            // the top of the bottom profile.
            elemFurtka.AddToList(ceownikWypelnieniaLewy);
            elemFurtka.AddToList(lewyProfilWyp);

            // Profil prawy wypelnienie

            var ceownikWypelnieniaPrawy = new Konstrukcje.Wypelnienie.CeownikWypelnieniaPionowy
            {
                XWstaw = wstawAbs + c + So - szerokoscProfilu,
                YDolnejKrawedzi = PktWstaw.Y + H - DRamyDol,
                Przekroj = "Profil 40x40",
                SzerokoscRys = szerokoscProfilu,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true
            };

            // Centred on the inner right profile, which ends flush against the right frame profile
            // at wstawAbs + c + So.
            var prawyProfilWyp = new Konstrukcje.Pozostale.ZakonczeniePreta(
                    new Point(wstawAbs + c + So - szerokoscProfilu / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = szerokoscProfilu,
                wysokoscParametryczna = wysZaslepProfilWypel
            };

            prawyProfilWyp = prawyProfilWyp.WybierzZakonczeniePreta();

            elemFurtka.AddToList(ceownikWypelnieniaPrawy);
            elemFurtka.AddToList(prawyProfilWyp);

            // Wypelnienie poziome

            var szerWypelnienia = szerProfilWyp;
            // Bottom edge of the current infill section, carried across loop passes.
            var Yprofila = 0.0;

            // Sections stack from the bottom upward; none are drawn when ilPret is 0, even though
            // the validation may let that case through.
            for (var i = 0; i < ilPret; i++)
            {
                if (i == 0)
                {
                    // First section starts one gap above the bottom profile; each later one is a
                    // further rozstaw + szerProfilWyp = 220 higher. With H = 1500 and PktWstaw.Y =
                    // 0 the bottom edges are 1300, 1080, 860 and so on.
                    Yprofila = PktWstaw.Y + H - DRamyDol - rozstaw;
                }
                else
                {
                    Yprofila = Yprofila - rozstaw - szerProfilWyp;
                }

                // This default is replaced in every branch below.
                var WypelnieniePoziome = new Konstrukcje.Wypelnienie.KsztaltownikPoziomy();
                // Every branch draws between the inner profiles with length So - 80 and real
                // length So - 20; So = 650 gives 570 and 630. When KolorCeownikow differs from the
                // product colour and every section counts as IloscCeownikow, all are dark grey
                // with the 104x20x1.2 section.
                if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret == IloscCeownikow)
                {
                    WypelnieniePoziome = new Konstrukcje.Wypelnienie.KsztaltownikPoziomy
                    {
                        XWstaw = wstawAbs + c + szerokoscProfilu,
                        YDolnejKrawedzi = Yprofila,
                        DlugoscKszt = So - (2.0 * szerokoscProfilu),
                        DlugoscRzeczywista = So - (2.0 * szerokoscProfilu) + 2.0 * wsuniecieProfliWyp,
                        Przekroj = "104x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerWypelnienia,
                        Kolor = Brushes.DarkGray
                    };
                }
                else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && i > ilPret - 2 - IloscCeownikow &&  i < ilPret - 1)
                {
                    // Otherwise only indexes strictly between ilPret - 2 - IloscCeownikow and
                    // ilPret - 1 are grey. For example, ilPret = 6 and IloscCeownikow = 2 colour i
                    // = 3 and 4, leaving the top section (i = 5) in the default colour.
                    WypelnieniePoziome = new Konstrukcje.Wypelnienie.KsztaltownikPoziomy
                    {
                        XWstaw = wstawAbs + c + szerokoscProfilu,
                        YDolnejKrawedzi = Yprofila,
                        DlugoscKszt = So - (2.0 * szerokoscProfilu),
                        DlugoscRzeczywista = So - (2.0 * szerokoscProfilu) + 2.0 * wsuniecieProfliWyp,
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerWypelnienia,
                        Kolor = Brushes.DarkGray
                    };
                }
                else
                {
                    WypelnieniePoziome = new Konstrukcje.Wypelnienie.KsztaltownikPoziomy
                    {
                        XWstaw = wstawAbs + c + szerokoscProfilu,
                        YDolnejKrawedzi = Yprofila,
                        DlugoscKszt = So - (2.0 * szerokoscProfilu),
                        DlugoscRzeczywista = So - (2.0 * szerokoscProfilu) + 2.0 * wsuniecieProfliWyp,
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerWypelnienia
                    };
                }

                elemFurtka.AddToList(WypelnieniePoziome);
            }

            // Both points stay at (0, 0) for any direction other than the four tested values.
            var punktDajLitere = new Point(0, 0);
            var punktPlombowania = new Point(0, 0);
            var hakPoPrawejZamek = false;

            GetPrzestrzenNaZderzakFurtka();

            // For P_PO and L_UL the lock goes 20 inside the right profile's outer edge. For L_PO
            // and P_UL it sits at l + 60 + 20 - 2 from the left edge. Its Y is Hk above the bottom
            // edge in both cases.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                hakPoPrawejZamek = true;
                punktDajLitere = new Point(PktWstaw.X + DZawias + k + c + So - przesuniecieZamkaX, PktWstaw.Y + H - Hk);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO ||
                     kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                punktDajLitere = new Point(PktWstaw.X + l + szerokoscMaskownicyZderzaka + przesuniecieZamkaX - przesuniecieMaskownicyX, PktWstaw.Y + H - Hk);
            }

            var zamekFurtki = new Zamek
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = klamka,
                rodzajZamka = zamek,
                zamekPoPrawej = hakPoPrawejZamek,
                pktWstawienia = punktDajLitere,
                aluminium = true
            };

            elemFurtka.AddToList(zamekFurtki);

            // Only the three Antaba handle types add this part.
            if (klamka == RodzajKlamki.Antaba || klamka == RodzajKlamki.Antaba800 || klamka == RodzajKlamki.Antaba1400)
            {
                var yAntaby = PktWstaw.Y;
                // On gates taller than 1600, the handle's top moves down so that it ends 1600
                // above the bottom.
                if (H > 1600)
                {
                    yAntaby = PktWstaw.Y + H - 1600;
                }

                
                // The handle X matches the lock X except that, for P_PO and L_UL, it sits on the
                // right outer edge without the 20 inset.
                if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                {
                    punktDajLitere = new Point(PktWstaw.X + DZawias + k + c + So, yAntaby);
                }
                else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO ||
                         kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                {
                    punktDajLitere = new Point(PktWstaw.X + l + szerokoscMaskownicyZderzaka - przesuniecieMaskownicyX + przesuniecieZamkaX, yAntaby);
                }

                var antaba = new Antaba
                {
                    pktWstawienia = punktDajLitere,
                    antabaPoPrawej = hakPoPrawejZamek,
                    antaba = ZwrocRodzajAntabyAL(klamka),
                    kolorAntaby = kolorAntaby,
                    rysuOdZeraPoY = true
                };
                elemFurtka.AddToList(antaba);
            }

            var chwytak = new ChwytakFurtki();
            chwytak.czyElektrozaczep = CzyElektrozaczep;
            chwytak.rodzajZamka = zamek;
            chwytak.zamekPoPrawej = hakPoPrawejZamek;
            chwytak.pktWstawienia = punktPlombowania;

            // Only L_PO places the cover at the left edge (shifted by l and 2); every other
            // direction puts it 60 - 2 inside the right profile's outer edge.
            if (CzyRysowacKatownikMaskujacyZderzakFurtka())
            {
                var maskownicaZawiasow = new MaskownicaZawiasow
                {
                    XWstaw = kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO ? (PktWstaw.X + l - przesuniecieMaskownicyX) :
                        c + k + So + wstawAbs - szerokoscMaskownicyZderzaka + przesuniecieMaskownicyX,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = szerokoscMaskownicyZderzaka.ToString() + "x30x2.0",
                    SzerokoscCeownik = szerokoscMaskownicyZderzaka,
                    RysowacWypelnienie = true,
                };
                elemFurtka.AddToList(maskownicaZawiasow);
            }

            // The letter box sits 185 below the top edge up to H = 1600. Above that it sits nine
            // infill widths, eight gaps, o1, the bottom profile and its own height above the
            // bottom edge.
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                var skrzynkaPocztowa = new Konstrukcje.Pozostale.SkrzynkaNaListy(SkrzynkaPocztowa,
                    SkrzynkaPocztowaInnaWymiary);
                double Ypolozenia;
                double YPolozenieSkrzynkaPocztowaAbs;

                if (H <= 1600)
                {
                    YPolozenieSkrzynkaPocztowaAbs =
                        PktWstaw.Y + odsunYGora + DRamy;
                    Ypolozenia = YPolozenieSkrzynkaPocztowaAbs;
                }
                else
                {
                    YPolozenieSkrzynkaPocztowaAbs =
                        PktWstaw.Y + H - odsunYDol - DRamy - o1 - (8.0 * rozstaw) - (9.0 * szerProfilWyp) -
                        skrzynkaPocztowa.GetWysokoscSkrzynki;
                    Ypolozenia = YPolozenieSkrzynkaPocztowaAbs;
                }

                Ypolozenia = YPolozenieSkrzynkaPocztowaAbs;

                // X is chosen within the opening, starting at the inner side of the left frame
                // profile and spanning So.
                var XpolozeniaAbs = WyznaczXPolozeniaSkrzynka(wstawAbs + c, skrzynkaPocztowa.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy, 0);

                skrzynkaPocztowa.pktWstawienia = new Point(XpolozeniaAbs, Ypolozenia);
                skrzynkaPocztowa.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemFurtka.AddToList(skrzynkaPocztowa);

            }

            // Pier channels, 40 wide, at both outer edges over the full height; they are added
            // after all other parts.
            if (slupekMurkowy)
            {
                var ceownikLewy = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = slupekMurkowySzer,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x40",
                    RysowacWypelnienie = true
                };

                elemFurtka.AddToList(ceownikLewy);

                var ceownikPrawy = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 40.0,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = slupekMurkowySzer,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x40",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(ceownikPrawy);
            }

            return elemFurtka;
        }

        
    }
}
