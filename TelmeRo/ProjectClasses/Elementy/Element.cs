/*
 * Models one placed fence element (a segment, post, wicket, gate or box) as a list of Wlasciwosc
 * entries plus a start and end coordinate along the fence line. It turns the selected values into
 * three outputs: an XML element for drawing, fixed-width order code pieces with bracketed
 * description texts, and a database query for a supplementary CSV code. Nearly every reader goes
 * through GetWlasciwosc, which returns the first entry with a given name or null, and
 * GetWartoscWybrana, which maps a missing entry to Brak. ProjektService.projekt.obrys must exist
 * before any instance is built, because it hands out UIDs and answers elevation and neighbour
 * queries.
 */
using ObleTix;
using TelmeRo.DBService;
using TelmeRo.Prices;
using TelmeRo.WlasciwosciClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Xml.Serialization;
using PrzekrojSlupa = TelmeRo.WlasciwosciClasses.PrzekrojSlupa;

namespace TelmeRo.ProjectClasses.Elementy
{
    /// <summary>
    /// Abstract base for every element type. Subclasses are told apart with is-checks and exact
    /// type tests throughout, so a new subclass has to be considered in each of those branches: the
    /// drawing XML, the width rules, the order codes and the query builder.
    /// </summary>
    public abstract class Element
    {


        #region ogólne własności
        /// <summary>
        /// Start coordinate of the element along the fence line. SetRzedne sets it to the insertion
        /// position and sets Rzedna2 to that position plus the width. XmlSerializer writes only
        /// public members, so this value is stored through the public Rzedna1 property.
        /// </summary>
        [XmlElement]
        private double rzedna1 = 0;

        /// <summary>
        /// End coordinate. Together with rzedna1 it gives the span that PortaLux keeps in SetRzedne
        /// and that the anchor methods read; for example 1000 and 3000 give a midpoint of 2000.
        /// </summary>
        [XmlElement]
        private double rzedna2 = 0;

        /// <summary>
        /// Offset values that are only stored and returned through their properties; nothing in
        /// this class computes with them.
        /// </summary>
        private double przesuniecieWzgledemLiniiOgrodzenia = 0;
        private double polozenieCofnietejLiniiOgrodzenia = 0;

        /// <summary>
        /// Optional extra segment and post attached to this element. Copy clones shallowly, so a
        /// copy points at the same extra objects as its source.
        /// </summary>
        private Element dodatkowePrzeslo;
        private Element dodatkoweSlup;

        /// <summary>
        /// Identifier drawn from the project outline in the constructor. Copy keeps it unchanged,
        /// so a copy and its source share one UID until a caller assigns a new one. ToString prints
        /// it in brackets.
        /// </summary>
        [XmlElement]
        public string UID { get; set; }

        [XmlElement]
        public string Symbol { get; set; }

        /// <summary>
        /// Smallest post section this element accepts. It starts as the section built from (60, 60,
        /// 2, false), and for ElementNieSlup instances UzupelnijListeWartosciOBazeDanych replaces
        /// it with a value from the database.
        /// </summary>
        [XmlArrayItem(typeof(PrzekrojSlupa))]
        private PrzekrojSlupa minimalnyPrzekrojSlupa = new PrzekrojSlupa(60, 60, 2, false);

        public TelmeRo.WlasciwosciClasses.PrzekrojSlupa MinimalnyPrzekrojSlupa
        {
            get { return minimalnyPrzekrojSlupa; }
            set { minimalnyPrzekrojSlupa = value; }
        }

        /// <summary>
        /// Vertical drawing position, computed as the negated absolute elevation reported by the
        /// outline; an elevation of 300 gives -300. Each read asks the outline again.
        /// </summary>
        [XmlIgnore]
        public virtual double PolozenieY => 0 - ProjektService.projekt.obrys.GetAbsoluteElevation(this);

        /// <summary>
        /// Stored elevation settings; this class only keeps them for serialization and never
        /// computes with them.
        /// </summary>
        [XmlElement]
        public int ElevationDelta { get; set; } = 0;

        [XmlElement]
        public bool LockedAtZero { get; set; } = false;

        public double Rzedna1
        {
            get { return rzedna1; }
            set { rzedna1 = value; }
        }

        public double Rzedna2
        {
            get { return rzedna2; }
            set { rzedna2 = value; }
        }

        public double PrzesuniecieWzględemLiniiOgrodzenia
        {
            get { return przesuniecieWzgledemLiniiOgrodzenia; }
            set { przesuniecieWzgledemLiniiOgrodzenia = value; }
        }

        public double PolozenieCofnietejLiniiOgrodzenia
        {
            get { return polozenieCofnietejLiniiOgrodzenia; }
            set { polozenieCofnietejLiniiOgrodzenia = value; }
        }

        [XmlElement]
        public Element DodatkowePrzeslo
        {
            get { return dodatkowePrzeslo; }
            set { dodatkowePrzeslo = value; }
        }


        [XmlElement]
        public Element DodatkoweSlup
        {
            get { return dodatkoweSlup; }
            set { dodatkoweSlup = value; }
        }

        /// <summary>
        /// Anchor mode. RzednaOs, RzednaPoLewej and RzednaPoPrawej make the element an anchor
        /// (IsKotwica), and ClearKotwica sets it back to MiejscePoPrawej.
        /// </summary>
        [XmlElement]
        public MiejsceWstawienia miejsceWstawienia { get; set; }

        /// <summary>
        /// Coordinate captured by SetKotwica when the anchor was set, and reset to 0 by
        /// ClearKotwica. SetRzedne does not update it when the element moves.
        /// </summary>
        [XmlElement]
        public double rzednaWstawienia { get; set; }
        [XmlElement]
        public int IdGrupyWstawionychElementow { get; set; }

        /// <summary>
        /// Price data carried along for serialization; no method here reads it.
        /// </summary>
        [XmlElement]
        public Cena cena;

        /// <summary>
        /// When this is WymuszoneZAplikacji, the drawing XML gets an extra WymusBladRysowania
        /// entry; any other value adds nothing.
        /// </summary>
        [XmlElement]
        public BladRysowaniaWzoru bladRysowaniaWzoru;

        /// <summary>
        /// Free-text notes, null by default. HasUwagii treats null and empty text alike.
        /// </summary>
        [XmlElement]
        private string uwagi = null;

        /// <summary>
        /// Chooses between the posesja variant (true, the default) and the panel variant. It
        /// switches many branches: how heights are parsed, GetWzorParser returning Panele,
        /// GetSystem returning P or M, GetKsztalt and GetGroty returning P, and the RodzajSlupka
        /// text in the XML.
        /// </summary>
        [XmlElement]
        public bool WersjaPosesja = true;

        /// <summary>
        /// Property store. Lookups return the first entry with a matching NazwaAplikacyjna, so
        /// readers never see a later entry with the same name. GetWlasciwosciSkrocone throws on
        /// such duplicates because it adds every name to a dictionary.
        /// </summary>
        [XmlArrayItem(typeof(Wlasciwosc))]
        public List<Wlasciwosc> ListaWlasciwosci = new List<Wlasciwosc>();

        /// <summary>
        /// Runtime-only values keyed by ZmienneElementy. XmlIgnore keeps them out of saved
        /// projects, and Copy leaves source and copy sharing this one dictionary instance.
        /// </summary>
        [XmlIgnore]
        public Dictionary<ZmienneElementy, object> ZmienneElementy = new Dictionary<ZmienneElementy, object>();

        public string Uwagi { get => uwagi; set => uwagi = value; }
        #endregion

        /// <summary>
        /// Each construction draws a new UID from the outline, so ProjektService.projekt.obrys must
        /// be set first. XmlSerializer also calls this constructor when loading, and the stored UID
        /// then overwrites the new one.
        /// </summary>
        public Element()
        {
            this.UID = ProjektService.projekt.obrys.GetNewUID();
        }

        /// <summary>
        /// Metoda słuzy do kopiowania elementów (Przesła, Slupki, Furtki, BramaDwuskrzydłowa, BramaPrzesuwna) i tworzenia ich kopi.
        /// </summary>
        /// <returns></returns>
        public Element Copy()
        {
            // MemberwiseClone copies every field by reference. Only the property list is rebuilt,
            // from Wlasciwosc.Copy of each entry, so edits to the copy's properties leave the
            // source alone. UID, cena, MinimalnyPrzekrojSlupa, ZmienneElementy and the extra
            // elements stay shared. The as-cast cannot fail, because the clone has the same
            // runtime type as this.
            Element temp = this.MemberwiseClone() as Element;
            temp.ListaWlasciwosci = new List<Wlasciwosc>();
            foreach (Wlasciwosc el in ListaWlasciwosci)
            {
                temp.ListaWlasciwosci.Add(el.Copy());
            }
            return temp;
        }

        /// <summary>
        /// The base versions return an empty prefix, and subclasses override them. A call without
        /// arguments binds to the parameterless overload below, which is the one
        /// UzupelnijListeWartosciOBazeDanych and GetSystemOpis use. A subclass that overrides only
        /// this bool overload is therefore not seen by those callers.
        /// </summary>
        public virtual string GetPrefix(bool wersjaPosesja = true)
        {
            return string.Empty;
        }

        //Wszyskie podklasy, powinny nadpisac tą metode
        public virtual string GetPrefix()
        {
            return string.Empty;
        }

        /// <summary>
        /// Height used by drawing code and by neighbour-height sums. In the posesja variant a
        /// missing Wysokosc gives 0. In the panel variant the height comes either from a numeric
        /// range or from the name of the selected value, and -10000 marks the case where no number
        /// could be obtained.
        /// </summary>
        public virtual double GetWysokoscElementuForDrawing()
        {
            Wlasciwosc wlasciwoscWysokosc = this.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc);
            if (WersjaPosesja)
            {
                if (wlasciwoscWysokosc == null)
                {
                    return 0;
                }
                else
                {
                    return wlasciwoscWysokosc.GetWartoscWybranaDouble();
                }
            }
            else
            {
                // Panel heights are list values whose enum names hold the number, so underscores
                // are removed before parsing; a name _1230 becomes 1230. Brak, or a name that does
                // not parse, falls through to -10000.
                if (wlasciwoscWysokosc.Typ == TypWlasciwosci.Lancuch)
                {
                    if (wlasciwoscWysokosc.WartoscWybrana != WartosciWlasciwosciEnum.Brak)
                    {
                        double value;
                        if (double.TryParse(wlasciwoscWysokosc.WartoscWybrana.ToString().Replace("_", String.Empty).Trim(), out value))
                        {
                            return value;
                        }
                    }
                }
                else if (wlasciwoscWysokosc.Typ == TypWlasciwosci.Zakres)
                {
                    return wlasciwoscWysokosc.GetWartoscWybranaDouble();
                }
            }
            // Sentinel returned when no height could be read. It is distinct from the 0 returned
            // for a missing property in the posesja variant.
            return -10000;
        }

