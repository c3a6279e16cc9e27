/*
 * Holds the state of the details view and runs its main actions. It exposes a gross/net price flag
 * that notifies bindings, and its constructor connects the property editor, the undo service and
 * the thumbnail scroller. It keeps the navigation panel and the panel/property toggles in step
 * with the active section of ProjektService.projekt.obrys. It also runs the modal insert dialog
 * for new elements. An insert checks for unconfirmed edits, fills in defaults, shows the dialog
 * and validates the values. It then takes an undo snapshot, inserts the element into the outline,
 * adjusts neighbouring elements, recomputes posts and prices, redraws and saves the outline for
 * undo. Static flags on WlasciwosciCtrl and the fields odcinekAktywny and UIDAktywnegoElementu are
 * the shared state for this flow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using TelmeRo;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.WlasciwosciClasses;
using VelvoVo.Classes;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Podstawowe;
using TelmeRo.Controls;
using TelmeRo.ProjectClasses.Inne;
using System.Runtime.CompilerServices;
using TelmeRo.Drawing;
using System.ComponentModel;

namespace VelvoVo.Controls
{
  /// <summary>
  /// Interaction logic for SzczegolyCtrl.xaml
  /// </summary>
  public partial class SzczegolyCtrl : UserControl, INotifyPropertyChanged
  {

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// CallerMemberName supplies the calling member's name when none is given. The null-conditional
    /// invoke does nothing when no handler is attached.
    /// </summary>
    protected void OnPropertyChanged([CallerMemberName] string name = null)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }

    private bool czyCenyJakoBrutto;

    /// <summary>
    /// The setter raises PropertyChanged only when the value really changes, so assigning the same
    /// value again causes no binding update.
    /// </summary>
    public bool CzyCenyJakoBrutto
    {
      get { return czyCenyJakoBrutto; }
      set
      {
        if (czyCenyJakoBrutto != value)
        {
          czyCenyJakoBrutto = value;
          OnPropertyChanged("CzyCenyJakoBrutto");
        }
      }
    }

    private const double proporcjaWidokPrzodDol = 0.7;
    private const double proporcjeWidokZGory = 0.15;

    private Odcinek odcinekAktywny;
    private double wysokoscWidokPrzod = 100;
    private double wysokoscWidokPrzodDoRysowania = 100;
    private double wysokoscDol = 150;
    private double odcinekWysokosc;
    private double odcinekSzerokosc;
    private double ratioForDrawing = 1;
    private double marginesPoziomPoczatkowyMM = 200;

    private const double MinMarginesPoziomPoczatkowyMM = 200;

    private double marginesPoziomKoncowyMM = 200;

    private const double MinMarginesPoziomKoncowyMM = 200;

    private WidokZPrzodu widokZPrzodu;
    private LinaGruntu linaGruntu;
    private WidokZGory widokZGory;
    private WidokMainSetting widokMainSetting;
    /// <summary>
    /// Created once in the constructor with UstawDlugosciSlupow as its callback, which lets that
    /// control trigger a post-length recalculation.
    /// </summary>
    private readonly ElevationCtrl elevationUpDownCtrl;

    /// <summary>
    /// Copied from the btnWersjaPosesja toggle in WyszarzPanelowePosesyjne and passed to the
    /// constructors of new steel posts, gates, wickets and fence panels.
    /// </summary>
    private bool WersjaPosesja = false;

    private string ostatniaKliknietaEtykieta = string.Empty;

    /// <summary>
    /// Symbol and UID of the selected element. Both are handed to the insert dialog and to
    /// obrys.WstawElement as the reference point. The UID also selects the occupied range and
    /// decides the PortaLux variant.
    /// </summary>
    private string symbolAktywnegoElementu = string.Empty;
    private string UIDAktywnegoElementu = string.Empty;

    private bool CzyKtorasWlasciwoscZostalaZmieniona = false;

    /// <summary>
    /// InitializeComponent must run first, because the following lines use XAML-named children such
    /// as SzczegolyWlasciwosci and scrollThumbnail.
    /// </summary>
    public SzczegolyCtrl()
    {
      InitializeComponent();

      elevationUpDownCtrl = new ElevationCtrl(UstawDlugosciSlupow);

      // This is a plain delegate assignment, so it replaces any earlier validator. The lines below
      // add event handlers with +=.
      this.SzczegolyWlasciwosci.SprawdzPoprawnoscEdytowanychWlasciwosci = SkorygujPoprawnoscWlasciwosciWkontrolsceWlasciwosci;

      this.SzczegolyWlasciwosci.WlasciwoscPrzywroconoWartosc += WlasciwoscPrzywroconoWartosc;
      this.SzczegolyWlasciwosci.BladWalidacjiPola += OnSzczegolyWlasciwosci_BladWalidacjiPola;
      ProjektService.undoOperation.EnableDisableChanged += UndoOperation_EnableDisableChanged;
      scrollThumbnail.ScrollChanged += ScrollThumbnail_ScrollChanged;
    }

    private void WlasciwoscPrzywroconoWartosc(string msg)
    {
      ErrorService.WyswietlKomunikatPoIdentyfikatorze(msg, "");
    }

    private void OnSzczegolyWlasciwosci_BladWalidacjiPola(string identyfikatorJezykowyKomunikatu)
    {
      // BeginInvoke queues the message on the dispatcher, so the validation event returns before
      // the message is shown.
      this.Dispatcher.BeginInvoke(new Action(() =>
      {
        ErrorService.WyswietlKomunikatPoIdentyfikatorze(identyfikatorJezykowyKomunikatu);
      }));
    }

    private void ScrollThumbnail_ScrollChanged(object sender, EventArgs e)
    {
      // Copies the thumbnail's own offsets into the main ScrollCanvas, so scrolling the thumbnail
      // moves the main view.
      ScrollCanvas.ScrollToHorizontalOffset(scrollThumbnail.Cust_HorizontalOffset);
      ScrollCanvas.ScrollToVerticalOffset(scrollThumbnail.Cust_VerticalOffset);
    }

    private void UndoOperation_EnableDisableChanged(bool enablePrevious, bool enableNext)
    {
      // Keeps the previous/next buttons matched to what the undo service reports as available.
      btnPrevious.IsEnabled = enablePrevious;
      btnNext.IsEnabled = enableNext;
    }

    /// <param name="BezKomunikatow"></param>
    public void Refresh(Boolean BezKomunikatow = false)
    {
      // The navigation panel is refreshed first because it calls CheckAciveAndSetDefault, which
      // makes sure an active section exists before drawing. BezKomunikatow is passed on so the
      // post-length check can run without messages.
      RefreshNavigationPanel();

      OdswiezRysunek();
      SprawdzCzyElementZablokowany();
      UstawDlugosciSlupow(BezKomunikatow);
    }

    private void RefreshNavigationPanel()
    {
      // With no sections, both labels are cleared and the method returns, leaving the section
      // buttons as they were.
      if (!ProjektService.projekt.obrys.SaOdcinki())
      {
        txbNavOdcinekLitera.Text = String.Empty;
        txbNavOdcinekPozostale.Text = String.Empty;
        return;
      }

      ProjektService.projekt.obrys.CheckAciveAndSetDefault();
      OdswiezTxbOdcinka();
      btnOdcinekNastepny.IsEnabled = ProjektService.projekt.obrys.IsNextPossible();
      btnOdcinekPoprzedni.IsEnabled = ProjektService.projekt.obrys.IsPrevPossible();
    }

    public void WyszarzPanelowePosesyjne()
    {
      if (string.IsNullOrEmpty(ProjektService.projekt.obrys.aktywnyOdcinek))
      {
        return;
      }

      // The two toggles are set as a complementary pair from the active section's flag.
      // GetValueOrDefault then turns a null IsChecked into false for the field.
      this.btnWersjaPosesja.IsChecked = ProjektService.projekt.obrys[ProjektService.projekt.obrys.aktywnyOdcinek].WersjaPosesja;
      this.btnWersjaPanele.IsChecked = !ProjektService.projekt.obrys[ProjektService.projekt.obrys.aktywnyOdcinek].WersjaPosesja;
      WersjaPosesja = btnWersjaPosesja.IsChecked.GetValueOrDefault();
    }

    private void OdswiezTxbOdcinka()
    {
      if (String.IsNullOrEmpty(ProjektService.projekt.obrys.aktywnyOdcinek))
      {
        return;
      }

      txbNavOdcinekLitera.Text = ProjektService.projekt.obrys.aktywnyOdcinek;

      // For example, section "A" with Dlugosc 12.5 and 3.2 remaining shows "(12.5m, <localised
      // text>: 3.2m)".
      txbNavOdcinekPozostale.Text =
        "(" +
        ProjektService.projekt.obrys[ProjektService.projekt.obrys.aktywnyOdcinek].Dlugosc + "m, " +
        LanguageService.GetString("SzczegolyDlugoscPozostalo") + ": " +
        ProjektService.projekt.obrys[ProjektService.projekt.obrys.aktywnyOdcinek].DlugoscPozostala() +
        "m)";
    }

    private void btnOdcinekNastepny_Click(object sender, RoutedEventArgs e)
    {
      // Moves only when SprawdzCzyPominacNiezatwierdzoneZmiany allows it. The selection is cleared
      // before Refresh so the old section's element is not carried over, and the toggles are
      // synced to the new section afterwards.
      if (SprawdzCzyPominacNiezatwierdzoneZmiany())
      {
        ProjektService.projekt.obrys.SetNextActive();
        ClearActive();
        Refresh(false);
        WyszarzPanelowePosesyjne();
      }
    }//btnOdcinekNastepny_Click

    private void btnOdcinekPoprzedni_Click(object sender, RoutedEventArgs e)
    {
      if (SprawdzCzyPominacNiezatwierdzoneZmiany())
      {
        ProjektService.projekt.obrys.SetPrevActive();
        ClearActive();
        Refresh(false);
        WyszarzPanelowePosesyjne();
      }
    }

    private void btnWstawSlup_Click(object sender, RoutedEventArgs e)
    {
      // Steel posts, gates, wickets and panels take the current WersjaPosesja. Brick posts,
      // CenterBox and PortaLux are created without it.
      this.UruchomOknoWstawiania(new SlupStalowy(WersjaPosesja));
    }

    private void btnWstawSlupMurowany_Click(object sender, RoutedEventArgs e)
    {
      this.UruchomOknoWstawiania(new SlupMurowany());
    }

    private void btnWstawCenterBox_Click(object sender, RoutedEventArgs e)
    {
      this.UruchomOknoWstawiania(new CenterBox());
    }

    private void btnWstawPortaLux_Click(object sender, RoutedEventArgs e)
    {
      this.UruchomOknoWstawiania(new PortaLux());
    }

    private void btnWstawBramePrzesuwna_Click(object sender, RoutedEventArgs e)
    {
      this.UruchomOknoWstawiania(new BramaPrzesuwna(this.WersjaPosesja));
    }

    private void btnWstawBrameDwuskrzydlowa_Click(object sender, RoutedEventArgs e)
    {
      this.UruchomOknoWstawiania(new BramaDwuskrzydlowa(this.WersjaPosesja));
    }

    private void btnWstawFurtke_Click(object sender, RoutedEventArgs e)
    {
      this.UruchomOknoWstawiania(new Furtka(this.WersjaPosesja));
    }

    private void btnWstawPrzeslo_Click(object sender, RoutedEventArgs e)
    {
      this.UruchomOknoWstawiania(new Przeslo(this.WersjaPosesja));
    }

    private void btnWypelnijPozostale_Click(object sender, RoutedEventArgs e)
    {
      if (this.SprawdzCzyPominacNiezatwierdzoneZmiany())
      {
        try
        {
          // Calls the context-menu handler directly with null sender and arguments. The finally
          // block marks the project as changed even when filling throws and a warning is shown.
          this.ctxMenuWypelnijPrzestrzen_Click(null, null);
        }
        catch (Exception ex)
        {
          // The exception message is appended to the localised SzczegolyLuzMontazowy resource
          // text.
          ErrorService.WyswietlOstrzezenie((Application.Current.FindResource("SzczegolyLuzMontazowy") as string) + ex.Message);
        }
        finally
        {
          ProjektService.ZaszlyZmiany = true;
        }
      }
    }

    /// <summary>
    /// Shows the insert dialog for a new element and, if the user clicks Insert, places the element
    /// on the active section. It first needs SprawdzCzyPominacNiezatwierdzoneZmiany to allow it and
    /// the outline to have sections.
    /// </summary>
    private void UruchomOknoWstawiania(Element element)
    {
      if (!SprawdzCzyPominacNiezatwierdzoneZmiany())
      {
        return;
      }

      String blad = string.Empty;

      // Static flag shared with the property editor. It stays false while this method runs and is
      // set back to true at its end.
      WlasciwosciCtrl.PoWstawieniuElementuNaObrysie = false;

      if (!ProjektService.projekt.obrys.SaOdcinki())
      {
        return;
      }

      if (element is SlupStalowy)
      {
        // Static flag telling the property editor that a steel-post dialog is open. It is reset to
        // false after a successful insert.
        WlasciwosciCtrl.oknoWstawieniaSlupa = true;
      }

      ProjektService.projekt.obrys.FillWithDefaults(element, false);

      Windows.WstawElement okno = new Windows.WstawElement();

      // CheckActive runs before odcinekAktywny and UIDAktywnegoElementu are read by the code
      // below.
      this.CheckActive();

      if (element is SlupStalowy)
      {
        element.FastWayWarunekSpelniony(NazwaWlasciwosciEnum.BramaWjazdowa_PSType, true);
        // A temporary default panel, which is never inserted, is used to work out the minimum post
        // lengths on a foot and dug in.
        Przeslo przeslo = new Przeslo(element.WersjaPosesja);
        ProjektService.projekt.obrys.FillWithDefaults(przeslo, false);

        if (przeslo.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny) //Sodalit
        {
          // For the universal system, the panel's height and pattern are adjusted first, so the
          // minimum lengths below reflect them.
          WlasciwosciCtrl.ZmienWysokoscUniwersalny(przeslo.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc), przeslo.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor));
        }

        okno.SetMinDlugoscSlupa(SlupStalowy.MinDlugoscSlupaNaStopie(przeslo, (element as SlupStalowy), null),
                                SlupStalowy.MinDlugoscSlupaWkopanego(przeslo, (element as SlupStalowy), null));

        // A second default steel post supplies the minimum cross-section offered in the dialog.
        SlupStalowy slupMinimalnyDlaPrzesla = new SlupStalowy(element.WersjaPosesja);
        ProjektService.projekt.obrys.FillWithDefaults(slupMinimalnyDlaPrzesla, false);

        okno.MinimalnyPrzekrojSlupa = new PrzekrojSlupa(slupMinimalnyDlaPrzesla.GetWartoscWybrana(NazwaWlasciwosciEnum.Przekroj));

        if (element.GetWlasciwosc(NazwaWlasciwosciEnum.Montaz) != null)
        {
          // The match is a case-insensitive substring test. On a match the height becomes the
          // minimum length plus 600, so a minimum of 1800 gives 2400.
          if (przeslo.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor).ToString().ToLower().Contains("sodalit")) // sodalit jest zawsze tylko na stopę
          {
            element.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc).WartoscWybranaDouble = SlupStalowy.MinDlugoscSlupa(przeslo, (element as SlupStalowy), null) + 600;
          }
          else
          {
            element.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc).WartoscWybranaDouble = SlupStalowy.MinDlugoscSlupa(przeslo, (element as SlupStalowy), null);
          }

          // Pattern and fence kind come from the active section's defaults. They are set only when
          // the post has a Montaz property.
          okno.Wzor = odcinekAktywny.wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor).WartoscWybrana;
          okno.RodzajOgrodzenia = odcinekAktywny.wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana;
        }

      }

      if (element is PortaLux)
      {
        // The PortaLux variant follows the selected element: next to a Furtka it gets PLux220Opis,
        // otherwise PLux226.
        if (odcinekAktywny.GetElementUID(UIDAktywnegoElementu) is Furtka)
        {
          element.GetWlasciwosc(NazwaWlasciwosciEnum.Lux_PSDWW).WartoscWybrana = WartosciWlasciwosciEnum.Lux_PSDWW_PLux220Opis;
        }
        else
        {
          element.GetWlasciwosc(NazwaWlasciwosciEnum.Lux_PSDWW).WartoscWybrana = WartosciWlasciwosciEnum.Lux_PSDWW_PLux226;
        }
      }

      okno.SetElement(element, symbolAktywnegoElementu, UIDAktywnegoElementu);
      okno.Owner = (MainWindow)System.Windows.Application.Current.MainWindow;
      // ShowDialog blocks until the window closes. All later changes run only when KliknietoWstaw
      // is true.
      okno.ShowDialog();

      if (okno.KliknietoWstaw)
      {
        // A CenterBox whose Slup1 is PType2 is replaced by a default PaxBox and swapped into the
        // dialog, so the local element now refers to the PaxBox.
        if (element is CenterBox && element.GetWlasciwosc(NazwaWlasciwosciEnum.Slup1) is Wlasciwosc slup1)
        {
          if (slup1.WartoscWybrana == WartosciWlasciwosciEnum.SlupStalowyTypId_PType2)
          {
            element = new PaxBox();
            ProjektService.projekt.obrys.FillWithDefaults(element, false);
            okno.ZamienNaPaxBox(element);
          }
        }

        // Each property is checked by its type: string properties get the text check and all
        // others the numeric check.
        foreach (Wlasciwosc wlasciwosc in element.ListaWlasciwosci)
        {
          if (wlasciwosc.Typ == TypWlasciwosci.Lancuch)
          {
            wlasciwosc.CheckWartoscWybrana();
          }
          else
          {
            wlasciwosc.CheckWartoscWybranaDouble();
          }
        }

        //Zrobienie SnapShota do Undo przed wstawieniem elementu
        ProjektService.undoOperation.TakeObrysSnapshot();

        // The property list is passed through a fresh WlasciwosciCtrl, and the list it returns
        // replaces the element's own list before insertion.
        WlasciwosciCtrl wlasciwosciNoweElementu = new WlasciwosciCtrl();
        wlasciwosciNoweElementu.SetListaWlasciwosci(okno.el.ListaWlasciwosci, true, false, false, okno.el.GetPrefix(), null);
        okno.el.ListaWlasciwosci = wlasciwosciNoweElementu.GetListaWlasciwosci();

        String[] _pola = null;
        // On failure, WstawElement fills blad and _pola by ref. The message is shown and the
        // method returns without redrawing or saving an undo step.
        if (!ProjektService.projekt.obrys.WstawElement(ref blad, ref _pola, odcinekAktywny.Symbol, okno.el, UIDAktywnegoElementu, odcinekAktywny.GetPrzedzialZajetosciDlaElementu(UIDAktywnegoElementu)))
        {
          ErrorService.WyswietlKomunikat(blad, _pola);
          return;
        }

        //Pole Rzedna nie powinno ulec zmianie
        if (odcinekAktywny.elementy.Count == 1 && element.Rzedna1 == 0)
        {
          // When the new element is the section's only element and its ordinate is 0, it is placed
          // by the ordinate on the right.
          element.miejsceWstawienia = MiejsceWstawienia.RzednaPoPrawej;
        }

        WyjatekPoprzeczkaDodatkowaWFurtce();

        SetActiveElement(okno.el.Symbol, okno.el.UID);

        // A new sliding gate gets its default head post. A new steel post resets the next gate if
        // that gate does not open left, and the previous gate if it does.
        if (okno.el is BramaPrzesuwna bramaPrzesuwna)
        {
          ZmienSlupCzolowyBramyPSnaDomyslny(bramaPrzesuwna);
        }
        else if (okno.el is SlupStalowy)
        {
          BramaPrzesuwna bramaWstawionaZaSlupem = odcinekAktywny.GetElementNastepnyRzedna(okno.el) as BramaPrzesuwna;
          if (bramaWstawionaZaSlupem != null)
          {
            if (!bramaWstawionaZaSlupem.KierunekOtwieraniaLewy())
            {
              ZmienSlupCzolowyBramyPSnaDomyslny(bramaWstawionaZaSlupem);
            }
          }

          BramaPrzesuwna bramaWstawionaPrzedSlupem = odcinekAktywny.GetElementPoprzedniRzedna(okno.el) as BramaPrzesuwna;
          if (bramaWstawionaPrzedSlupem != null)
          {
            if (bramaWstawionaPrzedSlupem.KierunekOtwieraniaLewy())
            {
              ZmienSlupCzolowyBramyPSnaDomyslny(bramaWstawionaPrzedSlupem);
            }
          }
        }

        // The neighbours by ordinate are looked up once and used by the two rules that follow.
        var elementPoprzedni = odcinekAktywny.GetElementPoprzedniRzedna(okno.el);
        var elementNastepny = odcinekAktywny.GetElementNastepnyRzedna(okno.el);

        // sprawdzenie czy przesło w furtce musi być poziome, Jest to WW furtki
        if (element is PortaLux
          && elementNastepny != null && elementNastepny is Furtka
          && element.GetWlasciwosc(NazwaWlasciwosciEnum.Lux_PSDWW) != null
          && element.GetWlasciwosc(NazwaWlasciwosciEnum.Lux_PSDWW).WartoscWybrana == WartosciWlasciwosciEnum.Lux_PSDWW_PLux226
          && elementNastepny.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor_PlaskiFurtkowy) != null)
        {
          // A PortaLux PLux226 followed by a wicket forces the wicket's flat pattern to
          // SolidJFurtką and marks the matching sum condition as met.
          elementNastepny.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor_PlaskiFurtkowy).WartoscWybrana = WartosciWlasciwosciEnum.Wzor_PlaskiFurtkowy_SolidJFurtką;
          elementNastepny.FastWayWarunekSpelniony(NazwaWlasciwosciEnum.Wzor_SumaPlaskaElementuStalowego_PSD, true);
        }

        // ustawianie domyślnej właściwości, gdy obok furtki jest słup murowany
        if (element is Furtka
          && ProjektService.projekt.SystemOgrodzen == TelmeRo.SystemOgrodzen.Stal
          && element.GetWlasciwosc(NazwaWlasciwosciEnum.BramaPrzesuwnaSMDomyslne) is Wlasciwosc bramaPrzesuwnaSMDomyslne)
        {
          if (elementPoprzedni is SlupMurowany
            || elementNastepny is SlupMurowany)
          {
            // The value is applied only if the property's list of allowed values contains it, so a
            // missing option leaves the choice unchanged.
            if (bramaPrzesuwnaSMDomyslne.listaWartosci.Any(r => r.NazwaAplikacyjna == WartosciWlasciwosciEnum.BramaPrzesuwnaSMDomyslny_436))
            {
              bramaPrzesuwnaSMDomyslne.WartoscWybrana = WartosciWlasciwosciEnum.BramaPrzesuwnaSMDomyslny_436;
            }
          }
        }

        if (okno.el is BramaPrzesuwna || okno.el is SlupStalowy)
        {
          KorektaDaszkaSlupaPrzyBramiePrzesuwnej(okno.el.UID);
        }

        if (okno.el is SlupMurowany)
        {
          // Stores the brick post's chosen properties as the defaults for its prefix.
          WlasciwosciService.saveDefaults(okno.el.GetPrefix(), okno.el.ListaWlasciwosci);
        }

        WlasciwosciCtrl.oknoWstawieniaSlupa = false;
        // Wickets, panels and other non-post elements take their minimum post cross-section from
        // the database.
        var elementNieSlup = element as ElementNieSlup;
        if (elementNieSlup != null)
        {
          // dla furtek, Przęseł Ogólnie trzeba uzupełnić MinimalnyPrzekrojSlupa, 
          element.MinimalnyPrzekrojSlupa = elementNieSlup.PrzekrojSlupaZBazyDanych();
        }

        // After insertion, every post is realigned to the line, post lengths and the universal
        // wicket direction are recomputed, and prices are filled before redrawing.
        ObslugaWrocDoLinii_WszystkieSlupy(odcinekAktywny.elementy, odcinekAktywny.WsuniecieOgrodzeniaPrzedzialy());
        UstawDlugosciSlupow(false, false, true);
        UstawKierunekFurtkiSystemUniwersalny(false);

        FillCenyElementu(okno.el);
        canvas.Focus();
        OdswiezRysunek();
        FillPanelSzczegoly();
        ProjektService.ZaszlyZmiany = true;

        //Pod warunkiem ze jest kliknięto Wstaw - Zrobienie SnapShota do Undo
        ProjektService.undoOperation.SaveObrys(true);
      }

      // Restored once the dialog has closed, whether or not Insert was clicked.
      WlasciwosciCtrl.PoWstawieniuElementuNaObrysie = true;
    }
  }
}
