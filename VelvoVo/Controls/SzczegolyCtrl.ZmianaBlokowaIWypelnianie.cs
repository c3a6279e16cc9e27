/*
 * Applies property values chosen in the details panel to every element of the project outline and
 * handles the context-menu actions for deleting elements, managing anchors and filling the rest of
 * the active segment. OdswiezCzyWarunekSpelniony recomputes the WarunekSpelniony flags on the
 * value records of each element's property. AktualizujWlasciwoscBlokowo later reads these flags,
 * for example to pick the single valid span range. Editing actions record an undo state before
 * changing the outline and redraw afterwards. Filling space first places steel posts beside gates,
 * wickets and CenterBox elements, and stops if that step reports an error.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using ObleTix;
using System.Windows.Controls;
using System.Linq;
using TelmeRo;
using VelvoVo.Classes;
using VelvoVo.Windows;
using System.Windows.Input;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.Podstawowe;
using ICSharpCode.SharpZipLib.Zip;
using TelmeRo.WlasciwosciClasses;
using System.Windows.Controls.Primitives;

namespace VelvoVo.Controls
{
    public partial class SzczegolyCtrl : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// For the changed property, visits every element in every segment. For each value record
        /// with required condition properties, it builds a name-to-value dictionary and stores the
        /// result of CzyRekordSpelniaWarunek in WarunekSpelniony. Nothing is recomputed when the
        /// interface has no property of that name.
        /// </summary>
        void OdswiezCzyWarunekSpelniony(NazwaWlasciwosciEnum nazwaWlasciwoscizmieniona)
        {
            // The list holds only the changed name, so the outer loop below runs exactly once.
            var warunkiDoSprawdzenia = new List<NazwaWlasciwosciEnum> { nazwaWlasciwoscizmieniona };

            // The value shown in the interface takes precedence over the element's own value for
            // the changed property, since the element may not have received it yet.
            Wlasciwosc wlasciwoscInterfejs = GetWlasciwoscZInterfejsu(nazwaWlasciwoscizmieniona);
            if (wlasciwoscInterfejs == null)
                return;

            foreach (NazwaWlasciwosciEnum nazwaWlasciwosci in warunkiDoSprawdzenia)
                foreach (Odcinek odcinek in ProjektService.projekt.obrys.odcinki)
                    foreach (Element element in odcinek.elementy)
                    {
                        Wlasciwosc wlasciwosc = element.GetWlasciwosc(nazwaWlasciwosci);
                        if (wlasciwosc != null)
                        {
                            foreach (WartosciWlasciwosci wartosciWlasciwosci in wlasciwosc.listaWartosci)
                            {
                                var listaWartosciPotrzebnych = wartosciWlasciwosci.GetListaPotrzebnychWartosciDoWarunku();
                                if (listaWartosciPotrzebnych != null && listaWartosciPotrzebnych.Count > 0)
                                {
                                    // A fresh dictionary is built for each value record.
                                    // Dictionary.Add throws if the required list names the same
                                    // property twice.
                                    Dictionary<NazwaWlasciwosciEnum, object> warunekWartosci = new Dictionary<NazwaWlasciwosciEnum, object>();
                                    foreach (NazwaWlasciwosciEnum nazWlWarunku in listaWartosciPotrzebnych)
                                    {
                                        // The interface property was found by the changed name, so
                                        // the key added here is also the required name. Types
                                        // other than the three listed add no entry, and the
                                        // condition is checked without it.
                                        if (wlasciwoscInterfejs.NazwaAplikacyjna == nazWlWarunku)
                                        {
                                            if (wlasciwoscInterfejs.Typ == TypWlasciwosci.Lancuch)
                                                warunekWartosci.Add(nazwaWlasciwoscizmieniona, wlasciwoscInterfejs.WartoscWybrana);
                                            else if (wlasciwoscInterfejs.Typ == TypWlasciwosci.Zakres)
                                                warunekWartosci.Add(nazwaWlasciwoscizmieniona, wlasciwoscInterfejs.WartoscWybranaDouble);
                                            else if (wlasciwoscInterfejs.Typ == TypWlasciwosci.WartoscTekstowa)
                                                warunekWartosci.Add(nazwaWlasciwoscizmieniona, wlasciwoscInterfejs.WartoscWybranaTekst);
                                        }
                                        else
                                        {
                                            // When the element lacks a required property,
                                            // Transport and OdlegloscTransportuOdBiura are assumed
                                            // to be Tak and Szerokosc is assumed to be 2500. Any
                                            // other missing name leaves no entry.
                                            Wlasciwosc wlasciwoscElementu = element.GetWlasciwosc(nazWlWarunku);
                                            if (wlasciwoscElementu != null)
                                            {
                                                if (wlasciwoscElementu.Typ == TypWlasciwosci.Lancuch)
                                                    warunekWartosci.Add(nazWlWarunku, wlasciwoscElementu.WartoscWybrana);
                                                else if (wlasciwoscElementu.Typ == TypWlasciwosci.Zakres)
                                                    warunekWartosci.Add(nazWlWarunku, wlasciwoscElementu.WartoscWybranaDouble);
                                                else if (wlasciwoscElementu.Typ == TypWlasciwosci.WartoscTekstowa)
                                                    warunekWartosci.Add(nazWlWarunku, wlasciwoscElementu.WartoscWybranaTekst);
                                            }
                                            else if (nazWlWarunku == NazwaWlasciwosciEnum.Transport || nazWlWarunku == NazwaWlasciwosciEnum.OdlegloscTransportuOdBiura)
                                                warunekWartosci.Add(nazWlWarunku, WartosciWlasciwosciEnum.Tak);
                                            else if (nazWlWarunku == NazwaWlasciwosciEnum.Szerokosc)
                                                warunekWartosci.Add(nazWlWarunku, 2500);
                                        }
                                    }

                                    // Overwrites the flag on the element's own record. The block
                                    // update relies on these flags, for example through Single and
                                    // Find in the Rozpietosc branch.
                                    wartosciWlasciwosci.WarunekSpelniony = wartosciWlasciwosci.CzyRekordSpelniaWarunek(warunekWartosci);
                                }
                            }
                        }
                    }
        }

        /// <summary>
        /// Returns the first interface property with the given name, or null if there is none.
        /// </summary>
        Wlasciwosc GetWlasciwoscZInterfejsu(NazwaWlasciwosciEnum nazwa)
        {
            var wlasciwosci = SzczegolyWlasciwosci.GetListaWlasciwosci().Where(r => r.NazwaAplikacyjna.Equals(nazwa));
            if (!wlasciwosci.Any()) return null;
            return wlasciwosci.First();
        }
        /// <summary>
        /// Pushes the interface value of the named property into every element that has it. Each
        /// element pair (symbol, value) that cannot accept a list value adds one localized line to
        /// desc. The caller's text is extended, never replaced.
        /// </summary>
        void AktualizujWlasciwoscBlokowo(ref string desc, NazwaWlasciwosciEnum nazwa)
        {
            var listaWlasciwosci = SzczegolyWlasciwosci.GetListaWlasciwosci().Where(r => r.NazwaAplikacyjna.Equals(nazwa));
            Wlasciwosc wlasciwoscInterfejs = listaWlasciwosci.Any() ? listaWlasciwosci.First() : null;

            if (wlasciwoscInterfejs == null)
                return;

            // Holds pairs of element symbol and the rejected value in its
            // WartoscWybranaBiuroProjektowe form. The lookup at the insertion point keeps each
            // pair unique.
            List<KeyValuePair<string, string>> listaElementow = new List<KeyValuePair<string, string>>();
            foreach (Odcinek o in ProjektService.projekt.obrys.odcinki)
            {
                foreach (Element el in o.elementy)
                {
                    Wlasciwosc wl = el.GetWlasciwosc(nazwa);
                    if (wl == null) continue;

                    // Odleglosc is copied unchanged, with no check against the value conditions.
                    if (nazwa == NazwaWlasciwosciEnum.Odleglosc)
                        wl.WartoscWybranaDouble = wlasciwoscInterfejs.WartoscWybranaDouble;

                    else if (nazwa == NazwaWlasciwosciEnum.IloscCeownikow)
                    {
                        // Adds the two variable counts, each only when it is a boxed int, and caps
                        // the interface value at that sum. For example, counts 3 and 2 give a sum
                        // of 5: an interface value of 7 stores 5, while 4 stores 4.
                        int suma = 0;

                        var iloscCeownikow = el.GetZmiennyElement(ZmienneElementy.IloscCeownikow1);
                        if (iloscCeownikow is int)
                        {
                            suma = (int)iloscCeownikow;
                        }

                        iloscCeownikow = el.GetZmiennyElement(ZmienneElementy.IloscCeownikow2);
                        if (iloscCeownikow is int)
                        {
                            suma += (int)iloscCeownikow;
                        }

                        if (suma > wlasciwoscInterfejs.WartoscWybranaDouble)
                            wl.WartoscWybranaDouble = wlasciwoscInterfejs.WartoscWybranaDouble;
                        else
                            wl.WartoscWybranaDouble = suma;

                        // Assumes the property has at least one value record. An upper bound of 1
                        // is widened to the sum, so with a sum of 5 the range ends at 5.
                        if (wl.listaWartosci.ElementAtOrDefault(0).ZakresDo == 1)
                            wl.listaWartosci.ElementAtOrDefault(0).ZakresDo = suma;

                        // Runs after the widening above, so an interface value of 0 always leaves
                        // the upper bound at 1, even if the sum was 5.
                        if (wlasciwoscInterfejs.WartoscWybranaDouble == 0)
                            wl.listaWartosci.ElementAtOrDefault(0).ZakresDo = 1;

                    }
                    else if (nazwa == NazwaWlasciwosciEnum.Rozpietosc)
                    {
                        // wlprzesun is the same property as wl, because nazwa is Rozpietosc here.
                        // The Szerokosc and BramaNieokreslonaRozpietosc properties are used below
                        // without null checks.
                        Wlasciwosc wlprzesun = el.GetWlasciwosc(NazwaWlasciwosciEnum.Rozpietosc);
                        Wlasciwosc wldlugoscprzesla = el.GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc);
                        Wlasciwosc wlbramaRozp = el.GetWlasciwosc(NazwaWlasciwosciEnum.BramaNieokreslonaRozpietosc);


                        if (wlprzesun != null)
                        {
                            // Single requires exactly one record flagged by
                            // OdswiezCzyWarunekSpelniony and throws when there are none or
                            // several.
                            var zakresprzedzialy = wlprzesun.listaWartosci.Single(s => s.WarunekSpelniony);
                            // The total length is the span width plus the offset on both sides,
                            // and the range bounds are doubled to match. For example, width 4000
                            // and offset 150 give 4300, and a range of 100..300 becomes 200..600.
                            double wlPrzesunWartoscPodana = wldlugoscprzesla.WartoscWybranaDouble + wlprzesun.WartoscWybranaDouble * 2;

                            ObliczonyPodzial newPodzial = Odcinek.DopasujJednoPrzeslo(wlPrzesunWartoscPodana,
                                                                                                       zakresprzedzialy.ZakresOd * 2,
                                                                                                       zakresprzedzialy.ZakresDo * 2); ;

                            // When the gate span is Dana, the width is kept and only the offset is
                            // recomputed.
                            if ((wlbramaRozp.WartoscWybrana != WartosciWlasciwosciEnum.Dana))
                            {
                                // The fitted width is stored only if it does not exceed the upper
                                // bound of the first flagged width record.
                                if (wldlugoscprzesla.listaWartosci.Find(r => r.WarunekSpelniony).ZakresDo >= newPodzial.szerokoscPrzesla)
                                {
                                    wldlugoscprzesla.WartoscWybranaDouble = newPodzial.szerokoscPrzesla;
                                }

                            }

                            // Halving luz reverses the doubling at the calculation above, so the
                            // offset again applies to one side.
                            wlprzesun.WartoscWybranaDouble = newPodzial.luz / 2;
                        }


                    }
                    else
                        foreach (WartosciWlasciwosci item in wl.listaWartosci)
                        {
                            // For list-type properties, the record named after the chosen value
                            // decides. If its condition holds, the value is copied. Otherwise the
                            // element keeps its current value and, if that differs, is reported.
                            if (item.NazwaAplikacyjna == wlasciwoscInterfejs.WartoscWybrana)
                            {
                                if (item.WarunekSpelniony)
                                    wl.WartoscWybrana = wlasciwoscInterfejs.WartoscWybrana;
                                else
                                {
                                    if (wl.WartoscWybrana != wlasciwoscInterfejs.WartoscWybrana)
                                    {
                                        // A default KeyValuePair has a null Key, which marks the
                                        // pair as not yet listed.
                                        KeyValuePair<string, string> nowyElement = listaElementow.Where(x => x.Key == el.Symbol && x.Value == wlasciwoscInterfejs.WartoscWybranaBiuroProjektowe).FirstOrDefault();
                                        if (nowyElement.Key == null)
                                        {
                                            KeyValuePair<string, string> nowePrzypasowanieElementuElement = new KeyValuePair<string, string>(el.Symbol, wlasciwoscInterfejs.WartoscWybranaBiuroProjektowe);
                                            listaElementow.Add(nowePrzypasowanieElementuElement);
                                        }
                                    }
                                }
                            }
                        }
                }
            }

            // Called once, after every element has been updated.
            OdswiezZalezneCzyWarunekSpelniony(nazwa);

            foreach (var nie in listaElementow)
            {
                // The localized format receives the element symbol as the first argument and the
                // rejected value as the second. Each message ends with a newline.
                desc = desc + string.Format(LanguageService.GetString("ElementXNieMozePrzyjacWartosciY"), nie.Key, nie.Value) + Environment.NewLine;
            }
        }

        /// <summary>
        /// Wraps a single UID so that both overloads share one loop.
        /// </summary>
        private void KorektaDaszkaSlupaPrzyBramiePrzesuwnej(string UID)
        {
            KorektaDaszkaSlupaPrzyBramiePrzesuwnej(new List<string>() { UID });
        }

        /// <summary>
        /// For each gate UID, DokonajZmianyDaszkaDlaBramyPrzesuwnej returns the UIDs of the posts
        /// it changed. These are looked up in the active segment and their prices are filled again.
        /// </summary>
        private void KorektaDaszkaSlupaPrzyBramiePrzesuwnej(List<string> listaUID)
        {
            foreach (var uid in listaUID)
            {
                foreach (string slup_uid in odcinekAktywny.DokonajZmianyDaszkaDlaBramyPrzesuwnej(uid))
                {
                    Element slup = odcinekAktywny.GetElementUID(slup_uid);
                    FillCenyElementu(slup);
                }
            }
        }

        /// <summary>
        /// The properties group gets the height of the panel's last row, minus the remarks group,
        /// the prices group, the apply button and a margin of 20.
        /// </summary>
        void DostosujRozmiarWlasciwosci()
        {
            // Exceptions are swallowed, for example when the grid has no rows or the result is
            // negative, which WPF rejects for Height. The previous height is then kept.
            try
            {
                gbWlasciwosci.Height = PanelSzczegoly.RowDefinitions[PanelSzczegoly.RowDefinitions.Count - 1].ActualHeight
                    - gbUwagii.ActualHeight
                    - gbCeny.ActualHeight
                    - btnSzczegolyWprowadzZmiany.ActualHeight
                    - 20;
            }
            catch { }
        }

        private void PanelSzczegoly_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Recomputes the layout on every size change, because it depends on the ActualHeight
            // of neighbouring controls.
            DostosujRozmiarWlasciwosci();
        }

        /// <summary>
        /// Pobiera element który ma być aktywny po wyrzuceniu/wstawieniu/edycji aktywnego elementu
        /// </summary>
        /// <returns></returns>
        Element GetElementToBeActive(bool priorytet_elAkt = false)
        {
            // With no active element UID, no successor can be chosen.
            if (string.IsNullOrEmpty(UIDAktywnegoElementu)) return null;

            Element elAkt = ProjektService.projekt.obrys[odcinekAktywny.Symbol].GetElementUID(UIDAktywnegoElementu);
            Element elNast = ProjektService.projekt.obrys[odcinekAktywny.Symbol].GetElementNastepny(UIDAktywnegoElementu);
            Element elPop = ProjektService.projekt.obrys[odcinekAktywny.Symbol].GetElementPoprzedni(UIDAktywnegoElementu);

            // With the priority flag, the active element itself wins as long as it still exists in
            // the segment.
            if (priorytet_elAkt && elAkt != null) return elAkt;

            //próba pobrania następnego w kolejności elementu
            if (elNast != null)
            {
                // The next element wins if it touches the active one, then the previous one if it
                // touches, otherwise the next one anyway. For example, with the active element at
                // 1000–3000, a next element starting at 3000 is chosen; if it starts at 3500 and
                // the previous one ends at 1000, the previous one is chosen. This path needs elAkt
                // to be non-null.
                if (elAkt.Rzedna2 == elNast.Rzedna1)
                    return elNast;

                //próba pobrania poprzedniego w kolejności elementu
                if (elPop != null && elPop.Rzedna2 == elAkt.Rzedna1)
                    return elPop;

                return elNast;
            }

            // Without a next element, the previous one or null is returned.
            if (elPop != null) return elPop;

            return null;
        }

        private void ctxMenuUsunElement_Click(object sender, RoutedEventArgs e)
        {
            // Confirmation is asked only when the segment has elements.
            if (odcinekAktywny.HasElements() && ErrorService.WyswietlPytanieTakPoIdentyfikatorze("SzczegolyMsgMenuUsunElement", symbolAktywnegoElementu))
            {
                // The undo state is saved before any change.
                ProjektService.undoOperation.SaveObrys(false);

                // The successor must be chosen before removal, because afterwards the active UID
                // no longer resolves in the segment.
                Element elementToBeSetAsActive = GetElementToBeActive();

                ProjektService.projekt.obrys[odcinekAktywny.Symbol].UsunElement(UIDAktywnegoElementu);

                // Post realignment is skipped when the deletion emptied the segment.
                if (odcinekAktywny.elementy.Count > 0)
                    ObslugaWrocDoLinii_WszystkieSlupy(odcinekAktywny.elementy, odcinekAktywny.WsuniecieOgrodzeniaPrzedzialy());

                if (elementToBeSetAsActive != null)
                    SetActiveElement(elementToBeSetAsActive.Symbol, elementToBeSetAsActive.UID);
                else
                {
                    // With no successor, the selection is cleared and the drawing is refreshed
                    // explicitly.
                    ClearActive();
                    OdswiezRysunek();
                }

                // Post lengths and the wicket direction are recomputed after every deletion,
                // whichever element becomes active.
                UstawDlugosciSlupow();
                UstawKierunekFurtkiSystemUniwersalny();
            }
        }

        private void ctxMenuUsunKotwice_Click(object sender, RoutedEventArgs e)
        {
            // The anchor of the active element is removed only after confirmation.
            if (ErrorService.WyswietlPytanieTakPoIdentyfikatorze("SzczegolyMsgMenuUsunKotwice", symbolAktywnegoElementu))
            {
                ProjektService.undoOperation.SaveObrys(false);
                ProjektService.projekt.obrys[odcinekAktywny.Symbol].UsunKotwice(UIDAktywnegoElementu);
                OdswiezRysunek();
            }
        }

        private void ctxMenuUstawKotwice_Click(object sender, RoutedEventArgs e)
        {
            // The modal dialog is owned by the main window. The outline changes only if
            // KliknietoWstaw is set, using the placement chosen in the dialog.
            WstawKotwice wk = new WstawKotwice();
            wk.Owner = (MainWindow)Application.Current.MainWindow;
            wk.ShowDialog();
            if (wk.KliknietoWstaw)
            {
                ProjektService.undoOperation.SaveObrys(false);
                ProjektService.projekt.obrys[odcinekAktywny.Symbol].UstawKotwice(UIDAktywnegoElementu, wk.miejsceWstawienia);
                OdswiezRysunek();
            }
        }

        /// <summary>
        /// Inserts a default steel post on the left of each sliding gate, double gate, wicket and
        /// CenterBox that has nothing before it and does not start at 0. It does the same on the
        /// right when nothing follows and the element does not end at Dlugosc*1000, for example
        /// 12000 for a length of 12. Returns false if any insertion check left a message.
        /// </summary>
        bool WstawSlupyObokBramFurtekItp(Odcinek odcinek)
        {
            string messageId = string.Empty;

            // Elements are grouped by type, not by position along the segment.
            List<Element> elementy = new List<Element>();
            elementy.AddRange(odcinek.GetElementsOfType<BramaPrzesuwna>());
            elementy.AddRange(odcinek.GetElementsOfType<BramaDwuskrzydlowa>());
            elementy.AddRange(odcinek.GetElementsOfType<Furtka>());
            elementy.AddRange(odcinek.GetElementsOfType<CenterBox>());

            // The message key and parameters are shared by all insertion checks, so the message
            // shown after the loop reflects whatever the checks left in them.
            string messKey = string.Empty;
            List<string> parametry = new List<string>();

            foreach (Element el in elementy)
            {
                Element elementPrzed = odcinek.GetElementPoprzedniRzedna(el);
                Element elementPo = odcinek.GetElementNastepnyRzedna(el);
                string[] parametryBledu = null;
                if (elementPrzed == null && el.Rzedna1 != 0) // wstaw słup obok
                {
                    SlupStalowy slup = new SlupStalowy(odcinek.WersjaPosesja);
                    ProjektService.projekt.obrys.FillWithDefaults(slup);
                    slup.miejsceWstawienia = MiejsceWstawienia.MiejscePoLewej;
                    // The check runs against a copy of the elements, so a rejected post leaves the
                    // segment unchanged.
                    var dozajetosic1 = odcinek.GetElementsCopy();
                    if (odcinek.CzyMoznaWstawicElement(ref dozajetosic1, ref messKey, ref parametry, slup, el.UID))
                    {
                        // messageId and parametryBledu from WstawElement are not inspected here.
                        ProjektService.projekt.obrys.WstawElement(ref messageId, ref parametryBledu, odcinek.Symbol, slup, el.UID, odcinek.GetPrzedzialZajetosciDlaElementu(el.UID));

                        // After a post is inserted, a sliding gate after it that does not open
                        // left, or a sliding gate before it that does open left, gets its front
                        // post reset to the default.
                        BramaPrzesuwna brama = odcinek.GetElementNastepnyRzedna(slup) as BramaPrzesuwna;
                        if (brama != null && !brama.KierunekOtwieraniaLewy())
                            ZmienSlupCzolowyBramyPSnaDomyslny(brama);

                        brama = odcinek.GetElementPoprzedniRzedna(slup) as BramaPrzesuwna;
                        if (brama != null && brama.KierunekOtwieraniaLewy())
                            ZmienSlupCzolowyBramyPSnaDomyslny(brama);
                    }
                }
                if (elementPo == null && el.Rzedna2 != (odcinek.Dlugosc * 1000)) // wstaw słup obok
                {
                    // Mirrors the left-side insertion, with the post placed to the right of the
                    // element.
                    SlupStalowy slup = new SlupStalowy(odcinek.WersjaPosesja);
                    ProjektService.projekt.obrys.FillWithDefaults(slup);
                    slup.miejsceWstawienia = MiejsceWstawienia.MiejscePoPrawej;
                    var dozajetosic2 = odcinek.GetElementsCopy();
                    if (odcinek.CzyMoznaWstawicElement(ref dozajetosic2, ref messKey, ref parametry, slup, el.UID))
                    {
                        ProjektService.projekt.obrys.WstawElement(ref messageId, ref parametryBledu, odcinek.Symbol, slup, el.UID, odcinek.GetPrzedzialZajetosciDlaElementu(el.UID));
                        BramaPrzesuwna brama2 = odcinek.GetElementNastepnyRzedna(slup) as BramaPrzesuwna;
                        if (brama2 != null && !brama2.KierunekOtwieraniaLewy())
                            ZmienSlupCzolowyBramyPSnaDomyslny(brama2);

                        brama2 = odcinek.GetElementPoprzedniRzedna(slup) as BramaPrzesuwna;
                        if (brama2 != null && brama2.KierunekOtwieraniaLewy())
                            ZmienSlupCzolowyBramyPSnaDomyslny(brama2);
                    }
                }
            }

            // Internal keys are mapped to localized message identifiers, with error_msg3 and
            // error_msg4 sharing one message. Any other key is shown as it is.
            if (!string.IsNullOrEmpty(messKey))
            {
                string pare = string.Join(", ", parametry.ToArray());
                if (messKey == "error_msg1") messKey = "SzczegolyMsgWstawienieElementuPrzekroczylobyDlugoscOdcinka";
                else if (messKey == "error_msg2") messKey = "SzczegolyMsgWstawienieElementuNaruszylobyKotwice";
                else if (messKey == "error_msg3") messKey = "SzczegolyMsgWstawienieElementuNaruszaInnyObiekt";
                else if (messKey == "error_msg4") messKey = "SzczegolyMsgWstawienieElementuNaruszaInnyObiekt";

                ErrorService.WyswietlKomunikatPoIdentyfikatorze(messKey, pare);
            }

            // True only when no check left a message. The fill action stops on false.
            return string.IsNullOrEmpty(messKey);
        }

        private void ctxMenuWypelnijPrzestrzen_Click(object sender, RoutedEventArgs e)
        {
            // The wait cursor sits in a using block, so it is restored on every early return.
            using (WaitCursor wc = new WaitCursor())
            {
                // Nothing happens, and no undo snapshot is taken, when the segment has no length
                // left.
                if (ProjektService.projekt.obrys[odcinekAktywny.Symbol].DlugoscPozostala() <= 0)
                    return;

                ProjektService.undoOperation.TakeObrysSnapshot();

                // If posts could not be placed next to gates, wickets or CenterBox elements, the
                // fill stops after the error has been shown.
                if (WstawSlupyObokBramFurtekItp(ProjektService.projekt.obrys[odcinekAktywny.Symbol]) == false)
                    return;                

                // Post lengths are set before the fill and again after it, so elements added by
                // the fill are covered as well.
                UstawDlugosciSlupow(true);

                string messageRet = "";
                string[] parametry = { };

                // messageRet stays empty when the fill has nothing to report. Prices are then
                // filled for every element of the segment, not only the new ones.
                ProjektService.projekt.obrys[odcinekAktywny.Symbol].WypelnijPozostaleMiejsceNaOdcinku(ref messageRet, ref parametry, WersjaPosesja);
                foreach(var el in ProjektService.projekt.obrys[odcinekAktywny.Symbol].elementy)
                    FillCenyElementu(el);

                UstawDlugosciSlupow(true);
                OdswiezRysunek();
                // The undo state is saved before the message is shown, so it does not depend on
                // the user closing the message.
                ProjektService.undoOperation.SaveObrys(true);
                if (messageRet != "")
                    ErrorService.WyswietlKomunikat(messageRet, parametry);
            }
        }
    }
}