        /// <summary>
        /// Decides whether a hinge-masking angle piece is drawn. Only BramaDwuskrzydlowa and Furtka
        /// can return true; each applies an ordered list of vetoes and returns true only if none
        /// fires. Pattern names are lower-cased and matched against WzoryLista.ListaWzoryPionowe,
        /// and a missing Wzor is looked up as an empty string in the same way.
        /// </summary>
        public bool CzyRysowacKatownikMaskujacyZawiasy()
        {
            if (this is BramaDwuskrzydlowa)
            {
                // Gate vetoes, in order: UL opening; a vertical pattern that is not KWARC and has
                // no TOP drive in RodzajNapedu; any mounting other than Zawiasy90; Turkus without
                // a TOP value in Naped; and finally a vertical or Turkus pattern that is not KWARC
                // but has a TOP drive in RodzajNapedu.
                if (GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.UL)
                    return false;
                if (WzoryLista.ListaWzoryPionowe.Contains(GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Wzor).ToLower()) && GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) != WartosciWlasciwosciEnum.KWARC && GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajNapedu) != WartosciWlasciwosciEnum.TOP)
                    return false;
                if (GetWartoscWybrana(NazwaWlasciwosciEnum.TypMontazu) != WartosciWlasciwosciEnum.Zawiasy90)
                    return false;
                if (GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.Turkus && GetWartoscWybrana(NazwaWlasciwosciEnum.Naped) != WartosciWlasciwosciEnum.TOP)
                    return false;
                if (WzoryLista.ListaWzoryPionowe.Contains(GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Wzor).ToLower()) || GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.Turkus)
                {
                    //Sprawdzenie, czy nie jest to KWARC lub TOP - Patrz jak wyżej ^
                    if (GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) != WartosciWlasciwosciEnum.KWARC && GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajNapedu) == WartosciWlasciwosciEnum.TOP)
                        return false;
                }
                return true;
            }
            else if (this is Furtka)
            {
                // Wicket vetoes, in order: a vertical pattern other than KWARC, opening LUL or
                // PUL, any closer other than Brak, mounting other than Zawiasy90, and the Turkus
                // pattern.
                if (WzoryLista.ListaWzoryPionowe.Contains(GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Wzor).ToLower()) && GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) != WartosciWlasciwosciEnum.KWARC)
                    return false;
                if (GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.LUL || GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.PUL)
                    return false;
                if (GetWartoscWybrana(NazwaWlasciwosciEnum.Samozamykacz) != WartosciWlasciwosciEnum.Brak)
                    return false;
                if (GetWartoscWybrana(NazwaWlasciwosciEnum.TypMontazu) != WartosciWlasciwosciEnum.Zawiasy90)
                    return false;
                if (GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.Turkus)
                    return false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Decides whether the stop-masking angle piece is drawn. For both gates and wickets, a
        /// horizontal pattern (lower-cased and matched against WzoryLista.ListaWzoryPoziome) whose
        /// value is BerylAL vetoes it. After that, gates are vetoed by UL opening and wickets by
        /// LUL or PUL. All other element types return false.
        /// </summary>
        public bool CzyRysowacKatownikMaskujacyZderzak()
        {
            if (this is BramaDwuskrzydlowa)
            {
                if (WzoryLista.ListaWzoryPoziome.Contains(GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Wzor).ToLower()))
                {
                    if (GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.BerylAL || GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.BerylAL)
                        return false;
                }
                if (GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.UL)
                    return false;
                return true;
            }
            else if (this is Furtka)
            {
                if (WzoryLista.ListaWzoryPoziome.Contains(GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Wzor).ToLower()))
                {
                    if (GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.BerylAL || GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.BerylAL)
                        return false;
                }
                if (GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.LUL || GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.PUL)
                    return false;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Width used for coordinates (SetRzedne) and for the hinge lookup. Outside the
        /// SystemUniwersalny fence type it is the plain Szerokosc value, or 0 when missing. Inside
        /// that type, a sliding gate with OdCzolaSlupa gains 90 (4000 becomes 4090) and other
        /// sliding gates keep their width. Every other element adds the hinge allowance from
        /// GetSzerokoscZawiasowSystemUniwersalny; a 1000 wicket with Elektrozaczep becomes 1100.
        /// </summary>
        public virtual double GetSzerokoscElementu()
        {
            Wlasciwosc wlasciwoscSzerokosc = this.GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc);
            if (this.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                // For a sliding gate in this fence type, Szerokosc must exist, because it is read
                // without a null check.
                if (this is BramaPrzesuwna && this.GetWartoscWybrana(NazwaWlasciwosciEnum.Najazd) == WartosciWlasciwosciEnum.OdCzolaSlupa)
                {
                    return wlasciwoscSzerokosc.GetWartoscWybranaDouble() + 90;
                }
                else if (this is BramaPrzesuwna)
                {
                    return wlasciwoscSzerokosc.GetWartoscWybranaDouble();
                }
                else
                {
                    return (wlasciwoscSzerokosc != null ? wlasciwoscSzerokosc.GetWartoscWybranaDouble() : 0) + GetSzerokoscZawiasowSystemUniwersalny();
                }
            }
            else
            {
                if (wlasciwoscSzerokosc == null)
                    return 0;
                else
                    return wlasciwoscSzerokosc.GetWartoscWybranaDouble();
            }
        }

        /// <summary>
        /// Fixed hinge allowance added to SystemUniwersalny widths: 100 for a wicket opened by
        /// Elektrozaczep, 85 for any other wicket, 155 for a double gate and 0 for everything else.
        /// A wicket must have a SposobOtwierania property here.
        /// </summary>
        public double GetSzerokoscZawiasowSystemUniwersalny()
        {
            if (this is Furtka)
            {

                if (this.GetWlasciwosc(NazwaWlasciwosciEnum.SposobOtwierania).WartoscWybrana == WartosciWlasciwosciEnum.Elektrozaczep)
                    return 100;
                else
                    return 85;
            }
            else if (this is BramaDwuskrzydlowa)
            {
                return 155;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Strict height. A missing Wysokosc throws InvalidOperationException naming the element
        /// via ToString. A Zakres value is returned as a number. Any other type is parsed from its
        /// enum name with underscores removed, and double.Parse throws FormatException if the
        /// remaining text is not numeric, as with Brak.
        /// </summary>
        public virtual double Wysokosc
        {
            get
            {
                Wlasciwosc wlasciwoscWysokosc = this.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc);
                if (wlasciwoscWysokosc == null)
                {
                    throw new InvalidOperationException("Element " + this.ToString() + " nie posiada wysokości");
                }
                else if (wlasciwoscWysokosc.Typ == TypWlasciwosci.Zakres)
                {
                    return wlasciwoscWysokosc.WartoscWybranaDouble;
                }
                return double.Parse(wlasciwoscWysokosc.WartoscWybrana.ToString().Replace("_", String.Empty));
            }
        }

        /// <summary>
        /// Metoda zwraca własność w elemencie na podstawie podanej nazwy.
        /// </summary>
        /// <param name="nazwa"></param>
        /// <returns></returns>
        public Wlasciwosc GetWlasciwosc(NazwaWlasciwosciEnum nazwa)
        {
            // Linear scan of ListaWlasciwosci. It returns the first entry whose NazwaAplikacyjna
            // equals the name, or null when none does; every other reader in this class builds on
            // it.
            var wlasciwosci = this.ListaWlasciwosci.Where(r => r.NazwaAplikacyjna.Equals(nazwa));
            if (!wlasciwosci.Any()) return null;
            return wlasciwosci.First();
        }

        /// <summary>
        /// Metoda sprawdza, czy dany element posiada taką właściwość
        /// </summary>
        /// <param name="nazwa"></param>
        /// <returns></returns>
        public bool HasWlasciwosc(NazwaWlasciwosciEnum nazwa)
        {
            // True whenever GetWlasciwosc finds an entry. This lets callers tell a missing
            // property apart from one whose value is Brak.
            return GetWlasciwosc(nazwa) != null;
        }

        /// <summary>
        /// Metoda zwraca wartość właściwości w elemencie na podstawie podanej wartości.
        /// </summary>
        /// <param name="nazwa"></param>
        /// <returns></returns>
        public WartosciWlasciwosciEnum GetWartoscWybrana(NazwaWlasciwosciEnum nazwa)
        {
            // A missing property reports Brak, the same as an entry whose selected value is Brak;
            // use HasWlasciwosc when the difference matters.
            var wlasciwosc = GetWlasciwosc(nazwa);
            if (wlasciwosc != null) return wlasciwosc.WartoscWybrana;
            return WartosciWlasciwosciEnum.Brak;
        }

        //*Wyjątek Kolor, Kolor ceowników
        public string GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum nazwa)
        {
            // Returns the display text of the selected value; a missing property gives an empty
            // string. For Kolor and KolorCeownikow, the RAL9011SM value is replaced by a fixed
            // label. Several callers lower-case the result before pattern-list lookups.
            var wlasciwosc = this.GetWlasciwosc(nazwa);
            if (wlasciwosc != null)
            {
                if (wlasciwosc.NazwaAplikacyjna == NazwaWlasciwosciEnum.Kolor || wlasciwosc.NazwaAplikacyjna == NazwaWlasciwosciEnum.KolorCeownikow)
                {
                    if (wlasciwosc.WartoscWybrana == WartosciWlasciwosciEnum.RAL9011SM)
                    {
                        return "RAL 9011 SM 401165";
                    }
                }
                return wlasciwosc.WartoscWybranaBiuroProjektowe;
            }
            return "";
        }

        /// <summary>
        /// Text value of the property, or empty when it is missing. The drawing XML uses it for the
        /// house number and street names.
        /// </summary>
        public string GetWartoscWybranaText(NazwaWlasciwosciEnum nazwa)
        {
            var wlasciwosc = this.GetWlasciwosc(nazwa);
            if (wlasciwosc != null)
            {
                return wlasciwosc.WartoscWybranaTekst;
            }
            return "";
        }

        /// <summary>
        /// Metoda zwraca wartość właściwości w elemencie na podstawie podanej wartości.
        /// </summary>
        /// <param name="nazwa"></param>
        /// <returns></returns>
        public double GetWartoscWybranaDouble(NazwaWlasciwosciEnum nazwa)
        {
            // Numeric value of the property, or 0 when it is missing.
            var wlasciwosc = this.GetWlasciwosc(nazwa);
            if (wlasciwosc != null)
            {
                return wlasciwosc.WartoscWybranaDouble;
            }
            return 0;
        }

        /// <summary>
        /// Prefers the selected number, then the default number, then 0. Both checks use the
        /// property's own tests, so a non-numeric selection falls back to the default.
        /// </summary>
        public double GetWartoscWybranaDoubleOrDefault(NazwaWlasciwosciEnum nazwa)
        {
            var wlasciwosc = this.GetWlasciwosc(nazwa);
            if (wlasciwosc != null && wlasciwosc.CzyJestWartoscWybranaDouble())
            {
                return wlasciwosc.WartoscWybranaDouble;
            }
            if (wlasciwosc != null && wlasciwosc.IsWartoscDomyslnaDouble())
            {
                return wlasciwosc.GetWartoscDomyslnaDouble();
            }
            return 0;
        }

        /// <summary>
        /// Format is 'Symbol (UID)'; the height getter puts it into its exception text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} ({1})", this.Symbol, this.UID);
        }

        /// <summary>
        /// Runs after a saved element is loaded. For each stored property, a fresh copy is fetched
        /// by name and by this element's prefix, wrapped in a WlasciwoscDomyslna with the stored
        /// LP, and only its list of available values is taken over. The saved selection is kept,
        /// while the choices come from the current database.
        /// </summary>
        public void UzupelnijListeWartosciOBazeDanych()
        {
            // wykorzystywane dopiero przy odczycie elementu z projektu w celu uzupełnienia listy dostępnych wartości
            foreach (Wlasciwosc wlasciwosc in this.ListaWlasciwosci)
            {
                // A property the service cannot supply (null) keeps its stored list unchanged.
                Wlasciwosc newWlasciwosc = WlasciwosciService.GetWlasciwoscCopy(wlasciwosc.NazwaAplikacyjna, this.GetPrefix());
                if(newWlasciwosc != null)
                {
                    WlasciwoscDomyslna wlasciwoscDomyslna = new WlasciwoscDomyslna(newWlasciwosc, this.GetPrefix(), wlasciwosc.LP);
                    if (wlasciwoscDomyslna != null)
                    {
                        wlasciwosc.listaWartosci = wlasciwoscDomyslna.wlasciwosc.listaWartosci;
                    }
                }
            }

            // For non-post elements the minimal post section is also recomputed from the database,
            // replacing the default or loaded value.
            if (this is ElementNieSlup nieSlup)
            {
                this.MinimalnyPrzekrojSlupa = nieSlup.PrzekrojSlupaZBazyDanych();
            }
        }


        /// <summary>
        /// Na podstawie listy wlasności z innego elementu podmienia wszystkie wlasności
        /// </summary>
        /// <param name="lista2"></param>
        public void AktualizujListeWlasciwosci(List<Wlasciwosc> lista2)
        {
            // Replaces the whole list with copies of the given entries, so later edits on either
            // side stay separate; an empty source leaves an empty list. Passing this element's own
            // list also works, because the loop still reads the old list object.
            this.ListaWlasciwosci = new List<Wlasciwosc>();
            foreach (Wlasciwosc wlasciwosc in lista2)
            {
                this.ListaWlasciwosci.Add(wlasciwosc.Copy());
            }
        }

        #region Zwracanie konkretnych rodzajów elementów

        /// <summary>
        /// Typed views: each returns this element cast to the named subclass, or null when it is
        /// another type.
        /// </summary>
        public BramaPrzesuwna GetBramaPrzesuwna()
        {
            return this as BramaPrzesuwna;
        }

        public BramaDwuskrzydlowa GetBramaDwuskrzydlowa()
        {
            return this as BramaDwuskrzydlowa;
        }

        public Furtka GetFurtka()
        {
            return this as Furtka;
        }

        public Przeslo GetPrzeslo()
        {
            return this as Przeslo;
        }

        public SlupStalowy GetSlupStalowy()
        {
            return this as SlupStalowy;
        }

        public SlupMurowany GetSlupMurowany()
        {
            return this as SlupMurowany;
        }

        public CenterBox GetCenterBox()
        {
            return this as CenterBox;
        }

        public PortaLux GetPortalux()
        {
            return this as PortaLux;
        }

        public PaxBox GetPaxBox()
        {
            return this as PaxBox;
        }
        #endregion

        /// <summary>
        /// Places the element at an insertion coordinate. A PortaLux keeps its current span when it
        /// has one, so 100..1300 moved to 500 becomes 500..1700; it uses the computed width only
        /// while both coordinates are equal. Every other element always recomputes the span from
        /// GetSzerokoscElementu.
        /// </summary>
        public void SetRzedne(double pozycjaXWstawienia)
        {
            if (this is PortaLux)
            {
                double szerokosc;
                if (this.Rzedna2 - this.Rzedna1 == 0)
                    szerokosc = this.GetSzerokoscElementu();
                else
                    szerokosc = this.Rzedna2 - this.Rzedna1;

                Rzedna1 = pozycjaXWstawienia;
                Rzedna2 = pozycjaXWstawienia + szerokosc;
            }
            else
            {
                Rzedna1 = pozycjaXWstawienia;
                Rzedna2 = pozycjaXWstawienia + GetSzerokoscElementu();
            }
        }

        /// <summary>
        /// An element is an anchor only in the three coordinate-based insertion modes.
        /// </summary>
        public bool IsKotwica()
        {
            return miejsceWstawienia == MiejsceWstawienia.RzednaOs || miejsceWstawienia == MiejsceWstawienia.RzednaPoLewej || miejsceWstawienia == MiejsceWstawienia.RzednaPoPrawej;
        }

        /// <summary>
        /// Current coordinate of the anchor point: the midpoint for RzednaOs (1000..3000 gives
        /// 2000), Rzedna2 for RzednaPoLewej, Rzedna1 for RzednaPoPrawej, and 0 for non-anchors. The
        /// mapping matches SetKotwica, so right after SetKotwica this equals rzednaWstawienia, and
        /// the difference between the two is the distance moved since then.
        /// </summary>
        public double GetKotwicaValue()
        {
            if (miejsceWstawienia == MiejsceWstawienia.RzednaOs)
                return Rzedna1 + (Rzedna2 - Rzedna1) / 2;
            else if (miejsceWstawienia == MiejsceWstawienia.RzednaPoLewej)
                return Rzedna2;
            else if (miejsceWstawienia == MiejsceWstawienia.RzednaPoPrawej)
                return Rzedna1;
            else
                return 0;
        }

        /// <summary>
        /// Sets the mode back to MiejscePoPrawej, which is not an anchor mode, and clears the
        /// captured coordinate.
        /// </summary>
        public void ClearKotwica()
        {
            miejsceWstawienia = MiejsceWstawienia.MiejscePoPrawej;
            rzednaWstawienia = 0;
        }


        /// <summary>
        /// Captures the coordinate for the chosen anchor mode from the current span, then stores
        /// the mode. For non-anchor modes, the previous rzednaWstawienia is left as it was. The
        /// parameter hides the property, hence this.miejsceWstawienia in the assignment.
        /// </summary>
        public void SetKotwica(MiejsceWstawienia miejsceWstawienia)
        {
            if (miejsceWstawienia == MiejsceWstawienia.RzednaPoPrawej)
                rzednaWstawienia = Rzedna1;
            else if (miejsceWstawienia == MiejsceWstawienia.RzednaPoLewej)
                rzednaWstawienia = Rzedna2;
            else if (miejsceWstawienia == MiejsceWstawienia.RzednaOs)
                rzednaWstawienia = Rzedna1 + (Rzedna2 - Rzedna1) / 2;

            this.miejsceWstawienia = miejsceWstawienia;
        }

        /// <summary>
        /// Hook for subclasses to adjust properties from the left and right neighbours; the base
        /// version does nothing.
        /// </summary>
        public virtual void UstawWlasciwosciNaPodstawieSasiadow(Element elLewy, Element elPrawy)
        {

        }

        /// <summary>
        /// Raw Szerokosc value without the SystemUniwersalny additions that GetSzerokoscElementu
        /// applies; 0 when missing.
        /// </summary>
        public double GetSzerokoscBezLuzuMontazowego()
        {
            if (GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc) != null)
            {
                return GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc).WartoscWybranaDouble;
            }
            return 0;
        }

        /// <summary>
        /// Compares only the direct base type, so a class that derives from a subclass of
        /// ElementSlup is not counted as a post.
        /// </summary>
        public bool IsSlup()
        {
            return this.GetType().BaseType == typeof(ElementSlup);
        }

        /// <summary>
        /// A post counts as ground-set when its Montaz is DoZabetonowania; non-posts always give
        /// false.
        /// </summary>
        public bool IsSlupGruntowy()
        {
            if (!IsSlup())
            {
                return false;
            }
            if (this.GetWartoscWybrana(NazwaWlasciwosciEnum.Montaz) == WartosciWlasciwosciEnum.DoZabetonowania)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Exact type tests. Unlike an is-test, these return false for any class derived from the
        /// named one.
        /// </summary>
        public bool IsCenterBox()
        {
            return this.GetType() == typeof(CenterBox);
        }

        public bool IsPaxBox()
        {
            return this.GetType() == typeof(PaxBox);
        }

        public bool IsPortalux()
        {
            return this.GetType() == typeof(PortaLux);
        }

        /// <summary>
        /// Uses the same direct-base test as IsSlup, then reads the post's SlupZSasiedniejStrony
        /// flag; the cast cannot be null after that test.
        /// </summary>
        public bool IsSlupZSasiedniejStrony()
        {
            return this.GetType().BaseType == typeof(ElementSlup) && (this as ElementSlup).SlupZSasiedniejStrony;
        }

        /// <summary>
        /// Delegates to a Copy extension on the list rather than copying the entries here.
        /// </summary>
        public List<Wlasciwosc> GetListaWlasciwosciCopy()
        {
            return this.ListaWlasciwosci.Copy();
        }

        /// <summary>
        /// Gives 0 when the element has no Przeswit property. FillSlupJaspis adds this value to
        /// neighbour heights.
        /// </summary>
        public double GetPrzeswit()
        {
            Wlasciwosc przeswit = GetWlasciwosc(NazwaWlasciwosciEnum.Przeswit);
            if (przeswit != null)
            {
                return przeswit.WartoscWybranaDouble;
            }
            return 0;
        }

        /// <summary>
        /// True only for an existing WrocDoLinii property set to Tak; a missing property counts as
        /// false.
        /// </summary>
        public bool CzySlupWrocDoLinii()
        {
            Wlasciwosc slupWrocDoLinii = this.GetWlasciwosc(NazwaWlasciwosciEnum.WrocDoLinii);
            if (slupWrocDoLinii != null && slupWrocDoLinii.WartoscWybrana == WartosciWlasciwosciEnum.Tak)
                return true;
            else
                return false;
        }

        /// <summary>
        /// The arch height counts only for the Wypukla version. Any other version, or a missing
        /// arch height, gives 0.
        /// </summary>
        public double GetWysokoscLuku()
        {
            Wlasciwosc wlasciwoscWersja = this.GetWlasciwosc(NazwaWlasciwosciEnum.Wersja);
            if (wlasciwoscWersja != null && wlasciwoscWersja.WartoscWybrana == WartosciWlasciwosciEnum.Wypukla)
            {
                Wlasciwosc wlasciwoscWysokoscLuku = this.GetWlasciwosc(NazwaWlasciwosciEnum.WysokoscLuku);
                if (wlasciwoscWysokoscLuku != null)
                {
                    return wlasciwoscWysokoscLuku.WartoscWybranaDouble;
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns the enum name of the selected pattern, not its display text. An empty string
        /// means there is no Wzor property, while a property with nothing selected gives the name
        /// Brak.
        /// </summary>
        public string GetWzor()
        {
            Wlasciwosc wzor = this.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor);
            if (wzor != null)
            {
                return wzor.WartoscWybrana.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Works like GetWzor, for the fence type. Callers compare the result case-insensitively
        /// with names such as NOFPoziome and NOFpionowe.
        /// </summary>
        public string GetRodzajOgrodzenia()
        {
            Wlasciwosc wlasciwosc = this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia);
            if (wlasciwosc != null)
            {
                return wlasciwosc.WartoscWybrana.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Hook for the extra height at the top of the drawing; subclasses override it, and the
        /// base adds nothing.
        /// </summary>
        public virtual double NaddatekGornyRysunku()
        {
            return 0;
        }

        /// <summary>
        /// Base elements have no base wall: zero height above ground, no base wall and zero wall
        /// height. Subclasses that have one override these.
        /// </summary>
        public virtual double GetPomurowkaNadZiemia()
        {
            return 0;
        }

        public virtual bool HasPodmurowka()
        {
            return false;
        }

        public virtual double WysokoscPodmurowki()
        {
            return 0;
        }

        /// <summary>
        /// Input for post length: the strict Wysokosc plus the base-wall height above ground, so
        /// 1500 + 200 = 1700. It throws whenever Wysokosc does.
        /// </summary>
        public double GetWysokoscElementuForDlugoscSlupa()
        {
            return this.Wysokosc + this.GetPomurowkaNadZiemia();
        }

        /// <summary>
        /// Map from name to text for all properties. Dictionary.Add throws ArgumentException if two
        /// entries share a name, so the list must hold each name only once for this call.
        /// </summary>
        public Dictionary<NazwaWlasciwosciEnum, string> GetWlasciwosciSkrocone()
        {
            Dictionary<NazwaWlasciwosciEnum, string> slownik = new Dictionary<NazwaWlasciwosciEnum, string>();
            foreach (var wlasciwosc in ListaWlasciwosci)
            {
                slownik.Add(wlasciwosc.NazwaAplikacyjna, wlasciwosc.GetWartoscWybranaAsString());
            }
            return slownik;
        }

        /// <summary>
        /// Null-safe in case the public dictionary has been replaced by null.
        /// </summary>
        public bool HasZmiennyElement(ZmienneElementy zmiennyElement)
        {
            return this.ZmienneElementy != null && this.ZmienneElementy.ContainsKey(zmiennyElement);
        }

        /// <summary>
        /// Returns null both for a missing key and for a stored null value.
        /// </summary>
        public object GetZmiennyElement(ZmienneElementy zmiennyElement)
        {
            if (this.HasZmiennyElement(zmiennyElement))
            {
                return this.ZmienneElementy[zmiennyElement];
            }
            return null;
        }

        public bool HasUwagii()
        {
            return !string.IsNullOrEmpty(this.uwagi);
        }

        /// <summary>
        /// Subclasses supply a readable name; the base returns an empty string.
        /// </summary>
        public virtual string GetPolishName()
        {
            return string.Empty;
        }

        /// <summary>
        /// Database name of the selected value. It is empty for a missing property, no selection,
        /// or Brak. Otherwise it is the matching record's Wartosc, falling back to the
        /// design-office text when no record matches.
        /// </summary>
        public string GetWartoscWybranaPoleNazwaZBazy(NazwaWlasciwosciEnum nazwa)
        {
            var wlasciwosc = this.GetWlasciwosc(nazwa);
            if (wlasciwosc == null || !wlasciwosc.CzyJestWartoscWybrana() || wlasciwosc.WartoscWybrana == WartosciWlasciwosciEnum.Brak)
            {
                return string.Empty;
            }
            var rekord = wlasciwosc.GetRekordWartoscWlasciwosciWybranej();
            if (rekord != null)
            {
                return rekord.Wartosc;
            }
            return wlasciwosc.WartoscWybranaBiuroProjektowe;
        }

        /// <summary>
        /// Uses the pattern name, and falls back to the filling name when the element has no usable
        /// pattern.
        /// </summary>
        public virtual string GetWzorLubWypelnieniePolish()
        {
            string wartosc;
            if (string.IsNullOrEmpty(wartosc = GetWartoscWybranaPoleNazwaZBazy(NazwaWlasciwosciEnum.Wzor)))
            {
                wartosc = GetWartoscWybranaPoleNazwaZBazy(NazwaWlasciwosciEnum.Wypelnienie);
            }
            return wartosc;
        }

        /// <summary>
        /// A usable Przekroj name wins. Otherwise it builds 'height x width': the width is always
        /// the number text, and the height prefers the record name and falls back to the number.
        /// Because a number's text is never empty, this branch always returns, for example
        /// '1500x2000', or '0x0' when both are missing.
        /// </summary>
        public string GetWymiarPolish()
        {
            string wartosc;
            if (string.IsNullOrEmpty(wartosc = GetWartoscWybranaPoleNazwaZBazy(NazwaWlasciwosciEnum.Przekroj)))
            {
                var wartoscWymiaru1 = GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc).ToString();
                string wartoscWymiaru2;
                wartoscWymiaru2 = GetWartoscWybranaPoleNazwaZBazy(NazwaWlasciwosciEnum.Wysokosc);
                if (string.IsNullOrEmpty(wartoscWymiaru2))
                {
                    wartoscWymiaru2 = GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc).ToString();
                }
                if (!string.IsNullOrEmpty(wartoscWymiaru2) && !string.IsNullOrEmpty(wartoscWymiaru1))
                {
                    return wartoscWymiaru2 + "x" + wartoscWymiaru1;
                }
            }
            return wartosc;
        }

        /// <summary>
        /// Creates a new SerwisOgrodzen on each call and looks up the channel strip by the
        /// pattern's enum name.
        /// </summary>
        public string GetListwaCeownikowa()
        {
            SerwisOgrodzen serwis = new SerwisOgrodzen();
            return serwis.GetListwaCeownikowa(GetWzor());
        }

        public string GetRodzajZawiasow()
        {
            SerwisOgrodzen serwis = new SerwisOgrodzen();
            double szerokosc = this.GetSzerokoscElementu();
            double wysokosc = this.GetWysokoscElementuForDrawing();
            // Any element that is not a Furtka is treated as a double gate for the hinge lookup.
            TypElementu typElementu = this is Furtka ? TypElementu.Furtka : TypElementu.BramaDwuskrzydlowa;
            return serwis.GetRodzajZawiasow(szerokosc, wysokosc, GetWzor(), typElementu);
        }

        /// <summary>
        /// Metoda sprawdza, czy w danym elemencie istnieje możliwość wyrównania elementu ozdobnego. 
        /// </summary>
        /// <returns></returns>
        public bool CzyMoznaWyrownacElementOzdobny()
        {
            // Before reading the flag, it re-evaluates the property's conditions and lets it
            // correct its selection through FastWayWarunekSpelniony, so the answer reflects the
            // corrected value. A missing property, or any value other than Tak, gives false.
            Wlasciwosc czyMoznaWyrownacElementOzdobny = this.GetWlasciwosc(NazwaWlasciwosciEnum.WyrownanieElementuOzdobnego);
            if (czyMoznaWyrownacElementOzdobny != null)
            {
                FastWayWarunekSpelniony(czyMoznaWyrownacElementOzdobny.NazwaAplikacyjna, true);
                if (czyMoznaWyrownacElementOzdobny.WartoscWybrana == WartosciWlasciwosciEnum.Tak)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Metoda sprawdza, czy dana wlasciwosc ma spelniony warunek
        /// </summary>
        /// <param name="nazwa">Nazwa właściwosci, która ma sprawdzony warunek</param>
        public void FastWayWarunekSpelniony(NazwaWlasciwosciEnum nazwa, bool CheckWartoscWybrana = true, bool CzySprawdzicTezWlasciwosciZalezne = false)
        {
            // Re-evaluates which values of one property are currently allowed, and optionally
            // corrects its selection. A missing property ends the call with no effect.
            Wlasciwosc wlasciwoscDoSprawdzenia = GetWlasciwosc(nazwa);
            if (wlasciwoscDoSprawdzenia == null)
            {
                return;
            }
            //Pobieramy wszystkie właściwości
            foreach (WartosciWlasciwosci warunek in wlasciwoscDoSprawdzenia.listaWartosci)
            {
                // Each candidate value lists the properties its condition reads, and their current
                // values are collected by type: Lancuch as the enum value, Zakres as a double,
                // WartoscTekstowa as text. Missing properties and other types are left out of the
                // dictionary, so the condition sees them as absent.
                List<NazwaWlasciwosciEnum> listaPotrzebnychWartosci = warunek.GetListaPotrzebnychWartosciDoWarunku();
                Dictionary<NazwaWlasciwosciEnum, object> slownik = new Dictionary<NazwaWlasciwosciEnum, object>();
                //Pobieramy wszystkie potrzebne wartości dla danego warunku
                foreach (NazwaWlasciwosciEnum nazwaPotrzebnejWlasciwosci in listaPotrzebnychWartosci)
                {
                    Wlasciwosc wlasciwoscPotrzebna = GetWlasciwosc(nazwaPotrzebnejWlasciwosci);
                    if (wlasciwoscPotrzebna != null)
                    {
                        switch (wlasciwoscPotrzebna.Typ)
                        {
                            case TypWlasciwosci.Lancuch:
                                slownik.Add(nazwaPotrzebnejWlasciwosci, wlasciwoscPotrzebna.WartoscWybrana);
                                break;
                            case TypWlasciwosci.Zakres:
                                slownik.Add(nazwaPotrzebnejWlasciwosci, wlasciwoscPotrzebna.WartoscWybranaDouble);
                                break;
                            case TypWlasciwosci.WartoscTekstowa:
                                slownik.Add(nazwaPotrzebnejWlasciwosci, wlasciwoscPotrzebna.WartoscWybranaTekst);
                                break;
                            default:
                                break;
                        }

                    }
                }
                //sprawdzamy czy warunek jest spełniony
                warunek.WarunekSpelniony = warunek.CzyRekordSpelniaWarunek(slownik);
            }

            // Correction runs only when requested. List values and ranges use separate checks, and
            // other property types are re-evaluated but not corrected.
            if (CheckWartoscWybrana)
            {
                // Snapshot of the count in the shared static Wlasciwosc.listaNapraw. If the count
                // has grown after the checks below, that is taken as the sign that the selection
                // changed.
                int numerRekordu = Wlasciwosc.listaNapraw.Count;
                //Dostosowujemy wartość do warunków
                if (wlasciwoscDoSprawdzenia.Typ == TypWlasciwosci.Lancuch)
                {
                    wlasciwoscDoSprawdzenia.CheckWartoscWybrana();
                }
                else if (wlasciwoscDoSprawdzenia.Typ == TypWlasciwosci.Zakres)
                {
                    wlasciwoscDoSprawdzenia.CheckWartoscWybranaDouble();
                }
                //Sprawdzamy czy nasza wlasnosc zmieniła wartość - jeżeli tak to sprawdzamy wlasciwości, które są od niej zalezne
                if (CzySprawdzicTezWlasciwosciZalezne && numerRekordu < Wlasciwosc.listaNapraw.Count)
                {
                    // On a change, the dependency map is rebuilt from the current list. Every
                    // property whose conditions read this one is checked again with cascading on,
                    // so a change spreads through chains such as A to B to C until a level makes
                    // no change.
                    var zaleznosci = this.PrzypiszZaleznosci();
                    if (zaleznosci.ContainsKey(wlasciwoscDoSprawdzenia.NazwaAplikacyjna))
                    {
                        foreach (var nazwaZalezna in zaleznosci[wlasciwoscDoSprawdzenia.NazwaAplikacyjna])
                        {
                            FastWayWarunekSpelniony(nazwaZalezna, true, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Metoda zwraca właściwości w formie słownika, dla których istnieją zależności pomiędzy nimi
        /// </summary>
        /// <returns></returns>
        public Dictionary<NazwaWlasciwosciEnum, List<NazwaWlasciwosciEnum>> PrzypiszZaleznosci()
        {
            // Inverts the condition references: for each property P and each name N that P's
            // conditions need, P is listed under N without repeats. For example, if Zamek's values
            // depend on Wzor and Kolor, the map holds Wzor to [Zamek] and Kolor to [Zamek].
            // Properties whose conditions need nothing add no entries.
            List<Wlasciwosc> listaWlasciwosci = this.ListaWlasciwosci;
            Dictionary<NazwaWlasciwosciEnum, List<NazwaWlasciwosciEnum>> slownik = new Dictionary<NazwaWlasciwosciEnum, List<NazwaWlasciwosciEnum>>();
            foreach (Wlasciwosc wlasciwosc in listaWlasciwosci)
            {
                List<NazwaWlasciwosciEnum> listaPotrzebnychWartosci = wlasciwosc.GetListaZbiorczaPotrzebnychWartosciDoWarunku();
                if (listaPotrzebnychWartosci.Count > 0)
                {
                    foreach (NazwaWlasciwosciEnum nazwa in listaPotrzebnychWartosci)
                    {
                        if (slownik.ContainsKey(nazwa))
                        {
                            if (!slownik[nazwa].Contains(wlasciwosc.NazwaAplikacyjna))
                            {
                                slownik[nazwa].Add(wlasciwosc.NazwaAplikacyjna);
                            }
                        }
                        else
                        {
                            slownik.Add(nazwa, new List<NazwaWlasciwosciEnum>() { wlasciwosc.NazwaAplikacyjna });
                        }
                    }
                }
            }
            return slownik;
        }

        /// <summary>
        /// Supplementary CSV code. For segments it is decided in code from the cutout description
        /// alone. Every other element type is looked up in the database with the query from
        /// ZbudujZapytanie. An empty result gives a caret-filled code, two characters long for the
        /// aluminium system and three otherwise.
        /// </summary>
        protected string GetKodUzupelniajacyCSVFromDB(bool SystemAluminiowy = false)
        {
            if (this is Przeslo przeslo)
            {
                string opisWyciecia = przeslo.GetWyciecieOpis();

                // Aluminium horizontal NOF segments give '2^1' with a cutout and '2^^' without
                // one. Other segments give '001' with a cutout and '^^^' without.
                if (SystemAluminiowy && GetRodzajOgrodzenia().Equals("NOFPoziome", StringComparison.CurrentCultureIgnoreCase))
                {
                    if (string.IsNullOrEmpty(opisWyciecia))
                    {
                        return "2^^";
                    }
                    else
                    {
                        return "2^1";
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(opisWyciecia))
                    {
                        return "^^^";
                    }
                    return "001";
                }
            }
            else
            {
                // The using block disposes the database service even when the query fails.
                using (SQLLiteServiceDaneApp db = new SQLLiteServiceDaneApp(true))
                {
                    var wartosc = db.GetStringValue(ZbudujZapytanie(SystemAluminiowy));
                    if (string.IsNullOrEmpty(wartosc))
                    {
                        if (SystemAluminiowy)
                        {
                            return "^^";
                        }
                        else
                        {
                            return "^^^";
                        }

                    }
                    else
                    {
                        return wartosc;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the lookup query. The table name is the first character of Symbol followed by
        /// _KodyUzupelniajace, and for the aluminium system it is prefixed with AL_ except for
        /// steel posts; a Symbol starting with X gives X_KodyUzupelniajace or
        /// AL_X_KodyUzupelniajace. Symbol must be non-empty for Substring. Each column condition
        /// compares against the enum name of the selected value, and the conditions are joined with
        /// ' and '.
        /// </summary>
        private string ZbudujZapytanie(bool SystemAluminiowy = false)
        {
            string tabela = this.Symbol.Substring(0, 1) + "_KodyUzupelniajace";
            if (SystemAluminiowy && !(this is SlupStalowy))
            {
                tabela = "AL_" + this.Symbol.Substring(0, 1) + "_KodyUzupelniajace";
            }


            List<string> warunki = new List<string>();

            // Wicket columns: cutout and closer as 0/1 flags, plus the mounting, lock and handle
            // enum names. The cutout flag depends on whether GetWyciecieOpis is empty; the closer
            // flag is 1 for anything but Brak.
            if (this is Furtka furtka)
            {
                warunki.Add(string.Format("CzyWyciecie='{0}'", (furtka.GetWyciecieOpis() == "") ? "0" : "1"));

                warunki.Add(string.Format("CzySamozamykacz='{0}'", this.GetWartoscWybrana(NazwaWlasciwosciEnum.Samozamykacz) == WartosciWlasciwosciEnum.Brak ? "0" : "1"));
                warunki.Add(string.Format("TypMontazu='{0}'", this.GetWartoscWybrana(NazwaWlasciwosciEnum.TypMontazu)));
                warunki.Add(string.Format("Zamek='{0}'", this.GetWartoscWybrana(NazwaWlasciwosciEnum.Zamek)));
                warunki.Add(string.Format("Klamka='{0}'", this.GetWartoscWybrana(NazwaWlasciwosciEnum.Klamka)));
            }
            else if (this is BramaDwuskrzydlowa bd)
            {
                // Aluminium double gates are keyed by mounting, opening direction, drive and lock.
                // A drive name that contains the checked marker, in any letter case, is collapsed
                // to that marker, so all its variants match one row.
                if (SystemAluminiowy)
                {
                    WartosciWlasciwosciEnum typMontazu = this.GetWartoscWybrana(NazwaWlasciwosciEnum.TypMontazu);
                    string kierunekOtwierania = this.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania).ToString();
                    string naped = this.GetWartoscWybrana(NazwaWlasciwosciEnum.Naped).ToString();
                    if (naped.ToUpper().Contains("ROGER"))
                    {
                        naped = "ROGER";
                    }
                    string zamek = this.GetWartoscWybrana(NazwaWlasciwosciEnum.Zamek).ToString();

                    warunki.Add(string.Format("TypMontazu='{0}'", typMontazu));
                    warunki.Add(string.Format("KierunekOtwierania='{0}'", kierunekOtwierania));
                    warunki.Add(string.Format("Naped='{0}'", naped));
                    warunki.Add(string.Format("Zamek='{0}'", zamek));
                }
                else
                {
                    WartosciWlasciwosciEnum typMontazu = this.GetWartoscWybrana(NazwaWlasciwosciEnum.TypMontazu);
                    string typMontazuValue = typMontazu.ToString();
                    WartosciWlasciwosciEnum zawiasWspawany = this.GetWartoscWybrana(NazwaWlasciwosciEnum.ZawiasWspawany);

                    // In the steel system, a welded Zawiasy90 hinge is keyed as 'Zawiasy90Brak',
                    // so those gates use separate rows from plain Zawiasy90.
                    if (typMontazu == WartosciWlasciwosciEnum.Zawiasy90 && zawiasWspawany == WartosciWlasciwosciEnum.Tak)
                    {
                        typMontazuValue = typMontazu.ToString() + "Brak";
                    }
                    string naped = this.GetWartoscWybrana(NazwaWlasciwosciEnum.Naped).ToString();
                    if (naped.ToUpper().Contains("ROGER"))
                    {
                        naped = "ROGER";
                    }
                    warunki.Add(string.Format("CzyWyciecie='{0}'", (bd.GetWyciecieOpis() == "") ? "0" : "1"));
                    warunki.Add(string.Format("TypMontazu='{0}'", typMontazuValue));
                    warunki.Add(string.Format("Naped='{0}'", naped));
                    warunki.Add(string.Format("Zamek='{0}'", this.GetWartoscWybrana(NazwaWlasciwosciEnum.Zamek)));
                    warunki.Add(string.Format("Klamka='{0}'", this.GetWartoscWybrana(NazwaWlasciwosciEnum.Klamka)));
                }
            }
            else if (this is BramaPrzesuwna bprz)
            {
                // Aluminium sliding gates take the drive from SposobOtwierania. The Lampa column
                // holds the LED colour only when its name contains 'Pomaranczowy'; otherwise it
                // holds the guide-post ending.
                if (SystemAluminiowy)
                {
                    string naped = this.GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania).ToString();
                    string najazd = this.GetWartoscWybrana(NazwaWlasciwosciEnum.Najazd).ToString();
                    WartosciWlasciwosciEnum lampa = this.GetWartoscWybrana(NazwaWlasciwosciEnum.SlupProwadzacyKolorLed);
                    if (!lampa.ToString().Contains("Pomaranczowy"))
                    {
                        lampa = this.GetWartoscWybrana(NazwaWlasciwosciEnum.SlupProwadzacyZakonczenie);
                    }
                    warunki.Add(string.Format("Naped='{0}'", naped));
                    warunki.Add(string.Format("Najazd='{0}'", najazd));
                    warunki.Add(string.Format("Lampa='{0}'", lampa));
                }
                else
                {
                    warunki.Add(string.Format("CzyWyciecie='{0}'", (bprz.GetWyciecieOpis() == "") ? "0" : "1"));
                    warunki.Add(string.Format("SlupProwadzacyPrzekroj='{0}'", this.GetWartoscWybrana(NazwaWlasciwosciEnum.SlupProwadzacyPrzekroj)));
                    warunki.Add(string.Format("SlupProwadzacyZakonczenie='{0}'", this.GetWartoscWybrana(NazwaWlasciwosciEnum.SlupProwadzacyZakonczenie)));
                    warunki.Add(string.Format("SlupProwadzacyKolorLed='{0}'", this.GetWartoscWybrana(NazwaWlasciwosciEnum.SlupProwadzacyKolorLed)));
                    warunki.Add(string.Format("Naped='{0}'", this.GetWartoscWybrana(NazwaWlasciwosciEnum.Naped)));
                    warunki.Add(string.Format("Najazd='{0}'", this.GetWartoscWybrana(NazwaWlasciwosciEnum.Najazd)));
                    warunki.Add(string.Format("Zamek='{0}'", this.GetWartoscWybrana(NazwaWlasciwosciEnum.Zamek)));
                }
            }
            else if (this is SlupStalowy slup)
            {
                // Steel posts are keyed by extra holes and by ground-setting, both as 0/1 flags,
                // plus the foot type name.
                warunki.Add("CzyOtwory='" + ((this.GetWartoscWybrana(NazwaWlasciwosciEnum.IstnienieDodatkowychOtworow) == WartosciWlasciwosciEnum.Tak) ? "1" : "0") + "'");
                warunki.Add(string.Format("Stopa='{0}'", this.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajStopy)));
                warunki.Add("CzyDoZabetonowania='" + ((this.GetWartoscWybrana(NazwaWlasciwosciEnum.Montaz) == WartosciWlasciwosciEnum.DoZabetonowania) ? "1" : "0") + "'");
            }

            // The result has the form: select KodCSV from <table> where Col1='v1' and Col2='v2'.
            // The values are inserted as text, so the enum names must match the column contents
            // exactly.
            return string.Format("select KodCSV from {0} where {1}", tabela, string.Join(" and ", warunki.ToArray()));
        }

        /// <summary>
        /// Metoda sprawdza, czy dany element to slupek System Uniwersalny.
        /// </summary>
        /// <returns></returns>
        public bool CzySlupekSystemUniwersalny()
        {
            // Only steel posts can be universal-system posts. The neighbours are the previous and
            // next elements by coordinate on the whole outline.
            if (this is SlupStalowy)
            {
                Element elNastepny = ProjektService.projekt.obrys.GetElementNastepnyRzedna(this);
                Element elPoprzedni = ProjektService.projekt.obrys.GetElementPoprzedniRzedna(this);

                // Because && binds tighter than ||, the inner test reads: (the neighbour is a gate
                // or wicket and this post is marked SlupBramowyFurtkowy), or the other neighbour
                // is missing, or the other neighbour is also SystemUniwersalny. The second block
                // mirrors this with previous and next swapped. For example, a steel post between
                // two SystemUniwersalny segments returns true from the first block.
                if (elPoprzedni != null && elPoprzedni.HasWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) && elPoprzedni.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    if ((elPoprzedni is BramaDwuskrzydlowa || elPoprzedni is BramaPrzesuwna || elPoprzedni is Furtka) && this.GetWartoscWybrana(NazwaWlasciwosciEnum.SlupBramowyFurtkowy) == WartosciWlasciwosciEnum.Tak
                        || elNastepny == null || elNastepny.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                    {
                        return true;
                    }
                }

                if (elNastepny != null && elNastepny.HasWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) && elNastepny.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    if ((elNastepny is BramaDwuskrzydlowa || elNastepny is BramaPrzesuwna || elNastepny is Furtka) && this.GetWartoscWybrana(NazwaWlasciwosciEnum.SlupBramowyFurtkowy) == WartosciWlasciwosciEnum.Tak
                        || elPoprzedni == null || elPoprzedni.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Metoda sprawdza, czy dany słupek ma kolor uprawniający do uznania go jako system uniwersalny po kolorze - Obecnie kolory: RAL 6005, RAL 7016, RAL 9005
        /// </summary>
        /// <returns></returns>
        public bool CzySlupekSystemUniwersalnyPoKolorze()
        {
            // True only for a steel post in one of three gloss colours; every other colour and
            // every other element type give false.
            if (this is SlupStalowy)
            {
                WartosciWlasciwosciEnum wartoscKoloru = this.GetWartoscWybrana(NazwaWlasciwosciEnum.Kolor);
                switch (wartoscKoloru)
                {
                    case WartosciWlasciwosciEnum.RAL6005POLYSK:
                    case WartosciWlasciwosciEnum.RAL7016POLYSK:
                    case WartosciWlasciwosciEnum.RAL9005POLYSK:
                        return true;
                    default:
                        return false;
                }
            }
            return false;
        }
        /// <summary>
        /// Metoda zwraca informację czy dany element jest jednym z tych które zostaną wyrównane 
        /// </summary>
        /// <returns></returns>
        public bool CzyKtorysElementSasiedniNaOdcinkuMaZawiasy180Stopni()
        {
            // The other neighbour checks ask the whole outline, but this one asks the active
            // segment, so it only finds neighbours there. It is true if either neighbour has
            // TypMontazu Zawiasy180.
            Element elPoprzedni = ProjektService.projekt.obrys.GetAktywnyOdcinek().GetElementPoprzedniRzedna(this);
            Element elNastepny = ProjektService.projekt.obrys.GetAktywnyOdcinek().GetElementNastepnyRzedna(this);
            if (elPoprzedni != null)
            {
                if (elPoprzedni.HasWlasciwosc(NazwaWlasciwosciEnum.TypMontazu) && elPoprzedni.GetWartoscWybrana(NazwaWlasciwosciEnum.TypMontazu) == WartosciWlasciwosciEnum.Zawiasy180)
                {
                    return true;
                }
            }

            if (elNastepny != null)
            {
                if (elNastepny.HasWlasciwosc(NazwaWlasciwosciEnum.TypMontazu) && elNastepny.GetWartoscWybrana(NazwaWlasciwosciEnum.TypMontazu) == WartosciWlasciwosciEnum.Zawiasy180)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Metoda zwraca wszystkie furtki z tego samego odcinka
        /// </summary>
        /// <returns></returns>
        public List<Element> ZwrocListFurtekZtegoSamegoOdcinka()
        {
            // Finds the id of the segment that holds this element, then asks that segment for its
            // wicket list.
            string idOdcinka = ProjektService.projekt.obrys.GetOdcinekPoElemencie(this);
            var wszystkieFurtki = ProjektService.projekt.obrys.GetOdcinek(idOdcinka).ListaWszystkichFurtek();
            return wszystkieFurtki;
        }

        #region Metody wspólne do eksportowania i importowania zamówienia CSV

        protected static string prefixPanelowe = "_Panelowe";

        /// <summary>
        /// Metoda buduje opis elementu w formacie XML, wykorzystywany przy rysowaniu.
        /// </summary>
        /// <returns></returns>
        public object ZwrocKonstruktorRysowaniaXML()
        {

            // Collects drawing parameters as name-value pairs and wraps each one as a child of an
            // Element node. Keys must stay unique, including those added by the Fill helpers
            // below, because Dictionary.Add throws on a repeat. Keys that do not apply to this
            // element type still appear, mostly as Brak, empty or false. TypElementu is the class
            // name with Przeslo replaced by Segment, lower-cased; Przeslo gives 'segment'.
            var values = new Dictionary<string, object>
            {
                { "TypElementu",  GetType().Name.Replace("Przeslo","Segment").ToLower() },
                { "Szerokosc",  GetSzerokoscParser() },
                { "Wysokosc", GetWysokoscElementuForDrawing() },
                { "Wzor",  GetWzorParser() },
                { "RodzajOgrodzenia", GetRodzajOgrodzenia() },
                { "WzorPanelowe",  WersjaPosesja ? "" : GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor).ToString() },

                { "ZakonczenieWypukle", (GetWartoscWybrana(NazwaWlasciwosciEnum.Wersja) == WartosciWlasciwosciEnum.Wypukla).ToString().ToLower() },
                { "ZakonczenieZamkniete", (GetWartoscWybrana(NazwaWlasciwosciEnum.Wersja) == WartosciWlasciwosciEnum.Zamknieta).ToString().ToLower()},
                { "ZakonczeniePreta", GetWartoscWybrana(NazwaWlasciwosciEnum.Groty).ToString() },
                { "ZakonczeniePretaDolnego", GetWartoscWybrana(NazwaWlasciwosciEnum.GrotyDolne).ToString() },

                { "WariantWypelnienia", GetWariantWypelnienia() },
                { "KierunekOtwieraniaPS",   GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania).ToString() },
                { "KierunekOtwieraniaFurtka", GetKierunekOtwieraniaFurtka() },
                { "SkrzydloAktywne", GetWartoscWybrana(NazwaWlasciwosciEnum.SkrzydloCzynne).ToString()},
                { "RodzajBramy",  GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajBramy).ToString() },

                { "Samozamykacz", GetWartoscWybrana(NazwaWlasciwosciEnum.Samozamykacz).ToString() },
                { "TypMontazuFurtkaBrama", GetTypMontazu() },
                { "RodzajZamka", GetRodzajZamka() },
                { "RodzajKlamki", GetRodzajKlamki() },
                { "CzyElektrozaczep", (GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) == WartosciWlasciwosciEnum.Elektrozaczep).ToString().ToLower() },

                { "CzyWystapiPoprzeczkaDodatkowa", GetCzyWystapiDodatkowaPoprzeczka() },
                { "WysMontazuPoprzeczkiDodatkowej", GetWysokoscPoprzeczkidodatkowej() },

                { "RodzajNapeduBramy", GetRodzajNapeduBramy() },
            };
            // Adds wysPrzesloOdniesieniaElementOzdobny only when the alignment is Tak, so this key
            // may be absent.
            GetWysokoscElementuOzdobnego(values); //metoda sprawdza czy wystąpiła plusowa/minusowa wysokość elementu ozdobnego

            values.Add("KierunekOtwieraniaBD", GetKierunekOtwieraniaBD());
            values.Add("SkrzynkaNaListy", GetWartoscWybrana(NazwaWlasciwosciEnum.Skrzynka).ToString());
            values.Add("SkrzynkaNaListyPolozenie", GetSkrzynkaNaListyPolozenie());
            values.Add("SkrzynkaNaListyInnaWymiary", GetSkrzynkaNaListyInnaPolozenie());
            values.Add("StringSkrzynkaPocztowa", GetSkrzynkaNaListyString());

            values.Add("StringPanelNazwaWzoru", GetNazwaWzoruPanelowegoString());
            values.Add("Najazd", GetNajazd());
            values.Add("SlupNajazdowy", GetSlupNajazdowy());
            values.Add("RodzajSlupka", WersjaPosesja ? "posesyjny" : "panelowy");
            values.Add("PrzekrojSlupka", GetPrzekrojSlupka());
            values.Add("Dlugosc", GetDlugoscSlupka());
            values.Add("RodzajDaszka", GetRodzajDaszkaSlupka());
            values.Add("TypMontazu", GetTypMontazuSlupka());

            values.Add("TypSlupka", GetWartoscWybrana(NazwaWlasciwosciEnum.TypStopy).ToString());
            values.Add("Domofon", GetDomofon());
            values.Add("DomofonACO", GetDomofonACO());

            values.Add("Przetloczenie", (GetWartoscWybrana(NazwaWlasciwosciEnum.Przetloczenie) == WartosciWlasciwosciEnum.ZPrzetloczeniem) ? "true" : "false");
            values.Add("ZawiasWspawany", (GetWartoscWybrana(NazwaWlasciwosciEnum.ZawiasWspawany) == WartosciWlasciwosciEnum.Tak) ? "true" : "false");

            values.Add("NumerDomu", this.GetWartoscWybranaText(NazwaWlasciwosciEnum.NumerDomu));
            values.Add("NazwaUlicy", this.GetWartoscWybranaText(NazwaWlasciwosciEnum.NazwaUlicy));
            values.Add("NazwaUlicy2", this.GetWartoscWybranaText(NazwaWlasciwosciEnum.NazwaUlicy2));
            values.Add("Szyfrator", this.GetWartoscWybrana(NazwaWlasciwosciEnum.Szyfrator));
            values.Add("Adapter", this.GetWartoscWybrana(NazwaWlasciwosciEnum.Adapter));

            values.Add("RodzajElementu", this.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajElementu));
            values.Add("Kolor", this.GetWartoscWybrana(NazwaWlasciwosciEnum.Kolor));
            values.Add("KolorCeownikow", this.GetWartoscWybrana(NazwaWlasciwosciEnum.KolorCeownikow));
            values.Add("IloscCeownikow", this.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.IloscCeownikow));
            values.Add("Panel", this.GetWartoscWybrana(NazwaWlasciwosciEnum.Panel).ToString());

            // Both angle-piece flags are written as 'True' or 'False' from bool.ToString, unlike
            // the lower-cased true and false of the Zakonczenie and CzyElektrozaczep keys.
            values.Add("KatwonikMaskujacyZawiasy", CzyRysowacKatownikMaskujacyZawiasy().ToString());
            values.Add("KatownikMaskujacyZderzak", CzyRysowacKatownikMaskujacyZderzak().ToString());

            // Always adds CzyWyciacPodSkrzynke; steel posts also get neighbour-height keys.
            this.FillWycieciePodSkrzynke(values);
            this.FillSlupJaspis(values);
            //jeżeli jest to element typu CenterBox, dodaj wymiary blach.
            if (this is CenterBox)
            {
                // The box height comes from Wysokosc, and the two sheet heights come from
                // GetWysokosciBlach. A missing key leaves 0, because TryGetValue writes the
                // default on failure. PaxBox elements are asked through the PaxBox type.
                CenterBox centerBox = this as CenterBox;
                values.Add("WysokoscKompletnegoCenterBox", GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc));

                Double wysBlachyDolnej = 0;
                Double wysBlachyGornej = 0;
                if (this is PaxBox paxBox)
                {
                    paxBox.GetWysokosciBlach().TryGetValue("BlachaDolna", out wysBlachyDolnej);
                    paxBox.GetWysokosciBlach().TryGetValue("BlachaGorna", out wysBlachyGornej);
                }
                else
                {
                    centerBox.GetWysokosciBlach().TryGetValue("BlachaDolna", out wysBlachyDolnej);
                    centerBox.GetWysokosciBlach().TryGetValue("BlachaGorna", out wysBlachyGornej);
                }
                values.Add("WysokoscBlachyDolnej", wysBlachyDolnej);
                values.Add("WysokoscBlachyGornej", wysBlachyGornej);

                values.Add("ZestawDomofon", this.GetWartoscWybrana(NazwaWlasciwosciEnum.Domofon));
            }

            // The roof direction is added only for PortaLux.
            if (this is PortaLux portaLux)
            {
                values.Add("KierunekZadaszenia", this.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekZadaszenia));
            }

            // jeżeli blad_rysowania_wzoru = WymuszoneZAplikacji to wymuszamy błąd rysowania wzoru
            if (this.bladRysowaniaWzoru == BladRysowaniaWzoru.WymuszoneZAplikacji)
            {
                values.Add("WymusBladRysowania", "true");
            }

            values.Add("SlupZSasiedniejStrony", IsSlupZSasiedniejStrony().ToString());

            // XElement turns each value into text: doubles in invariant format, other objects
            // through ToString. A null value, such as SlupNajazdowy for non-sliding elements,
            // yields an empty element. The declared return type is object, so callers must cast to
            // XElement.
            return new XElement("Element", from kv in values select new XElement(kv.Key, kv.Value));
        }

        /// <summary>
        /// Display pattern name for the drawing. The panel variant always gives 'Panele'. A known
        /// pattern maps to its display name, even in a SystemUniwersalny fence. Otherwise a
        /// SystemUniwersalny fence gives 'SystemUniwersalny', and anything else gives the enum
        /// name, for example Brak when no pattern is set.
        /// </summary>
        public string GetWzorParser()
        {
            if (!WersjaPosesja)
            {
                return "Panele";
            }
            WartosciWlasciwosciEnum wartoscWzor = GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor);
            if (wartoscWzor == WartosciWlasciwosciEnum.AGAT)
            {
                return "Agat";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.MALACHIT60)
            {
                return "Malachit 60/P-40";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.MALACHIT80)
            {
                return "Malachit 80/P-40";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.MALACHIT100)
            {
                return "Malachit 100/P-20";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.MALACHIT120)
            {
                return "Malachit 120/P-20";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.OPAL)
            {
                return "Opal";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.Ametyst)
            {
                return "Ametyst";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.Beryl)
            {
                return "Beryl";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.Jantar)
            {
                return "Jantar";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.Jaspis)
            {
                return "Jaspis";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.Onyks)
            {
                return "Onyks";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.Rubin1)
            {
                return "Rubin 1";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.Rubin2)
            {
                return "Rubin 2";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.Szafir3)
            {
                return "Szafir 3";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.Szmaragd)
            {
                return "Szmaragd";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.Trawertyn)
            {
                return "Trawertyn";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.TrawertynMX)
            {
                return "Trawertyn MX";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.TrawertynMXPlus)
            {
                return "Trawertyn MX Plus";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.TrawertynPlus)
            {
                return "Trawertyn Plus";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.Turkus)
            {
                return "Turkus";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.BerylAL)
            {
                return "BerylAL";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.MalachitAL100)
            {
                return "MalachitAL100";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.MalachitAL140)
            {
                return "MalachitAL140";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.TrawertynAL200)
            {
                return "TrawertynAL200";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.TrawertynAL400)
            {
                return "TrawertynAL400";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.SodalitMD1)
            {
                return "SodalitMD1";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.SodalitMD3)
            {
                return "SodalitMD3";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.SodalitMD4)
            {
                return "SodalitMD4";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.SodalitMD7)
            {
                return "SodalitMD7";
            }
            else if (wartoscWzor == WartosciWlasciwosciEnum.SodalitMD8)
            {
                return "SodalitMD8";
            }
            else if (this.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                return "SystemUniwersalny";
            }
            return wartoscWzor.ToString();
        }

        /// <summary>
        /// Masonry posts and center boxes report WymiarA as the width. This is an is-test, so
        /// subclasses of CenterBox are included. All other elements report Szerokosc, or 0 when it
        /// is missing.
        /// </summary>
        public string GetSzerokoscParser()
        {
            if (this is SlupMurowany || this is CenterBox)
            {
                return this.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.WymiarA).ToString();
            }
            return GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc).ToString();
        }

        /// <summary>
        /// An unknown or missing variant falls back to the first variant text.
        /// </summary>
        public string GetWariantWypelnienia()
        {
            WartosciWlasciwosciEnum wariant = GetWartoscWybrana(NazwaWlasciwosciEnum.WariantWypelnienia);
            if (wariant == WartosciWlasciwosciEnum._25x25_15x15)
            {
                return "25x25/15x15";
            }
            else if (wariant == WartosciWlasciwosciEnum._50x30_20x20)
            {
                return "50x30/20x20";
            }
            else if (wariant == WartosciWlasciwosciEnum._50x30_25x25)
            {
                return "50x30/25x25";
            }
            return "25x25/15x15";
        }

        /// <summary>
        /// Wicket opening code. Anything other than the four wicket directions, including Brak,
        /// reads as L_PO.
        /// </summary>
        private string GetKierunekOtwieraniaFurtka()
        {
            WartosciWlasciwosciEnum wartoscKierunekOtwierania = GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania);
            if (wartoscKierunekOtwierania == WartosciWlasciwosciEnum.LPO)
                return "L_PO";
            else if (wartoscKierunekOtwierania == WartosciWlasciwosciEnum.LUL)
                return "L_UL";
            else if (wartoscKierunekOtwierania == WartosciWlasciwosciEnum.PPO)
                return "P_PO";
            else if (wartoscKierunekOtwierania == WartosciWlasciwosciEnum.PUL)
                return "P_UL";
            return "L_PO";
        }

        /// <summary>
        /// Mounting code. Brak or any unlisted value reads as zawiasy90.
        /// </summary>
        private string GetTypMontazu()
        {
            WartosciWlasciwosciEnum wartoscTypMontazu = GetWartoscWybrana(NazwaWlasciwosciEnum.TypMontazu);
            if (wartoscTypMontazu == WartosciWlasciwosciEnum.Zawiasy90)
                return "zawiasy90";
            else if (wartoscTypMontazu == WartosciWlasciwosciEnum.Zawiasy180)
                return "zawiasy180";
            else if (wartoscTypMontazu == WartosciWlasciwosciEnum.ListwaCeownikowa)
                return "listwyCeownikowe";
            else if (wartoscTypMontazu == WartosciWlasciwosciEnum.ZawiasyWklejane)
                return "zawiasyWklejane";
            else if (wartoscTypMontazu == WartosciWlasciwosciEnum.SlupekMurkowy)
                return "slupekMurkowy";
            return "zawiasy90";
        }

        /// <summary>
        /// Lock code. Two different lock values share one code, and no lock or an unlisted one
        /// gives 'Brak'.
        /// </summary>
        private string GetRodzajZamka()
        {
            WartosciWlasciwosciEnum wartoscTypZamka = GetWartoscWybrana(NazwaWlasciwosciEnum.Zamek);
            if (wartoscTypZamka == WartosciWlasciwosciEnum.Aluminiowy)
                return "LAKQ";
            else if (wartoscTypZamka == WartosciWlasciwosciEnum.Ornamentowy)
                return "LAKY";
            else if (wartoscTypZamka == WartosciWlasciwosciEnum.GNS)
                return "GNS";
            else if (wartoscTypZamka == WartosciWlasciwosciEnum.FORTYLOCK || wartoscTypZamka == WartosciWlasciwosciEnum.ZamekLocinox)
                return "FORTYLOCK";
            return "Brak";
        }

        /// <summary>
        /// Handle code. KlamkaKlamka, Brak and unlisted values all fall through to Klamka_Klamka.
        /// </summary>
        private string GetRodzajKlamki()
        {
            WartosciWlasciwosciEnum wartoscTypKlamki = GetWartoscWybrana(NazwaWlasciwosciEnum.Klamka);
            if (wartoscTypKlamki == WartosciWlasciwosciEnum.KlamkaPochwyt)
                return "Klamka_Pochwyt";
            else if (wartoscTypKlamki == WartosciWlasciwosciEnum.PochwytPochwyt)
                return "Pochwyt_Pochwyt";
            else if (wartoscTypKlamki == WartosciWlasciwosciEnum.Antaba)
                return "antaba";
            else if (wartoscTypKlamki == WartosciWlasciwosciEnum.Antaba800)
                return "antaba800";
            else if (wartoscTypKlamki == WartosciWlasciwosciEnum.Antaba1400)
                return "antaba1400";
            return "Klamka_Klamka";
        }

        /// <summary>
        /// Drive type. Anything other than Automatyczny or PodNaped, including a missing property,
        /// counts as manual ('Reczna').
        /// </summary>
        private string GetRodzajNapeduBramy()
        {
            WartosciWlasciwosciEnum wartoscSposobOtwierania = GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania);
            if (wartoscSposobOtwierania == WartosciWlasciwosciEnum.Automatyczny)
                return "Naped";
            else if (wartoscSposobOtwierania == WartosciWlasciwosciEnum.PodNaped)
                return "PodNaped";
            return "Reczna";
        }

        private string GetCzyWystapiDodatkowaPoprzeczka()
        {
            WartosciWlasciwosciEnum wartoscPoprzeczkaDodatkowa = GetWartoscWybrana(NazwaWlasciwosciEnum.PoprzeczkaDodatkowa);
            if (wartoscPoprzeczkaDodatkowa == WartosciWlasciwosciEnum.Tak)
                return "true";
            return "false";
        }

        /// <summary>
        /// Number text of the extra crossbar height, '0' when it is missing.
        /// </summary>
        private string GetWysokoscPoprzeczkidodatkowej()
        {
            return GetWartoscWybranaDouble(NazwaWlasciwosciEnum.PoprzeczkaDodatkowaWysokosc).ToString();
        }

        /// <summary>
        /// Post section for the drawing, empty for non-steel elements. The two 300x60 sections map
        /// to 'jaspis', the three 60x40 sections map to 'x60x40', and any other gives 'x' plus
        /// WymiarA, so 80 gives 'x80'.
        /// </summary>
        private string GetPrzekrojSlupka()
        {
            SlupStalowy slupStalowy = this.GetSlupStalowy();
            if (slupStalowy == null)
            {
                return "";
            }
            WartosciWlasciwosciEnum wartoscPrzekrojSlupNajazdowy = slupStalowy.GetWartoscWybrana(NazwaWlasciwosciEnum.Przekroj);
            switch (wartoscPrzekrojSlupNajazdowy)
            {
                case WartosciWlasciwosciEnum._300x60x2:
                case WartosciWlasciwosciEnum._300x60x3:
                    return "jaspis";

                case WartosciWlasciwosciEnum._60x40x125:
                    return "x60x40";
                case WartosciWlasciwosciEnum._60x40x150:
                    return "x60x40";
                case WartosciWlasciwosciEnum._60x40x20:
                    return "x60x40";
                default:
                    return "x" + slupStalowy.GetWymiarA().ToString();
            }
        }

        /// <summary>
        /// The post length for the drawing is the drawing height as text.
        /// </summary>
        private string GetDlugoscSlupka()
        {
            return GetWysokoscElementuForDrawing().ToString();
        }

        private string GetRodzajDaszkaSlupka()
        {
            return GetWartoscWybrana(NazwaWlasciwosciEnum.Daszek).ToString();
        }

        /// <summary>
        /// Mounting code for posts: 'wkopany' for ground-set. With a foot, the foot size is checked
        /// first (100x150, 250x250) and only then the SlupJaspis post type. Any other combination
        /// gives an empty string.
        /// </summary>
        private string GetTypMontazuSlupka()
        {
            WartosciWlasciwosciEnum wartoscMontaz = GetWartoscWybrana(NazwaWlasciwosciEnum.Montaz);
            WartosciWlasciwosciEnum wartoscTypSlupka = GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajSlupka);
            if (wartoscMontaz == WartosciWlasciwosciEnum.DoZabetonowania)
                return "wkopany";
            else if (wartoscMontaz == WartosciWlasciwosciEnum.Stopa)
            {
                WartosciWlasciwosciEnum wartoscTypStopy = GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajStopy);
                if (wartoscTypStopy == WartosciWlasciwosciEnum._100x150)
                    return "stopa100";
                else if (wartoscTypStopy == WartosciWlasciwosciEnum._250x250)
                    return "stopa250";
                else if (wartoscTypSlupka == WartosciWlasciwosciEnum.SlupJaspis)
                    return "stopaJaspis";
            }
            return string.Empty;
        }

        /// <summary>
        /// Double-gate direction text, empty for anything other than PO and UL.
        /// </summary>
        private string GetKierunekOtwieraniaBD()
        {
            WartosciWlasciwosciEnum wartoscKierunekOtwierania = GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania);
            if (wartoscKierunekOtwierania == WartosciWlasciwosciEnum.PO)
                return "NaPosesje";
            else if (wartoscKierunekOtwierania == WartosciWlasciwosciEnum.UL)
                return "NaUlice";
            return string.Empty;
        }

        /// <summary>
        /// Intercom set code. Two set values share one code and two others have their own; no set,
        /// or any other set, gives an empty string.
        /// </summary>
        private string GetDomofon()
        {
            WartosciWlasciwosciEnum wartoscDomofon = GetWartoscWybrana(NazwaWlasciwosciEnum.Domofon);
            if (wartoscDomofon == WartosciWlasciwosciEnum.ZestawSrebrny || wartoscDomofon == WartosciWlasciwosciEnum.ZestawZloty)
                return "FAM_PV";
            else if (wartoscDomofon == WartosciWlasciwosciEnum.ZestawBrazowy)
                return "FAM_P";
            else if (wartoscDomofon == WartosciWlasciwosciEnum.ZestawHikvision)
                return "FAM_PV_HK";
            return string.Empty;
        }

        private string GetDomofonACO()
        {
            if (GetWartoscWybrana(NazwaWlasciwosciEnum.DomofonACO) == WartosciWlasciwosciEnum.Tak)
                return "Tak";
            return "Nie";
        }

        /// <summary>
        /// Letterbox position codes combine left, middle or right with the wing: suffix sl for the
        /// left wing, sp for the right. Any other value passes through as its enum name, for
        /// example Brak.
        /// </summary>
        private string GetSkrzynkaNaListyPolozenie()
        {
            var wartosc = this.GetWartoscWybrana(NazwaWlasciwosciEnum.SkrzynkaNaListyPolozenie);
            switch (wartosc)
            {
                case WartosciWlasciwosciEnum.LewoSkrzydloLewe:
                    return "lewosl";
                case WartosciWlasciwosciEnum.SrodekSkrzydloLewe:
                    return "srodeksl";
                case WartosciWlasciwosciEnum.PrawoSkrzydloLewe:
                    return "prawosl";
                case WartosciWlasciwosciEnum.LewoSkrzydloPrawe:
                    return "lewosp";
                case WartosciWlasciwosciEnum.SrodekSkrzydloPrawe:
                    return "srodeksp";
                case WartosciWlasciwosciEnum.PrawoSkrzydloPrawe:
                    return "prawosp";
                default:
                    return wartosc.ToString();
            }
        }

        /// <summary>
        /// For a custom box ('Inna') gives width;height, such as 300;400; otherwise empty.
        /// </summary>
        private string GetSkrzynkaNaListyInnaPolozenie()
        {
            if (this.GetWartoscWybrana(NazwaWlasciwosciEnum.Skrzynka) == WartosciWlasciwosciEnum.Inna)
            {
                return this.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.SzerokoscSkrzynki) + ";" + this.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.WysokoscSkrzynki);
            }
            else return string.Empty;
        }

        /// <summary>
        /// Box name for the drawing, only when a box is chosen. A missing Skrzynka reads as Brak,
        /// so it never reaches GetNazwaForDLLWzoru.
        /// </summary>
        private string GetSkrzynkaNaListyString()
        {
            if (this.GetWartoscWybrana(NazwaWlasciwosciEnum.Skrzynka) != WartosciWlasciwosciEnum.Brak)
            {
                return GetNazwaForDLLWzoru(NazwaWlasciwosciEnum.Skrzynka);
            }
            return string.Empty;
        }

        /// <summary>
        /// Name passed to the drawing library: the record's language-layer name when set, otherwise
        /// the record value, otherwise the design-office text when no record matches. Both callers
        /// make sure the property exists before calling.
        /// </summary>
        private string GetNazwaForDLLWzoru(NazwaWlasciwosciEnum nazwa)
        {
            var rekord = this.GetWlasciwosc(nazwa).GetRekordWartoscWlasciwosciWybranej();
            if (rekord == null)
            {
                var wlasciwosc = this.GetWlasciwosc(nazwa);
                if (wlasciwosc == null) return string.Empty;
                return wlasciwosc.WartoscWybranaBiuroProjektowe;
            }

            if (!string.IsNullOrEmpty(rekord.NazwaWarstwaJezykowa))
            {
                return rekord.NazwaWarstwaJezykowa;
            }
            else
            {
                return rekord.Wartosc;
            }
        }

        /// <summary>
        /// Only the panel variant sends a pattern name here; posesja patterns go through
        /// GetWzorParser instead.
        /// </summary>
        private string GetNazwaWzoruPanelowegoString()
        {
            if (!WersjaPosesja && GetWlasciwosc(NazwaWlasciwosciEnum.Wzor) != null)
            {
                return GetNazwaForDLLWzoru(NazwaWlasciwosciEnum.Wzor);
            }
            return string.Empty;
        }

        /// <summary>
        /// Entry type text: OdCzola or Boczny, empty otherwise.
        /// </summary>
        private string GetNajazd()
        {
            WartosciWlasciwosciEnum wartosc = this.GetWartoscWybrana(NazwaWlasciwosciEnum.Najazd);
            if (wartosc == WartosciWlasciwosciEnum.OdCzolaSlupa)
            {
                return "OdCzola";
            }
            else if (wartosc == WartosciWlasciwosciEnum.NajazdBoczny)
            {
                return "Boczny";
            }
            return string.Empty;
        }

        /// <summary>
        /// Only sliding gates report the first dimension of the extra entry-post section; other
        /// elements return null.
        /// </summary>
        private string GetSlupNajazdowy()
        {

            if (this is BramaPrzesuwna)
            {
                var przekroj = ((BramaPrzesuwna)this).GetWymiaryPrzekrojuDodatkowegoSlupaNajazdowego();
                return przekroj.Item1.ToString();
            }
            else return null;
        }

        /// <summary>
        /// Always writes the cutout flag as 'true' or 'false'. The position and size keys are added
        /// only with Tak, and any missing dimension reads as 0.
        /// </summary>
        private void FillWycieciePodSkrzynke(Dictionary<string, object> slownikParametrow)
        {
            Wlasciwosc wlasciwoscWycieciePodSkrzynke = GetWlasciwosc(NazwaWlasciwosciEnum.WycieciePodSkrzynke);
            if(wlasciwoscWycieciePodSkrzynke != null && wlasciwoscWycieciePodSkrzynke.WartoscWybrana == WartosciWlasciwosciEnum.Tak)
            {
                slownikParametrow.Add("CzyWyciacPodSkrzynke", "true");
                slownikParametrow.Add("XWyciecia", GetWartoscWybranaDouble(NazwaWlasciwosciEnum.OdsuniecieOdRzednej0));
                slownikParametrow.Add("WysWyciecia", GetWartoscWybranaDouble(NazwaWlasciwosciEnum.WysokoscWyciecia));
                slownikParametrow.Add("SzerWyciecia", GetWartoscWybranaDouble(NazwaWlasciwosciEnum.SzerokoscWyciecia));
            }
            else
            {
                slownikParametrow.Add("CzyWyciacPodSkrzynke", "false");
            }

        }

        /// <summary>
        /// Adds neighbour heights for steel posts. czySasiadPrzeslem is added only when both
        /// neighbour names are empty. Each neighbour height is drawing height plus base wall plus
        /// gap, and a neighbour's segment height alone is also reported when that neighbour has a
        /// base wall.
        /// </summary>
        private void FillSlupJaspis(Dictionary<string, object> slownikParametrow)
        {
            if (this is SlupStalowy)
            {
                if (string.IsNullOrEmpty(this.GetSlupStalowy().SasiadLewy) && string.IsNullOrEmpty(this.GetSlupStalowy().SasiadPrawy))
                {
                    slownikParametrow.Add("czySasiadPrzeslem", true.ToString());
                }
                Element elementPoprzedni = ProjektService.projekt.obrys.GetElementPoprzedniRzedna(this);
                Element elementNastepny = ProjektService.projekt.obrys.GetElementNastepnyRzedna(this);
                double wysokoscLewego = 0;
                double wysokoscPrawego = 0;
                double wysprzeslaLewego = 0;
                double wysprzeslaPrawego = 0;

                if (elementPoprzedni != null)
                {
                    // For example, left 1200 + 300 + 50 = 1550 and right 1500 + 0 + 0 = 1500 give
                    // wysElementuSasiedniegoDoGruntu 1550, and wysPrzeslaSasiedniego 1200 from the
                    // left side.
                    wysokoscLewego = elementPoprzedni.GetWysokoscElementuForDrawing() + elementPoprzedni.GetPomurowkaNadZiemia() + elementPoprzedni.GetPrzeswit();
                    if (elementPoprzedni.GetPomurowkaNadZiemia() > 0)
                    {
                        wysprzeslaLewego = elementPoprzedni.GetWysokoscElementuForDrawing();
                    }
                }
                if (elementNastepny != null)
                {
                    wysokoscPrawego = elementNastepny.GetWysokoscElementuForDrawing() + elementNastepny.GetPomurowkaNadZiemia() + elementNastepny.GetPrzeswit();
                    if (elementNastepny.GetPomurowkaNadZiemia() > 0)
                    {
                        wysprzeslaPrawego = elementNastepny.GetWysokoscElementuForDrawing();
                    }
                }

                double maxWys = Math.Max(wysokoscLewego, wysokoscPrawego);
                // With no neighbours, or neighbours of zero height, 1500 is used.
                if (maxWys == 0)
                {
                    maxWys = 1500;
                }
                slownikParametrow.Add("wysElementuSasiedniegoDoGruntu", maxWys);
                if (Math.Max(wysprzeslaLewego, wysprzeslaPrawego) > 0)
                {
                    slownikParametrow.Add("wysPrzeslaSasiedniego", Math.Max(wysprzeslaLewego, wysprzeslaPrawego));
                }
            }
        }

        /// <summary>
        /// Despite the Get name, it writes into the dictionary. With alignment Tak it adds the
        /// ornament height and clamps negatives to 0, so -50 becomes 0 and 120 stays 120.
        /// </summary>
        private void GetWysokoscElementuOzdobnego(Dictionary<string, object> slownikParametrow)
        {
            if (this.GetWartoscWybrana(NazwaWlasciwosciEnum.WyrownanieElementuOzdobnego) == WartosciWlasciwosciEnum.Tak)
            {
                double minuswysokosc = this.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.WysokoscElementuOzdobnego);
                if (minuswysokosc < 0)
                {
                    minuswysokosc = 0;
                }
                slownikParametrow.Add("wysPrzesloOdniesieniaElementOzdobny", minuswysokosc);
            }
        }

        #endregion

        #region Budowanie zamówienia CSV

        /// <summary>
        /// Order-line hooks. Subclasses build the code and description from the shared helpers
        /// below and receive the left and right neighbours; the base returns empty strings.
        /// </summary>
        public virtual string GetKodForZamowienie(Element elLewy, Element elPrawy)
        {
            return string.Empty;
        }

        public virtual string GetOpisForZamowienie(Element elLewy, Element elPrawy)
        {
            return string.Empty;
        }


        /// <summary>
        /// System letter for order codes: panel segments give 'P', other panel elements 'M'. In the
        /// posesja variant, a missing fence type gives a single space, NOF types give 'N',
        /// universal types give 'U', and any other value gives an empty string, so the resulting
        /// code can differ in length.
        /// </summary>
        protected string GetSystem()
        {
            if (WersjaPosesja == false && this is Przeslo)
                return "P";

            if (WersjaPosesja == false)
                return "M";

            Wlasciwosc wlasciwoscRodzajOgrodzenia = this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia);
            if (wlasciwoscRodzajOgrodzenia == null)
                return " ";

            else if (wlasciwoscRodzajOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.NOFpionowe
                || wlasciwoscRodzajOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.NOFpoziome)
                return "N";
            else if (wlasciwoscRodzajOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny
                    || wlasciwoscRodzajOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.Uniwersalny)
                return "U";

            return string.Empty;
        }

        /// <summary>
        /// Finish letter. Galvanised ('Ocynk') gives 'C', except steel posts with section
        /// 60x40x125, which give 'G'; every other colour gives 'D'. Kolor must exist, and
        /// short-circuit evaluation means Przekroj is read only for steel posts.
        /// </summary>
        protected string GetWykonczenie()
        {

            if (this.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor).WartoscWybrana == WartosciWlasciwosciEnum.Ocynk)
            {
                if (this is SlupStalowy && this.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj).WartoscWybrana == WartosciWlasciwosciEnum._60x40x125)
                {
                    return "G";
                }
                return "C";
            }
            else
                return "D";
        }

        /// <summary>
        /// Pattern code for the order. Without a Wzor property the result is a single space, even
        /// when the universal type is passed, because that check comes first; with the universal
        /// type it is 'UN'. Codes shorter than three characters, including the empty one from an
        /// unlisted pattern, are left-padded with '^', so '' gives '^^^'; four-character codes stay
        /// as they are.
        /// </summary>
        protected string GetTypOgrodzenia(WartosciWlasciwosciEnum typOgrodzenia = WartosciWlasciwosciEnum.Brak)
        {
            string typOgrodzeniaZamowienie = string.Empty;
            Wlasciwosc wzor;
            if ((wzor = this.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor)) == null)
            {
                return " ";
            }
            if (typOgrodzenia == WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                return "UN";
            }

            switch (wzor.WartoscWybrana)
            {
                //Wzory głównym
                case WartosciWlasciwosciEnum.AGAT:
                    // The AGAT code carries the filling variant number; variant 50x30/20x20 gives
                    // AG2.
                    typOgrodzeniaZamowienie = GetTypOgrodzeniaAgat();
                    break;
                case WartosciWlasciwosciEnum.OPAL:
                    typOgrodzeniaZamowienie = "OP1";
                    break;
                case WartosciWlasciwosciEnum.MALACHIT60:
                    typOgrodzeniaZamowienie = "MA6";
                    break;
                case WartosciWlasciwosciEnum.MALACHIT80:
                    typOgrodzeniaZamowienie = "MA8";
                    break;
                case WartosciWlasciwosciEnum.MALACHIT100:
                    typOgrodzeniaZamowienie = "MA1";
                    break;
                case WartosciWlasciwosciEnum.MALACHIT120:
                    typOgrodzeniaZamowienie = "MA2";
                    break;
                case WartosciWlasciwosciEnum.Ametyst:
                    typOgrodzeniaZamowienie = "AM1";
                    break;
                case WartosciWlasciwosciEnum.Szmaragd:
                    typOgrodzeniaZamowienie = "SM1";
                    break;
                case WartosciWlasciwosciEnum.Rubin1:
                    typOgrodzeniaZamowienie = "RU1";
                    break;
                case WartosciWlasciwosciEnum.Rubin2:
                    typOgrodzeniaZamowienie = "RU2";
                    break;
                case WartosciWlasciwosciEnum.Onyks:
                    typOgrodzeniaZamowienie = "ON1";
                    break;
                case WartosciWlasciwosciEnum.Jantar:
                    typOgrodzeniaZamowienie = "JN1";
                    break;
                case WartosciWlasciwosciEnum.Szafir3:
                    typOgrodzeniaZamowienie = "SA3";
                    break;
                case WartosciWlasciwosciEnum.Jaspis:
                    typOgrodzeniaZamowienie = "JA1";
                    break;
                case WartosciWlasciwosciEnum.Turkus:
                    typOgrodzeniaZamowienie = "TU1";
                    break;
                case WartosciWlasciwosciEnum.Trawertyn:
                    typOgrodzeniaZamowienie = "TR1";
                    break;
                case WartosciWlasciwosciEnum.TrawertynMX:
                    typOgrodzeniaZamowienie = "TRM";
                    break;
                case WartosciWlasciwosciEnum.TrawertynMXPlus:
                    typOgrodzeniaZamowienie = "TMP";
                    break;
                case WartosciWlasciwosciEnum.TrawertynPlus:
                    typOgrodzeniaZamowienie = "TRP";
                    break;
                case WartosciWlasciwosciEnum.Beryl:
                    typOgrodzeniaZamowienie = "BE1";
                    break;
                //poniżej też są wzory
                case WartosciWlasciwosciEnum.MOF1F:
                    typOgrodzeniaZamowienie = "M1F";
                    break;
                case WartosciWlasciwosciEnum.MOF2F:
                    typOgrodzeniaZamowienie = "M2F";
                    break;
                case WartosciWlasciwosciEnum.MOF1G:
                    typOgrodzeniaZamowienie = "M1G";
                    break;
                case WartosciWlasciwosciEnum.MOF2G:
                    typOgrodzeniaZamowienie = "M2G";
                    break;
                case WartosciWlasciwosciEnum.KWARC:
                    typOgrodzeniaZamowienie = "KW^";
                    break;
                case WartosciWlasciwosciEnum.SodalitMD1:
                    typOgrodzeniaZamowienie = "SOD1";
                    break;
                case WartosciWlasciwosciEnum.SodalitMD3:
                    typOgrodzeniaZamowienie = "SOD3";
                    break;
                case WartosciWlasciwosciEnum.SodalitMD4:
                    typOgrodzeniaZamowienie = "SOD4";
                    break;
                case WartosciWlasciwosciEnum.SodalitMD7:
                    typOgrodzeniaZamowienie = "SOD7";
                    break;
                case WartosciWlasciwosciEnum.SodalitMD8:
                    typOgrodzeniaZamowienie = "SOD8";
                    break;
                //Wzory NOF
                case WartosciWlasciwosciEnum.BerylAL:
                    typOgrodzeniaZamowienie = "BE10";
                    break;
                case WartosciWlasciwosciEnum.MalachitAL100:
                    typOgrodzeniaZamowienie = "MA10";
                    break;
                case WartosciWlasciwosciEnum.MalachitAL140:
                    typOgrodzeniaZamowienie = "MA14";
                    break;
                case WartosciWlasciwosciEnum.TrawertynAL200:
                    typOgrodzeniaZamowienie = "TR20";
                    break;
                case WartosciWlasciwosciEnum.TrawertynAL400:
                    typOgrodzeniaZamowienie = "TR40";
                    break;
            }
            return typOgrodzeniaZamowienie.PadLeft(3, '^');
        }

        private string GetTypOgrodzeniaAgat()
        {
            return string.Format("AG{0}", GetNumerWypelnieniaAgat());
        }

        /// <summary>
        /// Variant number from 1 to 3; a missing or unknown variant gives 1.
        /// </summary>
        public int GetNumerWypelnieniaAgat()
        {
            int numer = 1;
            var wariant = this.GetWartoscWybrana(NazwaWlasciwosciEnum.WariantWypelnienia);
            switch (wariant)
            {
                case WartosciWlasciwosciEnum._25x25_15x15:
                    numer = 1;
                    break;
                case WartosciWlasciwosciEnum._50x30_20x20:
                    numer = 2;
                    break;
                case WartosciWlasciwosciEnum._50x30_25x25:
                    numer = 3;
                    break;
            }
            return numer;
        }

        /// <summary>
        /// Shape letter. The panel variant gives 'P'. The posesja variant reads Wersja, which must
        /// exist: 'W' for Wypukla, 'Z' for Zamknieta, 'P' otherwise.
        /// </summary>
        protected string GetKsztalt()
        {
            if (WersjaPosesja == false)
                return "P";

            if (this.GetWlasciwosc(NazwaWlasciwosciEnum.Wersja).WartoscWybrana == WartosciWlasciwosciEnum.Wypukla)
                return "W";
            else if (this.GetWlasciwosc(NazwaWlasciwosciEnum.Wersja).WartoscWybrana == WartosciWlasciwosciEnum.Zamknieta)
                return "Z";
            else
                return "P";

        }

        /// <summary>
        /// Height as at least four digits. Panel segments use the enum name without underscores, so
        /// _800 gives 0800; others use the number text, so 950 gives 0950. Longer values are not
        /// trimmed, and a fractional height keeps its decimal part, which makes the field longer.
        /// </summary>
        protected string GetWysokosc()
        {
            if (WersjaPosesja == false && this is Przeslo)
                return this.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc).WartoscWybrana.ToString().Replace("_", string.Empty).PadLeft(4, '0');

            return this.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc).WartoscWybranaDouble.ToString().PadLeft(4, '0');
        }

        /// <summary>
        /// Width padded the same way, so 900 gives 0900. The next method pads the default width
        /// instead of the chosen one.
        /// </summary>
        protected string GetSzerokosc()
        {
            return this.GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc).WartoscWybranaDouble.ToString().PadLeft(4, '0');
        }

        protected string GetSzerokoscDomyslna()
        {
            return this.GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc).WartoscDomyslna.ToString().PadLeft(4, '0');
        }

        /// <summary>
        /// Spike code. The panel variant gives 'P'. Otherwise it joins a top part and a bottom
        /// part, each 'P^' when Brak or else its enum name, so both Brak give 'P^P^'. Both Groty
        /// and GrotyDolne must exist.
        /// </summary>
        protected string GetGroty()
        {
            if (WersjaPosesja == false)
                return "P";

            string wartoscGoraCala = "P^";
            string wartoscDolCala = "P^";
            WartosciWlasciwosciEnum wartoscGora = this.GetWlasciwosc(NazwaWlasciwosciEnum.Groty).WartoscWybrana;
            WartosciWlasciwosciEnum wartoscDol = this.GetWlasciwosc(NazwaWlasciwosciEnum.GrotyDolne).WartoscWybrana;

            if (wartoscGora != WartosciWlasciwosciEnum.Brak)
                wartoscGoraCala = wartoscGora.ToString();
            if (wartoscDol != WartosciWlasciwosciEnum.Brak)
                wartoscDolCala = wartoscDol.ToString();

            return wartoscGoraCala + wartoscDolCala;
        }

        /// <summary>
        /// First colour field, right-padded to four characters with '^'. Named finishes map to
        /// fixed letters, so Ocynk gives 'ZN^^'. RAL colours take the first run of digits from the
        /// enum name, so RAL7016MAT gives '7016'. Unlisted colours give '^^^^'. Kolor must exist.
        /// </summary>
        public string GetKolor1()
        {
            string wartosc = string.Empty;

            switch (this.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor).WartoscWybrana)
            {
                case WartosciWlasciwosciEnum.Ocynk:
                    wartosc = "ZN";
                    break;
                case WartosciWlasciwosciEnum.ModernBrown:
                    wartosc = "MB";
                    break;
                case WartosciWlasciwosciEnum.Antracyt:
                    wartosc = "AN";
                    break;
                case WartosciWlasciwosciEnum.AntracytVS:
                    wartosc = "ANVS";
                    break;
                case WartosciWlasciwosciEnum.AntracytDB:
                    wartosc = "ANDB";
                    break;
                case WartosciWlasciwosciEnum.ANTYCZNESREBRO:
                    wartosc = "ANSRM";
                    break;
                case WartosciWlasciwosciEnum.MIEDZANTYCZNA:
                    wartosc = "AN^MI";
                    break;
                case WartosciWlasciwosciEnum.ALUMINIUM:
                    wartosc = "AL";
                    break;
                case WartosciWlasciwosciEnum.RAL6005ANTYCZNY:
                    wartosc = "6005A";
                    break;
                case WartosciWlasciwosciEnum.SUROWY:
                    wartosc = "SUR";
                    break;
                case WartosciWlasciwosciEnum.RAL1023POLYSK:
                case WartosciWlasciwosciEnum.RAL3020POLYSK:
                case WartosciWlasciwosciEnum.RAL5010POLYSK:
                case WartosciWlasciwosciEnum.RAL6005MAT:
                case WartosciWlasciwosciEnum.RAL6005POLYSK:
                case WartosciWlasciwosciEnum.RAL7016MAT:
                case WartosciWlasciwosciEnum.RAL7016POLYSK:
                case WartosciWlasciwosciEnum.RAL7016STRUKTURA:
                case WartosciWlasciwosciEnum.RAL7024MAT:
                case WartosciWlasciwosciEnum.RAL7024POLYSK:
                case WartosciWlasciwosciEnum.RAL7030MAT:
                case WartosciWlasciwosciEnum.RAL7030POLYSK:
                case WartosciWlasciwosciEnum.RAL7040MAT:
                case WartosciWlasciwosciEnum.RAL8017MAT:
                case WartosciWlasciwosciEnum.RAL8017POLYSK:
                case WartosciWlasciwosciEnum.RAL8019MAT:
                case WartosciWlasciwosciEnum.RAL9005MAT:
                case WartosciWlasciwosciEnum.RAL9005POLYSK:
                case WartosciWlasciwosciEnum.RAL9005VS:
                case WartosciWlasciwosciEnum.RAL9006POLYSK:
                case WartosciWlasciwosciEnum.RAL9010MAT:
                case WartosciWlasciwosciEnum.RAL9010POLYSK:
                case WartosciWlasciwosciEnum.RAL9005STRUKTURA:
                case WartosciWlasciwosciEnum.RAL9011SM:
                    wartosc = Regex.Match(this.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor).WartoscWybrana.ToString(), @"\d+").Value;
                    break;
                default:
                    break;
            }
            return wartosc.PadRight(4, '^');
        }

        /// <summary>
        /// Second colour field: one finish letter, M for matt, P for gloss, S for structure, so
        /// RAL7016MAT gives 'M'. RAL9011SM is set to '^' directly. ModernBrown, RAL9005VS and
        /// unlisted colours also end as '^', because an empty string is padded to one character.
        /// </summary>
        public string GetKolor2()
        {
            string wartosc = string.Empty;

            switch (this.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor).WartoscWybrana)
            {
                case WartosciWlasciwosciEnum.RAL6005MAT:
                case WartosciWlasciwosciEnum.RAL7016MAT:
                case WartosciWlasciwosciEnum.RAL7024MAT:
                case WartosciWlasciwosciEnum.RAL7030MAT:
                case WartosciWlasciwosciEnum.RAL7040MAT:
                case WartosciWlasciwosciEnum.RAL8017MAT:
                case WartosciWlasciwosciEnum.RAL8019MAT:
                case WartosciWlasciwosciEnum.RAL9005MAT:
                case WartosciWlasciwosciEnum.RAL9010MAT:
                    wartosc = "M";
                    break;
                case WartosciWlasciwosciEnum.RAL1023POLYSK:
                case WartosciWlasciwosciEnum.RAL3020POLYSK:
                case WartosciWlasciwosciEnum.RAL5010POLYSK:
                case WartosciWlasciwosciEnum.RAL6005POLYSK:
                case WartosciWlasciwosciEnum.RAL7016POLYSK:
                case WartosciWlasciwosciEnum.RAL7024POLYSK:
                case WartosciWlasciwosciEnum.RAL7030POLYSK:
                case WartosciWlasciwosciEnum.RAL8017POLYSK:
                case WartosciWlasciwosciEnum.RAL9005POLYSK:
                case WartosciWlasciwosciEnum.RAL9006POLYSK:
                case WartosciWlasciwosciEnum.RAL9010POLYSK:
                    wartosc = "P";
                    break;
                case WartosciWlasciwosciEnum.RAL7016STRUKTURA:
                case WartosciWlasciwosciEnum.RAL9005STRUKTURA:
                    wartosc = "S";
                    break;
                case WartosciWlasciwosciEnum.RAL9011SM:
                    wartosc = "^";
                    break;
                case WartosciWlasciwosciEnum.ModernBrown:
                    wartosc = "";
                    break;
                case WartosciWlasciwosciEnum.RAL9005VS:
                    break;
                default:
                    break;
            }
            return wartosc.PadLeft(1, '^');
        }

        /// <summary>
        /// Channel colour code, given only when KolorCeownikow is set and differs from Kolor;
        /// otherwise empty. Both properties must exist. The codes follow GetKolor1, plus wood-like
        /// finishes ending in '^'. With a nonzero IloscCeownikow the code is unpadded ('ZN');
        /// without it, the code is padded to four ('ZN^^').
        /// </summary>
        public string GetKolorCeownikow1()
        {
            var wlasciwoscKolor = GetWlasciwosc(NazwaWlasciwosciEnum.Kolor);
            var wlasciwoscKolorCeownikow = GetWlasciwosc(NazwaWlasciwosciEnum.KolorCeownikow);
            var wlasciwoscIloscCeownikow = GetWlasciwosc(NazwaWlasciwosciEnum.IloscCeownikow);
            if (wlasciwoscKolorCeownikow.WartoscWybrana != WartosciWlasciwosciEnum.Brak && wlasciwoscKolorCeownikow.WartoscWybrana != wlasciwoscKolor.WartoscWybrana)
            {
                string wartosc = string.Empty;

                switch (this.GetWlasciwosc(NazwaWlasciwosciEnum.KolorCeownikow).WartoscWybrana)
                {
                    case WartosciWlasciwosciEnum.Ocynk:
                        wartosc = "ZN";
                        break;
                    case WartosciWlasciwosciEnum.ModernBrown:
                        wartosc = "MB";
                        break;
                    case WartosciWlasciwosciEnum.Antracyt:
                        wartosc = "AN";
                        break;
                    case WartosciWlasciwosciEnum.AntracytVS:
                        wartosc = "ANVS";
                        break;
                    case WartosciWlasciwosciEnum.AntracytDB:
                        wartosc = "ANDB";
                        break;
                    case WartosciWlasciwosciEnum.RAL1023POLYSK:
                    case WartosciWlasciwosciEnum.RAL3020POLYSK:
                    case WartosciWlasciwosciEnum.RAL5010POLYSK:
                    case WartosciWlasciwosciEnum.RAL6005MAT:
                    case WartosciWlasciwosciEnum.RAL6005POLYSK:
                    case WartosciWlasciwosciEnum.RAL7016MAT:
                    case WartosciWlasciwosciEnum.RAL7016POLYSK:
                    case WartosciWlasciwosciEnum.RAL7016STRUKTURA:
                    case WartosciWlasciwosciEnum.RAL7024MAT:
                    case WartosciWlasciwosciEnum.RAL7024POLYSK:
                    case WartosciWlasciwosciEnum.RAL7030MAT:
                    case WartosciWlasciwosciEnum.RAL7030POLYSK:
                    case WartosciWlasciwosciEnum.RAL7040MAT:
                    case WartosciWlasciwosciEnum.RAL8017MAT:
                    case WartosciWlasciwosciEnum.RAL8017POLYSK:
                    case WartosciWlasciwosciEnum.RAL8019MAT:
                    case WartosciWlasciwosciEnum.RAL9005MAT:
                    case WartosciWlasciwosciEnum.RAL9005POLYSK:
                    case WartosciWlasciwosciEnum.RAL9005VS:
                    case WartosciWlasciwosciEnum.RAL9006POLYSK:
                    case WartosciWlasciwosciEnum.RAL9010MAT:
                    case WartosciWlasciwosciEnum.RAL9010POLYSK:
                    case WartosciWlasciwosciEnum.RAL9005STRUKTURA:
                    case WartosciWlasciwosciEnum.RAL9011SM:
                        wartosc = Regex.Match(this.GetWlasciwosc(NazwaWlasciwosciEnum.KolorCeownikow).WartoscWybrana.ToString(), @"\d+").Value;
                        break;
                    case WartosciWlasciwosciEnum.ZlotyDab:
                        wartosc = "ZD^";
                        break;
                    case WartosciWlasciwosciEnum.Sosna:
                        wartosc = "SO^";
                        break;
                    case WartosciWlasciwosciEnum.SrebrnyDab:
                        wartosc = "SD^";
                        break;
                    case WartosciWlasciwosciEnum.CzarnaWisnia:
                        wartosc = "CW^";
                        break;
                    default:
                        break;
                }
                if (wlasciwoscIloscCeownikow != null && wlasciwoscIloscCeownikow.WartoscWybranaDouble != 0)
                {
                    return wartosc;
                }
                else
                {
                    return wartosc.PadRight(4, '^');
                }
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Channel finish field, behind the same check as GetKolorCeownikow1. RAL finishes give a
        /// letter plus '_'. For Ocynk, Antracyt, ZlotyDab and Sosna, the field holds the channel
        /// count as two digits when the count is positive and the pattern is in
        /// GlobalneListy.ListaWzorowKtoraPosiadaIloscProfili: 7 gives '07_', 12 gives '12_';
        /// otherwise it is '^^_'. RAL9011SM gives '^_' and ModernBrown '_'. Other colours end as
        /// '^'.
        /// </summary>
        public string GetKolorCeownikow2()
        {
            var wlasciwoscKolor = GetWlasciwosc(NazwaWlasciwosciEnum.Kolor);
            var wlasciwoscKolorCeownikow = GetWlasciwosc(NazwaWlasciwosciEnum.KolorCeownikow);
            var wlasciwoscIloscCeownikow = GetWlasciwosc(NazwaWlasciwosciEnum.IloscCeownikow);
            if (wlasciwoscKolorCeownikow.WartoscWybrana != WartosciWlasciwosciEnum.Brak && wlasciwoscKolorCeownikow.WartoscWybrana != wlasciwoscKolor.WartoscWybrana)
            {
                string wartosc = string.Empty;
                switch (this.GetWlasciwosc(NazwaWlasciwosciEnum.KolorCeownikow).WartoscWybrana)
                {
                    case WartosciWlasciwosciEnum.RAL6005MAT:
                    case WartosciWlasciwosciEnum.RAL7016MAT:
                    case WartosciWlasciwosciEnum.RAL7024MAT:
                    case WartosciWlasciwosciEnum.RAL7030MAT:
                    case WartosciWlasciwosciEnum.RAL7040MAT:
                    case WartosciWlasciwosciEnum.RAL8017MAT:
                    case WartosciWlasciwosciEnum.RAL8019MAT:
                    case WartosciWlasciwosciEnum.RAL9005MAT:
                    case WartosciWlasciwosciEnum.RAL9010MAT:
                        wartosc = "M_";
                        break;
                    case WartosciWlasciwosciEnum.RAL1023POLYSK:
                    case WartosciWlasciwosciEnum.RAL3020POLYSK:
                    case WartosciWlasciwosciEnum.RAL5010POLYSK:
                    case WartosciWlasciwosciEnum.RAL6005POLYSK:
                    case WartosciWlasciwosciEnum.RAL7016POLYSK:
                    case WartosciWlasciwosciEnum.RAL7024POLYSK:
                    case WartosciWlasciwosciEnum.RAL7030POLYSK:
                    case WartosciWlasciwosciEnum.RAL8017POLYSK:
                    case WartosciWlasciwosciEnum.RAL9005POLYSK:
                    case WartosciWlasciwosciEnum.RAL9006POLYSK:
                    case WartosciWlasciwosciEnum.RAL9010POLYSK:
                        wartosc = "P_";
                        break;
                    case WartosciWlasciwosciEnum.RAL7016STRUKTURA:
                    case WartosciWlasciwosciEnum.RAL9005STRUKTURA:
                        wartosc = "S_";
                        break;
                    case WartosciWlasciwosciEnum.RAL9011SM:
                        wartosc = "^_";
                        break;
                    case WartosciWlasciwosciEnum.ModernBrown:
                        wartosc = "_";
                        break;
                    case WartosciWlasciwosciEnum.RAL9005VS:
                        break;
                    default:
                        if (this.GetWlasciwosc(NazwaWlasciwosciEnum.KolorCeownikow).WartoscWybrana == WartosciWlasciwosciEnum.Ocynk ||
                            this.GetWlasciwosc(NazwaWlasciwosciEnum.KolorCeownikow).WartoscWybrana == WartosciWlasciwosciEnum.Antracyt ||
                            this.GetWlasciwosc(NazwaWlasciwosciEnum.KolorCeownikow).WartoscWybrana == WartosciWlasciwosciEnum.ZlotyDab ||
                            this.GetWlasciwosc(NazwaWlasciwosciEnum.KolorCeownikow).WartoscWybrana == WartosciWlasciwosciEnum.Sosna)
                        {
                            if (wlasciwoscIloscCeownikow != null && wlasciwoscIloscCeownikow.WartoscWybranaDouble > 0 && GlobalneListy.ListaWzorowKtoraPosiadaIloscProfili.Contains(this.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor).WartoscWybrana))
                            {
                                if (wlasciwoscIloscCeownikow.WartoscWybranaDouble >= 10)
                                {
                                    wartosc = wlasciwoscIloscCeownikow.GetWartoscWybranaDouble().ToString() + "_";
                                }
                                else
                                {
                                    wartosc = "0" + wlasciwoscIloscCeownikow.WartoscWybranaDouble.ToString() + "_";
                                }
                            }
                            else
                            {
                                wartosc = "^^_";
                            }
                        }
                        break;
                }
                return wartosc.PadLeft(1, '^');
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Profile spacing digit: wickets with SodalitMD3 or SodalitMD7 give 6, other wickets give
        /// 8, and any other element gives 2.
        /// </summary>
        protected string GetRozstawProfiliSodalit()
        {
            if (this is Furtka)
            {
                if (this.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.SodalitMD3 || this.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.SodalitMD7)
                    return "6";
                else
                    return "8";
            }
            return "2";
        }

        /// <summary>
        /// Only wickets of the vertical NOF type use the Sodalit spacing rule; everything else
        /// gives 2.
        /// </summary>
        protected string GetRozstawProfiliAL()
        {
            if (this is Furtka && this.GetRodzajOgrodzenia().Equals("NOFpionowe", StringComparison.CurrentCultureIgnoreCase))
            {
                return GetRozstawProfiliSodalit();
            }
            return "2";
        }

        #region Wyciecie
        /// <summary>
        /// Fixed quantity unit field.
        /// </summary>
        protected string GetIlosc()
        {
            return "SZ";
        }

        /// <summary>
        /// Cutout code, in priority order: a Typ3 or custom box gives SK; then an intercom other
        /// than Brak or ZestawKlienta gives DO; then a cutout flag of Tak gives SK; otherwise '^^'.
        /// GetWyciecieOpis ignores intercoms, so an element with only an intercom has code DO but
        /// an empty cutout description.
        /// </summary>
        protected string GetWyciecie()
        {
            Wlasciwosc tempWlasciwosc;
            // pole -domofon- lub -wycięcie pod skrzynkę-
            if ((tempWlasciwosc = this.GetWlasciwosc(NazwaWlasciwosciEnum.Skrzynka)) != null)
            {
                if (tempWlasciwosc.WartoscWybrana == WartosciWlasciwosciEnum.Typ3 || tempWlasciwosc.WartoscWybrana == WartosciWlasciwosciEnum.Inna)
                    return "SK";
            }
            if ((tempWlasciwosc = this.GetWlasciwosc(NazwaWlasciwosciEnum.Domofon)) != null)
            {
                if (tempWlasciwosc.WartoscWybrana != WartosciWlasciwosciEnum.Brak && tempWlasciwosc.WartoscWybrana != WartosciWlasciwosciEnum.ZestawKlienta)
                    return "DO";
            }
            if ((tempWlasciwosc = this.GetWlasciwosc(NazwaWlasciwosciEnum.WycieciePodSkrzynke)) != null)
            {
                if (tempWlasciwosc.WartoscWybrana == WartosciWlasciwosciEnum.Tak)
                    return "SK";
            }
            return "^^";
        }

        /// <summary>
        /// Lock and handle description for posesja gates and wickets only; every other case gives
        /// an empty string. Zamek must exist, and so must Klamka, except for sliding gates, which
        /// never describe a handle. With no lock, a wicket writes '[Brak]', but a gate returns
        /// empty at once and drops any handle text. A wicket with no lock and KlamkaKlamka gives
        /// 'Zamek:[Brak][Klamki]'.
        /// </summary>
        protected string GetZamekKlamki()
        {
            string wlasciwoscZamekKlamka = "";

            if (WersjaPosesja == true)
            {
                if (this is Furtka || this is BramaDwuskrzydlowa || this is BramaPrzesuwna)
                {
                    Wlasciwosc zamek;
                    Wlasciwosc klamka;

                    zamek = this.GetWlasciwosc(NazwaWlasciwosciEnum.Zamek);
                    klamka = this.GetWlasciwosc(NazwaWlasciwosciEnum.Klamka);
                    string wlasciwoscZamek = "";
                    string wlasciwoscKlamka = "";

                    if (zamek.WartoscWybrana == WartosciWlasciwosciEnum.Ornamentowy)
                    {
                        wlasciwoscZamek = "[Locinox O]";
                    }
                    else if (zamek.WartoscWybrana == WartosciWlasciwosciEnum.Aluminiowy)
                    {
                        wlasciwoscZamek = "[Locinox P]";
                    }
                    else if (zamek.WartoscWybrana == WartosciWlasciwosciEnum.GNS)
                    {
                        wlasciwoscZamek = "[GNS]";
                    }
                    else if (zamek.WartoscWybrana == WartosciWlasciwosciEnum.FORTYLOCK)
                    {
                        wlasciwoscZamek = "[FORTYLOCK]";
                    }
                    else if (zamek.WartoscWybrana == WartosciWlasciwosciEnum.ZamekLocinox)
                    {
                        wlasciwoscZamek = "[LOCINOX]";
                    }
                    else if (zamek.WartoscWybrana == WartosciWlasciwosciEnum.Brak && !(this is Furtka))
                    {
                        return "";
                    }
                    else if (zamek.WartoscWybrana == WartosciWlasciwosciEnum.Brak && this is Furtka)
                    {
                        wlasciwoscZamek = "[Brak]";
                    }

                    if (this is BramaPrzesuwna)
                    {
                        wlasciwoscKlamka = "";
                    }
                    else if (klamka.WartoscWybrana == WartosciWlasciwosciEnum.KlamkaKlamka)
                    {
                        wlasciwoscKlamka = "[Klamki]";
                    }
                    else if (klamka.WartoscWybrana == WartosciWlasciwosciEnum.KlamkaPochwyt)
                    {
                        wlasciwoscKlamka = "[Klamka-Pochwyt]";
                    }
                    else if (klamka.WartoscWybrana == WartosciWlasciwosciEnum.PochwytPochwyt)
                    {
                        wlasciwoscKlamka = "[Pochwyty]";
                    }
                    else if (klamka.WartoscWybrana == WartosciWlasciwosciEnum.Antaba)
                    {
                        wlasciwoscKlamka = "[Antaba]";
                    }
                    else if (klamka.WartoscWybrana == WartosciWlasciwosciEnum.Antaba1400)
                    {
                        wlasciwoscKlamka = "[Antaba 1400]";
                    }
                    else if (klamka.WartoscWybrana == WartosciWlasciwosciEnum.Antaba800)
                    {
                        wlasciwoscKlamka = "[Antaba 800]";
                    }

                    // The 'Zamek:' label is written even when only the handle part is present.
                    if (wlasciwoscZamek != "" || wlasciwoscKlamka != "")
                    {
                        wlasciwoscZamekKlamka = "Zamek:";
                        if (wlasciwoscZamek != "")
                        {
                            wlasciwoscZamekKlamka = wlasciwoscZamekKlamka + wlasciwoscZamek;
                        }
                        if (wlasciwoscKlamka != "")
                        {
                            wlasciwoscZamekKlamka = wlasciwoscZamekKlamka + wlasciwoscKlamka;
                        }
                    }
                }
            }
            return wlasciwoscZamekKlamka;
        }

        /// <summary>
        /// Cutout description: 'z wycięciem' for a Typ3 or custom box or for a cutout flag of Tak,
        /// otherwise empty. The query builder and the segment code only check whether it is empty.
        /// </summary>
        protected string GetWyciecieOpis()
        {
            Wlasciwosc wlasciwoscWyciecie;

            // pole -domofon- lub -wycięcie pod skrzynkę-
            if ((wlasciwoscWyciecie = this.GetWlasciwosc(NazwaWlasciwosciEnum.Skrzynka)) != null)
            {
                if (wlasciwoscWyciecie.WartoscWybrana == WartosciWlasciwosciEnum.Typ3 || wlasciwoscWyciecie.WartoscWybrana == WartosciWlasciwosciEnum.Inna)
                    return "z wycięciem";
            }
            if ((wlasciwoscWyciecie = this.GetWlasciwosc(NazwaWlasciwosciEnum.WycieciePodSkrzynke)) != null)
            {
                if (wlasciwoscWyciecie.WartoscWybrana == WartosciWlasciwosciEnum.Tak)
                    return "z wycięciem";
            }
            return "";
        }

        #endregion

        /// <summary>
        /// System name for descriptions. Panel segments give 'Panel', and a missing fence type
        /// gives a single space. A prefix containing AL gives 'ALU', checked before the NOF types,
        /// which give 'NOF'; anything else is empty. The prefix comes from the parameterless
        /// GetPrefix overload.
        /// </summary>
        public string GetSystemOpis()
        {
            if (WersjaPosesja == false && this is Przeslo)
                return "Panel";

            Wlasciwosc wlasciwoscRodzajOgrodzenia = this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia);
            if (wlasciwoscRodzajOgrodzenia == null)
                return " ";

            else if (this.GetPrefix().Contains("AL"))
            {
                return "ALU";
            }
            else if (wlasciwoscRodzajOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.NOFpionowe
               || wlasciwoscRodzajOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.NOFpoziome)
            {
                return "NOF";
            }


            return string.Empty;
        }

        /// <summary>
        /// Pattern description from the selected record, in upper case, so a selected Wzor must
        /// have a matching record; a missing Wzor gives a single space. AGAT with a variant above 1
        /// gets the number appended, such as ' 2', and three aluminium patterns get ' ROMBY'.
        /// </summary>
        public string GetWzorOpis()
        {
            Wlasciwosc wlasciwoscWzor;
            string wzor;

            if ((wlasciwoscWzor = this.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor)) == null)
                wzor = " ";
            else
            {
                wzor = wlasciwoscWzor.GetRekordWartoscWlasciwosciWybranej().Wartosc.ToUpper();
            }
            if (wlasciwoscWzor != null && wlasciwoscWzor.WartoscWybrana == WartosciWlasciwosciEnum.AGAT && this.GetNumerWypelnieniaAgat() > 1)
            {
                wzor = string.Format("{0} {1}", wzor, this.GetNumerWypelnieniaAgat());
            }
            else if (wlasciwoscWzor != null && new List<WartosciWlasciwosciEnum>() { WartosciWlasciwosciEnum.MalachitAL140, WartosciWlasciwosciEnum.MalachitAL100, WartosciWlasciwosciEnum.BerylAL }.Contains(wlasciwoscWzor.WartoscWybrana))
            {
                wzor += " ROMBY";
            }
            return wzor;
        }

        /// <summary>
        /// Height, then width, as in 1500x2000, the same order as GetWymiarPolish. Panel segments
        /// parse the height from the enum name, which throws if it is not numeric. Both properties
        /// must exist.
        /// </summary>
        public string GetWymiarOpis()
        {
            double wysokosc;
            if (WersjaPosesja == false && this is Przeslo)
            {
                wysokosc = double.Parse(GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc).WartoscWybrana.ToString().Replace("_", String.Empty));
            }
            else
            {
                wysokosc = GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc).WartoscWybranaDouble;
            }

            return wysokosc.ToString() + "x" + GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc).WartoscWybranaDouble.ToString();
        }

        /// <summary>
        /// Version description, empty for patterns that only come straight. A missing Wersja, or
        /// any value other than the two listed, gives the straight text.
        /// </summary>
        public string GetTypOpis()
        {
            if (this.CzyWzorElementuTylkoTypuProstego())
                return "";

            Wlasciwosc wlasciwoscWersja = this.GetWlasciwosc(NazwaWlasciwosciEnum.Wersja);
            if (wlasciwoscWersja == null)
                return "Typ:[Proste]";
            else if (wlasciwoscWersja.WartoscWybrana == WartosciWlasciwosciEnum.Wypukla)
                return "Typ:[Wypukłe]";
            else if (wlasciwoscWersja.WartoscWybrana == WartosciWlasciwosciEnum.Zamknieta)
                return "Typ:[Zamknięte]";

            return "Typ:[Proste]";
        }

        /// <summary>
        /// Spike description that joins the top and bottom record values, with no separator, inside
        /// 'Grot:[...]'. Brak or a missing property on both gives an empty string.
        /// </summary>
        public string GetGrotOpis()
        {
            Wlasciwosc wlasciwoscWersja;
            string grotGorny;
            string grotDolny;

            if ((wlasciwoscWersja = this.GetWlasciwosc(NazwaWlasciwosciEnum.Groty)) == null || wlasciwoscWersja.WartoscWybrana == WartosciWlasciwosciEnum.Brak)
                grotGorny = "";
            else
                grotGorny = wlasciwoscWersja.GetRekordWartoscWlasciwosciWybranej().Wartosc;

            if ((wlasciwoscWersja = this.GetWlasciwosc(NazwaWlasciwosciEnum.GrotyDolne)) == null || wlasciwoscWersja.WartoscWybrana == WartosciWlasciwosciEnum.Brak)
                grotDolny = "";
            else
                grotDolny = wlasciwoscWersja.GetRekordWartoscWlasciwosciWybranej().Wartosc;

            if (grotGorny == "" && grotDolny == "")
                return "";
            return "Grot:[" + grotGorny + grotDolny + "]";
        }

        /// <summary>
        /// Colour description. RAL9011SM uses a fixed label. Other colours use the record value
        /// with only the first matching finish word re-cased, so a value ending in 'MAT' ends in
        /// 'Mat'. Kolor must exist.
        /// </summary>
        public string GetKolorOpis()
        {

            Wlasciwosc wlasciwoscKolor = this.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor);

            string kolor;
            if (wlasciwoscKolor.WartoscWybrana == WartosciWlasciwosciEnum.RAL9011SM)
            {
                kolor = "RAL 9011 SM 401165";
            }
            else
            {
                kolor = wlasciwoscKolor.GetRekordWartoscWlasciwosciWybranej().Wartosc;

                if (kolor.Contains("POŁYSK"))
                    kolor = kolor.Replace("POŁYSK", "Połysk");
                else if (kolor.Contains("MAT"))
                    kolor = kolor.Replace("MAT", "Mat");
                else if (kolor.Contains("STRUKTURA"))
                    kolor = kolor.Replace("STRUKTURA", "Struktura");
            }
            return "Kolor:[" + kolor + "]";
        }

        /// <summary>
        /// Applies the same text rules to the channel colour, in brackets without a label, and only
        /// when it is set and differs from the main colour.
        /// </summary>
        public string GetKolorCeownikowOpis()
        {
            var wlasciwoscKolor = GetWlasciwosc(NazwaWlasciwosciEnum.Kolor);
            var wlasciwoscKolorCeownikow = GetWlasciwosc(NazwaWlasciwosciEnum.KolorCeownikow);
            if (wlasciwoscKolorCeownikow.WartoscWybrana != WartosciWlasciwosciEnum.Brak && wlasciwoscKolorCeownikow.WartoscWybrana != wlasciwoscKolor.WartoscWybrana)
            {
                string kolor;
                if (wlasciwoscKolorCeownikow.WartoscWybrana == WartosciWlasciwosciEnum.RAL9011SM)
                {
                    kolor = "RAL 9011 SM 401165";
                }
                else
                {
                    kolor = wlasciwoscKolorCeownikow.GetRekordWartoscWlasciwosciWybranej().Wartosc;

                    if (kolor.Contains("POŁYSK"))
                        kolor = kolor.Replace("POŁYSK", "Połysk");
                    else if (kolor.Contains("MAT"))
                        kolor = kolor.Replace("MAT", "Mat");
                    else if (kolor.Contains("STRUKTURA"))
                        kolor = kolor.Replace("STRUKTURA", "Struktura");
                }
                return "[" + kolor + "]";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Industrial fence type code: SO, SP or UN, and '^^' for a missing property or any other
        /// value.
        /// </summary>
        public string GetTypOgrodzeniaPrzemysl()
        {
            Wlasciwosc wlasciwoscRodzajOgrodzenia;
            if ((wlasciwoscRodzajOgrodzenia = this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia)) == null)
                return "^^";

            switch (wlasciwoscRodzajOgrodzenia.WartoscWybrana)
            {
                case WartosciWlasciwosciEnum.Solid:
                    return "SO";
                case WartosciWlasciwosciEnum.Specjal:
                    return "SP";
                case WartosciWlasciwosciEnum.Uniwersalny:
                    return "UN";
                default:
                    return "^^";
            }
        }

        /// <summary>
        /// Industrial filling code. Two filling values share U5, and a missing property or any
        /// other value gives a single '^'.
        /// </summary>
        public string GetWypelnieniaPrzemysl()
        {
            Wlasciwosc wlasciwoscWypelnienie;
            if ((wlasciwoscWypelnienie = this.GetWlasciwosc(NazwaWlasciwosciEnum.Wypelnienie)) == null)
                return "^";

            switch (wlasciwoscWypelnienie.WartoscWybrana)
            {
                case WartosciWlasciwosciEnum.PanelFox:
                    return "F4";
                case WartosciWlasciwosciEnum.PanelFortis:
                    return "F5";
                case WartosciWlasciwosciEnum.Panel2D:
                    return "2D";
                case WartosciWlasciwosciEnum.Panel55:
                case WartosciWlasciwosciEnum.Profil15x15:
                    return "U5";
                case WartosciWlasciwosciEnum.Profil25x25diagonalnie:
                    return "PR";
                default:
                    return "^";
            }
        }

        /// <summary>
        /// Four-character filling variant code padded with '^'; two values share 2W.
        /// </summary>
        public string GetTypWypelnieniaPrzemysl3()
        {
            Wlasciwosc wlasciwosc;
            if ((wlasciwosc = this.GetWlasciwosc(NazwaWlasciwosciEnum.Wypelnienie)) == null)
                return "^^^^";

            switch (wlasciwosc.WartoscWybrana)
            {
                case WartosciWlasciwosciEnum.Fox3W:
                    return "3W^^";
                case WartosciWlasciwosciEnum.Fortis2W:
                case WartosciWlasciwosciEnum.Fox2W:
                    return "2W^^";
                case WartosciWlasciwosciEnum.Fortis4W:
                    return "4W^^";
                case WartosciWlasciwosciEnum.PodwojnieZgrzewane2D:
                    return "2D^^";
                default:
                    return "^^^^";
            }
        }

        /// <summary>
        /// Mesh size code. GetOpisOczko turns 5020 and 5520 into bracket texts, and any other
        /// result into a bare 'Oczko:'.
        /// </summary>
        public string GetOczko()
        {
            Wlasciwosc wlasciwosc;
            if ((wlasciwosc = this.GetWlasciwosc(NazwaWlasciwosciEnum.Wypelnienie)) == null)
                return "^^^^";

            switch (wlasciwosc.WartoscWybrana)
            {
                case WartosciWlasciwosciEnum.Fortis2W:
                case WartosciWlasciwosciEnum.Fortis4W:
                case WartosciWlasciwosciEnum.Fox2W:
                case WartosciWlasciwosciEnum.Fox3W:
                case WartosciWlasciwosciEnum.PodwojnieZgrzewane2D:
                    return "5020";
                case WartosciWlasciwosciEnum.FortisSpecjal:
                case WartosciWlasciwosciEnum.FoxSpecjal:
                    return "5520";
                default:
                    return "^^^^";
            }
        }

        /// <summary>
        /// Two-character field. With a steel post, it is the first two characters of the post's
        /// section name after removing underscores, so _60x40x125 gives 60. Without a steel post,
        /// it is KO for anchors or LS for the three dovetail strip values of this element's own
        /// Zawiasy. Anything else is padded to '^^'.
        /// </summary>
        protected string GetPrzekrojListwaKotwa(Element elSlup)
        {
            string wartosc = string.Empty;
            if (elSlup != null && elSlup is SlupStalowy)
            {
                WartosciWlasciwosciEnum wartoscPrzekroj = elSlup.GetWartoscWybrana(NazwaWlasciwosciEnum.Przekroj);
                if (wartoscPrzekroj != WartosciWlasciwosciEnum.Brak)
                    wartosc = wartoscPrzekroj.ToString().Replace("_", string.Empty).Substring(0, 2);
            }
            else
            {
                var wartoscZawias = GetWartoscWybrana(NazwaWlasciwosciEnum.Zawiasy);
                if (wartoscZawias == WartosciWlasciwosciEnum.Kotwy)
                    wartosc = "KO";
                else if (wartoscZawias == WartosciWlasciwosciEnum.ListwaJaskolczyOgonWindows ||
                    wartoscZawias == WartosciWlasciwosciEnum.ListwaJaskolczyOgon ||
                    wartoscZawias == WartosciWlasciwosciEnum.ListwaJaskolczyOgon2)
                    wartosc = "LS";
            }
            return wartosc.PadLeft(2, '^');
        }

        /// <summary>
        /// Post cap code D0, D1 or D2, or D4 for LED. Other caps and non-steel posts give an empty
        /// string, with no padding.
        /// </summary>
        protected string GetDaszekSlupa(Element elSlup)
        {
            string wartosc = string.Empty;
            if (elSlup != null && elSlup is SlupStalowy)
            {
                switch (elSlup.GetWartoscWybrana(NazwaWlasciwosciEnum.Daszek))
                {
                    case WartosciWlasciwosciEnum.D0Zaslepka:
                        wartosc = "D0";
                        break;
                    case WartosciWlasciwosciEnum.D1Kula:
                        wartosc = "D1";
                        break;
                    case WartosciWlasciwosciEnum.D2Koperta:
                        wartosc = "D2";
                        break;
                    case WartosciWlasciwosciEnum.LED:
                        wartosc = "D4";
                        break;
                    default:
                        break;
                }
            }
            return wartosc;
        }

        /// <summary>
        /// S for any closer, '^' for none or a missing property.
        /// </summary>
        protected string GetSamozamykcza()
        {
            if (this.GetWartoscWybrana(NazwaWlasciwosciEnum.Samozamykacz) != WartosciWlasciwosciEnum.Brak)
                return "S";
            else
                return "^";
        }

        /// <summary>
        /// Hinge description for gates and wickets. The two closer values checked first force the
        /// closer-ready text; otherwise Zawiasy180 gives 180 degrees and anything else 90 degrees.
        /// Other elements get empty text.
        /// </summary>
        protected string GetZawiasy180Opis(Element el)
        {
            if (el is Furtka || el is BramaDwuskrzydlowa)
            {
                Wlasciwosc tmp = el.GetWlasciwosc(NazwaWlasciwosciEnum.Samozamykacz);
                if (tmp != null)
                {
                    if (tmp.WartoscWybrana == WartosciWlasciwosciEnum.Mammoth || tmp.WartoscWybrana == WartosciWlasciwosciEnum.Tiger)
                        return "Zawiasy:[Pod samozamykacz]";
                }
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.TypMontazu) == WartosciWlasciwosciEnum.Zawiasy180)
                    return "Zawiasy:[180 stopni]";
                else
                    return "Zawiasy:[90 stopni]";
            }
            return "";
        }

        /// <summary>
        /// Mounting description. Zawiasy90 gives [Stopy] unless a welded hinge is set, which gives
        /// [Brak]; channel strips give [Listwy] and glued hinges [Kotwy]; Zawiasy180 and other
        /// values give empty text. TypMontazu must exist for gates and wickets.
        /// </summary>
        protected string GetMontazZawiasowOpis(Element el)
        {
            if (el is Furtka || el is BramaDwuskrzydlowa)
            {
                Wlasciwosc tmp = el.GetWlasciwosc(NazwaWlasciwosciEnum.TypMontazu);
                if (tmp.WartoscWybrana == WartosciWlasciwosciEnum.Zawiasy90)
                {
                    if (el.GetWlasciwosc(NazwaWlasciwosciEnum.ZawiasWspawany) != null)
                    {
                        if (el.GetWlasciwosc(NazwaWlasciwosciEnum.ZawiasWspawany).WartoscWybrana == WartosciWlasciwosciEnum.Tak)
                            return "[Brak]";
                    }
                    return "[Stopy]";
                }
                else if (tmp.WartoscWybrana == WartosciWlasciwosciEnum.ListwaCeownikowa)
                    return "[Listwy]";
                else if (tmp.WartoscWybrana == WartosciWlasciwosciEnum.ZawiasyWklejane)
                    return "[Kotwy]";
            }
            return "";
        }

        /// <summary>
        /// L for channel-strip mounting, S for any other value, including a missing property.
        /// </summary>
        protected string GetMontazSodalit()
        {
            if (this.GetWartoscWybrana(NazwaWlasciwosciEnum.TypMontazu) == WartosciWlasciwosciEnum.ListwaCeownikowa)
                return "L";
            else
                return "S";
        }

        /// <summary>
        /// Industrial hinge text, decided by whether the Zawiasy enum name contains 180; Zawiasy
        /// must exist.
        /// </summary>
        protected string GetZawiasyOpisPrzemyslowe(Element el)
        {
            if (el is Furtka || el is BramaDwuskrzydlowa)
            {
                if (el.GetWlasciwosc(NazwaWlasciwosciEnum.Zawiasy).WartoscWybrana.ToString().Contains("180"))
                    return "Zawiasy:[180 stopni]";
                else
                    return "Zawiasy:[90 stopni]";
            }
            return "";
        }

        /// <summary>
        /// Industrial mounting text, chosen by substrings of the lower-cased Zawiasy name: 'listwa'
        /// first, then 'kotwy', then any name without 180 counts as hinge feet. A name containing
        /// 180 gives empty text.
        /// </summary>
        protected string GetMontazOpisPrzemyslowe(Element el)
        {
            if (el is Furtka || el is BramaDwuskrzydlowa)
            {
                Wlasciwosc tmp = el.GetWlasciwosc(NazwaWlasciwosciEnum.Zawiasy);
                if (tmp.WartoscWybrana.ToString().ToLower().Contains("listwa"))
                    return "Montaż:[Listwy ceownikowe]";
                else if (tmp.WartoscWybrana.ToString().ToLower().Contains("kotwy"))
                    return "Montaż:[Kotwy wklejane]";
                else if (!tmp.WartoscWybrana.ToString().Contains("180"))
                    return "Montaż:[Stopy zawiasowe]";
            }
            return "";
        }

        /// <summary>
        /// True for patterns offered only straight: the NOFpoziome fence type, or OPAL, Jaspis or
        /// Rubin2. False when there is no Wzor. RodzajOgrodzenia must exist whenever Wzor does.
        /// </summary>
        private bool CzyWzorElementuTylkoTypuProstego()
        {
            Wlasciwosc wlasciwoscWzor;
            Wlasciwosc wlasciwoscRodzaj = this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia);
            if ((wlasciwoscWzor = this.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor)) == null)
                return false;

            if (wlasciwoscRodzaj.WartoscWybrana == WartosciWlasciwosciEnum.NOFpoziome
                || wlasciwoscWzor.WartoscWybrana == WartosciWlasciwosciEnum.OPAL
                || wlasciwoscWzor.WartoscWybrana == WartosciWlasciwosciEnum.Jaspis
                || wlasciwoscWzor.WartoscWybrana == WartosciWlasciwosciEnum.Rubin2)
                return true;

            return false;
        }

        protected string GetOpisOczko()
        {
            string wartoscOczko = GetOczko();
            string opisOczko = "";

            if (wartoscOczko == "5020")
            {
                opisOczko = "[50x200]";
            }
            else if (wartoscOczko == "5520")
            {
                opisOczko = "[55x200]";
            }
            return "Oczko:" + opisOczko;
        }


        #endregion

        #region Zamówienie przemysłowe
        /// <summary>
        /// Industrial counterpart of GetWykonczenie. It has the same galvanised branch with the
        /// steel 60x40x125 exception, but returns bracket text, and an empty string instead of a
        /// letter for other colours.
        /// </summary>
        protected string GetOpcjeWykonczenie() //zamówienie Przemysłowe
        {
            if (this.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor).WartoscWybrana == WartosciWlasciwosciEnum.Ocynk)
            {
                if (this is SlupStalowy && this.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj).WartoscWybrana == WartosciWlasciwosciEnum._60x40x125)
                {
                    return "[Galfan]";
                }
                else
                {
                    return "[Ocynk Ogniowy]";
                }


            }
            return "";
        }

        /// <summary>
        /// Panel colour description; galvanised gives no colour part. Only POŁYSK and MAT are
        /// re-cased here, whereas GetKolorOpis also re-cases STRUKTURA.
        /// </summary>
        protected string GetKolorOpisPanelowe()
        {
            string kolor = "";
            Wlasciwosc wlasciwoscKolor = this.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor);
            if (wlasciwoscKolor.WartoscWybrana != WartosciWlasciwosciEnum.Ocynk)
                kolor = wlasciwoscKolor.GetRekordWartoscWlasciwosciWybranej().Wartosc;

            if (kolor.Contains("POŁYSK"))
                kolor = kolor.Replace("POŁYSK", "Połysk");
            else if (kolor.Contains("MAT"))
                kolor = kolor.Replace("MAT", "Mat");

            if (kolor != "")
                return "Kolor:[" + kolor + "]";
            else return "";

        }

        /// <summary>
        /// Wypelnienie must exist; its design-office text is placed in brackets.
        /// </summary>
        protected string GetWypelnieniePaneloweOpis()
        {
            Wlasciwosc wlasciwosc = this.GetWlasciwosc(NazwaWlasciwosciEnum.Wypelnienie);
            return "Wypełnienie:[" + wlasciwosc.WartoscWybranaBiuroProjektowe + "]";
        }
        #endregion
    }
}
