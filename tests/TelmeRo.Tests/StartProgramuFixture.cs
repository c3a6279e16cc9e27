using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using TelmeRo.ProjectClasses;
using TelmeRo.RegistryClasses;
using TelmeRo.WlasciwosciClasses;
using VelvoVo;
using VelvoVo.Classes;
using Xunit;

[assembly: AssemblyFixture(typeof(TelmeRo.Tests.StartProgramuFixture))]
// Every test works on the one static project (ProjektService.projekt) on the App's thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TelmeRo.Tests
{
    /// <summary>
    /// What the program does before the jobs of 003 run: App.OnStartup (ISO-8859-2, settings, the
    /// language dictionaries, the databases unpacked into %AppData%\VelvoVo), then what
    /// MainWindow's constructor does before it shows anything (the property and accessory
    /// catalogues, the recent-files headers, a new project, the names in the user's language).
    /// The App runs on its own STA thread; tests do their work there through Wykonaj.
    /// </summary>
    public sealed class StartProgramuFixture : IDisposable
    {
        public App App { get; private set; }
        public string BladKatalogu { get; private set; }
        public static readonly string KatalogDanych = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "VelvoVo");

        public StartProgramuFixture()
        {
            var gotowe = new ManualResetEventSlim();
            var watek = new Thread(() =>
            {
                // App.xaml only names the login window as StartupUri; without InitializeComponent no
                // window opens (the jobs tested here come after the login) and the App stays up.
                App = new App();
                App.ShutdownMode = ShutdownMode.OnExplicitShutdown;
                App.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                {
                    try
                    {
                        // MainWindow(fileNameToOpen), up to InitializeComponent.
                        BladKatalogu = WlasciwosciService.FillFromDB();
                        AkcesoriaService.FillAkcesoriaFromDB();
                        RegistryFileService.WypelnijDtNaglowki();
                        ProjektService.New();
                        // MainWindow.UaktualnijWarstweJezykowa: names from the database in the user's language.
                        var slownik = LanguageService.GetAllForCurrent();
                        WlasciwosciService.UpdateWarstwaJezykowa(slownik);
                        AkcesoriaService.UpdateWarstwaJezykowa(slownik);
                    }
                    catch (Exception ex)
                    {
                        BladKatalogu = ex.ToString();
                    }
                    gotowe.Set();
                }));
                App.Run();
                // OnStartup shut the App down (a database it could not unpack).
                gotowe.Set();
            });
            watek.SetApartmentState(ApartmentState.STA);
            watek.IsBackground = true;
            watek.Start();
            gotowe.Wait();
        }

        public void Wykonaj(Action akcja) => App.Dispatcher.Invoke(akcja);

        public T Wykonaj<T>(Func<T> akcja) => App.Dispatcher.Invoke(akcja);

        public void Dispose() => App.Dispatcher.Invoke(App.Shutdown);
    }
}
