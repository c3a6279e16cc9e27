/*
 * Builds WPF fixed documents from the current project (ProjektService.projekt) and
 * ApplicationSettings: a title page, a cost estimate, a fence outline, scaled elevation drawings,
 * pages copied from an embedded XPS file, a remarks card and a label sheet. GetDocument joins the
 * selected sections into one FixedDocumentSequence and numbers the pages. Printer geometry arrives
 * asynchronously: construction starts a thread whose callback stores the settings and sets isDone,
 * and every builder reads those settings. Sections collect PrintObject items, fill them and place
 * them with AddToFixedPage. Long lists are paginated by SetObjectsToDocumentsKosztorys, and
 * drawings use one scale from GetSkala and page slices from PodzielOdcinkiWgSkali.
 */
using TelmeRo.Extensions.Double;
using TelmeRo.Printing.ObjectsForPrint;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Printing;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Xps.Packaging;
using TelmeRo;
using TelmeRo.Drawing;
using TelmeRo.Prices;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.ElementyInne;
using TelmeRo.ProjectClasses.Podstawowe;
using TelmeRo.WlasciwosciClasses;

namespace TelmeRo.Printing
{
    public class PrintingService
    {
        /// <summary>
        /// Set to true only inside PrinterSettingsResultCallback, which runs on the thread started
        /// by RefreshPrintDialog. The document builders dereference printerSettings, so callers
        /// should wait for this flag before calling GetDocument or GetEtykiety.
        /// </summary>
        public bool isDone;

        /// <summary>
        /// Page geometry used by every layout method: page size, the xMin/xMax/yMin/yMax margins
        /// and the page-number margin. It is null from the moment RefreshPrintDialog runs until the
        /// callback stores a new instance.
        /// </summary>
        private PrinterSettings printerSettings;
        /// <summary>
        /// Localization map from text keys to displayed strings. Most code reads it with the
        /// indexer, so a missing key makes the Dictionary throw KeyNotFoundException.
        /// PodstawWarstweJezykowa only swaps keys it actually finds.
        /// </summary>
        private readonly Dictionary<string, string> slownik;

        /// <summary>
        /// Millimetres per WPF device-independent unit (25.4 / 96). Dividing a length in mm by the
        /// scale and then by this ratio gives WPF units on paper. For example, 1000 mm at scale 50
        /// becomes 1000 / 50 / 0.26458333 ≈ 75.6 units.
        /// </summary>
        private const double WPFtoMMratio = 0.26458333;

        /// <summary>
        /// Drawing helpers shared by the elevation pages. SetObjectsToDocumentsKosztorys does not
        /// use them; SetStaticClassVariables creates all four before GetWidokOgrodzenia's page loop
        /// or GetElementDetails reads them.
        /// </summary>
        private TelmeRo.Drawing.WidokMainSetting widokMainSetting;
        private TelmeRo.Drawing.WidokZPrzodu widokZPrzodu;
        private TelmeRo.Drawing.WidokZGory widokZGory;
        private TelmeRo.Drawing.LinaGruntu linaGruntu;

        private readonly string defaultPrinter;

        /// <summary>
        /// Rotation for the house image on the outline page. GetDocument stores it before building
        /// sections, and RysujDomek reads it from here instead of receiving it as a parameter.
        /// </summary>
        private int katObrDom = 0;

        /// <summary>
        /// Vertical split of the elevation drawing height, in percent, read in the order upper
        /// band, middle band, lower band, table band. The four values add up to 100.
        /// </summary>
        private readonly double[] WidokZGoryProporcjeProcent = { 10d, 30d, 20d, 40d };
        /// <summary>
        /// Longest segment length in metres, capped at 15, recorded by GetSkala as a side effect of
        /// choosing the scale.
        /// </summary>
        private double oMax;


        /// <summary>
        /// Private, so instances come from CreatePrintingServiceInstance. The constructor already
        /// starts the background lookup of printer settings.
        /// </summary>
        private PrintingService(Dictionary<string, string> slownik, string defaultPrinter)
        {
            isDone = false;
            this.slownik = slownik;
            this.defaultPrinter = defaultPrinter;
            // RefreshPrintDialog starts a thread and returns at once, so the new instance has no
            // printerSettings when the constructor finishes.
            RefreshPrintDialog();
        }

        /// <summary>
        /// Receives the result on the worker thread. SetXYMinMax runs first and the flag is raised
        /// last, so the margins are derived before isDone reports completion.
        /// </summary>
        public void PrinterSettingsResultCallback(PrinterSettings printerSettings)
        {
            this.printerSettings = printerSettings;
            this.printerSettings.SetXYMinMax();
            this.isDone = true;
        }

        public static PrintingService CreatePrintingServiceInstance(Dictionary<string, string> slownik, string defaultPrinter)
        {
            return new PrintingService(slownik, defaultPrinter);
        }

        /// <summary>
        /// Clears the current settings, then starts a thread running
        /// PrinterSettingsService.GetPrintDialog with PrinterSettingsResultCallback as the
        /// callback. Because the field is nulled first, the service is constructed with null
        /// settings.
        /// </summary>
        public void RefreshPrintDialog()
        {
            this.printerSettings = null;
            Thread thread = new Thread(new PrinterSettingsService(printerSettings, PrinterSettingsResultCallback, this.defaultPrinter).GetPrintDialog);
            thread.Start();
        }

        /// <summary>
        /// Builds the requested sections in a fixed order: title page, cost estimate, outline plus
        /// elevation drawings, the embedded XPS pages, then the remarks card. Each section is its
        /// own FixedDocument, referenced from one sequence, and the method then stamps "n/total" on
        /// the pages. When nothing is selected, blad receives a dictionary key rather than
        /// displayed text.
        /// </summary>
        public FixedDocumentSequence GetDocument(bool stronaTytulowa, bool kosztorys, bool widokOgrodzenia, bool rodo, bool kartaUwag, ref string blad,
                                                bool wersjaDrukujNaDrukarke = false, bool kosztorysJakoBrutto = true, int skala_reczna = 100, int kat_Obr_Domek = 0,
                                                bool WidokOgrodzeniaNazwy = true, bool WidokOgrodzeniaTabelki = true, bool WidokOgrodzeniaWysokosc = true,
                                                bool WidokOgrodzeniaTeren = true)
        {
            // With every section flag off there is nothing to print. The method returns null and
            // leaves the key in blad, so callers must check for null.
            if (!stronaTytulowa && !kosztorys && !widokOgrodzenia && !rodo && !kartaUwag)
            {
                blad = "OfertaBrakSkladnikowWydruku";
                return null;
            }

            FixedDocumentSequence fixedDocSeq = new FixedDocumentSequence();

            // Stored in a field because RysujDomek, several calls down, reads it from there.
            this.katObrDom = kat_Obr_Domek;

            if (stronaTytulowa)
            {
                AddToFixedDocumentSequence(fixedDocSeq, GetStronaTytulowa());
            }

            if (kosztorys)
            {
                AddToFixedDocumentSequence(fixedDocSeq, GetKosztorys(kosztorysJakoBrutto));
            }

            // The outline and elevation pages share the printer flag. True builds portrait-ticket
            // pages whose landscape content is rotated 270 degrees; false builds landscape pages.
            if (widokOgrodzenia)
            {
                AddToFixedDocumentSequence(fixedDocSeq, GetObrysOgrodzenia(wersjaDrukujNaDrukarke));
                if (wersjaDrukujNaDrukarke)
                {
                    AddToFixedDocumentSequence(fixedDocSeq, GetWidokOgrodzenia(skala_reczna, true, WidokOgrodzeniaNazwy, WidokOgrodzeniaTabelki, WidokOgrodzeniaWysokosc, WidokOgrodzeniaTeren));
                }
                else
                {
                    AddToFixedDocumentSequence(fixedDocSeq, GetWidokOgrodzenia(skala_reczna, false, WidokOgrodzeniaNazwy, WidokOgrodzeniaTabelki, WidokOgrodzeniaWysokosc, WidokOgrodzeniaTeren));
                }
            }

            if (rodo)
            {
                AddToFixedDocumentSequence(fixedDocSeq, GetRodo());
            }

            if (kartaUwag)
            {
                AddToFixedDocumentSequence(fixedDocSeq, GetKartaUwag());
            }

            //Dodajemy etykiety stron
            for (int i = 0; i < fixedDocSeq.DocumentPaginator.PageCount; i++)
            {
                // When a title page was included, page 0 of the whole sequence gets no label. The
                // count still includes it, so the first labelled page shows 2/N.
                if (!stronaTytulowa || i != 0)
                {
                    // The sequence paginator spans all referenced documents in order, so i is the
                    // index within the whole output rather than within one section.
                    DocumentPage docPage = fixedDocSeq.DocumentPaginator.GetPage(i);

                    if (docPage != null)
                    {
                        FixedPage fixPage = docPage.Visual as FixedPage;

                        if (fixPage != null)
                        {
                            bool obrot90Landscape = false;

                            // Printed drawing pages carry a RotateTransform, whose Angle is read
                            // through reflection; a transform type without that property leaves
                            // the flag false. An odd multiple of 90 swaps the page axes: 270 gives
                            // 270 / 90 = 3, which is odd, so the page counts as landscape. 180
                            // gives 2 and stays portrait.
                            var propInfo = fixPage.LayoutTransform.GetType().GetProperty("Angle");
                            if (propInfo != null)
                            {
                                int wartosc = Convert.ToInt32(propInfo.GetValue(fixPage.LayoutTransform, null));
                                if ((wartosc % 90 == 0) && ((wartosc / 90) % 2 == 1))
                                {
                                    obrot90Landscape = true;
                                }
                            }

                            // The label spans the printable width and sits just below the
                            // printable height. Portrait pages use portrait height plus yMin as
                            // top. Landscape or rotated pages use portrait width plus xMin,
                            // matching their swapped axes.
                            TextBlockObject numerStrony = new TextBlockObject
                            {
                                left = printerSettings.xMin,
                                width = (fixPage.PrintTicket as PrintTicket).PageOrientation == PageOrientation.Portrait && !obrot90Landscape ? printerSettings.GetPageWidthPortrait(false) : printerSettings.GetPageHeightPortrait(false),
                                top = (fixPage.PrintTicket as PrintTicket).PageOrientation == PageOrientation.Portrait && !obrot90Landscape ? printerSettings.GetPageHeightPortrait(true) + printerSettings.yMin : printerSettings.GetPageWidthPortrait(true) + printerSettings.xMin,
                                height = printerSettings.marginForPageNumber,
                                horizontalAlignment = System.Windows.HorizontalAlignment.Right,
                                verticalAlignment = System.Windows.VerticalAlignment.Bottom,
                                tekst = string.Format("{0}/{1}", (i + 1).ToString(), fixedDocSeq.DocumentPaginator.PageCount),
                                margin = new Thickness(0, 0, 0, 0)
                            };

                            // FillTextBlock builds uiElement from the initializer values, so it
                            // must run before that element is added to the page and positioned.
                            numerStrony.FillTextBlock();
                            fixPage.Children.Add(numerStrony.uiElement);
                            FixedPage.SetLeft(numerStrony.uiElement, numerStrony.left);
                            FixedPage.SetTop(numerStrony.uiElement, numerStrony.top);
                        }
                    }
                }
            }



            return fixedDocSeq;
        }

        #region Drukowanie strony tytulowej

        /// <summary>
        /// Wraps one FixedDocument in a DocumentReference and appends it to the sequence. A null
        /// document is skipped, so it adds no pages. BeginInit/EndInit bracket SetDocument as an
        /// ISupportInitialize element expects.
        /// </summary>
        private void AddToFixedDocumentSequence(FixedDocumentSequence fixedDocSeq, FixedDocument document)
        {
            if (document == null)
            {
                return;
            }

            DocumentReference dref = new DocumentReference();
            dref.BeginInit();
            dref.SetDocument(document);
            dref.EndInit();

            ((IAddChild)fixedDocSeq).AddChild(dref);
        }

        /// <summary>
        /// Title page: a single portrait page with the logo, project name, investor and distributor
        /// tables, an optional distributor logo and an info line. Each item is positioned from the
        /// YTable bands at construction, and the page is not paginated.
        /// </summary>
        private FixedDocument GetStronaTytulowa()
        {
            FixedDocument fdoc = new FixedDocument();
            fdoc.DocumentPaginator.PageSize = new Size(printerSettings.pageWidth, printerSettings.pageHeight);
            PrintTicket printTicket = new PrintTicket
            {
                PageOrientation = PageOrientation.Portrait,
                PageMediaSize = new PageMediaSize(printerSettings.pageWidth, printerSettings.pageHeight)
            };

            fdoc.PrintTicket = printTicket;

            FixedPage fpage = new FixedPage()
            {
                PrintTicket = printTicket,
                Width = printerSettings.pageWidth,
                Height = printerSettings.pageHeight,
            };


            // Side inset for the tables and the info line is 8% of the printable width; with 700
            // units printable that is 56 units on each side.
            double marginSidesMM = printerSettings.GetPageWidthPortrait(false) * 0.08;
            List<PrintObject> ListaObiektow = new List<PrintObject>();
            // Band tops as fractions of yMax, with yMin subtracted from every entry after the
            // first, so band heights depend only on yMax. With yMax = 1000 and yMin = 40 the first
            // six tops are 90, 40, 480, 700, 900 and 940. The project-name band is then 480 - 40 =
            // 440 units high.
            double[] YTable = new double[] {
                                printerSettings.yMin + 50,
                                printerSettings.yMax * 8 / 100 - printerSettings.yMin,
                                printerSettings.yMax * 52 / 100 - printerSettings.yMin,
                                printerSettings.yMax * 74 / 100 - printerSettings.yMin,
                                printerSettings.yMax * 94 / 100 - printerSettings.yMin,
                                printerSettings.yMax * 98 / 100 - printerSettings.yMin,
                                printerSettings.GetPageHeightPortrait(true)  }; //Pozycje startowe ObjectsForPrint na stronie


            // The logo resource name is built from the current application language in lower case,
            // so each language needs its own logo file in PMResources.
            using (ImageObject image = new ImageObject(string.Format("pack://application:,,,/PMResources;component/Graphics/logo_{0}.png", ApplicationSettings.jezyk.ToString().ToLower()), printerSettings.xMin, YTable[0], printerSettings.GetPageWidthPortrait(false), 80d))
            {
                image.FillImageObjectCenter(false, 0);
                ListaObiektow.Add(image);
            }

            using (TextBlockObject nazwa = new TextBlockObject(ProjektService.projekt.Nazwa, 30, true, false, printerSettings.xMin, YTable[1], printerSettings.GetPageWidthPortrait(false), YTable[2] - YTable[1], VerticalAlignment.Center, System.Windows.HorizontalAlignment.Center, System.Windows.TextWrapping.Wrap))
            {
                nazwa.FillTextBlock();
                ListaObiektow.Add(nazwa);
            }

            // German text uses size 9 instead of 11. The info block below is created with
            // TextWrapping.NoWrap, so lines that are too long are not wrapped.
            int FontSize = 11;
            if (ApplicationSettings.jezyk == TelmeRo.JezykAplikacji.DE)
                FontSize = 9;


            // The info text is "<made with> <app name> <entry assembly version>, <date label>:
            // <current short date>", followed by a line break and the consent text. All labels
            // come from the dictionary.
            using (TextBlockObject informacje =
                new TextBlockObject($"{slownik["OfertaProjektOpracowany"]} {slownik["AppName"]} {System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString()}, {slownik["OfertaData"]}: {DateTime.Now.ToShortDateString()} \n{slownik["OfertaZgoda"]}",
                FontSize, false, true, printerSettings.xMin + marginSidesMM, YTable[4], printerSettings.GetPageWidthPortrait(false), YTable[5] - YTable[4], VerticalAlignment.Top, System.Windows.HorizontalAlignment.Stretch, TextWrapping.NoWrap))
            {
                informacje.FillTextBlock();
                ListaObiektow.Add(informacje);
            }


            // First-column values that match dictionary keys are replaced by their translations
            // before the table is laid out.
            DataTable dt = ApplicationSettings.dystrybutor.GetDataTable();
            PodstawWarstweJezykowa(dt);
            // The distributor table fills the band between YTable[3] and YTable[4], inset by the
            // side margin on both sides. Only its generated child objects are added to the page
            // list, and only when there are any.
            using (TableObject dystrybutor = new TableObject(dt, new double[] { 0d, 100d },
                                                        printerSettings.xMin + marginSidesMM, YTable[3],
                                                        printerSettings.GetPageWidthPortrait(false) - 2 * marginSidesMM, YTable[4] - YTable[3], slownik["PMMenuDystrybutor"], true, true))
            {
                dystrybutor.FillTextBlockObjects();
                if (dystrybutor.listaObiektow.Count > 0)
                    ListaObiektow.AddRange(dystrybutor.listaObiektow);
            }

            // The distributor logo is optional: both the logo object and its image must be
            // non-null. It is anchored at xMax minus the margin, near the right edge, 35 units
            // below the distributor band top.
            if (ApplicationSettings.dystrybutor.LogoDystrybutora != null && ApplicationSettings.dystrybutor.LogoDystrybutora.GetImage() != null)
            {
                using (ImageObject logo = new ImageObject(ApplicationSettings.dystrybutor.LogoDystrybutora.GetImage(), printerSettings.xMax - marginSidesMM, YTable[3] + 35, printerSettings.GetPageWidthPortrait(false) - 2 * marginSidesMM, YTable[4] - YTable[3]))
                {
                    logo.FillLogoDystrybutora();
                    ListaObiektow.Add(logo);
                }
            }


            // Investor data fills the band from YTable[2] to YTable[3], directly above the
            // distributor band.
            DataTable dt_3 = ProjektService.projekt.daneInwestycji.GetDataTable();
            PodstawWarstweJezykowa(dt_3);
            using (TableObject inwestor = new TableObject(dt_3, new double[] { 0d, 100d },
                                                    printerSettings.xMin + marginSidesMM, YTable[2],
                                                    printerSettings.GetPageWidthPortrait(false) - 2 * marginSidesMM, YTable[3] - YTable[2], slownik["CtrlKPInwestor"], true, false))
            {
                inwestor.FillTextBlockObjects();
                if (inwestor.listaObiektow.Count > 0)
                    ListaObiektow.AddRange(inwestor.listaObiektow);
            }


            // Every collected object goes onto the one page. Positions were fixed through the
            // constructor arguments, so no pagination step is involved.
            AddToFixedPage(fpage, ListaObiektow);


            PageContent pageContent = new PageContent();
            ((IAddChild)pageContent).AddChild(fpage);
            fdoc.Pages.Add(pageContent);

            return fdoc;
        }

