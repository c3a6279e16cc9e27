/*
 * Dialog that configures a new fence element and where it goes on the project's active segment.
 * The caller sets MinimalnyPrzekrojSlupa, RodzajOgrodzenia and Wzor and calls SetMinDlugoscSlupa
 * before SetElement, because SetElement forwards these to ListaWlasciwosciCtrl. SetElement then
 * sets the title and placement controls, applies gate defaults to the element and loads its
 * property list. On OK the chosen placement and ordinate are written into el and KliknietoWstaw is
 * set, and the caller reads el, rzedna and KliknietoWstaw once the window closes. ZamienNaPaxBox
 * can swap in a different element while keeping the placement.
 */
using TelmeRo;
using TelmeRo.Controls;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.Podstawowe;
using TelmeRo.WlasciwosciClasses;
using VelvoVo.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace VelvoVo.Windows
{
    public partial class WstawElement : Window
    {
        /// <summary>
        /// The element being inserted. SetElement sets it, ZamienNaPaxBox replaces it, and OK
        /// writes the placement into it.
        /// </summary>
        public TelmeRo.ProjectClasses.Elementy.Element el;
        /// <summary>
        /// Set to true only by an OK press that found an active segment.
        /// </summary>
        public bool KliknietoWstaw = false;
        public double rzedna;
        private double minDlugoscSlupaNaStopie;
        private double minDlugosSlupaWkopanego;
        public WartosciWlasciwosciEnum RodzajOgrodzenia;
        public WartosciWlasciwosciEnum Wzor;

        private Odcinek odcinek;
        /// <summary>
        /// Read when SetElement builds the property control's extra parameters, so it must be
        /// assigned before that call.
        /// </summary>
        public PrzekrojSlupa MinimalnyPrzekrojSlupa { get; set; }

        string uidAktualnego = string.Empty;



        public WstawElement()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Ustawia kontrolki na domyślną wartość
        /// </summary>
        private void UstawKontrolki(string symbolAktualnego, string uidAktualnego)
        {
            SetTitle();

            // Placing next to a selection needs the uid of a selected element. Without one, the
            // option is disabled and the ordinate option is forced on.
            rbWstawWMiejscuZaznaczenia.IsEnabled = !string.IsNullOrEmpty(uidAktualnego);

            if (!rbWstawWMiejscuZaznaczenia.IsEnabled)
                rbWstawWRzednej.IsChecked = true;

            // The active segment is kept in the field. SetElement later passes it to the property
            // control under the key "odcinek".
            odcinek = ProjektService.projekt.obrys.GetAktywnyOdcinek();

            // Without an active segment, the ordinate control keeps the limits and value it
            // already had.
            if (odcinek == null)
                return;

            nmRzedna.MinValue = 0;
            // The range is the segment's maximum drawing length scaled by 1000. A maximum of 25
            // gives 25000, and each step of 1000 is one unit of that length.
            nmRzedna.MaxValue = odcinek.GetMaxDlugoscOdcinkaDoRysowania() * 1000;
            nmRzedna.Increment = 1000;
            // The segment's element list is passed by reference. The start value is taken from
            // index 3 of the first interval, and an empty or null result leaves the value
            // unchanged.
            List<double[]> przedzialy = odcinek.GetPrzedzialyZajetosciRzednych(ref odcinek.elementy);
            if (przedzialy != null && przedzialy.Count > 0)
                nmRzedna.Value = przedzialy[0][3];

        }

        /// <summary>
        /// Ustawia tytuł w zaleźności od wybranego elementu
        /// </summary>
        private void SetTitle()
        {
            if (el == null)
                return;
            // The first matching type wins, so a subtype listed after its base type would get the
            // base type's title.
            if (el is SlupStalowy)
                Title = LanguageService.GetString("SzczegolyWstawTytulOknaSlup");
            else if (el is SlupMurowany)
                Title = LanguageService.GetString("SzczegolyWstawTytulOknaSlupMurowany");
            else if (el is CenterBox)
                Title = LanguageService.GetString("SzczegolyWstawTytulOknaCenterbox");
            else if (el is PortaLux)
                Title = LanguageService.GetString("SzczegolyWstawTytulOknaPortalux");
            else if (el is BramaPrzesuwna)
                Title = LanguageService.GetString("SzczegolyWstawTytulOknaBramaPrzesuwna");
            else if (el is BramaDwuskrzydlowa)
                Title = LanguageService.GetString("SzczegolyWstawTytulOknaBramaDwuskrzydlowa");
            else if (el is Furtka)
                Title = LanguageService.GetString("SzczegolyWstawTytulOknaFurtka");
            else if (el is Przeslo)
                Title = LanguageService.GetString("SzczegolyWstawTytulOknaPrzeslo");

        }

        /// <summary>
        /// Must be called before SetElement, which passes both lengths on to the property control.
        /// </summary>
        public void SetMinDlugoscSlupa(double minDlugoscSlupaNaStopie, double minDlugosSlupaWkopanego)
        {
            this.minDlugoscSlupaNaStopie = minDlugoscSlupaNaStopie;
            this.minDlugosSlupaWkopanego = minDlugosSlupaWkopanego;
        }

        public void SetElement(Element element, string symbolAktualnego, string uidAktualnego)
        {
            // The localized label is built with the selected element's symbol, and any "AAA" text
            // is removed from it.
            rbWstawWMiejscuZaznaczenia.Content = LanguageService.GetString("SzczegolyWstawObokZaznaczonegoElementu", symbolAktualnego).Replace("AAA", string.Empty);
            el = element;
            this.uidAktualnego = uidAktualnego;
            // UstawKontrolki runs before the parameter dictionary is built, so the odcinek field
            // already holds the active segment when it is passed on.
            UstawKontrolki(symbolAktualnego, uidAktualnego);
            ListaWlasciwosciCtrl.SetMinDlugoscSlupa(minDlugoscSlupaNaStopie, minDlugosSlupaWkopanego);
            ListaWlasciwosciCtrl.SetAddtitionalParams(new Dictionary<string, object> { { "MinimalnyPrzekrojSlupa", MinimalnyPrzekrojSlupa }, { "wlRodzajOgrodzeniaDomyslny", RodzajOgrodzenia }, { "wlWzorDomyslny", Wzor }, { "odcinek", odcinek }, { "element",element } });

            if (element is CenterBox)
                ListaWlasciwosciCtrl.CzyCenterbox = true;


            // Defaults are adjusted before the property list is loaded, so the list shows the
            // adjusted values.
            UstawBrakujaceDomyslneBramyPrzesuwnej(ref el);

            ListaWlasciwosciCtrl.SetListaWlasciwosci(el.ListaWlasciwosci, false, true, false, element.GetPrefix());
        }


        public void ZamienNaPaxBox(Element element)
        {
            // The new element takes over the placement already set on the current one. The title
            // and the gate defaults are not reapplied.
            element.miejsceWstawienia = el.miejsceWstawienia;
            el = element;
            if (ListaWlasciwosciCtrl != null)
            {
                ListaWlasciwosciCtrl.ZmienElement(element);
                ListaWlasciwosciCtrl.SetListaWlasciwosci(el.ListaWlasciwosci, false, true, false, element.GetPrefix());
            }
        }

        /// <summary>
        /// Without an active segment, only the gate-top defaults are applied.
        /// </summary>
        private void UstawBrakujaceDomyslneBramyPrzesuwnej(ref Element el)
        {
            if (el is BramaPrzesuwna)
            {
                if (el.GetWlasciwosc(NazwaWlasciwosciEnum.TypSzczytu) != null)
                {
                    // Any top type other than PionowyZaokraglony fixes the gate height to Stala.
                    if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.TypSzczytu) != WartosciWlasciwosciEnum.PionowyZaokraglony)
                    {
                        el.GetWlasciwosc(NazwaWlasciwosciEnum.rbStalaWysokoscBramy).WartoscWybrana = WartosciWlasciwosciEnum.Stala;
                    }
                    if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.TypSzczytu) == WartosciWlasciwosciEnum.Dwuspadowy && el is BramaDwuskrzydlowa)
                    {
                        el.GetWlasciwosc(NazwaWlasciwosciEnum.PrzesuniecieSlupow).WartoscWybranaDouble = 1;
                    }
                }
            }

            Odcinek odcinek = ProjektService.projekt.obrys.GetAktywnyOdcinek();
            // Runs after the block above, so for a sliding gate in this mode the height becomes
            // Zmienna, overriding Stala. The tilt is Lewy for a sliding gate and Prawy for a
            // wicket. Run defaults without a transport kind (the steel defaults hold none) set none
            // of these.
            if (odcinek != null && odcinek.WersjaPosesja)
            {
                if (odcinek.wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.wlRodzajTransportu)?.WartoscWybrana == WartosciWlasciwosciEnum.PosesjaWewnatrz)
                {
                    if (el is BramaPrzesuwna)
                    {
                        if (el.GetWlasciwosc(NazwaWlasciwosciEnum.NaPrzechyl) != null)
                            el.GetWlasciwosc(NazwaWlasciwosciEnum.NaPrzechyl).WartoscWybrana = WartosciWlasciwosciEnum.Lewo;
                        if (el.GetWlasciwosc(NazwaWlasciwosciEnum.TypSzczytu) != null)
                            el.GetWlasciwosc(NazwaWlasciwosciEnum.TypSzczytu).WartoscWybrana = WartosciWlasciwosciEnum.PionowyZaokraglony;
                        if (el.GetWlasciwosc(NazwaWlasciwosciEnum.rbStalaWysokoscBramy) != null)
                            el.GetWlasciwosc(NazwaWlasciwosciEnum.rbStalaWysokoscBramy).WartoscWybrana = WartosciWlasciwosciEnum.Zmienna;
                    }
                    else if (el is Furtka)
                    {
                        if (el.GetWlasciwosc(NazwaWlasciwosciEnum.NaPrzechyl) != null)
                            el.GetWlasciwosc(NazwaWlasciwosciEnum.NaPrzechyl).WartoscWybrana = WartosciWlasciwosciEnum.Prawo;
                    }
                }
            }
        }



        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Without an active segment, OK does nothing: the window stays open and KliknietoWstaw
            // stays false.
            Odcinek aktywnyOdcinek = ProjektService.projekt.obrys.GetAktywnyOdcinek();
            if (aktywnyOdcinek == null)
                return;


            // If neither side button is checked, el keeps whatever miejsceWstawienia it already
            // had.
            if (rbWstawWMiejscuZaznaczenia.IsChecked == true)
            {
                if (rbMiejscePoLewej.IsChecked == true)
                {
                    el.miejsceWstawienia = MiejsceWstawienia.MiejscePoLewej;
                }
                else if (rbMiejscePoPrawej.IsChecked == true)
                {
                    el.miejsceWstawienia = MiejsceWstawienia.MiejscePoPrawej;
                }
            }
            if (rbWstawWRzednej.IsChecked == true)
            {
                if (rbRzednaPoLewej.IsChecked == true)
                    el.miejsceWstawienia = MiejsceWstawienia.RzednaPoPrawej;
                else if (rbRzednaPoPrawej.IsChecked == true)
                    el.miejsceWstawienia = MiejsceWstawienia.RzednaPoLewej;
                else if (rbRzednaOs.IsChecked == true)
                    el.miejsceWstawienia = MiejsceWstawienia.RzednaOs;

                // Only ordinate placement updates rzedna and el.rzednaWstawienia. Placement next
                // to a selection leaves both as they were.
                rzedna = nmRzedna.Value;
                el.rzednaWstawienia = rzedna;

            }

            // Window_Closing clears this shared flag too, so it is reset however the window
            // closes, including Cancel or the title bar.
            WlasciwosciCtrl.oknoWstawieniaSlupa = false;
            KliknietoWstaw = true;

            this.Close();
        }

        private void btnAnuluj_Click(object sender, RoutedEventArgs e)
        {
            KliknietoWstaw = false;
            Close();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            WlasciwosciCtrl.oknoWstawieniaSlupa = false;
        }
    }
}
