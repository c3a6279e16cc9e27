/*
 * Handles a change of selection in any property combobox of the panel, and pushes property state
 * back into the matching control. The handler finds the property from the combobox name and
 * compares its stored value with the new selection. It then stores the selection and applies
 * cross-property rules that depend on the mode flags wersjaWstaw, wersjaWlasciwosciDomyslne and
 * wersjaSzczegoly. Next it refreshes the affected controls, raises FireEvent, and lays out the
 * separator rows again. OdswiezKontrolke(Wlasciwosc) finds a control by the prefix nm_, cb_ or tb_
 * plus the property name, so control names must follow that pattern. All comparisons between the
 * old and new value must run before SetWartoscWybranaLancuch stores the selection.
 */
using TelmeRo.Controls;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.Podstawowe;
using TelmeRo.SystemExtension;
using TelmeRo.WlasciwosciClasses;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


namespace TelmeRo.Controls
{
    /// <summary>
    /// Dzięki tej kontrolce użytkownik może odczytać i zmienić właściwości elementu ({TelmeRo.ProjectClasses.Elementy.Element}). 
    /// Lista właściwości dla poszczególnych elementów dostępna jest w klasie {TelmeRo.WlasciwosciClasses.WlasciwosciService}.
    /// </summary>       
    public partial class WlasciwosciCtrl : UserControl
    {
        /// <summary>
        /// <para>Metoda obsługuje zdarzenia wywoływane przez kontrolki znajdujące się w kontroli {TelmeRo.Controls.WlasciwosciCtrl}.</para>
        /// </summary>       
        /// <param name="sender">Kontrolka wywołująca zdarzenie.</param>
        /// <param name="e">Dodatkowe informacje opisujące zdarzenie.</param>
        /// 
        private void Cb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool najazd = ((ComboBox)e.Source).IsMouseCaptured;

            NazwaWlasciwosciEnum nazwaWlasciwosci = NazwaWlasciwosciEnum.Brak;
            // TrimStart removes every leading 'c', 'b' or '_' character, not the literal prefix,
            // so "cb_Wzor" gives "Wzor". If parsing fails, TryParse writes the enum's zero value,
            // not necessarily the Brak initializer.
            Enum.TryParse(((ComboBox)sender).Name.TrimStart("cb_".ToCharArray()), out nazwaWlasciwosci);
            // Looks the property up through the control's indexer. The rest of the handler works
            // on this one object and on its stored value.
            Wlasciwosc wlasciwosc = this[nazwaWlasciwosci];

            // Remembers the opening method for later use. At this point WartoscWybrana still holds
            // the value from before this change.
            if (nazwaWlasciwosci == NazwaWlasciwosciEnum.SposobOtwierania)
            {
                var valSposoby = wlasciwosc.WartoscWybrana;
                ApplicationSettings.poprzedniSposobOtwierania = valSposoby.ToString();

                // In insertion mode the new combobox selection replaces the old value just saved.
                // A null selection keeps the old value.
                if (wersjaWstaw && ((Selector)e.Source).SelectedValue != null)
                {
                    ApplicationSettings.poprzedniSposobOtwierania = ((Selector)e.Source).SelectedValue.ToString();
                }
            }

            // Set only when a string-type property's combobox selection differs from the stored
            // value. It is later passed to WyjatkiSpecjalne.
            bool czyZmianaRadioButton = false;
            if (wlasciwosc != null)
            {
                if (wlasciwosc.Typ == TypWlasciwosci.Lancuch)
                {
                    if (((ComboBox)sender).GetSelectedWartoscWlasciwosciEnum() != wlasciwosc.WartoscWybrana)
                        czyZmianaRadioButton = true;
                }
            }

            // WartoscWybrana is still the old value here. So this fires when SlupNajazdowy moves
            // away from Brak, and it seeds SlupNajazdowyDaszek from the Daszek default of the
            // active segment.
            if (wlasciwosc.NazwaAplikacyjna == NazwaWlasciwosciEnum.SlupNajazdowy && czyZmianaRadioButton && wlasciwosc.WartoscWybrana == WartosciWlasciwosciEnum.Brak)
            {
                GetWlasciwosc(NazwaWlasciwosciEnum.SlupNajazdowyDaszek).WartoscWybrana = ProjektService.projekt.obrys.GetAktywnyOdcinek().wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.Daszek).WartoscWybrana;
            }

