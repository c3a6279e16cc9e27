using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.RegistryClasses;
using TelmeRo.WlasciwosciClasses;
using VelvoVo;
using VelvoVo.Classes;
using Xunit;

[assembly: AssemblyFixture(typeof(ObleTix.Tests.StartProgramuFixture))]
// Every test works on the one static project (ProjektService.projekt) on the App's thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ObleTix.Tests
{
    /// <summary>
    /// What the program does before it draws a pattern: App.OnStartup (ISO-8859-2, settings, the
    /// language dictionaries, the databases unpacked into %AppData%\VelvoVo), then what
    /// MainWindow's constructor does before it shows anything (the property catalogues, a new
    /// project, the names in the user's language). The App runs on its own STA thread; tests do
    /// their WPF work there through Wykonaj.
    /// </summary>
    public sealed class StartProgramuFixture : IDisposable
    {
        public App App { get; private set; }
        public string BladKatalogu { get; private set; }

        public StartProgramuFixture()
        {
            var gotowe = new ManualResetEventSlim();
            Exception blad = null;
            var watek = new Thread(() =>
            {
                App = new App();
                App.InitializeComponent();
                // VelvoVo.exe finds its StartupUri (the login window) among its own resources; here
                // the entry assembly is the test runner, so the window is named with its assembly.
                // The App stays up whatever windows close.
                App.StartupUri = new Uri("pack://application:,,,/VelvoVo;component/" + App.StartupUri.OriginalString);
                App.ShutdownMode = ShutdownMode.OnExplicitShutdown;
                App.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                {
                    // MainWindow(fileNameToOpen), up to InitializeComponent.
                    BladKatalogu = WlasciwosciService.FillFromDB();
                    AkcesoriaService.FillAkcesoriaFromDB();
                    RegistryFileService.WypelnijDtNaglowki();
                    ProjektService.New();
                    var slownik = LanguageService.GetAllForCurrent();
                    WlasciwosciService.UpdateWarstwaJezykowa(slownik);
                    AkcesoriaService.UpdateWarstwaJezykowa(slownik);
                    gotowe.Set();
                }));
                try
                {
                    App.Run();
                }
                catch (Exception e)
                {
                    // A start that fails ends the run instead of leaving the tests waiting.
                    blad = e;
                    gotowe.Set();
                }
            });
            watek.SetApartmentState(ApartmentState.STA);
            watek.IsBackground = true;
            watek.Start();
            gotowe.Wait();
            if (blad != null)
                throw new InvalidOperationException("The program's start failed", blad);
        }

        public void Wykonaj(Action akcja) => App.Dispatcher.Invoke(akcja);

        /// <summary>
        /// A new project with one run, made active, as drawing the first run on the outline does.
        /// </summary>
        public void NowyProjektZOdcinkiem()
        {
            Assert.True(string.IsNullOrEmpty(BladKatalogu), BladKatalogu);
            ProjektService.New();
            var obrys = ProjektService.projekt.obrys;
            obrys.SetActive(obrys.DodajOdcinek(new Point(10, 10), new Point(20, 10)));
        }

        /// <summary>
        /// A new element with the run's defaults, as the insert dialog gets it (FillWithDefaults).
        /// </summary>
        public T NowyElement<T>(T element) where T : Element
        {
            ProjektService.projekt.obrys.FillWithDefaults(element, false);
            return element;
        }

        public void Dispose() => App.Dispatcher.Invoke(App.Shutdown);
    }
}
