/*
 * Builds the order code and the readable order description for a wicket gate element, and the
 * database filters used to look up its post extension and post cross-section. GetKodForZamowienie
 * and GetOpisForZamowienie each pick one of three branches: aluminium when GetPrefix contains
 * "AL", then the residential variant when WersjaPosesja is set, and otherwise a third variant
 * built from the panel helpers. The code is built by appending inherited getters and local helpers
 * in a fixed order with "_" separators. The SystemUniwersalny fence type also encodes and
 * describes the neighbouring posts passed in as elLewy and elPrawy. GetPrefix reads the active
 * segment of the shared project, so the chosen branch depends on project state as well as on this
 * element.
 */
using TelmeRo.WlasciwosciClasses;
using System;
using System.Collections.Generic;

namespace TelmeRo.ProjectClasses.Elementy
{
    public class Furtka : ElementNieSlup
    {
        /// <summary>
        /// Base symbol shared by every prefix variant: "F" for steel, "AL_F" for aluminium, and "F"
        /// followed by the inherited prefixPanelowe for panels.
        /// </summary>
        private static readonly string prefix = "F";
        /// <summary>
        /// Segments are appended in a fixed order, so changing the order of any step changes the
        /// code. For example, the aluminium branch starts "AFUA_", then adds the fence type, "_",
        /// height, "_", width, "_", and the direction, handling and "S" letters.
        /// </summary>
        public override string GetKodForZamowienie(Element elLewy, Element elPrawy)
        {
            string result = string.Empty;

            // Read once here and compared three times in the residential branch: for the shape
            // suffix, the post segment and the closing segment.
            Wlasciwosc rodzajOgrodzenia = GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia);

            // The aluminium test comes first, so an "AL" prefix from the active project segment
            // wins even when WersjaPosesja is true.
            if (GetPrefix().Contains("AL"))
            {
                //TA_TK_{1}_{8}.DAT
                //TA
                result += "A";

                //TK
                result += "FU";

                //{1} rodzaj
                result += "A";

                //Razem wszystko wypełnienie
                result += "_";
                // Brak is passed in place of SystemUniwersalny, so the aluminium code never takes
                // the universal fence type form.
                result += GetTypOgrodzenia(WartosciWlasciwosciEnum.Brak);

                //Wysokość
                result += "_";
                result += GetWysokosc();

                //Długość
                result += "_";
                result += GetSzerokosc();

                //Kierunek 1
                result += "_";
                // Direction, handling and the fixed "S" are written with no separator between
                // them. For example, LPO with electric handling gives "L", "P", "E", "S" = "LPES".
                result += GetKierunek1();
                //Kierunek 2
                result += GetKierunek2();
                //Obsługa
                result += GetObsluga();
                //Nietypowość
                result += GetNietypowosc();

                //Kolor
                result += "_";
                result += GetKolor1();
                //Kolor
                result += GetKolor2();

                //Kolor Ceowników
                result += "_";
                result += GetKolorCeownikow1();
                //Kolor Ceowników
                result += GetKolorCeownikow2();

                //Rozstaw profili
                result += GetRozstawProfiliAL();

                // Montaz Sodalit od wersji 1.7.65
                result += GetMontazSodalit();

                // Samozamykacze od wersji 1.7.65
                result += GetSamozamykcza();
            }
            else if (WersjaPosesja)
            {
                //TA_TK_{1}_{8}.DAT
                //TA
                result += GetSystem();

                //TK
                result += "FU";

                //Typ wykończenia P lub C
                result += GetWykonczenie();



                //{8}
                //Razem wszystko wypełnienie
                result += "_";
                // For the universal system the fixed "R" follows the shape letters; other fence
                // types end this segment with the shape.
                if (rodzajOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    result += GetTypOgrodzenia(WartosciWlasciwosciEnum.SystemUniwersalny);
                    result += GetKsztalt();
                    //Furtka nie jest Nietypowa tylko typowa koncepcja uniwersalnej.
                    result += "R";
                }
                else
                {
                    result += GetTypOgrodzenia(WartosciWlasciwosciEnum.Brak);
                    result += GetKsztalt();
                }

                //Wysokość
                result += "_";
                result += GetWysokosc();

                //Długość
                result += "_";
                result += GetSzerokosc();


                // Only the universal system adds a post segment, built from both neighbours by
                // GetSlupyKodUniwersalne.
                if (rodzajOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    result += "_";
                    result += GetSlupyKodUniwersalne(elLewy, elPrawy);
                }

                //Koeitne (Groty)
                result += "_";
                // The "_" just before this test is always written. Finials add their code and a
                // second "_" only for NOFpionowe with a pattern other than KWARC. In every other
                // case the direction letters follow the single "_" directly.
                if (rodzajOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.NOFpionowe
                   && GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) != WartosciWlasciwosciEnum.KWARC)
                {
                    result += GetGroty();
                    result += "_";
                }