        /// <summary>
        /// Translates column 0 in place: a cell whose text is a dictionary key gets the dictionary
        /// value, and any other cell stays as it is. For example, a row ("CtrlKPInwestor", x)
        /// becomes (slownik["CtrlKPInwestor"], x). Other columns are untouched.
        /// </summary>
        private void PodstawWarstweJezykowa(DataTable dt)
        {
            foreach (DataRow dr in dt.Rows)
            {
                if (slownik.ContainsKey(dr[0].ToString()))
                {
                    dr[0] = slownik[dr[0].ToString()];
                }
            }
        }

        #endregion

        #region Drukowanie strony kosztorysu
        /// <summary>
        /// Places print objects on a page. Composite objects (non-empty listaObiektow) contribute
        /// their children instead of themselves, and a child is positioned only when both left and
        /// top are non-negative. A simple object is positioned only when left or top is non-zero,
        /// so one at (0, 0) is added without explicit coordinates. Objects with neither children
        /// nor uiElement are skipped.
        /// </summary>
        void AddToFixedPage(FixedPage fixedPage, List<PrintObject> lista)
        {
            foreach (PrintObject po in lista)
            {
                if (po.listaObiektow != null && po.listaObiektow.Count > 0)
                {
                    foreach (PrintObject obiekt in po.listaObiektow)
                    {
                        fixedPage.Children.Add(obiekt.uiElement);
                        if (obiekt.left >= 0 && obiekt.top >= 0)
                        {
                            FixedPage.SetLeft(obiekt.uiElement, obiekt.left);
                            FixedPage.SetTop(obiekt.uiElement, obiekt.top);
                        }
                    }
                }
                else
                {
                    if (po.uiElement != null)
                    {
                        fixedPage.Children.Add(po.uiElement);
                        if (po.left != 0 || po.top != 0)
                        {
                            FixedPage.SetLeft(po.uiElement, po.left);
                            FixedPage.SetTop(po.uiElement, po.top);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cost estimate pages. The method adds the header, the overall price summary, then per
        /// segment a title row and one row per element UID with its quantity, then an optional
        /// accessories block. Rows are collected in order, and SetObjectsToDocumentsKosztorys then
        /// paginates them and sets their tops.
        /// </summary>
        private FixedDocument GetKosztorys(bool kosztorysJakoBrutto)
        {
            FixedDocument fdoc = new FixedDocument();
            fdoc.DocumentPaginator.PageSize = new Size(printerSettings.pageWidth, printerSettings.pageHeight);
            PrintTicket printTicket = new PrintTicket
            {
                PageOrientation = PageOrientation.Portrait,
                PageMediaSize = new PageMediaSize(printerSettings.pageWidth, printerSettings.pageHeight)
            };

            fdoc.PrintTicket = printTicket;

            List<PrintObject> ListaObiektow = new List<PrintObject>();

            //////////////// NAGLOWEK

            using (ImageObject image = new ImageObject(string.Format("pack://application:,,,/PMResources;component/Graphics/logo_{0}.png", ApplicationSettings.jezyk.ToString().ToLower()), printerSettings.xMin, 0d, printerSettings.GetPageWidthPortrait(false), 80d))
            {
                image.FillImageObjectCenter(false, 0);
                ListaObiektow.Add(image);
            }

            // The title row has a fixed height of 20. Like every row here, its top is assigned
            // later during pagination.
            WierszTytulKosztorysu tytul = new WierszTytulKosztorysu
            {
                left = printerSettings.xMin,
                width = printerSettings.GetPageWidthPortrait(false),
                height = 20,
                Tytul = slownik["OfertaKosztorysTytul"]
            };

            tytul.Fill();
            ListaObiektow.Add(tytul);

            // Spacer rows are real objects with only a height. They push later rows down and count
            // toward the page height during pagination.
            ListaObiektow.Add(GetWierszPusty(30));

            ////////////// PODSUMOWANIE CENOWE

            ProjektService.projekt.FillPricesGlobal();

            // FillPricesGlobal, called just above, must run first, because pricesGlobal is read
            // here and by every segment and element row below. The flag selects gross or net
            // figures.
            DataTable dt = ProjektService.projekt.pricesGlobal.GetDataTableForKosztorys(kosztorysJakoBrutto);
            PodstawWarstweJezykowa(dt);

            WierszPodsumowanieCenoweObject podsumowanieCenowe = new WierszPodsumowanieCenoweObject
            {
                width = printerSettings.GetPageWidthPortrait(false),
                left = printerSettings.xMin,
                dt = dt
            };

            podsumowanieCenowe.Fill();
            ListaObiektow.Add(podsumowanieCenowe);
            ListaObiektow.Add(GetWierszPusty(30));

            ////////////// LISTA ODCINKÓW

            foreach (Odcinek odcinek in ProjektService.projekt.obrys.odcinki)
            {
                // A fresh Cena built from the current currency and exchange rate converts the
                // segment price taken from pricesGlobal. Gross mode then adds pricesGlobal.vat
                // through the WithVat extension.
                Cena cenaTemp = new Cena(ApplicationSettings.waluta, ApplicationSettings.kursWalutowy);
                double wartoscOdcinka = cenaTemp.GetCenaPoKursie(ProjektService.projekt.pricesGlobal.GetCenaOdcinka(odcinek.Symbol));

                WierszTytulOdcinek tytulOdcinek = new WierszTytulOdcinek
                {
                    left = printerSettings.xMin,
                    width = printerSettings.GetPageWidthPortrait(false),
                    odcinek = string.Format("{0} {1}", slownik["ObrysTxtKolOdcinek"], odcinek.Symbol),
                    wartoscOdcinka = kosztorysJakoBrutto ? wartoscOdcinka.WithVat(ProjektService.projekt.pricesGlobal.vat) : wartoscOdcinka
                };

                tytulOdcinek.Fill();
                ListaObiektow.Add(tytulOdcinek);


                int licznik = 1;

                // Maps element UID to a count. Each UID becomes one row, and its count is both the
                // shown quantity and the multiplier for the line value.
                Dictionary<string, int> kolekcjaUIDElementuIloscElementu = odcinek.GetKolekcjaUIDElementuIloscElementu(true);

                foreach (string UID in kolekcjaUIDElementuIloscElementu.Keys)
                {
                    Element el = odcinek.GetElementUID(UID);

                    // The element's price is recomputed from its shortened property list before
                    // any price is read. The unit price and the detail table below therefore use
                    // freshly computed components.
                    el.cena.FillCenaCalosci(el.GetWlasciwosciSkrocone());

                    // The base price is converted through a separate Cena that carries only
                    // cenaPodstawowa, so GetCenaPodstawowaPoKursie is called on that instance
                    // rather than on the element's own Cena.
                    Cena cenaPodstawowaTemp = new Cena { cenaPodstawowa = el.cena.cenaPodstawowa };

                    // Initializer assignments run in written order: lp takes licznik and then
                    // increments it, so trescTytulu uses licznik - 1 to get the same number. For
                    // the first element lp = 1, licznik becomes 2, and the title is numbered 1.
                    // The line value is unit price times quantity, with VAT applied to the
                    // product: 120 × 3 = 360, then WithVat.
                    WierszElementNew wierszElNew = new WierszElementNew
                    {
                        lp = licznik++,
                        stringCenaPodstawowa = slownik["OfertaCenaPodstawowa"],
                        CenaPodstawowa = kosztorysJakoBrutto ? cenaPodstawowaTemp.GetCenaPodstawowaPoKursie(ApplicationSettings.waluta, ApplicationSettings.kursWalutowy).WithVat(ProjektService.projekt.pricesGlobal.vat) : cenaPodstawowaTemp.GetCenaPodstawowaPoKursie(ApplicationSettings.waluta, ApplicationSettings.kursWalutowy),
                        width = printerSettings.GetPageWidthPortrait(false),
                        left = printerSettings.xMin,
                        trescTytulu = GetTitleForElement(licznik - 1, el),
                        cenaJednostkowa = kosztorysJakoBrutto ? el.cena.GetCenaCalosciPoKursie(ApplicationSettings.waluta, ApplicationSettings.kursWalutowy).WithVat(ProjektService.projekt.pricesGlobal.vat) : el.cena.GetCenaCalosciPoKursie(ApplicationSettings.waluta, ApplicationSettings.kursWalutowy),
                        Ilosc = kolekcjaUIDElementuIloscElementu[UID],
                        cenaWartosc = kosztorysJakoBrutto ? (el.cena.GetCenaCalosciPoKursie(ApplicationSettings.waluta, ApplicationSettings.kursWalutowy) * kolekcjaUIDElementuIloscElementu[UID]).WithVat(ProjektService.projekt.pricesGlobal.vat) : el.cena.GetCenaCalosciPoKursie(ApplicationSettings.waluta, ApplicationSettings.kursWalutowy) * kolekcjaUIDElementuIloscElementu[UID],
                        dtSzczegoly = GetSzczegolyElementuDT(el, kosztorysJakoBrutto),
                        uwagii = string.IsNullOrEmpty(el.Uwagi) ? string.Empty : $"{slownik["SzczegolyUwagii"]}: {el.Uwagi}"
                    };

                    wierszElNew.Fill();
                    ListaObiektow.Add(wierszElNew);
                }
            }

            // The last element row gets a forced bottom border before the spacer, the same way
            // pagination closes the last row of every page.
            if (ProjektService.projekt.akcesoriaDodatkowe.HasAkcesoria())
            {
                ListaObiektow.Last().WymusObramowanieDolne();

                ListaObiektow.Add(GetWierszPusty(30));

                WierszTytulOdcinek tytulAkcesoria = new WierszTytulOdcinek
                {
                    left = printerSettings.xMin,
                    width = printerSettings.GetPageWidthPortrait(false),
                    odcinek = slownik["MWTabAkcesoria"],
                    wartoscOdcinka = kosztorysJakoBrutto ? ProjektService.projekt.akcesoriaDodatkowe.GetWartoscPoKursie().WithVat(ProjektService.projekt.pricesGlobal.vat) : ProjektService.projekt.akcesoriaDodatkowe.GetWartoscPoKursie()
                };

                tytulAkcesoria.Fill();
                ListaObiektow.Add(tytulAkcesoria);

                // Accessory numbering restarts at 1. The rows use each Akcesorium's already
                // converted unit and total prices.
                int licznik = 1;

                foreach (Akcesorium akc in ProjektService.projekt.akcesoriaDodatkowe.akcesoria)
                {
                    WierszAkcesorium wiersz = new WierszAkcesorium
                    {
                        lp = licznik++,
                        width = printerSettings.GetPageWidthPortrait(false),
                        left = printerSettings.xMin,
                        trescTytulu = akc.NazwaWarstwaJezykowa,
                        cenaJednostkowa = akc.CenaPoKursie,
                        Ilosc = akc.Ilosc,
                        cenaWartosc = akc.CenaRazemPoKursie
                    };

                    wiersz.Fill();
                    ListaObiektow.Add(wiersz);
                }
            }

            SetObjectsToDocumentsKosztorys(fdoc, printTicket, ListaObiektow); //Rozlicza miejsca wyswietlania poszczegolnych obiektow

            return fdoc;
        }

        /// <summary>
        /// Label sheet. The first page is a general label with no symbol and no element data. Then
        /// each element gets one page per counted instance, so a UID counted 3 times yields three
        /// identical pages. Masonry posts (SlupMurowany) get no label.
        /// </summary>
        public FixedDocument GetEtykiety(bool pokazLogo, string firma, string nrZamowienia, string nrKlienta)
        {
            FixedDocument fdoc = new FixedDocument();
            fdoc.DocumentPaginator.PageSize = new Size(printerSettings.pageWidth, printerSettings.pageHeight);
            PrintTicket printTicket = new PrintTicket
            {
                PageOrientation = PageOrientation.Portrait,
                PageMediaSize = new PageMediaSize(printerSettings.pageWidth, printerSettings.pageHeight)
            };

            fdoc.PrintTicket = printTicket;


            FixedPage fpage = new FixedPage()
            {
                PrintTicket = printTicket,
                Width = printerSettings.pageWidth,
                Height = printerSettings.pageHeight,
            };

            // An empty symbol and a null element make GetSingleEtykieta leave out the element rows
            // and the CE mark.
            List<PrintObject> ListaObiektow = GetSingleEtykieta(string.Empty, pokazLogo, firma, nrZamowienia, nrKlienta, null);
            AddToFixedPage(fpage, ListaObiektow);

            PageContent pageContent = new PageContent();
            ((IAddChild)pageContent).AddChild(fpage);
            fdoc.Pages.Add(pageContent);

            foreach (Odcinek odcinek in ProjektService.projekt.obrys.odcinki)
            {
                Dictionary<string, int> kolekcjaUIDElementuIloscElementu = odcinek.GetKolekcjaUIDElementuIloscElementu(false);

                foreach (string UID in kolekcjaUIDElementuIloscElementu.Keys)
                {
                    for (int i = 0; i < kolekcjaUIDElementuIloscElementu[UID]; i++)
                    {
                        // Each label gets its own FixedPage because a WPF visual can have only one
                        // parent. The PrintTicket object is shared by all pages.
                        fpage = new FixedPage()
                        {
                            PrintTicket = printTicket,
                            Width = printerSettings.pageWidth,
                            Height = printerSettings.pageHeight,
                        };

                        Element el = odcinek.GetElementUID(UID);

                        if (!(el is SlupMurowany))
                        {
                            ListaObiektow = GetSingleEtykieta(el.Symbol, pokazLogo, firma, nrZamowienia, nrKlienta, el);
                            AddToFixedPage(fpage, ListaObiektow);

                            pageContent = new PageContent();
                            ((IAddChild)pageContent).AddChild(fpage);
                            fdoc.Pages.Add(pageContent);
                        }
                    }
                }
            }

            return fdoc;
        }

        /// <summary>
        /// Builds one label from top to bottom with a running y cursor that starts at yMin. The
        /// order is a logo area of 100, the symbol (400 high, bold, font size 240), a data table,
        /// then a CE image on element labels. With yMin = 30 the symbol top is 130 and the table
        /// top is 530.
        /// </summary>
        private List<PrintObject> GetSingleEtykieta(string symbolToPrint, bool pokazLogo, string firma, string nrZamowienia, string nrKlienta, Element el)
        {
            List<PrintObject> ListaObiektow = new List<PrintObject>();

            double coSiePrzeniosloNaNastepnaStrone = printerSettings.yMin;

            if (pokazLogo)
            {
                using (ImageObject image = new ImageObject(string.Format("pack://application:,,,/PMResources;component/Graphics/logo_{0}.png", ApplicationSettings.jezyk.ToString().ToLower()), printerSettings.xMin, coSiePrzeniosloNaNastepnaStrone, printerSettings.GetPageWidthPortrait(false), 100d))
                {
                    image.FillImageObjectCenter(false, 0);
                    ListaObiektow.Add(image);
                }
            }

            // The cursor advances by 100 even when pokazLogo is false, so the symbol and table sit
            // at the same height with or without the logo.
            coSiePrzeniosloNaNastepnaStrone += 100;

            TextBlockObject symbol = new TextBlockObject()
            {
                left = printerSettings.xMin,
                width = printerSettings.GetPageWidthPortrait(false),
                top = coSiePrzeniosloNaNastepnaStrone,
                height = 400,
                horizontalAlignment = System.Windows.HorizontalAlignment.Center,
                verticalAlignment = VerticalAlignment.Center,
                tekst = symbolToPrint,
                fontSize = 240,
                fontBold = true
            };

            symbol.FillTextBlock();
            ListaObiektow.Add(symbol);

            coSiePrzeniosloNaNastepnaStrone += symbol.height;

            // The captions in column 0 are fixed Polish text passed directly, not dictionary
            // lookups, so they do not change with the application language.
            DataTable dt = new DataTable();
            dt.Columns.Add("col1");
            dt.Columns.Add("col2");
            dt.Rows.Add("Firma:", firma);
            dt.Rows.Add("Nr zamówienia:", nrZamowienia);
            dt.Rows.Add("Nr klienta:", nrKlienta);
            if (el != null)
            {
                dt.Rows.Add("Nazwa:", (el.GetPolishName() + " " + el.GetWzorLubWypelnieniePolish()).Trim());
                dt.Rows.Add("Wersja:", el.GetWartoscWybranaPoleNazwaZBazy(NazwaWlasciwosciEnum.Kolor));
                dt.Rows.Add("Wymiary:", el.GetWymiarPolish());
            }

            // The table inset is 20% of the printable width on each side, leaving 60% for the
            // table. For example, 700 units gives 140-unit margins and a 420-wide table.
            double marginSidesMM = printerSettings.GetPageWidthPortrait(false) * 2 / 10d;
            TableObject tabeleczka = new TableObject(dt, new double[] { 50d, 50d },
                                               printerSettings.xMin + marginSidesMM, coSiePrzeniosloNaNastepnaStrone,
                                               printerSettings.GetPageWidthPortrait(false) - 2 * marginSidesMM, 400d, "", true, false)
            {
                wersjaEtykieta = true
            };

            tabeleczka.FillTextBlockObjects();
            ListaObiektow.AddRange(tabeleczka.listaObiektow);

            coSiePrzeniosloNaNastepnaStrone += tabeleczka.height;


            if (el != null)
            {
                // The CE mark appears only on element labels and is placed below the table, using
                // the table's height property to advance the cursor.
                using (ImageObject ceOznak = new ImageObject("pack://application:,,,/PMResources;component/Graphics/znak_CE.png", printerSettings.xMin, coSiePrzeniosloNaNastepnaStrone, printerSettings.GetPageWidthPortrait(false), 80d))
                {
                    ceOznak.FillImageObjectCenter(false, 0);
                    ListaObiektow.Add(ceOznak);

                    coSiePrzeniosloNaNastepnaStrone += ceOznak.height;

                }
            }

            return ListaObiektow;
        }

        private List<string> GetSzczegolyElementu(Element el)
        {
            List<string> listaSzczegolyElementu = new List<string>();
            foreach (Wlasciwosc wl in el.ListaWlasciwosci)
            {
                if (wl.Widoczna == 1 || wl.WidocznaWstaw == 1 || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.PoprzeczkaDodatkowaWysokosc)
                {
                    if (!(el.IsSlup() && wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.WydluzenieSlupa && (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Montaz) == WartosciWlasciwosciEnum.Stopa || wl.WartoscWybranaDouble == 0)))
                    {
                        if (!(el.IsSlup() && wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.RodzajStopy && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Montaz) != WartosciWlasciwosciEnum.DoZabetonowania))
                        {
                            if (!(el is CenterBox && wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Panel && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Domofon) == WartosciWlasciwosciEnum.Brak))
                            {
                                if (!(wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SkrzynkaNaListyPolozenie
                                        || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SzerokoscSkrzynki
                                                || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.WysokoscSkrzynki
                                            ) || el.GetWartoscWybrana(NazwaWlasciwosciEnum.Skrzynka) != WartosciWlasciwosciEnum.Brak)
                                {
                                    if (!(wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.WysokoscWyciecia
                                            || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SzerokoscWyciecia
                                                || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.OdsuniecieOdRzednej0
                                                || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.WycieciePodSkrzynke
                                            ) || el.GetWartoscWybrana(NazwaWlasciwosciEnum.WycieciePodSkrzynke) == WartosciWlasciwosciEnum.Tak)
                                    {
                                        if (!(wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.WariantWypelnienia
                                                || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wersja
                                                || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Groty
                                            ) || el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) != WartosciWlasciwosciEnum.NOFpoziome)
                                        {
                                            if (!(wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.WymiarPodmurowki
                                                    || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.GlebokoscWkopaniaPodmurowki
                                                    || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.UchwytDoPlyt
                                                ) || el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajPodmurowki) != WartosciWlasciwosciEnum.BezPodmurowki)
                                            {
                                                if ((wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.PoprzeczkaDodatkowa
                                                       || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.PoprzeczkaDodatkowaWysokosc) && el.GetWartoscWybrana(NazwaWlasciwosciEnum.PoprzeczkaDodatkowa) == WartosciWlasciwosciEnum.Nie)
                                                {
                                                    continue;
                                                }
                                                string temp = wl.GetWartoscWybranaForReport(false);
                                                if (temp.Trim() != "-")
                                                {
                                                    if (wl.Typ != TypWlasciwosci.Lancuch || wl.WartoscWybrana != WartosciWlasciwosciEnum.Brak)
                                                    {
                                                        listaSzczegolyElementu.Add(string.Format("{0}: {1}", wl.NazwaWarstwaJezykowa, temp));
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return listaSzczegolyElementu;
        }

        /// <summary>
        /// Builds a three-column table of name, value text and price for an element's properties,
        /// in property order. Visible properties pass a set of skip rules, may have their text
        /// rewritten, and are priced from the element's price components. Hidden properties are
        /// listed only when they carry a positive price. In gross mode, VAT is added to the
        /// non-zero prices at the end.
        /// </summary>
        private DataTable GetSzczegolyElementuDT(Element el, bool kosztorysJakoBrutto)
        {
            DataTable szczegoly = new DataTable();
            szczegoly.Columns.Add("nazwa", typeof(string));
            szczegoly.Columns.Add("wartosc", typeof(string));
            szczegoly.Columns.Add("cena", typeof(double));

            // Patterns for which the IloscCeownikow row is not shown.
            List<WartosciWlasciwosciEnum> wzoryBezCeownikow = new List<WartosciWlasciwosciEnum>
            {
                WartosciWlasciwosciEnum.TrawertynMX,
                WartosciWlasciwosciEnum.MOF1F,
                WartosciWlasciwosciEnum.MOF1G,
                WartosciWlasciwosciEnum.MOF2F,
                WartosciWlasciwosciEnum.MOF2G
            };

            // Properties hidden for universal-system wickets, double gates and sliding gates
            // unless RodzajBramy is Asymetryczna; there is one list per element type.
            NazwaWlasciwosciEnum[] uniwersalnaFurtkaUkryte =
            {
                NazwaWlasciwosciEnum.Zamek, NazwaWlasciwosciEnum.Klamka, NazwaWlasciwosciEnum.Zawiasy,
                NazwaWlasciwosciEnum.Wersja, NazwaWlasciwosciEnum.TypMontazu
            };

            NazwaWlasciwosciEnum[] uniwersalnaBramaDwuskrzydlowaUkryte =
            {
                NazwaWlasciwosciEnum.Wzor, NazwaWlasciwosciEnum.WariantWypelnienia, NazwaWlasciwosciEnum.Wersja,
                NazwaWlasciwosciEnum.Groty, NazwaWlasciwosciEnum.RodzajNapedu, NazwaWlasciwosciEnum.SkrzydloCzynne,
                NazwaWlasciwosciEnum.Zamek, NazwaWlasciwosciEnum.Klamka, NazwaWlasciwosciEnum.Zawiasy,
                NazwaWlasciwosciEnum.FotokomorkiRodzaj, NazwaWlasciwosciEnum.TypMontazu, NazwaWlasciwosciEnum.RodzajBramy,
                NazwaWlasciwosciEnum.Naped, NazwaWlasciwosciEnum.FotokomorkiIlosc
            };

            NazwaWlasciwosciEnum[] uniwersalnaBramaPrzesuwnaUkryte =
            {
                NazwaWlasciwosciEnum.Wzor, NazwaWlasciwosciEnum.WariantWypelnienia, NazwaWlasciwosciEnum.Wersja,
                NazwaWlasciwosciEnum.Groty, NazwaWlasciwosciEnum.RodzajNapedu, NazwaWlasciwosciEnum.SkrzydloCzynne,
                NazwaWlasciwosciEnum.Zamek, NazwaWlasciwosciEnum.Klamka, NazwaWlasciwosciEnum.Zawiasy,
                NazwaWlasciwosciEnum.FotokomorkiRodzaj, NazwaWlasciwosciEnum.SlupProwadzacyPrzekroj, NazwaWlasciwosciEnum.SlupProwadzacyZakonczenie,
                NazwaWlasciwosciEnum.Naped, NazwaWlasciwosciEnum.FotokomorkiIlosc
            };

            foreach (Wlasciwosc wl in el.ListaWlasciwosci)
            {
                NazwaWlasciwosciEnum nazwaApl = wl.NazwaAplikacyjna;

                // Visible properties take this branch: Widoczna or WidocznaWstaw equal to 1, plus
                // PoprzeczkaDodatkowaWysokosc in every case. All other properties go to the else
                // branch, where only priced ones appear.
                if (wl.Widoczna == 1 || wl.WidocznaWstaw == 1 || nazwaApl == NazwaWlasciwosciEnum.PoprzeczkaDodatkowaWysokosc)
                {
                    // Each skip rule below drops one property row when a controlling value
                    // switches it off. Examples are mailbox position and size when Skrzynka is
                    // Brak, foundation sizes when RodzajPodmurowki is BezPodmurowki, and photocell
                    // kind when the photocell count is 0.
                    if (el is PortaLux && nazwaApl == NazwaWlasciwosciEnum.NumerDomu && string.IsNullOrEmpty(wl.WartoscWybranaTekst))
                        continue;
                    if (el.IsSlup() && nazwaApl == NazwaWlasciwosciEnum.RodzajStopy && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Montaz) == WartosciWlasciwosciEnum.DoZabetonowania)
                        continue;
                    if (el.IsSlup() && nazwaApl == NazwaWlasciwosciEnum.TypLed)
                        continue;

                    if (nazwaApl == NazwaWlasciwosciEnum.IloscCeownikow && wzoryBezCeownikow.Contains(el.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor)))
                        continue;

                    if (el.IsSlup() && (nazwaApl == NazwaWlasciwosciEnum.IstnienieDodatkowychOtworow
                            || (nazwaApl == NazwaWlasciwosciEnum.DodatkoweOtwory && el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.DodatkoweOtwory) == 0)))
                        continue;
                    if (el is CenterBox && nazwaApl == NazwaWlasciwosciEnum.Panel && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Domofon) == WartosciWlasciwosciEnum.Brak)
                        continue;

                    if (el is CenterBox)
                    {
                        if (nazwaApl == NazwaWlasciwosciEnum.NumerDomu && string.IsNullOrEmpty(wl.WartoscWybranaTekst))
                            continue;

                        if (nazwaApl == NazwaWlasciwosciEnum.NazwaUlicy2
                            || (nazwaApl == NazwaWlasciwosciEnum.NazwaUlicy
                                && el.GetWartoscWybranaText(NazwaWlasciwosciEnum.NazwaUlicy) == string.Empty
                                && el.GetWartoscWybranaText(NazwaWlasciwosciEnum.NazwaUlicy2) == string.Empty))
                            continue;
                    }

                    if ((nazwaApl == NazwaWlasciwosciEnum.SkrzynkaNaListyPolozenie || nazwaApl == NazwaWlasciwosciEnum.SzerokoscSkrzynki || nazwaApl == NazwaWlasciwosciEnum.WysokoscSkrzynki)
                        && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Skrzynka) == WartosciWlasciwosciEnum.Brak)
                        continue;
                    if ((nazwaApl == NazwaWlasciwosciEnum.WysokoscWyciecia || nazwaApl == NazwaWlasciwosciEnum.SzerokoscWyciecia || nazwaApl == NazwaWlasciwosciEnum.OdsuniecieOdRzednej0 || nazwaApl == NazwaWlasciwosciEnum.WycieciePodSkrzynke)
                        && el.GetWartoscWybrana(NazwaWlasciwosciEnum.WycieciePodSkrzynke) != WartosciWlasciwosciEnum.Tak)
                        continue;
                    if (nazwaApl == NazwaWlasciwosciEnum.DomofonACO && el.GetWartoscWybrana(NazwaWlasciwosciEnum.DomofonACO) == WartosciWlasciwosciEnum.Nie)
                        continue;
                    if ((nazwaApl == NazwaWlasciwosciEnum.WariantWypelnienia || nazwaApl == NazwaWlasciwosciEnum.Wersja || nazwaApl == NazwaWlasciwosciEnum.Groty)
                        && el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.NOFpoziome)
                        continue;
                    if (nazwaApl == NazwaWlasciwosciEnum.RodzajPodmurowki && el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajPodmurowki) == WartosciWlasciwosciEnum.BezPodmurowki)
                        continue;
                    if ((nazwaApl == NazwaWlasciwosciEnum.WymiarPodmurowki || nazwaApl == NazwaWlasciwosciEnum.GlebokoscWkopaniaPodmurowki || nazwaApl == NazwaWlasciwosciEnum.UchwytDoPlyt)
                        && el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajPodmurowki) == WartosciWlasciwosciEnum.BezPodmurowki)
                        continue;
                    if ((nazwaApl == NazwaWlasciwosciEnum.PoprzeczkaDodatkowa || nazwaApl == NazwaWlasciwosciEnum.PoprzeczkaDodatkowaWysokosc)
                        && el.GetWartoscWybrana(NazwaWlasciwosciEnum.PoprzeczkaDodatkowa) == WartosciWlasciwosciEnum.Nie)
                        continue;
                    if (nazwaApl == NazwaWlasciwosciEnum.FotokomorkiRodzaj && el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.FotokomorkiIlosc) == 0)
                        continue;
                    if (el is BramaDwuskrzydlowa && nazwaApl == NazwaWlasciwosciEnum.SkrzydloCzynneSzerokosc
                        && el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajBramy) != WartosciWlasciwosciEnum.Asymetryczna)
                        continue;
                    if ((el is CenterBox || el is PaxBox) && nazwaApl == NazwaWlasciwosciEnum.RodzajElementu)
                        continue;
                    // The universal-system check compares GetRodzajOgrodzenia with the exact
                    // string "SystemUniwersalny", so a value in different casing does not match.
                    if (el.GetRodzajOgrodzenia() == "SystemUniwersalny" && el is Furtka && uniwersalnaFurtkaUkryte.Contains(nazwaApl)
                        && el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajBramy) != WartosciWlasciwosciEnum.Asymetryczna)
                        continue;
                    if (el.GetRodzajOgrodzenia() == "SystemUniwersalny" && el is BramaDwuskrzydlowa && uniwersalnaBramaDwuskrzydlowaUkryte.Contains(nazwaApl)
                        && el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajBramy) != WartosciWlasciwosciEnum.Asymetryczna)
                        continue;
                    if (el.GetRodzajOgrodzenia() == "SystemUniwersalny" && el is BramaPrzesuwna && uniwersalnaBramaPrzesuwnaUkryte.Contains(nazwaApl)
                        && el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajBramy) != WartosciWlasciwosciEnum.Asymetryczna)
                        continue;

                    // The value text as shown in reports. The blocks below may replace or extend
                    // it before the row is written.
                    string temp = wl.GetWartoscWybranaForReport(false);

                    // The AGAT fill number is appended only when it is greater than 1: fill 3
                    // gives "<pattern text> 3", while fill 1 leaves the text unchanged.
                    if (nazwaApl == NazwaWlasciwosciEnum.Wzor && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.AGAT && el.GetNumerWypelnieniaAgat() > 1)
                    {
                        temp += string.Format(" {0}", el.GetNumerWypelnieniaAgat());
                    }

                    // Universal panels show a catalogue width followed by the actual one. A width
                    // of 2200 shows "2500 <label> 2200" and 1800 shows "2000 <label> 1800".
                    // Exactly 2000, or 2500 and above, keep the plain value.
                    if (el.GetRodzajOgrodzenia() == "SystemUniwersalny" && el is Przeslo && nazwaApl == NazwaWlasciwosciEnum.Szerokosc)
                    {
                        Wlasciwosc kopia = wl.Copy();
                        if (kopia.WartoscWybranaDouble > 2000 && kopia.WartoscWybranaDouble < 2500)
                        {
                            temp = "2500 " + slownik["SzczegolyUniwersalneKosztorysSzerokość"] + " " + kopia.WartoscWybranaDouble.ToString();
                        }
                        else if (kopia.WartoscWybranaDouble < 2000)
                        {
                            temp = "2000 " + slownik["SzczegolyUniwersalneKosztorysSzerokość"] + " " + kopia.WartoscWybranaDouble.ToString();
                        }
                    }

                    // A universal gate/wicket post with an LED roof gets the value "<D6 cap> /
                    // <LED>". Further down, its price also adds the first component whose
                    // catalogue id contains "D6".
                    if (el.CzySlupekSystemUniwersalny() && el.GetWartoscWybrana(NazwaWlasciwosciEnum.SlupBramowyFurtkowy) == WartosciWlasciwosciEnum.Tak
                        && nazwaApl == NazwaWlasciwosciEnum.Daszek && wl.WartoscWybrana == WartosciWlasciwosciEnum.LED)
                    {
                        temp = slownik["SzczegolyD6Zaslepka"] + " / " + slownik["SzczegolyLED"];
                    }

                    if (el.GetRodzajOgrodzenia() == "SystemUniwersalny")
                    {
                        if (el is BramaDwuskrzydlowa || el is BramaPrzesuwna || el is Furtka)
                        {
                            if (nazwaApl == NazwaWlasciwosciEnum.KierunekOtwierania)
                            {
                                temp = slownik["SzczegolyUniwersalna"];
                            }
                        }
                    }

                    // For powered universal gates, the value text names the drive. The price is
                    // the sum over components for Naped, ListwaZebata, Montaz, FotokomorkiIlosc or
                    // Zaslepka, each priced by the first component with the same catalogue id. A
                    // positive sum writes the row and skips the generic price lookup. A zero sum
                    // falls through with the drive text already in temp.
                    if (el is BramaPrzesuwna || el is BramaDwuskrzydlowa)
                    {
                        if (el.GetRodzajOgrodzenia() == "SystemUniwersalny" && nazwaApl == NazwaWlasciwosciEnum.SposobOtwierania && wl.WartoscWybrana != WartosciWlasciwosciEnum.Reczna)
                        {
                            if (el is BramaDwuskrzydlowa)
                            {
                                temp = slownik["ZnapedemMarantec"];
                            }
                            else if (el is BramaPrzesuwna)
                            {
                                temp = slownik["ZnapedemRoger"];
                            }

                            double cenaNapedu = 0d;
                            foreach (SkladnikCeny sC in el.cena.skladniki)
                            {
                                if (sC.nazwaWlasciwosci == NazwaWlasciwosciEnum.Naped
                                    || sC.nazwaWlasciwosci == NazwaWlasciwosciEnum.ListwaZebata
                                    || sC.nazwaWlasciwosci == NazwaWlasciwosciEnum.Montaz
                                    || sC.nazwaWlasciwosci == NazwaWlasciwosciEnum.FotokomorkiIlosc
                                    || sC.nazwaWlasciwosci == NazwaWlasciwosciEnum.Zaslepka)
                                {
                                    IEnumerable<SkladnikCeny> skladnikiCennika = el.cena.skladniki.Where(r => r.identyfikatorCennika.Equals(sC.identyfikatorCennika));
                                    if (skladnikiCennika.Any())
                                    {
                                        cenaNapedu += skladnikiCennika.First().GetCenaWyliczonaPoKursie(ApplicationSettings.waluta, ApplicationSettings.kursWalutowy);
                                    }
                                }
                            }

                            if (cenaNapedu > 0)
                            {
                                szczegoly.Rows.Add(wl.NazwaWarstwaJezykowa, temp, cenaNapedu);
                                continue;
                            }
                        }
                    }

                    // Panels outside WersjaPosesja show the property's default width instead of
                    // the chosen width. The default is taken from a copy whose default has been
                    // made the selection.
                    if (!el.WersjaPosesja && el is Przeslo && nazwaApl == NazwaWlasciwosciEnum.Szerokosc)
                    {
                        Wlasciwosc kopia = wl.Copy();
                        kopia.SetWartoscDomyslnaToWybrana();
                        temp = kopia.GetWartoscWybranaForReport(false);
                    }

                    // A row is written only for real values. Null or "-" texts are dropped, and a
                    // string-typed (Lancuch) property whose selection is Brak is dropped as well.
                    if (temp != null && temp.Trim() != "-" && (wl.Typ != TypWlasciwosci.Lancuch || wl.WartoscWybrana != WartosciWlasciwosciEnum.Brak))
                    {
                        double cena = 0d;
                        // Some properties are priced under a type-specific name:
                        // WycieciePodSkrzynke on a panel, and TypMontazu on a wicket or a double
                        // gate. The row still shows the original property name.
                        NazwaWlasciwosciEnum nazwaWlasciwosci = nazwaApl;

                        if (nazwaWlasciwosci == NazwaWlasciwosciEnum.WycieciePodSkrzynke && el is Przeslo)
                            nazwaWlasciwosci = NazwaWlasciwosciEnum.WycieciePodSkrzynkePrzeslo;
                        if (nazwaWlasciwosci == NazwaWlasciwosciEnum.TypMontazu && el is Furtka)
                            nazwaWlasciwosci = NazwaWlasciwosciEnum.TypMontazuFurtka;
                        if (nazwaWlasciwosci == NazwaWlasciwosciEnum.TypMontazu && el is BramaDwuskrzydlowa)
                            nazwaWlasciwosci = NazwaWlasciwosciEnum.TypMontazuBramaDS;

                        // The price is the first component with that property name, converted to
                        // the current currency. When no component matches, the price stays 0.
                        IEnumerable<SkladnikCeny> skladnik = el.cena.skladniki.Where(r => r.nazwaWlasciwosci.Equals(nazwaWlasciwosci));
                        if (skladnik.Any())
                        {
                            cena = skladnik.First().GetCenaWyliczonaPoKursie(ApplicationSettings.waluta, ApplicationSettings.kursWalutowy);
                        }

                        if (el.CzySlupekSystemUniwersalny())
                        {
                            if (nazwaWlasciwosci == NazwaWlasciwosciEnum.Daszek && wl.WartoscWybrana == WartosciWlasciwosciEnum.LED)
                            {
                                IEnumerable<SkladnikCeny> zaslepkaD6 = el.cena.skladniki.Where(r => r.identyfikatorCennika.Contains("D6"));
                                if (zaslepkaD6.Any())
                                {
                                    cena += zaslepkaD6.First().GetCenaWyliczonaPoKursie(ApplicationSettings.waluta, ApplicationSettings.kursWalutowy);
                                }
                            }
                        }

                        if (el.GetRodzajOgrodzenia() == "SystemUniwersalny")
                        {
                            // A side entry (NajazdBoczny) on universal elements also adds the
                            // first Katownik component's price.
                            if (nazwaWlasciwosci == NazwaWlasciwosciEnum.Najazd && wl.WartoscWybrana == WartosciWlasciwosciEnum.NajazdBoczny)
                            {
                                cena += el.cena.skladniki.Where(r => r.nazwaWlasciwosci.Equals(NazwaWlasciwosciEnum.Katownik)).First().GetCenaWyliczonaPoKursie(ApplicationSettings.waluta, ApplicationSettings.kursWalutowy);
                            }
                        }

                        string nazwaWiersza = wl.NazwaWarstwaJezykowa;

                        // For the drive-over post properties, the price comes from other
                        // components and replaces the one found above. SlupNajazdowy sums Przekroj
                        // and SlupBramowyFurtkowy, SlupNajazdowyDaszek uses its own component, and
                        // SlupNajazdowyRodzajStopy uses RodzajStopy.
                        if (nazwaApl == NazwaWlasciwosciEnum.SlupNajazdowy)
                        {
                            skladnik = el.cena.skladniki.Where(r => r.nazwaWlasciwosci.Equals(NazwaWlasciwosciEnum.Przekroj));
                            if (skladnik.Any())
                            {
                                cena = skladnik.First().GetCenaWyliczonaPoKursie(ApplicationSettings.waluta, ApplicationSettings.kursWalutowy);
                            }

                            skladnik = el.cena.skladniki.Where(r => r.nazwaWlasciwosci.Equals(NazwaWlasciwosciEnum.SlupBramowyFurtkowy));
                            if (skladnik.Any())
                            {
                                cena += skladnik.First().GetCenaWyliczonaPoKursie(ApplicationSettings.waluta, ApplicationSettings.kursWalutowy);
                            }
                        }

                        if (nazwaApl == NazwaWlasciwosciEnum.SlupNajazdowyDaszek)
                        {
                            skladnik = el.cena.skladniki.Where(r => r.nazwaWlasciwosci.Equals(NazwaWlasciwosciEnum.SlupNajazdowyDaszek));
                            if (skladnik.Any())
                            {
                                cena = skladnik.First().GetCenaWyliczonaPoKursie(ApplicationSettings.waluta, ApplicationSettings.kursWalutowy);
                            }
                        }

                        if (nazwaApl == NazwaWlasciwosciEnum.SlupNajazdowyRodzajStopy)
                        {
                            skladnik = el.cena.skladniki.Where(r => r.nazwaWlasciwosci.Equals(NazwaWlasciwosciEnum.RodzajStopy));
                            if (skladnik.Any())
                            {
                                cena = skladnik.First().GetCenaWyliczonaPoKursie(ApplicationSettings.waluta, ApplicationSettings.kursWalutowy);
                            }
                        }

                        // The street-name row carries both street lines: the NazwaUlicy text, a
                        // space, then NazwaUlicy2, whose own row was skipped above.
                        if (nazwaApl == NazwaWlasciwosciEnum.NazwaUlicy)
                        {
                            string nazwaUlicy2 = el.GetWartoscWybranaText(NazwaWlasciwosciEnum.NazwaUlicy2);
                            temp = temp + " " + nazwaUlicy2;
                        }
                        else if (nazwaApl == NazwaWlasciwosciEnum.Wysokosc && TelmeRo.Controls.WlasciwosciCtrl.SprawdzCzyWartoscnmNiestandardowa(el))
                        {
                            // Nonstandard heights get a different row caption, looked up in
                            // application resources rather than in slownik. FindResource throws
                            // when the key is missing.
                            nazwaWiersza = Application.Current.FindResource("SzczegolyWysokoscNiestandardowa") as string;
                        }
                        else if (nazwaApl == NazwaWlasciwosciEnum.Daszek)
                        {
                            // temp is compared with the enum name "LED", so the MASTER suffix is
                            // added only when the report text equals that name and TypLed is
                            // Master.
                            if (temp == WartosciWlasciwosciEnum.LED.ToString() && el.GetWartoscWybrana(NazwaWlasciwosciEnum.TypLed) == WartosciWlasciwosciEnum.Master)
                            {
                                temp += " MASTER";
                            }
                        }

                        // The sliding gate's guide-post end is priced from the Daszek component.
                        if (el is BramaPrzesuwna && nazwaApl == NazwaWlasciwosciEnum.SlupProwadzacyZakonczenie)
                        {
                            skladnik = el.cena.skladniki.Where(r => r.nazwaWlasciwosci.Equals(NazwaWlasciwosciEnum.Daszek));
                            if (skladnik.Any())
                            {
                                cena = skladnik.First().GetCenaWyliczonaPoKursie(ApplicationSettings.waluta, ApplicationSettings.kursWalutowy);
                            }
                        }

                        szczegoly.Rows.Add(nazwaWiersza, temp, cena);

                        // Mailboxes of Typ3 or Inna add a second row for the mailbox cutout, with
                        // empty value text. It is priced from the panel-specific or
                        // gate/wicket-specific mailbox component. For other element types
                        // nazwaWlasciwosci stays Skrzynka, so the extra row repeats that price.
                        if (nazwaWlasciwosci == NazwaWlasciwosciEnum.Skrzynka
                            && (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Skrzynka) == WartosciWlasciwosciEnum.Typ3 || el.GetWartoscWybrana(NazwaWlasciwosciEnum.Skrzynka) == WartosciWlasciwosciEnum.Inna))
                        {
                            if (el is Przeslo)
                            {
                                nazwaWlasciwosci = NazwaWlasciwosciEnum.SkrzynkaPocztowaPrzeslo;
                            }
                            else if (el is Furtka || el is BramaDwuskrzydlowa || el is BramaPrzesuwna)
                            {
                                nazwaWlasciwosci = NazwaWlasciwosciEnum.SkrzynkaPocztowaFurtkaBrama;
                            }

                            skladnik = el.cena.skladniki.Where(r => r.nazwaWlasciwosci.Equals(nazwaWlasciwosci));
                            if (skladnik.Any())
                            {
                                cena = skladnik.First().GetCenaWyliczonaPoKursie(ApplicationSettings.waluta, ApplicationSettings.kursWalutowy);
                            }

                            szczegoly.Rows.Add(slownik["OfertaWycieciePodSkrzynkePocztowa"], "", cena);
                        }
                    }
                }
                ////// Generowanie szczegolowych infromacji dla elementow, ktore nie sa widoczne w kosztorysie
                else if (!el.IsSlup() || nazwaApl != NazwaWlasciwosciEnum.SlupBramowyFurtkowy)
                {
                    // Hidden properties are listed only for elements other than universal double
                    // and sliding gates. Posts never list SlupBramowyFurtkowy here, and a row
                    // needs a positive converted price.
                    if (!(el is BramaDwuskrzydlowa && el.GetRodzajOgrodzenia() == "SystemUniwersalny")
                        && !(el is BramaPrzesuwna && el.GetRodzajOgrodzenia() == "SystemUniwersalny"))
                    {
                        IEnumerable<SkladnikCeny> cenaWlasciwosciCalkowita = el.cena.skladniki.Where(r => r.nazwaWlasciwosci.Equals(wl.NazwaAplikacyjna));
                        if (cenaWlasciwosciCalkowita.Any())
                        {
                            double amount = cenaWlasciwosciCalkowita.First().GetCenaWyliczonaPoKursie(ApplicationSettings.waluta, ApplicationSettings.kursWalutowy);
                            if (amount > 0)
                            {

                                // On non-Posesja elements, the UchwytDoPlyt selection is mapped
                                // from its duplex/Ocynk variants to the plain size before its text
                                // is read. The mapping writes to the property's own
                                // WartoscWybrana.
                                if (!el.WersjaPosesja && wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.UchwytDoPlyt)
                                    SprawdzNaprawWlasciwoscUchytDoPlytDlaPanelowych(wl);

                                string temp = wl.GetWartoscWybranaForReport(false);

                                // A "-" text falls back to the Wartosc of the selected value
                                // record when that record exists.
                                if (temp == "-" && wl.GetRekordWartoscWlasciwosciWybranej() != null)
                                    temp = wl.GetRekordWartoscWlasciwosciWybranej().Wartosc;

                                // DodatkoweOtwory shows only its name and its price, with no value
                                // text.
                                if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.DodatkoweOtwory)
                                    temp = "";

                                szczegoly.Rows.Add(wl.NazwaWarstwaJezykowa, temp, amount);

                            }
                        }
                    }
                }

            }

            // Gross mode applies VAT once all rows exist. Zero prices are left alone, so rows
            // without a price keep 0.
            foreach (DataRow dr in szczegoly.Rows)
            {
                if (kosztorysJakoBrutto && ((double)dr["cena"]) != 0)
                {
                    dr.SetField("cena", ((double)dr["cena"]).WithVat(ProjektService.projekt.pricesGlobal.vat));
                }
            }

            return szczegoly;
        }


        /// <summary>
        /// Builds an element heading: "n.  " unless licznik is -1, then the localized type name, a
        /// space, the pattern or post-kind text, then the symbol. Panels without WersjaPosesja omit
        /// the symbol. Licznik 2 on a wicket gives "2.  &lt;wicket text&gt; &lt;pattern text&gt; "
        /// plus the symbol. Unmatched types get an empty type part and skip the dictionary lookup.
        /// </summary>
        private string GetTitleForElement(int licznik, Element el)
        {
            string tytul = "";

            if (el is BramaDwuskrzydlowa)
            {
                tytul = "OfertaBramaDwuskrzydlowa";
            }
            else if (el is BramaPrzesuwna)
            {
                tytul = "OfertaBramaPrzesuwna";
            }
            else if (el is Furtka)
            {
                tytul = "OfertaFurtka";
            }
            else if (el is Przeslo)
            {
                tytul = "OfertaPrzeslo";
            }
            else if (el is PortaLux)
            {
                tytul = "OfertaPortalux";
            }
            else if (el is SlupStalowy)
            {
                // The steel post heading depends on the project's fence system: Aluminium shows
                // the aluminium post text, and any other system shows the steel one.
                if (ProjektService.projekt.SystemOgrodzen == SystemOgrodzen.Aluminium)
                {
                    tytul = "OfertaSlupAluminiowy";
                }
                else
                {
                    tytul = "OfertaSlupStalowy";
                }
            }
            else if (el is CenterBox)
            {
                // PaxBox is recognised only among elements that already matched CenterBox; any
                // other CenterBox gets the CenterBox heading.
                if (el is PaxBox)
                {
                    tytul = "OfertaPaxBox";
                }
                else
                {
                    tytul = "OfertaCenterBox";
                }
            }

            if (tytul != "")
            {
                tytul = slownik[tytul];
            }



            string nazwaWzoru = "";

            if (el is ElementNieSlup)
            {
                nazwaWzoru = GetNazwaWzoruDoNaglowka(el as ElementNieSlup);
            }

            if (el is SlupStalowy)
            {
                nazwaWzoru = GetRodzajSlupkaDoNaglowka(el as SlupStalowy);
            }

            // -1 is what GetKartaUwag passes, giving headings without a number prefix.
            if (licznik == -1)
            {
                tytul = tytul + " " + nazwaWzoru;
            }
            else
            {
                tytul = licznik.ToString() + ".  " + tytul + " " + nazwaWzoru;
            }

            // The symbol is appended without a separator; a non-empty nazwaWzoru already ends with
            // a space.
            if ((!(el is Przeslo)) || el.WersjaPosesja)
                tytul += el.Symbol;

            return tytul;
        }

        //Pusty wiersz służący do wpływania na pozycje obiektów w kolejnych wierszach
        public WierszPusty GetWierszPusty(double wysokosc)
        {
            // The spacer spans the printable width from xMin and has only the requested height.
            WierszPusty wierszPusty = new WierszPusty
            {
                left = printerSettings.xMin,
                width = printerSettings.GetPageWidthPortrait(false),
                height = wysokosc
            };

            wierszPusty.Fill();
            return wierszPusty;
        }

        /// <summary>
        /// Paginates a flat list of rows into pages. Rows are stacked from the top and each gets
        /// its top through SetTop. When a row would pass the printable height, the current page is
        /// emitted and that row opens a new page. With a printable height of 1000, rows of 300, 300
        /// and 300 fill one page up to 900, and a 200 row opens page two.
        /// </summary>
        public void SetObjectsToDocumentsKosztorys(FixedDocument document, PrintTicket printTicket, List<PrintObject> lista)
        {
            double positionTop = printerSettings.xMin;
            List<PrintObject> OBIEKTY = new List<PrintObject>();

            foreach (PrintObject po in lista)
            {
                bool przenoszenieRecznie = false;
                if (po is WierszTytulOdcinek)
                {
                    // A segment title is kept with the row after it: if both together do not fit,
                    // the title moves to the new page. With the cursor at 900, a 40-high title and
                    // an 80-high row need 1020 > 1000, so the break happens before the title.
                    int index = lista.FindIndex(r => r.Equals(po));
                    if (lista.Count > index + 1 && (positionTop + po.height + lista[index + 1].height > printerSettings.GetPageHeightPortrait(true)))
                        przenoszenieRecznie = true;
                }

                if (positionTop + po.height <= printerSettings.GetPageHeightPortrait(true) && !przenoszenieRecznie)
                {
                    OBIEKTY.Add(po);
                    po.SetTop(positionTop);
                    positionTop += po.height;
                }
                else
                {
                    DodajStroneDoDokumentuKosztorys(document, printTicket, OBIEKTY);
                    positionTop = printerSettings.xMin;
                    po.SetTop(positionTop);
                    positionTop = positionTop + po.height;

                    // The row that overflowed becomes the first entry of the new page's list.
                    OBIEKTY = new List<PrintObject>() { po };
                }
            }

            // The last, partly filled page is emitted here; if the list is empty, nothing is
            // added.
            if (OBIEKTY.Count > 0)
                DodajStroneDoDokumentuKosztorys(document, printTicket, OBIEKTY);
        }

        /// <summary>
        /// Turns one page's rows into a FixedPage and appends it to the document. By default the
        /// last row gets a forced bottom border, so every page's table ends closed. Page width and
        /// height follow the ticket orientation.
        /// </summary>
        private void DodajStroneDoDokumentuKosztorys(FixedDocument document, PrintTicket printTicket, List<PrintObject> listaObiektow, bool wymusOstatnieObramowanieDolne = true)
        {
            if (wymusOstatnieObramowanieDolne)
                listaObiektow.Last().WymusObramowanieDolne();

            FixedPage fpage = new FixedPage()
            {
                PrintTicket = printTicket,
                Width = (printTicket.PageOrientation == PageOrientation.Portrait) ? printerSettings.pageWidth : printerSettings.pageHeight,
                Height = (printTicket.PageOrientation == PageOrientation.Portrait) ? printerSettings.pageHeight : printerSettings.pageWidth,
            };

            AddToFixedPage(fpage, listaObiektow);


            PageContent pageContent = new PageContent();
            ((IAddChild)pageContent).AddChild(fpage);
            document.Pages.Add(pageContent);

        }


        #endregion



        /// <summary>
        /// Outline page: one page with the template frame, an optional house image, and each
        /// segment as a line with a length label, all drawn in landscape coordinates. For printing,
        /// the page gets a portrait ticket and a 270-degree LayoutTransform; otherwise it gets a
        /// landscape ticket.
        /// </summary>
        private FixedDocument GetObrysOgrodzenia(bool czyWydruk)
        {
            FixedDocument fdoc = new FixedDocument
            {
                DocumentPaginator = { PageSize = new Size(printerSettings.pageHeight, printerSettings.pageWidth) }
            };
            PrintTicket printTicket = new PrintTicket
            {
                PageOrientation = czyWydruk ? PageOrientation.Portrait : PageOrientation.Landscape,
                PageMediaSize = czyWydruk ? new PageMediaSize(printerSettings.pageWidth, printerSettings.pageHeight) : new PageMediaSize(printerSettings.pageHeight, printerSettings.pageWidth)
            };

            fdoc.PrintTicket = printTicket;

            List<PrintObject> ListaObiektow = new List<PrintObject>();

            FixedPage fpage = new FixedPage();
            if (czyWydruk)
            {
                fpage.Width = printerSettings.pageWidth;
                fpage.Height = printerSettings.pageHeight;
            }
            else
            {
                fpage.Width = printerSettings.pageHeight;
                fpage.Height = printerSettings.pageWidth;
            }

            double positionTopTMP = printerSettings.yMin;
            double positionLeftTMP = printerSettings.xMin;
            // Landscape layout: the usable width is the portrait height, and the usable height is
            // the portrait width minus room for the page number.
            double szerKartki = printerSettings.GetPageHeightPortrait(false);
            double wysKartki = printerSettings.GetPageWidthPortrait(false) - printerSettings.marginForPageNumber;

            // Both header lists come back already translated through the dictionary and flattened
            // to one line per row.
            List<string> dystrybutor = GetDystrybutorForWidokOgrodzenia();
            List<string> inwestor = GetInwestorForWidokOgrodzenia();

            SzablonObrysOgrodzenia szablon = new SzablonObrysOgrodzenia
            {
                top = positionTopTMP,
                left = positionLeftTMP,
                width = szerKartki,
                height = wysKartki,
                slownik = this.slownik,
                NazwaProjektu = ProjektService.projekt.Nazwa,
                dystrybutor = dystrybutor,
                inwestor = inwestor,
                TrescLegendy = slownik["OfertaRysTechnicznyLegenda"]
            };

            szablon.Fill();
            ListaObiektow.Add(szablon);

            // The house image is added before the segments, so the segment lines and labels are
            // drawn over it.
            if (ProjektService.projekt.obrys.widocznoscDomku)
            {
                RysujDomek(ListaObiektow);
            }

            RysujOdcinki(ListaObiektow);

            if (czyWydruk)
            {
                fpage.HorizontalAlignment = HorizontalAlignment.Left;
                fpage.VerticalAlignment = VerticalAlignment.Bottom;
            }

            AddToFixedPage(fpage, ListaObiektow);



            PageContent pageContent = new PageContent();

            // A new ticket replaces the document's one on this page. GetDocument's page numbering
            // reads this ticket, together with the rotation angle, to decide which axes the label
            // uses.
            if (czyWydruk)
            {
                printTicket = new PrintTicket
                {
                    PageOrientation = PageOrientation.Portrait,
                    PageMediaSize = new PageMediaSize(printerSettings.pageWidth, printerSettings.pageHeight)
                };
                fpage.PrintTicket = printTicket;
                fpage.LayoutTransform = new RotateTransform(270);
            }
            else
            {
                printTicket = new PrintTicket
                {
                    PageOrientation = PageOrientation.Landscape,
                    PageMediaSize = new PageMediaSize(printerSettings.pageWidth, printerSettings.pageHeight)
                };
                fpage.PrintTicket = printTicket;
            }


            ((IAddChild)pageContent).AddChild(fpage);
            fdoc.Pages.Add(pageContent);

            return fdoc;
        }

        /// <summary>
        /// Draws the house image at half its pixel size, rotated by katObrDom. Its position comes
        /// from the xMin/xMax/yMin/yMax margins and the same 40 and 125 paddings RysujOdcinki uses,
        /// offset by half of the scaled image size.
        /// </summary>
        private void RysujDomek(List<PrintObject> lista)
        {
            // The file name comes from obrys.domekName, so the project's house name must match a
            // resource under Graphics/Obrys/Domki.
            Uri url = new Uri("pack://application:,,,/PMResources;component/Graphics/Obrys/Domki/" + ProjektService.projekt.obrys.domekName);
            Image imageToRotateCenter = new Image();
            imageToRotateCenter.Name = "domekNameID";

            BitmapImage bitmap = new BitmapImage(url);
            imageToRotateCenter.Source = bitmap;

            double width1 = bitmap.Width / 2;
            double height1 = bitmap.Height / 2;

            double widthPage = printerSettings.pageHeight / 2;
            double heigthPage = printerSettings.pageWidth / 2;

            int PaddingDomkuFromSide = 40;
            int PaddingDomkuFromTop = 125;


            double widthPage1 = printerSettings.xMax - printerSettings.xMin - PaddingDomkuFromSide - PaddingDomkuFromTop;
            double heigthPage0 = printerSettings.yMax - printerSettings.yMin - 2 * PaddingDomkuFromSide;

            heigthPage = PaddingDomkuFromSide + heigthPage0 / 2;
            widthPage = PaddingDomkuFromSide + widthPage1 / 2;

            using (ImageObject objdomkoo = new ImageObject(url.AbsoluteUri, heigthPage - width1 / 2, widthPage - height1 / 2, width1, height1))
            {
                objdomkoo.FillImageObjectCenter(true, katObrDom);
                lista.Add(objdomkoo);
            }

        }

        /// <summary>
        /// Each segment becomes a 3-unit line plus a filled label at its midpoint. Outline
        /// coordinates are multiplied by WiP horizontally (drawing-area width / 50) and HiP
        /// vertically (height / 34), then offset by the margins and the 40-unit padding. With WiP =
        /// 15, a point at X = 10 lands 150 units right of that offset.
        /// </summary>
        private void RysujOdcinki(List<PrintObject> lista)
        {
            Brush ColorOutline = new SolidColorBrush(Color.FromRgb(20, 71, 51));
            int PaddingDomkuFromSide = 40;
            int PaddingDomkuFromTop = 125;
            double widthPage = printerSettings.xMax - printerSettings.xMin - PaddingDomkuFromSide - PaddingDomkuFromTop;

            double WiP = (printerSettings.yMax - printerSettings.yMin - 2 * PaddingDomkuFromSide) / 50;
            double HiP = widthPage / 34;

            foreach (Odcinek odcinek in ProjektService.projekt.obrys.odcinki)
            {
                /// Rysujemy linie oznaczajace konkretny odcinek
                Line oLine = new Line();
                oLine.X1 = odcinek.pktStart.X * WiP + printerSettings.yMin + PaddingDomkuFromSide;
                oLine.Y1 = odcinek.pktStart.Y * HiP + printerSettings.xMin + PaddingDomkuFromSide;
                oLine.X2 = odcinek.pktEnd.X * WiP + printerSettings.yMin + PaddingDomkuFromSide;
                oLine.Y2 = odcinek.pktEnd.Y * HiP + printerSettings.xMin + PaddingDomkuFromSide;
                oLine.SnapsToDevicePixels = true;
                oLine.Stroke = ColorOutline;
                oLine.StrokeThickness = 3;

                List<UIElement> objekty = new List<UIElement> { oLine };

                int PositionLeftTMP = 0;
                int PositionTopTMP = 0;

                PrintDrawingObject obj = new PrintDrawingObject()
                {
                    left = PositionLeftTMP,
                    top = PositionTopTMP,
                    listUIElements = objekty
                };

                obj.FillWithPosition00();
                lista.Add(obj);


                ///Rysujemy tabelke z oznaczeniem i dlugoscia danego odcinka
                TextBlock t = new TextBlock();
                t.Text = odcinek.Symbol + "=" + odcinek.Dlugosc.ToString() + "m";
                // The label is 10 units wide per character of the length text plus 4, with a
                // minimum of 5 characters. Length 12.5 gives 4 + 4 = 8 characters, so 80 units;
                // length 3 gives max(5, 5) = 50 units. ToString uses the current culture, so text
                // and width follow its decimal separator.
                int intLength = odcinek.Dlugosc.ToString().Length + 4;
                intLength = Math.Max(5, intLength);
                t.Width = intLength * 10;
                t.Height = 24;
                t.Background = ColorOutline;
                t.Foreground = System.Windows.Media.Brushes.White;
                t.FontSize = 16;
                t.FontWeight = FontWeights.Bold;
                t.VerticalAlignment = VerticalAlignment.Center;
                t.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                t.TextAlignment = TextAlignment.Center;
                t.Name = "txb_" + odcinek.Symbol;

                // The label is centred on the line midpoint by subtracting half its width and half
                // its height.
                Point srodek = new Point((oLine.X1 + oLine.X2) / 2, (oLine.Y1 + oLine.Y2) / 2);

                objekty = new List<UIElement> { t };
                PrintDrawingObject objTekst = new PrintDrawingObject()
                {
                    left = srodek.X - t.Width / 2,
                    top = srodek.Y - t.Height / 2,
                    listUIElements = objekty
                };

                objTekst.FillWithPosition();
                lista.Add(objTekst);
            }

        }


        private TextBlock GetText(Line l)
        {
            Brush ColorOutline = new SolidColorBrush(Color.FromRgb(20, 71, 51));

            string txt = "aaaaaa";

            TextBlock t = new TextBlock { Text = txt, Width = 30, Height = 24, Background = ColorOutline };
            if (txt == ProjektService.projekt.obrys.GetActive())
                t.Background = System.Windows.Media.Brushes.Red;
            t.Foreground = System.Windows.Media.Brushes.White;
            t.FontSize = 16;
            t.VerticalAlignment = VerticalAlignment.Center;
            t.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            t.TextAlignment = TextAlignment.Center;
            t.Name = "txb_" + txt;


            Point srodek = new Point((l.X1 + l.X2) / 2, (l.Y1 + l.Y2) / 2);

            Canvas.SetLeft(t, srodek.X - t.Width / 2);
            Canvas.SetTop(t, srodek.Y - t.Height / 2);

            return t;
        }

        /// <summary>
        /// Draws a rectangle as a closed five-point Polyline, whose last point repeats the first.
        /// Fill and Name are set only when they are given.
        /// </summary>
        public Polyline GetRectangle(double x1, double y1, double szerokosc, double wysokosc, Brush brush, Brush brushToFill, string name = "", int gruboscLini = 1)
        {
            Polyline r = new Polyline();
            r.SnapsToDevicePixels = true;
            r.Points = new PointCollection();
            r.Points.Add(new Point(x1, y1));
            r.Points.Add(new Point(x1 + szerokosc, y1));
            r.Points.Add(new Point(x1 + szerokosc, y1 + wysokosc));
            r.Points.Add(new Point(x1, y1 + wysokosc));
            r.Points.Add(new Point(x1, y1));
            r.Stroke = brush;
            if (brushToFill != null)
                r.Fill = brushToFill;

            if (!string.IsNullOrEmpty(name))
                r.Name = name;

            r.StrokeThickness = gruboscLini;
            return r;
        }

        /// <summary>
        /// Elevation drawings. One scale is chosen for the whole project and each segment is split
        /// into page slices. Each slice draws the template, every element in front and top view
        /// with foundations, optional tables and height labels, terrain and ground lines, and a
        /// dimension line. Rotation for printing works as on the outline page.
        /// </summary>
        private FixedDocument GetWidokOgrodzenia(int skala_reczna, bool rotate, bool WidokOgrodzeniaNazwy, bool WidokOgrodzeniaTabelka, bool WidokOgrodzeniaWysokosc, bool WidokOgrodzeniaTeren)
        {
            FixedDocument fdoc = new FixedDocument();
            fdoc.DocumentPaginator.PageSize = new Size(printerSettings.pageHeight, printerSettings.pageWidth);

            PrintTicket printTicket = new PrintTicket();

            if (rotate)
            {
                printTicket.PageOrientation = PageOrientation.Portrait;
            }
            else
            {
                printTicket.PageOrientation = PageOrientation.Landscape;
            }


            printTicket.PageMediaSize = new PageMediaSize(printerSettings.pageHeight, printerSettings.pageWidth);

            fdoc.PrintTicket = printTicket;

            double positionTopTMP = printerSettings.yMin;
            double positionLeftTMP = printerSettings.xMin;
            double szerKartki = printerSettings.GetPageHeightPortrait(false);
            double wysKartki = printerSettings.GetPageWidthPortrait(false) - printerSettings.marginForPageNumber;

            // Fixed 22-unit gap used around the title and table bands and on both sides of the top
            // view.
            int marginPrinterSettings = 22;

            SzablonWidokOgrodzenia szablon = new SzablonWidokOgrodzenia();
            double topLandscapeRysunek = positionTopTMP + szablon.wysokoscTytul + marginPrinterSettings;

            // Drawing height equals the landscape height minus the title band, the table band and
            // two gaps.
            double heightLandscape = wysKartki - (szablon.wysokoscTytul + marginPrinterSettings + szablon.tabWysokosc + marginPrinterSettings);


            double wysWidokuZGory = szerKartki - 2 * marginPrinterSettings;

            // With heightLandscape = 500, the bands become 50, 150, 100 and 200 units for the
            // upper, middle, lower and table parts.
            double ogrodzenieGora = heightLandscape * WidokZGoryProporcjeProcent[0] / 100;
            double ogrodzenieSrodek = heightLandscape * WidokZGoryProporcjeProcent[1] / 100;
            double ogrodzenieDol = heightLandscape * WidokZGoryProporcjeProcent[2] / 100;
            double ogrodzenieTableka = heightLandscape * WidokZGoryProporcjeProcent[3] / 100;


            double left = positionLeftTMP + marginPrinterSettings;



            List<string> dystrybutor = GetDystrybutorForWidokOgrodzenia();
            List<string> inwestor = GetInwestorForWidokOgrodzenia();

            // The automatic scale is fitted to the middle band's height and the top view's width.
            int skala = GetSkala(ogrodzenieSrodek, wysWidokuZGory);

            // The manual zoom in percent divides the scale. Scale 40 with skala_reczna 200 gives
            // 40 × 100 / 200 = 20, drawing twice as large, and 50 percent gives 80. The int cast
            // truncates: 33 × 100 / 150 gives 22.
            skala = (int)((double)(skala * 100) / (double)skala_reczna);

            // The largest top allowance across all segments, converted from mm to WPF units at the
            // chosen scale.
            int maxNaddatekGorny = (int)(GetMaxNaddatekGorny() / skala / WPFtoMMratio);

            // Slices are computed with the final, zoomed scale, so the manual zoom also changes
            // the page count.
            List<PageWidokElementy> listaPageWidokElementy = PodzielOdcinkiWgSkali(skala, wysWidokuZGory);

            Odcinek odc = null;

            // Must run before the page loop. It creates the drawing helpers that GetElementDetails
            // and the ground-line calls use, based on the band sizes computed here.
            SetStaticClassVariables(topLandscapeRysunek, ogrodzenieGora, ogrodzenieSrodek, ogrodzenieTableka, ogrodzenieDol, maxNaddatekGorny);

            for (int ii = 0; ii < listaPageWidokElementy.Count; ii++)
            {
                var pr = listaPageWidokElementy[ii];

                List<PrintObject> ListaObiektow = new List<PrintObject>();
                FixedPage fpage = new FixedPage()
                {
                    PrintTicket = printTicket,
                };

                if (rotate)
                {
                    fpage.Width = printerSettings.pageWidth;
                    fpage.Height = printerSettings.pageHeight;
                }
                else
                {
                    fpage.Width = printerSettings.pageHeight;
                    fpage.Height = printerSettings.pageWidth;
                }

                // The segment is looked up again only when the slice belongs to a different
                // segment than the previous one.
                if (odc == null || odc.Symbol != pr.OdcinekOgrodzenia)
                    odc = ProjektService.projekt.obrys[pr.OdcinekOgrodzenia];

                SzablonWidokOgrodzenia szablon0 = new SzablonWidokOgrodzenia
                {
                    top = positionTopTMP,
                    left = positionLeftTMP,
                    width = szerKartki,
                    height = wysKartki,
                    slownik = this.slownik,
                    SymbolOdcinka = string.Format("{0} ({1}m)", odc.Symbol, odc.Dlugosc),
                    NazwaProjektu = ProjektService.projekt.Nazwa,
                    dystrybutor = dystrybutor,
                    inwestor = inwestor,
                    skala = skala,
                    TrescLegendy = slownik["OfertaRysTechnicznyLegenda"]
                };

                szablon0.Fill();
                ListaObiektow.Add(szablon0);


                // Height labels use this segment's reference level, written to the shared settings
                // for each page.
                widokMainSetting.PoziomOdniesieniaEtykietWysokosci = odc.PoziomOdniesieniaEtykietWysokosci;
                var pos = left;
                var pozSlupa = pos;
                // Room reserved in mm for an opening sliding gate is converted at the scale, and
                // it shifts both the element cursor and the post origin to the right.
                pos += pr.miejsceZlewejNaOtwartaBramePrzesuwna / skala / WPFtoMMratio;
                pozSlupa += pr.miejsceZlewejNaOtwartaBramePrzesuwna / skala / WPFtoMMratio;
                var topLandscapeElementyNaRysunku = topLandscapeRysunek + ogrodzenieGora;
                double miejsceOdRzednej0 = 0d;

                // A continuation slice measures from where the previous slice ended, because that
                // slice's SzerokoscCalkowita becomes the zero. An element starting at 13000 mm
                // after a slice ending at 12000 mm is drawn 1000 mm right of the origin.
                if (pr.ElementOd > 0)
                {
                    miejsceOdRzednej0 = listaPageWidokElementy[ii - 1].SzerokoscCalkowita;
                }


                List<PrintObject> bramiFurtki = new List<PrintObject>();
                List<PrintObject> slupyDodatkowe = new List<PrintObject>();
                List<PrintObject> brakActivity = new List<PrintObject>();

                // ElementDo is inclusive, and a slice with ElementDo = -1 draws no elements.
                for (int tmp = pr.ElementOd; tmp <= pr.ElementDo; tmp++)
                {
                    Element element = odc.elementy[tmp];
                    pos = pozSlupa + (element.Rzedna1 - miejsceOdRzednej0) / skala / WPFtoMMratio;

                    //Rysowanie przęsła (bramy i furtki)
                    if (element is BramaPrzesuwna)
                    {
                        bramiFurtki.AddRange(GetElementDetails(element, pos, topLandscapeElementyNaRysunku, element.GetSzerokoscElementu() / skala / WPFtoMMratio, skala, odc.GetWymiarBMaxSlupaMaskujacego(element), topLandscapeElementyNaRysunku + ogrodzenieSrodek, ogrodzenieSrodek, skala_reczna, WidokOgrodzeniaNazwy, WidokOgrodzeniaTabelka, WidokOgrodzeniaWysokosc));
                    }
                    else if (element is SlupStalowy)
                    {
                        slupyDodatkowe.AddRange(GetElementDetails(element, pos, topLandscapeElementyNaRysunku, element.GetSzerokoscElementu() / skala / WPFtoMMratio, skala, odc.GetWymiarBMaxSlupaMaskujacego(element), topLandscapeElementyNaRysunku + ogrodzenieSrodek, ogrodzenieSrodek, skala_reczna, WidokOgrodzeniaNazwy, WidokOgrodzeniaTabelka, WidokOgrodzeniaWysokosc));
                    }
                    else
                    {
                        // Elements other than sliding gates and steel posts are drawn only when
                        // their computed x is not negative.
                        if (pos >= 0)
                        {
                            if (!(element is BramaPrzesuwna))
                                brakActivity.AddRange(GetElementDetails(element, pos, topLandscapeElementyNaRysunku, element.GetSzerokoscElementu() / skala / WPFtoMMratio, skala, odc.GetWymiarBMaxSlupowSasiadujacych(element), topLandscapeElementyNaRysunku + ogrodzenieSrodek, ogrodzenieSrodek, skala_reczna, WidokOgrodzeniaNazwy, WidokOgrodzeniaTabelka, WidokOgrodzeniaWysokosc));
                        }
                    }
                }

                // The add order sets the drawing order: sliding gates first, then steel posts,
                // then the other elements on top.
                ListaObiektow.AddRange(bramiFurtki);
                ListaObiektow.AddRange(slupyDodatkowe);
                ListaObiektow.AddRange(brakActivity);

                //Wszystkie wymiary muszą była na wierzchu
                List<PrintObject> inne1 = new List<PrintObject>();
                List<PrintObject> stopy = new List<PrintObject>();
                List<PrintObject> inne2 = new List<PrintObject>();
                foreach (var item in ListaObiektow)
                {
                    if (item.uiElement is EtykietaWysokosci)
                    {
                        inne1.Add(item);
                    }
                    else if (item.uiElement is FrameworkElement stopa && stopa.Name.Contains("stopa"))
                    {
                        stopy.Add(item);
                    }
                    else if (item is TextBlockObject)
                    {
                        inne2.Add(item);
                    }
                }

                // Height labels are moved to the end so they draw above everything. Items named
                // "stopa" are reinserted at index 1, just after the template, so they draw beneath
                // the elements. Each insert at 1 puts that item before the ones moved earlier.
                foreach (var item1 in inne1)
                {
                    ListaObiektow.Remove(item1);
                    ListaObiektow.Add(item1);
                }

                foreach (var item1 in stopy)
                {
                    ListaObiektow.Remove(item1);
                    ListaObiektow.Insert(1, item1);
                }


                // The measured terrain line's shapes go into one object anchored at the post
                // origin. Each height label becomes its own object at its pktWstawienia point.
                if (WidokOgrodzeniaTeren)
                {

                    var liniaTerenuZPomiaru = linaGruntu.GetLiniaTerenuZPomiaru(odc, pozSlupa, 1d / skala / WPFtoMMratio, miejsceOdRzednej0, pr.SzerokoscCalkowita);

                    PrintDrawingObject objLT = new PrintDrawingObject()
                    {
                        left = pozSlupa,
                        top = topLandscapeElementyNaRysunku,
                        listUIElements = liniaTerenuZPomiaru.Where(x => !(x is EtykietaWysokosci)).ToList(),
                    };

                    objLT.FillWithPosition00();
                    ListaObiektow.Add(objLT);

                    liniaTerenuZPomiaru.Where(x => (x is EtykietaWysokosci)).ToList().ForEach(i =>
                    {
                        var e = i as EtykietaWysokosci;
                        PrintDrawingObject objLTE = new PrintDrawingObject()
                        {
                            left = e.pktWstawienia.X,
                            top = e.pktWstawienia.Y,
                            uiElement = i
                        };

                        ListaObiektow.Add(objLTE);
                    });
                }


                // The ground line covers only this slice's element range, measured from the same
                // zero as the elements.
                var liniaGruntuObiekty = linaGruntu.GetLiniaGruntu(odc, pozSlupa, 1d / skala / WPFtoMMratio, pr.ElementOd, pr.ElementDo, true, miejsceOdRzednej0);
                PrintDrawingObject objLG = new PrintDrawingObject()
                {
                    left = pozSlupa,
                    top = topLandscapeElementyNaRysunku,
                    listUIElements = liniaGruntuObiekty,
                };

                objLG.FillWithPosition00();
                ListaObiektow.Add(objLG);


                double miejsceDoRzednej0 = 0;
                double rozmiarWymiaru = 0;
                bool pocz = false;
                // szer is true when this slice reaches the full segment length, both rounded to
                // whole mm.
                bool szer = Math.Round(pr.SzerokoscCalkowita, 0) >= Math.Round(odc.DlugoscMM(), 0);

                // The first slice of a segment measures its whole covered width and sets pocz. A
                // continuation slice measures the difference from the previous slice. A 12000 mm
                // segment split at 5000, 10000 and 12000 gets dimensions of 5000, 5000 and 2000,
                // and szer is true only on the last.
                if (ii > 0)
                {

                    if (listaPageWidokElementy[ii].OdcinekOgrodzenia == listaPageWidokElementy[ii - 1].OdcinekOgrodzenia)
                    {
                        rozmiarWymiaru = pr.SzerokoscCalkowita - listaPageWidokElementy[ii - 1].SzerokoscCalkowita;
                    }
                    else
                    {
                        rozmiarWymiaru = pr.SzerokoscCalkowita;
                        pocz = true;
                    }
                }
                else
                {
                    rozmiarWymiaru = pr.SzerokoscCalkowita;
                    pocz = true;
                }

                // miejsceDoRzednej0 stays 0, so the dimension always starts at the post origin and
                // spans rozmiarWymiaru at the current scale.
                var listaUIELEMENTTMP = widokZGory.GetWymiarOdcinkaWydruk(pozSlupa + miejsceDoRzednej0 / skala / WPFtoMMratio, pozSlupa + rozmiarWymiaru / skala / WPFtoMMratio, rozmiarWymiaru, odc.DlugoscMM(), pocz, szer);
                PrintDrawingObject objP = new PrintDrawingObject()
                {
                    left = pozSlupa,
                    top = topLandscapeElementyNaRysunku,
                    listUIElements = listaUIELEMENTTMP
                };

                objP.FillWithPosition00();
                ListaObiektow.Add(objP);

                if (rotate)
                {
                    fpage.HorizontalAlignment = HorizontalAlignment.Left;
                    fpage.VerticalAlignment = VerticalAlignment.Bottom;
                }

                AddToFixedPage(fpage, ListaObiektow);

                PageContent pageContent = new PageContent();

                // Rotated output gets LayoutTransform 270 and a fresh portrait ticket.
                // GetDocument's page numbering reads both to swap axes.
                if (rotate)
                {
                    fpage.LayoutTransform = new RotateTransform(270);
                    printTicket = new PrintTicket
                    {
                        PageOrientation = PageOrientation.Portrait,
                        PageMediaSize = new PageMediaSize(printerSettings.pageWidth, printerSettings.pageHeight)
                    };
                    fpage.PrintTicket = printTicket;
                }


                ((IAddChild)pageContent).AddChild(fpage);
                fdoc.Pages.Add(pageContent);


            }

            return fdoc;
        }

        /// <summary>
        /// Creates fresh drawing helpers for one elevation run, all sharing one WidokMainSetting
        /// instance. The settings must exist with print brushes before the views are built from
        /// them. linaGruntu copies LiniaGornaElementu from widokZPrzodu, so that value is set
        /// first. The top view's levels are offsets from Pozycja0: the middle at 1/2,
        /// PozycjaYDolnaWymiarow at 2/3 and PozycjaYGornaWymiarow at 8/10 of ogrodzenieDol.
        /// </summary>
        private void SetStaticClassVariables(double topLandscapeRysunek, double ogrodzenieGora, double ogrodzenieSrodek, double ogrodzenieDol, double ogrodzenieTableka, double maxNaddatekGorny)
        {
            widokMainSetting = WidokMainSetting.CreateWidokMainSettingInstance();
            widokMainSetting.FillBrushesForPrinting();
            widokMainSetting.SzerokoscEtykietyWysokosci = 30;

            widokZPrzodu = WidokZPrzodu.CreateWidokZPrzoduInstance(widokMainSetting);
            // The top line of front-view elements lies below the upper band and the largest top
            // allowance.
            widokZPrzodu.LiniaGornaElementu = ogrodzenieGora + maxNaddatekGorny + topLandscapeRysunek;
            widokZPrzodu.MaxNaddatekNaDaszekSlupa = maxNaddatekGorny;


            widokZGory = WidokZGory.CreateWidokZGoryInstance(widokMainSetting);
            widokZGory.WersjaWydruk = true;
            widokZGory.Pozycja0 = topLandscapeRysunek + ogrodzenieGora + ogrodzenieSrodek + ogrodzenieTableka;
            widokZGory.PozycjaYSrodekWidokuZGory = widokZGory.Pozycja0 + (ogrodzenieDol / 2);
            widokZGory.PozycjaYGornaWymiarow = widokZGory.Pozycja0 + ((ogrodzenieDol * 8) / 10);
            widokZGory.PozycjaYDolnaWymiarow = widokZGory.Pozycja0 + ((ogrodzenieDol * 2) / 3);

            // The caption falls back to the dictionary text only when the settings do not already
            // hold one.
            if (string.IsNullOrEmpty(widokMainSetting.DoIndywidualnegoOpracowania))
            {
                widokMainSetting.DoIndywidualnegoOpracowania = slownik["SzczegolyDoIndywidualnegoOpracowania"];
            }

            linaGruntu = LinaGruntu.CreateLinaGruntuInstance(widokMainSetting);
            linaGruntu.LiniaGornaElementu = widokZPrzodu.LiniaGornaElementu;
        }

        /// <summary>
        /// Draws one element three ways at the same x: front view with optional height labels, top
        /// view, and foundations, all from a copy of the element. The returned list is ordered
        /// foundations, top view, front view, then the table, so later items draw over earlier
        /// ones.
        /// </summary>
        private List<PrintObject> GetElementDetails(Element el, double pozycjaX, double pozycjaY, double width, double skala, double wymiarBSlupMax,
                                                    double pozycjaYTabelka, double wysokoscTabelka, int skala_reczna,
                                                    bool WidokOgrodzeniaNazwy, bool WidokOgordzeniaTabelka, bool WidokOgrodzeniaWysokosc)
        {
            // Rzedna1 is set to 0 further down on cloneEl, not on el.
            var cloneEl = el.Copy();

            // 1 / skala / WPFtoMMratio is WPF units per millimetre at the current scale.
            List<UIElement> listUIElement = widokZPrzodu.GetElement(cloneEl, pozycjaX, 1 / skala / WPFtoMMratio, WidokOgrodzeniaNazwy, WidokOgordzeniaTabelka);

            if (WidokOgrodzeniaWysokosc)
                listUIElement.AddRange(widokZPrzodu.GetEtykietyWysokosci(cloneEl, pozycjaX, 1 / skala / WPFtoMMratio, false, skala_reczna));

            PrintDrawingObject obj = new PrintDrawingObject
            {
                left = pozycjaX,
                top = pozycjaY,
                listUIElements = listUIElement,
                width = width,
                height = cloneEl.GetWysokoscElementuForDrawing() / skala / WPFtoMMratio,
                skala_reczna = skala_reczna
            };

            obj.Fill();

            listUIElement = widokZGory.GetElement(cloneEl, pozycjaX, 1 / skala / WPFtoMMratio, wymiarBSlupMax, true);

            PrintDrawingObject obj1 = new PrintDrawingObject
            {
                left = pozycjaX,
                top = pozycjaY,
                listUIElements = listUIElement,
                width = width,
                height = cloneEl.GetWysokoscElementuForDrawing() / skala / WPFtoMMratio,
                skala_reczna = skala_reczna
            };

            obj1.Fill();

            // The foundation drawing uses a zero start ordinate, so only pozycjaX places it
            // horizontally.
            cloneEl.Rzedna1 = 0;
            listUIElement = linaGruntu.GetPodmurowki(new List<Element>() { cloneEl }, pozycjaX, 1 / skala / WPFtoMMratio);

            PrintDrawingObject obj2 = new PrintDrawingObject
            {
                left = pozycjaX,
                top = pozycjaY,
                listUIElements = listUIElement,
                width = width,
                height = cloneEl.GetWysokoscElementuForDrawing() / skala / WPFtoMMratio,
            };
            obj2.FillWithPosition00();


            List<PrintObject> ListaObiektow = new List<PrintObject>();

            //TABELKA NA RYSUNKU Z PRZODU
            //Tabelka dla każdego elementu oprócz słupów
            if (!cloneEl.IsSlup() & WidokOgordzeniaTabelka)
            {
                string name = cloneEl.Symbol;
                if (cloneEl is BramaPrzesuwna)
                {
                    name = slownik["OfertaBramaPrzesuwnaWersjaKrotka"];
                }
                else if (cloneEl is BramaDwuskrzydlowa)
                {
                    name = slownik["OfertaBramaDwuskrzydlowaWersjaKrotka"];
                }
                else if (cloneEl is Furtka)
                {
                    name = slownik["OfertaFurtka"];
                }
                else if (cloneEl is Przeslo)
                {
                    name = slownik["OfertaPrzeslo"];
                }
                else if (cloneEl is CenterBox)
                {
                    if (cloneEl is PaxBox)
                    {
                        name = slownik["OfertaPaxBox"];
                    }
                    else
                    {
                        name = slownik["OfertaCenterBox"];
                    }
                }


                // Table data is taken from the original element el, while the caption and symbol
                // come from the copy.
                TableObjectWidokZPrzodu tableObject = new TableObjectWidokZPrzodu(GetDataTableNaWidokZPrzodu(el), new double[] { 20d, 60d },
                                                                                    pozycjaX, pozycjaYTabelka,
                                                                                    width, wysokoscTabelka,
                                                                                    name, cloneEl.Symbol, skala_reczna);
                tableObject.FillTextBlockObjects();
                ListaObiektow.AddRange(tableObject.listaObiektow);
            }

            return new List<PrintObject>(obj2.listaObiektow.Concat(obj1.listaObiektow).Concat(obj.listaObiektow).Concat(ListaObiektow));
        }

        /// <summary>
        /// Two rows: H is the drawing height, and L is the width. Panels report their width without
        /// mounting clearance (GetSzerokoscBezLuzuMontazowego).
        /// </summary>
        private DataTable GetDataTableNaWidokZPrzodu(Element el)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("col1");
            dt.Columns.Add("col2");
            dt.Rows.Add("H", el.GetWysokoscElementuForDrawing().ToString());
            dt.Rows.Add("L", (el is Przeslo) ? (el as Przeslo).GetSzerokoscBezLuzuMontazowego().ToString() : el.GetSzerokoscElementu().ToString());
            return dt;
        }

        /// <summary>
        /// Maximum over all segments; Enumerable.Max throws on a project that has no segments.
        /// </summary>
        private double GetMaxNaddatekGorny()
        {
            return ProjektService.projekt.obrys.odcinki.Max(r => r.GetMaxNaddatekGornyRysunku());
        }

        /// <summary>
        /// Picks an integer scale denominator in stages, each continuing from the previous result,
        /// so it only grows. Stage one fits the tallest drawing range into the height. Stage two
        /// fits the widest element into the width; a sliding gate counts twice its width plus its
        /// counterweight. Stage three fits the longest segment (capped at 15 m, plus 0.5 when over
        /// 10). A stage passing 150 is reset to 30 and stops. Then 15 more scales are tried for
        /// fewer pages.
        /// </summary>
        private int GetSkala(double wysokosc, double szerokoscObszaru)
        {
            // Dividing by 1000 turns mm into metres. l_wysokosc and l_szerokosc below turn WPF
            // units into mm with WPFtoMMratio, then into metres.
            double max = ProjektService.projekt.obrys.odcinki.Max(r => (r.GetMaxRysunku() - r.GetMinRysunku())) / 1000;
            double maxWidth = ProjektService.projekt.obrys.odcinki.Max(r => r.elementy.Count > 0
                                                                        ? r.elementy.Max(w => w is BramaPrzesuwna
                                                                                                ? w.GetSzerokoscElementu() * 2 + w.GetBramaPrzesuwna().SzerokoscPrzeciwwagi()
                                                                                                : w.GetSzerokoscElementu())
                                                                        : 1) / 1000;

            // Segment lengths are in metres. Lengths over 15 count as 15, so a longer segment is
            // split over more slices instead of pushing the scale up further.
            oMax = Math.Min(15, ProjektService.projekt.obrys.odcinki.Max(r => r.Dlugosc));
            var listaDlugosci = ProjektService.projekt.obrys.odcinki.Select(r => r.Dlugosc).ToList();
            double l_wysokosc = WPFtoMMratio * wysokosc / 1000;
            double l_szerokosc = WPFtoMMratio * szerokoscObszaru / 1000;

            //następnie na podstawie pełnego rysunku musimy policzyć współczynnik skalowania rysunku - tak by pasował 
            bool spr = false;
            int licznik = 1;

            // Finds the smallest licznik for which max / licznik is below the available height.
            // For 2 m of drawing and 0.0794 m available (300 units), 2 / 25 = 0.08 is too big, and
            // 2 / 26 ≈ 0.077 fits, so licznik = 26.
            while (!spr)
            {
                double rozmiarWSkali = max / licznik;
                if (l_wysokosc > rozmiarWSkali)
                {
                    spr = true;
                }
                else
                {
                    licznik++;
                }

                if (licznik > 150)
                {
                    // Past 150, the stage gives up with scale 30.
                    licznik = 30;
                    spr = true;
                }
            }


            spr = false;
            while (!spr)
            {
                double rozmiarWSkali = maxWidth / licznik;
                if (l_szerokosc > rozmiarWSkali)
                {
                    spr = true;
                }
                else
                {
                    licznik++;
                }

                if (licznik > 150)
                {
                    licznik = 30;
                    spr = true;
                }
            }

            spr = false;
            double oMaxTmp = oMax;

            if (oMax > 10)
            {
                oMaxTmp += 0.5;
            }

            while (!spr)
            {
                double rozmiarWSkali = oMaxTmp / licznik;
                if (l_szerokosc > rozmiarWSkali)
                {
                    spr = true;
                }
                else
                {
                    licznik++;
                }

                if (licznik > 150)
                {
                    licznik = 30;
                    spr = true;
                }
            }

            // The page count at the first fitting scale is the baseline for the search below.
            List<PageWidokElementy> list = this.PodzielOdcinkiWgSkali(licznik, szerokoscObszaru, true);

            int pierwszaSkala = licznik;
            int najlepszaSkala = pierwszaSkala;
            var llll = list.Count;

            spr = false;
            // Tries the next 15 scales. najlepszaSkala moves whenever a scale needs fewer pages
            // than the scale just before it, so it ends on the last scale where the count dropped.
            // Counts of 5, 5, 4, 4, 3, 3 from scale 26 upward give 30. If the count never drops,
            // the first fitting scale is returned.
            while (!spr)
            {
                licznik = licznik + 1;
                List<PageWidokElementy> tmpList = this.PodzielOdcinkiWgSkali(licznik, szerokoscObszaru, true);
                if (tmpList.Count < llll)
                {
                    najlepszaSkala = licznik;
                }

                llll = tmpList.Count;

                if (!spr && pierwszaSkala + 15 == licznik)
                {
                    licznik = najlepszaSkala;
                    spr = true;
                }
            }

            return licznik;
        }

        private List<PageWidokElementy> PodzielOdcinkiWgSkali(int skala, double szerokoscObszaru, bool tylkoNaPotrzebyPoliczeniaSkali = false)
        {
            return PodzielOdcinkiWgSkali_2(skala, szerokoscObszaru);
        }

        /// <summary>
        /// Splits every segment into page slices measured in mm. The slice width is area width ×
        /// WPFtoMMratio × scale; 1000 units at scale 50 is 264.6 × 50 ≈ 13229 mm. Each slice
        /// records its element range, the cumulative width reached (SzerokoscCalkowita) and the
        /// left reservation for an opening sliding gate. LicznikCalosci numbers slices across all
        /// segments.
        /// </summary>
        private List<PageWidokElementy> PodzielOdcinkiWgSkali_2(int skala, double szerokoscObszaru)
        {
            var szerokosc = szerokoscObszaru * WPFtoMMratio;
            List<PageWidokElementy> result = new List<PageWidokElementy>();
            int positionID = 1;

            foreach (Odcinek odcinek in ProjektService.projekt.obrys.odcinki)
            {
                int ElementOd = 0;
                double szerokoscTmp = 0;
                int ElementDo = -1;
                double miejsceZlewejNaOtwartaBramePrzesuwna = -1;

                do
                {
                    int LicznikWStronie = 1;
                    // The window end moves one slice width to the right. GetElementIndex may pull
                    // it back to the start of the first element that crosses it, so the next slice
                    // begins on an element boundary.
                    szerokoscTmp += szerokosc * skala;
                    int temp = -1;
                    double poczatekStrony = szerokoscTmp - szerokosc * skala;
                    double miejscePrzed = miejsceZlewejNaOtwartaBramePrzesuwna;
                    ElementDo = GetElementIndex(odcinek.elementy, ElementOd, ref szerokoscTmp, ref miejsceZlewejNaOtwartaBramePrzesuwna, ref temp);

                    // An element wider than one slice is placed alone on its own page.
                    if (szerokoscTmp <= poczatekStrony
                        && ((ElementDo < 0 && miejscePrzed == miejsceZlewejNaOtwartaBramePrzesuwna)
                            || (ElementDo >= 0 && temp == ElementOd && miejscePrzed == 0)))
                    {
                        // Placing a wide element alone moves the cumulative width to its end
                        // ordinate and clears any gate restart index.
                        ElementDo = ElementOd;
                        szerokoscTmp = odcinek.elementy[ElementOd].Rzedna2;
                        temp = -1;
                    }


                    // The cumulative width is clamped to the segment length in mm, which also ends
                    // the do-while for this segment.
                    if (szerokoscTmp > odcinek.Dlugosc * 1000)
                        szerokoscTmp = odcinek.Dlugosc * 1000;

                    PageWidokElementy prtoWidokElementow = new PageWidokElementy
                    {
                        LicznikCalosci = positionID++,
                        LicznikWStronie = LicznikWStronie++,
                        OdcinekOgrodzenia = odcinek.Symbol,
                        ElementOd = ElementOd,
                        ElementDo = ElementDo,
                        ElementOdUID = ElementDo >= 0 ? odcinek.elementy[ElementOd].UID : "",
                        ElementDoUID = ElementDo >= 0 ? odcinek.elementy[ElementDo].UID : "",
                        SzerokoscCalkowita = szerokoscTmp,
                        miejsceZlewejNaOtwartaBramePrzesuwna = miejsceZlewejNaOtwartaBramePrzesuwna
                    };

                    result.Add(prtoWidokElementow);

                    // The next slice normally starts after the last element placed. When a gate
                    // did not fit with its opening space, it starts at that gate with no left
                    // reservation; otherwise the reservation returns to -1 so the next gate can
                    // compute one. When ElementDo is -1, ElementOd stays and the next pass widens
                    // the window by another slice.
                    if (ElementDo >= 0)
                    {
                        ElementOd = ElementDo + 1;

                        if (temp >= 0)
                        {
                            ElementOd = temp;
                            miejsceZlewejNaOtwartaBramePrzesuwna = 0;
                        }
                        else
                        {
                            miejsceZlewejNaOtwartaBramePrzesuwna = -1;
                        }
                    }

                }
                while (szerokoscTmp < odcinek.Dlugosc * 1000);
            }

            return result;
        }

        /// <summary>
        /// Returns the index of the last element from startPoz whose end fits within positon, or -1
        /// if none fits. positon is moved back to the start of the first element crossing it. For
        /// elements 0–2000, 2000–4500 and 4500–7000 with positon 5000, the first two fit and the
        /// third crosses, so positon becomes 4500 and 1 is returned.
        /// </summary>
        private int GetElementIndex(List<Element> elementy, int startPoz, ref double positon, ref double miejsceZlewejNaOtwartaBramePrzesuwna, ref int pozycjaBramyKtoraNieZmiescilaSieWrazZMiejscemNaOtwarcie)
        {
            int startTempp = -1;
            for (int i = startPoz; i < elementy.Count; i++)
            {
                double startRzedna = elementy[startPoz].Rzedna1;
                double miejsceDoOtwarcia = 0d; 

                BramaPrzesuwna bp = elementy[i].GetBramaPrzesuwna();
                if (bp != null)
                {
                    // A left-opening sliding gate reserves space once per slice, only while the
                    // reservation is still negative. The reservation is the full width with
                    // counterweight minus the gate's distance from the slice start, and positon
                    // moves left by it. A width of 8000 with the gate 3000 mm in reserves 5000; a
                    // gate 9000 mm in reserves 0.
                    if (bp.KierunekOtwieraniaLewy() && miejsceZlewejNaOtwartaBramePrzesuwna < 0)
                    {
                        //Dodajemy przestrzeń dla prawej przeciwwagi
                        miejsceZlewejNaOtwartaBramePrzesuwna = GetMarginesDlaBramyPrzesuwnejLewokierunkowej(bp, elementy[i].Rzedna1);

                        //Usuwamy pole wyliczone wyżej, które powstaje, gdy danyODCINEK zaczyna się za częścią startową bramy przesuwnej
                        if (miejsceZlewejNaOtwartaBramePrzesuwna < bp.Rzedna1 - startRzedna)
                            miejsceZlewejNaOtwartaBramePrzesuwna = 0;
                        else
                            miejsceZlewejNaOtwartaBramePrzesuwna = miejsceZlewejNaOtwartaBramePrzesuwna - (bp.Rzedna1 - startRzedna);

                        positon -= miejsceZlewejNaOtwartaBramePrzesuwna;
                    }
                    else if (!bp.KierunekOtwieraniaLewy())
                    {
                        // A right-opening gate needs its full width with counterweight to fit
                        // beyond its end inside the window.
                        miejsceDoOtwarcia = bp.SzerokoscCalkowitaZPrzeciwwaga();
                    }

                    if (bp.KierunekOtwieraniaLewy())
                    {
                        // A left-opening gate that ends inside the window fits. If it crosses the
                        // window but starts inside, it is still counted, the window is cut at its
                        // start and it is marked so the next slice restarts at it. If it starts
                        // beyond the window, the window is cut at its start and the search stops.
                        if (elementy[i].Rzedna2 <= positon)
                        {
                            startTempp = i;
                            continue;
                        }
                        else
                        {
                            if (elementy[i].Rzedna1 <= positon)
                            {
                                startTempp = i;
                                positon = elementy[i].Rzedna1;
                                pozycjaBramyKtoraNieZmiescilaSieWrazZMiejscemNaOtwarcie = i;
                                continue;
                            }
                            else
                            {
                                positon = elementy[i].Rzedna1;
                                pozycjaBramyKtoraNieZmiescilaSieWrazZMiejscemNaOtwarcie = i;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // A right-opening gate that fits with its opening space counts normally.
                        // One that fits only without that space is counted and marked so the next
                        // slice starts again with it. Otherwise the window ends at its start.
                        if (elementy[i].Rzedna2 + miejsceDoOtwarcia <= positon)
                        {
                            startTempp = i;
                            continue;
                        }
                        else
                        {
                            if (elementy[i].Rzedna2 <= positon)
                            {
                                startTempp = i;
                                pozycjaBramyKtoraNieZmiescilaSieWrazZMiejscemNaOtwarcie = i;
                                continue;
                            }
                            else
                            {
                                positon = elementy[i].Rzedna1;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // An ordinary element fits when its end is within the window. The first one
                    // that does not fit ends the search, and if it straddles the window end, the
                    // window is pulled back to its start.
                    if (elementy[i].Rzedna2 <= positon)
                        startTempp = i;
                    else if (elementy[i].Rzedna2 > positon)
                    {
                        if (positon > elementy[i].Rzedna1)
                        {
                            positon = elementy[i].Rzedna1;
                            break;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }

            return startTempp;
        }

        private double GetelNextRzedna2(Element el)
        {
            if (el is BramaPrzesuwna && !el.GetBramaPrzesuwna().KierunekOtwieraniaLewy())
            {
                return el.Rzedna2 + el.GetBramaPrzesuwna().SzerokoscPrzeciwwagi() + el.GetSzerokoscElementu();
            }

            return el.Rzedna2;

        }

        /// <summary>
        /// Builds header lines for the drawing templates. A heading row keyed "PMMenuDystrybutor"
        /// is inserted first, then keys are translated. Rows with an empty value show only the
        /// label; others show "label: value" with line breaks turned into ", ", so a two-line
        /// address prints on one line.
        /// </summary>
        private List<string> GetDystrybutorForWidokOgrodzenia()
        {
            DataTable dt = ApplicationSettings.dystrybutor.GetDataTable();
            var newRow = dt.NewRow();
            newRow[dt.Columns[0].ColumnName] = "PMMenuDystrybutor";
            dt.Rows.InsertAt(newRow, 0);

            PodstawWarstweJezykowa(dt);

            List<string> dystrybutor = new List<string>();

            foreach (DataRow dr in dt.Rows)
            {
                if (string.IsNullOrEmpty(dr[1].ToString()))
                    dystrybutor.Add(dr[0].ToString());
                else
                    dystrybutor.Add(string.Format("{0}: {1}", dr[0].ToString(), dr[1].ToString().Replace(Environment.NewLine, ", ")));
            }

            return dystrybutor;
        }

        /// <summary>
        /// Applies the same row formatting to investor data, without a heading row.
        /// </summary>
        private List<string> GetInwestorForWidokOgrodzenia()
        {
            DataTable dt_2 = ProjektService.projekt.daneInwestycji.GetInwestorFoWidokOgrodzenia();
            PodstawWarstweJezykowa(dt_2);

            List<string> inwestor = new List<string>();
            foreach (DataRow dr in dt_2.Rows)
            {
                if (string.IsNullOrEmpty(dr[1].ToString()))
                    inwestor.Add(dr[0].ToString());
                else
                    inwestor.Add(string.Format("{0}: {1}", dr[0].ToString(), dr[1].ToString().Replace(Environment.NewLine, ", ")));
            }

            return inwestor;
        }


        /// <summary>
        /// Copies pages from an XPS document embedded in the resources. The stream is written to
        /// rodo.xps in the current user's temp folder, replacing any existing file, and opened from
        /// there. Each page of the package's first fixed document is then re-referenced into a new
        /// portrait FixedDocument.
        /// </summary>
        private FixedDocument GetRodo()
        {
            FixedDocument fdoc = new FixedDocument();
            fdoc.DocumentPaginator.PageSize = new Size(printerSettings.pageWidth, printerSettings.pageHeight);
            PrintTicket printTicket = new PrintTicket
            {
                PageOrientation = PageOrientation.Portrait,
                PageMediaSize = new PageMediaSize(printerSettings.pageWidth, printerSettings.pageHeight)
            };

            fdoc.PrintTicket = printTicket;

            DocumentReference dref = new DocumentReference();

            string path = System.IO.Path.GetTempPath() + "rodo.xps";

            using (Stream stream = Application.GetResourceStream(new Uri("pack://application:,,,/PMResources;component/rodo/rodo.xps")).Stream)
            {
                int length = (int)stream.Length; // get file length

                var fileData = new byte[length]; // create buffer
                stream.Read(fileData, 0, length); // read file to buffer

                using (var fileStream = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    fileStream.Write(fileData, 0, length);
                }
            }

            // Read the file from disk.
            using (XpsDocument doc = new XpsDocument(path, FileAccess.Read))
            {
                // Open the first fixed document as a template.
                var originalDocument = doc.GetFixedDocumentSequence().References.First().GetDocument(false);

                dref.SetDocument(fdoc);

                foreach (PageContent p in originalDocument.Pages)
                {
                    // The new PageContent points at the same page source and keeps the original
                    // BaseUri, so the relative Source resolves inside the package.
                    // GetPageRoot(true) loads the page now, while the XpsDocument is still open;
                    // the package closes when the using block ends.
                    PageContent pageCont = new PageContent { Source = p.Source };

                    ((IUriContext)pageCont).BaseUri = ((IUriContext)p).BaseUri;
                    pageCont.GetPageRoot(true);

                    fdoc.Pages.Add(pageCont);

                }
            }

            // Each loaded page gets the portrait ticket, which GetDocument's page-number loop
            // casts and reads.
            for (int i = 0; i < fdoc.DocumentPaginator.PageCount; i++)
            {
                DocumentPage docPage = fdoc.DocumentPaginator.GetPage(i);
                if (docPage != null)
                {
                    (docPage.Visual as FixedPage).PrintTicket = printTicket;
                }
            }
            return fdoc;
        }

        /// <summary>
        /// Remarks card: a header, then distributor, project and investment remarks, and a heading
        /// for detailed remarks. Per segment it adds a heading, and per element with remarks a
        /// block titled by GetTitleForElement(-1, ...). The list is paginated the same way as the
        /// cost estimate.
        /// </summary>
        private FixedDocument GetKartaUwag()
        {
            FixedDocument fdoc = new FixedDocument();
            fdoc.DocumentPaginator.PageSize = new Size(printerSettings.pageWidth, printerSettings.pageHeight);
            PrintTicket printTicket = new PrintTicket
            {
                PageOrientation = PageOrientation.Portrait,
                PageMediaSize = new PageMediaSize(printerSettings.pageWidth, printerSettings.pageHeight)
            };

            fdoc.PrintTicket = printTicket;


            List<PrintObject> ListaObiektow = new List<PrintObject>();

            //////////////// NAGLOWEK

            using (ImageObject image = new ImageObject(string.Format("pack://application:,,,/PMResources;component/Graphics/logo_{0}.png", ApplicationSettings.jezyk.ToString().ToLower()), printerSettings.xMin, 0d, printerSettings.GetPageWidthPortrait(false), 80d))
            {
                image.FillImageObjectCenter(false, 0);
                ListaObiektow.Add(image);
            }

            WierszTytulKosztorysu tytul = new WierszTytulKosztorysu
            {
                left = printerSettings.xMin,
                width = printerSettings.GetPageWidthPortrait(false),
                height = 20,
                Tytul = slownik["OfertaKartaUwag"]
            };

            tytul.Fill();
            ListaObiektow.Add(tytul);

            ListaObiektow.Add(GetWierszPusty(30));

            ProjektService.projekt.FillPricesGlobal();

            //uwagi dystrybutora
            double positionTopTMP = printerSettings.yMin;
            // The tuple's first number is 0 for the general blocks, 1 for the detailed heading, 2
            // for segment headings and 3 for element blocks. The top passed here is replaced when
            // SetObjectsToDocumentsKosztorys calls SetTop.
            TextBlockUwagi uwgDyst = new TextBlockUwagi(printerSettings.xMin, positionTopTMP, printerSettings.GetPageWidthPortrait(false), 3, new Tuple<int, string, string, double>(0, slownik["OfertaKartaUwagDystrybutora"], ApplicationSettings.dystrybutor.Uwagi, 15));

            uwgDyst.Fill();
            ListaObiektow.Add(uwgDyst);
            positionTopTMP += uwgDyst.height;
            if (printerSettings.GetPageHeightPortrait(true) > positionTopTMP)
            {
                positionTopTMP = printerSettings.yMin;
            }

            ListaObiektow.Add(GetWierszPusty(25));

            //uwagi ogolne projektu
            TextBlockUwagi uwgProjekt = new TextBlockUwagi(printerSettings.xMin, positionTopTMP, printerSettings.GetPageWidthPortrait(false), 3, new Tuple<int, string, string, double>(0, slownik["OfertaKartaUwagOgolneProjektu"], ProjektService.projekt.Uwagii, 15));
            uwgProjekt.Fill();
            ListaObiektow.Add(uwgProjekt);

            positionTopTMP += uwgProjekt.height;
            if (printerSettings.GetPageHeightPortrait(true) > positionTopTMP)
            {
                positionTopTMP = printerSettings.yMin;
            }

            ListaObiektow.Add(GetWierszPusty(25));


            //uwagi ogolne inwestycji
            uwgProjekt = new TextBlockUwagi(printerSettings.xMin, positionTopTMP, printerSettings.GetPageWidthPortrait(false), 3, new Tuple<int, string, string, double>(0, slownik["OfertaKartaUwagOgolneInwestycji"], ProjektService.projekt.daneInwestycji.Uwagii, 30));
            uwgProjekt.Fill();
            ListaObiektow.Add(uwgProjekt);
            positionTopTMP += uwgProjekt.height;
            if (printerSettings.GetPageHeightPortrait(true) > positionTopTMP)
            {
                positionTopTMP = printerSettings.yMin;
            }

            ListaObiektow.Add(GetWierszPusty(25));

            //Uwagi projekt
            uwgProjekt = new TextBlockUwagi(printerSettings.xMin, positionTopTMP, printerSettings.GetPageWidthPortrait(false), 3, new Tuple<int, string, string, double>(1, slownik["OfertaKartaUwagSzczegolowe"], string.Empty, 0));
            uwgProjekt.Fill();
            ListaObiektow.Add(uwgProjekt);

            positionTopTMP += uwgProjekt.height;
            if (printerSettings.GetPageHeightPortrait(true) > positionTopTMP)
            {
                positionTopTMP = printerSettings.yMin;
            }

            ListaObiektow.Add(GetWierszPusty(15));

            foreach (Odcinek odcinek in ProjektService.projekt.obrys.odcinki)
            {
                uwgProjekt = new TextBlockUwagi(printerSettings.xMin, positionTopTMP, printerSettings.GetPageWidthPortrait(false), 3, new Tuple<int, string, string, double>(2, string.Format("{0} {1}", slownik["ObrysTxtKolOdcinek"], odcinek.Symbol), string.Empty, 0));
                uwgProjekt.Fill();
                ListaObiektow.Add(uwgProjekt);
                positionTopTMP += uwgProjekt.height;
                if (printerSettings.GetPageHeightPortrait(true) > positionTopTMP)
                {
                    positionTopTMP = printerSettings.yMin;
                }

                foreach (Element el in odcinek.elementy)
                {
                    // Only elements whose HasUwagii is true get a block. Segment headings are
                    // added even when none of their elements have remarks.
                    if (el.HasUwagii())
                    {
                        uwgProjekt = new TextBlockUwagi(printerSettings.xMin, positionTopTMP, printerSettings.GetPageWidthPortrait(false), 3, new Tuple<int, string, string, double>(3, GetTitleForElement(-1, el), el.Uwagi, 10));
                        uwgProjekt.Fill();
                        ListaObiektow.Add(uwgProjekt);
                        positionTopTMP += uwgProjekt.height;
                        if (printerSettings.GetPageHeightPortrait(true) > positionTopTMP)
                        {
                            positionTopTMP = printerSettings.yMin;
                        }
                    }
                }
            }

            // Tops are assigned here, page by page, in list order.
            SetObjectsToDocumentsKosztorys(fdoc, printTicket, ListaObiektow);

            return fdoc;
        }

        /// <summary>
        /// Pattern text for headings. Universal-system elements get a generic word, in one form for
        /// Przeslo and another otherwise. Other elements get the Wzor report text, plus the AGAT
        /// fill number when it is above 1. An element without a pattern gives "", and a non-empty
        /// result ends with a space.
        /// </summary>
        private string GetNazwaWzoruDoNaglowka(ElementNieSlup el)
        {
            string temp = string.Empty;
            if (el.GetRodzajOgrodzenia() == "SystemUniwersalny")
            {
                if (el is Przeslo)
                {
                    temp = "SzczegolyUniwersalne";
                }
                else
                {
                    temp = "SzczegolyUniwersalna";
                }

                temp = slownik[temp] + " ";
            }
            else
            {
                if (el.GetWzor() != "")
                {
                    Wlasciwosc wl = el.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor);
                    temp = wl.GetWartoscWybranaForReport(false) + " ";

                    if (wl.WartoscWybrana == WartosciWlasciwosciEnum.AGAT)
                    {
                        int numerWypelnienia = el.GetNumerWypelnieniaAgat();
                        temp += numerWypelnienia > 1 ? $"{el.GetNumerWypelnieniaAgat()} " : "";
                    }
                }
                else
                {
                    temp = "";
                }
            }

            return temp;
        }

        /// <summary>
        /// Maps the one-letter post kind from RodzajSlupaZeWzgleduNaSasiada, worked out from the
        /// previous and next elements by ordinate, to heading text with a trailing space. Unknown
        /// letters give "". Any exception while finding neighbours or the kind also yields "", so a
        /// heading is always produced.
        /// </summary>
        private string GetRodzajSlupkaDoNaglowka(SlupStalowy el)
        {
            try
            {
                Element elPoprzedni = ProjektService.projekt.obrys.GetElementPoprzedniRzedna(el);
                Element elNastepny = ProjektService.projekt.obrys.GetElementNastepnyRzedna(el);

                string typSlupka = el.RodzajSlupaZeWzgleduNaSasiada(elPoprzedni, elNastepny);

                if (typSlupka == "F")
                    return slownik["OfertaSlupFurtkowy"] + " ";
                else if (typSlupka == "B")
                    return slownik["OfertaSlupBramowy"] + " ";
                else if (typSlupka == "N")
                    return slownik["OfertaSlupNajazdowy"] + " ";
                else if (typSlupka == "W")
                    return slownik["OfertaSlupFurtkowoBramowy"] + " ";
                else
                    return "";

            }
            catch
            {
                return "";
            }

        }

        /// <summary>
        /// Returns how far the gate's full width with counterweight exceeds the gap between
        /// rzedna1Elementu and the gate start, or 0. A width of 8000 with a 3000 gap gives 5000,
        /// and a 9000 gap gives 0.
        /// </summary>
        private double GetMarginesDlaBramyPrzesuwnejLewokierunkowej(BramaPrzesuwna element, double rzedna1Elementu)
        {
            double margines = 0d;

            if (element.GetBramaPrzesuwna().SzerokoscCalkowitaZPrzeciwwaga() > element.Rzedna1 - rzedna1Elementu)
            {
                margines = element.GetBramaPrzesuwna().SzerokoscCalkowitaZPrzeciwwaga() - (element.Rzedna1 - rzedna1Elementu);
            }

            return margines;
        }

        /// <summary>
        /// Replaces a duplex or Ocynk handle variant with the plain size of the same dimensions, on
        /// the property itself; _60x250x35Ocynk becomes _60x250x35. The string check is a first
        /// filter: values whose names contain those words but are not listed stay unchanged.
        /// </summary>
        private void SprawdzNaprawWlasciwoscUchytDoPlytDlaPanelowych(Wlasciwosc w)
        {
            if (w.WartoscWybrana.ToString().Contains("duplex") || w.WartoscWybrana.ToString().Contains("Ocynk"))
            {
                if (w.WartoscWybrana == WartosciWlasciwosciEnum._40x200x35duplex || w.WartoscWybrana == WartosciWlasciwosciEnum._40x200x35Ocynk)
                {
                    w.WartoscWybrana = WartosciWlasciwosciEnum._40x200x35;
                }
                else if (w.WartoscWybrana == WartosciWlasciwosciEnum._40x250x35duplex || w.WartoscWybrana == WartosciWlasciwosciEnum._40x250x35Ocynk)
                {
                    w.WartoscWybrana = WartosciWlasciwosciEnum._40x250x35;
                }
                else if (w.WartoscWybrana == WartosciWlasciwosciEnum._60x200x35duplex || w.WartoscWybrana == WartosciWlasciwosciEnum._60x200x35Ocynk)
                {
                    w.WartoscWybrana = WartosciWlasciwosciEnum._60x200x35;
                }
                else if (w.WartoscWybrana == WartosciWlasciwosciEnum._60x250x35duplex || w.WartoscWybrana == WartosciWlasciwosciEnum._60x250x35Ocynk)
                {
                    w.WartoscWybrana = WartosciWlasciwosciEnum._60x250x35;
                }
                else if (w.WartoscWybrana == WartosciWlasciwosciEnum._60x300x35duplex || w.WartoscWybrana == WartosciWlasciwosciEnum._60x300x35Ocynk)
                {
                    w.WartoscWybrana = WartosciWlasciwosciEnum._60x300x35;
                }
                else if (w.WartoscWybrana == WartosciWlasciwosciEnum._60x500x35duplex || w.WartoscWybrana == WartosciWlasciwosciEnum._60x500x35Ocynk)
                {
                    w.WartoscWybrana = WartosciWlasciwosciEnum._60x500x35;
                }
            }
        }

        private string GetWerskLoga()
        {
            return "";
        }
    }
}