            // These three flags must be computed before the new value is stored at the
            // SetWartoscWybranaLancuch call; afterwards old and new would always match.
            var czyZmianaWzoru = false;
            var czyZmianaPrzekroju = false;
            var czyZmianaSystemu = false;

            // In default-properties mode, a changed Wzor or RodzajOgrodzenia sets czyZmianaWzoru.
            // This later resets Szerokosc.
            if (wersjaWlasciwosciDomyslne)
            {
                if (nazwaWlasciwosci == NazwaWlasciwosciEnum.Wzor || nazwaWlasciwosci == NazwaWlasciwosciEnum.RodzajOgrodzenia)
                {
                    if (wlasciwosc.WartoscWybrana != ((ComboBox)sender).GetSelectedWartoscWlasciwosciEnum())
                        czyZmianaWzoru = true;
                }
            }

            // Uses the same test as the previous block. It sets czyZmianaPrzekroju, which later
            // clears Przekroj to Brak.
            if (wersjaWlasciwosciDomyslne)
            {
                if (nazwaWlasciwosci == NazwaWlasciwosciEnum.Wzor || nazwaWlasciwosci == NazwaWlasciwosciEnum.RodzajOgrodzenia)
                {
                    if (wlasciwosc.WartoscWybrana != ((ComboBox)sender).GetSelectedWartoscWlasciwosciEnum())
                        czyZmianaPrzekroju = true;
                }
            }

            // A different element type is recorded so that insertion mode can recompute the height
            // for ElementCenterBox further down.
            if (nazwaWlasciwosci == NazwaWlasciwosciEnum.RodzajElementu)
            {
                if (wlasciwosc.WartoscWybrana != ((ComboBox)sender).GetSelectedWartoscWlasciwosciEnum())
                    czyZmianaSystemu = true;
            }

            // For WysokoscOgrodzeniaPosesja, a null selection leaves the stored value untouched.
            // Every other property takes the selection as it is, even when it is null.
            if (wlasciwosc.NazwaAplikacyjna != NazwaWlasciwosciEnum.WysokoscOgrodzeniaPosesja || ((Selector)sender).SelectedValue != null)
                wlasciwosc.SetWartoscWybranaLancuch(((ComboBox)sender).GetSelectedWartoscWlasciwosciEnum());

            // Properties listed as keys in kolekcjaZaleznosci have dependent controls. Those
            // controls are rebuilt through the name-based overload.
            if (kolekcjaZaleznosci.ContainsKey(nazwaWlasciwosci))
            {
                OdswiezKontrolke(nazwaWlasciwosci);
            }

