/*
 * Builds the order breakdown of a fence outline once, in the constructor, and afterwards only
 * hands out the results. Gates and wickets on each segment are walked in position order. A run of
 * them separated only by steel posts becomes one multi-item set, and a lone one becomes a single
 * kit with its neighbouring posts. Identical kits and sets are merged by type, segment comparison
 * and the neighbour-dependent order code and description, and the dictionary value counts them.
 * Posts claimed by kits are then subtracted from the overall counts, so the post getter reports
 * only posts left between panels.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRo.Prices;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.Podstawowe;

namespace TelmeRo.Zamowienie
{
    /// <summary>
    /// Dzieli elementy projektu na pozycje zamówienia: przęsła, furtki i bramy z ich słupkami
    /// (komplety pojedyncze), bramy/furtki stojące obok siebie (zestawy), pozostałe słupki
    /// przęsłowe i CenterBoxy. Identyczne pozycje są łączone, a wartością słownika jest ich
    /// liczba. Słupki z sąsiedniego odcinka (duchy) i słupy murowane nie są liczone.
    /// </summary>
    public class Elementy2CSV
    {
        /// <summary>
        /// Source of the counts; also used to resolve ghost posts to their owner and to find
        /// neighbours when building order codes.
        /// </summary>
        private readonly Obrys obrys;

        /// <summary>
        /// Starts as the outline's order counts; the constructor lowers the count of every post
        /// taken into a kit and removes entries that reach zero. The getters read only panels,
        /// steel posts and CenterBoxes from it.
        /// </summary>
        private readonly Dictionary<Element, int> wszystkieElementy;
        /// <summary>
        /// Kit keys are compared by reference, so an identical kit is found by scanning Keys with
        /// CzyIdentyczne rather than by dictionary lookup.
        /// </summary>
        private readonly Dictionary<KompletPojedynczy, int> furtki = new Dictionary<KompletPojedynczy, int>();
        private readonly Dictionary<KompletPojedynczy, int> bramy = new Dictionary<KompletPojedynczy, int>();
        private readonly Dictionary<KompletZlozony, int> zestawy = new Dictionary<KompletZlozony, int>();

        public Elementy2CSV(Obrys obrys)
        {
            this.obrys = obrys;
            wszystkieElementy = obrys.GetElementsForZamowienie();

            // UIDs of posts already assigned to a kit or set, shared across all segments, so a
            // post standing next to two kits goes only to the first one reached.
            List<string> slupkiWKompletach = new List<string>();
            foreach (Odcinek odcinek in obrys.odcinki)
            {
                // Gates and wickets already absorbed into a set on this segment, so the outer loop
                // skips them.
                List<Element> uzyte = new List<Element>();
                // Sorting by Rzedna1 makes each run start at its first item, so the chain only has
                // to be walked forward.
                foreach (Element el in odcinek.elementy.Where(CzyBramaLubFurtka).OrderBy(r => r.Rzedna1))
                {
                    if (uzyte.Contains(el))
                        continue;

                    // bramy/furtki rozdzielone tylko słupkiem tworzą jeden zestaw
                    List<Element> elementy = new List<Element> { el };
                    List<Element> slupki = new List<Element>();
                    // Post before the first item; DodajSlupek ignores a null or non-post neighbour
                    // at the segment start.
                    DodajSlupek(slupki, slupkiWKompletach, odcinek.GetElementPoprzedniRzedna(el));
                    Element biezacy = el;
                    while (true)
                    {
                        // Example: wicket W, post P1, gate B, post P2, then a panel. The posts
                        // collected are P1 and then P2, and the chain becomes [W, B]. The loop
                        // ends because the element after P2 is not a post.
                        Element nastepny = odcinek.GetElementNastepnyRzedna(biezacy);
                        DodajSlupek(slupki, slupkiWKompletach, nastepny);
                        Element zaSlupkiem = nastepny is SlupStalowy ? odcinek.GetElementNastepnyRzedna(nastepny) : null;
                        // Stops at the segment end, at anything that is not a gate or wicket, and
                        // at an item already in the chain.
                        if (zaSlupkiem == null || !CzyBramaLubFurtka(zaSlupkiem) || elementy.Contains(zaSlupkiem))
                            break;
                        elementy.Add(zaSlupkiem);
                        biezacy = zaSlupkiem;
                    }
                    uzyte.AddRange(elementy);

                    // dodatkowy słup najazdowy bramy przesuwnej jest zamawiany razem z jej słupkami
                    foreach (BramaPrzesuwna brama in elementy.OfType<BramaPrzesuwna>())
                    {
                        SlupStalowy slupNajazdowy = brama.GetObiektDodatkowegoSlupaNajazdowego().dodatkowySlupNajazdowy;
                        if (slupNajazdowy != null)
                        {
                            // The extra approach post comes from the gate object rather than the
                            // segment's list, so its price is filled here before it joins the
                            // kit's posts.
                            new PricesService().FillPrice(slupNajazdowy);
                            slupki.Add(slupNajazdowy);
                        }
                    }

                    // One item makes a single kit: a wicket goes to furtki, and either kind of
                    // gate goes to bramy. Two or more items make a set.
                    if (elementy.Count == 1)
                        DodajKompletPojedynczy(el is Furtka ? furtki : bramy, el, slupki);
                    else
                        DodajKompletZlozony(elementy, slupki);
                }
            }

            // słupki kompletów nie są już słupkami przęsłowymi
            foreach (string uid in slupkiWKompletach)
            {
                // The UID can appear on several segments as a ghost; the owner is the first
                // segment where it is not one, and a post with no owner is skipped.
                Odcinek odcinek = obrys.odcinki.FirstOrDefault(r => r.GetElementUID(uid) != null && !r.GetElementUID(uid).IsSlupZSasiedniejStrony());
                if (odcinek == null)
                    continue;
                Element slup = odcinek.GetElementUID(uid);
                // The counted key can be a different but identical instance, so when the post
                // itself is not a key, the first key of the same type that the segment calls
                // identical is decremented instead.
                Element klucz = wszystkieElementy.Keys.Contains(slup) ? slup
                    : wszystkieElementy.Keys.FirstOrDefault(r => r.GetType() == slup.GetType() && odcinek.CzyElementySaIdentyczne(r, slup, true));
                if (klucz == null)
                    continue;
                // Example: a key counted 3 with two of its posts in kits drops to 1; a third kit
                // post would remove it, so no zero or negative counts remain.
                if (--wszystkieElementy[klucz] <= 0)
                    wszystkieElementy.Remove(klucz);
            }
        }

        public Dictionary<Element, int> GetPrzeslaForZamowienie()
        {
            // Filters into a new dictionary, so adding or removing entries in the result leaves
            // wszystkieElementy unchanged.
            return wszystkieElementy.Where(r => r.Key is Przeslo).ToDictionary(r => r.Key, r => r.Value);
        }

        /// <summary>
        /// Słupki stalowe, które nie należą do żadnego kompletu.
        /// </summary>
        public Dictionary<Element, int> GetPrzeslaSlupyForZamowienie()
        {
            // Read after the constructor's subtraction, so posts belonging to kits are already
            // excluded.
            return wszystkieElementy.Where(r => r.Key is SlupStalowy).ToDictionary(r => r.Key, r => r.Value);
        }

        /// <summary>
        /// CenterBoxy i PaxBoxy.
        /// </summary>
        public Dictionary<Element, int> GetCenterBoxForZamowienie()
        {
            return wszystkieElementy.Where(r => r.Key is CenterBox).ToDictionary(r => r.Key, r => r.Value);
        }

        public Dictionary<KompletPojedynczy, int> GetFurtkiForZamowienie()
        {
            // Returns the live dictionary, not a copy.
            return furtki;
        }

        public Dictionary<KompletPojedynczy, int> GetBramyForZamowienie()
        {
            return bramy;
        }

        public Dictionary<KompletZlozony, int> GetZestawyForZamowienie()
        {
            return zestawy;
        }

        private static bool CzyBramaLubFurtka(Element el)
        {
            return el is Furtka || el is BramaPrzesuwna || el is BramaDwuskrzydlowa;
        }

        /// <summary>
        /// Dodaje słupek stalowy obok bramy/furtki. Duch zastępowany jest słupkiem z odcinka,
        /// do którego należy; słupek już przypisany do innego kompletu jest pomijany.
        /// </summary>
        private void DodajSlupek(List<Element> slupki, List<string> slupkiWKompletach, Element el)
        {
            // Also drops a null neighbour at either end of a segment.
            if (!(el is SlupStalowy))
                return;
            if (el.IsSlupZSasiedniejStrony())
            {
                // A ghost is replaced by the same-UID element from its owning segment; if no owner
                // is found, the ghost itself is kept.
                Element wlasciciel = obrys.GetOdcinekNaKtorymJestElement(el)?.GetElementUID(el.UID);
                if (wlasciciel != null)
                    el = wlasciciel;
            }
            // Deduplication is by UID, so a ghost and its owner count as the same post.
            if (slupkiWKompletach.Contains(el.UID))
                return;
            slupkiWKompletach.Add(el.UID);
            slupki.Add(el);
        }

        private void DodajKompletPojedynczy(Dictionary<KompletPojedynczy, int> komplety, Element el, List<Element> slupki)
        {
            Dictionary<Element, int> slupkiPogrupowane = Pogrupuj(slupki);
            // A kit matches only when both the gate or wicket and the grouped posts are identical;
            // the first match wins.
            KompletPojedynczy komplet = komplety.Keys.FirstOrDefault(r => CzyIdentyczne(r.Element, el) && CzyIdentyczne(r.SlupkiPogrupowane, slupkiPogrupowane));
            if (komplet == null)
            {
                komplet = new KompletPojedynczy { Element = el, SlupkiPogrupowane = slupkiPogrupowane };
                // A new kit starts at 0 so the increment below gives 1.
                komplety.Add(komplet, 0);
            }
            // Element stays the first instance, while Elementy and Slupki collect every merged
            // instance.
            komplet.Elementy.Add(el);
            komplet.Slupki.AddRange(slupki);
            komplety[komplet]++;
        }

        private void DodajKompletZlozony(List<Element> elementy, List<Element> slupki)
        {
            // Each item counts 1 because every instance is its own key; CzyIdentyczne ignores
            // order, so [W, B] merges with [B', W'] when the pairs are identical.
            Dictionary<Element, int> elementyZestawu = elementy.ToDictionary(r => r, r => 1);
            Dictionary<Element, int> slupkiPogrupowane = Pogrupuj(slupki);
            KompletZlozony zestaw = zestawy.Keys.FirstOrDefault(r => CzyIdentyczne(r.Elementy, elementyZestawu) && CzyIdentyczne(r.SlupkiPogrupowane, slupkiPogrupowane));
            if (zestaw == null)
            {
                zestaw = new KompletZlozony { Elementy = elementyZestawu, SlupkiPogrupowane = slupkiPogrupowane };
                zestawy.Add(zestaw, 0);
            }
            zestaw.Slupki.AddRange(slupki);
            zestawy[zestaw]++;
        }

        private Dictionary<Element, int> Pogrupuj(List<Element> elementy)
        {
            Dictionary<Element, int> pogrupowane = new Dictionary<Element, int>();
            foreach (Element el in elementy)
            {
                // The first member of each group becomes the key. Example: [P1, P2, P3] with P3
                // identical to P1 gives {P1:2, P2:1}.
                Element klucz = pogrupowane.Keys.FirstOrDefault(r => CzyIdentyczne(r, el));
                if (klucz == null)
                    pogrupowane.Add(el, 1);
                else
                    pogrupowane[klucz]++;
            }
            return pogrupowane;
        }

        /// <summary>
        /// Te same elementy (po każdym z nich tyle samo), w dowolnej kolejności.
        /// </summary>
        private bool CzyIdentyczne(Dictionary<Element, int> a, Dictionary<Element, int> b)
        {
            if (a.Count != b.Count)
                return false;
            // Matched keys are removed from wolne so one key of b cannot pair with two keys of a.
            // Example: a {X:2, Y:1} against b {Y2:1, X2:2} pairs X with X2 and Y with Y2.
            List<Element> wolne = b.Keys.ToList();
            foreach (KeyValuePair<Element, int> kv in a)
            {
                // A pair needs the same count as well as an identical element.
                Element para = wolne.FirstOrDefault(r => b[r] == kv.Value && CzyIdentyczne(r, kv.Key));
                if (para == null)
                    return false;
                wolne.Remove(para);
            }
            return true;
        }

        /// <summary>
        /// Elementy tego samego typu, identyczne według odcinka i z tym samym kodem i opisem
        /// zamówienia (które zależą od sąsiadów).
        /// </summary>
        private bool CzyIdentyczne(Element a, Element b)
        {
            // The same instance needs no code building.
            if (a == b)
                return true;
            // The segment comparison is taken from the first segment, which exists here because
            // kits are only built while iterating segments.
            if (a.GetType() != b.GetType() || !obrys.odcinki.First().CzyElementySaIdentyczne(a, b, true))
                return false;
            // Code and description depend on neighbours, so two posts that are otherwise identical
            // but stand next to different elements stay separate.
            return GetKodIOpis(a) == GetKodIOpis(b);
        }

        private string GetKodIOpis(Element el)
        {
            // Neighbours are looked up across the whole outline, not within one segment.
            Element poprzedni = obrys.GetElementPoprzedniRzedna(el);
            Element nastepny = obrys.GetElementNastepnyRzedna(el);
            return el.GetKodForZamowienie(poprzedni, nastepny) + ";" + el.GetOpisForZamowienie(poprzedni, nastepny);
        }
    }
}
