/*
 * Lets the user view, lock and change the elevation offset of one Element at a time within the
 * project's obrys. The owner assigns ActiveElement, which also sets the padlock image and enables
 * or disables the spin box and OK button. The control is its own DataContext, so its bindings read
 * Elevation, Left, Top and Width to place it beside that element and fill it. A change applies
 * only when another element on the same Odcinek is locked at zero, and each applied change or lock
 * action ends with the refresh callback given to the constructor.
 */
using TelmeRo;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.Podstawowe;
using VelvoVo;
using VelvoVo.Classes;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace VelvoVo.Controls
{
    /// <summary>
    /// Interaction logic for ElevationCtrl.xaml
    /// </summary>
    public partial class ElevationCtrl : UserControl
    {
        private readonly OdswiezDelegeate _odswiezCallback;
        private Element _activeElement;

        private readonly BitmapImage padlockLocked = new BitmapImage(new Uri("pack://application:,,,/PMResources;component/Graphics/padlock_locked.png"));
        private readonly BitmapImage padlockUnlocked = new BitmapImage(new Uri("pack://application:,,,/PMResources;component/Graphics/padlock_unlocked.png"));

        // Binding properties

        public double Elevation { 
            get
            {
                // Reports 0 when no element is active.
                return ActiveElement != null ? ActiveElement.ElevationDelta : 0;
            }
            set
            {
                    
            }
        }

        public ElevationCtrl(OdswiezDelegeate odswiezCallback)
        {
            InitializeComponent(); _odswiezCallback = odswiezCallback;
            this.DataContext = this;
        }
        public Element ActiveElement
        {
            get { return _activeElement; }
            set
            {
                // Null and SlupStalowy elements clear the selection without touching the controls,
                // which keep whatever state the previous element gave them.
                if (value == null || value is SlupStalowy)
                {
                    _activeElement = null;
                    return;
                }

                if (value.LockedAtZero)
                {
                    Spinbox.IsEnabled = false;
                    btnOk.IsEnabled = false;
                    btnLockImage.Source = padlockLocked;
                }
                else
                {
                    Spinbox.IsEnabled = true;
                    btnOk.IsEnabled = true;
                    btnLockImage.Source = padlockUnlocked;
                }

                _activeElement = value;
            }
        }

        public double Left
        {
            get
            {
                // Midpoint of the two Rzedna values, e.g. 100 and 300 give 200.
                return (ActiveElement.Rzedna1 + ActiveElement.Rzedna2) / 2;
            }
        }

        public double Width { get { return 90.0; } }
        public double Top {
            get
            {
                try
                {
                    // Sums the element's position and heights plus a 5.0 offset; if anything
                    // throws, such as when no element is active, -1000 is returned.
                    return ActiveElement.PolozenieY + ActiveElement.GetWysokoscElementuForDrawing() + ActiveElement.GetPrzeswit() + ActiveElement.GetPomurowkaNadZiemia() + 5.0;
                }
                catch (Exception ex)
                {
                    return -1000;
                }
            }
        }

        private bool elevationChangeAllowed()
        {
            bool result = true;
            if (ActiveElement == null)
            {
                return false;
            }

            // The element locked at zero on the active element's Odcinek is the reference: with
            // none, the user sees an error message, and the locked element itself cannot be
            // shifted, so both cases refuse the change.
            TelmeRo.ProjectClasses.Elementy.Element lockedAtZeroElemInSameOutline =
                 ProjektService.projekt.obrys.getElementLockedAtZero(ProjektService.projekt.obrys.GetOdcinekNaKtorymJestElement(ActiveElement));
            if(lockedAtZeroElemInSameOutline == null)
            {
                ErrorService.WyswietlKomunikat(LanguageService.GetString("ElevationCtrlNotLockedError"));
                result = false;
            }
            else if(lockedAtZeroElemInSameOutline.UID == ActiveElement.UID)
            {
                result = false;
            }

            return result;
        }

        private void SetElevation(int value)
        {
            if(elevationChangeAllowed())
            {
                ProjektService.projekt.obrys.setElementElevationDelta(ActiveElement, value);
                _odswiezCallback.Invoke(false, false, false);
            }
        }

        private void BtnLock_Click(object sender, RoutedEventArgs e)
        {
            Odcinek czyLiniaPoziomu = ProjektService.projekt.obrys.GetOdcinekNaKtorymJestElement(ActiveElement);
            Element currentLockedElement = ProjektService.projekt.obrys.getElementLockedAtZero(czyLiniaPoziomu);

            // Three cases: the active element is the locked one, so after confirmation its
            // Odcinek's elevations are reset; another element is locked, so its Symbol is
            // reported; or none is, so the active element is locked and the connected Odcinek
            // reference level is set from its PolozenieY, Wysokosc, GetPrzeswit and
            // GetPomurowkaNadZiemia.
            if (currentLockedElement != null && currentLockedElement.UID == ActiveElement.UID)
            {
                if (ErrorService.WyswietlPytanieTak(LanguageService.GetString("ElevationCtrlUnlockQuestion")))
                {                    
                    ProjektService.undoOperation.SaveObrys(false);
                    ProjektService.projekt.obrys.resetElevations(ProjektService.projekt.obrys.GetOdcinekNaKtorymJestElement(ActiveElement));
                }
            }
            else if(currentLockedElement != null)
            {
                ErrorService.WyswietlKomunikat(LanguageService.GetString("ElevationCtrlAlreadyLockedError", currentLockedElement.Symbol));
            }
            else
            {
                ProjektService.undoOperation.SaveObrys(false);
                ProjektService.projekt.obrys.lockElementAtZero(ActiveElement);
                ProjektService.projekt.obrys.ustawPoziomOdniesieniaOdcinkowPolaczonych(czyLiniaPoziomu, ActiveElement.PolozenieY + ActiveElement.Wysokosc + ActiveElement.GetPrzeswit() + ActiveElement.GetPomurowkaNadZiemia());
            }

            // Reassigning the same element reruns the setter so the padlock and enabled state
            // follow the new lock status; the refresh runs even when the user declined the unlock.
            ActiveElement = ActiveElement;
            _odswiezCallback.Invoke(false, false, false);
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // The snapshot is taken before SetElevation checks whether the change is allowed, so
            // it is saved even when the change is refused; the cast drops any fraction, e.g. 12.7
            // becomes 12.
            ProjektService.undoOperation.SaveObrys(false);
            SetElevation((int)Spinbox.Value);
        }

        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter applies the spin box value like the OK button, but no undo snapshot is saved
            // first.
            if(e.Key == Key.Return)
            {
                SetElevation((int)Spinbox.Value);
            }
        }
    }
}
