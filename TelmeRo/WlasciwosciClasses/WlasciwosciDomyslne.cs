/*
 * Builds and holds an ordered list of default fence properties for one fence system, which can be
 * saved as XML. Each entry pairs a copy of a property from WlasciwosciService with a prefix and a
 * running number. Init fills the list for the chosen system, adjusts a few entries, then calls
 * InicjujDomyslnymi on each one. UzupelnijWartosciWlasciwosci refills value lists that are
 * missing. Get and its two wrappers look entries up by name and optional prefix.
 * CheckListaAfterChange re-evaluates value conditions that depend on a changed property, while
 * Remove and Sort keep the list in shape by reference and by lp.
 */
using TelmeRo.ProjectClasses.Elementy;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace TelmeRo.WlasciwosciClasses
{
    public class WlasciwosciDomyslne
    {
        /// <summary>
        /// The list is a public field, so XmlSerializer writes and reads it as an array whose items
        /// are typed as WlasciwoscDomyslna.
        /// </summary>
        [XmlArrayItem(typeof(WlasciwoscDomyslna))]
        public List<WlasciwoscDomyslna> lista = new List<WlasciwoscDomyslna>();

        /// <summary>
        /// Parameterless constructor as XmlSerializer requires; it leaves lista as the empty list
        /// from the field initializer.
        /// </summary>
        public WlasciwosciDomyslne() { }

        /// <summary>
        /// Replaces lista with a new list, so any earlier entries are dropped, not merged. A
        /// SystemOgrodzen value not handled by the switch leaves the list empty, and the loop below
        /// then does nothing.
        /// </summary>
        public void Init(SystemOgrodzen systemOgrodzen)
        {
            // nr starts at 1 and is post-incremented for each entry, so lp runs 1..N in the order
            // entries are added, which is the order Sort restores. Stal and Aluminium get 19
            // entries (lp 1 to 19); Panele gets 7.
            int nr = 1;
            lista = new List<WlasciwoscDomyslna>();
            // Passed to the bool overload of GetPrefixStatic for Stal and Panele, while Aluminium
            // uses the SystemOgrodzen overload instead.
            bool czyPrefiksPusty = true;

            switch (systemOgrodzen)
            {
                // Stal and WybierzSystem fall through to the same set of properties, so choosing
                // no system yields the steel defaults.
                case SystemOgrodzen.Stal:
                case SystemOgrodzen.WybierzSystem:
                    // The property copy and the stored prefix come from the same GetPrefixStatic
                    // call, so each entry's prefix matches the prefix its copy was fetched under,
                    // which Get and UzupelnijWartosciWlasciwosci rely on.
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.RodzajOgrodzenia, Przeslo.GetPrefixStatic(czyPrefiksPusty)), Przeslo.GetPrefixStatic(czyPrefiksPusty), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.Wzor, Przeslo.GetPrefixStatic(czyPrefiksPusty)), Przeslo.GetPrefixStatic(czyPrefiksPusty), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.WariantWypelnienia, Przeslo.GetPrefixStatic(czyPrefiksPusty)), Przeslo.GetPrefixStatic(czyPrefiksPusty), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.KonstrukcjaZamknieta, Przeslo.GetPrefixStatic(czyPrefiksPusty)), Przeslo.GetPrefixStatic(czyPrefiksPusty), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.Wersja, Przeslo.GetPrefixStatic(czyPrefiksPusty)), Przeslo.GetPrefixStatic(czyPrefiksPusty), nr++));
                    // The Wysokosc entry is built apart so its copy can be changed before it is
                    // added: Widoczna and WidocznaWstaw are both set to 0.
                    WlasciwoscDomyslna wysokoscWstaw = new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.Wysokosc, Przeslo.GetPrefixStatic(czyPrefiksPusty)), Przeslo.GetPrefixStatic(czyPrefiksPusty), nr++);
                    wysokoscWstaw.wlasciwosc.Widoczna = 0;
                    wysokoscWstaw.wlasciwosc.WidocznaWstaw = 0;
                    lista.Add(wysokoscWstaw);
                    // WysokoscOgrodzeniaPosesja gets Widoczna set to 1, while its WidocznaWstaw
                    // keeps whatever the copy came with.
                    WlasciwoscDomyslna wysokoscRysuj = new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.WysokoscOgrodzeniaPosesja, Przeslo.GetPrefixStatic(czyPrefiksPusty)), Przeslo.GetPrefixStatic(czyPrefiksPusty), nr++);
                    wysokoscRysuj.wlasciwosc.Widoczna = 1;
                    lista.Add(wysokoscRysuj);
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.Szerokosc, Przeslo.GetPrefixStatic(czyPrefiksPusty)), Przeslo.GetPrefixStatic(czyPrefiksPusty), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.Groty, Przeslo.GetPrefixStatic(czyPrefiksPusty)), Przeslo.GetPrefixStatic(czyPrefiksPusty), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.GrotyDolne, Przeslo.GetPrefixStatic(czyPrefiksPusty)), Przeslo.GetPrefixStatic(czyPrefiksPusty), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.Kolor, Przeslo.GetPrefixStatic(czyPrefiksPusty)), Przeslo.GetPrefixStatic(czyPrefiksPusty), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.KolorCeownikow, Przeslo.GetPrefixStatic(czyPrefiksPusty)), Przeslo.GetPrefixStatic(czyPrefiksPusty), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.IloscCeownikow, Przeslo.GetPrefixStatic(czyPrefiksPusty)), Przeslo.GetPrefixStatic(czyPrefiksPusty), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.RodzajPodmurowki, Przeslo.GetPrefixStatic(czyPrefiksPusty)), Przeslo.GetPrefixStatic(czyPrefiksPusty), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.WymiarPodmurowki, Przeslo.GetPrefixStatic(czyPrefiksPusty)), Przeslo.GetPrefixStatic(czyPrefiksPusty), nr++));
                    // From here the prefix comes from SlupStalowy, not Przeslo, so these four
                    // entries are keyed under the post prefix, and a Get with a prefix tells them
                    // apart from panel entries of the same name.
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.Przekroj, SlupStalowy.GetPrefixStatic(czyPrefiksPusty)), SlupStalowy.GetPrefixStatic(czyPrefiksPusty), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.RodzajSlupka, SlupStalowy.GetPrefixStatic(czyPrefiksPusty)), SlupStalowy.GetPrefixStatic(czyPrefiksPusty), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.Daszek, SlupStalowy.GetPrefixStatic(czyPrefiksPusty)), SlupStalowy.GetPrefixStatic(czyPrefiksPusty), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.Montaz, SlupStalowy.GetPrefixStatic(czyPrefiksPusty)), SlupStalowy.GetPrefixStatic(czyPrefiksPusty), nr++));
                    break;
                // Aluminium adds the same 19 properties in the same order as Stal, but every
                // prefix comes from the SystemOgrodzen overload with Aluminium, so lookups for
                // this system must pass that prefix.
                case SystemOgrodzen.Aluminium:
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.RodzajOgrodzenia, Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium)), Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.Wzor, Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium)), Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.WariantWypelnienia, Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium)), Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.KonstrukcjaZamknieta, Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium)), Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.Wersja, Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium)), Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium), nr++));
                    WlasciwoscDomyslna wysokoscWstawAlu = new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.Wysokosc, Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium)), Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium), nr++);
                    wysokoscWstawAlu.wlasciwosc.Widoczna = 0;
                    wysokoscWstawAlu.wlasciwosc.WidocznaWstaw = 0;
                    lista.Add(wysokoscWstawAlu);
                    WlasciwoscDomyslna wysokoscRysujAlu = new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.WysokoscOgrodzeniaPosesja, Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium)), Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium), nr++);
                    wysokoscRysujAlu.wlasciwosc.Widoczna = 1;
                    lista.Add(wysokoscRysujAlu);
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.Szerokosc, Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium)), Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.Groty, Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium)), Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.GrotyDolne, Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium)), Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.Kolor, Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium)), Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.KolorCeownikow, Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium)), Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.IloscCeownikow, Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium)), Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.RodzajPodmurowki, Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium)), Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.WymiarPodmurowki, Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium)), Przeslo.GetPrefixStatic(SystemOgrodzen.Aluminium), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.Przekroj, SlupStalowy.GetPrefixStatic(SystemOgrodzen.Aluminium)), SlupStalowy.GetPrefixStatic(SystemOgrodzen.Aluminium), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.RodzajSlupka, SlupStalowy.GetPrefixStatic(SystemOgrodzen.Aluminium)), SlupStalowy.GetPrefixStatic(SystemOgrodzen.Aluminium), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.Daszek, SlupStalowy.GetPrefixStatic(SystemOgrodzen.Aluminium)), SlupStalowy.GetPrefixStatic(SystemOgrodzen.Aluminium), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.Montaz, SlupStalowy.GetPrefixStatic(SystemOgrodzen.Aluminium)), SlupStalowy.GetPrefixStatic(SystemOgrodzen.Aluminium), nr++));
                    break;
                // Panele gets a shorter set of seven entries with no Szerokosc, so the relabel in
                // the loop below never applies to it; Montaz is again under the SlupStalowy
                // prefix.
                case SystemOgrodzen.Panele:
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.Wypelnienie, Przeslo.GetPrefixStatic(czyPrefiksPusty)), Przeslo.GetPrefixStatic(czyPrefiksPusty), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.Wysokosc, Przeslo.GetPrefixStatic(czyPrefiksPusty)), Przeslo.GetPrefixStatic(czyPrefiksPusty), nr++));
                    // Last() is the Wysokosc entry added just above, so only that entry's language
                    // id is overridden.
                    lista.Last().wlasciwosc.IdWarstwyJezykowej = "SzczegolyWysokoscPanela";
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.WysokoscOgrodzenia, Przeslo.GetPrefixStatic(czyPrefiksPusty)), Przeslo.GetPrefixStatic(czyPrefiksPusty), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.Kolor, Przeslo.GetPrefixStatic(czyPrefiksPusty)), Przeslo.GetPrefixStatic(czyPrefiksPusty), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.RodzajPodmurowki, Przeslo.GetPrefixStatic(czyPrefiksPusty)), Przeslo.GetPrefixStatic(czyPrefiksPusty), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.WymiarPodmurowki, Przeslo.GetPrefixStatic(czyPrefiksPusty)), Przeslo.GetPrefixStatic(czyPrefiksPusty), nr++));
                    lista.Add(new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(NazwaWlasciwosciEnum.Montaz, SlupStalowy.GetPrefixStatic(czyPrefiksPusty)), SlupStalowy.GetPrefixStatic(czyPrefiksPusty), nr++));
                    break;
            }

            // Runs for every system after the switch, so these changes come after the per-system
            // edits above.
            foreach (var rec in lista)
            {
                // A Szerokosc entry is relabelled only when its prefix equals the one the
                // SystemOgrodzen overload gives for this system. For Aluminium that holds by
                // construction. For Stal the entry was keyed with the bool overload, so it depends
                // on whether both overloads return the same prefix.
                if (rec.wlasciwosc.NazwaAplikacyjna == NazwaWlasciwosciEnum.Szerokosc && rec.prefix == Przeslo.GetPrefixStatic(systemOgrodzen))
                {
                    rec.wlasciwosc.IdWarstwyJezykowej = "ObrysDomyslneSzerokoscPrzesla";
                }
                // Called last, after the visibility and language-id changes, so it runs on each
                // entry's final settings.
                rec.wlasciwosc.InicjujDomyslnymi();
            }
        }

        /// <summary>
        /// For each entry whose listaWartosci is null or empty, fetches a fresh copy with the same
        /// name and prefix and takes only its value list. The entry's other fields, including
        /// visibility, language id and lp, stay as they are. InicjujDomyslnymi is not called again
        /// for refilled lists.
        /// </summary>
        public void UzupelnijWartosciWlasciwosci()
        {
            foreach (var rec in lista)
            {
                if (rec.wlasciwosc.listaWartosci == null || rec.wlasciwosc.listaWartosci.Count == 0)
                {
                    rec.wlasciwosc.listaWartosci = new WlasciwoscDomyslna(WlasciwosciService.GetWlasciwoscCopy(rec.wlasciwosc.NazwaAplikacyjna, rec.prefix), rec.prefix, rec.lp).wlasciwosc.listaWartosci;
                }
            }
        }


        /// <summary>
        /// Filters by name first. The prefix filter applies only when prefix is non-empty and at
        /// least one entry has that name. With an empty prefix the first entry of that name is
        /// returned, whatever its prefix. For example, Get(Montaz) in a Panele list returns the
        /// single Montaz entry, while Get(Montaz, p) returns null if p differs from its SlupStalowy
        /// prefix.
        /// </summary>
        public WlasciwoscDomyslna Get(NazwaWlasciwosciEnum nazwa, string prefix = "")
        {
            // The query is deferred, so the Any and First calls below each enumerate lista again.
            IEnumerable<WlasciwoscDomyslna> lista2 = this.lista.Where<WlasciwoscDomyslna>(r => r.wlasciwosc.NazwaAplikacyjna.Equals(nazwa));

            if (lista2.Any() && !string.IsNullOrEmpty(prefix))
            {
                lista2 = lista2.Where<WlasciwoscDomyslna>(r => r.prefix.Equals(prefix));
            }

            // Returns null rather than throwing when nothing matches, so callers must check for
            // null.
            if (lista2.Any<WlasciwoscDomyslna>())
            {
                return lista2.First<WlasciwoscDomyslna>();
            }

            return null;
        }

        /// <summary>
        /// Unwraps the entry found by Get to its property, passing null through when the name and
        /// prefix match nothing.
        /// </summary>
        public Wlasciwosc GetWlasciwosc(NazwaWlasciwosciEnum nazwa, string prefix = "")
        {
            WlasciwoscDomyslna lista = this.Get(nazwa, prefix);
            if (lista != null)
            {
                return lista.wlasciwosc;
            }

            return null;
        }

        /// <summary>
        /// Returns exactly what Get returns, with the same null rule.
        /// </summary>
        public WlasciwoscDomyslna GetWlasciwoscDomysl(NazwaWlasciwosciEnum nazwa, string prefix = "")
        {
            WlasciwoscDomyslna lista = this.Get(nazwa, prefix);
            if (lista != null)
            {
                return lista;
            }

            return null;
        }

        /// <summary>
        /// Method that checks if conditions are met for all records,
        /// if condition is satisfied it marks flag WarunekSpelniony as
        /// true otherwise it marks flag WarunekSpelniony as false
        /// </summary>
        /// <param name="nazwaZmieniona"></param>
        public void CheckListaAfterChange(NazwaWlasciwosciEnum nazwaZmieniona)
        {
            // Takes the first entry with the changed name and ignores prefix. First throws
            // InvalidOperationException if no entry has that name, so the caller must pass a name
            // present in the list.
            Wlasciwosc wlasciwoscZmieniona = this.lista.Where<WlasciwoscDomyslna>(r => r.wlasciwosc.NazwaAplikacyjna.Equals(nazwaZmieniona)).First().wlasciwosc;

            foreach (WlasciwoscDomyslna rec in this.lista)
            {
                // Compares names only, so every entry sharing the changed name is skipped, even
                // one under a different prefix.
                if (rec.wlasciwosc.NazwaAplikacyjna != wlasciwoscZmieniona.NazwaAplikacyjna)
                {
                    // Each other entry's listaWartosci must be non-null here, or the foreach
                    // throws; Init and UzupelnijWartosciWlasciwosci are the places that fill it.
                    foreach (WartosciWlasciwosci r in rec.wlasciwosc.listaWartosci)
                    {
                        // Each value can name the properties its availability condition reads;
                        // values with no such list are left untouched.
                        List<NazwaWlasciwosciEnum> listaPotrzebnychWartosci = r.GetListaPotrzebnychWartosciDoWarunku();

                        if (listaPotrzebnychWartosci != null && listaPotrzebnychWartosci.Count > 0)
                        {
                            // Only values whose condition mentions the changed property are
                            // re-evaluated; all others keep their current WarunekSpelniony.
                            if (listaPotrzebnychWartosci.Contains(nazwaZmieniona))
                            {
                                // The dictionary holds only the changed property's value, keyed by
                                // its name. Which field is read depends on Typ: Lancuch gives
                                // WartoscWybrana, Zakres gives WartoscWybranaDouble, and
                                // WartoscTekstowa gives WartoscWybranaTekst. Any other type leaves
                                // the dictionary empty, and the check still runs on it.
                                Dictionary<NazwaWlasciwosciEnum, object> valueToCheck = new Dictionary<NazwaWlasciwosciEnum, object>();
                                if (wlasciwoscZmieniona.Typ == TypWlasciwosci.Lancuch)
                                {
                                    valueToCheck.Add(nazwaZmieniona, wlasciwoscZmieniona.WartoscWybrana);
                                }
                                else if (wlasciwoscZmieniona.Typ == TypWlasciwosci.Zakres)
                                {
                                    valueToCheck.Add(nazwaZmieniona, wlasciwoscZmieniona.WartoscWybranaDouble);
                                }
                                else if (wlasciwoscZmieniona.Typ == TypWlasciwosci.WartoscTekstowa)
                                {
                                    valueToCheck.Add(nazwaZmieniona, wlasciwoscZmieniona.WartoscWybranaTekst);
                                }

                                // The result overwrites the flag, so a value can become available
                                // again as well as unavailable.
                                r.WarunekSpelniony = r.CzyRekordSpelniaWarunek(valueToCheck);
                            }
                        }


                    };
                }
            }
        }

        /// <summary>
        /// List.Remove drops the first matching occurrence of each item, using the item's Equals.
        /// Items not in lista are skipped without error, and duplicates in listToRemove remove one
        /// occurrence each.
        /// </summary>
        public void Remove(List<WlasciwoscDomyslna> listToRemove)
        {
            for (int i = 0; i < listToRemove.Count; i++)
            {
                this.lista.Remove(listToRemove[i]);
            }
        }

        /// <summary>
        /// OrderBy is stable, so entries with equal lp keep their relative order. The result is a
        /// new list assigned to lista, so any code still holding the old list reference does not
        /// see the new order.
        /// </summary>
        public void Sort()
        {
            this.lista = this.lista.OrderBy(r => r.lp).ToList();
        }
    }
}
