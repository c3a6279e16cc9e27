/*
 * Keeps static, process-wide catalogs of property definitions, one list per element kind and fence
 * system, built from in-memory database tables. FillFromDB must run first: it loads every table,
 * builds each list, and also keeps the table of default widths. Other code looks up a catalog by
 * element prefix and receives either the shared list itself or fresh copies for a new element.
 * Language-layer text is written onto the shared entries after loading. CompareList and
 * CheckListaWlasciwosci compare or carry over the selected values between an element's old and new
 * property lists.
 */
using TelmeRo.DBService;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Elementy;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;

namespace TelmeRo.WlasciwosciClasses
{
    public class WlasciwosciService
    {
        /// <summary>
        /// Each of these lists is the master definition set for one element kind. FillFromDB
        /// replaces them with new objects. GetListaWlasciwosci returns these same instances, so any
        /// edit made through it, such as saveDefaults, changes state that every later lookup
        /// shares.
        /// </summary>
        public static List<Wlasciwosc> wlasciwosciPrzeslo = new List<Wlasciwosc>();
        public static List<Wlasciwosc> wlasciwosciFurtka = new List<Wlasciwosc>();
        public static List<Wlasciwosc> wlasciwosciBramaPrzesuwna = new List<Wlasciwosc>();
        public static List<Wlasciwosc> wlasciwosciBramaDwuskrzydlowa = new List<Wlasciwosc>();
        public static List<Wlasciwosc> wlasciwosciCenterBox_PaxBox = new List<Wlasciwosc>();
        public static List<Wlasciwosc> wlasciwosciPortaLux = new List<Wlasciwosc>();
        public static List<Wlasciwosc> wlasciwosciSlup = new List<Wlasciwosc>();
        public static List<Wlasciwosc> wlasciwosciSlupMurowany = new List<Wlasciwosc>();
        public static List<Wlasciwosc> wlasciwosciPrzesloPanelowe = new List<Wlasciwosc>();
        public static List<Wlasciwosc> wlasciwosciFurtkaPanelowe = new List<Wlasciwosc>();
        public static List<Wlasciwosc> wlasciwosciBramaPrzesuwnaPanelowe = new List<Wlasciwosc>();
        public static List<Wlasciwosc> wlasciwosciBramaDwuskrzydlowaPanelowe = new List<Wlasciwosc>();
        public static List<Wlasciwosc> wlasciwosciSlupPanelowe = new List<Wlasciwosc>();
        public static List<Wlasciwosc> wlasciwosciPrzesloAluminium = new List<Wlasciwosc>();
        public static List<Wlasciwosc> wlasciwosciFurtkaAluminium = new List<Wlasciwosc>();
        public static List<Wlasciwosc> wlasciwosciBramaPrzesuwnaAluminium = new List<Wlasciwosc>();
        public static List<Wlasciwosc> wlasciwosciBramaDwuskrzydlowaAluminium = new List<Wlasciwosc>();
        public static List<Wlasciwosc> wlasciwosciSlupAluminium = new List<Wlasciwosc>();

        /// <summary>
        /// Rows are matched by GetSzerokoscDomyslna on the columns symbol_elementu, wzor and
        /// wartosc. The table stays empty until FillFromDB gets through every list load.
        /// </summary>
        public static DataTable dtSzerokosciDomyslne = new DataTable();

