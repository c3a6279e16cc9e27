/*
 * Models one configurable property of an element. Its metadata and candidate values come from a
 * DataRow and a DataTable of value rows. It keeps the chosen value as an enum for list properties,
 * a double for range properties or text for text properties. Value records carry a
 * WarunekSpelniony flag, and most lookups consider only records whose condition holds, so the
 * selected value reads as Brak when none qualify. Initialisation and check methods pick or clamp
 * the selection against the satisfied records, and each correction is appended to the shared
 * static listaNapraw, whose growth drives the recursive re-checking of dependent properties
 * through the owning Element.
 */
using TelmeRo.ProjectClasses.Elementy;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;

namespace TelmeRo.WlasciwosciClasses {
  public class Wlasciwosc {
    #region props&fields
    public int LP { get; set; }
    public string Nazwa { get; set; }
    public bool IsEnabled { get; set; } = true;
    [XmlElement]
    public NazwaWlasciwosciEnum NazwaAplikacyjna { get; set; }
    public string IdWarstwyJezykowej { get; set; }
    [XmlIgnore]
    public string NazwaWarstwaJezykowa { get; set; } // wyliczeniowy, nieindywidualny dla konkretnej wlasciwosci. sluzy do wyswietlenia
    [XmlElement]
    public TypWlasciwosci Typ { get; set; }
    [XmlIgnore]
    public List<WartosciWlasciwosci> listaWartosci;
    [XmlElement]
    public string WartoscDomyslna { get; set; }
    [XmlElement]
    WartosciWlasciwosciEnum wartoscWybrana_;
    [XmlElement]
    public WartosciWlasciwosciEnum WartoscWybrana {
      // For Przekroj the stored value is returned as is; for any other property the stored value
      // is masked as Brak when there is no list or no record with a satisfied condition, but the
      // stored value itself is kept and comes back once a condition holds again.
      get {
        // dzieki takiemu obejsciu troche sie uproscily ify w GetPodprzekrojeList() i nazw plikow draw... w ES500
        if (this.NazwaAplikacyjna == NazwaWlasciwosciEnum.Przekroj)
          return wartoscWybrana_;

        if (listaWartosci == null)
          return WartosciWlasciwosciEnum.Brak;
        else if (!listaWartosci.Where(r => r.WarunekSpelniony).Any())
          return WartosciWlasciwosciEnum.Brak;
        else
          return wartoscWybrana_;
      }
      set {
        wartoscWybrana_ = value;
      }
    }
    [XmlElement]
    public string WartoscWybranaBiuroProjektowe { get; set; }
    [XmlElement]
    public string WartoscWybranaTekst { get; set; } = string.Empty;
    [XmlElement]
    public double WartoscWybranaDouble = -10000;
    [XmlIgnore]
    public int Widoczna = 1;
    [XmlIgnore]
    public int WidocznaWstaw = 1;
    #endregion
    #region konstruktory
    public Wlasciwosc() { }
    /// <summary>
    /// A null row yields an empty, non-null value list and default metadata. Otherwise the property
    /// row is parsed first, then the value rows, and only then is the selection reset to Brak, so
    /// WartoscWybranaBiuroProjektowe is derived against the loaded list.
    /// </summary>
    public Wlasciwosc(DataRow row, DataTable dtWartosci) {
      listaWartosci = new List<WartosciWlasciwosci>();
      if (row == null)
        return;

      ParseRekordWlasciwosci(row);
      ParseRekordyWlasciwosci(dtWartosci);
      SetWartoscWybranaLancuch(WartosciWlasciwosciEnum.Brak);
    }
    private void ParseRekordWlasciwosci(DataRow row) {
      if (int.TryParse(row["LP"].ToString(), out int result1))
        LP = result1;
      Nazwa = row["nazwa"].ToString();
      // Enum.Parse throws when the column text is not a NazwaWlasciwosciEnum name, so the whole
      // constructor fails on such a row.
      NazwaAplikacyjna = (NazwaWlasciwosciEnum)Enum.Parse(typeof(NazwaWlasciwosciEnum), row["Nazwaaplikacyjna"].ToString());
      IdWarstwyJezykowej = row["IdWarstwyJezykowej"].ToString();
      // Type codes 1, 2 and 3 map to list, range and text, and any other code gives Brak; DataRow
      // column lookup ignores case, so idtyp and idTyp address the same column.
      if (row["idtyp"].ToString() == "1")
        Typ = TypWlasciwosci.Lancuch;
      else if (row["idtyp"].ToString() == "2")
        Typ = TypWlasciwosci.Zakres;
      else if (row["idTyp"].ToString() == "3")
        Typ = TypWlasciwosci.WartoscTekstowa;
      else
        Typ = TypWlasciwosci.Brak;
      if (int.TryParse(row["widoczna"].ToString(), out int result2))
        Widoczna = result2;
      if (int.TryParse(row["widocznaWstaw"].ToString(), out int result3))
        WidocznaWstaw = result3;
      WartoscDomyslna = row["WartoscDomyslna"].ToString();
    }
    /// <summary>
    /// Sets the enum selection and mirrors the matching record's Wartosc into
    /// WartoscWybranaBiuroProjektowe; the lookup reads the masking getter and works only for list
    /// properties, so other types, or a selection with no matching record, leave the mirror empty.
    /// </summary>
    public void SetWartoscWybranaLancuch(WartosciWlasciwosciEnum wartosc) {
      WartoscWybrana = wartosc;
      WartosciWlasciwosci wartoscWlasciwosciWybranej = this.GetRekordWartoscWlasciwosciWybranej();
      if (wartoscWlasciwosciWybranej != null)
        this.WartoscWybranaBiuroProjektowe = wartoscWlasciwosciWybranej.Wartosc;
      else
        WartoscWybranaBiuroProjektowe = string.Empty;
    }
    public bool SprawdzCzyDanaWartoscMaWarunekSpelniony(WartosciWlasciwosciEnum wartosc) {
      return listaWartosci != null ? listaWartosci.Find(r => r.NazwaAplikacyjna == wartosc).WarunekSpelniony : false;
    }
    /// <summary>
    /// Stores the default text but refreshes WartoscWybranaBiuroProjektowe from the currently
    /// selected record, not from the default.
    /// </summary>
    public void SetWartoscDomyslna(string wartosc) {
      WartoscDomyslna = wartosc.ToString();
      WartosciWlasciwosci wartoscWlasciwosciWybranej = this.GetRekordWartoscWlasciwosciWybranej();
      if (wartoscWlasciwosciWybranej != null)
        this.WartoscWybranaBiuroProjektowe = wartoscWlasciwosciWybranej.Wartosc;
      else
        WartoscWybranaBiuroProjektowe = string.Empty;
    }
    private void ParseRekordyWlasciwosci(DataTable dt) {
      listaWartosci = new List<WartosciWlasciwosci>();
      if (dt == null)
        return;
      foreach (DataRow row in dt?.Rows)
        listaWartosci.Add(new WartosciWlasciwosci(row));
      // Sorting here makes First() in later lookups pick the lowest-LP satisfied record.
      SortByLP();
    }
    #endregion

