/*
 * Builds the drawing of one fence panel made of horizontal aluminium profiles from XML parameters.
 * The constructor decodes the parameters, fixes the panel dimensions and counts the infill
 * profiles. GetElementKonstrukcji then uses that state to assemble the parts. If the count check
 * fails it returns a placeholder drawing; otherwise it adds two posts with caps, the stacked
 * profiles, the cutout and an optional mailbox.
 */
using netDxf.Tables;
using ObleTix;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Wypelnienie;
using System.CodeDom;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using static ObleTix.Wzory.TrawertynAL200.TrawertynAL200Main;

namespace ObleTix.Wzory.TrawertynAL200
{
    public class Przeslo : TrawertynAL200Main
    {
        /// <summary>
        /// Replaced by a new element on every GetElementKonstrukcji call, so no parts carry over
        /// between calls.
        /// </summary>
        ElementKonstrukcji elemPrzeslo;
        public Przeslo(object xml)
        {
            DekodujParametryXML(xml);
            // Must run before counting, because the count depends on the dimensions set here.
            LiczParametry();
            // The count runs twice, once per tuple item; each run resets o1 and rozstaw to the
            // same values first.
            ilPret = PoliczProfileWypelnienia().Item1;
            ilPretNiestandardowych = PoliczProfileWypelnienia().Item2;
        }

        /// <summary>
        /// Oblicza podstawowe parametry: szerokość profilu, odsunięcia od góry i dołu, szerokość profilu wypełnienia, rozstaw profili wypełnienia, szerokość światła otworu, wysokość ramy
        /// oraz wsunięcie profili wypełnienia
        /// </summary>
        private void LiczParametry()
        {
            szerokoscProfilu = 40;
            odsunYDol = 5;
            odsunYGora = 5;
            szerProfilWyp = 200;
            rozstaw = 20;
            // Clear opening between the posts, e.g. L = 2000 gives So = 2000 − 2·40 = 1920.
            So = L - 2 * szerokoscProfilu;
            DRamy = 40;
            DRamyDol = DRamy;
            wsuniecieProfliWyp = 30;
        }

