/*
 * Dialog for placing an anchor, with a fixed localized title. On OK it turns the three radio
 * buttons into a MiejsceWstawienia value, stores it in the public miejsceWstawienia field rather
 * than on an element, and sets KliknietoWstaw. Cancel clears KliknietoWstaw. After the window
 * closes, the caller reads both fields to decide whether, and how, the anchor is placed. The
 * choice is accepted only while the project has an active segment.
 */
using TelmeRo;
using TelmeRo.Controls;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.Podstawowe;
using TelmeRo.WlasciwosciClasses;
using VelvoVo.Classes;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace VelvoVo.Windows
{
    public partial class WstawKotwice : Window
    {
        public TelmeRo.ProjectClasses.Elementy.Element el;
        public bool KliknietoWstaw = false;
        public double rzedna;
        private double minDlugoscSlupaNaStopie;
        private double minDlugosSlupaWkopanego;
        public WartosciWlasciwosciEnum RodzajOgrodzenia;
        /// <summary>
        /// Keeps the enum's default value, or an earlier caller-set value, when no radio button is
        /// checked at OK.
        /// </summary>
        public MiejsceWstawienia miejsceWstawienia;
        public WartosciWlasciwosciEnum Wzor;
        /// <summary>
        /// Initialized to empty and, being readonly, never changed afterwards.
        /// </summary>
        private readonly string uidAktualnego = string.Empty;

        /// <summary>
        /// Auto-property set by the caller.
        /// </summary>
        public PrzekrojSlupa MinimalnyPrzekrojSlupa { get; set; }

        public WstawKotwice()
        {
            InitializeComponent();
        }

        private void UstawKontrolki(string symbolAktualnego, string uidAktualnego)
        {
            SetTitle();

            Odcinek odcinek = ProjektService.projekt.obrys.GetAktywnyOdcinek();
        }

        /// <summary>
        /// Ustawia tytuł w zaleźności od wybranego elementu
        /// </summary>
        private void SetTitle()
        {
            Title = LanguageService.GetString("SzczegolyWstawTytulOknaKotwica");
        }

        public void SetMinDlugoscSlupa(double minDlugoscSlupaNaStopie, double minDlugosSlupaWkopanego)
        {
            this.minDlugoscSlupaNaStopie = minDlugoscSlupaNaStopie;
            this.minDlugosSlupaWkopanego = minDlugosSlupaWkopanego;
        }

        private void UstawBrakujaceDomyslneBramyPrzesuwnej(ref Element el)
        {
            if (el is BramaPrzesuwna)
            {
                if (el.GetWlasciwosc(NazwaWlasciwosciEnum.TypSzczytu) != null)
                {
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
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Odcinek aktywnyOdcinek = ProjektService.projekt.obrys.GetAktywnyOdcinek();
            // Without an active segment, OK does nothing and the window stays open, so
            // miejsceWstawienia and KliknietoWstaw keep their previous values.
            if (aktywnyOdcinek == null)
                return;

            // The buttons are tested in this order and the first checked one decides, with
            // RzednaOs taking precedence.
            if (rbRzednaOs.IsChecked == true)
                miejsceWstawienia = MiejsceWstawienia.RzednaOs;
            else if (rbMiejscePoLewej.IsChecked == true)
                miejsceWstawienia = MiejsceWstawienia.RzednaPoPrawej;
            else if (rbMiejscePoPrawej.IsChecked == true)
                miejsceWstawienia = MiejsceWstawienia.RzednaPoLewej;

            // Set only after a placement has been taken from the radio buttons and an active
            // segment was found.
            KliknietoWstaw = true;

            this.Close();
        }

        private void btnAnuluj_Click(object sender, RoutedEventArgs e)
        {
            // Cancel leaves miejsceWstawienia as it was. Only this flag tells the caller that
            // nothing is to be inserted.
            KliknietoWstaw = false;
            Close();
        }
    }
}