        /// <summary>
        /// Returns an empty string on success, otherwise the first error message. Loading stops at
        /// that first failure, so lists already assigned hold new data while the later ones keep
        /// their earlier contents, which are empty at startup.
        /// </summary>
        public static string FillFromDB()
        {
            string error = string.Empty;
            Dictionary<string, DataTable> kolekcja = new Dictionary<string, DataTable>();
            // The database service is disposed here, before any parsing, so all later work runs on
            // the returned in-memory tables.
            using (SQLLiteServiceDaneApp dBService = new SQLLiteServiceDaneApp())
            {
                error = string.Empty;
                kolekcja = dBService.ZwrocKolekcjeTabel(ref error);
            }

            if (!string.IsNullOrEmpty(error))
            {
                return error;
            }

            // The bool overload with true feeds the unsuffixed lists, false feeds the Panelowe
            // lists, and the SystemOgrodzen.Aluminium overload feeds the Aluminium lists.
            // GetListaWlasciwosci maps prefixes back to lists the same way.
            wlasciwosciPrzeslo = FillSingleListaWlasciwosci(ref kolekcja, ref error, Przeslo.GetPrefixStatic(true));
            if (!string.IsNullOrEmpty(error))
            {
                return error;
            }

            wlasciwosciFurtka = wlasciwosciFurtka = FillSingleListaWlasciwosci(ref kolekcja, ref error, Furtka.GetPrefixStatic(true));
            if (!string.IsNullOrEmpty(error))
            {
                return error;
            }

            wlasciwosciBramaPrzesuwna = FillSingleListaWlasciwosci(ref kolekcja, ref error, BramaPrzesuwna.GetPrefixStatic(true));
            if (!string.IsNullOrEmpty(error))
            {
                return error;
            }

            wlasciwosciBramaDwuskrzydlowa = FillSingleListaWlasciwosci(ref kolekcja, ref error, BramaDwuskrzydlowa.GetPrefixStatic(true));
            if (!string.IsNullOrEmpty(error))
            {
                return error;
            }

            // This single list serves both CenterBox and PaxBox. PortaLux and SlupMurowany are
            // likewise loaded once with true, yet are returned for either flag value.
            wlasciwosciCenterBox_PaxBox= FillSingleListaWlasciwosci(ref kolekcja, ref error, CenterBox.GetPrefixStatic(true));
            if (!string.IsNullOrEmpty(error))
            {
                return error;
            }

            wlasciwosciPortaLux = FillSingleListaWlasciwosci(ref kolekcja, ref error, PortaLux.GetPrefixStatic(true));
            if (!string.IsNullOrEmpty(error))
            {
                return error;
            }

            wlasciwosciSlup = FillSingleListaWlasciwosci(ref kolekcja, ref error, SlupStalowy.GetPrefixStatic(true));
            if (!string.IsNullOrEmpty(error))
            {
                return error;
            }

            wlasciwosciSlupMurowany = FillSingleListaWlasciwosci(ref kolekcja, ref error, SlupMurowany.GetPrefixStatic(true));
            if (!string.IsNullOrEmpty(error))
            {
                return error;
            }

            wlasciwosciPrzesloAluminium = FillSingleListaWlasciwosci(ref kolekcja, ref error, Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium));
            if (!string.IsNullOrEmpty(error))
            {
                return error;
            }

            wlasciwosciFurtkaAluminium = FillSingleListaWlasciwosci(ref kolekcja, ref error, Furtka.GetPrefixStatic(SystemOgrodzen.Aluminium));
            if (!string.IsNullOrEmpty(error))
            {
                return error;
            }

            wlasciwosciBramaPrzesuwnaAluminium = FillSingleListaWlasciwosci(ref kolekcja, ref error, BramaPrzesuwna.GetPrefixStatic(SystemOgrodzen.Aluminium));
            if (!string.IsNullOrEmpty(error))
            {
                return error;
            }

            wlasciwosciBramaDwuskrzydlowaAluminium = FillSingleListaWlasciwosci(ref kolekcja, ref error, BramaDwuskrzydlowa.GetPrefixStatic(SystemOgrodzen.Aluminium));
            if (!string.IsNullOrEmpty(error))
            {
                return error;
            }

            wlasciwosciSlupAluminium = FillSingleListaWlasciwosci(ref kolekcja, ref error, SlupStalowy.GetPrefixStatic(SystemOgrodzen.Aluminium));
            if (!string.IsNullOrEmpty(error))
            {
                return error;
            }

            wlasciwosciPrzesloPanelowe = FillSingleListaWlasciwosci(ref kolekcja, ref error, Przeslo.GetPrefixStatic(false));
            if (!string.IsNullOrEmpty(error))
            {
                return error;
            }

            wlasciwosciFurtkaPanelowe = FillSingleListaWlasciwosci(ref kolekcja, ref error, Furtka.GetPrefixStatic(false));
            if (!string.IsNullOrEmpty(error))
            {
                return error;
            }