            // Applies only to the aluminium system while editing defaults. A pattern whose enum
            // name contains "SODALIT", compared case-insensitively, switches the panel to a
            // different set of fields.
            if (ProjektService.projekt.SystemOgrodzen == SystemOgrodzen.Aluminium && wersjaWlasciwosciDomyslne)
            {
                if (wlasciwosc.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wzor || wlasciwosc.NazwaAplikacyjna == NazwaWlasciwosciEnum.RodzajOgrodzenia)
                {
                    var wzor = this[NazwaWlasciwosciEnum.Wzor].WartoscWybrana;

                    if (wzor.ToString().ToUpper().Contains("SODALIT"))
                    {
                        // For a SODALIT pattern, Szerokosc is locked. Wysokosc gets the value list
                        // for the Przeslo prefix. The posesja height, Przekroj, Daszek and Montaz
                        // fields have Widoczna set to 0, and each one is refreshed.
                        this[NazwaWlasciwosciEnum.Szerokosc].IsEnabled = false;

                        this[NazwaWlasciwosciEnum.Wysokosc].Widoczna = 1;
                        this[NazwaWlasciwosciEnum.Wysokosc].listaWartosci = WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.Wysokosc, Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium)).listaWartosci;
                        OdswiezKontrolke(NazwaWlasciwosciEnum.Wzor);
                        OdswiezKontrolke(this[NazwaWlasciwosciEnum.Wysokosc]);

                        this[NazwaWlasciwosciEnum.WysokoscOgrodzeniaPosesja].Widoczna = 0;
                        OdswiezKontrolke(this[NazwaWlasciwosciEnum.WysokoscOgrodzeniaPosesja]);

                        this[NazwaWlasciwosciEnum.Przekroj].Widoczna = 0;
                        OdswiezKontrolke(this[NazwaWlasciwosciEnum.Przekroj]);

                        this[NazwaWlasciwosciEnum.Daszek].Widoczna = 0;
                        OdswiezKontrolke(this[NazwaWlasciwosciEnum.Daszek]);

                        this[NazwaWlasciwosciEnum.Montaz].Widoczna = 0;
                        OdswiezKontrolke(this[NazwaWlasciwosciEnum.Montaz]);
                    }
                    else
                    {
                        // For any other pattern, the SODALIT branch is mirrored. Wysokosc takes
                        // the value list for the Furtka prefix and has Widoczna set to 0, and the
                        // other four fields are set back to 1.
                        this[NazwaWlasciwosciEnum.Szerokosc].IsEnabled = true;

                        this[NazwaWlasciwosciEnum.Wysokosc].Widoczna = 0;
                        this[NazwaWlasciwosciEnum.Wysokosc].listaWartosci = WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.Wysokosc, Furtka.GetPrefixStatic(SystemOgrodzen.Aluminium)).listaWartosci;
                        OdswiezKontrolke(NazwaWlasciwosciEnum.Wzor);
                        OdswiezKontrolke(this[NazwaWlasciwosciEnum.Wysokosc]);

                        this[NazwaWlasciwosciEnum.WysokoscOgrodzeniaPosesja].Widoczna = 1;
                        OdswiezKontrolke(this[NazwaWlasciwosciEnum.WysokoscOgrodzeniaPosesja]);

                        this[NazwaWlasciwosciEnum.Przekroj].Widoczna = 1;
                        OdswiezKontrolke(this[NazwaWlasciwosciEnum.Przekroj]);

                        this[NazwaWlasciwosciEnum.Daszek].Widoczna = 1;
                        OdswiezKontrolke(this[NazwaWlasciwosciEnum.Daszek]);

