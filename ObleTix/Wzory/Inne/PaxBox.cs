/*
 * Produces the drawing of PaxBox as a list of drawing primitives. The list holds frame posts, feet
 * and a top bar, optional top and bottom sheets, a RysujDrzwiczki rectangle with hinge squares and
 * handle outlines, a RysujModulNaListy module, and a user module with an adapter outline, raster
 * images, the house number and street text. GetElementKonstrukcji first runs LiczParametry to fix
 * the reference points. RysujPaxBox then calls the helpers in a fixed order, and each one appends
 * to one shared list. RysujDrzwiczki raises the inherited WysokoscBlachyGornej by 1 when it is
 * positive, so later helpers see the raised value until GetElementKonstrukcji restores it. Most
 * coordinates are absolute, with y running from the top bar at 0 to the feet at
 * WysokoscCalegoCenterBox.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Rysunek;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ObleTix.Wzory.Inne
{
    /// <summary>
    /// Drawing happens only through GetElementKonstrukcji. The private fields (elemCB, the
    /// reference points, wysBlachy) are per-call state that each call to it rewrites.
    /// </summary>
    class PaxBox : SlupekMain, IWzory
    {
        /// <summary>
        /// Result container, created anew in every GetElementKonstrukcji call.
        /// </summary>
        ElementKonstrukcji elemCB;
        /// <summary>
        /// Corner and middle points of the 450-wide outline, set by WyznaczPktCharakterystyczne
        /// from PktWstaw. The L points sit at PktWstaw.X and the P points 450 to the right. LGora
        /// and PGora feed the koperta outlines and the client rectangle.
        /// </summary>
        private Point LDol, LGora, PDol, PGora, LSrodek, PSrodek; //punkty charakterystyczne
        /// <summary>
        /// What is left of the total height after subtracting wysCenterBox, capped in
        /// LiczParametry.
        /// </summary>
        double wysBlachy;
        #region parametry
        /// <summary>
        /// Subtracted from WysokoscCalegoCenterBox in LiczParametry, and added to the Srodek points
        /// and to the RysujPrzetloczenia rows.
        /// </summary>
        const double wysCenterBox = 1400;
        const double szerCenterBox = 450;
        const double szerokoscTylnychchSlupkow = 48;
        const double szerokoscPrzednichSlupkow = 30;
        /// <summary>
        /// Inset of the 388-wide central modules. Since 31 + 388 = 419 = 450 - 31, they sit centred
        /// with equal margins of 31.
        /// </summary>
        const double xWstawianiaElementowCentralnych = 31;
        /// <summary>
        /// Inset of the 384-wide RysujDrzwiczki rectangle. Since 33 + 384 = 417 = 450 - 33, it is
        /// also centred, 2 narrower on each side than the central modules.
        /// </summary>
        const double xWstawianiaDrzwiczek = 33;
        const double szerokoscModulowCentralnych = 388;
        const double szerokoscDrzwiczek = 384;
        const double wysokoscDrzwiczek = 715.5;
        /// <summary>
        /// Height of the strip at the very bottom. The RysujSlupki feet fill it, and the bottom
        /// sheet is placed to end exactly on top of it.
        /// </summary>
        const double przeswitDolnaBlacha = 21.5;
        const double gornaPoprzeczka = 6;
        const double szczelinaNadPodDrzwiami = 2;
        const double szczelinaNadElementami = 1;
        /// <summary>
        /// Outer and inner widths of the two nested koperta rectangles, each centred in the 450
        /// width.
        /// </summary>
        const double szerSkrzynki = 360;
        const double szerSkrzynkiWew = 330;
        const double wysokoscModulUzytkownika = 368;
        const double wysokoscSkrzynkaNaListy = 150;
        /// <summary>
        /// Offset of the adapter outline and of the keypad image from the user-module corner.
        /// </summary>
        const double odsuniecieAdapteraX = 30;
        const double odsuniecieAdapteraY = 2;
        #endregion

        /// <summary>
        /// Pax Box
        /// </summary>
        /// <param name="xml">Parametry słupka</param>
        public PaxBox(object xml)
        {
            // Decoding happens once, here. Each later GetElementKonstrukcji call redraws from the
            // current property values.
            DekodujParametryXML(xml);
        }

        /// <summary>
        /// Obliczanie parametru wysokosci blachy - gora i dol
        /// </summary>
        void LiczParametry()
        {
            // Example: a total height of 2300 gives 2300 - 1400 = 900. The cap below lowers that
            // to 800 when DomofonCenterBox is brak, or to 500 for any other intercom value. Values
            // at or under the cap, negative ones included, pass unchanged.
            wysBlachy = WysokoscCalegoCenterBox - wysCenterBox;
            if (DomofonCenterBox == CenterBoxDomofon.brak)
            {
                if (wysBlachy > 800)
                {
                    wysBlachy = 800;
                }
            }
            else
            {
                if (wysBlachy > 500)
                {
                    wysBlachy = 500;
                }
            }
            // The reference points depend on WysokoscBlachyGornej, so they are taken here, before
            // RysujDrzwiczki raises it.
            WyznaczPktCharakterystyczne();
        }


        /// <summary>
        /// Uzyskaj elementy konstrukcji pax box
        /// </summary>
        public ElementKonstrukcji GetElementKonstrukcji()
        {
            // Must run first: it recomputes the reference points from the current properties, and
            // RysujModulNaListy, RysujProstokatZestawKlienta and RysujPrzetloczenia read them.
            LiczParametry();
            // RysujDrzwiczki adds 1 to WysokoscBlachyGornej when it is positive. The value is
            // saved here so the property is the same after the call as before, and repeated calls
            // don't keep growing it.
            var wysokoscBlachyGornejPrzed = WysokoscBlachyGornej;
            elemCB = new ElementKonstrukcji();

            elemCB.AddToListaPrymitywow(RysujPaxBox());

            // RysujPrzetloczenia runs after RysujPaxBox, so its rows use the raised
            // WysokoscBlachyGornej (for example 101 instead of 100).
            if (CzyPrzetloczony == true)
                elemCB.AddToListaPrymitywow(RysujPrzetloczenia());

            WysokoscBlachyGornej = wysokoscBlachyGornejPrzed;
            return elemCB;
        }
        /// <summary>
        /// Wyznaczanie punktow charakterystycznych skrzynki
        /// </summary>
        private void WyznaczPktCharakterystyczne()
        {
            // Example with PktWstaw (0,0) and WysokoscBlachyGornej 100: LGora is (0,100), LSrodek
            // is (0,1500) and LDol is (0, total height). The P points repeat these at x 450.
            LGora = new Point(PktWstaw.X, PktWstaw.Y + WysokoscBlachyGornej);
            LSrodek = new Point(PktWstaw.X, PktWstaw.Y + wysCenterBox + WysokoscBlachyGornej);
            LDol = new Point(PktWstaw.X, PktWstaw.Y + WysokoscCalegoCenterBox);

            PGora = new Point(PktWstaw.X + szerCenterBox, PktWstaw.Y + WysokoscBlachyGornej);
            PSrodek = new Point(PktWstaw.X + szerCenterBox, PktWstaw.Y + wysCenterBox + WysokoscBlachyGornej);
            PDol = new Point(PktWstaw.X + szerCenterBox, PktWstaw.Y + WysokoscCalegoCenterBox);
        }




        /// <summary>
        /// rysowanie pax boxa
        /// </summary>
        List<ObiektRysunku> RysujPaxBox()
        {
            // Opaque light grey (229,229,229), shared by the hinge squares, the handle outlines
            // and, when Adapter is INOX, the adapter outline.
            SolidColorBrush brush = new SolidColorBrush(Color.FromArgb(255, 229, 229, 229));

            List<ObiektRysunku> lista = new List<ObiektRysunku>();
            // Order matters. RysujSlupki runs before RysujDrzwiczki and sees the original
            // WysokoscBlachyGornej; every helper after RysujDrzwiczki sees the raised value. Items
            // appear in the list in this call order.
            RysujSlupki(lista);
            RysujDrzwiczki(lista, brush);
            RysujBlacheGorna(lista);
            RysujBlacheDolna(lista);
            RysujModulNaListy(lista);
            // Called last because it, and RysujNumerDomu_NazwaUlicy inside it, set NazwaWarstwyDXF
            // to PROFILE on every item already in the shared list, including the posts, sheets and
            // RysujDrzwiczki parts.
            RysujModulUzytkownika(lista, brush);
            return lista;
        }
        /// <summary>
        /// Draws a rounded outline 328 by 364 with corner radius 5, at x 31 + 30 = 61 and y
        /// WysokoscBlachyGornej + 6 + 2. With WysokoscBlachyGornej 0 it spans x 61–389 and y 8–372,
        /// inside the user module at 7–375.
        /// </summary>
        void RysujAdapter(List<ObiektRysunku> lista, System.Windows.Media.Brush myBrush)
        {
            double offsetX = xWstawianiaElementowCentralnych + odsuniecieAdapteraX;
            double offsetY = WysokoscBlachyGornej + gornaPoprzeczka + odsuniecieAdapteraY;
            double szerAdpter = 328;
            double wysAdpter = 364;
            double r = 5;
            double epsilon = 0.000000000001;

            // The outline is one loop: bottom-left arc, bottom edge, bottom-right arc, right edge,
            // top-right arc, top edge, top-left arc, left edge. Each piece starts where the
            // previous one ends, except for the tiny epsilon on the first arc's start.
            Ksztalt ks = new Ksztalt(myBrush);
            // Each corner arc takes a centre inset by r from both edges, a start point and an end
            // point on the two adjoining edges, the radius, and angle values a quarter turn (π/2)
            // apart.
            Luk ob = new Luk(new Point(r + offsetX, wysAdpter - r + offsetY),
                new Point(0 + epsilon + offsetX, wysAdpter - r + offsetY),
                new Point(r + offsetX, wysAdpter + offsetY), r, Math.PI, Math.PI * 3 / 2, Math.PI / 2);
            ks.DodajDoObwiedni(ob);

            Linia li = new Linia(new Point(r + offsetX, wysAdpter + offsetY),
                new Point(szerAdpter - r + offsetX, wysAdpter + offsetY), false);
            ks.DodajDoObwiedni(li);

            ob = new Luk(new Point(szerAdpter - r + offsetX, wysAdpter - r + offsetY),
                new Point(szerAdpter - r + offsetX, wysAdpter + offsetY),
                new Point(szerAdpter + offsetX, wysAdpter - r + offsetY), r, Math.PI * 3 / 2, 0, Math.PI / 2);
            ks.DodajDoObwiedni(ob);

            li = new Linia(new Point(szerAdpter + offsetX, wysAdpter - r + offsetY),
                 new Point(szerAdpter + offsetX, r + offsetY), false);
            ks.DodajDoObwiedni(li);

            ob = new Luk(new Point(szerAdpter - r + offsetX, r + offsetY),
                new Point(szerAdpter + offsetX, r + offsetY),
                new Point(szerAdpter - r + offsetX, 0 + offsetY), r, 0, Math.PI / 2, Math.PI / 2);
            ks.DodajDoObwiedni(ob);

            li = new Linia(new Point(szerAdpter - r + offsetX, 0 + offsetY),
                 new Point(r + offsetX, 0 + offsetY), false);
            ks.DodajDoObwiedni(li);

            ob = new Luk(new Point(r + offsetX, r + offsetY),
                new Point(r + offsetX, 0 + offsetY),
                new Point(0 + offsetX, r + offsetY), r, Math.PI / 2, Math.PI, Math.PI / 2);
            ks.DodajDoObwiedni(ob);

            li = new Linia(new Point(0 + offsetX, r + offsetY),
                 new Point(0 + offsetX, wysAdpter - r + offsetY), false);
            ks.DodajDoObwiedni(li);

            lista.Add(ks);
        }

        /// <summary>
        /// Same loop as RysujAdapter, but the size, position and radius come from the arguments.
        /// RysujModulKlamka uses it for the 52 by 102 outline with radius 5.
        /// </summary>
        void RysujModelProstokatZWygladzonymiKrawedziami(List<ObiektRysunku> lista, System.Windows.Media.Brush myBrush, double szerokosc, double wysokosc, Point pktWstw, double promien)
        {
            double offsetX = pktWstw.X;
            double offsetY = pktWstw.Y;
            double szerAdpter = szerokosc;
            double wysAdpter = wysokosc;
            double r = promien;
            double epsilon = 0.000000000001;

            Ksztalt ks = new Ksztalt(myBrush);
            Luk ob = new Luk(new Point(r + offsetX, wysAdpter - r + offsetY),
                new Point(0 + epsilon + offsetX, wysAdpter - r + offsetY),
                new Point(r + offsetX, wysAdpter + offsetY), r, Math.PI, Math.PI * 3 / 2, Math.PI / 2);
            ks.DodajDoObwiedni(ob);

            Linia li = new Linia(new Point(r + offsetX, wysAdpter + offsetY),
                new Point(szerAdpter - r + offsetX, wysAdpter + offsetY), false);
            ks.DodajDoObwiedni(li);

            ob = new Luk(new Point(szerAdpter - r + offsetX, wysAdpter - r + offsetY),
                new Point(szerAdpter - r + offsetX, wysAdpter + offsetY),
                new Point(szerAdpter + offsetX, wysAdpter - r + offsetY), r, Math.PI * 3 / 2, 0, Math.PI / 2);
            ks.DodajDoObwiedni(ob);

            li = new Linia(new Point(szerAdpter + offsetX, wysAdpter - r + offsetY),
                 new Point(szerAdpter + offsetX, r + offsetY), false);
            ks.DodajDoObwiedni(li);

            ob = new Luk(new Point(szerAdpter - r + offsetX, r + offsetY),
                new Point(szerAdpter + offsetX, r + offsetY),
                new Point(szerAdpter - r + offsetX, 0 + offsetY), r, 0, Math.PI / 2, Math.PI / 2);
            ks.DodajDoObwiedni(ob);

            li = new Linia(new Point(szerAdpter - r + offsetX, 0 + offsetY),
                 new Point(r + offsetX, 0 + offsetY), false);
            ks.DodajDoObwiedni(li);

            ob = new Luk(new Point(r + offsetX, r + offsetY),
                new Point(r + offsetX, 0 + offsetY),
                new Point(0 + offsetX, r + offsetY), r, Math.PI / 2, Math.PI, Math.PI / 2);
            ks.DodajDoObwiedni(ob);

            li = new Linia(new Point(0 + offsetX, r + offsetY),
                 new Point(0 + offsetX, wysAdpter - r + offsetY), false);
            ks.DodajDoObwiedni(li);

            lista.Add(ks);
        }
        /// <summary>
        /// Builds one outline. The left corners use a fixed radius of 2 (szerZawias) and the right
        /// corners use promien. The right edge carries two tabs that stick out 5.3, and the left
        /// edge steps out by 1 between y 7.5 and 67.5.
        /// </summary>
        void RysujModelWewnetrznyKlamka(List<ObiektRysunku> lista, System.Windows.Media.Brush myBrush, double szerokosc, double wysokosc, Point pktWstw, double promien)
        {
            var offsetX = pktWstw.X;
            var offsetY = pktWstw.Y;
            var szerAdpter = szerokosc;
            var wysAdpter = wysokosc;
            // Declared with var and an int literal, so szerZawias / 2 below is integer division: 2
            // / 2 = 1.
            var szerZawias = 2;
            var promienWewnetrz = promien;
            var epsilon = 0.000000000001;

            Ksztalt ks = new Ksztalt(myBrush);
            Luk ob = new Luk(new Point(szerZawias + offsetX, wysAdpter - szerZawias + offsetY),
                new Point(0 + epsilon + offsetX, wysAdpter - szerZawias + offsetY),
                new Point(szerZawias + offsetX, wysAdpter + offsetY), szerZawias, Math.PI, Math.PI * 3 / 2, Math.PI / 2);
            ks.DodajDoObwiedni(ob);

            Linia li = new Linia(new Point(szerZawias + offsetX, wysAdpter + offsetY),
                new Point(szerAdpter - promienWewnetrz + offsetX, wysAdpter + offsetY), false);
            ks.DodajDoObwiedni(li);

            ob = new Luk(new Point(szerAdpter - promienWewnetrz + offsetX, wysAdpter - promienWewnetrz + offsetY),
                new Point(szerAdpter - promienWewnetrz + offsetX, wysAdpter + offsetY),
                new Point(szerAdpter + offsetX, wysAdpter - promienWewnetrz + offsetY),
                promienWewnetrz, Math.PI * 3 / 2, 0, Math.PI / 2);
            ks.DodajDoObwiedni(ob);

            // Right edge, climbing from the bottom corner: up to h - 7.5, out 5.3 and back at h -
            // 15.5, then straight for 44 to h - 59.5.
            li = new Linia(new Point(szerAdpter + offsetX, wysAdpter - promienWewnetrz + offsetY),
                 new Point(szerAdpter + offsetX, wysAdpter - 7.5 + offsetY), false);
            ks.DodajDoObwiedni(li);

            li = new Linia(new Point(szerAdpter + offsetX, wysAdpter - 7.5 + offsetY),
                 new Point(szerAdpter + offsetX + 5.3, wysAdpter - 7.5 + offsetY), false);
            ks.DodajDoObwiedni(li);

            li = new Linia(new Point(szerAdpter + offsetX + 5.3, wysAdpter - 7.5 + offsetY),
                 new Point(szerAdpter + offsetX + 5.3, wysAdpter - 7.5 - 8 + offsetY), false);
            ks.DodajDoObwiedni(li);

            li = new Linia(new Point(szerAdpter + offsetX + 5.3, wysAdpter - 7.5 - 8 + offsetY),
                 new Point(szerAdpter + offsetX, wysAdpter - 7.5 - 8 + offsetY), false);
            ks.DodajDoObwiedni(li);

            li = new Linia(new Point(szerAdpter + offsetX, wysAdpter - 7.5 - 8 + offsetY),
                 new Point(szerAdpter + offsetX, wysAdpter - 7.5 - 8 - 44 + offsetY), false);
            ks.DodajDoObwiedni(li);

            // From here the y values are measured from the top (15.5, then 7.5) rather than from
            // h. The pieces therefore meet end to start only when h - 59.5 = 15.5, that is h = 75,
            // the height RysujModulKlamka passes.
            li = new Linia(new Point(szerAdpter + offsetX, 15.5 + offsetY),
                 new Point(szerAdpter + offsetX + 5.3, 15.5 + offsetY), false);
            ks.DodajDoObwiedni(li);


            li = new Linia(new Point(szerAdpter + offsetX + 5.3, 15.5 + offsetY),
                 new Point(szerAdpter + offsetX + 5.3, 7.5 + offsetY), false);
            ks.DodajDoObwiedni(li);

            li = new Linia(new Point(szerAdpter + offsetX + 5.3, 7.5 + offsetY),
                 new Point(szerAdpter + offsetX, 7.5 + offsetY), false);
            ks.DodajDoObwiedni(li);

            li = new Linia(new Point(szerAdpter + offsetX, 7.5 + offsetY),
                 new Point(szerAdpter + offsetX, promienWewnetrz + offsetY), false);
            ks.DodajDoObwiedni(li);

            ob = new Luk(new Point(szerAdpter - promienWewnetrz + offsetX, promienWewnetrz + offsetY),
                new Point(szerAdpter + offsetX, promienWewnetrz + offsetY),
                new Point(szerAdpter - promienWewnetrz + offsetX, 0 + offsetY), promienWewnetrz, 0, Math.PI / 2, Math.PI / 2);
            ks.DodajDoObwiedni(ob);

            li = new Linia(new Point(szerAdpter - promienWewnetrz + offsetX, 0 + offsetY),
                 new Point(szerZawias + offsetX, 0 + offsetY), false);
            ks.DodajDoObwiedni(li);

            ob = new Luk(new Point(szerZawias + offsetX, szerZawias + offsetY),
                new Point(szerZawias + offsetX, 0 + offsetY),
                new Point(0 + offsetX, szerZawias + offsetY), szerZawias, Math.PI / 2, Math.PI, Math.PI / 2);
            ks.DodajDoObwiedni(ob);

            li = new Linia(new Point(0 + offsetX, szerZawias + offsetY),
                 new Point(0 + offsetX, offsetY + 7.5), false);
            ks.DodajDoObwiedni(li);


            // Left step: out by 1 at y 7.5, down to 67.5, then back in. With h = 75 this step is
            // 7.5 from both ends.
            li = new Linia(new Point(0 + offsetX, offsetY + 7.5),
                 new Point(0 + offsetX - szerZawias / 2, offsetY + 7.5), false);
            ks.DodajDoObwiedni(li);

            li = new Linia(new Point(0 + offsetX - szerZawias / 2, offsetY + 7.5),
                 new Point(0 + offsetX - szerZawias / 2, offsetY + 67.5), false);
            ks.DodajDoObwiedni(li);

            li = new Linia(new Point(0 + offsetX - szerZawias / 2, offsetY + 67.5),
                 new Point(0 + offsetX, offsetY + 67.5), false);
            ks.DodajDoObwiedni(li);

            li = new Linia(new Point(0 + offsetX, offsetY + 67.5),
                 new Point(0 + offsetX, wysAdpter - szerZawias + offsetY), false);
            ks.DodajDoObwiedni(li);

            lista.Add(ks);
        }



        /// <summary>
        /// Draws a 388 by 368 rectangle at (31, WysokoscBlachyGornej + 7). It then adds the
        /// adapter, the intercom image, the keypad image when Szyfrator is "Tak", and the number
        /// and street.
        /// </summary>
        void RysujModulUzytkownika(List<ObiektRysunku> lista, System.Windows.Media.Brush myBrush)
        {
            RysujModulProstokatPelny(lista, szerokoscModulowCentralnych, wysokoscModulUzytkownika,
                          new Point(xWstawianiaElementowCentralnych, WysokoscBlachyGornej + gornaPoprzeczka + szczelinaNadElementami));

            // The adapter outline is always drawn. Adapter INOX only decides whether it gets the
            // grey brush or null.
            if (Adapter == "INOX")
            {
                RysujAdapter(lista, myBrush);
            }
            else
            {
                RysujAdapter(lista, null);
            }


            RysujDomofon(lista);

            if (Szyfrator == "Tak")
            {
                RysujSzyfrator(lista);
            }
            RysujNumerDomu_NazwaUlicy(lista);

            // Sets the layer on every item in the shared list, not just this module's items, so
            // all parts added earlier in RysujPaxBox end up on PROFILE too.
            foreach (var item in lista)
            {
                item.NazwaWarstwyDXF = "PROFILE";
            }
        }

        /// <summary>
        /// Places the keypad image relative to the adapter corner (61, WysokoscBlachyGornej + 9).
        /// Example: DomofonCenterBox brak with an empty NumerDomu gives (187.18,
        /// WysokoscBlachyGornej + 134). A DomofonCenterBox value other than brak or FAM_PV_HK
        /// leaves the base point unchanged.
        /// </summary>
        private void RysujSzyfrator(List<ObiektRysunku> lista)
        {
            var szyfratorPktWstawieniaDomofonu = new Point(xWstawianiaElementowCentralnych + odsuniecieAdapteraX,
                               WysokoscBlachyGornej + gornaPoprzeczka + szczelinaNadElementami + odsuniecieAdapteraY);
            // NumerDomu is compared by value. A null NumerDomu is not equal to the empty string,
            // so it takes the non-empty branch; it is turned into "" only later, in
            // RysujNumerDomu_NazwaUlicy.
            if (DomofonCenterBox == CenterBoxDomofon.brak)
            {
                if (NumerDomu == string.Empty)
                {
                    szyfratorPktWstawieniaDomofonu = new Point(szyfratorPktWstawieniaDomofonu.X + 126.18F,
                        szyfratorPktWstawieniaDomofonu.Y + 125);
                }
                else
                {
                    szyfratorPktWstawieniaDomofonu = new Point(szyfratorPktWstawieniaDomofonu.X + 47.98F,
                       szyfratorPktWstawieniaDomofonu.Y + 125);
                }
            }
            else if (DomofonCenterBox == CenterBoxDomofon.FAM_PV_HK)
            {
                // Panel must not be null here, since ToLower is called on it. The test is a
                // case-insensitive substring match, so SzyfratorJedenPrzycisk matches.
                if (Panel.ToLower().Contains("szyfrator"))
                {
                    if (Szyfrator.ToLower() == "nie")
                    {
                        if (NumerDomu == string.Empty)
                        {
                            szyfratorPktWstawieniaDomofonu = new Point(szyfratorPktWstawieniaDomofonu.X + 70,
                             szyfratorPktWstawieniaDomofonu.Y + 22);
                        }
                        else
                        {
                            szyfratorPktWstawieniaDomofonu = new Point(szyfratorPktWstawieniaDomofonu.X + 70,
                             szyfratorPktWstawieniaDomofonu.Y + 22);
                        }
                    }
                    else
                    {
                        szyfratorPktWstawieniaDomofonu = new Point(szyfratorPktWstawieniaDomofonu.X + 206.93F,
                            szyfratorPktWstawieniaDomofonu.Y + 125);
                    }
                }
                else
                {
                    if (NumerDomu == string.Empty)
                    {
                        szyfratorPktWstawieniaDomofonu = new Point(szyfratorPktWstawieniaDomofonu.X + 209.78F,
                        szyfratorPktWstawieniaDomofonu.Y + 125);
                    }
                    else
                    {
                        // When Panel lacks the substring and a house number is set, the image goes
                        // 215 below the base point instead of 125, at (118.18,
                        // WysokoscBlachyGornej + 224).
                        szyfratorPktWstawieniaDomofonu = new Point(szyfratorPktWstawieniaDomofonu.X + 57.18F,
                        szyfratorPktWstawieniaDomofonu.Y + 215);
                    }
                }
            }

            String nazwaSzyfratora = "szyfrator" + ".png";
            int wysSzyfratora = 115;
            if (nazwaSzyfratora != "")
            {
                // The image is loaded through a WPF pack URI from the referenced PMResources
                // assembly, folder Graphics/Domofony, with wysSzyfratora (115) as the size
                // argument.
                Raster obrazekSzy = new Raster(new Uri("pack://application:,,,/PMResources;component/" + @"Graphics/Domofony/" + nazwaSzyfratora), szyfratorPktWstawieniaDomofonu, wysSzyfratora);
                lista.Add(obrazekSzy);
            }
        }

        /// <summary>
        /// Picks the intercom image from DomofonCenterBox and Panel and places it from the
        /// user-module corner (31, WysokoscBlachyGornej + 7); only FAM_PV_HK yields an image.
        /// Afterwards it adds the small INOX image and, for ZestawKlienta, the grey client
        /// rectangle.
        /// </summary>
        private void RysujDomofon(List<ObiektRysunku> lista)
        {
            string nazwaDomofonu = "";
            int wysDomofonu = 0;

            var pktWstawieniaDomofonu = new Point(xWstawianiaElementowCentralnych,
                                WysokoscBlachyGornej + gornaPoprzeczka + szczelinaNadElementami);

            switch (DomofonCenterBox)
            {
                case CenterBoxDomofon.brak:
                    nazwaDomofonu = "";
                    break;
                case CenterBoxDomofon.FAM_PV_HK:
                    wysDomofonu = 165;

                    // The image height is 165, or 321 for the modular image. A Panel value outside
                    // the three cases leaves nazwaDomofonu empty, so no image is added, although a
                    // position is still computed.
                    switch (Panel)
                    {
                        case "JedenPrzycisk":
                            nazwaDomofonu = "Hikvision_1P.png";
                            break;
                        case "DwaPrzyciski":
                            nazwaDomofonu = "Hikvision_2P.png";
                            break;
                        case "SzyfratorJedenPrzycisk":
                            wysDomofonu = 321;
                            nazwaDomofonu = "Hikvision_modulowy.png";
                            break;
                    }

                    // With szyfrator in Panel and either a keypad or a house number, the image
                    // goes to x 31 + 30 + 40.8 = 101.8 and y + 24. Without szyfrator in Panel it
                    // goes to x 125 and y + 102 when there is no number, or to x 115 and y + 32
                    // when there is one. The last branch (a szyfrator panel alone) uses x 175 and
                    // y + 22.
                    if ((Szyfrator == "Tak" || NumerDomu != string.Empty) && Panel.ToLower().Contains("szyfrator"))
                    {
                        pktWstawieniaDomofonu =
                            new Point(pktWstawieniaDomofonu.X + odsuniecieAdapteraX + 40.8F,
                                      pktWstawieniaDomofonu.Y + odsuniecieAdapteraY + 22);
                    }
                    else if (DomofonCenterBox == CenterBoxDomofon.FAM_PV_HK && !Panel.ToLower().Contains("szyfrator"))
                    {
                        if (NumerDomu == string.Empty)
                        {
                            pktWstawieniaDomofonu =
                                   new Point(pktWstawieniaDomofonu.X + odsuniecieAdapteraX + 64,
                                    pktWstawieniaDomofonu.Y + odsuniecieAdapteraY + 100);
                        }
                        else
                        {
                            pktWstawieniaDomofonu =
                                   new Point(pktWstawieniaDomofonu.X + odsuniecieAdapteraX + 54,
                                    pktWstawieniaDomofonu.Y + odsuniecieAdapteraY + 30);
                        }

                    }
                    else
                    {
                        pktWstawieniaDomofonu =
                        new Point(pktWstawieniaDomofonu.X + 144,
                                  pktWstawieniaDomofonu.Y + 22);
                    }
                    break;
            }

            // An empty name means no Raster is created. This covers brak and any unlisted Panel.
            if (nazwaDomofonu != "")
            {
                Raster obrazek = new Raster(new Uri("pack://application:,,,/PMResources;component/" + @"Graphics/Domofony/" + nazwaDomofonu), pktWstawieniaDomofonu, wysDomofonu);
                lista.Add(obrazek);
            }
            if (Adapter == "INOX")
            {
                // Placed at fixed absolute x 325.62 and y 351.74 plus WysokoscBlachyGornej, not
                // relative to PktWstaw or the adapter offsets. The value 16 is the size argument.
                Raster obrazek2 = new Raster(new Uri("pack://application:,,,/PMResources;component/" + @"Graphics/Domofony/" + "elnefen.png"), new Point(325.62F, 351.74 + WysokoscBlachyGornej), 16);
                lista.Add(obrazek2);

            }
            // The string match is exact and case-sensitive.
            if (ZestawDomofon == "ZestawKlienta")
            {
                RysujProstokatZestawKlienta(lista);
            }
        }
        /// <summary>
        /// Draws the house number as Cyfra glyphs or as text, then the two street lines, inside the
        /// user module cornered at (31, WysokoscBlachyGornej + 7). Numbers of 1, 2 or 3 characters
        /// each have their own scale, positions and font heights. For longer numbers no Cyfra is
        /// drawn; only a trailing letter appears.
        /// </summary>
        private void RysujNumerDomu_NazwaUlicy(List<ObiektRysunku> lista)
        {
            #region wspolne

            double skalaNum = 1.00F;//wartości z rysunku 

            int odstepNumer = 0;
            int wysCzcionkiNrDomu = 100;
            int wysCzcionkiAdres = 30;

            var pktWstawieniaNrDomu = new Point(xWstawianiaElementowCentralnych,
                               WysokoscBlachyGornej + gornaPoprzeczka + szczelinaNadElementami);

            Point pktWstNumeruNieRegTyp = new Point(pktWstawieniaNrDomu.X + 230, pktWstawieniaNrDomu.Y + 108);
            Point pktDodNumeruNieReg = new Point(pktWstawieniaNrDomu.X + 181, pktWstawieniaNrDomu.Y + 300);

            bool czyLiteraMaRegZmienny = false;

            // Default spot for a trailing letter: (179, WysokoscBlachyGornej + 215). It is used as
            // is for a single character and for four or more characters. The x value 179 is
            // absolute, not added to the 31 inset.
            Point pktWstLiczbyDziesTyl = new Point(179, pktWstawieniaNrDomu.Y + 208);
            #endregion

            //wpisywanie numeru domu
            if (NumerDomu == null) NumerDomu = "";

            // A number whose last character isn't 0–9 counts as ending in a letter. For lengths 2
            // and 3 that character is drawn as a Napis instead of a final Cyfra. For length 1,
            // both the Cyfra and the Napis are added.
            if (NumerDomu.Length > 0)
            {
                if (NumerDomu[NumerDomu.Length - 1] >= '0' && NumerDomu[NumerDomu.Length - 1] <= '9') czyLiteraMaRegZmienny = false;
                else czyLiteraMaRegZmienny = true;
            }

            // A single character becomes one Cyfra at scale 1, at (261, WysokoscBlachyGornej +
            // 115).
            if (NumerDomu.Length == 1)
            {
                Cyfra cyfra0 = new Cyfra(NumerDomu[0], pktWstNumeruNieRegTyp, skalaNum);
                lista.AddRange(cyfra0.GetListaPrymitywow());
            }

            if (NumerDomu.Length == 2)
            {
                wysCzcionkiNrDomu = 90;

                //różnica miedzy 2 x 90 a 168 = 78 dzielona na pół i odejmowana od pierwszego x = 27
                pktWstNumeruNieRegTyp = new Point(pktWstNumeruNieRegTyp.X - 27, pktWstNumeruNieRegTyp.Y);
                // Letter spot for two characters: x 261 - 27 = 234, plus 72 (90 × 0.8), plus 16,
                // giving 322. It sits 58.71 lower than the digits.
                pktWstLiczbyDziesTyl = new Point(pktWstNumeruNieRegTyp.X + 90 * .8F + 16F, pktWstNumeruNieRegTyp.Y + 58.71F);


                Cyfra cyfra0 = new Cyfra(NumerDomu[0], pktWstNumeruNieRegTyp, skalaNum);
                lista.AddRange(cyfra0.GetListaPrymitywow());

                // The second digit sits 72 to the right of the first, at x 306.
                if (czyLiteraMaRegZmienny == false)
                {
                    cyfra0 = new Cyfra(NumerDomu[1], new Point(pktWstNumeruNieRegTyp.X + 90 * .8F, pktWstNumeruNieRegTyp.Y), skalaNum);
                    lista.AddRange(cyfra0.GetListaPrymitywow());
                }
            }

            // Three characters: scale 2/3, start at x 261 - 24 = 237 and 30 lower, with a
            // character every 48 (40 × 0.8 + 16). A trailing letter goes at x + 112 and y + 39.15
            // with font 60. The address gets font 22 and odstepNumer 18.
            if (NumerDomu.Length == 3)
            {
                wysCzcionkiNrDomu = 60;

                pktWstNumeruNieRegTyp = new Point(pktWstNumeruNieRegTyp.X - 24, pktWstNumeruNieRegTyp.Y + 30);
                pktWstLiczbyDziesTyl = new Point(pktWstNumeruNieRegTyp.X + 3 * 40 * .8F + 16F, pktWstNumeruNieRegTyp.Y + 38F + 1F + 0.15F);

                skalaNum = 2F / 3F;

                odstepNumer = 18;
                wysCzcionkiAdres = 22;


                Cyfra cyfra0 = new Cyfra(NumerDomu[0], pktWstNumeruNieRegTyp, skalaNum);
                lista.AddRange(cyfra0.GetListaPrymitywow());

                cyfra0 = new Cyfra(NumerDomu[1], new Point(pktWstNumeruNieRegTyp.X + 40 * .8F + 16F, pktWstNumeruNieRegTyp.Y), skalaNum);
                lista.AddRange(cyfra0.GetListaPrymitywow());

                if (czyLiteraMaRegZmienny == false)
                {
                    cyfra0 = new Cyfra(NumerDomu[2], new Point(pktWstNumeruNieRegTyp.X + 2 * 40 * .8F + 32, pktWstNumeruNieRegTyp.Y), skalaNum);
                    lista.AddRange(cyfra0.GetListaPrymitywow());
                }
            }

            // The Napis holds only the last character, in Arial Black, with wysCzcionkiNrDomu as
            // set by the length branch (100, 90 or 60).
            if (czyLiteraMaRegZmienny == true)
            {
                Napis nap1 = new Napis(pktWstLiczbyDziesTyl, NumerDomu[NumerDomu.Length - 1] + "", wysCzcionkiNrDomu, "Arial Black", 0.5, "");
                lista.Add(nap1);
            }


            #region adres

            // Both street lines go to one NapisWielowierszowy, even when one of them is empty.
            var lista2 = new List<string>() { NazwaUlicy, NazwaUlicy2 };

            // The base point is (212, WysokoscBlachyGornej + 307). An empty second line moves it
            // 15 down; otherwise an empty first line moves it 10 up. When both are empty it moves
            // 15 down, because the first test wins.
            if (NazwaUlicy2 == "")
            {
                pktDodNumeruNieReg.Y += 15;
            }
            else if (NazwaUlicy == "")
            {
                pktDodNumeruNieReg.Y -= 10;
            }

            NapisWielowierszowy adres2 = new NapisWielowierszowy
               (pktDodNumeruNieReg, lista2, odstepNumer, "Gabriola", 14, wysCzcionkiAdres, "");

            lista.Add(adres2);



            #endregion

            // Repeats the PROFILE assignment over the whole shared list; RysujModulUzytkownika
            // does it again right after this returns.
            foreach (var item in lista)
            {
                item.NazwaWarstwyDXF = "PROFILE";
            }
        }

        /// <summary>
        /// Draws the 388 by 150 module under the user module, then two nested koperta rectangles
        /// and a line inside it.
        /// </summary>
        private void RysujModulNaListy(List<ObiektRysunku> lista)
        {
            double offsetYSyszem = 0;
            // WysokoscBlachyGornej is already raised here, so a positive sheet adds 1 twice.
            // Example with sheet 100: the user module spans 108–476, this module starts at 101 + 1
            // + 6 + 368 + 1 = 477 and ends at 627, and RysujDrzwiczki starts at 628. With sheet 0:
            // the user module spans 7–375, this one spans 375–525, and RysujDrzwiczki starts at
            // 527.
            if (WysokoscBlachyGornej > 0)
            {
                offsetYSyszem = szczelinaNadElementami;
            }

            double yWstawieniaSkrzynkaNaListy = WysokoscBlachyGornej + offsetYSyszem +
                gornaPoprzeczka + wysokoscModulUzytkownika + szczelinaNadElementami;
            RysujModulProstokatPelny(lista, szerokoscModulowCentralnych, wysokoscSkrzynkaNaListy,
                new Point(xWstawianiaElementowCentralnych, yWstawieniaSkrzynkaNaListy));

            #region koperta
            /////////////////koperta/////////////////
            float offsetDoKopertyY_od_skrzynki = 28.25F;
            // X comes from LGora, i.e. PktWstaw.X, and centres 360 in the 450 width: 225 - 180 =
            // 45 to 405. The module itself sits at absolute x 31–419, so they line up when
            // PktWstaw.X is 0. The top is 28.25 below the module top and the height is 95.
            Point pktKopertyLGoraMaxSzer = new Point(LGora.X + szerCenterBox / 2 - szerSkrzynki / 2, yWstawieniaSkrzynkaNaListy + offsetDoKopertyY_od_skrzynki);
            Point pktKopertyPGoraMaxSzer = new Point(PGora.X - szerCenterBox / 2 + szerSkrzynki / 2, yWstawieniaSkrzynkaNaListy + offsetDoKopertyY_od_skrzynki);

            float wysKoperta1 = 95;
            Point pktKopertyLDolMaxSzer = new Point(pktKopertyLGoraMaxSzer.X, pktKopertyLGoraMaxSzer.Y + wysKoperta1);
            Point pktKopertyPDolMaxSzer = new Point(pktKopertyPGoraMaxSzer.X, pktKopertyLGoraMaxSzer.Y + wysKoperta1);

            //rysowanie prostokąta
            Ksztalt kopertaMax = new Ksztalt(true, false, 2);
            kopertaMax.DodajDoObwiedni(new Linia(pktKopertyLGoraMaxSzer, pktKopertyPGoraMaxSzer, false));
            kopertaMax.DodajDoObwiedni(new Linia(pktKopertyPGoraMaxSzer, pktKopertyPDolMaxSzer, false));
            kopertaMax.DodajDoObwiedni(new Linia(pktKopertyPDolMaxSzer, pktKopertyLDolMaxSzer, false));
            kopertaMax.DodajDoObwiedni(new Linia(pktKopertyLDolMaxSzer, pktKopertyLGoraMaxSzer, false));

            lista.Add(kopertaMax);

            /////////////////koperta/////////////////
            float offsetDoKopertyY_od_skrzynki2 = 24.76F;
            // Inner rectangle, 330 wide (60 to 390 from PktWstaw.X), starting 28.25 + 24.76 =
            // 53.01 below the module top and 65.18 tall. It ends 118.19 into the 150-high module.
            Point pktKopertyLGoraMinSzer = new Point(LGora.X + szerCenterBox / 2 - szerSkrzynkiWew / 2, yWstawieniaSkrzynkaNaListy + offsetDoKopertyY_od_skrzynki + offsetDoKopertyY_od_skrzynki2);
            Point pktKopertyPGoraMinSzer = new Point(PGora.X - szerCenterBox / 2 + szerSkrzynkiWew / 2, yWstawieniaSkrzynkaNaListy + offsetDoKopertyY_od_skrzynki + offsetDoKopertyY_od_skrzynki2);

            float wysKoperta2 = 65.18F;
            Point pktKopertyLDolMinSzer = new Point(pktKopertyLGoraMinSzer.X, pktKopertyLGoraMinSzer.Y + wysKoperta2);
            Point pktKopertyPDolMinSzer = new Point(pktKopertyPGoraMinSzer.X, pktKopertyLGoraMinSzer.Y + wysKoperta2);
            //rysowanie prostokąta
            Ksztalt kopertaMin = new Ksztalt(true, false, 2);
            kopertaMin.DodajDoObwiedni(new Linia(pktKopertyLGoraMinSzer, pktKopertyPGoraMinSzer, false));
            kopertaMin.DodajDoObwiedni(new Linia(pktKopertyPGoraMinSzer, pktKopertyPDolMinSzer, false));
            kopertaMin.DodajDoObwiedni(new Linia(pktKopertyPDolMinSzer, pktKopertyLDolMinSzer, false));
            kopertaMin.DodajDoObwiedni(new Linia(pktKopertyLDolMinSzer, pktKopertyLGoraMinSzer, false));

            lista.Add(kopertaMin);
            //////////Linia pozioma
            float wysLinii2 = 57.09F;
            // Horizontal line across the inner rectangle, 57.09 below its top, which leaves 8.09
            // to its bottom edge.
            Point pktKopertyLGoraMinSzer2 = new Point(pktKopertyLGoraMinSzer.X, pktKopertyLGoraMinSzer.Y + wysLinii2);
            Point pktKopertyPGoraMinSzer2 = new Point(pktKopertyPGoraMinSzer.X, pktKopertyPGoraMinSzer.Y + wysLinii2);

            Linia liniaMin2 = new Linia(pktKopertyLGoraMinSzer2, pktKopertyPGoraMinSzer2, false);
            lista.Add(liniaMin2);
            #endregion
        }

        /// <summary>
        /// Grey 90.83 by 197 rectangle offset from LGora. It follows PktWstaw and the original
        /// WysokoscBlachyGornej, not the raised value.
        /// </summary>
        void RysujProstokatZestawKlienta(List<ObiektRysunku> lista)
        {
            Ksztalt ksztaltKlient = new Ksztalt(Brushes.LightGray);

            double xLGora = 154.08;
            double yLGora = 117;

            // The rectangle moves left from x 154.08 to 70.08 when a street name or house number
            // is set. This runs before NumerDomu is normalized, so a null NumerDomu also counts as
            // set.
            if (NazwaUlicy != "" || NumerDomu != "")
            {
                xLGora = 70.08;
            }

            double dlugoscX = 90.83;
            double dlugoscY = 197;

            Point ZLGoraTarczy = new Point(LGora.X + xLGora, LGora.Y + yLGora);
            Point ZPGoraTarczy = new Point(LGora.X + xLGora + dlugoscX, LGora.Y + yLGora);

            Point ZLDolTarczy = new Point(LGora.X + xLGora, LGora.Y + yLGora + dlugoscY);
            Point ZPDolTarczy = new Point(LGora.X + xLGora + dlugoscX, LGora.Y + yLGora + dlugoscY);

            ksztaltKlient.DodajDoObwiedni(new Linia(ZLGoraTarczy, ZPGoraTarczy, false));
            ksztaltKlient.DodajDoObwiedni(new Linia(ZPGoraTarczy, ZPDolTarczy, false));
            ksztaltKlient.DodajDoObwiedni(new Linia(ZPDolTarczy, ZLDolTarczy, false));
            ksztaltKlient.DodajDoObwiedni(new Linia(ZLDolTarczy, ZLGoraTarczy, false));

            lista.Add(ksztaltKlient);
        }

        /// <summary>
        /// Builds a closed four-line rectangle with pktWstaw as its top-left corner: left edge
        /// down, bottom, right edge up, top back to the start. A zero width or height still adds
        /// four lines.
        /// </summary>
        void RysujModulProstokatPelny(List<ObiektRysunku> lista, double szerokosc, double wysokosc, Point pktWstaw)
        {
            Ksztalt prostokat = new Ksztalt(true);
            double szerokoscModulHelper = pktWstaw.X + szerokosc;

            //Linie tworzące prostokąt
            List<ObiektRysunkuProsty> list = new List<ObiektRysunkuProsty>() {
               new  Linia(new Point(pktWstaw.X, pktWstaw.Y),new Point( pktWstaw.X, wysokosc + pktWstaw.Y),false),
                new Linia( new Point(pktWstaw.X, wysokosc + pktWstaw.Y),new Point( szerokoscModulHelper, wysokosc + pktWstaw.Y),false),
                new Linia(new Point(szerokoscModulHelper, wysokosc + pktWstaw.Y),new Point( szerokoscModulHelper, pktWstaw.Y),false),
                new Linia(new Point(szerokoscModulHelper, pktWstaw.Y),new Point( pktWstaw.X, pktWstaw.Y),false)};
            list.ForEach(o => prostokat.DodajDoObwiedni(o));

            lista.Add(prostokat);
        }

        /// <summary>
        /// Same rectangle as RysujModulProstokatPelny, but the Ksztalt takes a brush.
        /// RysujModulZawiasy uses it for its squares.
        /// </summary>
        void RysujModulProstokatPelnyKolor(List<ObiektRysunku> lista, double szerokosc, double wysokosc, Point pktWstaw, Brush brush)
        {
            Ksztalt prostokatKolor = new Ksztalt(brush);
            var szerokoscModulHelper = pktWstaw.X + szerokosc;

            //Linie tworzące prostokąt
            List<ObiektRysunkuProsty> list = new List<ObiektRysunkuProsty>() {
               new  Linia(new Point(pktWstaw.X, pktWstaw.Y),new Point( pktWstaw.X, wysokosc + pktWstaw.Y),false),
                new Linia( new Point(pktWstaw.X, wysokosc + pktWstaw.Y),new Point( szerokoscModulHelper, wysokosc + pktWstaw.Y),false),
                new Linia(new Point(szerokoscModulHelper, wysokosc + pktWstaw.Y),new Point( szerokoscModulHelper, pktWstaw.Y),false),
                new Linia(new Point(szerokoscModulHelper, pktWstaw.Y),new Point( pktWstaw.X, pktWstaw.Y),false)};
            list.ForEach(o => prostokatKolor.DodajDoObwiedni(o));

            lista.Add(prostokatKolor);
        }



        /// <summary>
        /// Raising WysokoscBlachyGornej by 1 when it is positive pushes this and every later module
        /// 1 lower. Example: a 100 sheet drawn as 101 ends at 107, and the user module starts at
        /// 108. It must run before RysujBlacheGorna and the two modules so they all use the same
        /// value.
        /// </summary>
        void RysujDrzwiczki(List<ObiektRysunku> lista, Brush brush)
        {
            if (WysokoscBlachyGornej > 0)
            {
                WysokoscBlachyGornej += 1;
            }

            // Example with sheet 0: 0 + 6 + 368 + 1 + 150 + 2 = 527, so the 715.5-high rectangle
            // ends at 1242.5.
            double yWstawieniaDrzwiczek = WysokoscBlachyGornej +
                gornaPoprzeczka + wysokoscModulUzytkownika + szczelinaNadElementami + wysokoscSkrzynkaNaListy + szczelinaNadPodDrzwiami;

            RysujModulProstokatPelny(lista, szerokoscDrzwiczek, wysokoscDrzwiczek,
                new Point(xWstawianiaDrzwiczek, yWstawieniaDrzwiczek));

            RysujModulZawiasy(lista, yWstawieniaDrzwiczek, brush);

            RysujModulKlamka(lista, yWstawieniaDrzwiczek, brush);
        }
        /// <summary>
        /// Draws two 40 by 40 squares at x 33 + 384 - 24 = 393, reaching x 433, which is 16 past
        /// the right edge at 417. The upper square starts 150 below the top; the lower one starts
        /// 150 above the bottom, so it ends 110 above it.
        /// </summary>
        void RysujModulZawiasy(List<ObiektRysunku> lista, double yWstawieniaDrzwiczek, System.Windows.Media.Brush brush)
        {

            double wysZawias = 40;
            double szerZawias = 40;
            double xOdsuniecieZawiasaOdKrawedziDrzwi = 24;
            double yOdsuniecieGoraZawiasa = 150;

            RysujModulProstokatPelnyKolor(lista, szerZawias, wysZawias, new Point(xWstawianiaDrzwiczek + szerokoscDrzwiczek - xOdsuniecieZawiasaOdKrawedziDrzwi,
                yWstawieniaDrzwiczek + yOdsuniecieGoraZawiasa), brush);


            RysujModulProstokatPelnyKolor(lista, szerZawias, wysZawias, new Point(xWstawianiaDrzwiczek + szerokoscDrzwiczek - xOdsuniecieZawiasaOdKrawedziDrzwi,
                yWstawieniaDrzwiczek - yOdsuniecieGoraZawiasa + wysokoscDrzwiczek), brush);
        }
        void RysujModulKlamka(List<ObiektRysunku> lista, double yWstawieniaDrzwiczek, System.Windows.Media.Brush brush)
        {

            // The outer outline is 52 by 102 at (47, top + 330). The inner one is 25 by 75, inset
            // 13.5 both ways at (60.5, top + 343.5), and its tabs reach x 90.8, inside the outer
            // right edge at 99.
            var klamkaGoraDolOdsuniecie = yWstawieniaDrzwiczek + 330;
            var klamkaLrOdsuniecie = xWstawianiaDrzwiczek + 14;
            var klamkaGoraDolWewnętrzOdsuniecie = klamkaGoraDolOdsuniecie + 13.5;
            var klamkaLrWewnętrzOdsuniecie = klamkaLrOdsuniecie + 13.5;


            var szerAdpter = 52;
            var wysAdpter = 102;

            var szerAdpterWewnątrz = 25;
            var wysAdpterWewnątrz = 75;


            var promien = 5;

            RysujModelProstokatZWygladzonymiKrawedziami(lista, brush, szerAdpter, wysAdpter, new Point(klamkaLrOdsuniecie, klamkaGoraDolOdsuniecie), promien);
            RysujModelWewnetrznyKlamka(lista, brush, szerAdpterWewnątrz, wysAdpterWewnątrz, new Point(klamkaLrWewnętrzOdsuniecie, klamkaGoraDolWewnętrzOdsuniecie), promien);
        }

        /// <summary>
        /// Drawn only for a positive WysokoscBlachyDolnej, ending on the 21.5 strip. Example: total
        /// 2300 with sheet 200 gives y 2300 - 200 - 21.5 = 2078.5 to 2278.5.
        /// </summary>
        void RysujBlacheDolna(List<ObiektRysunku> lista)
        {
            if (WysokoscBlachyDolnej > 0)
            {
                double yWstawieniaDolnaBlacha = WysokoscCalegoCenterBox - WysokoscBlachyDolnej - przeswitDolnaBlacha;
                RysujModulProstokatPelny(lista, szerokoscModulowCentralnych, WysokoscBlachyDolnej,
                    new Point(xWstawianiaElementowCentralnych, yWstawieniaDolnaBlacha));
            }
        }

        /// <summary>
        /// Draws the fixed frame. It has two 48 by 21.5 pieces in the bottom strip at x 0 and 402,
        /// and two 30-wide posts at x 0 and 420 from y 6 down to the bottom. It also has a 390-wide
        /// panel from x 30 and y 0 down to the strip, and the 450 by 6 bar at the top.
        /// </summary>
        void RysujSlupki(List<ObiektRysunku> lista)
        {
            double xWstawieniaTylnawEgzemplarza = szerCenterBox - szerokoscTylnychchSlupkow;
            double xWstawieniaPrzedniegoEgzemplarza = szerCenterBox - szerokoscPrzednichSlupkow;

            RysujModulProstokatPelny(lista, szerokoscTylnychchSlupkow, przeswitDolnaBlacha,
                       new Point(0, WysokoscCalegoCenterBox - przeswitDolnaBlacha));
            RysujModulProstokatPelny(lista, szerokoscTylnychchSlupkow, przeswitDolnaBlacha,
                      new Point(xWstawieniaTylnawEgzemplarza, WysokoscCalegoCenterBox - przeswitDolnaBlacha));

            RysujModulProstokatPelny(lista, szerokoscPrzednichSlupkow, WysokoscCalegoCenterBox - gornaPoprzeczka,
                      new Point(0, gornaPoprzeczka));
            RysujModulProstokatPelny(lista, szerokoscPrzednichSlupkow, WysokoscCalegoCenterBox - gornaPoprzeczka,
                      new Point(xWstawieniaPrzedniegoEgzemplarza, gornaPoprzeczka));
            RysujModulProstokatPelny(lista, szerCenterBox - 2 * szerokoscPrzednichSlupkow, WysokoscCalegoCenterBox - przeswitDolnaBlacha,
                                     new Point(szerokoscPrzednichSlupkow, 0));

            //rysowanie poprzeczki górnej
            //rysowanie prostokąta 
            RysujModulProstokatPelny(lista, szerCenterBox, gornaPoprzeczka, new Point(0, 0));
        }

        /// <summary>
        /// Drawn only for a positive WysokoscBlachyGornej, directly under the 6-high top bar. Its
        /// height is the raised value, for example 101 for 100.
        /// </summary>
        void RysujBlacheGorna(List<ObiektRysunku> lista)
        {
            if (WysokoscBlachyGornej > 0)
            {
                RysujModulProstokatPelny(lista, szerokoscModulowCentralnych, WysokoscBlachyGornej,
                   new Point(xWstawianiaElementowCentralnych, gornaPoprzeczka));
            }
        }

        List<ObiektRysunku> RysujPrzetloczenia()
        {
            List<ObiektRysunku> listaOb = new List<ObiektRysunku>();
            double odsuniecieOdKrawedzi = 92;
            for (int i = 0; i < 5; i++)
            {
                //Rysowanie centralnego przetłoczenia
                List<ObiektRysunku> lista = new List<ObiektRysunku>();
                Linia li = new Linia(new Point(PktWstaw.X + odsuniecieOdKrawedzi + 6, PktWstaw.Y + wysCenterBox + WysokoscBlachyGornej - 126 - i * (117.0 - 8.5)),
                    new Point(PktWstaw.X + odsuniecieOdKrawedzi + 214, PktWstaw.Y + wysCenterBox + WysokoscBlachyGornej - 126 - i * (117.0 - 8.5)), false);
                lista.Add(li);
                li = new Linia(new Point(PktWstaw.X + odsuniecieOdKrawedzi + 214, PktWstaw.Y + wysCenterBox + WysokoscBlachyGornej - 126 - i * (117.0 - 8.5) + 12),
                   new Point(PktWstaw.X + odsuniecieOdKrawedzi + 6, PktWstaw.Y + wysCenterBox + WysokoscBlachyGornej - 126 - i * (117.0 - 8.5) + 12), false);
                lista.Add(li);
                // The left arc has its centre at (98, y + 6) and joins the two line ends at x 98,
                // with angle values half a turn apart. The right arc joins them at x 306 with
                // start and end swapped.
                Luk lu = new Luk(new Point(PktWstaw.X + odsuniecieOdKrawedzi + 6, PktWstaw.Y + wysCenterBox + WysokoscBlachyGornej - 126 - i * (117.0 - 8.5) + 6),
                    new Point(PktWstaw.X + odsuniecieOdKrawedzi + 6, PktWstaw.Y + wysCenterBox + WysokoscBlachyGornej - 126 - i * (117.0 - 8.5) + 12),
                    new Point(PktWstaw.X + odsuniecieOdKrawedzi + 6, PktWstaw.Y + wysCenterBox + WysokoscBlachyGornej - 126 - i * (117.0 - 8.5)), 6,
                    1.5707963267949, 3 * Math.PI / 2, 3.14159265358979);
                lista.Add(lu);
                lu = new Luk(new Point(PktWstaw.X + odsuniecieOdKrawedzi + 214, PktWstaw.Y + wysCenterBox + WysokoscBlachyGornej - 126 - i * (117.0 - 8.5) + 6),
                    new Point(PktWstaw.X + odsuniecieOdKrawedzi + 214, PktWstaw.Y + wysCenterBox + WysokoscBlachyGornej - 126 - i * (117.0 - 8.5)),
                    new Point(PktWstaw.X + odsuniecieOdKrawedzi + 214, PktWstaw.Y + wysCenterBox + WysokoscBlachyGornej - 126 - i * (117.0 - 8.5) + 12), 6,
                    3 * Math.PI / 2, 1.5707963267949, 3.14159265358979);
                lista.Add(lu);

                // Each group becomes an Obrazek named przetloczenie. Its PunktWstawienia has x 92,
                // without PktWstaw.X, and y equal to PktWstaw.Y - WysokoscBlachyGornej - 640 - i ×
                // 108.5.
                Obrazek ob = new Obrazek(lista, "przetloczenie");

                ob.PunktWstawienia = new Point(odsuniecieOdKrawedzi, PktWstaw.Y - WysokoscBlachyGornej - 640 - i * (117.0 - 8.5));

                listaOb.Add(ob);
            }

            return listaOb;
        }
    }
}