            wlasciwosciBramaPrzesuwnaPanelowe = FillSingleListaWlasciwosci(ref kolekcja, ref error, BramaPrzesuwna.GetPrefixStatic(false));
            if (!string.IsNullOrEmpty(error))
            {
                return error;
            }

            wlasciwosciBramaDwuskrzydlowaPanelowe = FillSingleListaWlasciwosci(ref kolekcja, ref error, BramaDwuskrzydlowa.GetPrefixStatic(false));
            if (!string.IsNullOrEmpty(error))
            {
                return error;
            }

            wlasciwosciSlupPanelowe = FillSingleListaWlasciwosci(ref kolekcja, ref error, SlupStalowy.GetPrefixStatic(false));
            if (!string.IsNullOrEmpty(error))
            {
                return error;
            }

            // The indexer throws KeyNotFoundException when this table is absent, unlike the
            // property tables, which report a missing table through the error string.
            dtSzerokosciDomyslne = kolekcja["SzerokosciDomyslne"];

            return error;
        }

        /// <summary>
        /// Needs two tables named from the prefix: for prefix "X", "X_Wlasciwosci" holds one row
        /// per property and "X_WartosciWlasciwosci" holds the values. If either table is missing,
        /// it sets error and returns an empty list.
        /// </summary>
        private static List<Wlasciwosc> FillSingleListaWlasciwosci(ref Dictionary<string, DataTable> kolekcja, ref string error, string prefix)
        {
            List<Wlasciwosc> lista = new List<Wlasciwosc>();
            DataTable dataTable = null;
            DataTable wartosci = null;
            if (kolekcja.ContainsKey(prefix + "_Wlasciwosci"))
            {
                dataTable = kolekcja[prefix + "_Wlasciwosci"];
            }
            else
            {
                error = "Table not found: " + prefix + "_Wlasciwosci";
                return lista;
            }

            if (kolekcja.ContainsKey(prefix + "_WartosciWlasciwosci"))
            {
                wartosci = kolekcja[prefix + "_WartosciWlasciwosci"];
            }
            else
            {
                error = "Table not found: " + prefix + "_WartosciWlasciwosci";
                return lista;
            }

            foreach (DataRow row in dataTable.Rows)
            {
                DataTable dtWartosci = null;
                // Values are matched by comparing the string forms of IdWlasciwosc and id, so a
                // numeric 5 and the text "5" match. A property with no values gets a null table,
                // because CopyToDataTable throws on an empty sequence.
                var rows = wartosci.Rows.Cast<DataRow>().AsEnumerable().Where(r => r["IdWlasciwosc"].ToString().Equals(row["id"].ToString()));
                if (rows.Any())
                {
                    dtWartosci = rows.CopyToDataTable();
                }

                var wl = new Wlasciwosc(row, dtWartosci);
                lista.Add(wl);
            }

            if (lista != null)
            {
                // OrderBy is a stable sort, so entries with equal LP keep their table row order.
                lista = lista.OrderBy(r => r.LP).ToList();
            }

            return lista;
        }

        /// <summary>
        /// Returns a copy, so the caller can change it without touching the catalog. Returns null
        /// when no entry has that name and takes the first match if several do. An unknown prefix
        /// yields a null list, and then Where throws ArgumentNullException.
        /// </summary>
        public static Wlasciwosc GetWlasciwoscCopy(NazwaWlasciwosciEnum nazwa, string prefix)
        {
            var lista = GetListaWlasciwosci(prefix);
            var wl = lista.Where(r => r.NazwaAplikacyjna == nazwa);
            if (!wl.Any())
            {
                return null;
            }

            return wl.First().Copy();
        }

