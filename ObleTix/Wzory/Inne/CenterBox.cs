/*
 * Builds a drawing of a center box from XML parameters. The constructor passes the XML to the
 * inherited DekodujParametryXML. GetElementKonstrukcji runs LiczParametry, which sets the top
 * corner points, and then collects drawing primitives. These are the box outline, optional top and
 * bottom plates, the inner case, the reinforcement, an intercom image, the house number, and the
 * street text. Pressed slots are added when CzyPrzetloczony is set. Coordinates grow along Y from
 * the top plate, through the 1200-high body, to the bottom plate. Every primitive returned by
 * RysujCenterBox is put on the DXF layer "PROFILE".
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Rysunek;


namespace ObleTix.Wzory.Inne
{
    public class CenterBox : SlupekMain, IWzory
    {
        /// <summary>
        /// Height of the main box body. It sets where the bottom plate starts and where the pressed
        /// slots are placed, and it is subtracted from the total height in LiczParametry.
        /// </summary>
        readonly double wysCenterBox = 1200;
        /// <summary>
        /// Width of the box. The inner case rectangles are centred within it by taking half this
        /// value from each top corner.
        /// </summary>
        readonly double szerCenterBox = 400;
        
        /// <summary>
        /// Width of the outer case rectangle. It is centred in the 400 width, giving X offsets of
        /// 20 and 380 from LGora.X.
        /// </summary>
        readonly double szerSkrzynki = 360;
        /// <summary>
        /// Width of the inner case outline. Centred in 400, it spans X offsets 35 to 365.
        /// </summary>
        readonly double szerSkrzynkiWew = 330;
        
        /// <summary>
        /// Upper limits for wysBlachy. The larger one applies when there is no intercom, the
        /// smaller one when any intercom is chosen.
        /// </summary>
        const double wysBlachyMax = 800;        
        const double wysBlachyMaxDom = 500;

        /// <summary>
        /// Replaced with a new instance on every GetElementKonstrukcji call, so nothing carries
        /// over between calls.
        /// </summary>
        ElementKonstrukcji elemCB;

        /// <summary>
        /// Top-left and top-right corners of the box body, offset from PktWstaw by the top plate
        /// height. RysujCenterBox and RysujProstokatZestawKlienta read them, so
        /// WyznaczPktCharakterystyczne must run before either.
        /// </summary>
        Point LGora, PGora;
        double wysBlachy;

        public CenterBox(object xml)
        {
            DekodujParametryXML(xml);
        }

        /// <summary>
        /// Takes the total height minus the 1200 body height and clamps the result, then sets the
        /// corner points. For example, a total height of 2300 gives 1100, which is capped to 800
        /// with no intercom or 500 with one. Lower values are kept as they are, including negative
        /// ones.
        /// </summary>
        void LiczParametry()
        {
            wysBlachy = WysokoscCalegoCenterBox - wysCenterBox;
            if (DomofonCenterBox == CenterBoxDomofon.brak)
            { 
                if(wysBlachy>wysBlachyMax)
                    wysBlachy = wysBlachyMax;
            }
            else
            {
                if(wysBlachy>wysBlachyMaxDom)
                    wysBlachy = wysBlachyMaxDom;
            }

            // Must run before any drawing, because the case, reinforcement-free parts and
            // customer-set rectangle are positioned from LGora and PGora.
            WyznaczPktCharakterystyczne();
        }

        /// <summary>
        /// Entry point for building the element. It recomputes the parameters on each call, then
        /// fills a new ElementKonstrukcji.
        /// </summary>
        public ElementKonstrukcji GetElementKonstrukcji()
        {
            // Sets LGora and PGora, which RysujCenterBox depends on, so this call has to stay
            // first.
            LiczParametry();

            elemCB = new ElementKonstrukcji();
            
            #region Tworzenie List prymitywow
            elemCB.AddToListaPrymitywow(RysujCenterBox());
            
            // The pressed slots are built as a separate primitive list, so the "PROFILE" layer
            // assignment made inside RysujCenterBox does not reach them.
            if (CzyPrzetloczony)
            {
                elemCB.AddToListaPrymitywow(RysujPrzetloczenia());
            }
            #endregion

            return elemCB;
        }

        void WyznaczPktCharakterystyczne()
        {
            LGora = new Point(PktWstaw.X, PktWstaw.Y + WysokoscBlachyGornej);
            PGora = new Point(PktWstaw.X + szerCenterBox, PktWstaw.Y + WysokoscBlachyGornej);
        }

        /// <summary>
        /// Gathers every visible primitive of the box into one list in drawing order. Outline and
        /// plates come first, then the case, meter line, reinforcement, intercom image, house
        /// number, logo, customer-set rectangle and street text. At the end it tags all of them
        /// with the DXF layer.
        /// </summary>
        List<ObiektRysunku> RysujCenterBox()
        {
            SolidColorBrush szaryKolorAlu = new SolidColorBrush(Color.FromArgb(255, 229, 229, 229));
            
            List<ObiektRysunku> lista = new List<ObiektRysunku>();

            RysujWlasciwyCenterbox(lista);
            RysujBlacheGorna(lista);
            RysujBlacheDolna(lista);

            #region Skrzynka
            // The outer case starts 435.5 below the body top and is 95 high. Its corners are
            // computed from LGora and PGora so that it stays centred in the 400 width.
            float przes = 435.5f;
            Point L = new Point(LGora.X + (szerCenterBox / 2) - (szerSkrzynki / 2), LGora.Y + przes);
            Point P = new Point(PGora.X - (szerCenterBox / 2) + (szerSkrzynki / 2), LGora.Y + przes);
            float dl = 95;
            Point L1 = new Point(L.X, L.Y + dl);
            Point P1 = new Point(P.X, L.Y + dl);
            Ksztalt skrzynka = new Ksztalt(true, false, 2);
            skrzynka.DodajDoObwiedni(new Linia(L, P));
            skrzynka.DodajDoObwiedni(new Linia(P, P1));
            skrzynka.DodajDoObwiedni(new Linia(P1, L1));
            skrzynka.DodajDoObwiedni(new Linia(L1, L));

            lista.Add(skrzynka);
            #endregion

            #region Skrzynka-obrys
            // The inner outline sits 24.76 below the outer case top and is 65.18 high. That leaves
            // 435.5 + 24.76 = 460.26 from the body top to its upper edge.
            float przesPCB = 24.76f;

            Point L2 = new Point(LGora.X + (szerCenterBox / 2) - (szerSkrzynkiWew / 2), LGora.Y + przes + przesPCB);
            Point P2 = new Point(PGora.X - (szerCenterBox / 2) + (szerSkrzynkiWew / 2), LGora.Y + przes + przesPCB);
            float dlPCB = 65.18f;
            Point L3 = new Point(L2.X, L2.Y + dlPCB);
            Point P3 = new Point(P2.X, L2.Y + dlPCB);
            Ksztalt obrSkrzynki = new Ksztalt(true, false, 2);            
            obrSkrzynki.DodajDoObwiedni(new Linia(L2, P2));
            obrSkrzynki.DodajDoObwiedni(new Linia(P2, P3));
            obrSkrzynki.DodajDoObwiedni(new Linia(P3, L3));
            obrSkrzynki.DodajDoObwiedni(new Linia(L3, L2));

            lista.Add(obrSkrzynki);
            #endregion Skrzynka-obrys

            #region Liczniki numer seryjny

            // A single horizontal line across the inner outline width, 57.09 below the inner
            // outline top.
            float przesLicz = 57.09f;
            Point NSGP = new Point(L2.X, L2.Y + przesLicz);          
            Point NSDP = new Point(P2.X, L2.Y + przesLicz);

            Linia LinLicz = new Linia(NSGP, NSDP);
            lista.Add(LinLicz);
            #endregion

            #region Wzmocnienie
            // A rounded rectangle traced clockwise from its lower-left corner, with arcs of radius
            // 5 joining four straight sides. It spans X 36 to 364 (width 328) and Y wzY to wzY +
            // 365, where wzY is 33 below the top of the body. Only the INOX adapter recolours it.
            double wz = 36;
            double wzY = 33 + WysokoscBlachyGornej;
            Ksztalt kszWzm = new Ksztalt(true, false, 2);
            kszWzm.DodajDoObwiedni(new Luk(new Point(5 + wz, 360 + wzY), new Point(0 + wz, 360 + wzY), new Point(5 + wz, 365 + wzY), 5, 3.14159265358979, 4.71238898038469, Math.PI / 2));
            kszWzm.DodajDoObwiedni(new Linia(new Point(5 + wz, 365 + wzY), new Point(323 + wz, 365 + wzY)));
            kszWzm.DodajDoObwiedni(new Luk(new Point(323 + wz, 360 + wzY), new Point(323 + wz, 365 + wzY), new Point(328 + wz, 360 + wzY), 5, 4.71238898038469, 0, Math.PI / 2));
            kszWzm.DodajDoObwiedni(new Linia(new Point(328 + wz, 360 + wzY), new Point(328 + wz, 5 + wzY)));
            kszWzm.DodajDoObwiedni(new Luk(new Point(323 + wz, 5 + wzY), new Point(328 + wz, 5 + wzY), new Point(323 + wz, 0 + wzY), 5, 0, Math.PI / 2, Math.PI / 2));
            kszWzm.DodajDoObwiedni(new Linia(new Point(323 + wz, 0 + wzY), new Point(5 + wz, 0 + wzY)));
            kszWzm.DodajDoObwiedni(new Luk(new Point(5 + wz, 5 + wzY), new Point(5 + wz, 0 + wzY), new Point(0 + wz, 5 + wzY), 5, Math.PI / 2, Math.PI, Math.PI / 2));
            kszWzm.DodajDoObwiedni(new Linia(new Point(0 + wz, 5 + wzY), new Point(0 + wz, 360 + wzY)));

            if(Adapter == "INOX")
                kszWzm.kolor = szaryKolorAlu;

            lista.Add(kszWzm);

            #endregion  //Wzmocnienie

            #region Domofon

            // The switch picks an image file, a size value for Raster, and a position. If a Panel
            // value has no case, domofon stays empty and no intercom image is added later.
            string domofon = "";

            int fontsizeDom = 0;

            Point ptDom = new Point(0, 0);

            switch (DomofonCenterBox)
            {
                case CenterBoxDomofon.brak:
                    domofon = "";
                    break;

                case CenterBoxDomofon.FAM_P:                    
                    switch (Panel)                    
                    {
                        case "JedenPrzycisk":
                            domofon = "DOMOFON_ACO_1_PRZYCISK.png";
                            break;
                        case "DwaPrzyciski":                            
                            domofon = "DOMOFON_ACO_2_PRZYCISKI_197x90.png";
                            break;
                        case "SzyfratorJedenPrzycisk":                            
                            domofon = "DOMOFON_ACO_1_PRZYCISK_SZYFRATOR.png";
                            break;
                        case "SzyfratorDwaPrzyciski":
                            domofon = "DOMOFON_ACO_2_PRZYCISKI_SZYFRATOR.png";
                            break;
                    }

                    fontsizeDom = 197; 
                    
                    // When a street name or house number is present, the image moves left to X 77
                    // to leave room for the address. Otherwise it sits at X 155.
                    if (NazwaUlicy != "" || NumerDomu != "")                    
                        ptDom = new Point(77, 117 + WysokoscBlachyGornej);                    
                    else                    
                        ptDom = new Point(155, 117 + WysokoscBlachyGornej);

                    break;

                case CenterBoxDomofon.FAM_PV:
                    switch (Panel)                    
                    {
                        case "JedenPrzycisk":
                            domofon = "VIDEODOMOFON_ACO_1_PRZYCISK.png";                            
                            break;
                        case "DwaPrzyciski":
                            domofon = "VIDEODOMOFON_ACO_2_PRZYCISKI_286x90.png";                            
                            break;
                        case "SzyfratorJedenPrzycisk":
                            domofon = "VIDEODOMOFON_ACO_1_PRZYCISK_SZYFRATOR.png";                            
                            break;
                        case "SzyfratorDwaPrzyciski":
                            domofon = "VIDEODOMOFON_ACO_2_PRZYCISKI_SZYFRATOR.png";                            
                            break;
                    }

                    fontsizeDom = 286;
                    
                    if (NazwaUlicy!= "" || NumerDomu!= "")                    
                        ptDom = new Point(77, 72 + WysokoscBlachyGornej);                    
                    else                    
                        ptDom = new Point(155, 72 + WysokoscBlachyGornej);

                    break;

                // The Hikvision variant uses size 190 by default. Only SzyfratorJedenPrzycisk
                // switches to the modular image, raises the size to 300 and lifts the image 50 up.
                // SzyfratorDwaPrzyciski has no case here, so it produces no image.
                case CenterBoxDomofon.FAM_PV_HK:
                    fontsizeDom = 190;

                    double wystPanel = 0;

                    switch (Panel)
                    {
                        case "JedenPrzycisk":
                            domofon = "Hikvision_1P.png";
                            break;

                        case "DwaPrzyciski":
                            domofon = "Hikvision_2P.png";
                            break;

                        case "SzyfratorJedenPrzycisk":
                            fontsizeDom = 300;
                            wystPanel = 50;
                            domofon = "Hikvision_modulowy.png";
                            break;
                    }

                    if (NazwaUlicy != "" || NumerDomu != "")
                        ptDom = new Point(77, 120 + WysokoscBlachyGornej - wystPanel);
                    else
                        ptDom = new Point(155, 120 + WysokoscBlachyGornej - wystPanel);
                    
                    break;
            }
            #endregion

            #region Numer domu

            // Defaults for a one-character number: scale 1.0, font 100, no spacing and line height
            // 30. The two- and three-character branches change these, and odstepNumeru and
            // wysCyfry are also passed to the street text below.
            double rozNumeru = 1.0;
            int odstepNumeru = 0;
            int fontsizeLiczby = 100;
            double wysCyfry = 30;

            Point ptNumeruDomu = new Point(230.50 + PktWstaw.X, 138 + WysokoscBlachyGornej);
            Point ptDekieluDomu = new Point(179, 325 + WysokoscBlachyGornej);

            // Default position for a trailing letter. It is used only when the number has one
            // character or more than three, since lengths 2 and 3 overwrite it.
            Point ptDekieluDomuPlt = new Point(179, 312);

            bool czyLiteraPlytka = false;

            // A null number is turned into an empty string here. The address checks and Length
            // reads below then treat it as no number.
            if (NumerDomu == null)
                NumerDomu = "";

            if (NumerDomu.Length > 0)
            {
                // A last character that is not 0 to 9 marks the number as ending in a letter. That
                // letter is drawn later as Arial Black text rather than as a Cyfra glyph.
                if (!(NumerDomu[NumerDomu.Length - 1] >= '0' && NumerDomu[NumerDomu.Length - 1] <= '9'))
                    czyLiteraPlytka = true;
            }

            // A single character is always drawn as a Cyfra, even when it is a letter. In that
            // case it is also drawn again as text at the default letter position.
            if (NumerDomu.Length == 1)
            {
                Cyfra cyfra = new Cyfra(NumerDomu[0], ptNumeruDomu, rozNumeru);
                lista.AddRange(cyfra.GetListaPrymitywow());
            }
            else if (NumerDomu.Length == 2)
            {
                // Two characters use a 72 spacing from X 193.55. A trailing letter skips the
                // second Cyfra, and its text goes 16 past that slot, 58.71 lower.
                fontsizeLiczby = 90;
                ptNumeruDomu = new Point(PktWstaw.X + 193.55, 138 + WysokoscBlachyGornej);
                ptDekieluDomuPlt = new Point(ptNumeruDomu.X + 72d + 16.0d, ptNumeruDomu.Y + 58.709999084472656d);

                Cyfra cyfra = new Cyfra(NumerDomu[0], ptNumeruDomu, rozNumeru);
                lista.AddRange(cyfra.GetListaPrymitywow());

                if (!czyLiteraPlytka)
                {
                    cyfra = new Cyfra(NumerDomu[1], new Point(ptNumeruDomu.X + 72d, ptNumeruDomu.Y), rozNumeru);
                    lista.AddRange(cyfra.GetListaPrymitywow());
                }
            }
            else if (NumerDomu.Length == 3)
            {
                // Three characters shrink to about two thirds with a spacing of 48. For example,
                // "12A" draws '1' at X + 193.55 and '2' at X + 241.55. It then places the 'A' text
                // at X + 305.55, 39.15 below Y 164 + top plate height, in font 60. Numbers longer
                // than three get no Cyfra glyphs at all.
                rozNumeru = 0.6666666865348816;
                fontsizeLiczby = 60;
                odstepNumeru = 18;
                wysCyfry = 22;

                ptNumeruDomu = new Point(PktWstaw.X + 193.55, 164 + WysokoscBlachyGornej);
                ptDekieluDomuPlt = new Point(ptNumeruDomu.X + 96d + 16.0d, ptNumeruDomu.Y + 39.150001525878906d);

                Cyfra cyfra = new Cyfra(NumerDomu[0], ptNumeruDomu, rozNumeru);
                lista.AddRange(cyfra.GetListaPrymitywow());

                cyfra = new Cyfra(NumerDomu[1], new Point(ptNumeruDomu.X + 48d, ptNumeruDomu.Y), rozNumeru);
                lista.AddRange(cyfra.GetListaPrymitywow());

                if (!czyLiteraPlytka)
                {
                    cyfra = new Cyfra(NumerDomu[2], new Point(ptNumeruDomu.X + 96d, ptNumeruDomu.Y), rozNumeru);
                    lista.AddRange(cyfra.GetListaPrymitywow());
                }
            }
            #endregion

            #region Wyswietl napis dla plytki

            if (czyLiteraPlytka)
            {
                // Only the last character is written. Its size comes from fontsizeLiczby, which is
                // 100, 90 or 60 depending on the number length.
                Napis nap = new Napis(ptDekieluDomuPlt, NumerDomu[NumerDomu.Length - 1].ToString(), fontsizeLiczby, "Arial Black", 0.5, "");
                nap.MeasureString();
                lista.Add(nap);
            }
            #endregion

            #region Domofony
            if (domofon != "")
            {
                // The image is loaded from the PMResources assembly through a WPF pack URI. The
                // third argument is the size chosen in the intercom switch.
                Uri uri = new Uri("pack://application:,,,/PMResources;component/Graphics/Domofony/" + domofon);
                Raster rasterDomofon = new Raster(uri, ptDom, fontsizeDom);
                lista.Add(rasterDomofon);
            }
            #endregion

            #region Logotyp Elnefen - dla adaptera INOX

            // The INOX adapter adds a logo image at a fixed spot near the bottom of the
            // reinforcement. The reinforcement is also recoloured for INOX above.
            if (Adapter == "INOX")
            {
                Uri uri = new Uri("pack://application:,,,/PMResources;component/Graphics/Domofony/elnefen.png");
                Point loc = new Point(300.61999511718750d, 373.74d + WysokoscBlachyGornej);
                Raster rasterlogoelnefen = new Raster(uri, loc, 16);
                lista.Add(rasterlogoelnefen);
            }
            #endregion          

            #region ZESTAW KLIENTA

            // When the customer supplies the intercom set, a grey placeholder rectangle marks its
            // place. This is independent of whether an intercom image was chosen.
            if(ZestawDomofon == "ZestawKlienta")
            {
                RysujProstokatZestawKlienta(lista);
            }
            #endregion

            #region Plakietka Adresowa Ulica

            // Both street lines are always passed, even when empty. Only the vertical start
            // changes with them.
            List<string> nazwa_ulicy= new List<string>();
            nazwa_ulicy.Add(NazwaUlicy);
            nazwa_ulicy.Add(NazwaUlicy2);

            // The default Y is 325 below the top plate. It becomes 335 when the second line is
            // empty, or 310 when only the first line is empty. If both are empty, the first test
            // wins and Y is 335.
            if (NazwaUlicy2 == "")            
                ptDekieluDomu.Y = 335 + WysokoscBlachyGornej;
            else if (NazwaUlicy == "")
                ptDekieluDomu.Y = 310 + WysokoscBlachyGornej;

            // odstepNumeru and wysCyfry come from the house-number branch, so a three-character
            // number also changes how the street text is spaced.
            NapisWielowierszowy napWiel = new NapisWielowierszowy(ptDekieluDomu, nazwa_ulicy, odstepNumeru, "Gabriola", 14, wysCyfry, "");
            lista.Add(napWiel);

            #endregion

            #region Umieszczenie obiektow w klasie                 

            // This runs after every addition above, including the outline and plates, so every
            // primitive in this list ends up on the "PROFILE" layer.
            foreach (ObiektRysunku obiekt in lista)            
                obiekt.NazwaWarstwyDXF = "PROFILE";            
            #endregion

            return lista;
        }

        /// <summary>
        /// Draws a light-grey 90.83 × 197 rectangle 117 below the body top. Its X offset is 70.08
        /// when an address is present and 154.08 when it is not, following the same address test
        /// used to place the intercom image.
        /// </summary>
        void RysujProstokatZestawKlienta(List<ObiektRysunku> lista)
        {
            Ksztalt ZKProstokat = new Ksztalt(Brushes.LightGray);

            double odstEdge = 154.08d;
            double odstGora = 117d;
            double szer_ZK = 90.83;
            double wys_ZK = 197d;

            if (NazwaUlicy != "" || NumerDomu!="")
                odstEdge = 70.08d;

            Point LG_ZK = new Point(LGora.X + odstEdge, LGora.Y + odstGora);
            Point PG_ZK = new Point(LGora.X + odstEdge + szer_ZK, PGora.Y + odstGora);
            Point LD_ZK = new Point(LGora.X + odstEdge, LGora.Y + odstGora + wys_ZK);
            Point PD_ZK = new Point(LGora.X + odstEdge + szer_ZK, LGora.Y + odstGora + wys_ZK);

            ZKProstokat.DodajDoObwiedni(new Linia(LG_ZK, PG_ZK));
            ZKProstokat.DodajDoObwiedni(new Linia(PG_ZK, PD_ZK));
            ZKProstokat.DodajDoObwiedni(new Linia(PD_ZK, LD_ZK));
            ZKProstokat.DodajDoObwiedni(new Linia(LD_ZK, LG_ZK));

            lista.Add(ZKProstokat);
        }

        /// <summary>
        /// Draws the 400 × 1200 body outline, starting at Y equal to the top plate height. It uses
        /// four straight sides with quarter arcs of radius 5 at the corners. The very small
        /// coordinate values in it are effectively zero.
        /// </summary>
        void RysujWlasciwyCenterbox(List<ObiektRysunku> lista)
        {
            Ksztalt k_centerbox = new Ksztalt(true);          

            double d = WysokoscBlachyGornej;

            List<ObiektRysunkuProsty> left = new List<ObiektRysunkuProsty>
            {
                new Linia(new Point(0.0000000000000d, 5 + d), new Point(-0.000000000000227d, 1195 + d)),
                new Luk(new Point(4.99999999999977d, 1195 + d), new Point(-0.000000000000227d, 1195 + d), new Point(4.99999999999977d, 1200 + d), 5.00d, 3.14159265358979, 4.71238898038469d, Math.PI / 2),
                new Linia(new Point(4.99999999999977d, 1200 + d), new Point(395.0d, 1200 + d)),
                new Luk(new Point(395.0d, 1195 + d), new Point(395.0d, 1200 + d), new Point(400.0d, 1195 + d), 5.00d, 4.71238898038469d, 0.0d, Math.PI / 2),
                new Linia(new Point(400.0d, 1195 + d), new Point(400.0d, 5 + d)),
                new Luk(new Point(395.0d, 5 + d), new Point(400.0d, 5 + d), new Point(395.0d, -8.88178419700125E-16 + d), 5.00d, 0.000000000000000177635683940025d, Math.PI / 2, Math.PI / 2),
                new Linia(new Point(395.0d, 0.0d + d), new Point(5.0d, 0.0d + d)),
                new Luk(new Point(5.0d, 5.0d + d), new Point(5.0d, 0.0d + d), new Point(0.0d, 5.0d + d), 5.00, Math.PI / 2, Math.PI, Math.PI / 2)
            };            
            // The outline segments are added in the order listed, so consecutive entries must
            // share endpoints to form a closed loop.
            left.ForEach(o => k_centerbox.DodajDoObwiedni(o));                       
            lista.Add(k_centerbox);
        }

        /// <summary>
        /// Draws the bottom plate only when its height is positive. It is a 400-wide rounded
        /// rectangle starting right below the body, at Y equal to the top plate height plus 1200.
        /// </summary>
        void RysujBlacheDolna(List<ObiektRysunku> lista)
        {
            if (WysokoscBlachyDolnej > 0)
            {
                Ksztalt blachaDolna = new Ksztalt(Brushes.LightGray);

                double d = WysokoscBlachyGornej + wysCenterBox;

               // The temporary list only exists to feed ForEach. The shape keeps its segments, and
               // the list itself is discarded.
               new List<ObiektRysunku>
               {
                    new Linia(new Point(5.0d, WysokoscBlachyDolnej + d), new Point(395.0d, WysokoscBlachyDolnej + d)),
                    new Luk(new Point(395.0d, WysokoscBlachyDolnej - 5 + d), new Point(395.0d, WysokoscBlachyDolnej + d), new Point(400.0d, WysokoscBlachyDolnej - 5 + d), 5.00d, 4.71238898038469d, 0.0d, Math.PI / 2),
                    new Linia(new Point(400.0d, WysokoscBlachyDolnej - 5 + d), new Point(400.0d, 5 + d)),
                    new Luk(new Point(395.0d, 5 + d), new Point(400.0d, 5 + d), new Point(395.0d, 0.0d + d), 5.00d, 0.0d, Math.PI / 2, Math.PI / 2),
                    new Linia(new Point(395.0d, 0.0d + d), new Point(5.0d, 0.0d + d)),
                    new Luk(new Point(5.0d, 5 + d), new Point(5.0d, 0.0d + d), new Point(0.0d, 5 + d), 5.00d, Math.PI / 2, Math.PI, Math.PI / 2),
                    new Linia(new Point(0.0d, 5 + d), new Point(0.0d, WysokoscBlachyDolnej - 5 + d)),
                    new Luk(new Point(5.0d, WysokoscBlachyDolnej - 5 + d), new Point(0.0d, WysokoscBlachyDolnej - 5 + d), new Point(5.0d, WysokoscBlachyDolnej + d), 5.00d, Math.PI, 4.71238898038469d, Math.PI / 2)
                }.ForEach(o => blachaDolna.DodajDoObwiedni(o));

                lista.Add(blachaDolna);
            }
        }

        /// <summary>
        /// Draws the top plate from Y 0 to its height, with radius 5 corners, only when that height
        /// is positive. With a zero top plate height, the body starts at Y 0.
        /// </summary>
        void RysujBlacheGorna(List<ObiektRysunku> lista)
        {
            if (WysokoscBlachyGornej > 0)
            {
                Ksztalt blachaGorna = new Ksztalt(Brushes.LightGray);

                new List<ObiektRysunku>
                {
                    new Linia(new Point(5.0d, WysokoscBlachyGornej), new Point(395.0d, WysokoscBlachyGornej)),
                    new Luk(new Point(395.0d, WysokoscBlachyGornej - 5), new Point(395.0d, WysokoscBlachyGornej), new Point(400.0d, WysokoscBlachyGornej - 5), 5.00d, 4.71238898038469d, 0.0d, Math.PI / 2),
                    new Linia(new Point(400.0d, WysokoscBlachyGornej - 5), new Point(400.0d, 5)),
                    new Luk(new Point(395.0d, 5), new Point(400.0d, 5), new Point(395.0d, 0.0d), 5.00d, 0.0d, Math.PI / 2, Math.PI / 2),
                    new Linia(new Point(395.0d, 0.0d), new Point(5.0d, 0.0d)),
                    new Luk(new Point(5.0d, 5), new Point(5.0d, 0.0d), new Point(0.0d, 5), 5.00d, Math.PI / 2, Math.PI, Math.PI / 2),
                    new Linia(new Point(0.0d, 5), new Point(0.0d, WysokoscBlachyGornej - 5)),
                    new Luk(new Point(5.0d, WysokoscBlachyGornej - 5), new Point(0.0d, WysokoscBlachyGornej - 5), new Point(5.0d, WysokoscBlachyGornej), 5.00d, Math.PI, 4.71238898038469d, Math.PI / 2)
                }.ForEach(o => blachaGorna.DodajDoObwiedni(o));

                lista.Add(blachaGorna);
            }
        }

        List<ObiektRysunku> RysujPrzetloczenia()
        {
            List<ObiektRysunku> listaObwiedni = new List<ObiektRysunku>();

            double przxPTO = 92;

            // For example, with PktWstaw (0, 0) and a top plate height of 100, row i = 0 has lines
            // at Y 1174 and 1186 running from X 98 to 306. Its PunktWstawienia is (92, -740), and
            // each next row is 108.5 lower in Y.
            for (int i = 0; i < 5; i++)
            {
                List<ObiektRysunku> lst = new List<ObiektRysunku>();
                Linia linPTOGora = new Linia(new Point(PktWstaw.X + przxPTO + 6, PktWstaw.Y + wysCenterBox + WysokoscBlachyGornej - 126 - i * 108.5),
                                             new Point(PktWstaw.X + przxPTO + 214, PktWstaw.Y + wysCenterBox + WysokoscBlachyGornej - 126 - i * 108.5));
                lst.Add(linPTOGora);

                Linia linPTODol = new Linia(new Point(PktWstaw.X + przxPTO + 214, PktWstaw.Y + wysCenterBox + WysokoscBlachyGornej - 126 - i * 108.5 + 12),
                                             new Point(PktWstaw.X + przxPTO + 6, PktWstaw.Y + wysCenterBox + WysokoscBlachyGornej - 126 - i * 108.5 + 12));
                lst.Add(linPTODol);

               // Both arcs sweep π between the ends of the two lines. Each centre is the midpoint
               // 6 below the upper line, and its start and end points are the line endpoints,
               // giving round slot ends.
               Luk lukPTOPocz = new Luk(new Point(PktWstaw.X + przxPTO + 6, PktWstaw.Y + wysCenterBox + WysokoscBlachyGornej - 126 - i * 108.5 + 6),
                                             new Point(PktWstaw.X + przxPTO + 6, PktWstaw.Y + wysCenterBox + WysokoscBlachyGornej - 126 - i * 108.5 + 12),
                                             new Point(PktWstaw.X + przxPTO + 6, PktWstaw.Y + wysCenterBox + WysokoscBlachyGornej - 126 - i * 108.5),
                                             6.0d, Math.PI / 2, 4.71238898038469d, Math.PI);
                lst.Add(lukPTOPocz);

                Luk lukPTOEnd = new Luk(new Point(PktWstaw.X + przxPTO + 214, PktWstaw.Y + wysCenterBox + WysokoscBlachyGornej - 126 - i * 108.5 + 6),
                                             new Point(PktWstaw.X + przxPTO + 214, PktWstaw.Y + wysCenterBox + WysokoscBlachyGornej - 126 - i * 108.5),
                                             new Point(PktWstaw.X + przxPTO + 214, PktWstaw.Y + wysCenterBox + WysokoscBlachyGornej - 126 - i * 108.5 + 12),
                                             6.0d, 4.71238898038469d, Math.PI / 2, Math.PI);
                lst.Add(lukPTOEnd);

                Obrazek obrPTO = new Obrazek(lst, "przetloczenie")
                {
                    PunktWstawienia = new Point(przxPTO, PktWstaw.Y - WysokoscBlachyGornej - 640 - i * 108.5),
                };
                listaObwiedni.Add(obrPTO);
            }
            return listaObwiedni;
        }
    }
    class ElementZastepczy
    {

    }
}