                //Kierunek 1
                result += GetKierunek1();
                //Kierunek 2
                result += GetKierunek2();
                //Obsługa
                result += GetObsluga();
                //Nietypowość
                result += GetNietypowosc();

                //Kolor
                result += "_";
                result += GetKolor1();
                //Kolor
                result += GetKolor2();

                //Kolor Ceowników
                result += "_";
                result += GetKolorCeownikow1();
                //Kolor Ceowników
                result += GetKolorCeownikow2();
                // Non-universal codes end with the supplementary code read from the database,
                // while the universal code ends with the fixed "^^^".
                if (rodzajOgrodzenia.WartoscWybrana != WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    result += GetKodUzupelniajacyCSVFromDB();
                }
                else
                {
                    result += "^^^";
                }
            }
            else
            {
                //TA_TK_{1}_{8}.DAT
                //TA
                result += GetSystem();

                //TK
                result += "FU";

                //Typ wykończenia P lub C
                result += GetWykonczenie();


                //Razem wszystko wypełnienie
                result += "_";
                // The type and filling helpers are written back to back with no separator, forming
                // one segment.
                result += GetTypOgrodzeniaPrzemysl();
                result += GetWypelnieniaPrzemysl();

                //Wysokość
                result += "_";
                result += GetWysokosc();

                //Długość
                result += "_";
                result += GetSzerokosc();

                //Kierunek 1
                result += "_";
                result += GetKierunek1();
                //Kierunek 2
                result += GetKierunek2();
                //Obsługa
                result += GetObsluga();
                //Nietypowość
                result += GetNietypowosc();

                //Kolor
                result += "_";
                result += GetKolor1();
                //Kolor
                result += GetKolor2();
                // Quantity and cut-out segments appear only in this third branch; the other two
                // end with colour codes.
                result += "_";
                result += GetIlosc();

                result += "_";
                result += GetWyciecie();
            }
            return result;
        }

        /// <summary>
        /// Returns two characters per side. "16", "86" and "66" stand for the 100, 80 and 60 mm
        /// cross-sections, and "^^" is used where there is no neighbour or where the post is shared
        /// with a gate. A cross-section outside these cases leaves that side empty. A non-null
        /// neighbour must be a SlupStalowy, or the cast throws InvalidCastException.
        /// </summary>
        private string GetSlupyKodUniwersalne(Element elLewy, Element elPrawy)
        {
            string slupPrawy = "";
            string slupLewy = "";

            if (elLewy == null)
            {
                slupLewy = "^^";
            }
            else
            {
                // The left neighbour is also skipped when a wicket stands to its left; the
                // right-hand test below checks only the two gate types.
                if (((SlupStalowy)elLewy).CzyZLewejStronyBramaPrzesuwnaSlupNajazdowy() || ((SlupStalowy)elLewy).CzyZLewejStronyBramaDwuskrzydlowa()
                    || ((SlupStalowy)elLewy).CzyZLewejStronyFurtka())
                {
                    slupLewy = "^^";
                }
                else
                {
                    switch (elLewy.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj).WartoscWybrana)
                    {
                        case WartosciWlasciwosciEnum._100x100x2:
                        case WartosciWlasciwosciEnum._100x100x3:
                            slupLewy = "16";
                            break;
                        case WartosciWlasciwosciEnum._80x80x2:
                        case WartosciWlasciwosciEnum._80x80x3:
                            slupLewy = "86";
                            break;
                        case WartosciWlasciwosciEnum._60x60x2:
                            slupLewy = "66";
                            break;
                    }
                }
            }

            if (elPrawy == null)
            {
                slupPrawy = "^^";
            }
            else
            {
                if (((SlupStalowy)elPrawy).CzyZPrawejStronyBramaPrzesuwnaSlupNajazdowy() ||
                    ((SlupStalowy)elPrawy).CzyZPrawejStronyBramaDwuskrzydlowa())
                {
                    slupPrawy = "^^";
                }
                else
                {
                    switch (elPrawy.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj).WartoscWybrana)
                    {
                        case WartosciWlasciwosciEnum._100x100x2:
                        case WartosciWlasciwosciEnum._100x100x3:
                            slupPrawy = "16";
                            break;
                        case WartosciWlasciwosciEnum._80x80x2:
                        case WartosciWlasciwosciEnum._80x80x3:
                            slupPrawy = "86";
                            break;
                        case WartosciWlasciwosciEnum._60x60x2:
                            slupPrawy = "66";
                            break;
                    }
                }
            }

            // When the left side is "^^", the right side goes first, so a real post code leads the
            // result. For example, no left neighbour and an 80x80x3 right post give "86" + "^^" =
            // "86^^", and no neighbours give "^^^^".
            if (slupLewy == "^^")
            {
                return slupPrawy + slupLewy;
            }
            else
            {
                return slupLewy + slupPrawy;
            }
        }

        /// <summary>
        /// The universal system always gives "U". Otherwise LPO and LUL give "L", and every other
        /// direction, including PPO, PUL and an unset value, gives "P".
        /// </summary>
        private string GetKierunek1()
        {
            if (GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                return "U";
            }
            WartosciWlasciwosciEnum wartosciWlasciwosciEnum = GetWlasciwosc(NazwaWlasciwosciEnum.KierunekOtwierania).WartoscWybrana;

            if (wartosciWlasciwosciEnum == WartosciWlasciwosciEnum.LPO || wartosciWlasciwosciEnum == WartosciWlasciwosciEnum.LUL)
            {
                return "L";
            }
            else
            {
                return "P";
            }
        }
        /// <summary>
        /// The universal system always gives "U". Otherwise LPO and PPO give "P", and every other
        /// direction gives "U". For example, PUL gives "P" from GetKierunek1 and "U" here.
        /// </summary>
        private string GetKierunek2()
        {
            if (GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                return "U";
            }
            WartosciWlasciwosciEnum wartosciWlasciwosciEnum = GetWlasciwosc(NazwaWlasciwosciEnum.KierunekOtwierania).WartoscWybrana;

            if (wartosciWlasciwosciEnum == WartosciWlasciwosciEnum.LPO || wartosciWlasciwosciEnum == WartosciWlasciwosciEnum.PPO)
            {
                return "P";
            }
            else
            {
                return "U";
            }
        }

        /// <summary>
        /// The universal system is always "R". Otherwise any handling other than Reczna, including
        /// an unset one, gives "E".
        /// </summary>
        private string GetObsluga()
        {
            if (GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                return "R";
            }
            if (GetWlasciwosc(NazwaWlasciwosciEnum.SposobOtwierania).WartoscWybrana != WartosciWlasciwosciEnum.Reczna)
            {
                return "E";
            }
            else
            {
                return "R";
            }
        }
        /// <summary>
        /// Constant letter that fills its slot in all three code variants.
        /// </summary>
        private string GetNietypowosc()
        {
            return "S";
        }

        /// <summary>
        /// Collects description fragments, drops the empty ones and joins the rest with single
        /// spaces. Because of this, helpers can return "" to leave an option out without producing
        /// double spaces. The "|" and "Opcje:" entries divide the main part from the options.
        /// </summary>
        public override string GetOpisForZamowienie(Element elLewy, Element elPrawy)
        {
            Wlasciwosc rodzajOgrodzenia = GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia);
            List<string> opis = new List<string>();

            if (GetPrefix().Contains("AL"))
            {
                opis.Add(GetSystemOpis());

                opis.Add("furtka");

                opis.Add(GetWzorOpis());
                opis.Add(GetWymiarOpis());
                opis.Add(GetWyciecieOpis()); //wycięcia pionowe i płatwia not front od wersji 1.7.43
                opis.Add("|");
                opis.Add("Opcje:");
                opis.Add(GetKierunekOpis());
                opis.Add(GetObslugaOpis());
                opis.Add(GetZamekKlamki());
                // Hinge type and hinge mounting are joined with no space, as are the two colour
                // texts below.
                opis.Add(GetZawiasy180Opis(this) + GetMontazZawiasowOpis(this));
                opis.Add(GetKolorOpis() + GetKolorCeownikowOpis());
            }
            else if (WersjaPosesja)
            {
                opis.Add(GetSystemOpis());
                if (rodzajOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    opis.Add("Furtka");
                    opis.Add("UNIWERSALNA");
                    // For the universal system the post kit code from GetSlupkiKod takes the place
                    // of the pattern text.
                    opis.Add(GetSlupkiKod(elLewy, elPrawy));
                }
                else
                {
                    opis.Add("furtka");
                    opis.Add(GetWzorOpis());
                }
                opis.Add(GetWymiarOpis());
                opis.Add(GetWyciecieOpis()); //wycięcia pionowe i płatwia not front od wersji 1.7.43
                opis.Add("|");
                opis.Add("Opcje:");
                if (rodzajOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    opis.Add("Wypełnienie:[Profil]");
                    opis.Add(GetSlupyOpis(elLewy, elPrawy));
                    opis.Add("Kierunek:[Uniwersalna]");
                    opis.Add(GetObslugaOpis(true));
                    opis.Add(GetKolorOpis() + GetKolorCeownikowOpis());
                }
                else
                {
                    // KWARC hides the type text here, but finials are listed for any NOFpionowe
                    // pattern, unlike in the order code, which also excludes KWARC.
                    if (GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) != WartosciWlasciwosciEnum.KWARC)
                    {
                        opis.Add(GetTypOpis());
                    }
                    if (rodzajOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.NOFpionowe)
                    {
                        opis.Add(GetGrotOpis());
                    }
                    opis.Add(GetKierunekOpis());
                    opis.Add(GetObslugaOpis());
                    opis.Add(GetZamekKlamki());
                    opis.Add(GetZawiasy180Opis(this) + GetMontazZawiasowOpis(this));
                    opis.Add(GetKolorOpis() + GetKolorCeownikowOpis());
                }
            }
            else
            {
                opis.Add("Furtka");
                // The third branch names the fence type from the property's report text in place
                // of a system and pattern description.
                opis.Add(GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).GetWartoscWybranaForReport(true));

                opis.Add(GetWymiarOpis());

                opis.Add("|");
                opis.Add("Opcje:");
                opis.Add(GetOpcjeWykonczenie());
                opis.Add(GetKierunekOpis());
                opis.Add(GetObslugaOpis());
                opis.Add(GetZawiasyOpisPrzemyslowe(this));
                opis.Add(GetMontazOpisPrzemyslowe(this));
                opis.Add(GetKolorOpisPanelowe());
            }

            // Removes empty fragments, for example the "" that GetObslugaOpis returns for manual
            // handling outside the residential variant.
            opis.RemoveAll(x => x == "");

            return String.Join(" ", opis.ToArray());
        }

        /// <summary>
        /// Returns a kit code ending in "/2" or "/1", or "" when nothing matches. Cross-sections
        /// are compared as enum values, so 80x80x2 on the left and 80x80x3 on the right count as
        /// different. That pair goes to the "/1" branch and gives "F-U80/1". A non-null neighbour
        /// must be a SlupStalowy, or the cast throws.
        /// </summary>
        private string GetSlupkiKod(Element elLewy, Element elPrawy)
        {
            Wlasciwosc przekrojLewy = null;
            Wlasciwosc przekrojPrawy = null;
            if (elLewy != null)
            {
                przekrojLewy = elLewy.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj);
            }
            if (elPrawy != null)
            {
                przekrojPrawy = elPrawy.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj);
            }

            // The "/2" codes need a real post on both sides that is not shared with a gate and has
            // the same cross-section as the other. Anything else falls to the "/1" branch, which
            // reads the left cross-section, or the right one when there is no left neighbour.
            if (elLewy != null
                && !((SlupStalowy)elLewy).CzyZLewejStronyBramaPrzesuwnaSlupNajazdowy()
                && !((SlupStalowy)elLewy).CzyZLewejStronyBramaDwuskrzydlowa()
                && !((SlupStalowy)elLewy).CzyZLewejStronyFurtka()
                 && elPrawy != null
                && !((SlupStalowy)elPrawy).CzyZPrawejStronyBramaPrzesuwnaSlupNajazdowy()
                && !((SlupStalowy)elPrawy).CzyZPrawejStronyBramaDwuskrzydlowa()
                 && przekrojLewy.WartoscWybrana == przekrojPrawy.WartoscWybrana)
            {
                // Both sides are equal here, so reading the left cross-section is enough.
                switch (przekrojLewy.WartoscWybrana)
                {

                    case WartosciWlasciwosciEnum._100x100x2:
                    case WartosciWlasciwosciEnum._100x100x3:
                        return "F-U100/2";
                    case WartosciWlasciwosciEnum._80x80x2:
                    case WartosciWlasciwosciEnum._80x80x3:
                        return "F-U80/2";
                    case WartosciWlasciwosciEnum._60x60x2:
                        return "F-U60/2";
                }
            }
            else
            {
                // przekrojLewy is null here when elLewy is null, so the right cross-section is
                // read instead; with no neighbour on either side nothing matches.
                if (przekrojLewy == null)
                {
                    przekrojLewy = przekrojPrawy;
                }
                // The nullable switch lets the case where neither neighbour exists fall through to
                // the empty result.
                switch (przekrojLewy != null ? przekrojLewy.WartoscWybrana : (WartosciWlasciwosciEnum?)null)
                {

                    case WartosciWlasciwosciEnum._100x100x2:
                    case WartosciWlasciwosciEnum._100x100x3:
                        return "F-U100/1";
                    case WartosciWlasciwosciEnum._80x80x2:
                    case WartosciWlasciwosciEnum._80x80x3:
                        return "F-U80/1";
                    case WartosciWlasciwosciEnum._60x60x2:
                        return "F-U60/1";


                }
            }

            // Reached when the cross-section is missing or matches none of the listed sizes.
            return "";
        }

        /// <summary>
        /// Maps the four opening directions to text. Any other value still returns "Kierunek:[]",
        /// which is not empty, so RemoveAll keeps it.
        /// </summary>
        private string GetKierunekOpis()
        {
            string opis = "";
            WartosciWlasciwosciEnum wartosciWlasciwosciEnum = GetWlasciwosc(NazwaWlasciwosciEnum.KierunekOtwierania).WartoscWybrana;

            if (wartosciWlasciwosciEnum == WartosciWlasciwosciEnum.LPO)
            {
                opis = "Lewa na posesję";
            }
            else if (wartosciWlasciwosciEnum == WartosciWlasciwosciEnum.LUL)
            {
                opis = "Lewa na ulicę";
            }
            else if (wartosciWlasciwosciEnum == WartosciWlasciwosciEnum.PPO)
            {
                opis = "Prawa na posesję";
            }
            else if (wartosciWlasciwosciEnum == WartosciWlasciwosciEnum.PUL)
            {
                opis = "Prawa na ulicę";
            }
            else
            {
                opis = "";
            }
            return ("Kierunek:[X]").Replace("X", opis);
        }
        /// <summary>
        /// WersjaPosesja decides the form here, not the prefix, so the aluminium description also
        /// uses it. In the residential form the universal system is always "Ręczna", and other
        /// types show the selected record's text. The other form returns text only for
        /// Elektrozaczep; otherwise it returns "", which the caller drops.
        /// </summary>
        private string GetObslugaOpis(bool uniwersalny = false)
        {
            Wlasciwosc obsluga = GetWlasciwosc(NazwaWlasciwosciEnum.SposobOtwierania);
            if (WersjaPosesja)
            {
                if (uniwersalny)
                {
                    return ("Obsługa:[Ręczna]");
                }
                else
                {
                    return ("Obsługa:[" + obsluga.GetRekordWartoscWlasciwosciWybranej().Wartosc + "]");
                }
            }
            else
            {
                if (obsluga.WartoscWybrana == WartosciWlasciwosciEnum.Elektrozaczep)
                {
                    return "z elektrozaczepem";
                }
                else
                {
                    return "";
                }
            }
        }
        /// <summary>
        /// Uses the same neighbour rules as GetSlupyKodUniwersalne, but with bracketed sizes and ""
        /// in place of "^^". Equal sizes give one "Słupy:" entry, for example
        /// "Słupy:[80x80][Zaślepka D6]". When one side is empty, the size found is shown under
        /// "Słup lewy" and the right side as "[Brak]". Two different non-empty sizes reach the
        /// final return and give "".
        /// </summary>
        private string GetSlupyOpis(Element elLewy, Element elPrawy)
        {
            string slupPrawy = "";
            string slupLewy = "";

            if (elLewy == null)
            {
                slupLewy = "";
            }
            else
            {
                if (((SlupStalowy)elLewy).CzyZLewejStronyBramaPrzesuwnaSlupNajazdowy() || ((SlupStalowy)elLewy).CzyZLewejStronyBramaDwuskrzydlowa() || ((SlupStalowy)elLewy).CzyZLewejStronyFurtka())
                {
                    slupLewy = "";
                }
                else
                {
                    switch (elLewy.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj).WartoscWybrana)
                    {
                        case WartosciWlasciwosciEnum._100x100x2:
                        case WartosciWlasciwosciEnum._100x100x3:
                            slupLewy = "[100x100]";
                            break;
                        case WartosciWlasciwosciEnum._80x80x2:
                        case WartosciWlasciwosciEnum._80x80x3:
                            slupLewy = "[80x80]";
                            break;
                        case WartosciWlasciwosciEnum._60x60x2:
                            slupLewy = "[60x60]";
                            break;
                    }
                }
            }

            if (elPrawy == null)
            {
                slupPrawy = "";
            }
            else
            {
                if (((SlupStalowy)elPrawy).CzyZPrawejStronyBramaPrzesuwnaSlupNajazdowy() || ((SlupStalowy)elPrawy).CzyZPrawejStronyBramaDwuskrzydlowa())
                {
                    slupPrawy = "";
                }
                else
                {
                    switch (elPrawy.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj).WartoscWybrana)
                    {
                        case WartosciWlasciwosciEnum._100x100x2:
                        case WartosciWlasciwosciEnum._100x100x3:
                            slupPrawy = "[100x100]";
                            break;
                        case WartosciWlasciwosciEnum._80x80x2:
                        case WartosciWlasciwosciEnum._80x80x3:
                            slupPrawy = "[80x80]";
                            break;
                        case WartosciWlasciwosciEnum._60x60x2:
                            slupPrawy = "[60x60]";
                            break;
                    }
                }
            }

            // Two empty sides also compare equal, which is why the inner test returns "" before
            // any text is built.
            if (slupPrawy == slupLewy)
            {
                if (slupPrawy == "")
                {
                    return "";
                }
                else
                {
                    return ("Słupy:" + slupPrawy + "[Zaślepka D6]");
                }
            }
            else
            {
                if (slupPrawy == "")
                {
                    return ("Słup lewy:" + slupLewy + "[Zaślepka D6] Słup prawy:[Brak]");
                }
                else if (slupLewy == "")
                {
                    return ("Słup lewy:" + slupPrawy + "[Zaślepka D6] Słup prawy:[Brak]");
                }
                return "";
            }
        }

        /// <summary>
        /// Decides by checking whether the enum member's name contains "listwa", so a renamed
        /// member changes the result.
        /// </summary>
        private string GetCzyNaSlupach()
        {
            if (GetWlasciwosc(NazwaWlasciwosciEnum.Zawiasy).WartoscWybrana.ToString().Contains("listwa"))
            {
                return "na listwach";
            }
            else
            {
                return "na słupach";
            }
        }


        /// <summary>
        /// Leaves WersjaPosesja at its default; the overload below sets it.
        /// </summary>
        public Furtka()
        {
        }

        public Furtka(bool wersjaPosesja)
        {
            WersjaPosesja = wersjaPosesja;
        }

        /// <summary>
        /// Hides the base static method with the same signature. Only the
        /// residential/non-residential choice is made here; there is no aluminium form.
        /// </summary>
        public static new string GetPrefixStatic(bool wersjaPosesja)
        {
            if (!wersjaPosesja)
            {
                return prefix + prefixPanelowe;
            }
            return prefix;
        }
        /// <summary>
        /// Values not listed fall back to the plain "F".
        /// </summary>
        public static new string GetPrefixStatic(SystemOgrodzen systemOgrodzen)
        {
            switch (systemOgrodzen)
            {
                case SystemOgrodzen.Stal:
                    return prefix;

                case SystemOgrodzen.Aluminium:
                    return "AL_" + prefix;

                case SystemOgrodzen.Panele:
                    return prefix + prefixPanelowe;

            }
            return prefix;
        }

        /// <summary>
        /// Builds the same result as the static bool overload, but through the virtual slot, so
        /// code holding a base-typed reference reaches it.
        /// </summary>
        public override string GetPrefix(bool wersjaPosesja)
        {
            if (!wersjaPosesja)
            {
                return prefix + prefixPanelowe;
            }
            return prefix;
        }

        /// <summary>
        /// Reads the active segment of the shared project outline. With no active segment it uses
        /// Panele, so the result is "F" + prefixPanelowe. GetKodForZamowienie and
        /// GetOpisForZamowienie depend on this result to select the aluminium branch.
        /// </summary>
        public override string GetPrefix()
        {
            SystemOgrodzen systemOgrodzen = ProjektService.projekt.obrys.GetAktywnyOdcinek() == null ? SystemOgrodzen.Panele : ProjektService.projekt.obrys.GetAktywnyOdcinek().SystemOgrodzen;
            switch (systemOgrodzen)
            {
                case SystemOgrodzen.Stal:
                    return prefix;
                case SystemOgrodzen.Aluminium:
                    return "AL_" + prefix;
                case SystemOgrodzen.Panele:
                    return prefix + prefixPanelowe;
            }
            return prefix;
        }

        /// <summary>
        /// Builds filter fragments for the post extension lookup. Symbol and height range are
        /// always included: a row matches when wysokosc_od &lt;= Wysokosc &lt;= wysokosc_do. The
        /// universal system adds only the fence type. The residential variant adds the pattern and
        /// a width range, and the other variant adds the fence type and filling.
        /// </summary>
        public override double NaddatekDlugosciWkopaniaSlupaWZiemie()
        {
            List<string> where = new List<string>();

            if (GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                where.Add(string.Format(@"symbol_elementu='{0}'", GetPrefix()));
                where.Add(string.Format(@"wysokosc_od<={0}", Wysokosc));
                where.Add(string.Format(@"wysokosc_do>={0}", Wysokosc));
                where.Add(string.Format(@"Rodzaj_ogrodzenia='{0}'", GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia).ToString()));
            }
            else
            {
                where.Add(string.Format(@"symbol_elementu='{0}'", GetPrefix()));
                where.Add(string.Format(@"wysokosc_od<={0}", Wysokosc));
                where.Add(string.Format(@"wysokosc_do>={0}", Wysokosc));
                if (WersjaPosesja)
                {
                    where.Add(string.Format(@"wypelnienie='{0}'", GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor).ToString()));
                    where.Add(string.Format(@"szerokosc_od<={0}", GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc).ToString()));
                    where.Add(string.Format(@"szerokosc_do>={0}", GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc).ToString()));

                }
                else
                {
                    where.Add(string.Format(@"Rodzaj_ogrodzenia='{0}'", GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia).ToString()));
                    where.Add(string.Format(@"wypelnienie='{0}'", GetWartoscWybrana(NazwaWlasciwosciEnum.Wypelnienie).ToString()));
                }
            }

            // The fragment list is passed unchanged to the shared database helper on
            // ElementNieSlup.
            return ElementNieSlup.GetWydluzenieSlupaFromDB(where);
        }

        /// <summary>
        /// Symbol, fence type, height range and width range are always filtered. The residential
        /// variant also filters wypelnienie, using the Wzor value rather than the Wypelnienie
        /// property used by the other variant in the extension lookup.
        /// </summary>
        public override PrzekrojSlupa PrzekrojSlupaZBazyDanych()
        {
            List<string> where = new List<string> {
                string.Format(@"symbol_elementu='{0}'", GetPrefix()),
                string.Format(@"Rodzaj_ogrodzenia='{0}'", GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia).ToString()),
                string.Format(@"wysokosc_od<={0}", Wysokosc),
                string.Format(@"wysokosc_do>={0}", Wysokosc),
                string.Format(@"szerokosc_od<={0}", GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc).ToString()),
                string.Format(@"szerokosc_do>={0}", GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc).ToString()) };

            if (WersjaPosesja)
            {
                where.Add("wypelnienie='" + GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor).ToString() + "'");
            }

            return ElementNieSlup.GetPrzekrojSlupaFromDB(where);
        }

        public override string GetPolishName()
        {
            return "Furtka";
        }
    }
}