        /// <summary>
        /// Prefixes are tested in this fixed order and the first match wins, so if two calls to
        /// GetPrefixStatic produced the same string, the earlier branch would be chosen. The result
        /// is the live shared list, not a copy, and it is null for an unrecognised prefix.
        /// </summary>
        public static List<Wlasciwosc> GetListaWlasciwosci(string prefix)
        {
            if (prefix == Przeslo.GetPrefixStatic(true))
            {
                return wlasciwosciPrzeslo;
            }

            if (prefix == Przeslo.GetPrefixStatic(false))
            {
                return wlasciwosciPrzesloPanelowe;
            }

            if (prefix == Furtka.GetPrefixStatic(true))
            {
                return wlasciwosciFurtka;
            }

            if (prefix == Furtka.GetPrefixStatic(false))
            {
                return wlasciwosciFurtkaPanelowe;
            }

            if (prefix == BramaPrzesuwna.GetPrefixStatic(true))
            {
                return wlasciwosciBramaPrzesuwna;
            }

            if (prefix == BramaPrzesuwna.GetPrefixStatic(false))
            {
                return wlasciwosciBramaPrzesuwnaPanelowe;
            }

            if (prefix == BramaDwuskrzydlowa.GetPrefixStatic(true))
            {
                return wlasciwosciBramaDwuskrzydlowa;
            }

            if (prefix == BramaDwuskrzydlowa.GetPrefixStatic(false))
            {
                return wlasciwosciBramaDwuskrzydlowaPanelowe;
            }

            if (prefix == SlupStalowy.GetPrefixStatic(true))
            {
                return wlasciwosciSlup;
            }

            if (prefix == SlupStalowy.GetPrefixStatic(false))
            {
                return wlasciwosciSlupPanelowe;
            }

            if (prefix == CenterBox.GetPrefixStatic(true))
            {
                return wlasciwosciCenterBox_PaxBox;
            }

            if (prefix == CenterBox.GetPrefixStatic(false))
            {
                return wlasciwosciCenterBox_PaxBox;
            }

            if (prefix == PortaLux.GetPrefixStatic(true))
            {
                return wlasciwosciPortaLux;
            }

            if (prefix == PortaLux.GetPrefixStatic(false))
            {
                return wlasciwosciPortaLux;
            }

            if (prefix == PaxBox.GetPrefixStatic(true))
            {
                return wlasciwosciCenterBox_PaxBox;
            }

            if (prefix == PaxBox.GetPrefixStatic(false))
            {
                return wlasciwosciCenterBox_PaxBox;
            }

            if (prefix == SlupMurowany.GetPrefixStatic(true))
            {
                return wlasciwosciSlupMurowany;
            }

            if (prefix == SlupMurowany.GetPrefixStatic(false))
            {
                return wlasciwosciSlupMurowany;
            }

            if (prefix == Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium))
            {
                return wlasciwosciPrzesloAluminium;
            }

            if (prefix == Furtka.GetPrefixStatic(SystemOgrodzen.Aluminium))
            {
                return wlasciwosciFurtkaAluminium;
            }

            if (prefix == BramaDwuskrzydlowa.GetPrefixStatic(SystemOgrodzen.Aluminium))
            {
                return wlasciwosciBramaDwuskrzydlowaAluminium;
            }

            if (prefix == BramaPrzesuwna.GetPrefixStatic(SystemOgrodzen.Aluminium))
            {
                return wlasciwosciBramaPrzesuwnaAluminium;
            }

            if (prefix == SlupStalowy.GetPrefixStatic(SystemOgrodzen.Aluminium))
            {
                return wlasciwosciSlupAluminium;
            }