    public void SortByLP() {
      if (listaWartosci != null) {
        listaWartosci = listaWartosci.OrderBy(r => r.LP).ToList();
      }
    }

    public override string ToString() {
      // Range and text properties both print the double here, not WartoscWybranaTekst.
      return NazwaAplikacyjna.ToString() + "   " + ((this.Typ == TypWlasciwosci.Lancuch) ? this.WartoscWybrana.ToString() : this.WartoscWybranaDouble.ToString());
    }
    public Wlasciwosc Copy() {
      // MemberwiseClone copies value fields and shares strings; only the value list is rebuilt
      // from per-record copies so the copy's records can change independently, and a null source
      // list becomes an empty list in the copy.
      Wlasciwosc wlasciwosc = (Wlasciwosc)this.MemberwiseClone();
      wlasciwosc.listaWartosci = new List<WartosciWlasciwosci>();
      if (listaWartosci != null) {
        foreach (var wartosc in listaWartosci) {
          wlasciwosc.listaWartosci.Add(wartosc.Copy());
        }
      }
      return wlasciwosc;
    }

    public WartosciWlasciwosci GetWartoscPojedynczaForZakres() {
      if (listaWartosci != null && listaWartosci.Count > 0) {
        IEnumerable<WartosciWlasciwosci> listaSpelnionych = listaWartosci.Where(r => r.WarunekSpelniony);

        if (listaSpelnionych.Any()) {
          return listaSpelnionych.First();
        }
      }
      return null;
    }

