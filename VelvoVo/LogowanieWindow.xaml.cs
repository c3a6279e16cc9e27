/*
 * Handles sign-in before the main window opens. BtnLogin_Click checks the credentials off the UI
 * thread, then checks a licence key generated for this computer and fetches the user's language
 * code. On success it stores the login, sets language and currency from that code and replaces
 * itself with MainWindow. Errors are shown through bound properties, and the message key is kept
 * so the text can be translated again when the language changes. The window also keeps itself
 * centred on resize and lets the password be shown as plain text.
 */
using CSharpMessaging;
using ICSharpCode.SharpZipLib.Zip;
using Logowanie;
using TelmeRo;
using TelmeRo.Licencje;
using TelmeRo.RegistryClasses;
using VelvoVo.Classes;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace VelvoVo
{
    public partial class LogowanieWindow : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Set by App.OnStartup from the first command-line argument and passed to MainWindow when
        /// it opens.
        /// </summary>
        public static string fileNameToOpen;

        private bool isBusy;
        public static string aktualnyLoginUzytkownika;
        /// <summary>
        /// Kept so that CbJezyki_SelectionChanged can translate the current error again in the new
        /// language.
        /// </summary>
        private string errorMessageKey;

        private readonly Logowanie.Logowanie logowanieService = new Logowanie.Logowanie();
        /// <summary>
        /// IsBusy and IsNotBusy set each other. The equality guards end the cycle: setting IsBusy
        /// to true sets IsNotBusy to false, whose setter sets IsBusy to true, which then returns at
        /// once.
        /// </summary>
        public bool IsBusy
        {
            get => isBusy;
            set
            {
                if (isBusy == value)
                    return;
                isBusy = value;
                OnPropertyChanged();
                IsNotBusy = !isBusy;
            }
        }

        private bool isNotBusy = true;
        public bool IsNotBusy
        {
            get => isNotBusy;
            set
            {
                if (isNotBusy == value)
                    return;
                isNotBusy = value;
                OnPropertyChanged();
                IsBusy = !isNotBusy;
            }
        }

        private Visibility _showErrorLogin;
        public Visibility ShowErrorLogin
        {
            get => _showErrorLogin;
            set
            {
                if (value == _showErrorLogin) return;
                _showErrorLogin = value;
                OnPropertyChanged();
            }
        }
        
        private string _errorMessage;
        public string ErrorMessage
        {
            get => _errorMessage;
            set { if (_errorMessage == value) return; _errorMessage = value; OnPropertyChanged(); }
        }

        private string _errorDetails;
        public string ErrorDetails
        {
            get => _errorDetails;
            set { if (_errorDetails == value) return; _errorDetails = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Fills in the last stored login and, when there is one, puts focus on the password box.
        /// </summary>
        public LogowanieWindow()
        {
            InitializeComponent();
            DataContext = this;
            cbJezyki.SelectedItem = ApplicationSettings.jezyk;
            tbLogin.Text = RegistrySettingsService.GetSetting("ostatniLogin");

            if (!String.IsNullOrEmpty(tbLogin.Text))
                FocusManager.SetFocusedElement(this, tbPassword);

            ClearAndHiddeErrors();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private bool CheckPermissions(string login, string password)
        {
            return logowanieService.CheckLogin(login, password);
        }

        private bool SprawdzKlucz(string login, string klucz)
        {
            return logowanieService.SprawdzZapiszKlucz(login, klucz);
        }

        /// <summary>
        /// Each failure path calls ShowError, which clears IsBusy. On success IsBusy stays set
        /// while this window closes, and every return leaves the using block, which disposes the
        /// WaitCursor.
        /// </summary>
        private async void BtnLogin_Click(object sender, RoutedEventArgs e)
        {
            IsBusy = true;
            ClearAndHiddeErrors();
            using (new WaitCursor())
            {
                try
                {
                    // Control values are copied into locals because only the UI thread may read
                    // them, while the check below runs on the thread pool.
                    string login = tbLogin.Text;
                    string password = tbPassword.Password;

                    // asynchroniczne sprawdzenie
                    var corpo = await Task.Run(() => CheckPermissions(login, password));
                    if (!corpo)
                    {
                        ShowError("LogowanieLabelLoginErrorNoPermission");
                        return;
                    }

                    // Key generation and SprawdzKlucz run on the UI thread after the await resumes
                    // there.
                    string klucz = LicencjeService.GenerujKluczDlaKomputera();
                    if (!SprawdzKlucz(login, klucz))
                    {
                        ShowError("LogowanieLabelLoginErrorBladLicencji");
                        return;
                    }

                    string kod_jezyka = await logowanieService.GetKodJezyka(login);

                    if (String.IsNullOrEmpty(kod_jezyka))
                    {
                        ShowError("LogowanieLabelLoginErrorBrakKoduJezyka");
                        return;
                    }

                    RegistrySettingsService.SaveSetting("ostatniLogin", login);

                    OpenMainWindow(kod_jezyka);
                    return;
                }
                catch (Exception ex)
                {
                    // The exception text becomes the details that
                    // LblErrorShowDetails_PreviewMouseDown shows in a message box.
                    ErrorDetails = !string.IsNullOrEmpty(ex.Message) ? ex.Message : string.Empty;
                    ShowError("LogowanieLabelLoginErrorServiceError", ErrorDetails);
                    return;
                }
            }
        }

        private void ShowError(string errorMessageKey, string errorDetails = null)
        {
            this.errorMessageKey = errorMessageKey;
            // Looks up the text in the current language, and an empty key gives an empty message.
            ErrorMessage = !string.IsNullOrEmpty(errorMessageKey) ? LanguageService.GetString(errorMessageKey) : string.Empty;
            if (errorDetails != null)
                this.ErrorDetails = ErrorDetails;
            IsBusy = false;
            ShowErrorLogin = Visibility.Visible;
        }

        private void ClearAndHiddeErrors()
        {
            ErrorMessage = string.Empty;
            ErrorDetails = string.Empty;
            ShowErrorLogin = Visibility.Hidden;
        }

        /// <summary>
        /// The comparison is case-sensitive. "CZ" gives language CZ with EUR, while any other code,
        /// such as "EN" or "pl", falls to EN with EUR.
        /// </summary>
        private void OpenMainWindow(string kodJezyka)
        {
            string jezyk = string.Empty;
            string waluta = string.Empty;
            switch (kodJezyka)
            {
                case "PL":
                    jezyk = "PL";
                    waluta = "PLN";
                    break;
                case "DE":
                    jezyk = "DE";
                    waluta = "EUR";
                    break;
                case "CZ":
                    jezyk = "CZ";
                    waluta = "EUR";
                    break;
                default:
                    jezyk = "EN";
                    waluta = "EUR";
                    break;
            }

            UstawJezykAplikacji(jezyk);
            UstawWaluteAplikacjia(waluta);

            var mainWindow = new MainWindow(LogowanieWindow.fileNameToOpen);
            Application.Current.MainWindow = mainWindow;
            Close();
            mainWindow.Show();
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void CredentialsFieldsGotFocues(object sender, RoutedEventArgs e)
        {
            ClearAndHiddeErrors();
        }
        private void CbJezyki_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            UstawJezykAplikacji(cbJezyki.SelectedItem.ToString().ToUpper());
            ErrorMessage = !string.IsNullOrEmpty(errorMessageKey) ? LanguageService.GetString(errorMessageKey) : string.Empty;
            // The extra notification refreshes the bindings even when the translated text equals
            // the old value, in which case the setter raises nothing.
            OnPropertyChanged("ErrorMessage");
        }

        /// <summary>
        /// Saves the code, reads it back as a JezykAplikacji value, then UstawNowyJezyk saves it
        /// again and reloads the merged dictionaries.
        /// </summary>
        private void UstawJezykAplikacji(string kodJezyka)
        {
            RegistrySettingsService.SaveSetting("Lang", kodJezyka);
            ApplicationSettings.jezyk = RegistrySettingsService.GetLanguage();
            ((App)Application.Current).UstawNowyJezyk(ApplicationSettings.jezyk.ToString());
        }
        private void UstawWaluteAplikacjia(string waluta)
        {
            // The currency is read back from the registry, so ApplicationSettings.waluta matches
            // what GetWaluta returns for the saved value.
            RegistrySettingsService.SaveSetting("Waluta", waluta);
            ApplicationSettings.waluta = RegistrySettingsService.GetWaluta();
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);

            // Moves the window by half of each size change so that it stays centred. For example,
            // a height change from 400 to 500 moves Top up by 50.
            if (sizeInfo.HeightChanged)
            {
                this.Top += (sizeInfo.PreviousSize.Height - sizeInfo.NewSize.Height) / 2;
            }
            if (sizeInfo.WidthChanged)
            {
                this.Left += (sizeInfo.PreviousSize.Width - sizeInfo.NewSize.Width) / 2;
            }
        }

        private void Grid_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // Drags whichever window is Application.Current.MainWindow when the left button is
                // held down.
                Application.Current.MainWindow.DragMove();
            }
        }

        private void LblErrorShowDetails_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            MessageBox.Show(ErrorDetails, ErrorMessage);
        }

        /// <summary>
        /// Copies the password into the plain TextBox and swaps visibility and icon, and the
        /// Unchecked handler copies the text back.
        /// </summary>
        private void ToggleButton_Checked(object sender, RoutedEventArgs e)
        {
            // show textBox
            txtPassword.Text = tbPassword.Password;
            txtPassword.Visibility = Visibility.Visible;
            tbPassword.Visibility = Visibility.Hidden;
            ImgTogglePass.Source = new BitmapImage(new Uri("pack://application:,,,/PMResources;component/Graphics/password-hide.jpg"));
        }

        private void BtnTogglePass_Unchecked(object sender, RoutedEventArgs e)
        {
            // show passwordBox
            tbPassword.Password = txtPassword.Text;
            txtPassword.Visibility = Visibility.Hidden;
            tbPassword.Visibility = Visibility.Visible;
            ImgTogglePass.Source = new BitmapImage(new Uri("pack://application:,,,/PMResources;component/Graphics/password-show.jpg"));
        }
        private void TxtPassword_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Keeps the PasswordBox in step while the plain text box is visible, so
            // BtnLogin_Click, which reads tbPassword.Password, sees every edit.
            tbPassword.Password = txtPassword.Text;
        }
    }
}