            return null;
        }

        /// <summary>
        /// Writes each supplied property's current selection, as a string, into WartoscDomyslna of
        /// the catalog entry with the same name. This changes the shared list for all later lookups
        /// in the process.
        /// </summary>
        public static void saveDefaults(string prefix, List<Wlasciwosc> noweDomyslne)
        {
            var lista = GetListaWlasciwosci(prefix);
            foreach(Wlasciwosc wl in noweDomyslne) 
            {
                // SingleOrDefault throws if two catalog entries share a name, and a missing name
                // throws with the message shown. Entries handled before such a throw stay updated.
                Wlasciwosc wlAktualne = lista.SingleOrDefault(s => s.NazwaAplikacyjna == wl.NazwaAplikacyjna) ?? throw new InvalidOperationException($"Brak właściwości {wl.NazwaAplikacyjna} dla elementów z prefixem {prefix}.");
                wlAktualne.WartoscDomyslna = wl.GetWartoscWybranaAsString();
            }
            
        }

        /// <summary>
        /// Applies a dictionary from language-layer ids to text across all 18 catalogs. It must run
        /// after FillFromDB, because reloading replaces the lists with new objects that lack this
        /// text.
        /// </summary>
        public static void UpdateWarstwaJezykowa(Dictionary<string, string> slownik)
        {
            UpdateSingleListaWartosciWarstwaJezykowa(ref wlasciwosciPrzeslo, ref slownik);
            UpdateSingleListaWartosciWarstwaJezykowa(ref wlasciwosciFurtka, ref slownik);
            UpdateSingleListaWartosciWarstwaJezykowa(ref wlasciwosciBramaPrzesuwna, ref slownik);
            UpdateSingleListaWartosciWarstwaJezykowa(ref wlasciwosciBramaDwuskrzydlowa, ref slownik);
            UpdateSingleListaWartosciWarstwaJezykowa(ref wlasciwosciCenterBox_PaxBox, ref slownik);
            UpdateSingleListaWartosciWarstwaJezykowa(ref wlasciwosciPortaLux, ref slownik);
            UpdateSingleListaWartosciWarstwaJezykowa(ref wlasciwosciSlup, ref slownik);
            UpdateSingleListaWartosciWarstwaJezykowa(ref wlasciwosciSlupMurowany, ref slownik);
            UpdateSingleListaWartosciWarstwaJezykowa(ref wlasciwosciPrzesloPanelowe, ref slownik);
            UpdateSingleListaWartosciWarstwaJezykowa(ref wlasciwosciFurtkaPanelowe, ref slownik);
            UpdateSingleListaWartosciWarstwaJezykowa(ref wlasciwosciBramaPrzesuwnaPanelowe, ref slownik);
            UpdateSingleListaWartosciWarstwaJezykowa(ref wlasciwosciBramaDwuskrzydlowaPanelowe, ref slownik);
            UpdateSingleListaWartosciWarstwaJezykowa(ref wlasciwosciSlupPanelowe, ref slownik);
            UpdateSingleListaWartosciWarstwaJezykowa(ref wlasciwosciPrzesloAluminium, ref slownik);
            UpdateSingleListaWartosciWarstwaJezykowa(ref wlasciwosciFurtkaAluminium, ref slownik);
            UpdateSingleListaWartosciWarstwaJezykowa(ref wlasciwosciBramaPrzesuwnaAluminium, ref slownik);
            UpdateSingleListaWartosciWarstwaJezykowa(ref wlasciwosciBramaDwuskrzydlowaAluminium, ref slownik);
            UpdateSingleListaWartosciWarstwaJezykowa(ref wlasciwosciSlupAluminium, ref slownik);
        }

        /// <summary>
        /// An entry whose id is empty or missing from the dictionary keeps its earlier
        /// NazwaWarstwaJezykowa. Each value in listaWartosci follows the same rule.
        /// </summary>
        private static void UpdateSingleListaWartosciWarstwaJezykowa(ref List<Wlasciwosc> listaWlasciwosci, ref Dictionary<string, string> slownik)
        {
            foreach(Wlasciwosc wl in listaWlasciwosci) 
            {
                if (!string.IsNullOrEmpty(wl.IdWarstwyJezykowej) && slownik.ContainsKey(wl.IdWarstwyJezykowej))
                {
                    wl.NazwaWarstwaJezykowa = slownik[wl.IdWarstwyJezykowej];
                }
                
                if(wl.listaWartosci.Count > 0) 
                {
                    foreach(WartosciWlasciwosci wlw in wl.listaWartosci) 
                    {
                        if (!string.IsNullOrEmpty(wlw.IdWarstwyJezykowej) && slownik.ContainsKey(wlw.IdWarstwyJezykowej))
                        {
                            wlw.NazwaWarstwaJezykowa = slownik[wlw.IdWarstwyJezykowej];
                        }
                        
                    }
                }
            }
        }

        /// <summary>
        /// Same rules as the private variant, but it works on any list passed in, such as an
        /// element's own copies rather than a catalog.
        /// </summary>
        public static void UpdateListaWartosciWarstwaJezykowa(List<Wlasciwosc> listaWlasciwosci, Dictionary<string, string> slownik)
        {
            foreach (Wlasciwosc wl in listaWlasciwosci)
            {
                if (!string.IsNullOrEmpty(wl.IdWarstwyJezykowej) && slownik.ContainsKey(wl.IdWarstwyJezykowej))
                {
                    wl.NazwaWarstwaJezykowa = slownik[wl.IdWarstwyJezykowej];
                }

                if (wl.listaWartosci.Count > 0)
                {
                    foreach (WartosciWlasciwosci wlw in wl.listaWartosci)
                    {
                        if (!string.IsNullOrEmpty(wlw.IdWarstwyJezykowej) && slownik.ContainsKey(wlw.IdWarstwyJezykowej))
                        {
                            wlw.NazwaWarstwaJezykowa = slownik[wlw.IdWarstwyJezykowej];
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Builds a new list whose entries come from Copy on each catalog entry, kept in catalog
        /// (LP) order. An unknown prefix gives a null catalog, and the foreach then throws
        /// NullReferenceException.
        /// </summary>
        public static List<Wlasciwosc> GetListaWlasciwosciForNewElement(string prefix)
        {
            List<Wlasciwosc> lista = new List<Wlasciwosc>();
            var listaWl = GetListaWlasciwosci(prefix);
            foreach(var wl in listaWl)
            {
                lista.Add(wl.Copy());
            }

            return lista;
        }

        /// <summary>
        /// Returns null when the lists differ in count or in the names they contain. Otherwise it
        /// returns the names from lista2 whose selected value differs from the first lista1 entry
        /// with that name. Example: both lists hold A (Zakres) and B (Lancuch), and A changes from
        /// 2.0 to 2.5, so the result is [A]. Types other than the three checked are never reported.
        /// </summary>
        public static List<NazwaWlasciwosciEnum> CompareList(List<Wlasciwosc> lista1, List<Wlasciwosc> lista2)
        {
            List<NazwaWlasciwosciEnum> listaZmianProjektow = new List<NazwaWlasciwosciEnum>();
            // A count mismatch alone is enough to return null, before any names are inspected.
            if(lista1.Count != lista2.Count) {
                return null; }

            foreach (Wlasciwosc wlPo in lista2)
            {
                if(!lista1.Where(r => r.NazwaAplikacyjna.Equals(wlPo.NazwaAplikacyjna)).Any()) { return null; }
            }

            foreach (Wlasciwosc wlPrzed in lista1)
            {
                if (!lista2.Where(r => r.NazwaAplikacyjna.Equals(wlPrzed.NazwaAplikacyjna)).Any()) { return null; }
            }

            foreach(Wlasciwosc wlPo in lista2) 
            {
                var w = lista1.Where(r => r.NazwaAplikacyjna.Equals(wlPo.NazwaAplikacyjna));
                if(w.Any() )
                {
                    var wlPrzed = w.First();
                    // Each type is compared only on its own selected-value field. For Zakres the
                    // double values must match exactly, so 2.0 and 2.0000001 count as a change.
                    if(wlPo.Typ == TypWlasciwosci.Lancuch)
                    {
                        if(wlPo.WartoscWybrana != wlPrzed.WartoscWybrana)
                        {
                            listaZmianProjektow.Add(wlPo.NazwaAplikacyjna);
                        }
                    }
                    else if(wlPo.Typ == TypWlasciwosci.Zakres)
                    {
                        if(wlPo.WartoscWybranaDouble != wlPrzed.WartoscWybranaDouble)
                        {
                            listaZmianProjektow.Add(wlPo.NazwaAplikacyjna);
                        }
                    }
                    else if(wlPo.Typ == TypWlasciwosci.WartoscTekstowa)
                    {
                        if (wlPo.WartoscWybranaTekst != wlPrzed.WartoscWybranaTekst)
                        {
                            listaZmianProjektow.Add(wlPo.NazwaAplikacyjna);
                        }
                    }
                }
            }

            return listaZmianProjektow;
        }

        /// <summary>
        /// Rebuilds the element's list from fresh catalog copies and carries over the selected
        /// values by name. Properties no longer in the catalog are dropped, and new ones keep the
        /// values from their copies. The old list stays readable until the final assignment.
        /// </summary>
        public static void CheckListaWlasciwosci(Element el)
        {
            List<Wlasciwosc> lista = GetListaWlasciwosciForNewElement(el.GetPrefix());
            
            foreach(Wlasciwosc wlNew in lista) 
            {
                var wlOld = el.GetWlasciwosc(wlNew.NazwaAplikacyjna);
                // If the element lacks WysokoscOgrodzeniaPosesja, its value is taken from the
                // older Wysokosc property instead.
                if(wlOld == null && wlNew.NazwaAplikacyjna == NazwaWlasciwosciEnum.WysokoscOgrodzeniaPosesja)
                {
                    wlOld = el.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc);
                }

                if (wlOld != null)
                {
                    if(wlNew.Typ == TypWlasciwosci.Lancuch)
                    {
                        wlNew.SetWartoscWybranaLancuch(wlOld.WartoscWybrana);
                        // For SlupStalowy, the Przekroj default is also carried over, but only
                        // when the old default is non-empty.
                        if (wlNew.NazwaAplikacyjna == NazwaWlasciwosciEnum.Przekroj && el is SlupStalowy && wlOld.WartoscDomyslna != "")
                        {
                            wlNew.WartoscDomyslna = wlOld.WartoscDomyslna;
                        }
                    }
                    else if(wlNew.Typ == TypWlasciwosci.Zakres)
                    {
                        wlNew.WartoscWybranaDouble = wlOld.WartoscWybranaDouble;
                    }
                    else if(wlNew.Typ == TypWlasciwosci.WartoscTekstowa) 
                    {
                        wlNew.WartoscWybranaTekst = wlOld.WartoscWybranaTekst;  
                    }
                }
            }

            el.ListaWlasciwosci = lista;
        }

        /// <summary>
        /// A row matches when symbol_elementu equals the prefix and wzor equals the enum member's
        /// name as given by ToString. The first matching row is used, and -1 means no row matched.
        /// int.Parse throws FormatException if wartosc is not integer text.
        /// </summary>
        public static int GetSzerokoscDomyslna(string prefix, WartosciWlasciwosciEnum wartoscWlasciwosci)
        {
            var rows = dtSzerokosciDomyslne.Rows.Cast<DataRow>().AsEnumerable().Where(r => r["symbol_elementu"].ToString().Equals(prefix) && r["wzor"].ToString().Equals(wartoscWlasciwosci.ToString()));
            if (!rows.Any())
            {
                return -1;
            }

            return int.Parse(rows.First()["wartosc"].ToString());
        }

        /// <summary>
        /// Reads the fence system from ProjektService.projekt, so a project must be set first. For
        /// Stal: NOFpionowe with _50x30_20x20 or _50x30_25x25 gives U3, NOFpionowe with any other
        /// variant gives U2, and anything else gives U6. For Aluminium: NOFpoziome gives U6. Every
        /// other case falls through to Brak.
        /// </summary>
        public static WartosciWlasciwosciEnum GetUchwytStandardowy(WartosciWlasciwosciEnum wartoscNOF, WartosciWlasciwosciEnum wartoscWariant)
        {
            if(ProjektService.projekt.SystemOgrodzen == SystemOgrodzen.Stal)
            {
                if(wartoscNOF == WartosciWlasciwosciEnum.NOFpionowe && (wartoscWariant == WartosciWlasciwosciEnum._50x30_20x20 || wartoscWariant == WartosciWlasciwosciEnum._50x30_25x25))
                {
                    return WartosciWlasciwosciEnum.U3;
                }
                else if(wartoscNOF ==WartosciWlasciwosciEnum.NOFpionowe)
                {
                    return WartosciWlasciwosciEnum.U2;
                }
                else
                {
                    return WartosciWlasciwosciEnum.U6;
                }
                
            }
            else if (ProjektService.projekt.SystemOgrodzen == SystemOgrodzen.Aluminium)
            {
                if(wartoscNOF == WartosciWlasciwosciEnum.NOFpoziome)
                {
                    return WartosciWlasciwosciEnum.U6;
                }
            }

            return WartosciWlasciwosciEnum.Brak;
        }
    }
}