    /// <summary>
    /// Keys are record enum names and values their display strings, for satisfied records only; an
    /// exception such as a null list or a repeated name is swallowed, and the entries gathered so
    /// far are returned.
    /// </summary>
    public Dictionary<WartosciWlasciwosciEnum, string> GetWartoscForCombo() {
      // stworzenie listy z napisami do comboboxa
      var lista = new Dictionary<WartosciWlasciwosciEnum, string>();
      {
        try {
          foreach (var rekord in listaWartosci) {
            if (rekord.WarunekSpelniony)
              lista.Add(rekord.NazwaAplikacyjna, rekord.GetStringToDisplay());
          }
          return lista;
        }
        catch { return lista; }
      }
    }
    public string GetStringToDisplay() {
      if (!string.IsNullOrEmpty(NazwaWarstwaJezykowa))
        return NazwaWarstwaJezykowa;
      else return Nazwa.ToString();
    }
    public bool CzyJestWartoscWybrana() {
      return (this.WartoscWybrana != WartosciWlasciwosciEnum.Brak);
    }

    public bool CzyJestWartoscWybranaDouble() {
      // Returns false for the -10000 sentinel; otherwise the result comes from re-parsing the
      // value's own string form.
      if (this.WartoscWybranaDouble == -10000)
        return false;
      return Double.TryParse(this.WartoscWybranaDouble.ToString(), out double res);
    }

    public double GetWartoscWybranaDouble() {
      return this.WartoscWybranaDouble;
    }
    public string GetWartoscWybranaAsString() {
      if (this.Typ == TypWlasciwosci.Lancuch)
        return this.WartoscWybrana.ToString();
      if (this.Typ == TypWlasciwosci.Zakres)
        return this.WartoscWybranaDouble.ToString();
      if (this.Typ == TypWlasciwosci.WartoscTekstowa)
        return this.WartoscWybranaTekst.ToString();
      return string.Empty;
    }

    public bool IsWartoscDomyslnaDouble() {
      var res = Double.TryParse(this.WartoscDomyslna, out double d);
      return res;
    }
    public double GetWartoscDomyslnaDouble() {
      // A non-numeric or empty default yields 0, because TryParse sets the out value to 0 on
      // failure.
      Double.TryParse(this.WartoscDomyslna, out double d);
      return d;
    }
    public bool IsWartoscDomyslna() {
      return !string.IsNullOrEmpty(this.WartoscDomyslna);
    }
    public string GetWartoscDomyslnaString() {
      return this.WartoscDomyslna;
    }
    /// <summary>
    /// Display text comes from the default record only when that record exists and its condition
    /// holds; otherwise the result is empty.
    /// </summary>
    public string GetStringWartoscDomyslnaToDisplay() {
      if (IsWartoscDomyslna()) {
        var wartoscDomyslna = GetRekordWartoscWlasciwosciDomyslnej();
        if (wartoscDomyslna != null)
          return wartoscDomyslna.GetStringToDisplay();
      }
      return string.Empty;
    }
    public string GetStringWartoscWybranaToDisplay() {
      if (CzyJestWartoscWybrana()) {
        var wartoscWybrana = GetRekordWartoscWlasciwosciWybranej();
        if (wartoscWybrana != null)
          return wartoscWybrana.GetStringToDisplay();
      }
      return string.Empty;
    }
    /// <summary>
    /// Text properties are left unchanged; range ones take the numeric default (0 if it does not
    /// parse), list ones the default record's enum or Brak.
    /// </summary>
    public void SetWartoscDomyslnaToWybrana() {
      if (this.Typ == TypWlasciwosci.Zakres) {
        this.WartoscWybranaDouble = GetWartoscDomyslnaDouble();
      }
      else if (this.Typ == TypWlasciwosci.Lancuch) {
        SetWartoscWybranaLancuch(this.GetEnumWartoscDomyslna());
      }
    }
    public WartosciWlasciwosciEnum GetEnumWartoscDomyslna() {
      if (IsWartoscDomyslna()) {
        var wartoscDomyslna = GetRekordWartoscWlasciwosciDomyslnej();
        if (wartoscDomyslna != null && wartoscDomyslna.WarunekSpelniony) {
          return wartoscDomyslna.NazwaAplikacyjna;
        }
      }
      return WartosciWlasciwosciEnum.Brak;
    }

