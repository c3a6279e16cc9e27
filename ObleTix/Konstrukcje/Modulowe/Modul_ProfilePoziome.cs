/*
 * Lays out a module of horizontal profiles stacked down its height and adds each drawn part
 * through AddToList. Any element other than a Przeslo also gets vertical channel pieces along its
 * two sides. Each constructor stores the lock parameters, then WyznaczParametry picks the profile
 * width and section from the runtime type, then BudujModul runs. BudujModul first calls
 * PoliczIloscProfiliPoziomych, which writes rozstawPoliczony as a side effect, and also
 * o1Policzone for a sliding gate. Profile placement and the lock gap height wysWstawieniaRamki
 * depend on those values, so the count must exist before anything is positioned.
 */
using ObleTix.Konstrukcje.Wypelnienie;
using System.Windows;

namespace ObleTix.Konstrukcje.Modulowe
{
    /// <summary>
    /// Klasa dla modułów F i G.
    /// </summary>
    public class Modul_ProfilePoziome : ElementModul
    {

        
        /// <summary>
        /// Stays 0 unless the runtime type is exactly Modul_F (60) or Modul_G (80). It is both the
        /// drawn width of each profile and part of the vertical pitch szerProfilu +
        /// rozstawPoliczony.
        /// </summary>
        private double szerProfilu;
        /// <summary>
        /// Rozstaw policzony wzgledem wzoru
        /// </summary>
        public double rozstawPoliczony;
        /// <summary>
        /// Odstep pierwszego profilu policzony wzgledem wzoru
        /// </summary>
        public double o1Policzone;
        /// <summary>
        /// 0 disables all lock handling. Values 1 to 4 count profiles back from the last one
        /// placed, and values above 4 are compared directly with zero-based loop indices from the
        /// first.
        /// </summary>
        private readonly int profilZamka;
        /// <summary>
        /// Section text handed to every horizontal profile; it stays empty when the runtime type is
        /// neither Modul_F nor Modul_G.
        /// </summary>
        private string ProfilPoziomyPrzekroj = "";
        /// <summary>
        /// Wartosc domyslna rozstawu
        /// </summary>
        private readonly double rozstawDomyslny = 40;
        /// <summary>
        /// Wstawienie modulu wzgledem profilu zamka
        /// </summary>
        public double wysWstawieniaRamki;
        /// <summary>
        /// Only the value 1 is tested. It swaps which side carries the split channel and shortens
        /// the lock profiles from the left instead of the right.
        /// </summary>
        private readonly int kierunekOtwierania;

        /// <summary>
        /// Konstruktor dla moduły F.
        /// </summary>
        /// <param name="pktWstawienia"></param>
        /// <param name="szerokosc"></param>
        /// <param name="wysokosc"></param>
        /// <param name="typElementu"></param>
        public Modul_ProfilePoziome(Point pktWstawienia, double szerokosc, double wysokosc, TypElementu typElementu, bool JestPoprzeczkaNapedowa = false)
            : base(pktWstawienia, szerokosc, wysokosc, typElementu, JestPoprzeczkaNapedowa)
        {
            // This constructor leaves profilZamka and kierunekOtwierania at 0, so there is no lock
            // gap and the default side layout is used. WyznaczParametry must come first because
            // counting and placement use szerProfilu.
            WyznaczParametry();
            BudujModul();
        }

