/*
 * Applies follow-up rules after one Wlasciwosc of the edited element changes. WyjatkiSpecjalne
 * looks at which NazwaAplikacyjna changed and how: a new list choice (lancuchValueChanged) or a
 * numeric step (numericValueChanged). It then rewrites the WartoscWybrana, WartoscWybranaDouble,
 * ZakresOd/ZakresDo or WarunekSpelniony of dependent entries, reached through GetWlasciwosc or the
 * indexer, and usually calls OdswiezKontrolke so the shown control matches. The blocks run top to
 * bottom in one pass, so a later block sees what earlier ones wrote. Shared state comes from the
 * control's fields (prefixElementu, element, aktywnyElement, wersjaWlasciwosciDomyslne,
 * wersjaWstaw) and from ProjektService.projekt.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ObleTix;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.Podstawowe;
using TelmeRo.WlasciwosciClasses;

namespace TelmeRo.Controls
{
    /// <summary>
    /// Interaction logic for WlasciwosciCtrl.xaml
    /// </summary>
    public partial class WlasciwosciCtrl : UserControl
    {
        #region właściwości

        /// <summary>
        /// wl is the entry that just changed. lancuchValueChanged marks a change of its list value,
        /// and numericValueChanged carries the signed numeric step, with 0 meaning no step. Many
        /// blocks need one of these flags, but some run on every call for a matching entry: the
        /// Wysokosc/Szerokosc range caps, post sections, hinges, channel counts and WrocDoLinii.
        /// Nothing is returned; every effect is a write to shared Wlasciwosc objects, to element,
        /// or to the shown controls.
        /// </summary>
        private void WyjatkiSpecjalne(Wlasciwosc wl, bool lancuchValueChanged = false, double numericValueChanged = 0)
        {
            #region Szerekość elementu - dla pełnych wzorów domyślna

            // Runs only in default-properties mode, and only when Wzor or RodzajOgrodzenia is the
            // changed entry and has a chosen value. It proposes a default Szerokosc for the
            // element prefix.
            if (wersjaWlasciwosciDomyslne)
            {
                if ((wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wzor && wl.CzyJestWartoscWybrana()) ||
                    (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.RodzajOgrodzenia && wl.CzyJestWartoscWybrana()))
                {
                    // The first lookup always uses Wzor's chosen value, even when the change came
                    // from RodzajOgrodzenia. A result of -1 is treated by the checks below as "no
                    // default found".
                    int value = WlasciwosciService.GetSzerokoscDomyslna(prefixElementu, GetWlasciwosc(NazwaWlasciwosciEnum.Wzor).WartoscWybrana);
                    // The lookup is retried with RodzajOgrodzenia's value only when the changed
                    // entry holds SystemUniwersalny and the Wzor lookup gave -1. In every other
                    // case a -1 simply leaves Szerokosc untouched.
                    if (wl.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny && value == -1)
                    {
                        value = WlasciwosciService.GetSzerokoscDomyslna(
                            prefixElementu,
                            GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana);
                    }

                    // The default is written only when a Szerokosc entry exists and has no numeric
                    // value yet. A width the user already entered is never replaced here. Example:
                    // a lookup of 1500 on an empty width sets 1500, but a stored 1200 stays 1200.
                    if (value != -1 && this[NazwaWlasciwosciEnum.Szerokosc] != null &&
                        !this[NazwaWlasciwosciEnum.Szerokosc].CzyJestWartoscWybranaDouble())
                    {
                        this[NazwaWlasciwosciEnum.Szerokosc].WartoscWybranaDouble = value;
                        OdswiezKontrolke(this[NazwaWlasciwosciEnum.Szerokosc]);
                    }
                }
            }

            #endregion

            #region SposobOtwierania - zmiana zamka

            // Applies to two-leaf and sliding gates, and only on a list change of
            // SposobOtwierania. Zamek follows the opening mode: PodNaped gives Brak and Reczna
            // gives Ornamentowy. Any other mode leaves Zamek as it was, but its control is still
            // refreshed by name.
            if (((IsBramaDwuskrzydlowa() || IsBramaPrzesuwna()) && wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SposobOtwierania) && lancuchValueChanged)
            {
                Wlasciwosc zamek = GetWlasciwosc(NazwaWlasciwosciEnum.Zamek);
                if (zamek != null)
                {
                    if (wl.WartoscWybrana == WartosciWlasciwosciEnum.PodNaped)
                        zamek.SetWartoscWybranaLancuch(WartosciWlasciwosciEnum.Brak);
                    else if (wl.WartoscWybrana == WartosciWlasciwosciEnum.Reczna)
                        zamek.SetWartoscWybranaLancuch(WartosciWlasciwosciEnum.Ornamentowy);

                    OdswiezKontrolke(zamek.NazwaAplikacyjna);
                }
            }

            #endregion

            #region Ogrodzenie - Przekroje i daszki aluminiowe

            // Post sections and caps are recomputed through UstawPrzekrojeIDaszkiSlupow on every
            // call when the project system is not Aluminium. Under Aluminium this happens only
            // when Wzor exists and holds one of the five listed AL patterns. A missing Wzor under
            // Aluminium skips it.
            Wlasciwosc wlasciwoscWzor = GetWlasciwosc(NazwaWlasciwosciEnum.Wzor);
            if (ProjektService.projekt.SystemOgrodzen != SystemOgrodzen.Aluminium ||
                (wlasciwoscWzor != null && (wlasciwoscWzor.WartoscWybrana == WartosciWlasciwosciEnum.BerylAL ||
                     wlasciwoscWzor.WartoscWybrana == WartosciWlasciwosciEnum.TrawertynAL200 ||
                     wlasciwoscWzor.WartoscWybrana == WartosciWlasciwosciEnum.TrawertynAL400 ||
                     wlasciwoscWzor.WartoscWybrana == WartosciWlasciwosciEnum.MalachitAL100 ||
                     wlasciwoscWzor.WartoscWybrana == WartosciWlasciwosciEnum.MalachitAL140)))
            {
                UstawPrzekrojeIDaszkiSlupow(wl);
            }
            #endregion

            #region Ustawianie źródła przy bramach przesuwnych & dwuskrzydłowych zależne od właściwości zamek

            // This block has no lancuchValueChanged check, so any SposobOtwierania call reaches
            // it. It applies when either aktywnyElement or element is a BramaPrzesuwna or
            // BramaDwuskrzydlowa; a match on either one is enough.
            if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SposobOtwierania)
            {
                if (((aktywnyElement as BramaPrzesuwna) != null || (aktywnyElement as BramaDwuskrzydlowa) != null) ||
                    (element != null &&
                     ((element as BramaPrzesuwna) != null || (element as BramaDwuskrzydlowa) != null)))
                {
                    // The previous opening mode is kept as text in
                    // ApplicationSettings.poprzedniSposobOtwierania. Only the exact string form of
                    // Automatyczny matches here.
                    if (ApplicationSettings.poprzedniSposobOtwierania == WartosciWlasciwosciEnum.Automatyczny.ToString())
                    {
                        //klikneliśmy z powrotem na automatyczne po odklikaniu i ustawienia na "reczna"
                        //i mamy dostepny pod naped w spisie wartosci to ustawiamy pod naped i usuwamy zamek
                        if (!wl.listaWartosci.Where(r =>
                                r.NazwaAplikacyjna == WartosciWlasciwosciEnum.Automatyczny && r.WarunekSpelniony)
                            .Any())
                        {
                            // Reached only when no Automatyczny entry in wl's list has its
                            // condition met. The opening mode is then forced to PodNaped and Zamek
                            // to Brak. Zamek is refreshed through OdswiezKontrolkeBezBazy, not
                            // OdswiezKontrolke, and wl's own control is not refreshed in this
                            // block.
                            wl.WartoscWybrana = WartosciWlasciwosciEnum.PodNaped;
                            GetWlasciwosc(NazwaWlasciwosciEnum.Zamek).WartoscWybrana =
                                WartosciWlasciwosciEnum.Brak;
                            OdswiezKontrolkeBezBazy(NazwaWlasciwosciEnum.Zamek);
                        }
                    }
                }
            }

            #endregion

            #region Walidacaj na właściwasci z zależnościmi (mozna zrobic walidacje w xml)
            #region Właściwość główna SposóbOtwierania odpowiada za słupa prowadzącego i zakolczykowanie

            // Applies only to the sliding-gate prefix from BramaPrzesuwna.GetPrefixStatic(true).
            // Najazd is kept in line with the opening mode. Reczna with NajazdBoczny switches to
            // OdCzolaSlupa. Any non-Reczna mode with OdCzolaSlupa switches back to NajazdBoczny,
            // unless RodzajOgrodzenia is SystemUniwersalny.
            if (lancuchValueChanged && wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SposobOtwierania &&
                prefixElementu == BramaPrzesuwna.GetPrefixStatic(true))
            {
                Wlasciwosc sposobOtwierania = GetWlasciwosc(NazwaWlasciwosciEnum.SposobOtwierania);
                Wlasciwosc najazd = GetWlasciwosc(NazwaWlasciwosciEnum.Najazd);
                Wlasciwosc rodzajOgrodzenia = GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia);
                if (sposobOtwierania != null && najazd != null)
                {
                    if (sposobOtwierania.WartoscWybrana == WartosciWlasciwosciEnum.Reczna &&
                        najazd.WartoscWybrana == WartosciWlasciwosciEnum.NajazdBoczny)
                    {
                        najazd.SetWartoscWybranaLancuch(
                            WartosciWlasciwosciEnum.OdCzolaSlupa);
                    }

                    if (sposobOtwierania.WartoscWybrana != WartosciWlasciwosciEnum.Reczna &&
                        najazd.WartoscWybrana == WartosciWlasciwosciEnum.OdCzolaSlupa &&
                        rodzajOgrodzenia.WartoscWybrana != WartosciWlasciwosciEnum.SystemUniwersalny)
                    {
                        najazd.SetWartoscWybranaLancuch(
                            WartosciWlasciwosciEnum.NajazdBoczny);
                    }

                    // Najazd is refreshed whenever both entries exist, even when neither rule
                    // changed its value.
                    OdswiezKontrolke(najazd);
                }
            }
            #endregion
            #region Właściwość główna SposóbOtwierania odpowiada za słupa prowadzącego

            if (lancuchValueChanged && wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SposobOtwierania)
            {
                if (prefixElementu == BramaPrzesuwna.GetPrefixStatic(true) ||
                    prefixElementu == BramaDwuskrzydlowa.GetPrefixStatic(true))
                {
                    GetWlasciwosc(NazwaWlasciwosciEnum.SposobOtwierania);
                }
            }
            #endregion

            #region Właściwość główna IstnienieDodatkowychOtworów odpowiada za właściwosc DodatkoweOtwory

            // Applies only to the SlupStalowy prefix. A list change of IstnienieDodatkowychOtworow
            // sets DodatkoweOtwory to 1 for Tak and 0 for Nie; any other value leaves it. This
            // block refreshes no control, so the new count shows only after a later refresh.
            if (lancuchValueChanged && wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.IstnienieDodatkowychOtworow)
            {
                if (prefixElementu == SlupStalowy.GetPrefixStatic(true))
                {
                    Wlasciwosc istnienieDodatkowychOtworow =
                        GetWlasciwosc(NazwaWlasciwosciEnum.IstnienieDodatkowychOtworow);
                    if (istnienieDodatkowychOtworow != null)
                    {
                        Wlasciwosc dodatkoweOtwory =
                            GetWlasciwosc(NazwaWlasciwosciEnum.DodatkoweOtwory);
                        if (dodatkoweOtwory != null)
                        {
                            if (istnienieDodatkowychOtworow.WartoscWybrana == WartosciWlasciwosciEnum.Tak)
                            {
                                dodatkoweOtwory.WartoscWybranaDouble = 1;
                            }
                            else if (istnienieDodatkowychOtworow.WartoscWybrana == WartosciWlasciwosciEnum.Nie)
                            {
                                dodatkoweOtwory.WartoscWybranaDouble = 0;
                            }
                        }
                    }
                }
            }
            #endregion

            #region Właściwość główna Montaz wpływa na właściwosc Wysokosc

            // For a steel post, a Montaz change sets Wysokosc to the minimum length for that
            // mounting. It uses minDlugoscSlupaNaStopie when Stopa is chosen and
            // minDlugosSlupaWkopanego for every other mounting. A height the user entered before
            // is overwritten, even if it was above the minimum.
            if (lancuchValueChanged && wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Montaz)
            {
                if (IsSlupStalowy())
                {
                    Wlasciwosc wlWysokosc =
                        GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc);
                    if (wlWysokosc != null)
                    {
                        wlWysokosc.WartoscWybranaDouble = wl.WartoscWybrana == WartosciWlasciwosciEnum.Stopa
                            ? minDlugoscSlupaNaStopie
                            : minDlugosSlupaWkopanego;
                    }

                    OdswiezKontrolke(
                        GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc));
                }
            }
            #endregion

            #region Właściwość główna Skrzynka wpływa na właściwosci zależne: WysokoscSkrzynki oraz SzerokoscSkrzynki

            // A Skrzynka list change to anything but Inna resets WysokoscSkrzynki and
            // SzerokoscSkrzynki to the lower bound of their first range entry. Only entries of
            // Zakres type are reset. With Inna the values stay, but both controls are still
            // refreshed.
            if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Skrzynka && lancuchValueChanged)
            {
                if (wl.WartoscWybrana !=
                    WartosciWlasciwosciEnum.Inna) //tylko gdy nie jest zaznaczone za wartość inna
                {
                    Wlasciwosc wlasciwoscToFill = GetWlasciwosc(NazwaWlasciwosciEnum.WysokoscSkrzynki);
                    if (wlasciwoscToFill.Typ == TypWlasciwosci.Zakres)
                    {
                        // First() needs at least one entry in listaWartosci and throws
                        // InvalidOperationException on an empty list. Example: a first range of
                        // 100–400 gives 100.
                        wlasciwoscToFill.WartoscWybranaDouble = wlasciwoscToFill.listaWartosci.First().ZakresOd;
                    }

                    wlasciwoscToFill = GetWlasciwosc(NazwaWlasciwosciEnum.SzerokoscSkrzynki);
                    if (wlasciwoscToFill.Typ == TypWlasciwosci.Zakres)
                    {
                        wlasciwoscToFill.WartoscWybranaDouble = wlasciwoscToFill.listaWartosci.First().ZakresOd;
                    }
                }

                OdswiezKontrolke(GetWlasciwosc(NazwaWlasciwosciEnum.WysokoscSkrzynki));
                OdswiezKontrolke(GetWlasciwosc(NazwaWlasciwosciEnum.SzerokoscSkrzynki));
            }

            #endregion

            #region Właściwość główna WycięciePodSkrzynkę wpływa na właściwości zależne: WysokoscWyciecia, SzerokoscWyciecia oraz OdsuniecieOdRzednej0 
            // Tak fills WysokoscWyciecia, SzerokoscWyciecia and OdsuniecieOdRzednej0 from
            // GetWartoscDomyslnaDouble, whatever their type. Nie resets each Zakres-typed one to
            // its first ZakresOd. Any other value writes nothing, yet all three controls are
            // refreshed.
            if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.WycieciePodSkrzynke && lancuchValueChanged)
            {
                if (wl.WartoscWybrana ==
                    WartosciWlasciwosciEnum.Tak) //jeżeli tak to ustawimy proponowane wartości
                {

                    Wlasciwosc wlasciwoscToFill = GetWlasciwosc(NazwaWlasciwosciEnum.WysokoscWyciecia);
                    wlasciwoscToFill.WartoscWybranaDouble = wlasciwoscToFill.GetWartoscDomyslnaDouble();

                    wlasciwoscToFill = GetWlasciwosc(NazwaWlasciwosciEnum.SzerokoscWyciecia);
                    wlasciwoscToFill.WartoscWybranaDouble = wlasciwoscToFill.GetWartoscDomyslnaDouble();

                    wlasciwoscToFill = GetWlasciwosc(NazwaWlasciwosciEnum.OdsuniecieOdRzednej0);
                    wlasciwoscToFill.WartoscWybranaDouble = wlasciwoscToFill.GetWartoscDomyslnaDouble();
                }
                else if (wl.WartoscWybrana == WartosciWlasciwosciEnum.Nie) //jeżeli nie to ustawimy wartości minimalne
                {
                    Wlasciwosc wlasciwoscToFill = GetWlasciwosc(NazwaWlasciwosciEnum.WysokoscWyciecia);
                    if (wlasciwoscToFill.Typ == TypWlasciwosci.Zakres)
                    {
                        wlasciwoscToFill.WartoscWybranaDouble = wlasciwoscToFill.listaWartosci.First().ZakresOd;
                    }

                    wlasciwoscToFill = GetWlasciwosc(NazwaWlasciwosciEnum.SzerokoscWyciecia);
                    if (wlasciwoscToFill.Typ == TypWlasciwosci.Zakres)
                    {
                        wlasciwoscToFill.WartoscWybranaDouble = wlasciwoscToFill.listaWartosci.First().ZakresOd;
                    }

                    wlasciwoscToFill = GetWlasciwosc(NazwaWlasciwosciEnum.OdsuniecieOdRzednej0);
                    if (wlasciwoscToFill.Typ == TypWlasciwosci.Zakres)
                    {
                        wlasciwoscToFill.WartoscWybranaDouble = wlasciwoscToFill.listaWartosci.First().ZakresOd;
                    }
                }

                OdswiezKontrolke(GetWlasciwosc(NazwaWlasciwosciEnum.WysokoscWyciecia));
                OdswiezKontrolke(GetWlasciwosc(NazwaWlasciwosciEnum.SzerokoscWyciecia));
                OdswiezKontrolke(GetWlasciwosc(NazwaWlasciwosciEnum.OdsuniecieOdRzednej0));
            }
            #endregion

            #region Właściwość główna Wysokosc aktualizuje zakres WysokoscWyciecia
            // Any call for Wysokosc, whether a list change, a numeric step or neither, caps
            // WysokoscWyciecia. The upper bound of its first range entry becomes the height
            // truncated to int, so 1850.7 gives 1850. Only the bound changes; the selected value
            // is not clamped here.
            if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wysokosc)
            {
                Wlasciwosc wlTemp = GetWlasciwosc(NazwaWlasciwosciEnum.WysokoscWyciecia);
                if (wlTemp != null)
                {
                    // Indexing [0] needs a non-empty range list; an empty one throws
                    // ArgumentOutOfRangeException.
                    wlTemp.listaWartosci[0].ZakresDo = (int)wl.WartoscWybranaDouble;
                    OdswiezKontrolke(wlTemp);
                }
            }
            #endregion

            // Szerokosc gets the same treatment. The first-range upper bound of both
            // SzerokoscWyciecia and OdsuniecieOdRzednej0 follows the truncated width, and each is
            // refreshed only if it exists.
            if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Szerokosc)
            {
                Wlasciwosc wlTemp = GetWlasciwosc(NazwaWlasciwosciEnum.SzerokoscWyciecia);
                if (wlTemp != null)
                {
                    wlTemp.listaWartosci[0].ZakresDo = (int)wl.WartoscWybranaDouble;
                    OdswiezKontrolke(wlTemp);
                }

                wlTemp = GetWlasciwosc(NazwaWlasciwosciEnum.OdsuniecieOdRzednej0);
                if (wlTemp != null)
                {
                    wlTemp.listaWartosci[0].ZakresDo = (int)wl.WartoscWybranaDouble;
                    OdswiezKontrolke(wlTemp);
                }
            }

            #region Przęsło - glębokość wkopania podmurówki w zależności od wysokości murka
            // For a span (IsPrzeslo), a numeric Wysokosc step moves GlebokoscWkopaniaPodmurowki by
            // the same signed amount. It applies only when RodzajOgrodzenia is not
            // SystemUniwersalny, and a call with no step (0) does nothing.
            if (IsPrzeslo() &&
                wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wysokosc &&
                (numericValueChanged != 0) &&
                (GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana !=
                 WartosciWlasciwosciEnum.SystemUniwersalny))
            {
                Wlasciwosc wlGlWkopaniaPodmurowki =
                    GetWlasciwosc(NazwaWlasciwosciEnum.GlebokoscWkopaniaPodmurowki);
                if (wlGlWkopaniaPodmurowki != null)
                {
                    // A throwaway Przeslo is given this control's listaWlasciwosci.
                    // WysokoscPodmurowki is then computed from the values being edited now, not
                    // from a stored element.
                    var przeslo = new Przeslo() { ListaWlasciwosci = this.listaWlasciwosci };
                    double wysokoscPodmurowki = przeslo.WysokoscPodmurowki();
                    // The step is applied only if the new depth stays within 0 and the base
                    // height, inclusive; otherwise the depth is left as is rather than clamped.
                    // Example: depth 100, base 200, step +50 gives 150. Step +120 gives 220, which
                    // is rejected, so the depth stays 100.
                    if (wlGlWkopaniaPodmurowki.WartoscWybranaDouble + numericValueChanged <= wysokoscPodmurowki && wlGlWkopaniaPodmurowki.WartoscWybranaDouble + numericValueChanged >= 0)
                    {
                        wlGlWkopaniaPodmurowki.WartoscWybranaDouble += numericValueChanged;
                        OdswiezKontrolke(wlGlWkopaniaPodmurowki);
                    }
                }
            }
            #endregion
            #region Ustawienie klamki zelezona podmiana domyslnoczny otwierany od srodka
            // For a wicket (IsFurtka), a list change of SposobOtwierania picks Klamka.
            // Elektrozaczep gives PochwytPochwyt under NOFpionowe and Antaba under NOFpoziome, and
            // Reczna gives KlamkaKlamka. Elektrozaczep with any other RodzajOgrodzenia keeps the
            // current Klamka, which is still refreshed.
            if (lancuchValueChanged && wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SposobOtwierania && IsFurtka())
            {
                var wlNof = GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia);
                Wlasciwosc wlKlamka = GetWlasciwosc(NazwaWlasciwosciEnum.Klamka);
                if (wlKlamka != null)
                {
                    if (wl.WartoscWybrana == WartosciWlasciwosciEnum.Elektrozaczep &&
                        (wlNof.WartoscWybrana == WartosciWlasciwosciEnum.NOFpionowe))
                    {
                        wlKlamka.WartoscWybrana = WartosciWlasciwosciEnum.PochwytPochwyt;
                    }
                    else if (wl.WartoscWybrana == WartosciWlasciwosciEnum.Elektrozaczep &&
                             (wlNof.WartoscWybrana == WartosciWlasciwosciEnum.NOFpoziome))
                    {
                        wlKlamka.WartoscWybrana = WartosciWlasciwosciEnum.Antaba;
                    }
                    else if (wl.WartoscWybrana == WartosciWlasciwosciEnum.Reczna)
                    {
                        wlKlamka.WartoscWybrana = WartosciWlasciwosciEnum.KlamkaKlamka;
                    }

                    OdswiezKontrolke(wlKlamka);
                }
            }
            #endregion
            #endregion
            #region Dopasowywowanie wartości do ogrodzenia
            #region obsługa właściwości SlupNajazdowyWysokość, SlupNajazdowyWysokoscGrunt oraz SlupNajazdowyMontaz

            // For a sliding gate that has a Naped entry, changes of Wysokosc, Szerokosc,
            // SposobOtwierania or SkrzydloCzynneSzerokosc make Naped re-pick its value from its
            // list through SetWartoscWybranaFromListaWartosci. This happens whatever the kind of
            // change, with no refresh here.
            if ((IsBramaPrzesuwna()) &&
                GetWlasciwosc(NazwaWlasciwosciEnum.Naped) != null)
            {
                if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wysokosc ||
                    wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Szerokosc ||
                    wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SposobOtwierania ||
                    wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SkrzydloCzynneSzerokosc)
                    GetWlasciwosc(NazwaWlasciwosciEnum.Naped)?.SetWartoscWybranaFromListaWartosci();
            }

            #endregion
            #region Bramy przesuwne - słup prowadzący
            // On a sliding gate, list changes of SposobOtwierania, RodzajOgrodzenia or Wzor
            // recompute the guide post through ZmianaSlupaProwadzacego. Numeric steps never reach
            // it.
            if ((IsBramaPrzesuwna()))
            {
                if (lancuchValueChanged)
                {
                    if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SposobOtwierania ||
                        wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.RodzajOgrodzenia ||
                        wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wzor)
                    {
                        ZmianaSlupaProwadzacego();                    
                    }
                }
            }
            #endregion
            #region Bramy przesuwne - zakończenie słupa prowadzącego
            // After a SposobOtwierania list change on a sliding gate, SlupProwadzacyZakonczenie
            // becomes LED for Automatyczny and D2Koperta for every other mode. This runs before
            // the LED colour block further down, which reads the value written here.
            if ((IsBramaPrzesuwna()) && lancuchValueChanged && wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SposobOtwierania)
            {
                var wlSposobOtwierania = GetWlasciwosc(NazwaWlasciwosciEnum.SposobOtwierania);
                Wlasciwosc wlKolorZakonczeniaSlupaProwadzacego = GetWlasciwosc(NazwaWlasciwosciEnum.SlupProwadzacyZakonczenie);
                if (wlKolorZakonczeniaSlupaProwadzacego != null)
                {
                    if (wlSposobOtwierania.WartoscWybrana == WartosciWlasciwosciEnum.Automatyczny)
                    {
                        wlKolorZakonczeniaSlupaProwadzacego.WartoscWybrana =
                            WartosciWlasciwosciEnum.LED;
                    }
                    else
                    {
                        wlKolorZakonczeniaSlupaProwadzacego.WartoscWybrana = WartosciWlasciwosciEnum.D2Koperta;
                    }
                    OdswiezKontrolke(wlKolorZakonczeniaSlupaProwadzacego);
                }
                // Najazd is set again here, with no prefix check: NajazdBoczny for any non-Reczna
                // mode and OdCzolaSlupa for Reczna, except under SystemUniwersalny, where it is
                // kept. Because it runs after the prefix-gated Najazd rule above, its outcome is
                // what remains for a sliding gate.
                var wlNajazd = GetWlasciwosc(NazwaWlasciwosciEnum.Najazd);
                if (wlNajazd != null)
                {
                    if (GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana !=
                        WartosciWlasciwosciEnum.SystemUniwersalny)
                    {
                        if (wlSposobOtwierania.WartoscWybrana != WartosciWlasciwosciEnum.Reczna)
                        {
                            wlNajazd.WartoscWybrana = WartosciWlasciwosciEnum.NajazdBoczny;
                        }
                        else
                        {
                            wlNajazd.WartoscWybrana = WartosciWlasciwosciEnum.OdCzolaSlupa;
                        }
                    }

                    OdswiezKontrolke(wlNajazd);
                }
            }
            #endregion
            #region obsługa właściwości Slup najazdowy

            // Needs a placed element on a sliding gate and a RodzajOgrodzenia other than
            // SystemUniwersalny. The SlupNajazdowy options depend on the neighbour on the odcinek:
            // the next element for left opening, the previous one for right. A SlupMurowany
            // neighbour enables every option; otherwise every option except Brak is disabled.
            if (IsBramaPrzesuwna() && element != null)
            {
                Wlasciwosc wlRodzajOgrod = GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia);
                Wlasciwosc wlSlupNajazdowy = GetWlasciwosc(NazwaWlasciwosciEnum.SlupNajazdowy);
                if (wlSlupNajazdowy != null && wlRodzajOgrod.WartoscWybrana != WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    if (((BramaPrzesuwna)(element)).KierunekOtwieraniaLewy())
                    {
                        if ((odcinek.GetElementNastepny(element) as SlupMurowany) != null)
                        {
                            wlSlupNajazdowy.listaWartosci.ForEach(r => r.WarunekSpelniony = true);
                        }
                        else
                        {
                            wlSlupNajazdowy.listaWartosci.FindAll(r => r.NazwaAplikacyjna != WartosciWlasciwosciEnum.Brak)
                                .ForEach(r => r.WarunekSpelniony = false);
                        }
                    }
                    else if (((BramaPrzesuwna)(element)).KierunekOtwieraniaPrawy())
                    {
                        if ((odcinek.GetElementPoprzedni(element) as SlupMurowany) != null)
                        {
                            wlSlupNajazdowy.listaWartosci.ForEach(r => r.WarunekSpelniony = true);
                        }
                        else
                        {
                            wlSlupNajazdowy.listaWartosci.FindAll(r => r.NazwaAplikacyjna != WartosciWlasciwosciEnum.Brak)
                                .ForEach(r => r.WarunekSpelniony = false);
                        }
                    }

                    Wlasciwosc wlSlupNajazdowyWysokosc = GetWlasciwosc(NazwaWlasciwosciEnum.SlupNajazdowyWysokosc);
                    // element.Copy() supplies a scratch gate. The real element is not changed by
                    // the post-length queries below.
                    Element tempElement = element.Copy();
                    // The extra post's height is recomputed only when a post is chosen (not Brak).
                    // The change must also come from SlupNajazdowyMontaz, SlupNajazdowyWysokosc or
                    // Wysokosc.
                    if (wlSlupNajazdowy.WartoscWybrana != WartosciWlasciwosciEnum.Brak)
                    {
                        if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SlupNajazdowyMontaz ||
                            wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SlupNajazdowyWysokosc ||
                            wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wysokosc)
                        {
                            // The scratch gate is given the live listaWlasciwosci. Its extra post,
                            // and the minimum length derived from it, then reflect the values
                            // being edited. A null post object skips the rest.
                            tempElement.ListaWlasciwosci = listaWlasciwosci;
                            SlupStalowy obiektSlupa =
                                ((BramaPrzesuwna)(tempElement)).GetObiektDodatkowegoSlupaNajazdowego().dodatkowySlupNajazdowy;
                            if (obiektSlupa != null)
                            {
                                // A Montaz change is copied onto the post object first.
                                // MinDlugoscSlupa below then computes the minimum for the newly
                                // chosen mounting, not the old one.
                                if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SlupNajazdowyMontaz)
                                {
                                    obiektSlupa.GetWlasciwosc(NazwaWlasciwosciEnum.Montaz).WartoscWybrana =
                                        wl.WartoscWybrana;
                                }

                                // The gate goes into the first argument of MinDlugoscSlupa for
                                // left opening and into the third for right opening, with null in
                                // the other slot. The branch follows the real element's direction,
                                // not the copy's.
                                if (((BramaPrzesuwna)(element)).KierunekOtwieraniaLewy())
                                {
                                    // A height below the minimum is raised to it. A Montaz or
                                    // Wysokosc change sets it to the minimum even when it is
                                    // higher. Example: minimum 2200 and stored 2500: a
                                    // SlupNajazdowyWysokosc edit keeps 2500, but a Wysokosc edit
                                    // resets it to 2200.
                                    if (wlSlupNajazdowyWysokosc.WartoscWybranaDouble <
                                        SlupStalowy.MinDlugoscSlupa((BramaPrzesuwna)tempElement, obiektSlupa, null) ||
                                        wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SlupNajazdowyMontaz ||
                                        wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wysokosc)
                                    {
                                        wlSlupNajazdowyWysokosc.WartoscWybranaDouble =
                                            SlupStalowy.MinDlugoscSlupa((BramaPrzesuwna)tempElement, obiektSlupa, null);
                                    }
                                }
                                else
                                {
                                    if (wlSlupNajazdowyWysokosc.WartoscWybranaDouble <
                                        SlupStalowy.MinDlugoscSlupa(null, obiektSlupa, (BramaPrzesuwna)tempElement) ||
                                        wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SlupNajazdowyMontaz ||
                                        wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wysokosc)
                                    {
                                        wlSlupNajazdowyWysokosc.WartoscWybranaDouble =
                                            SlupStalowy.MinDlugoscSlupa(null, obiektSlupa, (BramaPrzesuwna)tempElement);
                                    }
                                }

                                OdswiezKontrolke(wlSlupNajazdowyWysokosc);
                            }

                        }
                    }
                }

            }

            #endregion
            #region obsługa przycisków DrzwiPrzesuwneSterowaniePoczatek oraz DrzwiPrzesuwneSterowanieKoniec znajdujących się we wrotach

            // For a sliding gate, on a list change or in wersjaWstaw mode, a change of
            // SlupProwadzacyZakonczenie or SposobOtwierania picks the guide-post LED colour. It
            // does so only when the end cap holds LED. The variable drzwiPrzesuwneSterowanieKoniec
            // holds the SlupProwadzacyZakonczenie entry.
            if (IsBramaPrzesuwna())
            {
                if (lancuchValueChanged || wersjaWstaw)
                {
                    if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SlupProwadzacyZakonczenie ||
                        wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SposobOtwierania)
                    {
                        Wlasciwosc drzwiPrzesuwneSterowanieKoniec = GetWlasciwosc(NazwaWlasciwosciEnum.SlupProwadzacyZakonczenie);
                        Wlasciwosc sposobOtwierania = GetWlasciwosc(NazwaWlasciwosciEnum.SposobOtwierania);
                        Wlasciwosc slupProwadzacyKolor = GetWlasciwosc(NazwaWlasciwosciEnum.SlupProwadzacyKolorLed);

                        if (drzwiPrzesuwneSterowanieKoniec != null &&
                            drzwiPrzesuwneSterowanieKoniec.WartoscWybrana ==
                            WartosciWlasciwosciEnum.LED)
                        {
                            // Automatyczny forces Pomaranczowy whether or not its condition is
                            // met. Other modes try Pomaranczowy, then BialoPomaranczowy, and take
                            // the first whose condition is met. If neither is met the colour
                            // stays, and it is refreshed either way.
                            if (sposobOtwierania.WartoscWybrana == WartosciWlasciwosciEnum.Automatyczny)
                            {
                                slupProwadzacyKolor.WartoscWybrana = 
                                    WartosciWlasciwosciEnum.Pomaranczowy;
                            }
                            else if (slupProwadzacyKolor.SprawdzCzyDanaWartoscMaWarunekSpelniony(
                                WartosciWlasciwosciEnum.Pomaranczowy))
                            {
                                slupProwadzacyKolor.WartoscWybrana =
                                    WartosciWlasciwosciEnum.Pomaranczowy;
                            }
                            else if (slupProwadzacyKolor.SprawdzCzyDanaWartoscMaWarunekSpelniony(
                                WartosciWlasciwosciEnum.BialoPomaranczowy))
                            {
                                slupProwadzacyKolor.WartoscWybrana =
                                    WartosciWlasciwosciEnum.BialoPomaranczowy;
                            }

                            OdswiezKontrolke(slupProwadzacyKolor);
                        }
                    }
                }
            }
            #endregion

            #region obsługa uchwytu do mocowania w zależności od typu ogrodzenia
            // A RodzajOgrodzenia list change to NOFpoziome refreshes UchwytMontazowy here. The
            // else-if branch below then sets it to U6 and refreshes it again.
            if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.RodzajOgrodzenia && lancuchValueChanged &&
                wl.WartoscWybrana == WartosciWlasciwosciEnum.NOFpoziome)
            {
                Wlasciwosc wlUchwytMontazowy = GetWlasciwosc(NazwaWlasciwosciEnum.UchwytMontazowy);
                if (wlUchwytMontazowy != null)
                {
                    OdswiezKontrolke(wlUchwytMontazowy);
                }
            }

            // NOFpionowe sets UchwytMontazowy to U2. Unlike the NOFpoziome branch, there is no
            // recursive call and no LuzMontazowy reset.
            if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.RodzajOgrodzenia && lancuchValueChanged &&
                wl.WartoscWybrana == WartosciWlasciwosciEnum.NOFpionowe)
            {
                Wlasciwosc wlUchwytMontazowy = GetWlasciwosc(NazwaWlasciwosciEnum.UchwytMontazowy);
                if (wlUchwytMontazowy != null)
                {
                    wlUchwytMontazowy.WartoscWybrana = WartosciWlasciwosciEnum.U2;

                    OdswiezKontrolke(wlUchwytMontazowy);
                }
            }
            else if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.RodzajOgrodzenia && lancuchValueChanged &&
                     wl.WartoscWybrana == WartosciWlasciwosciEnum.NOFpoziome)
            {
                Wlasciwosc wlUchwytMontazowy = GetWlasciwosc(NazwaWlasciwosciEnum.UchwytMontazowy);
                if (wlUchwytMontazowy != null)
                {
                    // NOFpoziome sets U6 and then re-enters WyjatkiSpecjalne for UchwytMontazowy
                    // as a list change. That runs the whole method again, including the gap/width
                    // fitting block further down, before this call continues.
                    wlUchwytMontazowy.WartoscWybrana = WartosciWlasciwosciEnum.U6;
                    OdswiezKontrolke(wlUchwytMontazowy);
                    WyjatkiSpecjalne(GetWlasciwosc(NazwaWlasciwosciEnum.UchwytMontazowy), true);
                }

                // LuzMontazowy is then reset to its default. This overwrites the gap that the
                // recursive fitting just wrote, while the fitted Szerokosc stays.
                Wlasciwosc wlLuzMontazowy = GetWlasciwosc(NazwaWlasciwosciEnum.LuzMontazowy);
                if (wlLuzMontazowy != null)
                {
                    double poprzedniaWartoscLuz = wlLuzMontazowy.WartoscWybranaDouble;
                    // TryParse writes straight into the WartoscWybranaDouble field and writes 0
                    // when parsing fails. The saved previous value is then put back. Example: a
                    // default of "15" gives 15, while unparsable text keeps the old gap. Parsing
                    // uses the current culture.
                    if (!double.TryParse(wlLuzMontazowy.WartoscDomyslna,
                            out wlLuzMontazowy.WartoscWybranaDouble))
                    {
                        wlLuzMontazowy.WartoscWybranaDouble = poprzedniaWartoscLuz;
                    }
                }
            }
            #endregion
            #region Obsługa kierunku otwierania furtki w zależności od wzory
            // For a wicket, a KierunekOtwierania change (a list change or wersjaWstaw) adjusts
            // TypMontazu when the Wzor enum name starts with "Sodalit", ignoring case. LPO and PPO
            // select Zawiasy180; every other direction selects Zawiasy90. Each is chosen only if
            // that option's condition is met, and nothing changes otherwise.
            if (IsFurtka() && wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.KierunekOtwierania)
            {
                if (lancuchValueChanged || wersjaWstaw)
                {
                    Wlasciwosc wlTypMontazu = GetWlasciwosc(NazwaWlasciwosciEnum.TypMontazu);
                    var wybranyWzor = GetWlasciwosc(NazwaWlasciwosciEnum.Wzor).WartoscWybrana;
                    if (wybranyWzor.ToString().IndexOf("Sodalit", StringComparison.OrdinalIgnoreCase) == 0 && wlTypMontazu != null)
                    {
                        if (wl.WartoscWybrana == WartosciWlasciwosciEnum.LPO ||
                            wl.WartoscWybrana == WartosciWlasciwosciEnum.PPO)
                        {
                            if (wlTypMontazu.listaWartosci.Find(r => r.NazwaAplikacyjna == WartosciWlasciwosciEnum.Zawiasy180)
                                .WarunekSpelniony)
                            {
                                wlTypMontazu.WartoscWybrana = WartosciWlasciwosciEnum.Zawiasy180;
                                OdswiezKontrolke(wlTypMontazu);
                            }
                        }
                        else if (wlTypMontazu.listaWartosci.Find(r => r.NazwaAplikacyjna == WartosciWlasciwosciEnum.Zawiasy90)
                            .WarunekSpelniony)
                        {
                            wlTypMontazu.WartoscWybrana = WartosciWlasciwosciEnum.Zawiasy90;
                            OdswiezKontrolke(wlTypMontazu);
                        }
                    }
                }
            }
            #endregion
            #region Dopasowywanie przekrojow wypelnienia - slup na KWARC
            // Only for the prefix "E". Either a Wzor list change under NOFpionowe or a
            // WariantWypelnienia change to _25x25_15x15 selects U2 as UchwytMontazowy. This
            // happens only while U2's condition is met.
            if (prefixElementu == "E")
            {
                if ((wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wzor && lancuchValueChanged && GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana == WartosciWlasciwosciEnum.NOFpionowe) ||
                    (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.WariantWypelnienia && lancuchValueChanged && wl.WartoscWybrana == WartosciWlasciwosciEnum._25x25_15x15))
                {
                    var wlUchwytMontazowy = GetWlasciwosc(NazwaWlasciwosciEnum.UchwytMontazowy);
                    if (wlUchwytMontazowy != null)
                    {
                        if (wlUchwytMontazowy.listaWartosci.Find(r => r.NazwaAplikacyjna == WartosciWlasciwosciEnum.U2).WarunekSpelniony)
                        {
                            wlUchwytMontazowy.WartoscWybrana = WartosciWlasciwosciEnum.U2;
                            OdswiezKontrolke(wlUchwytMontazowy);
                        }
                    }
                }
            }
            #endregion
            #region dopasowywanie luzu/szerokosci do wybranego uchwytu montazowego
            // A list change of UchwytMontazowy refits Szerokosc and LuzMontazowy to the gap range
            // currently in force. It also runs inside the recursive call made for NOFpoziome
            // above.
            if (lancuchValueChanged && wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.UchwytMontazowy)
            {
                var wlLuz = GetWlasciwosc(NazwaWlasciwosciEnum.LuzMontazowy);
                var wlSzerokosc = GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc);
                var wlRodzajOgrodzenia = GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia);
                var wlWzor = GetWlasciwosc(NazwaWlasciwosciEnum.Wzor);
                if (wlLuz != null)
                {
                    // Single needs exactly one LuzMontazowy entry with its condition met. Zero or
                    // several met entries throw InvalidOperationException.
                    var wlToEval = wlLuz.listaWartosci.Single(s => s.WarunekSpelniony);
                    var luz = wlLuz.WartoscWybranaDouble;
                    // A gap of 0 counts as unset and is replaced by the lower bound of the active
                    // range. Example: range 10–30 and gap 0 give 10.
                    if (luz == 0)
                        luz = wlToEval.ZakresOd;
                    // The opening is the width plus one gap on each side. DopasujJednoPrzeslo gets
                    // the doubled range bounds and the one-sided gap, and returns a fitted width
                    // and a total gap, which is halved back to a per-side value. Example: width
                    // 1000, gap 20 and range 10–30 give an opening of 1040 with bounds 20–60.
                    var szerokoscFurtki = wlSzerokosc.WartoscWybranaDouble + luz * 2;
                    var podzial = Odcinek.DopasujJednoPrzeslo(szerokoscFurtki, wlToEval.ZakresOd * 2, wlToEval.ZakresDo * 2,
                        luz);
                    // Under SystemUniwersalny the width is kept and only the gap takes the fitted
                    // value. Both controls are refreshed in either case.
                    if (wlRodzajOgrodzenia.WartoscWybrana != WartosciWlasciwosciEnum.SystemUniwersalny)
                    {
                        wlSzerokosc.WartoscWybranaDouble = podzial.szerokoscPrzesla;
                    }

                    wlLuz.WartoscWybranaDouble = podzial.luz / 2;
                    OdswiezKontrolke(wlLuz);
                    OdswiezKontrolke(wlSzerokosc);
                }
            }


            #endregion
            #region dopasowanie liczby potrzebnych kotew-uchwytów do wybranych wysokości
            // Applies only when kolekcjaZaleznosci lists UchwytMontazowyIlosc as depending on
            // Wysokosc. A Wysokosc change then sets the count to ZakresOd of the first range whose
            // condition is met. If none is met the count stays, and no control is refreshed here.
            if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wysokosc &&
                kolekcjaZaleznosci.ContainsKey(NazwaWlasciwosciEnum.Wysokosc) &&
                kolekcjaZaleznosci[NazwaWlasciwosciEnum.Wysokosc]
                .Contains(NazwaWlasciwosciEnum.UchwytMontazowyIlosc))
            {
                var wlUchwytIlosc = GetWlasciwosc(NazwaWlasciwosciEnum.UchwytMontazowyIlosc);
                if (wlUchwytIlosc.listaWartosci.Where(wart => wart.WarunekSpelniony).FirstOrDefault() != null)
                    wlUchwytIlosc.WartoscWybranaDouble = wlUchwytIlosc.listaWartosci
                        .Where(wart => wart.WarunekSpelniony).First().ZakresOd;
            }
            #endregion
            #region dopasowanie liczby potrzebnych kotew-wklejanych
            // Same pattern for KotwaWklejanaIlosc after a TypMontazu change: the count becomes
            // ZakresOd of the first met range. It is left unchanged if no range is met, and no
            // refresh follows.
            if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.TypMontazu &&
                kolekcjaZaleznosci.ContainsKey(NazwaWlasciwosciEnum.TypMontazu) &&
                kolekcjaZaleznosci[NazwaWlasciwosciEnum.TypMontazu]
                .Contains(
                    NazwaWlasciwosciEnum.KotwaWklejanaIlosc)) //ilość jest zależna od montazu - wlasciwość wiele wielu
            {
                var wlKotwaWklejanaIlosc = GetWlasciwosc(NazwaWlasciwosciEnum.KotwaWklejanaIlosc);
                if (wlKotwaWklejanaIlosc.listaWartosci.Where(wart => wart.WarunekSpelniony).FirstOrDefault() != null)
                    wlKotwaWklejanaIlosc.WartoscWybranaDouble = wlKotwaWklejanaIlosc.listaWartosci
                        .Where(wart => wart.WarunekSpelniony).First()
                        .ZakresOd;
            }
            #endregion
            #region bramy - obsluga skrzydla czynnego - szerokość mozliwa w zależności od wyboru bramy asymetrycznej

            // For a two-leaf gate that has SkrzydloCzynneSzerokosc, the allowed range of the
            // active leaf width is recomputed. Triggers are list changes of RodzajBramy or Wzor,
            // and nonzero numeric steps of Szerokosc or SkrzydloCzynneSzerokosc.
            if (IsBramaDwuskrzydlowa() && GetWlasciwosc(NazwaWlasciwosciEnum.SkrzydloCzynneSzerokosc) != null)
            {
                if ((lancuchValueChanged && wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.RodzajBramy) ||
                    (numericValueChanged != 0 && wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Szerokosc) ||
                    (lancuchValueChanged && wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wzor) ||
                    (numericValueChanged != 0 && wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SkrzydloCzynneSzerokosc))
                {
                    Wlasciwosc wlRodzajBramy = GetWlasciwosc(NazwaWlasciwosciEnum.RodzajBramy);
                    Wlasciwosc wlSzerokoscBramy = GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc);
                    Wlasciwosc wlSzerokoscSkrzydlaCzynnego =
                        GetWlasciwosc(NazwaWlasciwosciEnum.SkrzydloCzynneSzerokosc);
                    // The fixed 800 in minSystemowaSzerokoscSkrzydla is the lowest lower bound the
                    // active leaf can get. It is also subtracted from the gate width to give the
                    // asymmetric upper bound below.
                    int minSystemowaSzerokoscSkrzydla = 800;
                    double maksymalnaSzerokoscSkrzydlaDlaWzoru = 0;
                    // The per-pattern leaf maximum comes from the first met Szerokosc range. Its
                    // ZakresDo is halved for two leaves and used whole for Jednoskrzydlowa. If no
                    // range is met the maximum stays 0, and every upper bound below is then capped
                    // at 0.
                    if (GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc)
                        .listaWartosci.Any(w => w.WarunekSpelniony))
                    {
                        if (wlRodzajBramy.WartoscWybrana != WartosciWlasciwosciEnum.Jednoskrzydlowa)
                        {
                            maksymalnaSzerokoscSkrzydlaDlaWzoru =
                                GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc).listaWartosci.First(w => w.WarunekSpelniony)
                                    .ZakresDo / 2;
                        }
                        else
                        {
                            maksymalnaSzerokoscSkrzydlaDlaWzoru =
                                GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc).listaWartosci
                                    .First(w => w.WarunekSpelniony).ZakresDo;
                        }
                    }

                    double minimalnaSzerokoscSkrzydlaCzynnego = 0;
                    // Only Asymetryczna derives a minimum from the gate: the width left after the
                    // other leaf takes the pattern maximum. The minimum is then raised to at least
                    // 800. Example: gate 3000 with ranges up to 4000 gives a maximum of 2000 and a
                    // minimum of 1000. A 2500 gate gives 500, raised to 800.
                    if (wlRodzajBramy.WartoscWybrana == WartosciWlasciwosciEnum.Asymetryczna)
                    {
                        minimalnaSzerokoscSkrzydlaCzynnego =
                            wlSzerokoscBramy.WartoscWybranaDouble - maksymalnaSzerokoscSkrzydlaDlaWzoru;
                    }

                    //zakres min z systemu
                    if (minimalnaSzerokoscSkrzydlaCzynnego < minSystemowaSzerokoscSkrzydla)
                    {
                        minimalnaSzerokoscSkrzydlaCzynnego = minSystemowaSzerokoscSkrzydla;
                    }

                    int maksymalnaSzerokoscSkrzydla = (int)maksymalnaSzerokoscSkrzydlaDlaWzoru;


                    // Bounds and clamps are applied only for changes from Szerokosc, RodzajBramy
                    // or Wzor. A step of SkrzydloCzynneSzerokosc passes the outer check but
                    // changes nothing here.
                    if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Szerokosc ||
                        wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.RodzajBramy ||
                        wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wzor)
                    {
                        // The same bounds are written into every entry of the active leaf's list.
                        // The upper bound is the gate width minus 800 for Asymetryczna, the full
                        // width for Jednoskrzydlowa and half for Symetryczna, capped at the
                        // pattern maximum. Example: asymmetric 3000 gives 2200, capped to 2000, so
                        // the range is 1000–2000.
                        wlSzerokoscSkrzydlaCzynnego.listaWartosci.ForEach(w =>
                        {
                            // Any other RodzajBramy keeps the earlier pattern maximum as the upper
                            // bound. The value does not depend on w, so each pass of the loop
                            // computes the same bounds.
                            switch (wlRodzajBramy.WartoscWybrana)
                            {
                                case WartosciWlasciwosciEnum.Asymetryczna:
                                    maksymalnaSzerokoscSkrzydla =
                                        (int)wlSzerokoscBramy.GetWartoscWybranaDouble() - minSystemowaSzerokoscSkrzydla;
                                    break;
                                case WartosciWlasciwosciEnum.Jednoskrzydlowa:
                                    maksymalnaSzerokoscSkrzydla = (int)wlSzerokoscBramy.GetWartoscWybranaDouble();
                                    break;
                                case WartosciWlasciwosciEnum.Symetryczna:
                                    maksymalnaSzerokoscSkrzydla = (int)(wlSzerokoscBramy.GetWartoscWybranaDouble() / 2);
                                    break;

                            }

                            if (maksymalnaSzerokoscSkrzydla > maksymalnaSzerokoscSkrzydlaDlaWzoru)
                            {
                                maksymalnaSzerokoscSkrzydla = (int)maksymalnaSzerokoscSkrzydlaDlaWzoru;
                            }

                            w.ZakresOd = (int)minimalnaSzerokoscSkrzydlaCzynnego;
                            w.ZakresDo = maksymalnaSzerokoscSkrzydla;
                        });

                        // A RodzajBramy change resets the active width: 0 for anything but
                        // Asymetryczna, and the computed minimum for Asymetryczna. The clamps
                        // below still run, so a 0 is raised to at least 800.
                        if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.RodzajBramy)
                        {
                            if (wlRodzajBramy.WartoscWybrana != WartosciWlasciwosciEnum.Asymetryczna)
                            {
                                wlSzerokoscSkrzydlaCzynnego.WartoscWybranaDouble = 0;
                            }
                            else
                            {
                                wlSzerokoscSkrzydlaCzynnego.WartoscWybranaDouble = minimalnaSzerokoscSkrzydlaCzynnego;
                            }
                        }

                        //aktualnaZaznaczona wartość nadal nie spełnia zakresu
                        if (wlSzerokoscSkrzydlaCzynnego.WartoscWybranaDouble < minimalnaSzerokoscSkrzydlaCzynnego)
                        {
                            wlSzerokoscSkrzydlaCzynnego.WartoscWybranaDouble =
                                minimalnaSzerokoscSkrzydlaCzynnego;
                        }

                        if (wlSzerokoscSkrzydlaCzynnego.WartoscWybranaDouble > maksymalnaSzerokoscSkrzydla)
                        {
                            wlSzerokoscSkrzydlaCzynnego.WartoscWybranaDouble =
                                maksymalnaSzerokoscSkrzydla;
                        }

                        OdswiezKontrolke(GetWlasciwosc(NazwaWlasciwosciEnum.SkrzydloCzynneSzerokosc));
                    }
                }
            }

            #endregion

            #region Uaktualnienie wartości w zależności od panelu domofonu
            // A Domofon list change fills Panel and RodzajOdbiornika from a fixed four-case table.
            // Every case sets Panel to JedenPrzycisk and picks its own receiver. Other Domofon
            // values leave both unchanged. NumerDomu is refreshed whether or not Panel and
            // RodzajOdbiornika exist.
            if (lancuchValueChanged && wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Domofon)
            {
                Wlasciwosc wlPanel = GetWlasciwosc(NazwaWlasciwosciEnum.Panel);
                Wlasciwosc wlOdbiornik = GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOdbiornika);
                if (wlPanel != null && wlOdbiornik != null)
                {
                    switch (wl.WartoscWybrana)
                    {
                        case WartosciWlasciwosciEnum.ZestawZloty:
                            wlPanel.WartoscWybrana = WartosciWlasciwosciEnum.JedenPrzycisk;
                            wlOdbiornik.WartoscWybrana = WartosciWlasciwosciEnum.WideomonitorBialy7_0;
                            break;
                        case WartosciWlasciwosciEnum.ZestawSrebrny:
                            wlPanel.WartoscWybrana = WartosciWlasciwosciEnum.JedenPrzycisk;
                            wlOdbiornik.WartoscWybrana = WartosciWlasciwosciEnum.WideomonitorSluchawkowy4_0;
                            break;
                        case WartosciWlasciwosciEnum.ZestawBrazowy:
                            wlPanel.WartoscWybrana = WartosciWlasciwosciEnum.JedenPrzycisk;
                            wlOdbiornik.WartoscWybrana = WartosciWlasciwosciEnum.OdbiornikSluchawkowy;
                            break;
                        case WartosciWlasciwosciEnum.ZestawHikvision:
                            wlPanel.WartoscWybrana = WartosciWlasciwosciEnum.JedenPrzycisk;
                            wlOdbiornik.WartoscWybrana = WartosciWlasciwosciEnum.WideomonitorBialy7_0;
                            break;
                    }

                    OdswiezKontrolke(wlPanel);
                    OdswiezKontrolke(wlOdbiornik);

                }

                var wlNumerDomu = GetWlasciwosc(NazwaWlasciwosciEnum.NumerDomu);
                OdswiezKontrolke(wlNumerDomu);
            }
            #endregion
            #region Ustawienie przeswitu widocznego w tabeli w zależności od rodzaju dostępnej podmurówki
            // For a span, a RodzajPodmurowki list change sets Przeswit to a fixed 30 for any base
            // other than BezPodmurowki. For BezPodmurowki it goes back to its default through
            // GetWartoscDomyslnaDouble. Nothing happens when Przeswit is missing.
            if (IsPrzeslo() &&
                wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.RodzajPodmurowki && lancuchValueChanged)
            {
                if (GetWlasciwosc(NazwaWlasciwosciEnum.RodzajPodmurowki).WartoscWybrana !=
                    WartosciWlasciwosciEnum.BezPodmurowki)
                {
                    Wlasciwosc wlPrzeswit = GetWlasciwosc(NazwaWlasciwosciEnum.Przeswit);
                    if (wlPrzeswit != null)
                    {
                        wlPrzeswit.WartoscWybranaDouble = 30;
                        OdswiezKontrolke(GetWlasciwosc(NazwaWlasciwosciEnum.Przeswit));
                    }
                }
                else
                {
                    Wlasciwosc wlPrzeswit = GetWlasciwosc(NazwaWlasciwosciEnum.Przeswit);
                    if (wlPrzeswit != null)
                    {
                        wlPrzeswit.WartoscWybranaDouble = wlPrzeswit.GetWartoscDomyslnaDouble();
                        OdswiezKontrolke(GetWlasciwosc(NazwaWlasciwosciEnum.Przeswit));
                    }
                }
            }

            #endregion
            #region Rodzaje zawiasów
            // Hinge rules run on every call, whatever changed; UstawWlasciwoscZawiasWspawany
            // receives the changed entry and decides for itself.
            UstawWlasciwoscZawiasWspawany(wl);
            #endregion
            #region Sprawdzenie wąskości lub nieistnienia przęsla dla właściwości 'kolor ceowników' dla przęortego wzoru.
            // A Wzor list change on a placed element re-checks the posesja dimensions using that
            // element's own prefix.
            if ((wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wzor && element != null) && lancuchValueChanged)
            {
                SprawdzPoprawnoscNowychWymiarowPosesja(element.GetPrefix(), wl);
            }
            #endregion

            // A KolorCeownikow or RodzajOgrodzenia change decides whether IloscCeownikow is
            // editable and what it holds. Editability is kept in WarunekSpelniony of its first
            // range entry. Nothing happens when IloscCeownikow is missing.
            if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.KolorCeownikow ||
                wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.RodzajOgrodzenia)
            {
                var wlKolorCeownikow = GetWlasciwosc(NazwaWlasciwosciEnum.KolorCeownikow);
                var wlWzor = GetWlasciwosc(NazwaWlasciwosciEnum.Wzor);
                var wlKolor = GetWlasciwosc(NazwaWlasciwosciEnum.Kolor);
                var wlIloscCeownikow = GetWlasciwosc(NazwaWlasciwosciEnum.IloscCeownikow);

                if (wlIloscCeownikow != null)
                {
                    {
                        // Enabling path: the Wzor is in ListaWzorowKtoraPosiadaIloscProfili and a
                        // channel colour other than Brak is chosen. The entry is enabled and
                        // seeded only if it was disabled: 1 for Trawertyn, otherwise 2, with
                        // ZakresDo raised to at least 2. An already enabled entry keeps its count.
                        if (wlKolorCeownikow != null && wlWzor != null && wlKolor != null &&
                            GlobalneListy.ListaWzorowKtoraPosiadaIloscProfili.Contains(wlWzor.WartoscWybrana) &&
                            wlKolorCeownikow.WartoscWybrana != WartosciWlasciwosciEnum.Brak)
                        {
                            if (wlIloscCeownikow.listaWartosci.ElementAtOrDefault(0).WarunekSpelniony == false)
                            {
                                wlIloscCeownikow.listaWartosci.ElementAtOrDefault(0)
                                    .WarunekSpelniony = true;
                                if (wlWzor.WartoscWybrana ==
                                    WartosciWlasciwosciEnum.Trawertyn)
                                {
                                    wlIloscCeownikow.WartoscWybranaDouble = 1;
                                }
                                else
                                {
                                    if (wlIloscCeownikow.listaWartosci.ElementAtOrDefault(0).ZakresDo < 2)
                                        wlIloscCeownikow.listaWartosci.ElementAtOrDefault(0).ZakresDo = 2;
                                    wlIloscCeownikow.WartoscWybranaDouble = 2;
                                }
                            }
                        }
                        else
                        {
                            // wlWzor and wlKolorCeownikow are dereferenced here although the
                            // first condition allowed them to be null.
                            if (GlobalneListy.ListaWzorowONiezmiennejIloscProfiliCeownikow.Contains(
                                    wlWzor.WartoscWybrana) &&
                                wlKolorCeownikow.WartoscWybrana != WartosciWlasciwosciEnum.Brak &&
                                wlKolorCeownikow != wlKolor)
                            {
                                // Fixed-count patterns with a channel colour take the count from
                                // WartoscDomyslna and lock the entry. This happens only when there
                                // is an active element or the control is in default mode.
                                // int.Parse needs a plain integer string and throws
                                // FormatException otherwise.
                                if (this.aktywnyElement != null || wersjaWlasciwosciDomyslne)
                                {
                                    wlIloscCeownikow.WartoscWybranaDouble =
                                        int.Parse(wlIloscCeownikow.WartoscDomyslna);
                                    wlIloscCeownikow.listaWartosci.ElementAtOrDefault(0)
                                        .WarunekSpelniony = false;
                                }
                            }
                            else
                            {
                                // Every other case sets the count to 0 and disables the first
                                // entry, if one exists.
                                wlIloscCeownikow.WartoscWybranaDouble = 0;
                                if (wlIloscCeownikow.listaWartosci.Count > 0)
                                    wlIloscCeownikow.listaWartosci.ElementAtOrDefault(0)
                                        .WarunekSpelniony = false;
                            }

                            // When an element is active, its own IloscCeownikow entry is disabled
                            // too, so the edited list and aktywnyElement agree.
                            if (aktywnyElement != null)
                            {
                                if (wlIloscCeownikow.listaWartosci.Count > 0)
                                    aktywnyElement.GetWlasciwosc(NazwaWlasciwosciEnum.IloscCeownikow).listaWartosci
                                        .ElementAtOrDefault(0)
                                        .WarunekSpelniony = false;
                            }
                        }

                        if (aktywnyElement != null)
                        {
                            // The active element's placed instance is found on the active odcinek
                            // by UIDAktywnegoElementu. If that instance holds a positive count at
                            // or above its first ZakresDo, the ZakresDo is reset from the
                            // IloscCeownikow1 variable, provided that variable is an int.
                            Element elementNaObrysie = ProjektService.projekt.obrys.GetAktywnyOdcinek()
                                .GetElementUID(this.UIDAktywnegoElementu);
                            if (elementNaObrysie != null)
                            {
                                if (elementNaObrysie.GetWlasciwosc(NazwaWlasciwosciEnum.IloscCeownikow) != null)
                                {
                                    if (elementNaObrysie.GetWlasciwosc(NazwaWlasciwosciEnum.IloscCeownikow)
                                            .WartoscWybranaDouble > 0 &&
                                        elementNaObrysie.GetWlasciwosc(NazwaWlasciwosciEnum.IloscCeownikow).listaWartosci
                                            .ElementAtOrDefault(0).ZakresDo <=
                                        elementNaObrysie.GetWlasciwosc(NazwaWlasciwosciEnum.IloscCeownikow)
                                            .WartoscWybranaDouble)
                                    {
                                        if (elementNaObrysie.GetZmiennyElement(ZmienneElementy.IloscCeownikow1) is int)
                                            elementNaObrysie.GetWlasciwosc(NazwaWlasciwosciEnum.IloscCeownikow).listaWartosci
                                                .ElementAtOrDefault(0).ZakresDo =
                                                (int)elementNaObrysie.GetZmiennyElement(ZmienneElementy.IloscCeownikow1);
                                    }
                                }
                            }
                        }


                        this.OdswiezKontrolke(wlIloscCeownikow);
                        PrzywrocFocusWprowadzZmiany = true;
                    }
                }
            }

            // Changes of width, height, pattern, posesja height or either colour recompute the
            // maximum channel count from the built construction. This needs IloscCeownikow to
            // exist and a channel colour other than Brak that differs from the main Kolor.
            if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Szerokosc ||
                wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wysokosc ||
                wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wzor ||
                wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.WysokoscOgrodzeniaPosesja ||
                wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.KolorCeownikow ||
                wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Kolor)
            {
                var wlIloscCeownikow = GetWlasciwosc(NazwaWlasciwosciEnum.IloscCeownikow);

                var kolorCeownika = GetWlasciwosc(NazwaWlasciwosciEnum.KolorCeownikow);
                var kolor = GetWlasciwosc(NazwaWlasciwosciEnum.Kolor);
                if (wlIloscCeownikow != null)
                {
                    if (kolorCeownika.WartoscWybrana != WartosciWlasciwosciEnum.Brak &&
                        kolorCeownika.WartoscWybrana != kolor.WartoscWybrana)
                    {
                        var serwisOgrodzen = new ObleTix.SerwisOgrodzen();
                        // The computation uses a copy of aktywnyElement if there is one, otherwise
                        // element. In default mode with no active element, a new Przeslo replaces
                        // it for NOFpoziome, or for NOFpionowe with KWARC. If el ends up null, the
                        // block does nothing more.
                        var el = element;
                        if (aktywnyElement != null)
                            el = aktywnyElement.Copy();
                        else if (wersjaWlasciwosciDomyslne)
                        {
                            if (this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana ==
                                WartosciWlasciwosciEnum.NOFpoziome)
                            {
                                el = new Przeslo();
                            }
                            else if (this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana ==
                                     WartosciWlasciwosciEnum.NOFpionowe &&
                                     this.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor).WartoscWybrana ==
                                     WartosciWlasciwosciEnum.KWARC)
                            {
                                el = new Przeslo();
                            }
                        }


                        if (el != null)
                        {
                            // el receives the current list from GetListaWlasciwosci, so the
                            // construction reflects the edited values. Posesja dimensions are
                            // checked first, but only when the panel already has controls and
                            // Wysokosc exists.
                            el.ListaWlasciwosci = GetListaWlasciwosci();
                            if (PanelToFill.Children.Count > 0)
                            {
                                if (GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc) != null)
                                {
                                    SprawdzPoprawnoscNowychWymiarowPosesja(el.GetPrefix(), wl);
                                }
                            }

                            // SerwisOgrodzen builds the construction from el's drawing XML and
                            // pattern parser. Its ZmienneElementy are copied onto el and supply
                            // IloscCeownikow1 and IloscCeownikow2.
                            var elementKonstrukcji = serwisOgrodzen.GetElementKonstrukcji(el.ZwrocKonstruktorRysowaniaXML(),
                                el.GetWzorParser());

                            el.ZmienneElementy = elementKonstrukcji.ZmienneElementy;

                            // When IloscCeownikow1 is an int, the maximum is that value plus
                            // IloscCeownikow2 if that is also an int, and the selected count is
                            // clamped to it. Example: 3 and 2 give a maximum of 5, so a selected 7
                            // becomes 5.
                            if (el.GetZmiennyElement(ZmienneElementy.IloscCeownikow1) is int) //ilosc ceowników
                            {
                                wlIloscCeownikow.listaWartosci
                                    .ElementAtOrDefault(0).ZakresDo =
                                    (int)el.GetZmiennyElement(ZmienneElementy.IloscCeownikow1);

                                if (el.GetZmiennyElement(ZmienneElementy.IloscCeownikow2) is int)
                                    wlIloscCeownikow.listaWartosci.ElementAtOrDefault(0)
                                        .ZakresDo +=
                                        (int)el.GetZmiennyElement(ZmienneElementy.IloscCeownikow2);

                                if (wlIloscCeownikow.WartoscWybranaDouble >
                                    wlIloscCeownikow.listaWartosci.ElementAtOrDefault(0).ZakresDo)
                                {
                                    wlIloscCeownikow.WartoscWybranaDouble =
                                        wlIloscCeownikow
                                            .listaWartosci.ElementAtOrDefault(0).ZakresDo;
                                }

                                // For fixed-count patterns, the maximum also becomes the default
                                // and the selected count, passing through WartoscDomyslna as a
                                // string.
                                if (GlobalneListy.ListaWzorowONiezmiennejIloscProfiliCeownikow.Contains(
                                        this.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor).WartoscWybrana))
                                {
                                    wlIloscCeownikow.WartoscDomyslna = wlIloscCeownikow.listaWartosci
                                        .ElementAtOrDefault(0)
                                        .ZakresDo.ToString();
                                    wlIloscCeownikow.WartoscWybranaDouble =
                                        int.Parse(wlIloscCeownikow.WartoscDomyslna);
                                }

                                // A maximum of 0 disables the entry and sets the lower bound to 0;
                                // any other maximum gets a lower bound of 1. Both outcomes are
                                // mirrored onto aktywnyElement's IloscCeownikow when one is
                                // active.
                                if (wlIloscCeownikow.listaWartosci.ElementAtOrDefault(0).ZakresDo == 0)
                                {
                                    wlIloscCeownikow.listaWartosci.ElementAtOrDefault(0)
                                        .WarunekSpelniony = false;
                                    wlIloscCeownikow.listaWartosci.ElementAtOrDefault(0).ZakresOd = 0;
                                    if (aktywnyElement != null)
                                    {
                                        aktywnyElement.GetWlasciwosc(NazwaWlasciwosciEnum.IloscCeownikow)
                                            .listaWartosci.ElementAtOrDefault(0).WarunekSpelniony = false;
                                        aktywnyElement.GetWlasciwosc(NazwaWlasciwosciEnum.IloscCeownikow)
                                            .listaWartosci.ElementAtOrDefault(0).ZakresOd = 0;
                                    }
                                }
                                else
                                {
                                    wlIloscCeownikow.listaWartosci.ElementAtOrDefault(0).ZakresOd =
                                        1;
                                    if (aktywnyElement != null)
                                        aktywnyElement.GetWlasciwosc(NazwaWlasciwosciEnum.IloscCeownikow)
                                            .listaWartosci.ElementAtOrDefault(0).ZakresOd =
                                            1;
                                }

                                OdswiezKontrolke(wlIloscCeownikow);
                            }
                            else if (wlIloscCeownikow.listaWartosci.Count > 0)
                            {
                                // When IloscCeownikow1 is not an int, the range, default and count
                                // all become 0 and the entry is disabled. The same is done on
                                // aktywnyElement's entry, then the control is refreshed.
                                wlIloscCeownikow.listaWartosci.ElementAtOrDefault(0).ZakresOd = 0;
                                wlIloscCeownikow.listaWartosci.ElementAtOrDefault(0).ZakresDo = 0;
                                wlIloscCeownikow.WartoscDomyslna = wlIloscCeownikow.listaWartosci
                                    .ElementAtOrDefault(0)
                                    .ZakresDo.ToString();
                                wlIloscCeownikow.WartoscWybranaDouble =
                                    int.Parse(wlIloscCeownikow.WartoscDomyslna);
                                wlIloscCeownikow.listaWartosci.ElementAtOrDefault(0)
                                    .WarunekSpelniony = false;
                                if (aktywnyElement != null)
                                {
                                    aktywnyElement.GetWlasciwosc(NazwaWlasciwosciEnum.IloscCeownikow)
                                        .listaWartosci.ElementAtOrDefault(0).ZakresOd = 0;
                                    aktywnyElement.GetWlasciwosc(NazwaWlasciwosciEnum.IloscCeownikow)
                                        .listaWartosci.ElementAtOrDefault(0).ZakresDo = 0;
                                    aktywnyElement.GetWlasciwosc(NazwaWlasciwosciEnum.IloscCeownikow)
                                            .WartoscDomyslna =
                                        wlIloscCeownikow.listaWartosci.ElementAtOrDefault(0).ZakresDo
                                            .ToString();
                                    aktywnyElement.GetWlasciwosc(NazwaWlasciwosciEnum.IloscCeownikow)
                                            .WartoscWybranaDouble =
                                        int.Parse(aktywnyElement.GetWlasciwosc(
                                                NazwaWlasciwosciEnum.IloscCeownikow)
                                            .WartoscDomyslna);

                                    aktywnyElement.GetWlasciwosc(NazwaWlasciwosciEnum.IloscCeownikow)
                                            .listaWartosci.ElementAtOrDefault(0)
                                            .WarunekSpelniony =
                                        false;
                                }

                                OdswiezKontrolke(wlIloscCeownikow);
                            }
                        }
                    }
                }
            }
            #endregion

            #region Pax - Box
            // For a PaxBox element, choosing SzyfratorJedenPrzycisk as Panel sets Szyfrator to
            // Nie. The comparison with true makes a null element skip the block.
            if (lancuchValueChanged)
            {
                if (element?.IsPaxBox()==true && wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Panel && wl.WartoscWybrana == WartosciWlasciwosciEnum.SzyfratorJedenPrzycisk)
                {
                    Wlasciwosc wlSzyfrator = GetWlasciwosc(NazwaWlasciwosciEnum.Szyfrator);
                    wlSzyfrator.WartoscWybrana = WartosciWlasciwosciEnum.Nie;
                    OdswiezKontrolke(wlSzyfrator);
                }

            }


            #endregion
            #region przeslo dodatkowe Wroc do linii
            // WrocDoLinii or ObsluzWrocDoLinii set to Tak give element an extra Przeslo and
            // SlupStalowy, each created only if missing and filled with project defaults. Any
            // other value removes both. Nothing happens when element is null.
            if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.WrocDoLinii || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.ObsluzWrocDoLinii)
            {
                if (element != null)
                {
                    if (wl.WartoscWybrana == WartosciWlasciwosciEnum.Tak)
                    {
                        if (element.DodatkowePrzeslo == null)
                        {
                            element.DodatkowePrzeslo = new Przeslo();
                            ProjektService.projekt.obrys.FillWithDefaults(element.DodatkowePrzeslo);
                        }

                        if (element.DodatkoweSlup == null)
                        {
                            element.DodatkoweSlup = new SlupStalowy();
                            ProjektService.projekt.obrys.FillWithDefaults(element.DodatkoweSlup);

                            // KorektaWlasciwosciDlaDodatkowychElementow runs only when the extra
                            // post is newly created, after both extras are filled with defaults.
                            // Existing extras are not corrected again.
                            KorektaWlasciwosciDlaDodatkowychElementow(element);
                        }
                    }
                    else
                    {
                        if (element.DodatkowePrzeslo != null || element.DodatkoweSlup != null)
                        {
                            element.DodatkowePrzeslo = null;
                            element.DodatkoweSlup = null;
                        }
                    }
                }
            }
            #endregion

            #region przeslo dodatkowe Wroc do linii - obsluga dodatkowego zaznaczenia
            if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.WrocDoLinii || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.ObsluzWrocDoLinii)
            {
                if (element != null && wl.WartoscWybrana == WartosciWlasciwosciEnum.Nie)
                {
                    if (element.DodatkowePrzeslo != null || element.DodatkoweSlup != null)
                    {
                        element.DodatkowePrzeslo = null;
                        element.DodatkoweSlup = null;
                    }
                }
            }
            #endregion
        }
        #endregion

    }
}