    /// <summary>
    /// The default text is matched first against record enum names and then against their Wartosc
    /// text; the first pass with any name match decides, and if none of its matches is satisfied
    /// the result is null without trying the other pass. Example: default "X" naming an unsatisfied
    /// record returns null even when another record's Wartosc is "X".
    /// </summary>
    public WartosciWlasciwosci GetRekordWartoscWlasciwosciDomyslnej() {
      if (Typ == TypWlasciwosci.Lancuch && IsWartoscDomyslna()) {
        var res = listaWartosci.Where(r => r.NazwaAplikacyjna.ToString().Equals(this.WartoscDomyslna));
        if (res.Any()) {
          return res.Where(t => t.WarunekSpelniony).FirstOrDefault();
        }
        res = listaWartosci.Where(r => r.Wartosc.Equals(this.WartoscDomyslna));
        if (res.Any()) {
          return res.Where(t => t.WarunekSpelniony).FirstOrDefault();
        }
      }
      return null;
    }
    public WartosciWlasciwosci GetRekordWartoscWlasciwosciWybranej() {
      if (Typ == TypWlasciwosci.Lancuch && listaWartosci != null) {
        // Matches by name only, without a condition check; the masking getter already turns the
        // selection into Brak when no record is satisfied.
        var res = listaWartosci.Where(r => r.NazwaAplikacyjna.Equals(this.WartoscWybrana));
        if (res.Any()) {
          return res.First();
        }
      }
      return null;
    }
    /// <summary>
    /// Gathers the property names that every record's condition depends on, with duplicates
    /// removed.
    /// </summary>
    public List<NazwaWlasciwosciEnum> GetListaZbiorczaPotrzebnychWartosciDoWarunku() {
      List<NazwaWlasciwosciEnum> lista = new List<NazwaWlasciwosciEnum>();
      foreach (var row in listaWartosci) {
        lista.AddRange(row.GetListaPotrzebnychWartosciDoWarunku());
      }
      return lista.Distinct().ToList();
    }

    /// <summary>
    /// sprawdza czy zawsze ma wybrana wartosc
    /// </summary>
    public void InicjujDomyslnymi() {
      // Only fills an empty selection. A range property without a number takes the numeric
      // default, or else, except for Szerokosc, the lower bound of the first satisfied record, or
      // of the first record when none is satisfied. A list property at Brak takes the default
      // record or the first satisfied record.
      if (this.Typ == TypWlasciwosci.Zakres && !CzyJestWartoscWybranaDouble()) {
        if (IsWartoscDomyslnaDouble()) {
          WartoscWybranaDouble = GetWartoscDomyslnaDouble();
        }
        else if (listaWartosci.Count > 0 && NazwaAplikacyjna != NazwaWlasciwosciEnum.Szerokosc) {
          // som tak przydomyslil sobie, nie wiem jak to ma byc, ale chodzi o to ze jak domyslna wybrana jest powiedzmy woda, a ty wybrales dodatkowo korytarz, to zeby zostala w wodzie ta wysokosc(jesli zakres pokrywa ten sam przedzial)
          WartosciWlasciwosci znajdywanaWlasciowsc = listaWartosci.Find(r => r.WarunekSpelniony);
          if (znajdywanaWlasciowsc != null) {
            this.WartoscWybranaDouble = znajdywanaWlasciowsc.ZakresOd;
          }
          else {
            this.WartoscWybranaDouble = listaWartosci.First().ZakresOd;
          }
        }
      }
      else if (this.Typ == TypWlasciwosci.Lancuch && this.WartoscWybrana == WartosciWlasciwosciEnum.Brak) {
        // A non-empty default that resolves to Brak leaves the selection at Brak; the
        // first-satisfied fallback applies only when no default text is set.
        if (this.IsWartoscDomyslna()) {
          SetWartoscWybranaLancuch(GetEnumWartoscDomyslna());
        }
        else {
          var res = listaWartosci.Where(r => r.WarunekSpelniony);
          if (res.Any()) {
            SetWartoscWybranaLancuch(res.First().NazwaAplikacyjna);
          }
        }
      }
    }

    public bool HasListaWartosci() {
      return this.listaWartosci != null && this.listaWartosci.Count > 0;
    }

