/*
 * Prepares the application at startup and hands off to an already running copy when there is one.
 * It first sets number and date formats and loads the chosen language's string dictionary. It then
 * makes sure two database files exist in AppData\VelvoVo, extracting them from zip archives next
 * to the executable. Each file is checked against a fixed MD5 digest, and a mismatch leads to
 * re-extraction after ending processes whose window is titled "VELVOVO". Startup stops with a
 * warning if extraction reports an error or a digest still differs. If another instance of the
 * same executable already shows a "VELVOVO" window, the command-line file name is posted to it
 * through clsWindowMessaging and this process shuts down.
 */
using CSharpMessaging;
using ICSharpCode.SharpZipLib.Zip;
using TelmeRo;
using TelmeRo.RegistryClasses;
using VelvoVo.Classes;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace VelvoVo
{
    public partial class App : Application
    {
        /// <summary>
        /// Returns true only when the file's MD5 equals the hard-coded digest, so any other content
        /// counts as outdated, and OnStartup then re-extracts the file.
        /// </summary>
        private bool CheckCennikVersion(string appDataCennikFile)
        {
            string md5ZCennika = "33732ed907f41480f9075d14d383809d";

            string thisCennikMD5 = TelmeRo.Walidacje.MD5Crypto.CalculateMD5(appDataCennikFile);

            if (thisCennikMD5 != md5ZCennika)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same rule as CheckCennikVersion, applied with a separate digest to the second database
        /// file.
        /// </summary>
        private bool CheckDaneAppVersion(string appDataDaneAppFile)
        {
            string md5ZDaneAppS3db = "89448ae65ec9649211b7c1503c482475";

            string thisDaneAppMD5 = TelmeRo.Walidacje.MD5Crypto.CalculateMD5(appDataDaneAppFile);

            if (thisDaneAppMD5 != md5ZDaneAppS3db)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Extracts every non-directory entry of the zip at srcDirPath into destDirPath. Errors are
        /// reported only by writing the exception message into desc, and desc is left untouched on
        /// success, so a caller that tests desc against empty must reset it before the call it
        /// wants to judge.
        /// </summary>
        public void UnZipp(ref string desc, string srcDirPath, string destDirPath)
        {

            ZipInputStream inputStreamZip = null;
            FileStream fileStreamZip = null;
            try
            {
                // Tworzenie folderu do którego zostanie rozpakowany plik zip jeœli nie istnieje
                Directory.CreateDirectory(Path.GetDirectoryName(destDirPath));

                inputStreamZip = new ZipInputStream(File.OpenRead(srcDirPath));
                ZipEntry entry;
                while ((entry = inputStreamZip.GetNextEntry()) != null)
                {
                    // Folder nie jest plikiem i nie naley rozpakowyaæ
                    if (!entry.IsDirectory)
                    {
                        // File.Create truncates an existing file of the same name, which is how an
                        // outdated database gets replaced in place.
                        fileStreamZip = File.Create(Path.Combine(destDirPath, entry.Name));
                        int size = 2048;
                        byte[] data = new byte[size];
                        // Copies the current entry in 2048-byte chunks, and Read returns 0 at the
                        // end of that entry rather than at the end of the archive.
                        while ((size = inputStreamZip.Read(data, 0, data.Length)) > 0)
                        {
                            fileStreamZip.Write(data, 0, size);
                        }
                    }
                    // Closing after each entry releases the written file before the next one
                    // starts, and closing an already closed stream again has no effect.
                    fileStreamZip?.Close();
                }
                return;
            }
            catch (ThreadAbortException taex)
            {
                return;
            }
            catch (Exception ex)
            {
                desc = ex.Message;
                return;
            }
            finally
            {
                // Runs on every exit path, so the archive and the last output file are released
                // even after an exception.
                if (inputStreamZip != null) inputStreamZip.Close();
                if (fileStreamZip != null) fileStreamZip.Close();
            }
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // The licence key, the project files and the order CSV use ISO-8859-2, a code page
            // that .NET provides only once registered.
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            // These calls run before the resource lookups further down, which need the language
            // dictionary merged by UstawJezykWAplikacji, and that method in turn reads
            // ApplicationSettings.jezyk.
            SetCulture();
            ApplicationSettings.Init();
            UstawJezykWAplikacji();

            // The first argument is kept as the file to open, and it is later passed to MainWindow
            // or forwarded to a running instance.
            if (e.Args?.Length > 0)
            {
                LogowanieWindow.fileNameToOpen = e.Args[0];
            }

            string directoryPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string cennikZipPath = Path.Combine(directoryPath, "Cennik.zip");
            string daneAppZipPath = Path.Combine(directoryPath, "DaneApp.zip");

            // Uzyskaj œcie¿kê do katalogu AppData\VelvoVo
            string appDataProdStencilpath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "VelvoVo");

            // cie¿ki do baz danych wypakowanych w AppData
            string appDataCennikFile = Path.Combine(appDataProdStencilpath, "Cennik.s3db");
            string appDataDaneAppFile = Path.Combine(appDataProdStencilpath, "DaneApp.s3db");

            // Both warnings are read now, in the language just loaded, because they are only
            // needed after the files have been checked.
            string wersjaCennikaNieaktualnaMSG = Current.FindResource("nieaktualnaBazaCennika") as string;
            string wersjaBazyAppNieaktualnaMSG = Current.FindResource("nieaktualnaBazaAplikacji") as string;

            bool resourceLoader = (Current.FindResource("ErrMsgTytulOknaKomunikat") == null);

            // Sprawdzenie czy katalog na rozpakowane pliki istnieje
            if (!Directory.Exists(appDataProdStencilpath))
            {
                Directory.CreateDirectory(appDataProdStencilpath);
            }

            // One error string is shared by all UnZipp calls, so a failure during first-time
            // extraction is only reported at the first error check below.
            string error = string.Empty;

            // Jeœli plik nie istnieje to rozpakuj plik zip w AppData\VelvoVo
            if (!File.Exists(appDataCennikFile))
            {
                UnZipp(ref error, cennikZipPath, appDataProdStencilpath);
            }

            if (!File.Exists(appDataDaneAppFile))
            {
                UnZipp(ref error, daneAppZipPath, appDataProdStencilpath);
            }

            // A price list whose hash does not match is extracted again from Cennik.zip. First,
            // every process whose main window is titled "VELVOVO" is ended, since a file
            // held open by another process cannot be recreated.
            if (!CheckCennikVersion(appDataCennikFile))
            {
                // This process cannot match because it has not shown a window yet, so its
                // MainWindowTitle is empty.
                foreach (Process process in Process.GetProcesses())
                {
                    if (process.MainWindowTitle.Equals("VELVOVO", StringComparison.CurrentCultureIgnoreCase))
                    {
                        process.Kill();
                    }
                }

                // Clearing first means this check reports only the outcome of the re-extraction,
                // not any earlier UnZipp call.
                error = string.Empty;
                UnZipp(ref error, cennikZipPath, appDataProdStencilpath);
            }

            // If the digest already matched, error still holds the outcome of the first-time
            // extractions above.
            if (error != string.Empty)
            {
                VelvoVo.Classes.ErrorService.WyswietlOstrzezenie(error);
                Current.Shutdown();
                return;
            }

            if (!CheckDaneAppVersion(appDataDaneAppFile))
            {
                foreach (Process process in Process.GetProcesses())
                {
                    if (process.MainWindowTitle.Equals("VELVOVO", StringComparison.CurrentCultureIgnoreCase))
                    {
                        process.Kill();
                    }
                }

                error = string.Empty;
                UnZipp(ref error, daneAppZipPath, appDataProdStencilpath);
            }

            if (error != string.Empty)
            {
                VelvoVo.Classes.ErrorService.WyswietlOstrzezenie(error);
                Current.Shutdown();
                return;
            }

            // A second digest check catches the case where the archive itself contains a different
            // file, and the app shuts down with a localized warning instead of extracting again.
            if (!CheckCennikVersion(appDataCennikFile))
            {
                VelvoVo.Classes.ErrorService.WyswietlOstrzezenie(wersjaCennikaNieaktualnaMSG);
                Current.Shutdown();
                return;
            }

            if (!CheckDaneAppVersion(appDataDaneAppFile))
            {
                VelvoVo.Classes.ErrorService.WyswietlOstrzezenie(wersjaBazyAppNieaktualnaMSG);
                Current.Shutdown();
                return;
            }


            // This looks for another process of the same executable whose main window is titled
            // "VELVOVO". This process has shown no window yet, so it cannot match itself.
            Process[] pname = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location));
            // Created as a client, so its own hidden window is titled "C#-MessageClient" and is
            // only used to send.
            clsWindowMessaging csWindowMessaging = new clsWindowMessaging(false);

            // Only the first matching process gets the message. If fileNameToOpen is null,
            // SendMessageToCSHARP sends nothing, but this instance still shuts down.
            for (int i = 0; i < pname.Length; i++)
            {
                Process p = pname[i];
                if (p.MainWindowTitle.ToUpper().Equals("VELVOVO", StringComparison.CurrentCultureIgnoreCase))
                {
                    csWindowMessaging.SendMessageToCSHARP(LogowanieWindow.fileNameToOpen, p.MainWindowHandle);
                    Current.Shutdown();
                    return;
                }
            }
        }

        /// <summary>
        /// Applies fixed formats to the current thread's culture only, so other threads and
        /// CurrentUICulture keep the system settings. For example, 1234.5 formatted with "N2"
        /// becomes "1 234,50".
        /// </summary>
        private void SetCulture()
        {
            // Klonujemy bie¿¹c¹ kulturê.
            System.Globalization.CultureInfo cultureInfo = new CultureInfo(Thread.CurrentThread.CurrentCulture.Name);

            System.Globalization.DateTimeFormatInfo dateFormat = cultureInfo.DateTimeFormat;
            dateFormat.DateSeparator = "/";
            dateFormat.LongDatePattern = "dd/MM/yyyy";
            dateFormat.ShortDatePattern = "dd/MM/yyyy";
            dateFormat.LongTimePattern = "HH:mm:ss";
            dateFormat.ShortTimePattern = "HH:mm";
            cultureInfo.DateTimeFormat = dateFormat;

            System.Globalization.NumberFormatInfo numberFormat = cultureInfo.NumberFormat;
            numberFormat.NumberDecimalSeparator = ",";
            numberFormat.NumberGroupSeparator = " ";
            cultureInfo.NumberFormat = numberFormat;

            Thread.CurrentThread.CurrentCulture = cultureInfo;
        }
        /// <summary>
        /// The name is upper-cased before Enum.Parse, which throws for a name that is not a
        /// JezykAplikacji member, but the registry receives the string as passed.
        /// </summary>
        public void UstawNowyJezyk(string jezyk)
        {
            ApplicationSettings.jezyk = (JezykAplikacji)Enum.Parse(typeof(JezykAplikacji), jezyk.ToUpper());
            RegistrySettingsService.SaveSetting("Lang", jezyk);
            UstawJezykWAplikacji();
        }
        /// <summary>
        /// Removes every merged dictionary whose URI contains the language folder, then merges the
        /// file named after ApplicationSettings.jezyk, for example DE gives String/DE.xaml. The
        /// PL_-prefixed copy added afterwards lives in the same folder, so it is removed and
        /// re-added on each call rather than piling up.
        /// </summary>
        public void UstawJezykWAplikacji()
        {
            var oldLanguageDictionaries = Application.Current.Resources.MergedDictionaries
               .Where(r => r.Source.AbsoluteUri.Contains("/PMResources;component/String/"));

            if (oldLanguageDictionaries.Any())
            {
                // ToList takes a snapshot first, because removing items while enumerating the live
                // query would change the collection during enumeration.
                oldLanguageDictionaries.ToList().ForEach(r => Application.Current.Resources.MergedDictionaries.Remove(r));
            }

            ResourceDictionary dict = new ResourceDictionary
            {
                Source = new Uri("pack://application:,,,/PMResources;component/String/XXX.xaml".Replace("XXX", ApplicationSettings.jezyk.ToString()))
            };

            Current.Resources.MergedDictionaries.Add(dict);

            DodajSlownikPolski();
        }

        /// <summary>
        /// Loads the Polish strings a second time and renames every key K to "PL_K". Polish text
        /// therefore stays reachable next to the selected language, whose unprefixed keys keep
        /// their meaning.
        /// </summary>
        private void DodajSlownikPolski()
        {
            ResourceDictionary dict = new ResourceDictionary
            {
                Source = new Uri("pack://application:,,,/PMResources;component/String/PL.xaml")
            };

            // Prefiksowanie kluczy -> 'PL_<Klucz>'
            foreach (var key in dict.Keys)
            {
                var value = dict[key];
                dict.Remove(key);
                dict.Add($"PL_{key}", value);
            }

            Current.Resources.MergedDictionaries.Add(dict);
        }
    }
}
