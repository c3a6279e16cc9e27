/*
 * Builds the drawing of a fence span in the Jaspis pattern. The constructor decodes the XML, sets
 * fixed profile sizes and then computes the bar layout over the full width L, forcing an odd bar
 * count. Because of this, the decorative element lands in the middle and both outermost bars are
 * short. When the layout leaves the edge distance below its minimum, the shortfall is stored and
 * used to pull the first and last bars toward the centre. GetElementKonstrukcji validates the
 * result and adds the horizontal profiles, the upper crossbar, the bars, the cutout for an
 * installation box and an optional mailbox.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml.Linq;
using ObleTix.Konstrukcje.Pozostale;

namespace ObleTix.Wzory.Jaspis
{
    class Przeslo : JaspisMain
    {
        ElementKonstrukcji elemPrzeslo;
        /// <summary>
        /// How far the edge distance o1 fell short of the allowed minimum. It is zero when o1 is
        /// within range.
        /// </summary>
        double scisnieciePomiedzySkrajnymiPretami;
        public Przeslo(Object xml)
        {
            DekodujParametryXML(xml);//pobranie parametrów z xml
            // Must run before PoliczPrety, because the bar layout reads szerWypelnienia and
            // szerProfilWyp from here.
            LiczParametry();
            PoliczPrety();
        }

        private void LiczParametry()
        {
            szerProfilWyp = 20;
            DRamy = 30; //mm //szerokoœæ profilu ramy
            rozstaw = 112.2; // przykladowo
            // The fill width is the whole span length L, because a span has no side posts.
            szerWypelnienia = L; //szerokosc wypelnienia zrobilem to zeby byla mozliwa zmiana szerokosci wypelnienia 
            o1_ZakresMax = 102.4;
            o1_ZakresMin = 50;
            wysPG = 200;
        }

        /// <summary>
        /// The odd bar count lets the edge margins narrow. The layout is then corrected by moving
        /// the outermost bars, using scisnieciePomiedzySkrajnymiPretami.
        /// </summary>
        public void PoliczPrety()
        {

            RozmieszczeniePretow rozmieszczeniePretow = new RozmieszczeniePretow
            {
                So = szerWypelnienia,
                szerokoscPreta = szerProfilWyp,
                szerokoscPretaWzmocnieniowego = 40,
                o1_ZakresMin = 50,
                o1_ZakresMax = 102.4,
                rozstawKsiazkowy = 112.2,
                ileSzywnoRazyRozstawKsiazkowy = 2,
                rozstawKsiazkowyMax = 114.2,
                rozstawKsiazkowyMin = 110.2,
                dopuszczamySzerszyRozstawNaSrodkowymPrecie = false,
                ilePol = 1,
                ileElementowOzdobnych = 1,
                odlegloscDoOsiPretaOdKlamki = 0,
                wymuszonaLiczbaPretow = RozmieszczeniePretow.WymuszonaLiczbaPretow.nieparzystaDopuszczoneZwezoneMarginesy,
                typElementu = RozmieszczeniePretow.TypElementu.przeslo
            };
            rozmieszczeniePretow.Policz();

            ilPret = rozmieszczeniePretow.iloscPretow;
            rozstaw = rozmieszczeniePretow.rozstaw;
            o1 = rozmieszczeniePretow.odlegloscDoOsiPierszegoPreta;
            o1bis = rozmieszczeniePretow.odlegloscDoOsiOstatniegoPreta;
            // Example: with a minimum of 50 and o1 = 44, the shortfall is 6. The first bar is
            // later shifted 6 toward the centre and the last bar 6 back.
            scisnieciePomiedzySkrajnymiPretami = o1 < rozmieszczeniePretow.o1_ZakresMin ? rozmieszczeniePretow.o1_ZakresMin - o1 : 0;

        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            List<Poprzeczka> listaPoprzeczek = new List<Poprzeczka>();
            // IloscPretow is set before validation, so it is present even on the error
            // placeholder.
            elemPrzeslo = new ElementKonstrukcji
            {
                IloscPretow = ilPret
            };
            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemPrzeslo;
            }


            // The profiles and the crossbar span the full length L starting at PktWstaw.X. The
            // bottom profile sits on the bottom edge PktWstaw.Y + H.
            ProfilRamyPoziomy profilDolny = new ProfilDolny
            {
                XWstaw = PktWstaw.X,
                YDolnejKrawedzi = PktWstaw.Y + H,
                DlugoscProfil = L,
                PrzekrojProfil = "50x30x1.5",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
            };
            elemPrzeslo.AddToList(profilDolny);
            Poprzeczka poprzeczkaGorna = new PoprzeczkaGorna
            {
                X = PktWstaw.X,
                Dp = L,
                Gp = DRamy,
                PrzekrojProfilPoprzeczki = "50x30x1.5",
                RysowacWypelnienie = true,
                wysokoscMontazu = PktWstaw.Y + DRamy + wysPG
            };
            elemPrzeslo.AddToList(poprzeczkaGorna);
            listaPoprzeczek.Add(poprzeczkaGorna);
            ProfilRamyPoziomy profilGorny = new ProfilGorny
            {
                XWstaw = PktWstaw.X,
                YDolnejKrawedzi = PktWstaw.Y + DRamy,
                DlugoscProfil = L,
                PrzekrojProfil = "50x30x1.5",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
            };
            elemPrzeslo.AddToList(profilGorny);

            //Pretki
            double jakZmiana = 0;
            for (int i = 0; i < ilPret; i++)
            {
                // Same layout as the gate. For example, 7 bars put the element at i = 2, covering
                // positions 2 to 4, and the following bars move on by 224.4 + rozstaw.
                if (i == ilPret / 2 - 1)//element ozdobny pozwala nam na cel ³adniejszego wzoru powiêkszyæ odleg³oœæ pomiedzy drugim pr¹tem 
                {
                    // a pr¹tem przed ozdobnym o wartoœæ rozstaw
                    ElementKonstrukcji pretEmlementOzdobny = new JaspisPretyElOzd
                    {
                        DlugoscKszt = H - 2 * DRamy,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = 20,
                        XWstaw = PktWstaw.X + o1 + jakZmiana + 112.2,
                        PoprzeczkiKolizyjne = listaPoprzeczek,
                        Przekroj = "20x30",
                        YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy,
                        PretDlugiPrzyOzdobnym = i % 2 == 0,
                        PolozenieYElementuOzdobnego = PktWstaw.Y + H / 2
                    };
                    elemPrzeslo.AddToList(pretEmlementOzdobny);
                    i = i + 2;
                    jakZmiana = jakZmiana + 224.4;
                }
                else if (i % 2 != 0)
                {
                    ElementKonstrukcji pret = new KsztaltownikPionowy
                    {
                        DlugoscKszt = H - 2 * DRamy,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = 20,
                        XWstaw = PktWstaw.X + o1 + jakZmiana,
                        YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy,
                        Przekroj = "20x20x1.5",
                        PoprzeczkiKolizyjne = listaPoprzeczek
                    };
                    elemPrzeslo.AddToList(pret);
                }
                else //wyst¹pi tyla razy jak iloœæ elementów ozdobnych
                {

                    // The shift applies only to the outermost short bars. With an odd count the
                    // last index ilPret - 1 is even, so it reaches this branch and moves the
                    // opposite way from the first bar.
                    double scisniecie = scisnieciePomiedzySkrajnymiPretami;
                    if (i == 0)
                    {
                        scisniecie = scisnieciePomiedzySkrajnymiPretami;
                    }
                    else if (i == ilPret - 1)
                    {
                        scisniecie = scisnieciePomiedzySkrajnymiPretami * -1;
                    }
                    else
                    {
                        scisniecie = 0;
                    }

                    // Short bar that ends under the upper crossbar, the same as the even-index
                    // bars of the gate.
                    ElementKonstrukcji pret = new KsztaltownikPionowy
                    {
                        DlugoscKszt = H - 2 * DRamy - wysPG - DRamy,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = 20,
                        XWstaw = PktWstaw.X + o1 + jakZmiana + scisniecie,
                        YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy,
                        Przekroj = "20x20x1.5",
                    };
                    elemPrzeslo.AddToList(pret);
                }
                jakZmiana = jakZmiana + rozstaw;
            }

            // The cutout is always added and anchored at the bottom edge, using the cutout
            // position and size held by the base class.
            SkrzynkaWyciecie wyciecie = new SkrzynkaWyciecie
            {
                pktWstawienia = new Point(XWycieciaPodSkrzynke, PktWstaw.Y + H),
                WyciecieSzerokosc = SzerWycieciaPodSkrzynke,
                WyciecieWysokosc = WysWycieciaPodSkrzynke,

            };
            elemPrzeslo.AddToList(wyciecie);

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                Konstrukcje.Pozostale.SkrzynkaNaListy skrzynka = new Konstrukcje.Pozostale.SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                double ySkrzynki;
                // Spans taller than 1700 place the mailbox below the upper crossbar. Shorter spans
                // place it directly under the top profile.
                if(H>1700)
                    ySkrzynki = PktWstaw.Y + DRamy + wysPG + DRamy;
                else
                {
                    ySkrzynki = PktWstaw.Y + DRamy;
                }


                double xSkrzynki = WyznaczXPolozeniaSkrzynka(PktWstaw.X, skrzynka.GetSzerokoscSkrzynki, L, RodzajWzoru.pionowy);
                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(skrzynka);
            }

            return elemPrzeslo;
        }
    }
}