    /// <summary>
    /// Range values are rounded to two places and 0 is shown as "-". A range property with no
    /// satisfied record, or a list selection without a satisfied matching record, also gives "-".
    /// For a list record with a language id, the Polish text is the application resource named PL_
    /// plus that id; otherwise the record's language-layer name is used.
    /// </summary>
    public string GetWartoscWybranaForReport(bool wersjaPolska = false) {
      if (this.Typ == TypWlasciwosci.Zakres) {
        if (listaWartosci.Where(r => r.WarunekSpelniony).Any()) {
          // Example: 2.4567 becomes 2.46, while 0.004 rounds to 0 and prints as "-".
          double res = Math.Round(this.GetWartoscWybranaDouble(), 2);
          if (res == 0)
            return "-";
          else
            return res.ToString();
        }
      }
      else if (this.Typ == TypWlasciwosci.WartoscTekstowa) {
        return this.WartoscWybranaTekst;
      }
      else {
        var res = listaWartosci.Where(r => r.NazwaAplikacyjna.Equals(this.WartoscWybrana) && r.WarunekSpelniony);
        if (res.Any()) {
          WartosciWlasciwosci wartosc = res.First();
          if (string.IsNullOrEmpty(wartosc.IdWarstwyJezykowej))
            return wartosc.Wartosc;
          else
            if (wersjaPolska)
            return System.Windows.Application.Current.FindResource("PL_" + wartosc.IdWarstwyJezykowej) as string;
          else return wartosc.NazwaWarstwaJezykowa;
        }
      }
      return "-";
    }

    public void ResetWartoscWybranaDouble() {
      WartoscWybranaDouble = -10000;
    }

    /// <summary>
    /// Removes only the first record with that name; nothing happens when none matches.
    /// </summary>
    public void RemoveWartoscWlasciwosci(WartosciWlasciwosciEnum nazwa) {
      var res = listaWartosci.Where(r => r.NazwaAplikacyjna.Equals(nazwa));
      if (res.Any()) {
        listaWartosci.Remove(res.First());
      }
    }

    /// <summary>
    /// Unlike CheckWartoscWybrana, this always overwrites the selection, with the first satisfied
    /// record or Brak, and adds nothing to listaNapraw.
    /// </summary>
    public void SetWartoscWybranaFromListaWartosci() {
      var res = listaWartosci.Where(r => r.WarunekSpelniony);
      if (res.Any()) {
        WartoscWybrana = res.First().NazwaAplikacyjna;
      }
      else {
        WartoscWybrana = WartosciWlasciwosciEnum.Brak;
      }
    }

    /// <summary>
    /// When the current selection is not among the satisfied records, it moves to the first
    /// satisfied one (lowest LP) and the change is logged in listaNapraw; with no satisfied record
    /// nothing changes.
    /// </summary>
    public void CheckWartoscWybrana() {
      if (this.Typ == TypWlasciwosci.Lancuch) {
        var res = listaWartosci.Where(r => r.WarunekSpelniony);
        if (res.Any() && res.ToList().Where(r => r.NazwaAplikacyjna.Equals(WartoscWybrana)).Any() == false) {
          WartoscWybrana = res.First().NazwaAplikacyjna;
          listaNapraw.Add(res.First().NazwaAplikacyjna);
        }
      }
    }

    public void CheckWartoscWybranaDouble() {
      // Applies to every non-list type with a set number. The value is valid if its integer
      // truncation lies within any satisfied record's ZakresOd..ZakresDo. Otherwise it is clamped
      // to the first satisfied record's bounds and logged, unless that record's Wartosc text
      // contains the value's string form. Example: bounds 100..200 and 250.7 truncate to 250,
      // which is out of range, so the value becomes 200. With no satisfied record, a positive
      // value is reset to 0.
      if (this.Typ != TypWlasciwosci.Lancuch && WartoscWybranaDouble != -10000) {
        var res = listaWartosci.Where(r => r.WarunekSpelniony);

        if (res.Any()) {
          if (!res.ToList().Where(r => r.ZakresOd <= (int)WartoscWybranaDouble && r.ZakresDo >= (int)WartoscWybranaDouble).Any()) {
            if (res.First().Wartosc.Contains(WartoscWybranaDouble.ToString())) {
              return;
            }
            else if (WartoscWybranaDouble < res.First().ZakresOd) {
              WartoscWybranaDouble = res.First().ZakresOd;
            }
            else if (WartoscWybranaDouble > res.First().ZakresDo) {
              WartoscWybranaDouble = res.First().ZakresDo;
            }
            listaNapraw.Add(res.First().NazwaAplikacyjna);
          }
        }
        else if (WartoscWybranaDouble > 0) {
          WartoscWybranaDouble = 0;
        }
      }
    }