                        this[NazwaWlasciwosciEnum.Montaz].Widoczna = 1;
                        OdswiezKontrolke(this[NazwaWlasciwosciEnum.Montaz]);
                    }
                }
            }

            // Copies the posesja height choice into the numeric Wysokosc. The enum name without
            // "wysOgro_" must parse as a number: a value named wysOgro_150 gives 150.0. Otherwise
            // double.Parse throws.
            if (nazwaWlasciwosci == NazwaWlasciwosciEnum.WysokoscOgrodzeniaPosesja && wlasciwosc.Widoczna == 1 && wlasciwosc.WartoscWybrana != WartosciWlasciwosciEnum.Brak)
            {
                var wysOgrodzenia = this.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc);

                if (wysOgrodzenia != null)
                {
                    var val = double.Parse(wlasciwosc.WartoscWybrana.ToString().Replace("wysOgro_", string.Empty));

                    wysOgrodzenia.WartoscWybranaDouble = val;
                }
            }
            else if (nazwaWlasciwosci == NazwaWlasciwosciEnum.Wysokosc && this.GetWlasciwosc(NazwaWlasciwosciEnum.WysokoscOgrodzenia) != null && wlasciwosc.WartoscWybrana != WartosciWlasciwosciEnum.Brak)
            {
                var wysOgrodzenia = this.GetWlasciwosc(NazwaWlasciwosciEnum.WysokoscOgrodzenia);

                wysOgrodzenia.WartoscWybranaDouble = double.Parse(wlasciwosc.WartoscWybrana.ToString().Replace("_", string.Empty));
            }

            // In insertion mode, switching the element type to ElementCenterBox recomputes the
            // height from the outline. Only a positive result replaces the current height.
            if (wersjaWstaw && czyZmianaSystemu && ((ComboBox)sender).GetSelectedWartoscWlasciwosciEnum() == WartosciWlasciwosciEnum.ElementCenterBox)
            {
                var wysElementu = this.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc);

                if (wysElementu != null)
                {
                    var wysOknaDialogowego = ProjektService.projekt.obrys.WyliczanieWysokosciDlaCenterBox(element);

                    if (wysOknaDialogowego > 0)
                    {
                        wysElementu.WartoscWybranaDouble = wysOknaDialogowego;
                        OdswiezKontrolke(NazwaWlasciwosciEnum.Wysokosc);
                    }
                }
            }

            // Outside the post-insertion window, choosing SystemUniwersalny as the fence type
            // forces the colour to RAL7016POLYSK and refreshes the colour control.
            if (!oknoWstawieniaSlupa && ((ComboBox)sender).SelectedValue != null && (WartosciWlasciwosciEnum)((ComboBox)sender).SelectedValue != WartosciWlasciwosciEnum.Brak && ((ComboBox)sender).Name == "cb_RodzajOgrodzenia")
            {
                if (((ComboBox)sender).SelectedValue.Equals(WartosciWlasciwosciEnum.SystemUniwersalny))
                {
                    OdswiezKontrolke(nazwaWlasciwosci);

                    var kolor = this.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor);
                    kolor.WartoscWybrana = WartosciWlasciwosciEnum.RAL7016POLYSK;

                    OdswiezKontrolkeBezBazy(kolor.NazwaAplikacyjna);
                }
            }

            // In detail mode, and not while editing defaults, the intercom option is restricted
            // for steel posts according to their neighbours.
            if (wersjaSzczegoly && !wersjaWlasciwosciDomyslne)
            {
                Element elPoprzedni = null;
                Element elNastepny = null;
                GetSasiadowAktywnegoElementu(ref elPoprzedni, ref elNastepny);

                var wlDaszek = GetWlasciwosc(listaWlasciwosci, NazwaWlasciwosciEnum.Daszek);
                var wlPrzekroj = GetWlasciwosc(listaWlasciwosci, NazwaWlasciwosciEnum.Przekroj);

                // The intercom stays available only if the post kind derived from its neighbours
                // is one of the four listed codes and at least one neighbour uses
                // SystemUniwersalny. Otherwise the Tak option of DomofonACO is marked as not met.
                if (aktywnyElement is SlupStalowy)
                {
                    bool czyDomofonDostepny = false;

                    string rodzajSlupa = (aktywnyElement as SlupStalowy).RodzajSlupaZeWzgleduNaSasiada(elPoprzedni, elNastepny);

                    if (rodzajSlupa == "F" || rodzajSlupa == "B" || rodzajSlupa == "N" || rodzajSlupa == "W")
                    {
                        if (elPoprzedni != null)
                            if (elPoprzedni.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) != null)
                                if (elPoprzedni.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                                    czyDomofonDostepny = true;

                        if (elNastepny != null)
                            if (elNastepny.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) != null)
                                if (elNastepny.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                                    czyDomofonDostepny = true;
                    }

                    if (!czyDomofonDostepny)
                    {
                        var wlDomofon = GetWlasciwosc(listaWlasciwosci, NazwaWlasciwosciEnum.DomofonACO);

                        if (wlDomofon != null)
                        {
                            // Only marks the option unavailable. Nothing in this handler sets it
                            // back to true.
                            foreach (var wlasciwoscWartosc in wlDomofon.listaWartosci)
                            {
                                if (wlasciwoscWartosc.NazwaAplikacyjna == WartosciWlasciwosciEnum.Tak)
                                    wlasciwoscWartosc.WarunekSpelniony = false;
                            }
                        }

                        OdswiezKontrolkeBezBazy(NazwaWlasciwosciEnum.DomofonACO);
                    }
                }
            }

            // Changing the foundation type in detail mode for the universal system recalculates
            // the fence height through ZmienWysokoscUniwersalny, then shows it.
            if (nazwaWlasciwosci == NazwaWlasciwosciEnum.RodzajPodmurowki && ((ComboBox)sender).Name == "cb_RodzajPodmurowki" && ((ComboBox)sender).Text != "" && this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajPodmurowki) != null)
            {
                if (wersjaSzczegoly && this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    var wysOgrodzenia = this.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc);
                    var rodzajPodmurowki = this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajPodmurowki);

                    ZmienWysokoscUniwersalny(wysOgrodzenia, rodzajPodmurowki);
                    OdswiezKontrolke(wysOgrodzenia);
                }
            }

            // Insertion mode filters the Daszek and Montaz options according to the active
            // segment. Nothing is filtered when no segment is active.
            if (wersjaWstaw)
            {
                Odcinek aktywnyOdcinek = ProjektService.projekt.obrys.GetAktywnyOdcinek();

                // The Daszek list is not refiltered when Daszek itself is the property being
                // changed.
                if (aktywnyOdcinek != null && wlasciwosc.NazwaAplikacyjna != NazwaWlasciwosciEnum.Daszek)
                {
                    var wlDaszek = GetWlasciwosc(listaWlasciwosci, NazwaWlasciwosciEnum.Daszek);
                    var wlPrzekroj = GetWlasciwosc(listaWlasciwosci, NazwaWlasciwosciEnum.Przekroj);

                    if (wlDaszek != null && wlPrzekroj != null)
                    {
                        foreach (var wlasciwoscWartosc in wlDaszek.listaWartosci)
                        {
                            // For a posesja segment with the universal system, every cap option is
                            // disabled except D6Zaslepka. LED is also kept when Przekroj is
                            // 80x80x2 or 100x100x2. In all other cases only D6Zaslepka is
                            // disabled.
                            if (aktywnyOdcinek.WersjaPosesja && aktywnyOdcinek.wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                            {
                                wlasciwoscWartosc.WarunekSpelniony = false;

                                if (wlasciwoscWartosc.NazwaAplikacyjna == WartosciWlasciwosciEnum.D6Zaslepka)
                                {
                                    wlasciwoscWartosc.WarunekSpelniony = true;
                                }

                                if ((wlPrzekroj.WartoscWybrana == WartosciWlasciwosciEnum._80x80x2 ||
                                    wlPrzekroj.WartoscWybrana == WartosciWlasciwosciEnum._100x100x2) &&
                                    wlasciwoscWartosc.NazwaAplikacyjna == WartosciWlasciwosciEnum.LED)
                                {
                                    wlasciwoscWartosc.WarunekSpelniony = true;
                                }
                            }
                            else
                            {
                                if (wlasciwoscWartosc.NazwaAplikacyjna == WartosciWlasciwosciEnum.D6Zaslepka)
                                    wlasciwoscWartosc.WarunekSpelniony = false;
                            }
                        }

                        OdswiezKontrolkeBezBazy(NazwaWlasciwosciEnum.Daszek);
                    }
                }
                {
                    var wlMontaz = GetWlasciwosc(listaWlasciwosci, NazwaWlasciwosciEnum.Montaz);

                    if (aktywnyOdcinek != null && aktywnyOdcinek.WersjaPosesja && wlMontaz != null && aktywnyOdcinek.wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                    {
                        var noga = wlMontaz.listaWartosci.Where(r => r.NazwaAplikacyjna == WartosciWlasciwosciEnum.Stopa).ToList().ElementAtOrDefault(0);

                        if (noga != null)
                        {
                            noga.WarunekSpelniony = false;
                        }
                    }
                }
            }

            // A colour change is copied to the channel colour only for patterns in
            // ListaWzorowKtorymKopiowacKolor, and only when both Wzor and KolorCeownikow exist.
            if (nazwaWlasciwosci == NazwaWlasciwosciEnum.Kolor)
            {
                if (((ComboBox)sender).Name == "cb_Kolor" && ((ComboBox)sender).Text != "" && this.GetWlasciwosc(NazwaWlasciwosciEnum.KolorCeownikow) != null && this.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor) != null)
                {
                    if (GlobalneListy.ListaWzorowKtorymKopiowacKolor.Contains(this.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor).WartoscWybrana))
                        KopiujKolorNaKolorCeownikow();
                }
            }
            else if (nazwaWlasciwosci == NazwaWlasciwosciEnum.Wzor)
            {
                // Choosing a pattern from that list copies the current colour onto the channel
                // colour right away.
                if (((ComboBox)sender).SelectedValue != null && ((ComboBox)sender).Name == "cb_Wzor" && ((ComboBox)sender).SelectedValue is WartosciWlasciwosciEnum)
                {
                    if (GlobalneListy.ListaWzorowKtorymKopiowacKolor.Contains((WartosciWlasciwosciEnum)((ComboBox)sender).SelectedValue))
                    {
                        KopiujKolorNaKolorCeownikow();
                        var wybranyWzor = ((ComboBox)sender).SelectedValue as WartosciWlasciwosciEnum?;

                        if (!GlobalneListy.ListaWzorowKtorymKopiowacKolor.Contains(wybranyWzor.Value))
                            ZmianaKoloruCeownikow = true;
                    }
                }
                // When the Wzor selection is cleared while ZmianaKoloruCeownikow is set, the flag
                // is reset and the colour is copied once more.
                if (((ComboBox)sender).Name == "cb_Wzor" && ((ComboBox)sender).SelectedValue == null && ZmianaKoloruCeownikow)
                {
                    ZmianaKoloruCeownikow = false;
                    KopiujKolorNaKolorCeownikow();
                }
            }

            // A change of pattern or fence type rebuilds KonstrukcjaZamknieta and the height
            // controls, then carries the posesja height over into the numeric height.
            if (nazwaWlasciwosci == NazwaWlasciwosciEnum.Wzor || nazwaWlasciwosci == NazwaWlasciwosciEnum.RodzajOgrodzenia)
            {
                OdswiezKontrolke(NazwaWlasciwosciEnum.KonstrukcjaZamknieta);

                var wysOgrodzePosesja = this.GetWlasciwosc(NazwaWlasciwosciEnum.WysokoscOgrodzeniaPosesja);

                if (wysOgrodzePosesja != null)
                {
                    if (this.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor).WartoscWybrana != WartosciWlasciwosciEnum.Brak || this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                        OdswiezKontrolke(NazwaWlasciwosciEnum.Wysokosc);
                }

                // The posesja height is read before Wysokosc is refreshed, and written back after
                // the refresh, in case the refresh changed it.
                WartosciWlasciwosciEnum wartoscWysOgro = WartosciWlasciwosciEnum.Brak;

                if (wysOgrodzePosesja != null && wysOgrodzePosesja.Widoczna == 1)
                {
                    wartoscWysOgro = wysOgrodzePosesja.WartoscWybrana;

                    var wysOgrodzenia = this.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc);

                    // If the suffix after "wysOgro_" is not numeric, the exception is swallowed
                    // and the numeric height stays as it was.
                    try
                    {
                        if (wysOgrodzenia != null && wartoscWysOgro != WartosciWlasciwosciEnum.Brak)
                        {
                            var val = double.Parse(wartoscWysOgro.ToString().Replace("wysOgro_", string.Empty));                            
                            wysOgrodzenia.WartoscWybranaDouble = val;
                        }
                    }
                    catch { }
                }

                if ((this.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor) != null && this.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor).WartoscWybrana != WartosciWlasciwosciEnum.Brak) || (this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) != null && this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny))
                {
                    OdswiezKontrolke(NazwaWlasciwosciEnum.Wysokosc);
                }

                if (wysOgrodzePosesja != null && wysOgrodzePosesja.Widoczna == 1)
                {
                    if (wartoscWysOgro != WartosciWlasciwosciEnum.Brak)
                        wysOgrodzePosesja.WartoscWybrana = wartoscWysOgro;
                }

                // Both resets use the old-versus-new comparison made before the value was stored.
                if (czyZmianaWzoru)
                {
                    this[NazwaWlasciwosciEnum.Szerokosc].ResetWartoscWybranaDouble();
                }

                if (czyZmianaPrzekroju)
                {
                    this[NazwaWlasciwosciEnum.Przekroj].SetWartoscWybranaLancuch(WartosciWlasciwosciEnum.Brak);
                }

                // For a pattern change with non-empty combobox text, the Trawertyn patterns reset
                // the channel colour and UstawSlupJapis(true) runs. UstawNazweKolorCeownikow runs
                // even when the text is empty.
                if (wlasciwosc.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wzor)
                {
                    if (((ComboBox)sender).Text != "")
                    {
                        if (wlasciwosc.WartoscWybrana == WartosciWlasciwosciEnum.TrawertynMXPlus ||
                            wlasciwosc.WartoscWybrana == WartosciWlasciwosciEnum.TrawertynPlus)
                        {
                            ResetWartoscWybranaKolorCeownikow();
                        }
                    }
                    if (((ComboBox)sender).Text != "")
                    {
                        UstawSlupJapis(true);
                    }
                    UstawNazweKolorCeownikow();
                }
            }
            else if (nazwaWlasciwosci == NazwaWlasciwosciEnum.Przekroj && wlasciwosc.NazwaAplikacyjna == NazwaWlasciwosciEnum.Przekroj && this.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor) != null)
            {
                if (this.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor).WartoscWybrana == WartosciWlasciwosciEnum.OPAL ||
                    this.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor).WartoscWybrana == WartosciWlasciwosciEnum.Jaspis)
                {
                    if (((ComboBox)sender).Text != "")
                    {
                        UstawSlupJapis(false);
                    }
                }
            }

            // Except for UchwytMontazowy, exceptions from WyjatkiSpecjalne or FireEvent propagate.
            // Marking the event handled stops the routed SelectionChanged from bubbling to parent
            // elements.
            if (wlasciwosc != null && wlasciwosc.NazwaAplikacyjna != NazwaWlasciwosciEnum.UchwytMontazowy)
            {
                WyjatkiSpecjalne(wlasciwosc, czyZmianaRadioButton);
                FireEvent();
                if (e != null)
                    e.Handled = true;
            }
            else
            {
                // For UchwytMontazowy, a failure is reported in a message box built from
                // application resources plus the exception text. In that case e.Handled stays
                // unset.
                try
                {
                    WyjatkiSpecjalne(wlasciwosc, czyZmianaRadioButton);
                    FireEvent();
                    if (e != null)
                        e.Handled = true;
                }
                catch (Exception wyj)
                {
                    string msg = (Application.Current.FindResource("SzczegolyLuzMontazowy") as string) + wyj.Message;
                    string caption = Application.Current.FindResource("ErrMsgTytulOknaKomunikat") as string;
                    MessageBox.Show(msg, caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }

            // Relayout assumes the first child of PanelToFill is a Grid. Every row whose name
            // contains "Sep" is shown first.
            if (PanelToFill != null && PanelToFill.Children.Count > 0)
            {
                //odkrywamy wiersze odstępów
                foreach (var row in ((Grid)PanelToFill.Children[0]).RowDefinitions.Where(r => r.Name.Contains("Sep")))
                {
                    SetRowVisibility(row, true);
                }

                //zakrywamy ostatni wiersz odstępów
                if (((Grid)PanelToFill.Children[0]).RowDefinitions.Where(r => r.Height == new GridLength(5, GridUnitType.Auto)).Last().Name.Contains("Sep"))
                {
                    SetRowVisibility(((Grid)PanelToFill.Children[0]).RowDefinitions.Where(r => r.Height == new GridLength(5, GridUnitType.Auto)).Last(), false);                    
                }
            }
        }

        /// <summary>
        /// <para>Odświeża kontrolkę powiązaną z przekazaną właściwością.</para>
        /// </summary>        
        /// <param name="wl">Właściwość, której kontrolka ma zostać odświeżona.</param>
        ///             
        private void OdswiezKontrolke(Wlasciwosc wl)
        {
            // A null property is ignored, so callers can pass the indexer or GetWlasciwosc results
            // without checking them.
            if (wl == null)
                return;

            // Range properties map to a NumericUpDown named "nm_" plus the property name. If no
            // such control is found, nothing is updated.
            if (wl.Typ == TypWlasciwosci.Zakres)
            {
                var nud = FindNumericUpDown("nm_" + wl.NazwaAplikacyjna.ToString());

                if (nud != null)
                {
                    SetNumericUpDown(ref nud, wl);
                    return;
                }
            }
            else if (wl.Typ == TypWlasciwosci.Lancuch)
            {
                var cb = FindComboBox("cb_" + wl.NazwaAplikacyjna.ToString());

                if (cb != null)
                {
                    SetComboBox(ref cb, wl);
                    return;
                }
            }
            else if (wl.Typ == TypWlasciwosci.WartoscTekstowa)
            {
                var tb = FindTextBox("tb_" + wl.NazwaAplikacyjna.ToString());

                if (tb != null)
                {
                    SetTextBox(ref tb, wl);
                }
            }
        }
    }
}
