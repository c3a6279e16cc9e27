/*
 * Builds the drawing of a single gate leaf. The constructor decodes the XML parameters and derives
 * the frame widths, the clear opening So and the handle height. It then spreads the vertical bars,
 * which needs So first. GetElementKonstrukcji turns those shared fields into hinges, frame
 * profiles, crossbars, bars, handle, lock and an optional mailbox, all added to one
 * ElementKonstrukcji. kierunekOtwierania picks the hinge side: P_PO and L_UL put the hinges on the
 * left and the handle on the right, and L_PO and P_UL do the reverse. Y grows downward, so
 * PktWstaw.Y is the top and PktWstaw.Y + H is the bottom edge.
 */
using System.Windows;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;


namespace ObleTix.Wzory.SodalitMD1
{
    class Furtka : SodalitMD1Main
    {
        ElementKonstrukcji elemFurtka;
        /// <summary>
        /// Set when the XML asks for a masonry-post mount. The mount type itself is then rewritten,
        /// so only this flag later adds the 40 mm allowances and channels on both sides.
        /// </summary>
        bool slupekMurkowy;
        /// <summary>
        /// Pull-handle style passed to the Antaba element; LiczParametry always sets it to sodalit.
        /// </summary>
        RodzajAntaba antaba;

        public Furtka(object xml) // konstruktor
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
        }

        private void PoliczPrety()
        {
            rozstaw = 120;

            // The bar count grows by one for every 120 mm of L from 920 upwards, reaching 9 from
            // 1280. Below 920 ilPret is not assigned here and keeps its previous value, which
            // SprawdzPoprawnosc rejects if it is 0.
            if (L >= 1280)
                ilPret = 9;
            else if (L >= 1160)
                ilPret = 8;
            else if (L >= 1040)
                ilPret = 7;
            else if (L >= 920)
                ilPret = 6;

            // Centres the bar group in the clear opening by splitting the spare width equally on
            // both sides. For example, So = 700 with 6 bars gives (700 - 5 * 120) / 2 = 50.
            o1 = (So - ((ilPret - 1) * rozstaw)) / 2;
        }

        void LiczParametry()
        {
            // Fixed section sizes for this pattern; DRamy is the frame width used in So and in
            // every X offset of the drawing.
            szerProfilWyp = 60;
            ProfilWypelnienia = "60x80x1.5";
            DRamy = 60;
            ProfilPoprzeczki = "60x60x2.0";
            PrzekrojKonstrukcji = "60x60x2.0";

            // The mount type is normalised in stages. A masonry post is remembered in
            // slupekMurkowy and treated as a 180-degree hinge, and the next check turns that into
            // pin hinges, so neither of those two types remains after this point.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.slupekMurkowy)
            {
                slupekMurkowy = true;                
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasy180;
            }
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpieniowe;

            // Opening towards the street overrides whatever type was chosen above, including
            // listwyCeownikowe, with bonded pin hinges.
            if (GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180() == Zawias.KierunkiOtwierania.NaUlice)
            {
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpienioweWklejane;
            }

            rodzajZawiasow = RodzajZawiasu.M16;

            // The hinge and latch allowances are read only after the mount type is final. A
            // masonry post widens each of them by 40 mm.
            DZawias = GetPrzestrzenNaZawias();
            DZamek = GetPrzestrzenNaZderzakFurtka();
            if (slupekMurkowy)
                DZawias += 40;
            if (slupekMurkowy)
                DZamek += 40;

            // Clear width between the two frame profiles. For example, L = 1000 with allowances of
            // 30 and 30 gives 1000 - (30 + 30 + 120) = 820. listwyCeownikowe takes off another 20
            // mm, and the right-hinge branch of GetElementKonstrukcji also shifts the left frame
            // by 20.
            So = L - (DZawias + DZamek + 2 * DRamy);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                So -= 20;

            // H1 is the frame height; with an arch, the arch height wysLuku is taken off H.
            if (CzyLuk)
            {
                H1 = H - wysLuku;
            }
            else
            {
                H1 = H;
            }

            // Handle height above the bottom edge uses fixed steps for taller frames. Below 1211
            // it drops one for one with H1, so H1 = 1100 gives 940 - 110 = 830.
            if (H1 > 1600)
                Hk = 1100;
            else if (H1 > 1300)
                Hk = 1020;
            else if (H1 > 1210)
                Hk = 940;
            else
                Hk = 940 - (1210 - H1);

            antaba = RodzajAntaba.sodalit; // overkill, ale zostawiam
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            // A fresh element is built on every call, replacing the previous one held in
            // elemFurtka.
            elemFurtka = new ElementKonstrukcji();
            // On a failed check the element carries only the error code set by SprawdzPoprawnosc
            // and the placeholder drawing for individual design.
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }

            // XProfilu is the left edge of the left frame. It lies past the hinge allowance when
            // the hinges are on the left, and past the latch allowance (plus 20 mm for
            // listwyCeownikowe) when they are on the right. Any other direction leaves it at
            // PktWstaw.X.
            double XProfilu = PktWstaw.X;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ||
                kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                XProfilu = PktWstaw.X + DZawias;
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO ||
                kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                XProfilu = PktWstaw.X + DZamek;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                    XProfilu += 20;
            }

            Point XYGornyZawias = new Point(0, 0);
            Point XYDolnyZawias = new Point(0, 0);
            bool ZawiasyPrawe = false;

            // dzieki temu bedzie wiadomo po ktorej stronie sa zawiasy furtki/bramki
            double XWstaw = PktWstaw.X;
            // Hinge X is the outer edge on the hinge side, moved 40 mm inwards past a masonry
            // channel. ZawiasyPrawe records the right-hand case for the hinge and anchor elements.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ||
                kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                if (slupekMurkowy)
                    XWstaw += 40;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    XWstaw += DZawias;
                }
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO ||
                kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                XWstaw = PktWstaw.X + L;
                if (slupekMurkowy)
                    XWstaw -= 40;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    XWstaw -= DZawias;
                }
                ZawiasyPrawe = true;
            }

            // The upper hinge sits 40 mm above the upper crossbar's bottom edge, and the lower one
            // 120 mm above the bottom edge. For example, H = 1500 puts them 860 and 1380 below
            // PktWstaw.Y.
            XYGornyZawias = new Point(XWstaw, PktWstaw.Y + (H / 2) + 150 - 40);
            XYDolnyZawias = new Point(XWstaw, PktWstaw.Y + H - 120);

            // Both hinges get identical settings apart from their point. PrzestrzenNaZawias is
            // taken fresh from GetPrzestrzenNaZawias, so it excludes the 40 mm added to DZawias
            // for a masonry post.
            Zawias zawias = new Zawias();
            zawias.pktWstawienia = XYGornyZawias;
            zawias.typMontazu = typMontazuFurtkaBrama;
            zawias.rodzajZawiasu = rodzajZawiasow;
            zawias.ZawiasyPrawe = ZawiasyPrawe;
            zawias.PrzestrzenNaZawias = GetPrzestrzenNaZawias();
            zawias.KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180();
            elemFurtka.AddToList(zawias);

            Zawias zawias2 = new Zawias();
            zawias2.pktWstawienia = XYDolnyZawias;
            zawias2.typMontazu = typMontazuFurtkaBrama;
            zawias2.rodzajZawiasu = rodzajZawiasow;
            zawias2.ZawiasyPrawe = ZawiasyPrawe;
            zawias2.PrzestrzenNaZawias = GetPrzestrzenNaZawias();
            zawias2.KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180();
            elemFurtka.AddToList(zawias2);

            // Both frame profiles are H1 tall and stand on the bottom edge, so their tops lie at
            // PktWstaw.Y + H - H1, below an arch when there is one.
            ProfilLewy RamaFurtkiLewy = new ProfilLewy(); //lewa rama furtki;
            RamaFurtkiLewy.XWstaw = XProfilu;
            RamaFurtkiLewy.DlugoscProfil = H1;
            RamaFurtkiLewy.SzerokoscProfil = DRamy;
            RamaFurtkiLewy.RysowacWypelnienie = true;
            RamaFurtkiLewy.YDolnejKrawedzi = PktWstaw.Y + H;
            RamaFurtkiLewy.PrzekrojProfil = PrzekrojKonstrukcji;
            elemFurtka.AddToList(RamaFurtkiLewy);

            // 4 mm end cap centred over the top of the left frame profile; the right one mirrors
            // it.
            ZakonczenieKsztaltownikowAluminium zkl = new ZakonczenieKsztaltownikowAluminium();
            zkl.pktWstawienia = new Point(XProfilu + (DRamy / 2), PktWstaw.Y + H - H1);
            zkl.SzerokoscZakonczenia = DRamy;
            zkl.WysokoscZakonczenia = 4;
            elemFurtka.AddToList(zkl);

            ProfilPrawy RamaFurtkiPrawy = new ProfilPrawy(); //prawa rama furtki;
            // The right frame starts after the left frame and the clear width So.
            RamaFurtkiPrawy.XWstaw = XProfilu + DRamy + So;
            RamaFurtkiPrawy.DlugoscProfil = H1;
            RamaFurtkiPrawy.SzerokoscProfil = DRamy;
            RamaFurtkiPrawy.RysowacWypelnienie = true;
            RamaFurtkiPrawy.YDolnejKrawedzi = PktWstaw.Y + H;
            RamaFurtkiPrawy.PrzekrojProfil = PrzekrojKonstrukcji;
            elemFurtka.AddToList(RamaFurtkiPrawy);

            ZakonczenieKsztaltownikowAluminium zkp = new ZakonczenieKsztaltownikowAluminium();
            zkp.pktWstawienia = new Point(XProfilu + DRamy + So + (DRamy / 2), PktWstaw.Y + H - H1);
            zkp.SzerokoscZakonczenia = DRamy;
            zkp.WysokoscZakonczenia = 4;
            elemFurtka.AddToList(zkp);
            //poprzeczki

            ProfilDolny sl2 = new ProfilDolny();
            // The bottom rail fills the clear width between the frames; odsunYDol lifts its bottom
            // edge above the leaf's bottom edge.
            sl2.XWstaw = XProfilu + DRamy;
            sl2.YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol;
            sl2.PrzekrojProfil = "180x40x1.5";
            sl2.RysowacWypelnienie = true;
            sl2.DlugoscProfil = So;
            sl2.SzerokoscProfil = 180;
            elemFurtka.AddToList(sl2);

            ProfilDolny PoprzeczkaGorna = new ProfilDolny();
            PoprzeczkaGorna.XWstaw = XProfilu + DRamy;
            // The upper crossbar's bottom edge lies 150 mm below mid-height, and the upper hinge
            // is placed from the same figure.
            PoprzeczkaGorna.YDolnejKrawedzi = PktWstaw.Y + H / 2 + 150;
            PoprzeczkaGorna.PrzekrojProfil = "80x20x1.5";
            PoprzeczkaGorna.RysowacWypelnienie = true;
            PoprzeczkaGorna.DlugoscProfil = So;
            PoprzeczkaGorna.SzerokoscProfil = 80;
            elemFurtka.AddToList(PoprzeczkaGorna);

            // A masonry-post mount adds a 40 mm channel at each outer end of L, matching the 40 mm
            // added to both allowances in LiczParametry.
            if (slupekMurkowy)
            {
                CeownikMontazowyZawias ceownikLewy = new CeownikMontazowyZawias();
                ceownikLewy.XWstaw = PktWstaw.X;
                ceownikLewy.DlugoscCeownik = H1;
                ceownikLewy.SzerokoscCeownik = 40;
                ceownikLewy.YDolnejKrawedzi = PktWstaw.Y + H;
                ceownikLewy.PrzekrojCeownik = "60x40";
                ceownikLewy.RysowacWypelnienie = true;
                elemFurtka.AddToList(ceownikLewy);

                CeownikMontazowyZawias ceownikPrawy = new CeownikMontazowyZawias();
                ceownikPrawy.XWstaw = PktWstaw.X + L - 40;
                ceownikPrawy.DlugoscCeownik = H1;
                ceownikPrawy.SzerokoscCeownik = 40;
                ceownikPrawy.YDolnejKrawedzi = PktWstaw.Y + H;
                ceownikPrawy.PrzekrojCeownik = "60x40";
                ceownikPrawy.RysowacWypelnienie = true;
                elemFurtka.AddToList(ceownikPrawy);
            }

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaGora = new Kotwa();
                kotwaGora.PktWstawienia = XYGornyZawias;
                kotwaGora.RodzajZawiasu = rodzajZawiasow;
                kotwaGora.ZawiasyPrawe = ZawiasyPrawe;
                elemFurtka.AddToList(kotwaGora);

                Kotwa kotwaDol = new Kotwa();
                kotwaDol.PktWstawienia = XYDolnyZawias;
                kotwaDol.RodzajZawiasu = rodzajZawiasow;
                kotwaDol.ZawiasyPrawe = ZawiasyPrawe;
                elemFurtka.AddToList(kotwaDol);
            }

            // wstawianie wypelnienia pionowego
            double odsun = 0;
            // Both known directions use the same offset o1; any other direction starts the bars
            // right at the frame.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ||
                kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                odsun = o1;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO ||
                kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                odsun = o1;
            }

            for (int i = 0; i < ilPret; ++i)
            {

                // Bar positions advance by rozstaw from the first one, each bar spans the whole
                // height H rather than H1, and each gets an end cap at the top.
                // WybierzZakonczeniePreta returns the cap to draw, so its result replaces zp.
                ZakonczeniePreta zp = new ZakonczeniePreta(new Point((XProfilu + DRamy + odsun) + (i * rozstaw), PktWstaw.Y));
                zp.grot = Grot.AL;
                zp.szerokoscZaslepki = szerProfilWyp;
                zp = zp.WybierzZakonczeniePreta();


                KsztaltownikPionowy ksztaltownikPionowy = new KsztaltownikPionowy();
                ksztaltownikPionowy.DlugoscKszt = H;
                ksztaltownikPionowy.RysowacWypelnienie = true;
                ksztaltownikPionowy.SzerokoscKszt = szerProfilWyp;
                ksztaltownikPionowy.XWstaw = (XProfilu + DRamy + odsun) + (i * rozstaw);
                ksztaltownikPionowy.YDolnejKrawedziKszt = PktWstaw.Y + H;
                ksztaltownikPionowy.Przekroj = ProfilWypelnienia;

                elemFurtka.AddToList(ksztaltownikPionowy);
                elemFurtka.AddToList(zp);
            }

            // uchwyt do wstawienia antaby albo chwytaka
            Point uchwytWstawienie = new Point();
            bool UchwytPrawy = false;
            // The handle goes on the side opposite the hinges, 17 mm into the right frame or 23 mm
            // into the left one. UchwytPrawy stays false for any other direction.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ||
                kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                UchwytPrawy = true;
                uchwytWstawienie = new Point(XProfilu + So + DRamy + 17, PktWstaw.Y + H - Hk);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO ||
                kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                uchwytWstawienie = new Point(XProfilu + 23, PktWstaw.Y + H - Hk);
            }

            // A pull handle moves the point to 20 mm in from the outer edge of the latch-side
            // frame, and the handle is drawn from the top with the full height H.
            if (klamka == RodzajKlamki.Antaba)
            {
                if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ||
                kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                {
                    UchwytPrawy = true;
                    uchwytWstawienie = new Point(XProfilu + (2 * DRamy) + So - 20, PktWstaw.Y + H - Hk);
                }
                else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO ||
                    kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                {
                    uchwytWstawienie = new Point(XProfilu + 20, PktWstaw.Y + H - Hk);
                }


                Antaba a = new Antaba();
                a.pktWstawienia = new Point(uchwytWstawienie.X, PktWstaw.Y);
                a.antabaPoPrawej = UchwytPrawy;
                a.antaba = antaba;
                a.wysokoscAntabySodalit = H;
                elemFurtka.AddToList(a);
            }

            // Catch and lock are added for every handle type at the same point, so with an antaba
            // they follow its shifted position.
            ChwytakFurtki chwytak = new ChwytakFurtki();
            chwytak.czyElektrozaczep = CzyElektrozaczep;
            chwytak.rodzajZamka = zamek;
            chwytak.zamekPoPrawej = UchwytPrawy;
            chwytak.pktWstawienia = uchwytWstawienie;
            chwytak.wysokoscAntabySodalit = H;
            chwytak.wysokoscWstawieniaKlamkiSodalit = Hk;
            elemFurtka.AddToList(chwytak);

            Zamek zamekFurtki = new Zamek();
            zamekFurtki.czyElektrozaczep = CzyElektrozaczep;
            zamekFurtki.rodzajKlamki = klamka;
            zamekFurtki.rodzajZamka = zamek;
            zamekFurtki.zamekPoPrawej = UchwytPrawy;
            zamekFurtki.pktWstawienia = uchwytWstawienie;
            elemFurtka.AddToList(zamekFurtki);

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double DopSkrzynki = PktWstaw.Y + wysPG + DRamy; // domyślnie nad płotkiem (150 + rama 60 = 210)
                // Mailbox X is fitted within the clear width starting after the left frame, and
                // the bar offset odsun is passed as well.
                double DopSkrzynkiX = WyznaczXPolozeniaSkrzynka((XProfilu + DRamy), skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.pionowy, odsun);

                // With a closed ending, height bands move the box. For 1500 < H ≤ 1600 and for H >
                // 1800, its insertion point lies 1450 above the bottom edge. For 1600 < H ≤ 1800
                // it lies 5 mm below the frame plus wysPG2, and up to 1500 the default stays.
                if (CzyZakonczenieZamkniete)
                {
                    if (H > 1500 && H <= 1600)
                    {
                        DopSkrzynki = PktWstaw.Y + H - 1450;
                    }
                    else if (H > 1600 && H <= 1800)
                    {
                        DopSkrzynki = PktWstaw.Y + DRamy + wysPG2 + 5;
                    }
                    else if (H > 1800)
                    {
                        DopSkrzynki = PktWstaw.Y + H - 1450;
                    }
                }

                skrzynka.pktWstawienia = new Point(DopSkrzynkiX, DopSkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemFurtka.AddToList(skrzynka);
            }

            return elemFurtka;
        }
    }
}