    /// <summary>
    /// Midpoint of the first satisfied record's range, e.g. 100..200 gives 150; list properties, or
    /// no satisfied record, give 0.
    /// </summary>
    public double GetWartoscWybranaDoubleSrednia() {
      if (this.Typ != TypWlasciwosci.Lancuch) {
        var res = listaWartosci.Where(r => r.WarunekSpelniony);

        if (res.Any()) {
          double wartoscOd = res.First().ZakresOd;
          double wartoscDo = res.First().ZakresDo;
          return (wartoscOd + wartoscDo) / 2;
        }
      }
      return 0;
    }

    public void SetWartDomyslPrzekrSlupBramPrzes(PrzekrojSlupa domyslnyPrzekroj) {
      this.SetWartoscDomyslna(domyslnyPrzekroj.ToString());
    }
    /// <summary>
    /// An empty default gives null; otherwise the stored text, which the setter above writes from
    /// PrzekrojSlupa.ToString, is handed to the PrzekrojSlupa string constructor.
    /// </summary>
    public PrzekrojSlupa GetWartDomyslPrzekrSlupBramPrzes() {
      string przekrojStr = this.GetWartoscDomyslnaString();
      if (przekrojStr == "")
        return null;
      return new PrzekrojSlupa(przekrojStr);
    }
    /// <summary>
    /// Shared by all instances as a growing log of corrections; callers compare its Count before
    /// and after a check to detect that something was repaired, and nothing in this class clears
    /// it.
    /// </summary>
    public static List<object> listaNapraw = new List<object>();
    public void SprawdzPoprawnoscWlasciwosciIZaleznychOdNiej(Element el) {
      // Records the count, re-evaluates this property through the element, and only if that added
      // a correction and the details-window flag is set walks the properties that depend on this
      // one. Each dependent is re-evaluated and, if the log grew, checked recursively; ile is not
      // refreshed inside the loop, so once one dependent adds a correction, every later dependent
      // also recurses.
      int ile = WlasciwosciClasses.Wlasciwosc.listaNapraw.Count;
      var listaWlasciwosciZaleznychOdOdiesc = el.PrzypiszZaleznosci();
      el.FastWayWarunekSpelniony(this.NazwaAplikacyjna, true, false);
      if (ile < WlasciwosciClasses.Wlasciwosc.listaNapraw.Count &&
          Controls.WlasciwosciCtrl.CzyOknoSzczegoly) { // napravilo sie wiec sprawdzamy czy ona jest juz dobra i czy warunki sie przetwarzaja
        ile = WlasciwosciClasses.Wlasciwosc.listaNapraw.Count;
        if (listaWlasciwosciZaleznychOdOdiesc.ContainsKey(this.NazwaAplikacyjna)) {
          foreach (var war in listaWlasciwosciZaleznychOdOdiesc[this.NazwaAplikacyjna]) {
            if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny &&
              new List<NazwaWlasciwosciEnum>() { NazwaWlasciwosciEnum.Szerokosc }.Contains(war)) { // nie mam pomyslu na lepsze rozwiazanie, teraz oczywiscie szerokosc nic nie wyrownuje, choc sie natwrwala a ona jest rozkladowka
              continue;
            }
            if (war == NazwaWlasciwosciEnum.IloscCeownikow) { // takie male obejscie 
              continue; //co prawda to prowadzi do nieprecyzyjnosci, bo wtedy trzeba recznie zmodyfikowac ilosc ceownikow gdy trzeba po zmianie np. szerokosci
            }
            el.FastWayWarunekSpelniony(war, true, false);
            if (ile < WlasciwosciClasses.Wlasciwosc.listaNapraw.Count) {
              //jezeli wprowadzili poprawke dodajemy wlasciwosc  do sprawdzenia 
              el.GetWlasciwosc(war).SprawdzPoprawnoscWlasciwosciIZaleznychOdNiej(el);
            }
          }
        }
      }

    }


    public string GetWartoscWybranaBiuroProjektowe() {
      var prawidlowoscKoloru = this;
      // Colour properties set to RAL9011SM return a fixed catalogue string; every other case
      // returns the value mirrored from the selected record.
      if (prawidlowoscKoloru != null
          && (prawidlowoscKoloru.NazwaAplikacyjna == NazwaWlasciwosciEnum.Kolor
          || prawidlowoscKoloru.NazwaAplikacyjna == NazwaWlasciwosciEnum.KolorCeownikow)) {
        if (prawidlowoscKoloru.WartoscWybrana == WartosciWlasciwosciEnum.RAL9011SM) {
          return "RAL 9011 SM 401165";
        }
      }

      return prawidlowoscKoloru.WartoscWybranaBiuroProjektowe;
    }
  }
}