        /// <summary>
        /// Konsturktor dla modułu G
        /// </summary>
        /// <param name="pktWstawienia"></param>
        /// <param name="szerokosc"></param>
        /// <param name="wysokosc"></param>
        /// <param name="typElementu"></param>
        /// <param name="KolorCeownikow"></param>
        /// <param name="KolorWyrobu"></param>
        public Modul_ProfilePoziome(Point pktWstawienia, double szerokosc, double wysokosc, TypElementu typElementu, string KolorCeownikow, string KolorWyrobu, bool JestPoprzeczkaNapedowa = false, int ProfilZamka = 0, int KierunekOtwierania = 0)
            : base(pktWstawienia, szerokosc, wysokosc, typElementu, KolorCeownikow, KolorWyrobu, JestPoprzeczkaNapedowa)
        {
            // Both values are stored before WyznaczParametry and BudujModul run, because
            // BudujModul reads them while the object is still being constructed.
            profilZamka = ProfilZamka;
            kierunekOtwierania = KierunekOtwierania;
            WyznaczParametry();
            BudujModul();
        }
        /// <summary>
        /// Metoda wyznaczajaca parametry czesci poprzeczkowej modulu
        /// </summary>
        private void WyznaczParametry()
        {
            // Exact type comparison: a further subclass of Modul_F or Modul_G matches neither
            // branch and keeps szerProfilu at 0.
            if (GetType() == typeof(Modul_F))
            {
                szerProfilu = 60;
                ProfilPoziomyPrzekroj = "60x20x1.2";
            }
            else if (GetType() == typeof(Modul_G))
            {
                szerProfilu = 80;
                ProfilPoziomyPrzekroj = "80x20x1.2";
            }
        }
        /// <summary>
        /// Metoda budujaca modul
        /// </summary>
        private void BudujModul()
        {
            int IlosczeciPoprzeczkowych = 0;

            // Besides returning the count, this call sets rozstawPoliczony, and o1Policzone for
            // sliding gates, which every position below relies on.
            IlosczeciPoprzeczkowych = PoliczIloscProfiliPoziomych();

            // The pair of profiles at the lock spans 2·szerProfilu + rozstawPoliczony, and half of
            // what the 230 gap exceeds that span by is taken off so the gap overlaps the pair
            // evenly. o1Policzone is assigned only by the sliding-gate count, so for other
            // elements that term is 0. Example for a sliding gate with 14 profiles, o1Policzone
            // 30, rozstaw 45, width 60 and profilZamka 2: 30 + 12·105 − (230 − 165)/2 = 1257.5.
            if (profilZamka != 0 && profilZamka <= 4)
            {
                wysWstawieniaRamki = o1Policzone + ((IlosczeciPoprzeczkowych - profilZamka) * (szerProfilu + rozstawPoliczony)) - ((230 - (szerProfilu * 2 + rozstawPoliczony)) / 2);
            }
            else if (profilZamka != 0 && profilZamka > 4)
            {
                // Above 4 the pair is measured from the first profile, (profilZamka − 1) pitches
                // down. With profilZamka 0 neither branch runs and wysWstawieniaRamki stays 0.
                wysWstawieniaRamki = o1Policzone + ((profilZamka - 1) * (szerProfilu + rozstawPoliczony)) - ((230 - (szerProfilu * 2 + rozstawPoliczony)) / 2);
            }
            IlePretWeWzorze = IlosczeciPoprzeczkowych;
            double deltax = 0;
            double szerpomocniczej = szerokoscModul;

            // A Przeslo gets no side channels and its profiles use the full module width. Every
            // other element reserves 35 at each side (deltax) for the channels.
            if (typElementuWKtorymMontowanyJestModul != TypElementu.Przeslo)
            {
                deltax = 35;
                szerpomocniczej = szerokoscModul - 2 * deltax;
                CeownikWypelnieniaPionowy CeownikwypelnieniaLewa = new CeownikWypelnieniaPionowy()
                {
                    XWstaw = Pwstaw.X,
                    YDolnejKrawedzi = Pwstaw.Y,
                    Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                    SzerokoscRys = 35,
                    DlugoscRys = cc,
                    DlugoscRzeczywista = cc,
                    RysowacWypelnienie = true
                };
                // With direction 1 this full-length channel moves to the right edge, and the
                // pieces built below move to the left.
                if (kierunekOtwierania == 1)
                {
                    CeownikwypelnieniaLewa.XWstaw += (szerokoscModul - CeownikwypelnieniaLewa.SzerokoscRys);
                }

                AddToList(CeownikwypelnieniaLewa);

                // A wysWstawieniaRamki of 0 means no lock gap, so the right side is a single
                // channel of length cc.
                if (wysWstawieniaRamki == 0)
                {
                    CeownikWypelnieniaPionowy Ceownikwypelnieniaprawa = new CeownikWypelnieniaPionowy()
                    {
                        XWstaw = Pwstaw.X + szerokoscModul - 35,
                        YDolnejKrawedzi = Pwstaw.Y,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = 35,
                        DlugoscRys = cc,
                        DlugoscRzeczywista = cc,
                        RysowacWypelnienie = true
                    };
                    AddToList(Ceownikwypelnieniaprawa);
                }
                else
                {
                    // The right side is split around the 230 gap. GORA runs wysWstawieniaRamki
                    // down from the top, DOL starts 230 below the gap's top and takes the rest of
                    // cc, and a 230 piece set 135 further inward bridges the gap.
                    // DlugoscRzeczywista stays cc on every piece; only the drawn length changes.
                    CeownikWypelnieniaPionowy CeownikwypelnieniaprawaGORA = new CeownikWypelnieniaPionowy()
                    {
                        XWstaw = Pwstaw.X + szerokoscModul - 35,
                        YDolnejKrawedzi = Pwstaw.Y,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = 35,
                        DlugoscRys = wysWstawieniaRamki,
                        DlugoscRzeczywista = cc,
                        RysowacWypelnienie = true
                    };
                    CeownikWypelnieniaPionowy CeownikwypelnieniaprawaDOL = new CeownikWypelnieniaPionowy()
                    {
                        XWstaw = Pwstaw.X + szerokoscModul - 35,
                        YDolnejKrawedzi = Pwstaw.Y - wysWstawieniaRamki - 230,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = 35,
                        DlugoscRys = cc - wysWstawieniaRamki - 230,
                        DlugoscRzeczywista = cc,
                        RysowacWypelnienie = true
                    };
                    CeownikWypelnieniaPionowy Ceownikwypelnieniaprawa = new CeownikWypelnieniaPionowy()
                    {
                        XWstaw = Pwstaw.X + szerokoscModul - 35 - 135,
                        YDolnejKrawedzi = Pwstaw.Y - wysWstawieniaRamki,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = 35,
                        DlugoscRys = 230,
                        DlugoscRzeczywista = cc, 
                        RysowacWypelnienie = true
                    };
                    // Mirrors all three pieces: the edge pieces shift to Pwstaw.X, and the bridge
                    // moves to Pwstaw.X + 135, the reflection of its right-side position.
                    if (kierunekOtwierania == 1)
                    {
                        CeownikwypelnieniaprawaGORA.XWstaw -= (szerokoscModul - CeownikwypelnieniaprawaGORA.SzerokoscRys);
                        CeownikwypelnieniaprawaDOL.XWstaw -= (szerokoscModul - CeownikwypelnieniaprawaDOL.SzerokoscRys);
                        Ceownikwypelnieniaprawa.XWstaw = Pwstaw.X + 135;
                    }
                    AddToList(CeownikwypelnieniaprawaGORA);
                    AddToList(CeownikwypelnieniaprawaDOL);
                    AddToList(Ceownikwypelnieniaprawa);
                }
            }
            // YpretGorny carries the previous profile's Y between iterations, so each profile's
            // position depends on the one before it.
            double YpretGorny = 0, XWypelnieniaGora = Pwstaw.X + deltax;
            for (int i = 0; i < IlosczeciPoprzeczkowych; i++)
            {
                // Szerokosc wypelnienia poziomego
                // Profil poziomy - to pret, ktory montowany bedzie do pretow pionowych

                if (IstniejePoprzeczkaNapedowa && typElementuWKtorymMontowanyJestModul == TypElementu.BramaDwuskrzydlowa && i == 1)
                {
                    // The second profile (i == 1) of a double gate with a drive crossbar spans the
                    // full module width across the side channels. All other profiles sit between
                    // the channels.
                    szerpomocniczej = szerokoscModul;
                    XWypelnieniaGora = Pwstaw.X;


                }
                else
                {
                    szerpomocniczej = szerokoscModul - 2 * deltax;
                    XWypelnieniaGora = Pwstaw.X + deltax;
                }
                // Pozycja (y) pierwszego profila poziomego
                // Obliczenie odstepu od góry.
                // Dla bramy przesuwnej jest wstawiane jako pierwsze
                // Dla pozostałych odstęp zmniejsza się o wymiar rozstawu.
                if (i == 0)
                {
                    YpretGorny = (typElementuWKtorymMontowanyJestModul != TypElementu.BramaPrzesuwna) ? Pwstaw.Y - rozstawPoliczony : Pwstaw.Y - o1Policzone;
                }
                else
                {
                    // Example with Pwstaw.Y 0, rozstaw 38 and width 60 on a non-sliding element:
                    // profiles at −38, −136, −234 and so on.
                    YpretGorny = YpretGorny - rozstawPoliczony - szerProfilu;
                }

                // DlugoscRzeczywista is the drawn length plus 60 and is fixed here. The lock
                // shortening below reduces only DlugoscKszt.
                KsztaltownikPoziomy ProfilPoziomy = new KsztaltownikPoziomy()
                {
                    XWstaw = XWypelnieniaGora,
                    YDolnejKrawedzi = YpretGorny,
                    DlugoscKszt = szerpomocniczej,
                    DlugoscRzeczywista = szerpomocniczej + 60,
                    Przekroj = ProfilPoziomyPrzekroj,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilu,
                };
                // ________ K O R E K T Y       S Z E R O K O S C I ________
                // Ponieważ jest umiejscowienie zamka (miejsce rozstawu pretów rekompensującego luz na zamkach)
                // jest podawane od góry - modulu, ale dla bramy przesuwnej jest odwrotnie (korekta od dołu).
                if (kierunekOtwierania == 1)
                {
                    // The profiles next to the lock are shortened so they clear the lock frame: by
                    // 100 from the left with direction 1, by 135 at the right end otherwise.
                    // Indices up to 4 are counted from the bottom.
                    if (profilZamka <= 4)
                    {
                        // Example: 14 profiles and profilZamka 2 select i = 12 and 13, the last
                        // two placed. profilZamka 1 selects only the last, since count − i never
                        // reaches 0.
                        if (IlosczeciPoprzeczkowych - i == profilZamka || IlosczeciPoprzeczkowych - i == profilZamka - 1)
                        {
                            ProfilPoziomy.XWstaw += 100;
                            ProfilPoziomy.DlugoscKszt -= 100;
                        }
                    }
                    // Here i is compared directly, so profilZamka 6 selects the profiles at loop
                    // indices 5 and 6.
                    if (profilZamka > 4)
                        if (i == profilZamka || i == profilZamka - 1)
                        {
                            ProfilPoziomy.XWstaw += 100;
                            ProfilPoziomy.DlugoscKszt -= 100;
                        }
                        
                }
                else
                {
                    if (profilZamka <= 4)
                    {
                        if (IlosczeciPoprzeczkowych - i == profilZamka || IlosczeciPoprzeczkowych - i == profilZamka - 1)
                        {
                            // Only the length changes while XWstaw stays put, so the 135 comes off
                            // the right end.
                            ProfilPoziomy.DlugoscKszt -= 135;
                        }
                    }
                    if (profilZamka > 4)
                        if (i == profilZamka || i == profilZamka - 1)
                        {
                            ProfilPoziomy.DlugoscKszt -= 135;
                        }
                }
                

                // Modul coownikowy moze byc w kolorze ceowników i wyrobu.
                // UWARUNKOWANIE: modul coownikowy, profile poziome antyzasrca
                if (KolorCeownikow != KolorWyrobu)
                {
                    // The colour strings are compared by value. When they differ, every profile is
                    // drawn DarkGray except the full-width crossbar chosen above.
                    if (!(IstniejePoprzeczkaNapedowa && typElementuWKtorymMontowanyJestModul == TypElementu.BramaDwuskrzydlowa && i == 1))
                        ProfilPoziomy.Kolor = System.Windows.Media.Brushes.DarkGray;

                }
                AddToList(ProfilPoziomy);
            }
        }
        /// <summary>
        /// Metoda wylicza ilość profili poziomych w zależności od kryteriów wejściowych profilu
        /// </summary>
        /// <returns></returns>
        public int PoliczIloscProfiliPoziomych()
        {
            // The chosen path also decides which fields get filled: only the sliding-gate path
            // sets o1Policzone.
            if (typElementuWKtorymMontowanyJestModul != TypElementu.BramaPrzesuwna)
            {
                return PoliczIloscProfiliPoziomych_NieBramaPrzesuwna();
            }
            else
            {
                return PoliczIloscProfiliPoziomych_BramaPrzesuwna();
            }

        }

