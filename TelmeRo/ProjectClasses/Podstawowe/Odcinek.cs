/*
 * Models one side of a fence as a list of elements placed by ordinate in millimetres from the
 * side's start, and carries out the edits on it: inserting, filling gaps with posts and panels,
 * deleting, sliding, resizing and reversing direction. Insertion and width changes are first tried
 * on a copy of the list from GetElementsCopy and only repeated on elementy when the trial
 * succeeds. After a change the list is re-sorted by Rzedna1, neighbour properties are refreshed
 * through UstawWlasciwosciSasiadow and symbols are reassigned by PrzeliterujElementy. Neighbours
 * are found by ordinates touching within EPS, so a gap between two elements makes them
 * non-neighbours. The push and slide logic refuses to move anchored elements and posts from
 * adjacent sides.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using ObleTix;
using ObleTix.Konstrukcje;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.Inne;
using TelmeRo.WlasciwosciClasses;

namespace TelmeRo.ProjectClasses.Podstawowe
{
    /// <summary>
    /// Jeden odcinek (strona) ogrodzenia: prosta od pktStart do pktEnd o długości Dlugosc (m),
    /// z elementami ustawionymi wzdłuż niego w rzędnych Rzedna1..Rzedna2 (mm od początku odcinka).
    /// Lista elementów jest zawsze posortowana po Rzedna1. Słupy z sąsiedniej strony (duchy) są
    /// kopiami narożnych słupów sąsiednich odcinków; nie przesuwa się ich ani nie usuwa stąd.
    /// </summary>
    [XmlInclude(typeof(Przeslo)), XmlInclude(typeof(Furtka)), XmlInclude(typeof(BramaPrzesuwna)), XmlInclude(typeof(BramaDwuskrzydlowa)),
     XmlInclude(typeof(SlupStalowy)), XmlInclude(typeof(SlupMurowany)), XmlInclude(typeof(CenterBox)), XmlInclude(typeof(PaxBox)),
     XmlInclude(typeof(PortaLux)), XmlInclude(typeof(ElementNieokreslony))]
    public class Odcinek : INotifyPropertyChanged
    {
        /// <summary>
        /// Tolerancja porównywania rzędnych [mm].
        /// </summary>
        private const double EPS = 0.5;

        private string symbol;
        private double dlugosc;
        /// <summary>
        /// New sides start in the steel system; InitWlasciwosciDomyslne builds the default
        /// properties from this value.
        /// </summary>
        private SystemOgrodzen systemOgrodzen = SystemOgrodzen.Stal;
        private bool wersjaPosesja = true;

        /// <summary>
        /// Plan coordinates of the side's ends; nothing in this class derives Dlugosc from them,
        /// and ZamienPunkty swaps them.
        /// </summary>
        public Point pktStart;
        public Point pktEnd;

        /// <summary>
        /// Public and changed in place by most methods. Index-based lookups such as
        /// GetElementPoprzedni, GetWolneMiejsca and GetPrzedzialyZajetosciRzednych walk it in
        /// order, so every placement ends with SortujElementy to keep it ascending by Rzedna1.
        /// </summary>
        public List<Element> elementy = new List<Element>();

        /// <summary>
        /// Per-side defaults; Copy rebuilds its lista, and GetAdditionalInfoToWlasciwosciCtrl reads
        /// the default fence type and pattern from it.
        /// </summary>
        public WlasciwosciDomyslne wlasciwosciDomyslne = new WlasciwosciDomyslne();

        public double PoziomOdniesieniaEtykietWysokosci { get; set; }

        /// <summary>
        /// Initialised here so a side built by the parameterless constructor, as XmlSerializer
        /// does, starts with an empty collection rather than null.
        /// </summary>
        public ObservableCollection<PomiarTerenu> PomiaryTerenu { get; set; } = new ObservableCollection<PomiarTerenu>();

        /// <summary>
        /// Parameterless constructor needed by XmlSerializer; the XmlInclude list on the class
        /// names the element subclasses it may create inside elementy.
        /// </summary>
        public Odcinek()
        {
        }

        public string Symbol
        {
            get { return symbol; }
            set
            {
                symbol = value;
                // The notification is raised even when the value does not change.
                NotifyPropertyChanged("Symbol");
            }
        }

        /// <summary>
        /// Długość odcinka w metrach (wpisywana przez użytkownika).
        /// </summary>
        public double Dlugosc
        {
            get { return dlugosc; }
            set
            {
                dlugosc = value;
                NotifyPropertyChanged("Dlugosc");
            }
        }

        public SystemOgrodzen SystemOgrodzen
        {
            get { return systemOgrodzen; }
            set
            {
                systemOgrodzen = value;
                NotifyPropertyChanged("SystemOgrodzen");
            }
        }

        public bool WersjaPosesja
        {
            get { return wersjaPosesja; }
            set
            {
                wersjaPosesja = value;
                NotifyPropertyChanged("WersjaPosesja");
            }
        }

        /// <summary>
        /// Element o podanym symbolu (pierwszy, gdy kilka identycznych ma ten sam symbol).
        /// </summary>
        public Element this[string symbolElementu]
        {
            get
            {
                // Guards against a null or empty argument, which would otherwise match an element
                // whose Symbol is null.
                if (string.IsNullOrEmpty(symbolElementu))
                    return null;
                return elementy.FirstOrDefault(r => r.Symbol == symbolElementu);
            }
        }

        public override string ToString()
        {
            return Symbol;
        }

        #region Odcinek

        public double DlugoscMM()
        {
            // Dlugosc is in metres while all ordinates are in millimetres; the bound checks
            // against the side's end use this value.
            return Dlugosc * 1000;
        }

        /// <summary>
        /// Długość jeszcze niezajęta przez elementy [m]; ujemna, gdy elementy są dłuższe od odcinka.
        /// </summary>
        public double DlugoscPozostala()
        {
            // Sums element widths, so gaps between elements count as free space and posts from
            // adjacent sides count as occupied. Example: a 10 m side with elements 0-2500 and
            // 4000-6000 gives (10000 - 4500) / 1000 = 5.5.
            double zajete = elementy.Sum(r => r.Rzedna2 - r.Rzedna1);
            return Math.Round((DlugoscMM() - zajete) / 1000, 3);
        }

        /// <summary>
        /// Długość do rysowania [m]: długość odcinka albo koniec ostatniego elementu, gdy wystaje.
        /// </summary>
        public double GetMaxDlugoscOdcinkaDoRysowania()
        {
            // GetMaxRzedna2 is in mm, hence the division; Dlugosc 10 with an element ending at
            // 10400 mm gives 10.4.
            return Math.Max(Dlugosc, GetMaxRzedna2() / 1000);
        }

        public int GetSymbolNumber()
        {
            // Character code of the first letter of the symbol, so Symbol must be non-empty here.
            return Symbol.ToCharArray()[0];
        }

        /// <summary>
        /// Odwraca kierunek odcinka; elementy, kotwice i pomiary zostają w tym samym miejscu w terenie.
        /// </summary>
        public void ZamienPunkty()
        {
            Point tmp = pktStart;
            pktStart = pktEnd;
            pktEnd = tmp;

            // Ordinates are mirrored about the side length. On a 10000 mm side an element at
            // 1000-3000 becomes 7000-9000: the new Rzedna1 comes from the old Rzedna2, so the
            // start still lies left of the end.
            double dl = DlugoscMM();
            foreach (Element el in elementy)
            {
                // The old start is saved because Rzedna1 is overwritten before Rzedna2 is computed
                // from it.
                double r1 = el.Rzedna1;
                el.Rzedna1 = dl - el.Rzedna2;
                el.Rzedna2 = dl - r1;
                // Left and right anchors swap because the anchored edge changes side when the
                // direction flips; an axis anchor is left as it is.
                if (el.miejsceWstawienia == MiejsceWstawienia.RzednaPoLewej)
                    el.miejsceWstawienia = MiejsceWstawienia.RzednaPoPrawej;
                else if (el.miejsceWstawienia == MiejsceWstawienia.RzednaPoPrawej)
                    el.miejsceWstawienia = MiejsceWstawienia.RzednaPoLewej;
                // The anchor ordinate is a single point, so it is mirrored directly as dl - x.
                if (el.IsKotwica())
                    el.rzednaWstawienia = dl - el.rzednaWstawienia;
            }
            // Mirroring reverses the order of the elements, so the list has to be re-sorted by
            // Rzedna1.
            SortujElementy(elementy);
            // Terrain measurements are mirrored the same way and stay in their original collection
            // order.
            foreach (PomiarTerenu pomiar in PomiaryTerenu)
            {
                pomiar.Rzedna = dl - pomiar.Rzedna;
            }
        }

        public void InitWlasciwosciDomyslne()
        {
            // Replaces the defaults object entirely, so earlier edits to the defaults are
            // discarded and rebuilt for the current SystemOgrodzen.
            wlasciwosciDomyslne = new WlasciwosciDomyslne();
            wlasciwosciDomyslne.Init(SystemOgrodzen);
        }

        /// <summary>
        /// Odcinek bez elementów (poza słupami z sąsiednich stron) można usunąć bez pytania.
        /// </summary>
        public bool CzyOdcinekMoznaUsunac()
        {
            // True for an empty side as well; posts from adjacent sides are not counted.
            return !elementy.Any(r => !r.IsSlupZSasiedniejStrony());
        }

        /// <summary>
        /// Kopia odcinka z kopiami elementów (z tymi samymi UID), właściwości domyślnych i pomiarów.
        /// </summary>
        public Odcinek Copy()
        {
            // MemberwiseClone copies the value fields and points but leaves reference fields
            // shared, so the element list, the defaults and the measurements are replaced below.
            Odcinek kopia = (Odcinek)this.MemberwiseClone();
            kopia.elementy = new List<Element>();
            foreach (Element el in elementy)
            {
                // The extra panel and post on each copied element are replaced with the result of
                // their own Copy calls, a null staying null.
                Element elKopia = el.Copy();
                elKopia.DodatkowePrzeslo = el.DodatkowePrzeslo?.Copy();
                elKopia.DodatkoweSlup = el.DodatkoweSlup?.Copy();
                kopia.elementy.Add(elKopia);
            }
            // A null defaults object on the original still gives an empty, non-null one on the
            // copy.
            kopia.wlasciwosciDomyslne = new WlasciwosciDomyslne();
            if (wlasciwosciDomyslne != null)
            {
                foreach (WlasciwoscDomyslna wd in wlasciwosciDomyslne.lista)
                {
                    kopia.wlasciwosciDomyslne.lista.Add(wd.Copy());
                }
            }
            // Measurements are rebuilt value by value, so editing the copy's measurements leaves
            // the original's untouched.
            kopia.PomiaryTerenu = new ObservableCollection<PomiarTerenu>(PomiaryTerenu.Select(r => new PomiarTerenu { Rzedna = r.Rzedna, Wysokosc = r.Wysokosc }));
            return kopia;
        }

        #endregion

        #region Elementy - odczyt

        public bool HasElements()
        {
            // Also tolerates a null list. GetLastElement, GetMaxRzedna2 and the drawing extents
            // call it first because Min, Max and Last throw on an empty sequence.
            return elementy != null && elementy.Count > 0;
        }

        public bool HasElementsOfType<T>() where T : Element
        {
            return elementy.OfType<T>().Any();
        }

        public List<T> GetElementsOfType<T>() where T : Element
        {
            return elementy.OfType<T>().ToList();
        }

        public List<Element> ListaWszystkichFurtek()
        {
            return elementy.Where(r => r is Furtka).ToList();
        }

        /// <summary>
        /// Kopie elementów (te same UID) do sprawdzania operacji bez zmiany odcinka.
        /// </summary>
        public List<Element> GetElementsCopy()
        {
            // Trial placements on the returned list move only the copies; lookups through
            // ZnajdzNaLiscie match them back to this side by UID.
            return elementy.Select(r => r.Copy()).ToList();
        }

        public Element GetElementUID(string uid)
        {
            if (string.IsNullOrEmpty(uid))
                return null;
            return elementy.FirstOrDefault(r => r.UID == uid);
        }

        public string GetSymbolByUID(string uid)
        {
            Element el = GetElementUID(uid);
            // An unknown UID gives an empty string, not null.
            return el != null ? el.Symbol : string.Empty;
        }

        public List<string> ListaUIDDlaSymbolu(string symbolElementu)
        {
            return elementy.Where(r => r.Symbol == symbolElementu).Select(r => r.UID).ToList();
        }

        public int GetIloscElementowOSymbolu(string symbolElementu)
        {
            if (string.IsNullOrEmpty(symbolElementu))
                return 0;
            return elementy.Count(r => r.Symbol == symbolElementu);
        }

        public int GetElementPosition(Element el)
        {
            // Also finds a copy of an element, because IndexElementu falls back to matching by
            // UID; -1 when it is not on the list.
            return IndexElementu(elementy, el);
        }

        public Element GetFirstElement()
        {
            return elementy.FirstOrDefault();
        }

        /// <summary>
        /// Element kończący się najdalej (ostatni na odcinku).
        /// </summary>
        public Element GetLastElement()
        {
            if (!HasElements())
                return null;
            // Ordered by end rather than by list position because the list is sorted by start; for
            // equal ends the later one in list order wins, since OrderBy is stable.
            return elementy.OrderBy(r => r.Rzedna2).Last();
        }

        public Element ElementGetOstatniElement()
        {
            return GetLastElement();
        }

        public double GetMaxRzedna2()
        {
            if (!HasElements())
                return 0;
            // 0 for an empty side, so GetMaxDlugoscOdcinkaDoRysowania then falls back to Dlugosc.
            return elementy.Max(r => r.Rzedna2);
        }

        /// <summary>
        /// Poprzedni element na liście (po rzędnej), niezależnie od przerwy między nimi.
        /// </summary>
        public Element GetElementPoprzedni(Element el)
        {
            int idx = IndexElementu(elementy, el);
            // Index 0 (the first element) and -1 (not on the list) both give null.
            if (idx <= 0)
                return null;
            return elementy[idx - 1];
        }

        public Element GetElementPoprzedni(string uid)
        {
            return GetElementPoprzedni(GetElementUID(uid));
        }

        /// <summary>
        /// Następny element na liście (po rzędnej), niezależnie od przerwy między nimi.
        /// </summary>
        public Element GetElementNastepny(Element el)
        {
            int idx = IndexElementu(elementy, el);
            // Null for the last element and for one not on the list.
            if (idx < 0 || idx >= elementy.Count - 1)
                return null;
            return elementy[idx + 1];
        }

        public Element GetElementNastepny(string uid)
        {
            return GetElementNastepny(GetElementUID(uid));
        }

        /// <summary>
        /// Sąsiad z lewej: element, który kończy się dokładnie tam, gdzie zaczyna się el.
        /// </summary>
        public Element GetElementPoprzedniRzedna(Element el)
        {
            if (el == null)
                return null;
            // wlasny is the instance actually on this list, either el itself or the element with
            // its UID, and is excluded so an element is never its own neighbour.
            Element wlasny = ZnajdzNaLiscie(elementy, el);
            // Touching means within EPS: an element starting at 2000 matches one ending at 1999.7
            // but not one ending at 1999.4. When several match, LastOrDefault takes the latest in
            // list order.
            return elementy.LastOrDefault(r => r != wlasny && r.UID != el.UID && Math.Abs(r.Rzedna2 - el.Rzedna1) < EPS);
        }

        /// <summary>
        /// Sąsiad z prawej: element, który zaczyna się dokładnie tam, gdzie kończy się el.
        /// </summary>
        public Element GetElementNastepnyRzedna(Element el)
        {
            if (el == null)
                return null;
            Element wlasny = ZnajdzNaLiscie(elementy, el);
            // Mirrors the left search; among several matches FirstOrDefault takes the earliest in
            // list order.
            return elementy.FirstOrDefault(r => r != wlasny && r.UID != el.UID && Math.Abs(r.Rzedna1 - el.Rzedna2) < EPS);
        }

        public bool CzyElementJestWstawionyJakoGrupa(string uid)
        {
            // An element inserted alone has group id 0 and GetGrupa returns nothing for it, so
            // only a group of two or more counts.
            return GetGrupa(GetElementUID(uid)).Count > 1;
        }

        public List<string> GetSymboleGrupyElementow(string uid)
        {
            return GetGrupa(GetElementUID(uid)).Select(r => r.Symbol).Distinct().ToList();
        }

        /// <summary>
        /// Pierwszy element za grupą, do której należy element (albo za samym elementem).
        /// </summary>
        public Element GetElementNastepnyNieNalezacyDoGrupy(string uid)
        {
            Element el = GetElementUID(uid);
            if (el == null)
                return null;
            List<Element> grupa = GetGrupa(el);
            // An ungrouped element has an empty group, so it is added to act as a group of one.
            if (grupa.Count == 0)
                grupa.Add(el);
            // The search starts after the member with the highest list index, so no member of the
            // group can be returned.
            int ostatni = grupa.Max(r => elementy.IndexOf(r));
            return elementy.Skip(ostatni + 1).FirstOrDefault(r => !grupa.Contains(r));
        }

        public Element GetElementPoprzedniNieNalezacyDoGrupy(string uid)
        {
            Element el = GetElementUID(uid);
            if (el == null)
                return null;
            List<Element> grupa = GetGrupa(el);
            if (grupa.Count == 0)
                grupa.Add(el);
            // Take keeps only elements before the group's first member, and LastOrDefault picks
            // the closest of them.
            int pierwszy = grupa.Min(r => elementy.IndexOf(r));
            return elementy.Take(pierwszy).LastOrDefault(r => !grupa.Contains(r));
        }

        /// <summary>
        /// Elementy tej strony leżące na lewo od elementu (bez słupów z sąsiednich stron).
        /// </summary>
        private List<Element> GetElementyNaLewoOd(string uid)
        {
            int idx = IndexElementu(elementy, GetElementUID(uid));
            // An unknown UID gives an empty list, so the CzySa and GetSymbole methods report
            // nothing for it.
            if (idx < 0)
                return new List<Element>();
            // Posts from adjacent sides are filtered out after taking by position, so the left and
            // right removals never touch them.
            return elementy.Take(idx).Where(r => !r.IsSlupZSasiedniejStrony()).ToList();
        }

        private List<Element> GetElementyNaPrawoOd(string uid)
        {
            int idx = IndexElementu(elementy, GetElementUID(uid));
            if (idx < 0)
                return new List<Element>();
            return elementy.Skip(idx + 1).Where(r => !r.IsSlupZSasiedniejStrony()).ToList();
        }

        public bool CzySaElementNaLewoOd(string uid)
        {
            return GetElementyNaLewoOd(uid).Count > 0;
        }

        public bool CzySaElementNaPrawoOd(string uid)
        {
            return GetElementyNaPrawoOd(uid).Count > 0;
        }

        public List<string> GetSymboleElementowNaLewoOd(string uid)
        {
            return GetElementyNaLewoOd(uid).Select(r => r.Symbol).Distinct().ToList();
        }

        public List<string> GetSymboleElementowNaPrawoOd(string uid)
        {
            return GetElementyNaPrawoOd(uid).Select(r => r.Symbol).Distinct().ToList();
        }

        /// <summary>
        /// Pierwszy i ostatni element przedziału usuwanego na lewo od elementu (null, gdy pusty).
        /// </summary>
        public (Element, Element) GetPrzedzialElementowNaLewoOd(string uid)
        {
            List<Element> lista = GetElementyNaLewoOd(uid);
            // Both items are null when nothing lies on that side.
            return (lista.FirstOrDefault(), lista.LastOrDefault());
        }

        public (Element, Element) GetPrzedzialElementowNaPrawoOd(string uid)
        {
            List<Element> lista = GetElementyNaPrawoOd(uid);
            return (lista.FirstOrDefault(), lista.LastOrDefault());
        }

        /// <summary>
        /// Przedziały zajętości: bloki stykających się elementów jako {indeks pierwszego, indeks
        /// ostatniego, rzędna początku, rzędna końca}. Element [3] to pierwsze wolne miejsce za blokiem.
        /// </summary>
        public List<double[]> GetPrzedzialyZajetosciRzednych(ref List<Element> listaElementow)
        {
            List<double[]> przedzialy = new List<double[]>();
            // A null list gives no blocks. The list must be sorted by Rzedna1; the ref parameter
            // is only read.
            if (listaElementow == null)
                return przedzialy;
            double[] biezacy = null;
            for (int i = 0; i < listaElementow.Count; i++)
            {
                Element el = listaElementow[i];
                // An element starting no more than EPS past the block's end joins it, so touching
                // and overlapping elements merge. Example: 0-1000, 1000-2200 and 3000-3500 give
                // {0, 1, 0, 2200} and {2, 2, 3000, 3500}.
                if (biezacy != null && el.Rzedna1 <= biezacy[3] + EPS)
                {
                    biezacy[1] = i;
                    // Max keeps the block's end when a shorter element lies inside a longer one.
                    biezacy[3] = Math.Max(biezacy[3], el.Rzedna2);
                }
                else
                {
                    biezacy = new double[] { i, i, el.Rzedna1, el.Rzedna2 };
                    przedzialy.Add(biezacy);
                }
            }
            return przedzialy;
        }

        /// <summary>
        /// Przedział zajętości (jak w GetPrzedzialyZajetosciRzednych), do którego należy element.
        /// </summary>
        public double[] GetPrzedzialZajetosciDlaElementu(string uid)
        {
            int idx = IndexElementu(elementy, GetElementUID(uid));
            if (idx < 0)
                return null;
            // Blocks are built from the current list, and the element's list index is matched
            // against each block's first and last index.
            return GetPrzedzialyZajetosciRzednych(ref elementy).FirstOrDefault(r => r[0] <= idx && idx <= r[1]);
        }

        /// <summary>
        /// Elementy identyczne: ten sam typ, wersja i te same wybrane wartości wszystkich właściwości
        /// (przy porownajUwagi także te same uwagi).
        /// </summary>
        public bool CzyElementySaIdentyczne(Element a, Element b, bool porownajUwagi)
        {
            if (a == null || b == null)
                return false;
            // Different runtime types never match, even when their properties are equal.
            if (a.GetType() != b.GetType() || a.WersjaPosesja != b.WersjaPosesja)
                return false;
            if (porownajUwagi && (a.Uwagi ?? string.Empty) != (b.Uwagi ?? string.Empty))
                return false;
            // Equal counts, together with every property of a being found in b, mean both sets of
            // names match.
            if (a.ListaWlasciwosci.Count != b.ListaWlasciwosci.Count)
                return false;
            foreach (Wlasciwosc wa in a.ListaWlasciwosci)
            {
                Wlasciwosc wb = b.GetWlasciwosc(wa.NazwaAplikacyjna);
                if (wb == null)
                    return false;
                // Values are compared as text and looked up by name, so the order of the property
                // lists does not matter.
                if (wa.GetWartoscWybranaAsString() != wb.GetWartoscWybranaAsString())
                    return false;
            }
            return true;
        }

        /// <summary>
        /// UID pierwszego z każdej grupy identycznych elementów i liczba elementów w grupie.
        /// </summary>
        public Dictionary<string, int> GetKolekcjaUIDElementuIloscElementu(bool bezSlupowZSasiedniejStrony)
        {
            Dictionary<string, int> kolekcja = new Dictionary<string, int>();
            List<Element> wzorce = new List<Element>();
            foreach (Element el in elementy)
            {
                // With the flag set, posts from adjacent sides are left out of both the groups and
                // the counts.
                if (bezSlupowZSasiedniejStrony && el.IsSlupZSasiedniejStrony())
                    continue;
                // Each element is compared with the representatives found so far: a match adds to
                // that count, otherwise the element becomes a new representative. For E, E, S, E
                // with all E identical the result is {first E's UID: 3, S's UID: 1}.
                Element wzorzec = wzorce.FirstOrDefault(r => CzyElementySaIdentyczne(r, el, true));
                if (wzorzec == null)
                {
                    wzorce.Add(el);
                    kolekcja.Add(el.UID, 1);
                }
                else
                {
                    kolekcja[wzorzec.UID]++;
                }
            }
            return kolekcja;
        }

        #endregion

        #region Rysowanie

        /// <summary>
        /// Najniższy punkt rysunku odcinka (góra elementów, oś Y w dół) [mm].
        /// </summary>
        public double GetMinRysunku()
        {
            if (!HasElements())
                return 0;
            // Y grows downward, so the smallest PolozenieY is the top of the drawing.
            return elementy.Min(r => r.PolozenieY);
        }

        /// <summary>
        /// Najwyższa współrzędna rysunku (dół elementów z prześwitem, podmurówką i fundamentem) [mm].
        /// </summary>
        public double GetMaxRysunku()
        {
            if (!HasElements())
                return 0;
            // Each element's bottom is its top plus drawn height, clearance, plinth above ground
            // and foundation height; the largest of these is taken.
            return elementy.Max(r => r.PolozenieY + r.GetWysokoscElementuForDrawing() + r.GetPrzeswit() + r.GetPomurowkaNadZiemia()
                + r.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.WysokoscFundamentu));
        }

        /// <summary>
        /// Ile rysunek wystaje ponad linię 0 (daszki słupów i elementy ustawione wyżej) [mm].
        /// </summary>
        public double GetMaxNaddatekGornyRysunku()
        {
            if (!HasElements())
                return 0;
            return elementy.Max(r => r.NaddatekGornyRysunku() - r.PolozenieY);
        }

        public double GetMaxNaddatekGornyRysunkuWithoutPolozenie()
        {
            if (!HasElements())
                return 0;
            return elementy.Max(r => r.NaddatekGornyRysunku());
        }

        /// <summary>
        /// Początek pierwszej przeciwwagi wystającej w lewo (brama przesuwna otwierana w lewo);
        /// 0, gdy brak.
        /// </summary>
        public double PozycjaXPierwszejPrzeciwWagiPrawej()
        {
            // Only the first gate in list order that opens to the left is used.
            BramaPrzesuwna brama = elementy.OfType<BramaPrzesuwna>().FirstOrDefault(r => r.KierunekOtwieraniaLewy());
            if (brama == null)
                return 0;
            // The counterweight lies left of the gate, so its start is the gate's start minus the
            // counterweight width: a gate starting at 3000 with a 1200 counterweight gives 1800.
            return brama.Rzedna1 - brama.SzerokoscPrzeciwwagi();
        }

        /// <summary>
        /// Koniec ostatniej przeciwwagi wystającej w prawo (brama przesuwna otwierana w prawo);
        /// 0, gdy brak.
        /// </summary>
        public double PozycjaXOstatniejPrzeciwWagiLewej()
        {
            BramaPrzesuwna brama = elementy.OfType<BramaPrzesuwna>().LastOrDefault(r => !r.KierunekOtwieraniaLewy());
            if (brama == null)
                return 0;
            // Mirrors the left case with the last gate opening to the right: its end plus the
            // counterweight width.
            return brama.Rzedna2 + brama.SzerokoscPrzeciwwagi();
        }

        /// <summary>
        /// Największy wymiar B słupów, za którymi przesuwa się otwierana brama przesuwna.
        /// </summary>
        public double GetWymiarBMaxSlupaMaskujacego(Element el)
        {
            BramaPrzesuwna brama = el as BramaPrzesuwna;
            if (brama == null)
                return 0;
            // The travel span is the gate width plus the counterweight, on the opening side. A
            // 4000 wide gate with a 1500 counterweight opening left from Rzedna1 2000 scans
            // -3500..2000.
            double drogaOtwarcia = brama.GetSzerokoscElementu() + brama.SzerokoscPrzeciwwagi();
            double od = brama.KierunekOtwieraniaLewy() ? brama.Rzedna1 - drogaOtwarcia : brama.Rzedna2;
            double doRzednej = brama.KierunekOtwieraniaLewy() ? brama.Rzedna1 : brama.Rzedna2 + drogaOtwarcia;
            // Posts overlapping the span within EPS count, including a post that just touches the
            // gate's edge.
            IEnumerable<ElementSlup> slupy = elementy.OfType<ElementSlup>().Where(r => r.Rzedna2 >= od - EPS && r.Rzedna1 <= doRzednej + EPS);
            if (!slupy.Any())
                return 0;
            return slupy.Max(r => r.GetWymiarB());
        }

        public double GetWymiarBMaxSlupowSasiadujacych(Element el)
        {
            // Only touching neighbours count; 0 when neither of them is a post.
            double wynik = 0;
            if (GetElementPoprzedniRzedna(el) is ElementSlup lewy)
                wynik = lewy.GetWymiarB();
            if (GetElementNastepnyRzedna(el) is ElementSlup prawy)
                wynik = Math.Max(wynik, prawy.GetWymiarB());
            return wynik;
        }

        /// <summary>
        /// Znaczniki odsunięcia linii ogrodzenia: (indeks elementu, nazwa znacznika). Element z
        /// zawiasami 180° zaczyna odsunięcie (PrzeciwskreOtwierane1), słup stalowy wracający do
        /// linii daje DoLiniiSlupyBezp1_BezpStd3m, a słup, który do linii nie wraca,
        /// PrzeslonoBezprzerwyBez1.
        /// </summary>
        public List<KeyValuePair<int, string>> WsuniecieOgrodzeniaPrzedzialy()
        {
            List<KeyValuePair<int, string>> znaczniki = new List<KeyValuePair<int, string>>();
            // The integers are positions in elementy, so they hold only until the list is next
            // sorted or changed.
            for (int i = 0; i < elementy.Count; i++)
            {
                Element el = elementy[i];
                // Steel posts with WrocDoLinii are tested first, so a steel post with that
                // property never also gives the Zawiasy180 marker. Any value other than Tak or Nie
                // gives no marker.
                if (el is SlupStalowy && el.HasWlasciwosc(NazwaWlasciwosciEnum.WrocDoLinii))
                {
                    WartosciWlasciwosciEnum wroc = el.GetWartoscWybrana(NazwaWlasciwosciEnum.WrocDoLinii);
                    if (wroc == WartosciWlasciwosciEnum.Tak)
                        znaczniki.Add(new KeyValuePair<int, string>(i, WartosciWlasciwosciEnum.DoLiniiSlupyBezp1_BezpStd3m.ToString()));
                    else if (wroc == WartosciWlasciwosciEnum.Nie)
                        znaczniki.Add(new KeyValuePair<int, string>(i, WartosciWlasciwosciEnum.PrzeslonoBezprzerwyBez1.ToString()));
                }
                else if (el.HasWlasciwosc(NazwaWlasciwosciEnum.TypMontazu) && el.GetWartoscWybrana(NazwaWlasciwosciEnum.TypMontazu) == WartosciWlasciwosciEnum.Zawiasy180)
                {
                    znaczniki.Add(new KeyValuePair<int, string>(i, WartosciWlasciwosciEnum.PrzeciwskreOtwierane1.ToString()));
                }
            }
            return znaczniki;
        }

        /// <summary>
        /// Słupy o indeksach od..doIndeksu (włącznie) w parze z podaną regułą.
        /// </summary>
        public List<KeyValuePair<Element, WartosciWlasciwosciEnum>> zwrocSlupyDoPozycji(int od, int doIndeksu, WartosciWlasciwosciEnum wartosc)
        {
            List<KeyValuePair<Element, WartosciWlasciwosciEnum>> wynik = new List<KeyValuePair<Element, WartosciWlasciwosciEnum>>();
            // The range is clamped to the list: a negative start becomes 0 and an end past the
            // list stops at the last element. Elements in the range that are not posts are
            // skipped.
            for (int i = Math.Max(0, od); i <= doIndeksu && i < elementy.Count; i++)
            {
                if (elementy[i].IsSlup())
                    wynik.Add(new KeyValuePair<Element, WartosciWlasciwosciEnum>(elementy[i], wartosc));
            }
            return wynik;
        }

        /// <summary>
        /// Parametry dla WlasciwosciCtrl edytującego element tego odcinka (sąsiedzi, przekrój
        /// minimalny słupa, domyślny rodzaj ogrodzenia i wzór odcinka).
        /// </summary>
        public Dictionary<string, object> GetAdditionalInfoToWlasciwosciCtrl(Element el)
        {
            Dictionary<string, object> parametry = new Dictionary<string, object>();
            // A null element gives an empty dictionary, without even the odcinek key.
            if (el == null)
                return parametry;
            Element lewy = GetElementPoprzedniRzedna(el);
            Element prawy = GetElementNastepnyRzedna(el);
            // Neighbours are the touching elements only, and a missing side is dropped, so
            // SlupPrzeslowy needs at least one neighbour and all of them panels.
            List<Element> sasiedzi = new List<Element> { lewy, prawy }.Where(r => r != null).ToList();

            parametry.Add("odcinek", this);
            parametry.Add("element", el);
            parametry.Add("SlupyStalowe", sasiedzi.Any(r => r is SlupStalowy));
            parametry.Add("SlupyMurowane", sasiedzi.Any(r => r is SlupMurowany));
            if (el is SlupStalowy slup)
            {
                parametry.Add("SlupBramowyFurtkowy", sasiedzi.Any(r => r is Furtka || r is BramaDwuskrzydlowa || r is BramaPrzesuwna));
                parametry.Add("SlupPrzeslowy", sasiedzi.Count > 0 && sasiedzi.All(r => r is Przeslo));
                parametry.Add("SlupSystemuUniwersalnego", slup.CzySlupekSystemUniwersalny());
                parametry.Add("MinimalnyPrzekrojSlupa", slup.PrzekrojMinimalny);
                // Hinge data comes from the first hinged neighbour, the left one when both
                // qualify.
                Element zawiasowy = sasiedzi.FirstOrDefault(r => r is Furtka || r is BramaDwuskrzydlowa);
                if (zawiasowy != null)
                {
                    parametry.Add("ListwaCeownikowa", zawiasowy.GetListwaCeownikowa());
                    parametry.Add("RodzajZawiasow", zawiasowy.GetRodzajZawiasow());
                }
            }
            parametry.Add("CzyCenterbox", el is CenterBox);
            if (wlasciwosciDomyslne != null)
            {
                // These keys are added only when the default property exists, so the dictionary
                // may lack them.
                Wlasciwosc rodzaj = wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia, "");
                if (rodzaj != null)
                    parametry.Add("wlRodzajOgrodzeniaDomyslny", rodzaj.WartoscWybrana);
                Wlasciwosc wzor = wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor, "");
                if (wzor != null)
                    parametry.Add("wlWzorDomyslny", wzor.WartoscWybrana);
            }
            return parametry;
        }

        #endregion

        #region Symbole

        /// <summary>
        /// Nadaje elementom symbole: litera rodzaju (pierwsza litera prefiksu, np. E przęsło,
        /// S słup) i numer; identyczne elementy dostają ten sam symbol. Słupy z sąsiednich stron
        /// zachowują symbole swoich stron, a ich numery są tu pomijane.
        /// </summary>
        public void PrzeliterujElementy()
        {
            // Symbols held by posts from adjacent sides are reserved: with S1 held by such a post,
            // the first post of this side gets S2.
            HashSet<string> zajete = new HashSet<string>(elementy.Where(r => r.IsSlupZSasiedniejStrony() && r.Symbol != null).Select(r => r.Symbol));
            Dictionary<string, int> liczniki = new Dictionary<string, int>();
            List<Element> nadane = new List<Element>();
            foreach (Element el in elementy)
            {
                if (el.IsSlupZSasiedniejStrony())
                    continue;
                // An element identical to one already numbered takes its symbol and does not
                // advance that letter's counter.
                Element identyczny = nadane.FirstOrDefault(r => CzyElementySaIdentyczne(r, el, true));
                if (identyczny != null)
                {
                    el.Symbol = identyczny.Symbol;
                    continue;
                }
                string litera = GetLiteraElementu(el);
                int nr = liczniki.ContainsKey(litera) ? liczniki[litera] : 0;
                // The do-while advances at least once, so numbering starts at 1 for each letter
                // and skips reserved symbols.
                do
                {
                    nr++;
                }
                while (zajete.Contains(litera + nr));
                liczniki[litera] = nr;
                el.Symbol = litera + nr;
                nadane.Add(el);
            }
        }

        private static string GetLiteraElementu(Element el)
        {
            string prefix = el.GetPrefix() ?? string.Empty;
            // A prefix starting with AL_ yields the letter after those three characters; an empty
            // or null prefix gives ?.
            if (prefix.StartsWith("AL_"))
                prefix = prefix.Substring(3);
            return prefix.Length > 0 ? prefix.Substring(0, 1) : "?";
        }

        #endregion

        #region Wstawianie elementów

        /// <summary>
        /// Sprawdza na podanej liście (zwykle kopii z GetElementsCopy), czy element da się wstawić;
        /// przy powodzeniu lista zawiera element i przesunięte elementy. messKey: error_msg1 -
        /// przekroczenie długości odcinka, error_msg2 - naruszenie kotwicy, error_msg3/4 -
        /// kolizja z innym obiektem; parametry dostają symbol elementu, który przeszkadza.
        /// </summary>
        public bool CzyMoznaWstawicElement(ref List<Element> listaElementow, ref string messKey, ref List<string> parametry, Element el, string uidIstniejacego)
        {
            // A null list is replaced so RozmiescNowyElement can always add the blocking symbol to
            // it.
            if (parametry == null)
                parametry = new List<string>();
            // Works on listaElementow itself: on success the element is added and others may be
            // shifted, and on a refusal elements may already have been moved. Pass a copy when
            // elementy must stay unchanged.
            return RozmiescNowyElement(listaElementow, el, uidIstniejacego, ref messKey, parametry);
        }

        /// <summary>
        /// Wstawia element: w rzędnej (kotwica), obok istniejącego elementu (MiejscePoLewej /
        /// MiejscePoPrawej, w razie potrzeby odsuwając dalsze elementy w prawo) albo na końcu
        /// zajętej części odcinka. Przy odmowie desc to identyfikator komunikatu.
        /// </summary>
        public bool WstawElement(ref string desc, ref string[] parameters, Element newElement, string uidIstniejacego)
        {
            // newElement itself, not a copy, is placed on the trial list. RozmiescNowyElement
            // resets its ordinates at the start, so the second run below computes them again from
            // scratch.
            List<Element> kopia = GetElementsCopy();
            string kod = string.Empty;
            List<string> par = new List<string>();
            if (!CzyMoznaWstawicElement(ref kopia, ref kod, ref par, newElement, uidIstniejacego))
            {
                desc = GetIdentyfikatorKomunikatu(kod);
                parameters = par.ToArray();
                return false;
            }

            // Repeats the successful trial on the real list; a refused insert never gets here,
            // leaving the side unchanged.
            RozmiescNowyElement(elementy, newElement, uidIstniejacego, ref kod, par);
            // Neighbours are refreshed after placement, when ordinate lookups can see the new
            // element touching them.
            UstawWlasciwosciSasiadow(newElement);
            PrzeliterujElementy();
            return true;
        }

        private static string GetIdentyfikatorKomunikatu(string kod)
        {
            switch (kod)
            {
                case "error_msg1":
                    return "SzczegolyMsgWstawienieElementuPrzekroczylobyDlugoscOdcinka";
                case "error_msg2":
                    return "SzczegolyMsgWstawienieElementuNaruszylobyKotwice";
                // error_msg3 and error_msg4 both fall to the default collision message.
                default:
                    return "SzczegolyMsgWstawienieElementuNaruszaInnyObiekt";
            }
        }

        private bool RozmiescNowyElement(List<Element> lista, Element nowy, string uidIstniejacego, ref string kod, List<string> parametry)
        {
            // After zeroing, SetRzedne(0) lays the element out from 0, and the resulting span is
            // taken as its width; a 2500 mm panel gives szer 2500.
            nowy.Rzedna1 = 0;
            nowy.Rzedna2 = 0;
            nowy.SetRzedne(0);
            double szer = nowy.Rzedna2 - nowy.Rzedna1;
            // Looked up by UID in the given list, so during a trial this is the copy, not the
            // element on elementy.
            Element istniejacy = string.IsNullOrEmpty(uidIstniejacego) ? null : lista.FirstOrDefault(r => r.UID == uidIstniejacego);
            double x;
            bool wsuwanie = false;

            switch (nowy.miejsceWstawienia)
            {
                // Anchored cases place the element by the anchor alone. With anchor 5000 and width
                // 2000: RzednaPoPrawej gives 5000-7000, RzednaPoLewej 3000-5000 and RzednaOs
                // 4000-6000.
                case MiejsceWstawienia.RzednaPoPrawej:
                    x = nowy.rzednaWstawienia;
                    break;
                case MiejsceWstawienia.RzednaPoLewej:
                    x = nowy.rzednaWstawienia - szer;
                    break;
                case MiejsceWstawienia.RzednaOs:
                    x = nowy.rzednaWstawienia - szer / 2;
                    break;
                case MiejsceWstawienia.MiejscePoLewej when istniejacy != null:
                    {
                        // W wolne miejsce przed elementem, a gdy go brak: w jego miejsce, a element
                        // i stykające się z nim dalsze elementy przesuwają się w prawo.
                        Element przed = lista.Where(r => r != istniejacy && r.Rzedna2 <= istniejacy.Rzedna1 + EPS).OrderBy(r => r.Rzedna2).LastOrDefault();
                        // Example: the existing element starts at 4000, the one before it ends at
                        // 3000 and the new width is 2000. x = max(3000, 2000) = 3000 and the end
                        // 5000 overlaps by 1000, so the existing element and the chain behind it
                        // are pushed to start at 5000.
                        double wolneOd = przed != null ? przed.Rzedna2 : 0;
                        x = Math.Max(wolneOd, istniejacy.Rzedna1 - szer);
                        if (x + szer > istniejacy.Rzedna1 + EPS)
                        {
                            if (!PrzesunWPrawo(lista, istniejacy.Rzedna1, x + szer, nowy, ref kod, parametry))
                                return false;
                        }
                        // wsuwanie skips the collision test below because the push has already
                        // made room.
                        wsuwanie = true;
                        break;
                    }
                case MiejsceWstawienia.MiejscePoPrawej when istniejacy != null:
                    // Placed straight after the existing element; anything starting at its end, or
                    // that the new element would overlap, is pushed to x + szer.
                    x = istniejacy.Rzedna2;
                    if (!PrzesunWPrawo(lista, istniejacy.Rzedna2, x + szer, nowy, ref kod, parametry))
                        return false;
                    wsuwanie = true;
                    break;
                // Also taken for the two neighbour cases when the existing element is missing, so
                // the element is then appended at the end of the occupied part.
                default:
                    x = GetKoniecZajetejCzesci(lista);
                    break;
            }

            // Bounds are checked with EPS slack at both ends: a 2000 mm element at x 8500 on a 10
            // m side ends at 10500 and is refused with error_msg1.
            if (x < -EPS || x + szer > DlugoscMM() + EPS)
            {
                kod = "error_msg1";
                parametry.Add(nowy.Symbol ?? string.Empty);
                return false;
            }

            if (!wsuwanie)
            {
                // Overlap is tested with EPS slack: an element at 3000-5000 collides with a new
                // one at 4000-6000 but not with one at 5000-7000 or at 4999.7-6999.7.
                Element kolizja = lista.FirstOrDefault(r => r != nowy && r.Rzedna1 < x + szer - EPS && r.Rzedna2 > x + EPS);
                if (kolizja != null)
                {
                    kod = "error_msg4";
                    parametry.Add(kolizja.Symbol ?? string.Empty);
                    return false;
                }
            }

            nowy.SetRzedne(x);
            // Contains keeps the element from being added twice when the same list is used again.
            if (!lista.Contains(nowy))
                lista.Add(nowy);
            SortujElementy(lista);
            return true;
        }

        /// <summary>
        /// Koniec zajętej części odcinka: za ostatnim elementem, ale przed słupem z sąsiedniej
        /// strony stojącym na końcu odcinka.
        /// </summary>
        private double GetKoniecZajetejCzesci(List<Element> lista)
        {
            // A post from an adjacent side starting more than EPS in, i.e. one standing at the far
            // end, is ignored so new elements go before it; one at the start still counts. An
            // empty list gives 0.
            IEnumerable<Element> zajete = lista.Where(r => !(r.IsSlupZSasiedniejStrony() && r.Rzedna1 > EPS));
            return zajete.Any() ? zajete.Max(r => r.Rzedna2) : 0;
        }

        /// <summary>
        /// Krawędź, od której zaczynają się elementy, przesuwa się ze staraKrawedz do nowaKrawedz.
        /// Elementy stykające się z nią idą za nią (łańcuchem), a te, na które by nachodziła, są
        /// odsuwane. Kotwic i słupów z sąsiedniej strony nie przesuwa się w prawo (błąd), przy
        /// cofaniu zostają na miejscu.
        /// </summary>
        private bool PrzesunWPrawo(List<Element> lista, double staraKrawedz, double nowaKrawedz, Element pomin, ref string kod, List<string> parametry)
        {
            double koniecStary = staraKrawedz;
            double koniecNowy = nowaKrawedz;
            // Candidates are all other elements starting at or after the old edge, in order of
            // start.
            foreach (Element e in lista.Where(r => r != pomin && r.Rzedna1 >= staraKrawedz - EPS).OrderBy(r => r.Rzedna1).ToList())
            {
                double cel;
                // An element moves when it touches the previous end (the chain) or starts before
                // the new end (it would be overlapped). The first element that does neither ends
                // the scan, since later ones start further right.
                if (Math.Abs(e.Rzedna1 - koniecStary) < EPS || e.Rzedna1 < koniecNowy - EPS)
                    cel = koniecNowy;
                else
                    break;
                // An element already at its target means nothing further right needs to move.
                if (Math.Abs(cel - e.Rzedna1) < EPS)
                    break;
                // An anchor or a post from an adjacent side in the way stays put and ends the scan
                // when the edge retreats (target left of it). Moving it right is refused:
                // error_msg2 for an anchor, error_msg3 for such a post.
                if (e.IsKotwica() || e.IsSlupZSasiedniejStrony())
                {
                    if (cel < e.Rzedna1)
                        break;
                    kod = e.IsKotwica() ? "error_msg2" : "error_msg3";
                    parametry.Add(e.Symbol ?? string.Empty);
                    return false;
                }
                // koniecStary is read before the move and koniecNowy after, so the next element is
                // tested against where this one ended and pushed to where it now ends. Example:
                // edge 3000 to 4000 with 3000-5000 and 5000-6000 gives 4000-6000 and then
                // 6000-7000.
                koniecStary = e.Rzedna2;
                PrzesunElement(e, cel - e.Rzedna1);
                koniecNowy = e.Rzedna2;
                // Pushing past the side end is refused with error_msg1; elements already moved
                // stay moved on this list.
                if (e.Rzedna2 > DlugoscMM() + EPS)
                {
                    kod = "error_msg1";
                    parametry.Add(e.Symbol ?? string.Empty);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Lustrzane do PrzesunWPrawo: krawędź, na której kończą się elementy, przesuwa się w lewo
        /// albo w prawo, a elementy przed nią idą za nią.
        /// </summary>
        private bool PrzesunWLewo(List<Element> lista, double staraKrawedz, double nowaKrawedz, Element pomin, ref string kod, List<string> parametry)
        {
            double poczatekStary = staraKrawedz;
            double poczatekNowy = nowaKrawedz;
            // Candidates are the other elements ending at or before the old edge, nearest first.
            foreach (Element e in lista.Where(r => r != pomin && r.Rzedna2 <= staraKrawedz + EPS).OrderByDescending(r => r.Rzedna2).ToList())
            {
                double cel;
                // Example: edge 6000 to 5000 with 4000-6000 and 2000-4000: the first moves to
                // 3000-5000, and the second touches its old start 4000 and moves to 1000-3000.
                if (Math.Abs(e.Rzedna2 - poczatekStary) < EPS || e.Rzedna2 > poczatekNowy + EPS)
                    cel = poczatekNowy;
                else
                    break;
                if (Math.Abs(cel - e.Rzedna2) < EPS)
                    break;
                if (e.IsKotwica() || e.IsSlupZSasiedniejStrony())
                {
                    // When the edge moves right (target beyond it), an anchor or a post from an
                    // adjacent side stays put and the scan ends.
                    if (cel > e.Rzedna2)
                        break;
                    kod = e.IsKotwica() ? "error_msg2" : "error_msg3";
                    parametry.Add(e.Symbol ?? string.Empty);
                    return false;
                }
                poczatekStary = e.Rzedna1;
                PrzesunElement(e, cel - e.Rzedna2);
                poczatekNowy = e.Rzedna1;
                // A start below 0 is refused with error_msg1.
                if (e.Rzedna1 < -EPS)
                {
                    kod = "error_msg1";
                    parametry.Add(e.Symbol ?? string.Empty);
                    return false;
                }
            }
            return true;
        }

        private static void PrzesunElement(Element e, double o)
        {
            e.Rzedna1 += o;
            e.Rzedna2 += o;
            // An anchored element's anchor point moves with it, so it stays on the same edge.
            if (e.IsKotwica())
                e.rzednaWstawienia += o;
        }

        /// <summary>
        /// Wypełnia wolne miejsca odcinka przęsłami (o domyślnych parametrach odcinka, równej
        /// szerokości, nie szerszymi od domyślnej) rozdzielonymi słupami; słup stawiany jest też na
        /// brzegu wolnego miejsca, jeśli nie stoi tam słup. Wstawione elementy tworzą grupę.
        /// </summary>
        public void WypelnijPozostaleMiejsceNaOdcinku(ref string messageRet, ref string[] parametry, bool wersjaPosesja)
        {
            // The project outline fills a template panel and post with defaults; their widths and
            // clearance drive the split below.
            Obrys obrys = ProjektService.projekt.obrys;
            Przeslo wzorPrzesla = new Przeslo(wersjaPosesja);
            obrys.FillWithDefaults(wzorPrzesla);
            SlupStalowy wzorSlupa = new SlupStalowy(wersjaPosesja);
            obrys.FillWithDefaults(wzorSlupa);

            double szerokoscSlupa = wzorSlupa.GetSzerokoscElementu();
            double luz = wzorPrzesla.GetLuzMontazowy();
            double maxBrutto = wzorPrzesla.GetSzerokoscElementu();
            double minNetto = 1;
            Wlasciwosc wlSzerokosc = wzorPrzesla.GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc);
            // minNetto is the smallest lower bound among the allowed width ranges whose condition
            // holds, at least 1. minBrutto adds the clearance on both sides.
            if (wlSzerokosc != null && wlSzerokosc.HasListaWartosci() && wlSzerokosc.listaWartosci.Any(r => r.WarunekSpelniony))
                minNetto = Math.Max(1, wlSzerokosc.listaWartosci.Where(r => r.WarunekSpelniony).Min(r => r.ZakresOd));
            double minBrutto = minNetto + 2 * luz;

            int idGrupy = obrys.GetNextIdGrupy();
            List<Element> nowe = new List<Element>();
            bool niewypelnione = false;

            // Each free gap is handled on its own; a gap that cannot be filled is skipped and only
            // flagged.
            foreach (var wolne in GetWolneMiejsca())
            {
                double a = wolne.Item1;
                double b = wolne.Item2;
                // A gap edge at the side's end or next to an element that is not a post gets a new
                // post, and that post's width is taken from the usable space.
                bool slupLewy = wolne.Item3 == null || !wolne.Item3.IsSlup();
                bool slupPrawy = wolne.Item4 == null || !wolne.Item4.IsSlup();
                // Example: gap 0-10000 with no posts on either side and 100 mm posts leaves
                // miejsce = 9800.
                double miejsce = b - a - (slupLewy ? szerokoscSlupa : 0) - (slupPrawy ? szerokoscSlupa : 0);

                if (maxBrutto <= 0 || miejsce < minBrutto)
                {
                    niewypelnione = true;
                    continue;
                }

                // n panels with n - 1 inner posts fit when n · maxBrutto + (n - 1) · post reaches
                // miejsce, hence the ceiling; 1e-9 keeps a floating-point excess from adding a
                // panel. With miejsce 9800, maxBrutto 2500 and post 100: 9900 / 2600 = 3.81, so 4
                // panels.
                int ile = (int)Math.Ceiling((miejsce + szerokoscSlupa) / (maxBrutto + szerokoscSlupa) - 1e-9);
                if (ile < 1)
                    ile = 1;
                // The space left after the inner posts is split equally: (9800 - 3 · 100) / 4 =
                // 2375 per panel.
                double brutto = (miejsce - (ile - 1) * szerokoscSlupa) / ile;
                // The width keeps to the pattern's width step from its minimum (the details panel
                // corrects any other width); the mounting clearance on both sides takes the rest.
                DBService.DataTableSkokWymiary skok = new DBService.DataTableSkokWymiary().PobierzWymiary(wzorPrzesla.GetPrefix(), wzorPrzesla.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor)?.GetWartoscWybranaAsString());
                // Example: brutto 2375, clearance 20, Lmin 1000, step 50 gives 1000 + floor(1335 /
                // 50) · 50 = 2300, and the remaining 75 becomes 37.5 clearance per side. Without a
                // step the width is just rounded down to whole mm.
                double netto = skok != null && skok.LskokNorm > 0 ? skok.Lmin + Math.Floor((brutto - 2 * luz - skok.Lmin) / skok.LskokNorm) * skok.LskokNorm : Math.Floor(brutto - 2 * luz);
                if (netto < minNetto)
                {
                    niewypelnione = true;
                    continue;
                }

                // Elements are laid from the gap start: the left post if needed, panels separated
                // by posts, then the right post if needed. Each call returns the end of the
                // element it added.
                double pozycja = a;
                if (slupLewy)
                    pozycja = DodajElementWypelnienia(new SlupStalowy(wersjaPosesja), -1, pozycja, idGrupy, nowe);
                for (int i = 0; i < ile; i++)
                {
                    if (i > 0)
                        pozycja = DodajElementWypelnienia(new SlupStalowy(wersjaPosesja), -1, pozycja, idGrupy, nowe);
                    pozycja = DodajElementWypelnienia(new Przeslo(wersjaPosesja), netto, pozycja, idGrupy, nowe, (brutto - netto) / 2);
                }
                if (slupPrawy)
                    DodajElementWypelnienia(new SlupStalowy(wersjaPosesja), -1, pozycja, idGrupy, nowe);
            }

            // Sorted once after all gaps are filled because new elements are appended at the end
            // of elementy; neighbours are refreshed only afterwards, so the ordinate lookups see
            // the complete list.
            SortujElementy(elementy);
            foreach (Element el in nowe)
            {
                UstawWlasciwosciSasiadow(el);
            }
            PrzeliterujElementy();

            // The message carries this side's symbol and is set when at least one gap was left
            // unfilled.
            if (niewypelnione)
            {
                messageRet = "SzczegolyMsgWstawienieElementuPrzekroczylobyDlugoscOdcinka";
                parametry = new string[] { Symbol };
            }
        }

        private double DodajElementWypelnienia(Element el, double szerokoscNetto, double pozycja, int idGrupy, List<Element> nowe, double luzMontazowy = -1)
        {
            // Defaults come first; the computed width and clearance then override them where the
            // element has those properties, and the -1 arguments used for posts leave the
            // defaults.
            ProjektService.projekt.obrys.FillWithDefaults(el);
            if (szerokoscNetto > 0 && el.GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc) != null)
                el.GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc).WartoscWybranaDouble = szerokoscNetto;
            if (luzMontazowy >= 0 && el.GetWlasciwosc(NazwaWlasciwosciEnum.LuzMontazowy) != null)
                el.GetWlasciwosc(NazwaWlasciwosciEnum.LuzMontazowy).WartoscWybranaDouble = luzMontazowy;
            el.miejsceWstawienia = MiejsceWstawienia.MiejscePoPrawej;
            // The shared group id lets the filled elements be moved or deleted together through
            // GetGrupa.
            el.IdGrupyWstawionychElementow = idGrupy;
            el.SetRzedne(pozycja);
            // Added straight to elementy with no collision or bounds check; the gap computation
            // alone keeps it in free space.
            elementy.Add(el);
            nowe.Add(el);
            return el.Rzedna2;
        }

        /// <summary>
        /// Wolne miejsca odcinka: (od, do, element przed, element za).
        /// </summary>
        private List<Tuple<double, double, Element, Element>> GetWolneMiejsca()
        {
            List<Tuple<double, double, Element, Element>> wolne = new List<Tuple<double, double, Element, Element>>();
            // The cursor is the furthest end seen so far; an element starting more than EPS beyond
            // it leaves a gap. An element lying inside an earlier longer one does not pull the
            // cursor back.
            double kursor = 0;
            Element poprzedni = null;
            foreach (Element el in elementy)
            {
                if (el.Rzedna1 > kursor + EPS)
                    wolne.Add(Tuple.Create(kursor, el.Rzedna1, poprzedni, el));
                if (el.Rzedna2 >= kursor)
                {
                    kursor = el.Rzedna2;
                    poprzedni = el;
                }
            }
            // Example on a 10 m side with 0-2000 and 5000-7000: gaps (2000, 5000, first, second)
            // and (7000, 10000, second, null).
            if (DlugoscMM() > kursor + EPS)
                wolne.Add(Tuple.Create(kursor, DlugoscMM(), poprzedni, (Element)null));
            return wolne;
        }

        /// <summary>
        /// Dopasowuje jedno przęsło do podanej szerokości brutto: szerokość przęsła (całe mm) plus
        /// luz (łącznie z obu stron) w zakresie luzOd..luzDo. luz to preferowany luz z jednej
        /// strony; bez niego bierze się najmniejszy.
        /// </summary>
        public static ObliczonyPodzial DopasujJednoPrzeslo(double szerokosc, double luzOd, double luzDo, double luz = -1)
        {
            // A requested one-side clearance is doubled, otherwise luzOd is used; the total is
            // clamped into luzOd..max(luzOd, luzDo), so an inverted range collapses to luzOd.
            double luzCalkowity = luz >= 0 ? 2 * luz : luzOd;
            luzCalkowity = Math.Min(Math.Max(luzCalkowity, luzOd), Math.Max(luzOd, luzDo));
            // Example: szerokosc 2400, range 10..60, luz 25.3 gives total 50.6, panel
            // floor(2349.4) = 2349 and luz 51, which absorbs the rounding remainder.
            double szerokoscPrzesla = Math.Floor(szerokosc - luzCalkowity);
            return new ObliczonyPodzial
            {
                ileSegmentow = 1,
                szerokoscPrzesla = szerokoscPrzesla,
                szerokoscOstatniegoPrzesla = szerokoscPrzesla,
                luz = szerokosc - szerokoscPrzesla
            };
        }

        #endregion

        #region Usuwanie elementów

        public void UsunElement(string uid)
        {
            Element el = GetElementUID(uid);
            if (el == null)
                return;
            // Removed before the neighbour refresh so the former neighbours see the gap; the
            // removed element's own ordinates are still used to find them.
            elementy.Remove(el);
            UstawWlasciwosciSasiadowPoUsunieciu(el);
            PrzeliterujElementy();
        }

        public void UsunWszystkieElementy()
        {
            // Posts from adjacent sides go as well; neighbours and symbols are not updated.
            elementy.Clear();
        }

        public void UsunElementyNaLewoOd(string uid, bool dosunPozostale)
        {
            UsunElementy(GetElementyNaLewoOd(uid), dosunPozostale);
        }

        public void UsunElementyNaPrawoOd(string uid, bool dosunPozostale)
        {
            UsunElementy(GetElementyNaPrawoOd(uid), dosunPozostale);
        }

        public void UsunGrupeElementow(string uid, bool dosunPozostale)
        {
            // Posts from adjacent sides in the group are kept.
            UsunElementy(GetGrupa(GetElementUID(uid)).Where(r => !r.IsSlupZSasiedniejStrony()).ToList(), dosunPozostale);
        }

        /// <summary>
        /// Usuwa elementy; przy dosunPozostale element stojący za usuniętymi (z łańcuchem
        /// stykających się z nim) zostaje dosunięty w lewo.
        /// </summary>
        private void UsunElementy(List<Element> doUsuniecia, bool dosunPozostale)
        {
            if (doUsuniecia.Count == 0)
                return;
            // koniec is the furthest end among the removed elements.
            double koniec = doUsuniecia.Max(r => r.Rzedna2);
            foreach (Element el in doUsuniecia)
            {
                elementy.Remove(el);
            }
            if (dosunPozostale)
            {
                // As the list is sorted, this is the nearest remaining element at or after that
                // end. DosunAktualnyElementDoLewej moves it alone to its left boundary, and only
                // if it may be moved.
                Element nastepny = elementy.FirstOrDefault(r => r.Rzedna1 >= koniec - EPS);
                if (nastepny != null)
                    DosunAktualnyElementDoLewej(nastepny.UID);
            }
            foreach (Element el in doUsuniecia)
            {
                // Refreshed after the slide so neighbour lookups use the final ordinates.
                UstawWlasciwosciSasiadowPoUsunieciu(el);
            }
            PrzeliterujElementy();
        }

        #endregion

        #region Kotwice i dosuwanie

        public void UstawKotwice(string uid, MiejsceWstawienia miejsceWstawienia)
        {
            // An unknown UID does nothing.
            GetElementUID(uid)?.SetKotwica(miejsceWstawienia);
        }

        public void UsunKotwice(string uid)
        {
            GetElementUID(uid)?.ClearKotwica();
        }

        private bool CzyMoznaPrzesuwac(Element el)
        {
            // Null counts as not movable, so callers need no separate check.
            return el != null && !el.IsKotwica() && !el.IsSlupZSasiedniejStrony();
        }

        /// <summary>
        /// Wolne miejsce na lewo od elementów (od krawędzi 'od'): (granica, symbol sąsiada lub START).
        /// </summary>
        private Tuple<double, string> GetGranicaLewa(IEnumerable<Element> pomijane, double od)
        {
            // The nearest end at or left of od within EPS, ignoring the elements being moved; with
            // none the boundary is 0, labelled START.
            Element sasiad = elementy.Where(r => !pomijane.Contains(r) && r.Rzedna2 <= od + EPS).OrderBy(r => r.Rzedna2).LastOrDefault();
            if (sasiad != null)
                return Tuple.Create(sasiad.Rzedna2, sasiad.Symbol);
            return Tuple.Create(0d, "START");
        }

        private Tuple<double, string> GetGranicaPrawa(IEnumerable<Element> pomijane, double od)
        {
            // Mirrors the left search: the nearest start at or right of od, or the side length
            // labelled END.
            Element sasiad = elementy.Where(r => !pomijane.Contains(r) && r.Rzedna1 >= od - EPS).OrderBy(r => r.Rzedna1).FirstOrDefault();
            if (sasiad != null)
                return Tuple.Create(sasiad.Rzedna1, sasiad.Symbol);
            return Tuple.Create(DlugoscMM(), "END");
        }

        /// <summary>
        /// Symbol elementu (albo START), do którego można dosunąć element w lewo; pusty, gdy nie
        /// ma wolnego miejsca albo elementu nie wolno przesuwać.
        /// </summary>
        public string CzyJestPrzestrzenNaLewoOdElementu(string uid)
        {
            Element el = GetElementUID(uid);
            if (!CzyMoznaPrzesuwac(el))
                return string.Empty;
            var granica = GetGranicaLewa(new[] { el }, el.Rzedna1);
            // More than EPS of free space is needed: an element at 3000 next to one ending at
            // 2999.8 reports nothing.
            return el.Rzedna1 - granica.Item1 > EPS ? granica.Item2 : string.Empty;
        }

        public string CzyJestPrzestrzenNaPrawoOdElementu(string uid)
        {
            Element el = GetElementUID(uid);
            if (!CzyMoznaPrzesuwac(el))
                return string.Empty;
            var granica = GetGranicaPrawa(new[] { el }, el.Rzedna2);
            return granica.Item1 - el.Rzedna2 > EPS ? granica.Item2 : string.Empty;
        }

        public void DosunAktualnyElementDoLewej(string uid)
        {
            Element el = GetElementUID(uid);
            if (!CzyMoznaPrzesuwac(el))
                return;
            var granica = GetGranicaLewa(new[] { el }, el.Rzedna1);
            // A negative offset moves the element left to touch the boundary.
            PrzesunElement(el, granica.Item1 - el.Rzedna1);
            PoPrzesunieciu(new[] { el });
        }

        public void DosunAktualnyElementDoPrawej(string uid)
        {
            Element el = GetElementUID(uid);
            if (!CzyMoznaPrzesuwac(el))
                return;
            var granica = GetGranicaPrawa(new[] { el }, el.Rzedna2);
            PrzesunElement(el, granica.Item1 - el.Rzedna2);
            PoPrzesunieciu(new[] { el });
        }

        /// <summary>
        /// "symbole grupy|symbol sąsiada albo START" dla grupy elementu, jeśli całą grupę można
        /// dosunąć w lewo; pusty w przeciwnym razie.
        /// </summary>
        public string GetGrupaDoPrzesunieciaWLewo(string uid)
        {
            List<Element> grupa = GetGrupa(GetElementUID(uid));
            double przesuniecie = GetPrzesuniecieGrupy(grupa, true, out string sasiad);
            // 0 means the group cannot move. The result joins the distinct symbols, then | and the
            // neighbour's symbol or START.
            if (przesuniecie == 0)
                return string.Empty;
            return string.Join(", ", grupa.Select(r => r.Symbol).Distinct()) + "|" + sasiad;
        }

        public string GetGrupaDoPrzesunieciaWPrawo(string uid)
        {
            List<Element> grupa = GetGrupa(GetElementUID(uid));
            double przesuniecie = GetPrzesuniecieGrupy(grupa, false, out string sasiad);
            if (przesuniecie == 0)
                return string.Empty;
            return string.Join(", ", grupa.Select(r => r.Symbol).Distinct()) + "|" + sasiad;
        }

        public void DosunGrupeElementowElementDoLewej(string uid)
        {
            List<Element> grupa = GetGrupa(GetElementUID(uid));
            double przesuniecie = GetPrzesuniecieGrupy(grupa, true, out string sasiad);
            if (przesuniecie == 0)
                return;
            // Every member moves by the same offset, so spacing inside the group is kept.
            grupa.ForEach(r => PrzesunElement(r, przesuniecie));
            PoPrzesunieciu(grupa);
        }

        public void DosunGrupeElementowElementDoPrawej(string uid)
        {
            List<Element> grupa = GetGrupa(GetElementUID(uid));
            double przesuniecie = GetPrzesuniecieGrupy(grupa, false, out string sasiad);
            if (przesuniecie == 0)
                return;
            grupa.ForEach(r => PrzesunElement(r, przesuniecie));
            PoPrzesunieciu(grupa);
        }

        /// <summary>
        /// O ile można przesunąć całą grupę do sąsiada (ujemne w lewo); 0, gdy grupy nie ma, jest
        /// w niej kotwica lub słup z sąsiedniej strony, nie ma miejsca albo grupa wpadłaby na
        /// element spoza niej.
        /// </summary>
        private double GetPrzesuniecieGrupy(List<Element> grupa, bool wLewo, out string sasiad)
        {
            sasiad = string.Empty;
            // Fewer than two members, which includes an ungrouped element whose group is empty, or
            // any member that may not move blocks the move.
            if (grupa.Count < 2 || grupa.Any(r => !CzyMoznaPrzesuwac(r)))
                return 0;
            double poczatek = grupa.Min(r => r.Rzedna1);
            double koniec = grupa.Max(r => r.Rzedna2);
            double przesuniecie;
            if (wLewo)
            {
                // The group's own members are ignored when looking for the boundary.
                var granica = GetGranicaLewa(grupa, poczatek);
                przesuniecie = granica.Item1 - poczatek;
                sasiad = granica.Item2;
            }
            else
            {
                var granica = GetGranicaPrawa(grupa, koniec);
                przesuniecie = granica.Item1 - koniec;
                sasiad = granica.Item2;
            }
            // Offsets within EPS are treated as none.
            if (Math.Abs(przesuniecie) <= EPS)
                return 0;
            foreach (Element el in grupa)
            {
                double r1 = el.Rzedna1 + przesuniecie;
                double r2 = el.Rzedna2 + przesuniecie;
                // Each member is tested at its new place against all non-members. This catches an
                // outside element lying between members, which the boundary search alone does not
                // see.
                if (elementy.Any(r => !grupa.Contains(r) && r.Rzedna1 < r2 - EPS && r.Rzedna2 > r1 + EPS))
                    return 0;
            }
            return przesuniecie;
        }

        private void PoPrzesunieciu(IEnumerable<Element> przesuniete)
        {
            // Re-sorted first so neighbour lookups for the moved elements work on ordered data.
            SortujElementy(elementy);
            foreach (Element el in przesuniete.ToList())
            {
                UstawWlasciwosciSasiadow(el);
            }
        }

        /// <summary>
        /// Elementy wstawione razem z danym (ta sama niezerowa grupa wstawienia).
        /// </summary>
        private List<Element> GetGrupa(Element el)
        {
            // Group id 0 means inserted alone and gives no group; posts from adjacent sides with
            // the same id are included.
            if (el == null || el.IdGrupyWstawionychElementow == 0)
                return new List<Element>();
            return elementy.Where(r => r.IdGrupyWstawionychElementow == el.IdGrupyWstawionychElementow).ToList();
        }

        #endregion

        #region Zmiana elementów

        /// <summary>
        /// Zapisuje nowe właściwości i uwagi elementu. Gdy zmienia się szerokość, element rośnie
        /// od swojej kotwicy (bez kotwicy w prawo), a stykające się z nim elementy idą za nim;
        /// jeśli musiałaby się przesunąć kotwica, słup z sąsiedniej strony albo element wyszedłby
        /// poza odcinek, zmiana jest odrzucana (blad = identyfikator komunikatu).
        /// </summary>
        public bool ZaktualizujSzczegolyElementu(ref string blad, ref string[] parametry, string uid, List<Wlasciwosc> listaWlasciwosci, string uwagi, ref bool czyZmianaSzerokosciBramyPrzesuwnej, ref bool czyElementMozeMiecZawias180)
        {
            Element el = GetElementUID(uid);
            if (el == null || listaWlasciwosci == null)
                return false;

            List<Wlasciwosc> poprzednie = el.ListaWlasciwosci;
            // The new properties go in first because GetSzerokoscElementu reads them; the old list
            // is kept for restoring on a refusal.
            el.ListaWlasciwosci = listaWlasciwosci.Copy();
            // The old width comes from the ordinates, not from the old properties.
            double staraSzerokosc = el.Rzedna2 - el.Rzedna1;
            double nowaSzerokosc = el.GetSzerokoscElementu();
            czyZmianaSzerokosciBramyPrzesuwnej = false;

            if (Math.Abs(nowaSzerokosc - staraSzerokosc) > EPS)
            {
                // The copy list keeps the order of elementy, so kopia[idx] is the trial
                // counterpart of el.
                int idx = elementy.IndexOf(el);
                List<Element> kopia = GetElementsCopy();
                string kod = string.Empty;
                List<string> par = new List<string>();
                if (!ZmienSzerokosc(kopia, kopia[idx], nowaSzerokosc, ref kod, par))
                {
                    // A refused change restores the old properties, leaving the element and its
                    // neighbours as before.
                    el.ListaWlasciwosci = poprzednie;
                    blad = "SzczegolyMsgZmianaSzerokosciPowodujeNaruszenieRzednychPozostalychElementow";
                    parametry = par.ToArray();
                    return false;
                }
                // Repeats the successful trial on the real list, so its result is not checked.
                ZmienSzerokosc(elementy, el, nowaSzerokosc, ref kod, par);
                SortujElementy(elementy);
                // Tells the caller the width of a sliding gate changed.
                czyZmianaSzerokosciBramyPrzesuwnej = el is BramaPrzesuwna;
            }

            el.Uwagi = uwagi;
            Wlasciwosc typMontazu = el.GetWlasciwosc(NazwaWlasciwosciEnum.TypMontazu);
            // Reports whether Zawiasy180 is among the allowed mounting values, whatever value is
            // selected.
            czyElementMozeMiecZawias180 = typMontazu != null && typMontazu.HasListaWartosci() && typMontazu.listaWartosci.Any(r => r.NazwaAplikacyjna == WartosciWlasciwosciEnum.Zawiasy180);
            UstawWlasciwosciSasiadow(el);
            return true;
        }

        private bool ZmienSzerokosc(List<Element> lista, Element el, double nowaSzerokosc, ref string kod, List<string> parametry)
        {
            double r1 = el.Rzedna1;
            double r2 = el.Rzedna2;
            double nowyR1;
            // The fixed point follows the anchor: RzednaPoLewej keeps the end, RzednaOs the
            // centre, anything else the start. Widening 2000-4000 to 3000 gives 1000-4000,
            // 1500-4500 or 2000-5000.
            if (el.miejsceWstawienia == MiejsceWstawienia.RzednaPoLewej)
                nowyR1 = r2 - nowaSzerokosc;
            else if (el.miejsceWstawienia == MiejsceWstawienia.RzednaOs)
                nowyR1 = r1 + (r2 - r1) / 2 - nowaSzerokosc / 2;
            else
                nowyR1 = r1;
            double nowyR2 = nowyR1 + nowaSzerokosc;

            // The new span must stay within the side, with EPS slack at both ends.
            if (nowyR1 < -EPS || nowyR2 > DlugoscMM() + EPS)
            {
                kod = "error_msg1";
                parametry.Add(el.Symbol ?? string.Empty);
                return false;
            }
            // Elements touching the old end follow the new end and those touching the old start
            // follow the new start. el is passed as pomin so it is never treated as its own
            // neighbour, and its ordinates change only after both pushes succeed.
            if (!PrzesunWPrawo(lista, r2, nowyR2, el, ref kod, parametry))
                return false;
            if (!PrzesunWLewo(lista, r1, nowyR1, el, ref kod, parametry))
                return false;
            el.Rzedna1 = nowyR1;
            el.Rzedna2 = nowyR2;
            return true;
        }

        /// <summary>
        /// Zapisuje właściwości dodatkowego przęsła i słupa (powrót do linii) elementu.
        /// </summary>
        public void ZaktualizujSzczegolyPodElementow(string uid, List<Wlasciwosc> listaWlasciwosciPrzeslo, List<Wlasciwosc> listaWlasciwosciSlup)
        {
            Element el = GetElementUID(uid);
            if (el == null)
                return;
            // A null or empty list leaves the sub-element's properties unchanged; the given list
            // is stored through Copy.
            if (el.DodatkowePrzeslo != null && listaWlasciwosciPrzeslo != null && listaWlasciwosciPrzeslo.Count > 0)
                el.DodatkowePrzeslo.ListaWlasciwosci = listaWlasciwosciPrzeslo.Copy();
            if (el.DodatkoweSlup != null && listaWlasciwosciSlup != null && listaWlasciwosciSlup.Count > 0)
                el.DodatkoweSlup.ListaWlasciwosci = listaWlasciwosciSlup.Copy();
        }

        /// <summary>
        /// Dosuwa słupy stojące przy bramie przesuwnej tak, by przylegały do niej po zmianie jej
        /// szerokości (jeśli wolno je przesunąć i nie wejdą na inne elementy).
        /// </summary>
        public void DokonajKorektySlupowDlaBramyPrzesuwnej(string uid)
        {
            BramaPrzesuwna brama = GetElementUID(uid) as BramaPrzesuwna;
            if (brama == null)
                return;
            // The neighbour is taken by list position, so a post separated from the gate by a gap
            // is still pulled in.
            Element lewy = GetElementPoprzedni(brama);
            if (lewy is ElementSlup && CzyMoznaPrzesuwac(lewy) && Math.Abs(lewy.Rzedna2 - brama.Rzedna1) > EPS)
            {
                // The offset closes the gap: a gate starting at 3000 and a post at 2800-2900 give
                // 100, putting the post at 2900-3000.
                double o = brama.Rzedna1 - lewy.Rzedna2;
                // The move is made only if the post at its new place would overlap nothing but the
                // gate.
                if (!elementy.Any(r => r != lewy && r != brama && r.Rzedna1 < lewy.Rzedna2 + o - EPS && r.Rzedna2 > lewy.Rzedna1 + o + EPS))
                    PrzesunElement(lewy, o);
            }
            Element prawy = GetElementNastepny(brama);
            if (prawy is ElementSlup && CzyMoznaPrzesuwac(prawy) && Math.Abs(prawy.Rzedna1 - brama.Rzedna2) > EPS)
            {
                double o = brama.Rzedna2 - prawy.Rzedna1;
                if (!elementy.Any(r => r != prawy && r != brama && r.Rzedna1 < prawy.Rzedna2 + o - EPS && r.Rzedna2 > prawy.Rzedna1 + o + EPS))
                    PrzesunElement(prawy, o);
            }
            // Re-sorts and refreshes the gate together with its touching neighbours.
            PoPrzesunieciu(new[] { brama });
        }

        /// <summary>
        /// Słupy stalowe przy bramie przesuwnej (lub przy słupie: jego bramy przesuwne) dostają
        /// zakończenie słupa prowadzącego bramy. Zwraca UID słupów, które się zmieniły.
        /// </summary>
        public List<string> DokonajZmianyDaszkaDlaBramyPrzesuwnej(string uid)
        {
            List<string> zmienione = new List<string>();
            Element el = GetElementUID(uid);
            List<BramaPrzesuwna> bramy = new List<BramaPrzesuwna>();
            if (el is BramaPrzesuwna b)
                bramy.Add(b);
            else if (el is SlupStalowy)
                bramy.AddRange(new[] { GetElementPoprzedniRzedna(el), GetElementNastepnyRzedna(el) }.OfType<BramaPrzesuwna>());

            foreach (BramaPrzesuwna brama in bramy)
            {
                WartosciWlasciwosciEnum zakonczenie = brama.GetWartoscWybrana(NazwaWlasciwosciEnum.SlupProwadzacyZakonczenie);
                // A gate with no guide-post end given changes nothing.
                if (zakonczenie == WartosciWlasciwosciEnum.Brak)
                    continue;
                foreach (SlupStalowy slup in new[] { GetElementPoprzedniRzedna(brama), GetElementNastepnyRzedna(brama) }.OfType<SlupStalowy>())
                {
                    // Posts from adjacent sides are left unchanged.
                    if (slup.IsSlupZSasiedniejStrony())
                        continue;
                    Wlasciwosc daszek = slup.GetWlasciwosc(NazwaWlasciwosciEnum.Daszek);
                    // Set only when the post's Daszek property offers that value and does not
                    // already hold it, so the result lists real changes only.
                    if (daszek != null && daszek.WartoscWybrana != zakonczenie && daszek.HasListaWartosci() && daszek.listaWartosci.Any(r => r.NazwaAplikacyjna == zakonczenie))
                    {
                        daszek.SetWartoscWybranaLancuch(zakonczenie);
                        if (!zmienione.Contains(slup.UID))
                            zmienione.Add(slup.UID);
                    }
                }
            }
            return zmienione;
        }

        /// <summary>
        /// Furtka stojąca obok bramy dwuskrzydłowej z poprzeczką napędową (bezpośrednio albo za
        /// słupem) dostaje poprzeczkę dodatkową na tej samej wysokości. Zwraca UID furtek, które
        /// się zmieniły.
        /// </summary>
        public List<string> OznaczWyjatekDodatkowaPoprzeczkaWFurtce()
        {
            List<string> zmienione = new List<string>();
            foreach (Furtka furtka in elementy.OfType<Furtka>())
            {
                Wlasciwosc poprzeczka = furtka.GetWlasciwosc(NazwaWlasciwosciEnum.PoprzeczkaDodatkowa);
                Wlasciwosc wysokosc = furtka.GetWlasciwosc(NazwaWlasciwosciEnum.PoprzeczkaDodatkowaWysokosc);
                if (poprzeczka == null || wysokosc == null)
                    continue;

                // The gate on the left is preferred when both sides have one.
                BramaDwuskrzydlowa brama = GetBramaObokFurtki(furtka, true) ?? GetBramaObokFurtki(furtka, false);
                if (brama == null || !brama.HasZmiennyElement(ZmienneElementy.PolozeniePoprzeczkiNapedowej))
                    continue;
                double polozenie = Convert.ToDouble(brama.GetZmiennyElement(ZmienneElementy.PolozeniePoprzeczkiNapedowej));
                // Compared exactly; when either value differs both are set and the wicket is
                // reported.
                if (poprzeczka.WartoscWybrana != WartosciWlasciwosciEnum.Tak || wysokosc.WartoscWybranaDouble != polozenie)
                {
                    poprzeczka.WartoscWybrana = WartosciWlasciwosciEnum.Tak;
                    wysokosc.WartoscWybranaDouble = polozenie;
                    zmienione.Add(furtka.UID);
                }
            }
            return zmienione;
        }

        private BramaDwuskrzydlowa GetBramaObokFurtki(Furtka furtka, bool zLewej)
        {
            Element sasiad = zLewej ? GetElementPoprzedniRzedna(furtka) : GetElementNastepnyRzedna(furtka);
            // One post between the wicket and the gate is stepped over.
            if (sasiad is ElementSlup)
                sasiad = zLewej ? GetElementPoprzedniRzedna(sasiad) : GetElementNastepnyRzedna(sasiad);
            return sasiad as BramaDwuskrzydlowa;
        }

        /// <summary>
        /// Przywraca przęsłom odcinka wysokość z właściwości domyślnych odcinka.
        /// </summary>
        public void ResetWysokosciPrzesel()
        {
            foreach (Przeslo przeslo in elementy.OfType<Przeslo>())
            {
                Wlasciwosc wysokosc = przeslo.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc);
                if (wysokosc == null)
                    continue;
                // A fresh template is filled for each panel using the panel's own version to get
                // its default height.
                Przeslo wzor = new Przeslo(przeslo.WersjaPosesja);
                ProjektService.projekt.obrys.FillWithDefaults(wzor);
                Wlasciwosc wysokoscDomyslna = wzor.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc);
                if (wysokoscDomyslna == null)
                    continue;
                wysokosc.WartoscWybrana = wysokoscDomyslna.WartoscWybrana;
                wysokosc.WartoscWybranaDouble = wysokoscDomyslna.WartoscWybranaDouble;
            }
        }

        public bool CzyMoznaWyrownacElementyOzdobne()
        {
            return elementy.Any(r => r.CzyMoznaWyrownacElementOzdobny());
        }

        /// <summary>
        /// Ustawia element ozdobny elementu (albo wszystkich elementów odcinka) na wysokości
        /// przęsła odniesienia: najbliższego przęsła z lewej, a gdy go nie ma - z prawej.
        /// </summary>
        public void WyrownajPoprzeczki(string uid, bool wszystkie)
        {
            // ToList snapshots the list; a null from an unknown UID is skipped below.
            IEnumerable<Element> doWyrownania = wszystkie ? elementy.ToList() : new List<Element> { GetElementUID(uid) };
            foreach (Element el in doWyrownania)
            {
                if (el == null || !el.CzyMoznaWyrownacElementOzdobny())
                    continue;
                Wlasciwosc wysokoscOzdobnego = el.GetWlasciwosc(NazwaWlasciwosciEnum.WysokoscElementuOzdobnego);
                int idx = elementy.IndexOf(el);
                // The nearest panel by list position, left side first; it need not touch the
                // element.
                Przeslo odniesienie = elementy.Take(idx).OfType<Przeslo>().LastOrDefault() ?? elementy.Skip(idx + 1).OfType<Przeslo>().FirstOrDefault();
                if (wysokoscOzdobnego == null || odniesienie == null)
                    continue;
                wysokoscOzdobnego.WartoscWybranaDouble = odniesienie.Wysokosc;
            }
        }

        #endregion

        #region Pomocnicze

        private void UstawWlasciwosciSasiadow(Element el)
        {
            if (el == null)
                return;
            Element lewy = GetElementPoprzedniRzedna(el);
            Element prawy = GetElementNastepnyRzedna(el);
            // The element gets both touching neighbours; each neighbour is then refreshed with the
            // element on the facing side and its own outer neighbour. Posts from adjacent sides
            // are left unchanged.
            el.UstawWlasciwosciNaPodstawieSasiadow(lewy, prawy);
            if (lewy != null && !lewy.IsSlupZSasiedniejStrony())
                lewy.UstawWlasciwosciNaPodstawieSasiadow(GetElementPoprzedniRzedna(lewy), el);
            if (prawy != null && !prawy.IsSlupZSasiedniejStrony())
                prawy.UstawWlasciwosciNaPodstawieSasiadow(el, GetElementNastepnyRzedna(prawy));
        }

        private void UstawWlasciwosciSasiadowPoUsunieciu(Element usuniety)
        {
            // The removed element is no longer on the list, so its old ordinates locate the former
            // neighbours; each gets null on the side where it stood.
            Element lewy = elementy.LastOrDefault(r => Math.Abs(r.Rzedna2 - usuniety.Rzedna1) < EPS);
            Element prawy = elementy.FirstOrDefault(r => Math.Abs(r.Rzedna1 - usuniety.Rzedna2) < EPS);
            if (lewy != null && !lewy.IsSlupZSasiedniejStrony())
                lewy.UstawWlasciwosciNaPodstawieSasiadow(GetElementPoprzedniRzedna(lewy), null);
            if (prawy != null && !prawy.IsSlupZSasiedniejStrony())
                prawy.UstawWlasciwosciNaPodstawieSasiadow(null, GetElementNastepnyRzedna(prawy));
        }

        private static void SortujElementy(List<Element> lista)
        {
            // OrderBy is stable, so elements with the same start keep their relative order; the
            // list instance itself stays the same.
            List<Element> posortowane = lista.OrderBy(r => r.Rzedna1).ToList();
            lista.Clear();
            lista.AddRange(posortowane);
        }

        private static Element ZnajdzNaLiscie(List<Element> lista, Element el)
        {
            if (el == null)
                return null;
            // The same instance first, then by UID, so elements from a copied list resolve to
            // their counterparts.
            return lista.Contains(el) ? el : lista.FirstOrDefault(r => r.UID == el.UID);
        }

        private static int IndexElementu(List<Element> lista, Element el)
        {
            Element naLiscie = ZnajdzNaLiscie(lista, el);
            return naLiscie == null ? -1 : lista.IndexOf(naLiscie);
        }

        #endregion

        #region INotify
        private void NotifyPropertyChanged(String propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