        /// <summary>
        /// Liczy ilość profili wypełnienia
        /// </summary>
        /// <returns></returns>
        (int, int) PoliczProfileWypelnienia()
        {
            // o1 is also read later when the mailbox is placed on tall panels, so it has to be set
            // here.
            o1 = 30;               //odległość od dolnej poprzeczki brmy w dół
            rozstaw = 20;
            return PoliczTrawertynALU(rozstaw, TypElementu.Przeslo);
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemPrzeslo = new ElementKonstrukcji();
            //Dodaje wartości do słownika        
            if (ilPret == 0 && ilPretNiestandardowych != 0)
            {
                DodajWartoscDoSlownikaZmienneElementy(elemPrzeslo, ZmienneElementy.IlePretow, ilPretNiestandardowych);
            }
            else
            {
                DodajWartoscDoSlownikaZmienneElementy(elemPrzeslo, ZmienneElementy.IlePretow, ilPret);
            }   
            //Sprawdza poprawność ilości pionów(nie może być <=0) oraz zapobiega wystąpieniu komunikatóW o nieprawidłowej ilości profili poziomych
            if (SprawdzPoprawnosc(ref elemPrzeslo) == false)
            {
                // On a failed check only the placeholder drawing goes out, with no posts or
                // profiles.
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                
                return elemPrzeslo;
            }

            //dodają pion lewy i zakończenie oraz prawy
            CeownikWypelnieniaPionowy lewySlupek = new CeownikWypelnieniaPionowy()
                { XWstaw = PktWstaw.X, YDolnejKrawedzi = PktWstaw.Y + H, Przekroj = "Profil 40x40", SzerokoscRys = szerokoscProfilu, DlugoscRys = H, DlugoscRzeczywista = H, RysowacWypelnienie = true };

            ZakonczeniePreta gotowyElementLewyGora = new ZakonczeniePreta( 
                new Point(PktWstaw.X + szerokoscProfilu / 2, PktWstaw.Y)) { grot = Grot.ALParametryczne, szerokoscZaslepki = szerokoscProfilu, wysokoscParametryczna = wysZaslepProfilWypel};
            // The returned cap replaces the one built above, so the chosen variant is the one
            // added.
            gotowyElementLewyGora = gotowyElementLewyGora.WybierzZakonczeniePreta();
            elemPrzeslo.AddToList(lewySlupek);
            elemPrzeslo.AddToList(gotowyElementLewyGora);
            CeownikWypelnieniaPionowy prawySlupek = new CeownikWypelnieniaPionowy()
                { XWstaw = PktWstaw.X + L - szerokoscProfilu, YDolnejKrawedzi = PktWstaw.Y + H, Przekroj = "Profil 40x40", SzerokoscRys = szerokoscProfilu, DlugoscRys = H, DlugoscRzeczywista = H, RysowacWypelnienie = true};
            ZakonczeniePreta gotowyElementPrawaGora = new ZakonczeniePreta(new Point(PktWstaw.X + L - szerokoscProfilu / 2, PktWstaw.Y) ) { grot = Grot.ALParametryczne, szerokoscZaslepki = szerokoscProfilu, wysokoscParametryczna = wysZaslepProfilWypel };

            gotowyElementPrawaGora = gotowyElementPrawaGora.WybierzZakonczeniePreta();

            elemPrzeslo.AddToList(prawySlupek);
            elemPrzeslo.AddToList(gotowyElementPrawaGora);
            
            double YWstaw = 0;
            // Visible profile height after the cut part. With a cut of 10 it is 190, so each
            // profile sits 20 + 190 = 210 higher than the previous one.
            double szerWypelnienia = szerProfilWyp - wysokoscScietejCzesciProfila;
            for (int i = 0; i < ilPret; i++)
            {
                if (i == 0)
                {
                    // Index 0 is the bottom profile, and each later index moves up one step.
                    YWstaw = PktWstaw.Y + H - wysokoscScietejCzesciProfila;
                }
                else
                {
                    YWstaw -=  rozstaw + szerWypelnienia;
                }
                KsztaltownikPoziomy profilawypelnienia = new KsztaltownikPoziomy();

                // All profiles get the contrasting colour only when the channel count equals the
                // profile count.
                if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret == IloscCeownikow)
                {
                    profilawypelnienia = new KsztaltownikPoziomy()
                        {   XWstaw = PktWstaw.X + szerokoscProfilu, YDolnejKrawedzi = YWstaw, DlugoscKszt = So, DlugoscRzeczywista = So + 2*wsuniecieProfliWyp, Przekroj = "104x20x1.6", RysowacWypelnienie = true, SzerokoscKszt = szerWypelnienia, Kolor = Brushes.DarkGray};
                }
                else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && i > ilPret - 2 - IloscCeownikow && i < ilPret - 1)
                {
                    profilawypelnienia = new KsztaltownikPoziomy()
                    { XWstaw = PktWstaw.X + szerokoscProfilu, YDolnejKrawedzi = YWstaw, DlugoscKszt = So, DlugoscRzeczywista = So + 2*wsuniecieProfliWyp , Przekroj = "104x20x1.6", RysowacWypelnienie = true, SzerokoscKszt = szerWypelnienia, Kolor = Brushes.DarkGray};
                }
                else
                {
                    profilawypelnienia = new KsztaltownikPoziomy() 
                    {  XWstaw = PktWstaw.X + szerokoscProfilu, YDolnejKrawedzi = YWstaw, DlugoscKszt = So, DlugoscRzeczywista = So + 2*wsuniecieProfliWyp , Przekroj = "104x20x1.6", RysowacWypelnienie = true, SzerokoscKszt = szerWypelnienia};
                }               

                elemPrzeslo.AddToList(profilawypelnienia);
            }

            // Added whether or not a mailbox is chosen, anchored at the panel bottom.
            SkrzynkaWyciecie wyciecie = new SkrzynkaWyciecie()
            {
                pktWstawienia = new Point(XWycieciaPodSkrzynke, PktWstaw.Y + H),
                WyciecieSzerokosc = SzerWycieciaPodSkrzynke,
                WyciecieWysokosc = WysWycieciaPodSkrzynke
            };
            elemPrzeslo.AddToList(wyciecie);

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynkaPocztowa = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double YWstawKraw;

                // Low panels take the box just under the top frame. Taller ones measure up from
                // the bottom past the frame, o1, nine profiles and eight gaps: 5 + 40 + 30 + 8·20
                // + 9·200 = 2035, plus the box height.
                if (H <= 1600)
                {
                    YWstawKraw = PktWstaw.Y + odsunYGora + DRamy;
                }
                else
                {
                    YWstawKraw = PktWstaw.Y + H - odsunYDol - DRamy - o1 - 8 * rozstaw - 9 * szerProfilWyp - skrzynkaPocztowa.GetWysokoscSkrzynki;
                }
                double XWstaw = WyznaczXPolozeniaSkrzynka(PktWstaw.X, skrzynkaPocztowa.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy, 0);
                skrzynkaPocztowa.pktWstawienia = new Point(XWstaw, YWstawKraw);
                skrzynkaPocztowa.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(skrzynkaPocztowa);
            }

            return elemPrzeslo;
        }
    }

}