        /// <summary>
        /// Metoda wyszukuje ilość profili poziomych. Jeżeli wymiar (wymiar + ilość*profil + ilośc*wymiar) nie mieści 
        /// się w bramie to zmienia odstęp (wymiar) oraz wyszukuje ilość profili tak aby był jak najbardziej równomierny odstęp.
        /// </summary>
        /// <returns></returns>
        private int PoliczIloscProfiliPoziomych_NieBramaPrzesuwna()
        {
            double wysbramy = cc;
            double odstep = 0;
            // When cc − 20 is between 0 and 25, the first remainder test passes with a count of 0.
            // A negative value gives a negative remainder, which also passes.
            odstep = wysbramy - 20;

            // Tries rozstaw 40 down to 35, then 40 up to 45, and takes the first whose pitch
            // leaves at most 25 of cc − 20 over. Example with width 60 and cc 1500: 1480 % 100 =
            // 80, 1480 % 99 = 94, 1480 % 98 = 10, so rozstaw is 38 and there are 15 profiles.
            for (double o1 = rozstawDomyslny; o1 >= rozstawDomyslny - 5; o1--)
            {
                if (odstep % (o1 + szerProfilu) <= 25)
                {
                    rozstawPoliczony = o1;
                    return (int)(odstep / (o1 + szerProfilu));
                }
            }
            // Reached only when no rozstaw from 40 down to 35 fits; 40 is tested a second time
            // here.
            for (double o1 = rozstawDomyslny; o1 <= rozstawDomyslny + 5; o1++)
            {
                if (odstep % (o1 + szerProfilu) <= 25)
                {
                    rozstawPoliczony = o1;
                    return (int)(odstep / (o1 + szerProfilu));
                }
            }
            // With no fit, 0 is returned and rozstawPoliczony keeps its previous value, so
            // BudujModul places no profiles.
            return 0;
        }
        /// <summary>
        /// Metoda tworzy automatyczny modul F dla bramy przesuwnej
        /// </summary>
        /// <returns></returns>
        private int PoliczIloscProfiliPoziomych_BramaPrzesuwna()
        {
            double wysokoscBramy = cc;
            double odstep = 0; 
            // The stacked height o1 + n·width + (n − 1)·rozstaw must land between cc − 45 and cc −
            // 5, a window 40 wide.
            double wysNaPrety = wysokoscBramy - 45; // - wyciecie zakonczenia palicy - margines koncowy

            odstep = wysokoscBramy - 5;
            double o1 = 5;
            // The starting count uses the default pitch, and the outer loop tries that count and
            // then one more.
            int iloscProfiliPoziomych = (int)(odstep / (rozstawDomyslny + szerProfilu));
            for (int it = iloscProfiliPoziomych; it <= iloscProfiliPoziomych + 1; it++)
            {
                o1 = 5;
                do
                {
                    // For each o1 from 5 to 45, rozstaw 40 to 45 is tried before 40 down to 35.
                    // The total grows with both, so for a given count the first hit has the
                    // smallest o1 that can reach the window. Example with width 60 and cc 1500:
                    // the count is 14, and o1 30 with rozstaw 45 gives 1455, exactly cc − 45.
                    for(double rozstawTest = 40; rozstawTest <= 45; rozstawTest++)
                    {
                        double test = o1 + it * szerProfilu + (it - 1) * rozstawTest;
                        if (test >= wysNaPrety && test <= odstep)
                        {
                            o1Policzone = o1;
                            rozstawPoliczony = rozstawTest;
                            return it;
                        }
                    }
                    for (double rozstawTest = 40; rozstawTest >= 35; rozstawTest--)
                    {
                        double test = o1 + it * szerProfilu + (it - 1) * rozstawTest;
                        if (test >= wysNaPrety && test <= odstep)
                        {
                            o1Policzone = o1;
                            rozstawPoliczony = rozstawTest;
                            return it;
                        }
                    }
                    o1++;
                } while (o1 <= 45);
            }
            // 0 means neither count fit; o1Policzone and rozstawPoliczony are then left unchanged.
            return 0;
        }
    }
}
