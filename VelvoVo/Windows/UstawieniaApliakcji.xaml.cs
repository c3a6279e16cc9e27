/*
 * Lets the user pick the application language, the currency (PLN or EUR) and the exchange rate,
 * starting from the values in ApplicationSettings. The constructor keeps a copy of those starting
 * values. OK writes the choices to the registry through RegistrySettingsService and sets okClick,
 * while Cancel leaves okClick false. After the window closes, the caller reads the three Zmieniono
 * properties, which compare the kept values with the current controls and report false unless OK
 * was pressed.
 */
using TelmeRo;
using TelmeRo.RegistryClasses;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using TelmeRo.Controls.NumericUpDownCtrl;

namespace VelvoVo.Windows
{
    /// <summary>
    /// Interaction logic for UstawieniaApliakcji.xaml
    /// </summary>
    public partial class UstawieniaApliakcji : Window
    {
        private bool zmienionoJezyk = false;
        private bool zmienionoWalute = false;
        private bool zmienionoKursWalutowy = false;
        private readonly JezykAplikacji jezykPoczatkowy;
        private readonly WalutaAplikacji walutaPierwotna;
        private readonly decimal kursWalutowyPierwotny;

        private bool okClick = false;

        public bool ZmienionoJezyk
        {
            get
            {
                // The && stops before parsing when OK was not pressed. Otherwise the uppercased
                // item text must name a JezykAplikacji member, or Enum.Parse throws.
                return (okClick && jezykPoczatkowy != (JezykAplikacji)Enum.Parse(typeof(JezykAplikacji), cbJezyki.SelectedItem.ToString().ToUpper()));


            }
            set { zmienionoJezyk = value; }
        }

        public bool ZmienionoWalute
        {
            get
            {
                // A checked PLN button reads as PLN, and any other state, including a null
                // IsChecked, reads as EUR.
                return (okClick) && (walutaPierwotna !=(rbPLN.IsChecked==true?WalutaAplikacji.PLN:WalutaAplikacji.EUR));
            }
            set { zmienionoWalute = value; }
        }

        public bool ZmienionoKursWalutowy
        {
            get
            {
                // The control holds the rate as rounded in the constructor, so with DecimalPlaces
                // 2 an original 4.3215 reads back as 4.32 and counts as changed.
                return okClick && (kursWalutowyPierwotny != (decimal)nmKursWalutowy.Value);
            }
            set { zmienionoKursWalutowy = value; }
        }

        public UstawieniaApliakcji()
        {

            InitializeComponent();

            cbJezyki.SelectedItem = ApplicationSettings.jezyk;
            // These copies stay fixed for the window's lifetime and are the baseline for the three
            // Zmieniono getters.
            jezykPoczatkowy = ApplicationSettings.jezyk;
            walutaPierwotna = ApplicationSettings.waluta;
            kursWalutowyPierwotny = ApplicationSettings.kursWalutowy;

            if (ApplicationSettings.waluta == WalutaAplikacji.PLN)
                rbPLN.IsChecked = true;
            else
                rbEUR.IsChecked = true;

            nmKursWalutowy.Value = Math.Round((double)ApplicationSettings.kursWalutowy, (int)nmKursWalutowy.DecimalPlaces);

        }

        private void btnAnuluj_Click(object sender, RoutedEventArgs e)
        {
            okClick = false;
            Close();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // The language is stored in the same uppercased text form that ZmienionoJezyk parses.
            RegistrySettingsService.SaveSetting("Lang", cbJezyki.SelectedItem.ToString().ToUpper());
            RegistrySettingsService.SaveSetting("Waluta", rbPLN.IsChecked == true ? "PLN" : "EUR");

            // While the rate control is disabled, the stored KursWalutowy is left untouched.
            if (nmKursWalutowy.IsEnabled)
                RegistrySettingsService.SaveSetting("KursWalutowy", nmKursWalutowy.GetFormattedString());

            okClick = true;
            this.Close(); ;
        }
    }
}
