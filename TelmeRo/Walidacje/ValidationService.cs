/*
 * Narrows the value lists of an element's property list in place before they are shown. The public
 * overload reads the neighbouring-post flags and the minimum post section from the segment and
 * hands them to the internal overload. That overload first rebuilds and filters the mounting-type
 * values, then marks post cross-sections as allowed or not. Mounting values are removed from the
 * list outright, whereas cross-sections stay and only get their WarunekSpelniony flag set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.Podstawowe;
using TelmeRo.WlasciwosciClasses;

namespace TelmeRo.Walidacje
{
    /// <summary>
    /// Początkowe wyjątki listy właściwości elementu (typ montażu i przekroje słupów), wspólne dla
    /// WlasciwosciCtrl i wywołań z elementem na odcinku.
    /// </summary>
    public class ValidationService : IDisposable
    {
        public void Dispose()
        {
        }

        /// <summary>
        /// Parametry słupków sąsiednich i przekroju minimalnego bierze z odcinka, tak jak
        /// WlasciwosciCtrl dostaje je przez SetAddtitionalParams.
        /// </summary>
        public void WyjatkiPoczatkoweListyWlasciwosci(Odcinek odcinek, Element element, List<Wlasciwosc> listaWlasciwosci, bool wersjaSzczegoly)
        {
            // A segment that returns no info is treated as an empty dictionary, so every flag
            // reads false and there is no minimum section.
            Dictionary<string, object> parametry = odcinek.GetAdditionalInfoToWlasciwosciCtrl(element) ?? new Dictionary<string, object>();
            PrzekrojSlupa minimalnyPrzekrojSlupa = null;
            // The minimum is used only when the key exists and its text is non-empty; otherwise it
            // stays null and the cross-section step changes nothing.
            if (parametry.ContainsKey("MinimalnyPrzekrojSlupa") && !string.IsNullOrEmpty(parametry["MinimalnyPrzekrojSlupa"]?.ToString()))
                minimalnyPrzekrojSlupa = (PrzekrojSlupa)parametry["MinimalnyPrzekrojSlupa"];

            WyjatkiPoczatkoweListyWlasciwosci(listaWlasciwosci, wersjaSzczegoly, element.GetPrefix(),
                GetFlaga(parametry, "SlupyStalowe"), GetFlaga(parametry, "SlupyMurowane"),
                GetFlaga(parametry, "SlupBramowyFurtkowy"), GetFlaga(parametry, "SlupPrzeslowy"), minimalnyPrzekrojSlupa);
        }

        /// <summary>
        /// A missing key or text that bool.TryParse rejects gives false; a stored bool true prints
        /// as "True" and parses as true.
        /// </summary>
        private static bool GetFlaga(Dictionary<string, object> parametry, string klucz)
        {
            bool wartosc = false;
            if (parametry.ContainsKey(klucz))
                bool.TryParse(parametry[klucz]?.ToString(), out wartosc);
            return wartosc;
        }

        internal void WyjatkiPoczatkoweListyWlasciwosci(List<Wlasciwosc> listaWlasciwosci, bool wersjaSzczegoly, string prefixElementu,
            bool SlupyStalowe, bool SlupyMurowane, bool SlupBramowyFurtkowy, bool SlupPrzeslowy, PrzekrojSlupa minimalnyPrzekrojSlupa)
        {
            // Mounting values are adjusted only in the detailed view and only when the list holds
            // a TypMontazu property; the cross-section step below runs in both views.
            if (wersjaSzczegoly && GetWlasciwosc(listaWlasciwosci, NazwaWlasciwosciEnum.TypMontazu) is Wlasciwosc wlTypMontazu)
            {
                // For F and D elements the values are first reset to the full list from
                // WlasciwosciService, so values removed by an earlier call come back before
                // filtering again.
                if (prefixElementu == "F" || prefixElementu == "D")
                {
                    Wlasciwosc tmp = WlasciwosciService.GetListaWlasciwosci(prefixElementu)
                                    .Where(c => c.NazwaAplikacyjna == NazwaWlasciwosciEnum.TypMontazu)
                                    .ToList()[0];
                    wlTypMontazu.listaWartosci.Clear();
                    wlTypMontazu.listaWartosci.AddRange(tmp.listaWartosci);
                }
                // Only steel posts nearby: the channel strip and bonded hinges are removed. Only
                // masonry posts nearby: the 180-degree hinges are removed. With both kinds or
                // neither, nothing is removed.
                if (SlupyStalowe && !SlupyMurowane)
                {
                    wlTypMontazu.RemoveWartoscWlasciwosci(WartosciWlasciwosciEnum.ListwaCeownikowa);
                    wlTypMontazu.RemoveWartoscWlasciwosci(WartosciWlasciwosciEnum.ZawiasyWklejane);
                }
                if (SlupyMurowane && !SlupyStalowe)
                {
                    wlTypMontazu.RemoveWartoscWlasciwosci(WartosciWlasciwosciEnum.Zawiasy180);
                }
            }

            OgraniczPrzekrojeSlupow(listaWlasciwosci, SlupBramowyFurtkowy, SlupPrzeslowy, minimalnyPrzekrojSlupa);
        }

        private void OgraniczPrzekrojeSlupow(List<Wlasciwosc> listaWlasciwosci, bool SlupBramowyFurtkowy, bool SlupPrzeslowy, PrzekrojSlupa minimalnyPrzekrojSlupa)
        {
            Wlasciwosc wlPrzekroj = GetWlasciwosc(listaWlasciwosci, NazwaWlasciwosciEnum.Przekroj);
            // Without a Przekroj property or a minimum section, the flags keep whatever values
            // they already had.
            if (wlPrzekroj != null && minimalnyPrzekrojSlupa != null)
                foreach (WartosciWlasciwosci przekroj in wlPrzekroj.listaWartosci)
                {
                    // The currently chosen section stays allowed even when it is below the
                    // minimum. The gate and span rules below can still turn it off. Example:
                    // minimum 80x80, chosen 60x60x2, gate post nearby: this line sets true, then
                    // the next check sets false.
                    if (new TelmeRo.WlasciwosciClasses.PrzekrojSlupa(przekroj.NazwaAplikacyjna) >= minimalnyPrzekrojSlupa || przekroj.NazwaAplikacyjna == wlPrzekroj.WartoscWybrana)
                        przekroj.WarunekSpelniony = true;
                    else
                        przekroj.WarunekSpelniony = false;
                    if (SlupBramowyFurtkowy)
                        if (przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._60x60x2 ||
                                 przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._120x120x2)
                        {
                            przekroj.WarunekSpelniony = false;
                            continue;
                        }
                    // Sections 80x80x3, 100x100x3 and 140x140x4 are blocked next to a span post.
                    if (SlupPrzeslowy)
                        if (przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._80x80x3 ||
                                 przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._100x100x3
                                 || przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._140x140x4)
                            przekroj.WarunekSpelniony = false;
                }
        }

        /// <summary>
        /// Returns the first property with that name, or null when there is none.
        /// </summary>
        private static Wlasciwosc GetWlasciwosc(List<Wlasciwosc> listaWlasciwosci, NazwaWlasciwosciEnum nazwa)
        {
            return listaWlasciwosci.FirstOrDefault(r => r.NazwaAplikacyjna.Equals(nazwa));
        }
    }
}
