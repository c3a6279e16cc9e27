/*
 * Builds the order code and the human-readable order description for a steel fence post, and
 * computes its minimum and maximum lengths and how far it rises above the fence. The post's kind
 * comes from the elements on its left and right and from fence-system properties.
 * GetKodForZamowienie and GetOpisForZamowienie each first derive a posesja flag from the
 * neighbours, then join segments produced by small private helpers; RodzajSlupaZeWzgleduNaSasiada
 * classifies the post as P, N, B, F or W for both. Many members read the shared
 * ProjektService.projekt.obrys outline to find this post's segment and neighbours, so they expect
 * the post to already sit in that outline. The static length methods choose between a foot-mounted
 * and a buried calculation; the buried one first looks up fixed values for SystemUniwersalny
 * neighbours, otherwise sums neighbour heights and elevation differences, then rounds up.
 */
using ObleTix;
using TelmeRo.WlasciwosciClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using PrzekrojSlupa = TelmeRo.WlasciwosciClasses.PrzekrojSlupa;

namespace TelmeRo.ProjectClasses.Elementy
{
    /// <summary>
    /// Steel post between neighbouring elements. WersjaPosesja, inherited from the base, selects
    /// the posesja variant (prefix "S", codes starting U or N) or the panel variant (prefix with
    /// Element.prefixPanelowe, codes starting PSL or MS), while an Aluminium active segment takes
    /// precedence over both when building codes.
    /// </summary>
    public class SlupStalowy : ElementSlup
    {
        /// <summary>
        /// Works in three steps: three neighbour checks that may assign posesja, a choice of layout
        /// (aluminium prefix first, then WersjaPosesja, else the panel line), and a concatenation
        /// of segments separated by '_', with '^' filling positions that carry no value. The
        /// neighbour arguments are also passed to RodzajSlupaZeWzgleduNaSasiada and
        /// SprawczCzyJestUniwersalny, so the code depends on them as well as on this post's own
        /// properties.
        /// </summary>
        public override string GetKodForZamowienie(Element elLewy, Element elPrawy)
        {
            string _kod = string.Empty;
            // posesja marks a post in a SystemUniwersalny run. The first two checks call
            // SprawczCzyJestUniwersalny with the same arguments, so when both match they agree;
            // the third check can only raise the flag to true.
            bool posesja = false;
            // First case: each side is empty, a Przeslo or a SlupMurowany, and the inner test
            // demands at least one Przeslo. A post between two masonry posts, or with no
            // neighbours, is left to the third case.
            if (elLewy == null || elLewy is Przeslo || elLewy is SlupMurowany)
            {
                if (elPrawy == null || elPrawy is Przeslo || elPrawy is SlupMurowany)
                {
                    if ((elPrawy != null && !(elPrawy is SlupMurowany)) || (elLewy != null && !(elLewy is SlupMurowany)))
                    {
                        posesja = SprawczCzyJestUniwersalny(elLewy, elPrawy);
                    }
                }
            }
            // Second case: sides may be empty, a Przeslo, or a BramaPrzesuwna opening P on the
            // left or L on the right, the directions RodzajSlupaZeWzgleduNaSasiada treats as a
            // plain P side; at least one side must be present.
            if (elLewy == null || (elLewy is BramaPrzesuwna && elLewy.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.P) || elLewy is Przeslo)
            {
                if (elPrawy == null || (elPrawy is BramaPrzesuwna && elPrawy.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.L) || elPrawy is Przeslo)
                {
                    if (elPrawy != null || elLewy != null)
                    {
                        posesja = SprawczCzyJestUniwersalny(elLewy, elPrawy);
                    }
                }
            }
            // Third case: with no non-masonry neighbour there is no element property to read, so
            // the RodzajOgrodzenia default of the outline segment holding this post decides; it
            // can set posesja to true but never clears it.
            if (elLewy == null || (elLewy is SlupMurowany))
            {
                if (elPrawy == null || (elPrawy is SlupMurowany))
                {
                    // A null or empty segment key means the post was not found on any segment, and
                    // posesja then keeps the value from the earlier checks.
                    string odcinek = ProjektService.projekt.obrys.GetOdcinekPoElemencie(this);
                    if (odcinek != null
                        && odcinek != "")
                    {
                        Wlasciwosc wlRodzajeOgrodzenia = ProjektService.projekt.obrys[odcinek].wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia, "");
                        if (wlRodzajeOgrodzenia != null)
                        {
                            if (wlRodzajeOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                            {
                                posesja = true;
                            }
                        }
                    }
                }
            }

            // Tested before WersjaPosesja, so while the active segment is Aluminium (GetPrefix
            // then returns "AL_S") every post gets this layout whatever its WersjaPosesja. The
            // layout is "AS", the kind letter, "A_^^", mounting, height, section with wall, cap
            // with LED colour, two colours and a database suffix, joined by '_'.
            if (GetPrefix().Contains("AL"))
            {
                _kod += "A";
                _kod += "S";
                _kod += RodzajSlupaZeWzgleduNaSasiada(elLewy, elPrawy); //P - Przęsłowy, N - Najazwowy, B - do Bramy, F - do Furtki
                _kod += "A"; //Aluminium
                _kod += "_"; //Separator
                _kod += "^"; //wykonczenie ^(znak dowolny)	
                _kod += "^"; //wykonczenie ^(znak dowolny)	
                _kod += GetStopaMontazowa(); //S - pod stopę, Z - pod zabetonowanie lub pod grunt
                _kod += "_"; //Separator		
                _kod += GetWysokosc();
                _kod += "_"; //Separator				
                _kod += GetPrzekroj();
                _kod += GetGruboscScianki();
                _kod += "_"; //Separator							
                _kod += GetDaszek();
                _kod += GetKolorLED();
                _kod += "_"; //Separator			
                _kod += GetKolor1();
                _kod += GetKolor2();
                _kod += "_"; //Separator						
                _kod += GetKodUzupelniajacyCSVFromDB(true);
            }
            else if (WersjaPosesja)
            {
                // First letter is U for a post in a SystemUniwersalny run and N otherwise.
                if (posesja)
                    _kod += "U";
                else
                    _kod += "N";
                _kod += "S";
                // When both neighbours count as SystemUniwersalny, the combined kind W is written
                // as B; otherwise W passes through unchanged in the else branch.
                if (SprawczCzyJestUniwersalny(elLewy, elPrawy))
                {
                    string rodzaj_slupa = RodzajSlupaZeWzgleduNaSasiada(elLewy, elPrawy);
                    if (rodzaj_slupa == "W") rodzaj_slupa = "B"; //W - bramowo furtkowy
                    _kod += rodzaj_slupa; //P - Przęsłowy, N - Najazwowy, B - do Bramy, F - do Furtki
                }
                else
                    _kod += RodzajSlupaZeWzgleduNaSasiada(elLewy, elPrawy); //P - Przęsłowy, N - Najazwowy, B - do Bramy, F - do Furtki
                _kod += GetWykonczenie(); //^(znak dowolny) - zwykłe, P - Pochewka, S - Surowy
                _kod += "_"; //Separator
                _kod += "^"; //wykonczenie ^(znak dowolny)	
                _kod += "^"; //wykonczenie ^(znak dowolny)	
                _kod += GetStopaMontazowa(); //S - pod stopę, Z - pod zabetonowanie lub pod grunt
                _kod += "_"; //Separator		
                _kod += GetWysokosc();
                _kod += "_"; //Separator				
                _kod += GetPrzekroj();
                _kod += GetGruboscScianki();
                _kod += "_"; //Separator							
                _kod += GetDaszek();
                _kod += GetKolorLED();
                _kod += "_"; //Separator			
                _kod += GetKolor1();
                _kod += GetKolor2();
                _kod += "_"; //Separator						
                // Universal posts end with a fixed "^^^" instead of the database-derived suffix,
                // and GetOpisForZamowienie likewise leaves out the foot description for them.
                if (!posesja)
                {
                    _kod += GetKodUzupelniajacyCSVFromDB(false);
                }
                else
                {
                    _kod += "^^^";
                }
            }
            else
            {
                // Panel line: a post of kind P (at least one neighbour and no gate or wicket
                // beside it) uses the "PSL" layout with "UN" after the finish, panel-specific
                // section and wall parts and GetIlosc at the end. Any other kind, including the
                // empty kind of a post with no neighbours, uses the "MS" layout, which adds
                // GetWyciecie.
                if (RodzajSlupaZeWzgleduNaSasiada(elLewy, elPrawy) == "P")
                {
                    _kod += "P";
                    _kod += "SL";
                    _kod += GetWykonczenie();
                    _kod += "_"; //Separator
                    _kod += "UN"; //wykonczenie ^(jak nie unikatowe)	
                    _kod += GetStopaMontazowa(); //S - pod stopę, Z - pod zabetonowanie lub pod grunt
                    _kod += "_"; //Separator		
                    _kod += GetWysokosc();
                    _kod += "_"; //Separator				
                    // Section and wall here come from the panel variants, e.g. _300x60x3 gives
                    // "30060" and "0300", with an extra '_' between them unlike the other layouts.
                    _kod += GetPrzekrojSlupekPanelowy();
                    _kod += "_"; //Separator							
                    _kod += GetGruboscSciankiPanelowy();
                    _kod += "_"; //Separator			
                    _kod += GetKolor1();
                    _kod += GetKolor2();
                    _kod += "_"; //Separator						
                    _kod += GetIlosc(); //^(jak unikatowe używaj unikatowe prefixy AL_PS, NOF_PS)
                }
                else
                {
                    _kod += "M";
                    _kod += "S";
                    _kod += RodzajSlupaZeWzgleduNaSasiada(elLewy, elPrawy); //P - Przęsłowy, N - Najazwowy, B - do Bramy, F - do Furtki
                    _kod += GetWykonczenie();
                    _kod += "_"; //Separator
                    _kod += "^"; //wykonczenie ^(znak dowolny)	
                    _kod += "^"; //wykonczenie ^(znak dowolny)	
                    _kod += GetStopaMontazowa(); //S - pod stopę, Z - pod zabetonowanie lub pod grunt
                    _kod += "_"; //Separator		
                    _kod += GetWysokosc();
                    _kod += "_"; //Separator				
                    _kod += GetPrzekroj();
                    _kod += GetGruboscScianki();
                    _kod += "_"; //Separator							
                    _kod += GetDaszek();
                    _kod += GetKolorLED();
                    _kod += "_"; //Separator			
                    _kod += GetKolor1();
                    _kod += GetKolor2();
                    _kod += "_"; //Separator						
                    _kod += GetIlosc(); //^(jeżeli potrzebny unikatowy kod dla przęsła krótkiego to nazywaj to przęsło altenrantywną nazwę "MSN^^^OS_1250_25_185_03^^^LL_BT_001")			
                    // Only the MS panel layout carries the hole marker: "NO" when
                    // IstnienieDodatkowychOtworow is Tak, otherwise "^^".
                    _kod += GetWyciecie();
                }
            }
            return _kod;
        }

        /// <summary>
        /// Checks RodzajOgrodzenia on the neighbours that have it, with a null neighbour counting
        /// as lacking it. With neither present the result is false, with one present that one
        /// decides, and with both present both must be SystemUniwersalny. E.g. a universal Przeslo
        /// on the left and a Furtka lacking the property on the right give true, but a universal
        /// left and a non-universal right give false.
        /// </summary>
        private bool SprawczCzyJestUniwersalny(Element elLewy, Element elPrawy)
        {
            Wlasciwosc wlElLewy = null;
            Wlasciwosc wlElPrawy = null;

            if (elLewy != null)
            {
                wlElLewy = elLewy.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia);
            }

            if (elPrawy != null)
            {
                wlElPrawy = elPrawy.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia);
            }

            if (wlElLewy == null && wlElPrawy == null) return false;

            if (wlElPrawy == null)
            {
                if (wlElLewy.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                    return true;
                else
                    return false;
            }

            if (wlElLewy == null)
            {
                if (wlElPrawy.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                    return true;
                else
                    return false;
            }

            if (wlElLewy.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny && wlElPrawy.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Maps a kind letter from RodzajSlupaZeWzgleduNaSasiada to its name; any other input,
        /// including the empty string that method returns for a post with no neighbours, gives an
        /// empty string.
        /// </summary>
        public string ZwrocNazweZRodzajSlupa(string RodzajSlupa)
        {
            switch (RodzajSlupa)
            {
                case "P":
                    return "przeslowy";
                case "F":
                    return "furtkowy";
                case "B":
                    return "bramowy";
                case "W":
                    return "bramowo furtkowy";
                case "N":
                    return "najazdowy";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Classifies each side with one letter: B for a two-leaf gate, N for a sliding gate in the
        /// matching direction, F for a wicket, P for any other element, empty when absent. An empty
        /// side defers to the other; gate kinds outrank P; F with B or N gives the combined W;
        /// equal letters are kept. E.g. a left Furtka and a right BramaDwuskrzydlowa give F and B,
        /// hence W; a left Przeslo and a right BramaPrzesuwna opening P give P and N, hence N.
        /// </summary>
        public string RodzajSlupaZeWzgleduNaSasiada(Element elPoprz, Element elNast)
        {
            string przodWartoscSlupa = string.Empty;
            string tylWartoscSlupa = string.Empty;

            // When DodatkowePrzeslo is set it replaces the caller's right-hand neighbour, so the
            // elPrawy passed by GetKodForZamowienie is then ignored here.
            if (DodatkowePrzeslo != null)
            {
                elNast = DodatkowePrzeslo;
            }

            // With SlupekWracajacyDoLinii set to Tak the left side becomes DodatkowePrzeslo too,
            // so both sides may be the same element, and if DodatkowePrzeslo is null the left side
            // counts as empty.
            if (GetWlasciwosc(NazwaWlasciwosciEnum.SlupekWracajacyDoLinii) != null
                && GetWartoscWybrana(NazwaWlasciwosciEnum.SlupekWracajacyDoLinii) == WartosciWlasciwosciEnum.Tak)
            {
                elPoprz = DodatkowePrzeslo;
            }

            if (elPoprz != null)
            {
                if (elPoprz is BramaDwuskrzydlowa)
                {
                    przodWartoscSlupa = "B";
                }
                else if (elPoprz is BramaPrzesuwna)
                {
                    // A left sliding gate counts as N only when KierunekOtwierania is L, and any
                    // other direction gives P; the right side uses P for the same role, the same
                    // pairing as CzyZLewejStronyBramaPrzesuwnaSlupNajazdowy and
                    // CzyZPrawejStronyBramaPrzesuwnaSlupNajazdowy.
                    if (((BramaPrzesuwna)elPoprz).GetWlasciwosc(NazwaWlasciwosciEnum.KierunekOtwierania).WartoscWybrana == WartosciWlasciwosciEnum.L)
                        przodWartoscSlupa = "N";
                    else
                        przodWartoscSlupa = "P";
                }
                else if (elPoprz is Furtka)
                {
                    przodWartoscSlupa = "F";
                }
                else
                {
                    przodWartoscSlupa = "P";
                }
            }

            if (elNast != null)
            {
                if (elNast is BramaDwuskrzydlowa)
                {
                    tylWartoscSlupa = "B";
                }
                else if (elNast is BramaPrzesuwna)
                {
                    if (((BramaPrzesuwna)elNast).GetWlasciwosc(NazwaWlasciwosciEnum.KierunekOtwierania).WartoscWybrana == WartosciWlasciwosciEnum.P)
                        tylWartoscSlupa = "N";
                    else
                        tylWartoscSlupa = "P";
                }
                else if (elNast is Furtka)
                {
                    tylWartoscSlupa = "F";
                }
                else
                {
                    tylWartoscSlupa = "P";
                }
            }

            // A missing side returns the other side's letter unchanged, so with one neighbour the
            // result is that neighbour's letter and with none it is the empty string.
            if (string.IsNullOrEmpty(przodWartoscSlupa) || (przodWartoscSlupa == "P" && elPoprz == null)) return tylWartoscSlupa;
            if (string.IsNullOrEmpty(tylWartoscSlupa) || (tylWartoscSlupa == "P" && elNast == null)) return przodWartoscSlupa;

            // The pairs below cover every combination except B beside N; those fall through to the
            // final test and give W. F beside B or N also gives W, while P beside any letter
            // yields the other letter.
            if (przodWartoscSlupa == "B" && tylWartoscSlupa == "B") return "B";
            if (przodWartoscSlupa == "N" && tylWartoscSlupa == "N") return "N";

            if (przodWartoscSlupa == "F" && tylWartoscSlupa == "B") return "W";
            if (przodWartoscSlupa == "F" && tylWartoscSlupa == "N") return "W";

            if (przodWartoscSlupa == "P" && tylWartoscSlupa == "B") return "B";
            if (przodWartoscSlupa == "P" && tylWartoscSlupa == "N") return "N";

            if (przodWartoscSlupa == "B" && tylWartoscSlupa == "F") return "W";
            if (przodWartoscSlupa == "N" && tylWartoscSlupa == "F") return "W";

            if (przodWartoscSlupa == "F" && tylWartoscSlupa == "F") return "F";
            if (przodWartoscSlupa == "P" && tylWartoscSlupa == "F") return "F";

            if (przodWartoscSlupa == "B" && tylWartoscSlupa == "P") return "B";
            if (przodWartoscSlupa == "N" && tylWartoscSlupa == "P") return "N";

            if (przodWartoscSlupa == "F" && tylWartoscSlupa == "P") return "F";

            if (przodWartoscSlupa == "P" && tylWartoscSlupa == "P") return "P";

            if (przodWartoscSlupa != tylWartoscSlupa)
                return "W";
            else return przodWartoscSlupa;
        }

        /// <summary>
        /// Alternative classification that uses its two arguments only to decide whether each side
        /// is examined; the letters come from the Czy* helpers, which read this post's segment
        /// neighbours. Letters are N (sliding gate), Z (wicket hinge or two-leaf gate) and D
        /// (wicket stop). With one side present the result is its letter or P; with both present,
        /// two letters give "U", one letter gives that letter and none gives P. E.g. a hinged
        /// Furtka on the left and a sliding gate opening P on the right give Z and N, hence "U".
        /// </summary>
        public string RodzajSlupaZeWzgleduNaSasiada2(Element elPoprz, Element elNast)
        {
            string przodWartoscSlupa = string.Empty;
            string tylWartoscSlupa = string.Empty;

            if (elPoprz != null)
            {
                // The sliding-gate check runs before the wicket checks, and a Furtka whose
                // KierunekOtwierania is neither a hinge nor a stop value for this side leaves the
                // side empty.
                if (CzyZLewejStronyBramaPrzesuwnaSlupNajazdowy())
                    przodWartoscSlupa = "N"; //najazdowy
                else if (CzyZLewejStronyJestZawiasFurtki())
                    przodWartoscSlupa = "Z"; //dla zawiasu bramy lub furtki używa się tego samego
                else if (elPoprz is BramaDwuskrzydlowa)
                    przodWartoscSlupa = "Z"; //dla zawiasu bramy lub furtki używa się tego samego
                else if (CzyZLewejStronyJestCwhytakZderzakFurtki())
                    przodWartoscSlupa = "D"; //zderzak furtki
            }

            if (elNast != null)
            {
                if (CzyZPrawejStronyBramaPrzesuwnaSlupNajazdowy())
                    tylWartoscSlupa = "N"; //najazdowy
                else if (CzyZPrawejStronyJestZawiasFurtki())
                    tylWartoscSlupa = "Z"; //dla zawiasu bramy lub furtki używa się tego samego
                else if (elNast is BramaDwuskrzydlowa)
                    tylWartoscSlupa = "Z"; //dla zawiasu bramy lub furtki używa się tego samego
                else if (CzyZPrawejStronyJestCwhytakZderzakFurtki())
                    tylWartoscSlupa = "D"; //zderzak furtki
            }

            if (elPoprz != null && elNast == null) //przod slupa
            {
                if (!string.IsNullOrEmpty(przodWartoscSlupa)) { return przodWartoscSlupa; }
                else return "P"; //przesłowy
            }
            if (elPoprz == null && elNast != null) //tyl s
            {
                if (!string.IsNullOrEmpty(tylWartoscSlupa)) { return tylWartoscSlupa; }
                else return "P";
            }

            if (!string.IsNullOrEmpty(tylWartoscSlupa) && string.IsNullOrEmpty(przodWartoscSlupa)) { return tylWartoscSlupa; }
            if (string.IsNullOrEmpty(tylWartoscSlupa) && !string.IsNullOrEmpty(przodWartoscSlupa)) { return przodWartoscSlupa; }
            if (!string.IsNullOrEmpty(tylWartoscSlupa) && !string.IsNullOrEmpty(przodWartoscSlupa)) { return "U"; }//slupek uniwersalny
            return "P"; //przesłowy
        }

        private string GetLewyPrawy()
        {
            string odcinek = ProjektService.projekt.obrys.GetOdcinekPoElemencie(this);
            Element elPoprz = ProjektService.projekt.obrys[odcinek].GetElementPoprzedni(this);
            Element elNast = ProjektService.projekt.obrys[odcinek].GetElementNastepny(this);

            string bramaPraw = string.Empty;
            string bramaLew = string.Empty;

            if (elPoprz != null)
            {
                if (elPoprz is BramaDwuskrzydlowa || elPoprz is BramaPrzesuwna || elPoprz is Furtka)
                {
                    bramaPraw = "P";
                }
            }

            if (elNast != null)
            {
                if (elNast is BramaDwuskrzydlowa || elNast is BramaPrzesuwna || elNast is Furtka)
                {
                    bramaPraw = "L";
                }
            }

            if (!string.IsNullOrEmpty(bramaPraw) && !string.IsNullOrEmpty(bramaLew)) { return "^"; }
            if (!string.IsNullOrEmpty(bramaPraw)) { return bramaPraw; }
            if (!string.IsNullOrEmpty(bramaLew)) { return bramaLew; }
            else return "^";
        }

        /// <summary>
        /// "SS" for either starting foot and "SP" for an intermediate foot; any other foot type, or
        /// a mounting other than Stopa, gives "ZW".
        /// </summary>
        private string GetStopaMontazowa()
        {
            if (GetWlasciwosc(NazwaWlasciwosciEnum.Montaz).WartoscWybrana == WartosciWlasciwosciEnum.Stopa)
            {
                switch (GetWlasciwosc(NazwaWlasciwosciEnum.TypStopy).WartoscWybrana)
                {
                    case WartosciWlasciwosciEnum.StartowaLewa:
                        return "SS";
                    case WartosciWlasciwosciEnum.Posrednia:
                        return "SP";
                    case WartosciWlasciwosciEnum.StartowaPrawa:
                        return "SS";
                }
            }
            return "ZW";
        }

        /// <summary>
        /// Section code is the first two characters of the enum name after its leading underscores;
        /// the two 300x60 sections, which also make SlupJaspis true, take "JA" where the general
        /// rule would give "30".
        /// </summary>
        private string GetPrzekroj()
        {
            WartosciWlasciwosciEnum wartoscWybrana = GetWartoscWybrana(NazwaWlasciwosciEnum.Przekroj);
            if (wartoscWybrana == WartosciWlasciwosciEnum._300x60x3 || wartoscWybrana == WartosciWlasciwosciEnum._300x60x2)
            {
                return "JA";
            }
            return wartoscWybrana.ToString().TrimStart('_').Substring(0, 2);
        }

        /// <summary>
        /// Joins the first two 'x'-separated parts of the enum name, so _300x60x3 gives "30060";
        /// the name needs at least two parts or the indexing throws.
        /// </summary>
        private string GetPrzekrojSlupekPanelowy()
        {
            WartosciWlasciwosciEnum wartoscWybrana = GetWartoscWybrana(NazwaWlasciwosciEnum.Przekroj);
            string[] tabPrzekroj = wartoscWybrana.ToString().TrimStart('_').ToLower().Split('x');
            return tabPrzekroj[0] + tabPrzekroj[1];
        }

        /// <summary>
        /// Wall code is the last character of the enum name padded on the right with '0', so a name
        /// ending in 2 gives "20"; the two 300x60 sections are handled first and give "^^".
        /// </summary>
        private string GetGruboscScianki()
        {
            WartosciWlasciwosciEnum wartoscWybrana = GetWartoscWybrana(NazwaWlasciwosciEnum.Przekroj);
            if (wartoscWybrana == WartosciWlasciwosciEnum._300x60x3 || wartoscWybrana == WartosciWlasciwosciEnum._300x60x2)
            {
                return "^^";
            }
            string str = wartoscWybrana.ToString().TrimStart('_');
            return str.Substring(str.Length - 1, 1).PadRight(2, '0');
        }

        /// <summary>
        /// Pads the third part of the section name to four characters: three digits gain a leading
        /// zero, two digits one leading and one trailing zero, one digit one leading and two
        /// trailing zeros. E.g. _300x60x3 gives "3", then "03", then "0300". Names without exactly
        /// three parts, or with a longer third part, give an empty string.
        /// </summary>
        private string GetGruboscSciankiPanelowy()
        {
            string result = "";

            WartosciWlasciwosciEnum wartoscWybrana = GetWartoscWybrana(NazwaWlasciwosciEnum.Przekroj);
            string[] tabPrzekroj = wartoscWybrana.ToString().TrimStart('_').ToLower().Split('x');
            if (tabPrzekroj.Count() == 3)
            {
                if (tabPrzekroj[2].Length == 3)
                    result = tabPrzekroj[2].PadLeft(4, '0');
                else if (tabPrzekroj[2].Length == 2)
                    result = tabPrzekroj[2].PadLeft(3, '0').PadRight(4, '0');
                else if (tabPrzekroj[2].Length == 1)
                    result = tabPrzekroj[2].PadLeft(2, '0').PadRight(4, '0');
            }
            return result;
        }

        /// <summary>
        /// The two 300x60 sections give "^^" whatever the cap; otherwise the cap maps to a
        /// two-character code, and any cap not listed, such as Brak, gives an empty string, which
        /// shortens the code.
        /// </summary>
        private string GetDaszek()
        {
            WartosciWlasciwosciEnum wartoscWybrana = GetWartoscWybrana(NazwaWlasciwosciEnum.Daszek);
            WartosciWlasciwosciEnum frontWartosc = GetWartoscWybrana(NazwaWlasciwosciEnum.Przekroj);
            string ret = string.Empty;
            if (frontWartosc == WartosciWlasciwosciEnum._300x60x3 || frontWartosc == WartosciWlasciwosciEnum._300x60x2)
            {
                return "^^";
            }
            switch (wartoscWybrana)
            {
                case WartosciWlasciwosciEnum.D0Zaslepka:
                    ret = "D0";
                    break;
                case WartosciWlasciwosciEnum.D1Kula:
                    ret = "D1";
                    break;
                case WartosciWlasciwosciEnum.D2Koperta:
                    ret = "D2";
                    break;
                case WartosciWlasciwosciEnum.LED:
                    ret = "L^";
                    break;
                case WartosciWlasciwosciEnum.D6Zaslepka:
                    ret = "D6";
                    break;
                case WartosciWlasciwosciEnum.ALUZaslepka:
                    ret = "DA";
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Always "^^", so the LED colour position holds the same filler used at other unused
        /// positions of the code.
        /// </summary>
        private string GetKolorLED()
        {
            return "^^";
        }

        private string GetWyciecie()
        {
            if (GetWlasciwosc(NazwaWlasciwosciEnum.IstnienieDodatkowychOtworow) != null &&
                GetWlasciwosc(NazwaWlasciwosciEnum.IstnienieDodatkowychOtworow).WartoscWybrana == WartosciWlasciwosciEnum.Tak)
            {
                return "NO";
            }
            return "^^";
        }

        /// <summary>
        /// Repeats the posesja derivation of GetKodForZamowienie step for step, so a change there
        /// must be copied here for codes and descriptions to agree. Words are collected in a list,
        /// empty ones are dropped and the rest joined with single spaces, with "|" and "Opcje:"
        /// dividing the main part from the options.
        /// </summary>
        public override string GetOpisForZamowienie(Element elLewy, Element elPrawy)
        {
            List<string> _opis = new List<string>();
            bool posesja = false;
            if (elLewy == null || elLewy is Przeslo || elLewy is SlupMurowany)
            {
                if (elPrawy == null || elPrawy is Przeslo || elPrawy is SlupMurowany)
                {
                    if ((elPrawy != null && !(elPrawy is SlupMurowany)) || (elLewy != null && !(elLewy is SlupMurowany)))
                    {
                        posesja = SprawczCzyJestUniwersalny(elLewy, elPrawy);
                    }
                }
            }
            if (elLewy == null || (elLewy is BramaPrzesuwna && elLewy.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.P) || elLewy is Przeslo)
            {
                if (elPrawy == null || (elPrawy is BramaPrzesuwna && elPrawy.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.L) || elPrawy is Przeslo)
                {
                    if (elPrawy != null || elLewy != null)
                    {
                        posesja = SprawczCzyJestUniwersalny(elLewy, elPrawy);
                    }
                }
            }
            if (elLewy == null || (elLewy is SlupMurowany))
            {
                if (elPrawy == null || (elPrawy is SlupMurowany))
                {
                    string odcinek = ProjektService.projekt.obrys.GetOdcinekPoElemencie(this);
                    if (odcinek != null
                        && odcinek != "")
                    {
                        Wlasciwosc wlRodzajeOgrodzenia = ProjektService.projekt.obrys[odcinek].wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia, "");
                        if (wlRodzajeOgrodzenia != null)
                        {
                            if (wlRodzajeOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                            {
                                posesja = true;
                            }
                        }
                    }
                }
            }

            // Unlike the code, the branch depends only on WersjaPosesja; the aluminium system
            // shows up only as the "ALU" word inside the posesja branch, so a panel post under an
            // Aluminium segment still gets the panel description.
            if (WersjaPosesja)
            {
                if (posesja)
                    _opis.Add("Słupek");
                else
                {
                    if (GetPrefix().Contains("AL"))
                        _opis.Add("ALU");
                    else
                        _opis.Add("NOF");
                    _opis.Add("słupek");
                    _opis.Add(GetRodzajSlupaZeWzgleduNaSasiadaOpis(elLewy, elPrawy));
                }
                _opis.Add(GetPrzekrojOpis());
                _opis.Add(GetWysokoscOpis());
                _opis.Add(GetMontazOpis());
                _opis.Add("|"); //Separator
                _opis.Add("Opcje:");
                _opis.Add(GetDaszekOpis());      
                // The foot description is left out for universal posts, matching the fixed "^^^"
                // ending of their code.
                if (!posesja)
                    _opis.Add(GetRodzajStopyOpis());
                _opis.Add(GetKolorOpis());
                _opis.Add(GetWyciecieOpis());
            }
            else
            {
                _opis.Add("Słupek");
                _opis.Add(GetRodzajSlupaZeWzgleduNaSasiadaOpis(elLewy, elPrawy));
                _opis.Add(GetPrzekrojOpis());
                _opis.Add(GetWysokoscOpis());
                _opis.Add(GetMontazOpis());
                _opis.Add("|"); //Separator
                _opis.Add("Opcje:");
                _opis.Add(GetOpcjeWykonczenie());
                _opis.Add(GetDaszekOpis());
                _opis.Add(GetKolorOpisPanelowe());
            }
            // Helpers return "" for absent options; removing those entries keeps the joined text
            // free of double spaces.
            _opis.RemoveAll((x) => x == "");
            return String.Join(" ", _opis.ToArray());
        }

        /// <summary>
        /// Uses the display value of the selected section record with all spaces removed.
        /// </summary>
        private string GetPrzekrojOpis()
        {
            string ret = GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj).GetRekordWartoscWlasciwosciWybranej().Wartosc.Replace(" ", "");
            return ret;
        }

        /// <summary>
        /// A missing mounting property or DoZabetonowania gives "", which GetOpisForZamowienie
        /// drops. A Stopa mounting names the starting or intermediate foot, and any other case,
        /// including an unlisted foot type, falls back to the display value of the selected
        /// mounting record.
        /// </summary>
        private string GetMontazOpis()
        {
            Wlasciwosc wlMontaz = GetWlasciwosc(NazwaWlasciwosciEnum.Montaz);
            if (wlMontaz == null || wlMontaz.WartoscWybrana == WartosciWlasciwosciEnum.DoZabetonowania)
            {
                return "";
            }
            if (wlMontaz.WartoscWybrana == WartosciWlasciwosciEnum.Stopa)
            {
                switch (GetWlasciwosc(NazwaWlasciwosciEnum.TypStopy).WartoscWybrana)
                {
                    case WartosciWlasciwosciEnum.StartowaLewa:
                        return "na stopie startowej";
                    case WartosciWlasciwosciEnum.Posrednia:
                        return "na stopie pośredniej";
                    case WartosciWlasciwosciEnum.StartowaPrawa:
                        return "na stopie startowej";
                }
            }
            return wlMontaz.GetRekordWartoscWlasciwosciWybranej().Wartosc;
        }

        /// <summary>
        /// Height shown as "H=" plus the selected height converted with the current culture, e.g.
        /// 1500 gives "H=1500".
        /// </summary>
        private string GetWysokoscOpis()
        {
            return "H=" + GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc).ToString();
        }
        /// <summary>
        /// LED gives "Otwory pod LED", Brak gives nothing, D6Zaslepka gets a fixed wording, and any
        /// other cap uses its record's display value; the result is wrapped as "Daszek:[...]".
        /// </summary>
        private string GetDaszekOpis()
        {
            Wlasciwosc wlDaszek = GetWlasciwosc(NazwaWlasciwosciEnum.Daszek);
            string ret = "";

            if (wlDaszek.WartoscWybrana == WartosciWlasciwosciEnum.LED)
            {
                ret = "Otwory pod LED";
            }
            else if (wlDaszek.WartoscWybrana == WartosciWlasciwosciEnum.Brak)
            {
                return "";
            }
            else
            {
                ret = wlDaszek.GetRekordWartoscWlasciwosciWybranej().Wartosc;
                if (wlDaszek.WartoscWybrana == WartosciWlasciwosciEnum.D6Zaslepka)
                {
                    ret = "Zaślepka D6";
                }
            }
            if (wlDaszek != null)
            {
                return "Daszek:[" + ret + "]";
            }
            else return "";
        }
        /// <summary>
        /// Names the letters of RodzajSlupaZeWzgleduNaSasiada for the description. W beside
        /// SystemUniwersalny neighbours reads "bramowy", matching the W-to-B rule in the code, and
        /// P or an empty kind both read "przęsłowy".
        /// </summary>
        private string GetRodzajSlupaZeWzgleduNaSasiadaOpis(Element elLewy, Element elPrawy)
        {
            string ret = RodzajSlupaZeWzgleduNaSasiada(elLewy, elPrawy); //P - Przęsłowy, N - Najazwowy, B - do Bramy, F - do Furtki
            if (ret == "B")
                return "bramowy";
            if (ret == "F")
                return "furtkowy";
            if (ret == "N")
                return "najazdowy";
            if (ret == "W")
            {
                if (SprawczCzyJestUniwersalny(elLewy, elPrawy))
                    return "bramowy";
                else
                    return "bramowo-furtkowy";
            }

            return "przęsłowy";
        }

        /// <summary>
        /// "z otworami" only when IstnienieDodatkowychOtworow exists and is Tak; otherwise an empty
        /// string, which the description drops.
        /// </summary>
        private string GetWyciecieOpis()
        {
            if (GetWlasciwosc(NazwaWlasciwosciEnum.IstnienieDodatkowychOtworow) != null &&
                GetWlasciwosc(NazwaWlasciwosciEnum.IstnienieDodatkowychOtworow).WartoscWybrana == WartosciWlasciwosciEnum.Tak)
            {
                return "z otworami";
            }
            return "";
        }

        /// <summary>
        /// Only _100x150 and _250x250 produce text, "Stopa:[150x100x5,0]" and
        /// "Stopa:[250x250x8,0]"; Brak and any other foot kind give an empty string.
        /// </summary>
        string GetRodzajStopyOpis()
        {
            Wlasciwosc wlRodzajStopy = GetWlasciwosc(NazwaWlasciwosciEnum.RodzajStopy);
            string ret = string.Empty;

            if (wlRodzajStopy.WartoscWybrana == WartosciWlasciwosciEnum.Brak)
            {
                return string.Empty;
            }
            if (wlRodzajStopy.WartoscWybrana == WartosciWlasciwosciEnum._100x150)
            {
                ret = "150x100x5,0";
            }
            else if (wlRodzajStopy.WartoscWybrana == WartosciWlasciwosciEnum._250x250)
            {
                ret = "250x250x8,0";
            }
            if (ret != string.Empty)
            {
                return "Stopa:[" + ret + "]";
            }

            return string.Empty;
        }


        /// <summary>
        /// Full type name of the element from GetElementPoprzedniRzedna, or empty when there is
        /// none or it is a Przeslo. A BramaPrzesuwna is reported on this side only when
        /// KierunekOtwieraniaLewy() is true.
        /// </summary>
        [XmlElement]
        public string SasiadLewy
        {
            get
            {
                string ret = string.Empty;
                Element prev = ProjektService.projekt.obrys.GetElementPoprzedniRzedna(this);
                if (prev != null
                    && !(prev is Przeslo)
                    && (!(prev is BramaPrzesuwna) || ((BramaPrzesuwna)prev).KierunekOtwieraniaLewy()))
                {
                    ret = prev.GetType().ToString();
                }
                return ret;
            }
        }
        /// <summary>
        /// Mirror of SasiadLewy for GetElementNastepnyRzedna; here a sliding gate is reported only
        /// when KierunekOtwieraniaLewy() is false.
        /// </summary>
        [XmlElement]
        public string SasiadPrawy
        {
            get
            {
                string ret = string.Empty;
                Element next = ProjektService.projekt.obrys.GetElementNastepnyRzedna(this);
                if (next != null
                    && !(next is Przeslo)
                    && (!(next is BramaPrzesuwna) || !((BramaPrzesuwna)next).KierunekOtwieraniaLewy()))
                {
                    ret = next.GetType().ToString();
                }
                return ret;
            }
        }

        /// <summary>
        /// Largest minimum section required by the neighbours; when neither supplies one, the
        /// generic minimum for this post's WersjaPosesja is used.
        /// </summary>
        public PrzekrojSlupa PrzekrojMinimalny
        {
            get
            {
                PrzekrojSlupa ret = GetMinimalnyPrzekroj(ProjektService.projekt.obrys.GetElementPoprzedniRzedna(this), ProjektService.projekt.obrys.GetElementNastepnyRzedna(this));
                if (ret != null) { return ret; }
                return PrzekrojSlupa.GetMinimanyPrzekroj(WersjaPosesja);
            }
        }
        public SlupStalowy() : base() { }

        /// <summary>
        /// Sets the variant at creation; the parameterless constructor leaves WersjaPosesja as the
        /// base sets it.
        /// </summary>
        public SlupStalowy(bool wersjaPosesja) : base()
        {
            WersjaPosesja = wersjaPosesja;
        }

        /// <summary>
        /// Base prefix; the variants are "S" (posesja or Stal), "AL_S" (Aluminium) and "S" followed
        /// by Element.prefixPanelowe (panel).
        /// </summary>
        private const string prefix = "S";
        public static new string GetPrefixStatic(bool wersjaPosesja)
        {
            if (!wersjaPosesja)
                return prefix + Element.prefixPanelowe;
            else
                return prefix;
        }

        /// <summary>
        /// Any system not listed falls into the Stal case through the shared default label and gets
        /// "S".
        /// </summary>
        public static new string GetPrefixStatic(SystemOgrodzen systemOgrodzen)
        {
            switch (systemOgrodzen)
            {
                default:
                case SystemOgrodzen.Stal:
                    return prefix;
                case SystemOgrodzen.Aluminium:
                    return "AL_" + prefix;
                case SystemOgrodzen.Panele:
                    return prefix + Element.prefixPanelowe;
            }
        }

        public override string GetPrefix(bool wersjaPosesja)
        {
            if (!wersjaPosesja)
                return prefix + Element.prefixPanelowe;
            else
                return prefix;
        }

        /// <summary>
        /// Depends on the outline's active segment rather than on the segment holding this post,
        /// with no active segment treated as Panele; GetKodForZamowienie and GetOpisForZamowienie
        /// test this result for "AL".
        /// </summary>
        public override string GetPrefix()
        {
            switch (ProjektService.projekt.obrys.GetAktywnyOdcinek()!=null? ProjektService.projekt.obrys.GetAktywnyOdcinek().SystemOgrodzen: SystemOgrodzen.Panele)
            {
                default:
                case SystemOgrodzen.Stal:
                    return prefix;
                case SystemOgrodzen.Aluminium:
                    return "AL_" + prefix;
                case SystemOgrodzen.Panele:
                    return prefix + Element.prefixPanelowe;
            }
        }

        /// <summary>
        /// Converts dimension A to an ObleTix section name: "40" becomes "60x40", "300" maps to
        /// jaspis, and any other value is parsed as "x" plus the number, e.g. 80 as x80. The
        /// selected cap is parsed into DaszekDlaSlupa by name, and Enum.Parse throws when a name
        /// has no match, so sections and caps must exist in both enums.
        /// </summary>
        public override double NaddatekGornyRysunku()
        {
            string przekroj = GetSlupStalowy().GetWymiarA().ToString();
            if (przekroj == "40") 
                przekroj = "60x40";
            ObleTix.PrzekrojSlupa przekrSl = przekroj == "300" ? ObleTix.PrzekrojSlupa.jaspis : (ObleTix.PrzekrojSlupa)Enum.Parse(typeof(ObleTix.PrzekrojSlupa), "x" + przekroj);
            return new SerwisOgrodzen().GetWysokoscDaszkaSlupa((DaszekDlaSlupa)Enum.Parse(typeof(DaszekDlaSlupa), GetWartoscWybrana(NazwaWlasciwosciEnum.Daszek).ToString()), przekrSl);
        }

        /// <summary>
        /// Subtracts the rise above the fence from the base position; neighbours that are posts
        /// become null through the cast and so do not affect the rise.
        /// </summary>
        public override double PolozenieY
        {
            get
            {
                Element el = ProjektService.projekt.obrys.GetElementNastepnyRzedna(this);
                Element el1 = ProjektService.projekt.obrys.GetElementPoprzedniRzedna(this);
                return base.PolozenieY - IleWystajeNadOgrodzenie(el1 as ElementNieSlup, this, el as ElementNieSlup);
            }
        }

        /// <summary>
        /// Jaspis posts return 120 at once. Otherwise an aluminium pattern (BerylAL, MalachitAL100,
        /// MalachitAL140, TrawertynAL200, TrawertynAL400) on either neighbour gives 10 with an LED
        /// cap and 0 otherwise. Failing that, a closed construction on either neighbour gives 10
        /// with an LED or D0 cap and 30 otherwise; with neither, 0. E.g. a closed Przeslo beside a
        /// post with a D1Kula cap gives 30. Null neighbours compare as no match through the
        /// null-conditional calls.
        /// </summary>
        public static double IleWystajeNadOgrodzenie(ElementNieSlup elPoprz, SlupStalowy slup, ElementNieSlup elNast)
        {
            double ret = 0.0;

            if (slup.SlupJaspis)
            {
                ret = 120.0;
                return ret;
            }
            if (elNast?.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.BerylAL
                || elPoprz?.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.BerylAL
                || elNast?.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.MalachitAL100
                || elPoprz?.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.MalachitAL100
                || elNast?.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.MalachitAL140
                || elPoprz?.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.MalachitAL140
                || elNast?.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.TrawertynAL200
                || elPoprz?.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.TrawertynAL200
                || elNast?.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.TrawertynAL400
                || elPoprz?.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.TrawertynAL400)
            {
                if (new List<WartosciWlasciwosciEnum?>() { WartosciWlasciwosciEnum.LED }.Contains(slup?.GetWartoscWybrana(NazwaWlasciwosciEnum.Daszek)))
                {
                    ret = 10.0;
                }
                else
                {
                    ret = 0.0;
                }                
            }
            else if(elNast?.GetWartoscWybrana(NazwaWlasciwosciEnum.KonstrukcjaZamknieta) == WartosciWlasciwosciEnum.Tak
                || elPoprz?.GetWartoscWybrana(NazwaWlasciwosciEnum.KonstrukcjaZamknieta) == WartosciWlasciwosciEnum.Tak)
            {
                if (new List<WartosciWlasciwosciEnum?>() { WartosciWlasciwosciEnum.LED, WartosciWlasciwosciEnum.D0Zaslepka }.Contains(slup?.GetWartoscWybrana(NazwaWlasciwosciEnum.Daszek)))
                {
                    ret = 10.0;
                }
                else
                {
                    ret = 30.0;
                }
            }

            return ret;
        }

        /// <summary>
        /// True for the two 300x60 sections; these posts get "JA" in the code and a fixed 120 in
        /// the rise and buried-length calculations.
        /// </summary>
        public bool SlupJaspis
        {
            get
            {
                return this.GetWartoscWybrana(NazwaWlasciwosciEnum.Przekroj) == WartosciWlasciwosciEnum._300x60x2 || GetWartoscWybrana(NazwaWlasciwosciEnum.Przekroj) == WartosciWlasciwosciEnum._300x60x3;
            }
        }

        /// <summary>
        /// Same filter as SasiadLewy but for any element, returning the neighbour itself, or null
        /// when it is filtered out.
        /// </summary>
        public Element GetSasiadLewy(Element el)
        {
            Element ret = null;
            Element prev = ProjektService.projekt.obrys.GetElementPoprzedniRzedna(el);
            if (prev != null
                && !(prev is Przeslo)
                && (!(prev is BramaPrzesuwna) || prev.GetBramaPrzesuwna().KierunekOtwieraniaLewy()))
            {
                ret = prev;
            }
            return ret;
        }

        /// <summary>
        /// Parameterless form for this post, with the same result as GetSasiadLewy(this).
        /// </summary>
        public Element GetSasiadLewy()
        {
            Element ret = null;
            Element prev = ProjektService.projekt.obrys.GetElementPoprzedniRzedna(this);
            if (prev != null
                && !(prev is Przeslo)
                && (!(prev is BramaPrzesuwna) || prev.GetBramaPrzesuwna().KierunekOtwieraniaLewy()))
            {
                ret = prev;
            }
            return ret;
        }

        /// <summary>
        /// Mirror for the next element: a sliding gate counts only when KierunekOtwieraniaLewy() is
        /// false.
        /// </summary>
        public Element GetSasiadPrawy(Element el)
        {
            Element ret = null;
            Element next = ProjektService.projekt.obrys.GetElementNastepnyRzedna(el);
            if (next != null
                && !(next is Przeslo)
                && (!(next is BramaPrzesuwna) || !next.GetBramaPrzesuwna().KierunekOtwieraniaLewy()))
            {
                ret = next;
            }
            return ret;
        }

        /// <summary>
        /// Parameterless form of GetSasiadPrawy for this post.
        /// </summary>
        public Element GetSasiadPrawy()
        {
            Element ret = null;
            Element next = ProjektService.projekt.obrys.GetElementNastepnyRzedna(this);
            if (next != null
                && !(next is Przeslo)
                && (!(next is BramaPrzesuwna) || !next.GetBramaPrzesuwna().KierunekOtwieraniaLewy()))
            {
                ret = next;
            }
            return ret;
        }

        /// <summary>
        /// True when the previous element in this post's segment is a Furtka opening LPO or PUL.
        /// The right-side hinge check uses PPO or LUL, and the stop checks swap these pairs, so a
        /// Furtka with LPO makes the post after it a hinge post and the post before it a stop post.
        /// Indexing by the segment key requires the post to be on a segment.
        /// </summary>
        public bool CzyZLewejStronyJestZawiasFurtki()
        {
            string odcinek = ProjektService.projekt.obrys.GetOdcinekPoElemencie(this);
            Element elPoprz = ProjektService.projekt.obrys[odcinek].GetElementPoprzedni(this);
            if (elPoprz != null)
            {
                if (elPoprz is Furtka)
                {
                    if (elPoprz.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.LPO ||
                        elPoprz.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.PUL)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Stop on the left: the previous Furtka opens PPO or LUL, the pair that gives a hinge when
        /// the Furtka is on the right.
        /// </summary>
        public bool CzyZLewejStronyJestCwhytakZderzakFurtki()
        {
            string odcinek = ProjektService.projekt.obrys.GetOdcinekPoElemencie(this);
            Element elPoprz = ProjektService.projekt.obrys[odcinek].GetElementPoprzedni(this);
            if (elPoprz != null)
            {
                if (elPoprz is Furtka)
                {
                    if (elPoprz.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.PPO ||
                        elPoprz.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.LUL)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Hinge on the right: the next Furtka opens PPO or LUL.
        /// </summary>
        public bool CzyZPrawejStronyJestZawiasFurtki()
        {
            string odcinek = ProjektService.projekt.obrys.GetOdcinekPoElemencie(this);
            Element elPoprz = ProjektService.projekt.obrys[odcinek].GetElementNastepny(this);
            if (elPoprz != null)
            {
                if (elPoprz is Furtka)
                {
                    if (elPoprz.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.PPO ||
                        elPoprz.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.LUL)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Stop on the right: the next Furtka opens LPO or PUL.
        /// </summary>
        public bool CzyZPrawejStronyJestCwhytakZderzakFurtki()
        {
            string odcinek = ProjektService.projekt.obrys.GetOdcinekPoElemencie(this);
            Element elPoprz = ProjektService.projekt.obrys[odcinek].GetElementNastepny(this);
            if (elPoprz != null)
            {
                if (elPoprz is Furtka)
                {
                    if (elPoprz.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.LPO ||
                        elPoprz.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.PUL)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// N on the left requires a sliding gate opening L, and on the right one opening P, the
        /// same pairing as in RodzajSlupaZeWzgleduNaSasiada.
        /// </summary>
        public bool CzyZLewejStronyBramaPrzesuwnaSlupNajazdowy()
        {
            string odcinek = ProjektService.projekt.obrys.GetOdcinekPoElemencie(this);
            Element elPoprz = ProjektService.projekt.obrys[odcinek].GetElementPoprzedni(this);
            if (elPoprz != null)
            {
                if (elPoprz is BramaPrzesuwna &&
                    elPoprz.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.L)
                    return true;
            }
            return false;
        }

        public bool CzyZPrawejStronyBramaPrzesuwnaSlupNajazdowy()
        {
            string odcinek = ProjektService.projekt.obrys.GetOdcinekPoElemencie(this);
            Element elPoprz = ProjektService.projekt.obrys[odcinek].GetElementNastepny(this);
            if (elPoprz != null)
            {
                if (elPoprz is BramaPrzesuwna &&
                    elPoprz.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.P)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// These type tests, like the other Czy* members, read the segment's previous or next
        /// element, not GetElementPoprzedniRzedna or GetElementNastepnyRzedna as SasiadLewy and
        /// SasiadPrawy do.
        /// </summary>
        public bool CzyZPrawejStronyBramaDwuskrzydlowa()
        {
            string odcinek = ProjektService.projekt.obrys.GetOdcinekPoElemencie(this);
            Element elPoprz = ProjektService.projekt.obrys[odcinek].GetElementNastepny(this);
            if (elPoprz != null)
            {
                if (elPoprz is BramaDwuskrzydlowa)
                    return true;
            }
            return false;
        }

        public bool CzyZLewejStronyBramaDwuskrzydlowa()
        {
            string odcinek = ProjektService.projekt.obrys.GetOdcinekPoElemencie(this);
            Element elPoprz = ProjektService.projekt.obrys[odcinek].GetElementPoprzedni(this);
            if (elPoprz != null)
            {
                if (elPoprz is BramaDwuskrzydlowa)
                    return true;
            }
            return false;
        }

        public bool CzyZLewejStronyFurtka()
        {
            string odcinek = ProjektService.projekt.obrys.GetOdcinekPoElemencie(this);
            Element elPoprz = ProjektService.projekt.obrys[odcinek].GetElementPoprzedni(this);
            if (elPoprz != null)
            {
                if (elPoprz is Furtka)
                    return true;
            }
            return false;
        }

        public bool CzyZPrawejStronyFurtka()
        {
            string odcinek = ProjektService.projekt.obrys.GetOdcinekPoElemencie(this);
            Element elPoprz = ProjektService.projekt.obrys[odcinek].GetElementNastepny(this);
            if (elPoprz != null)
            {
                if (elPoprz is Furtka)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Width is dimension A of the section.
        /// </summary>
        public override double GetSzerokoscElementu()
        {
            return GetWymiarA();
        }

        /// <summary>
        /// Name depends only on WersjaPosesja.
        /// </summary>
        public override string GetPolishName()
        {
            return WersjaPosesja ? "Słup stalowy" : "Słup stalowy panelowy";
        }

        /// <summary>
        /// Each neighbour contributes its MinimalnyPrzekrojSlupa, and posts contribute nothing
        /// through the cast. A left sliding gate counts only when it opens left and a right one
        /// only when it does not, matching the side rules of SasiadLewy and SasiadPrawy. The larger
        /// by PrzekrojSlupa's &gt; operator wins, and null comes back when neither side
        /// contributes.
        /// </summary>
        private PrzekrojSlupa GetMinimalnyPrzekroj(Element elLewy, Element elPrawy)
        {
            PrzekrojSlupa leftPrzekroj = (elLewy as ElementNieSlup)?.MinimalnyPrzekrojSlupa;
            PrzekrojSlupa rightPrzekroj = (elPrawy as ElementNieSlup)?.MinimalnyPrzekrojSlupa;

            BramaPrzesuwna bramaPrzesuwna = elLewy as BramaPrzesuwna;
            if (bramaPrzesuwna != null && !bramaPrzesuwna.KierunekOtwieraniaLewy())
            {
                leftPrzekroj = null;
            }

            bramaPrzesuwna = elPrawy as BramaPrzesuwna;
            if (bramaPrzesuwna != null && bramaPrzesuwna.KierunekOtwieraniaLewy())
            {
                rightPrzekroj = null;
            }

            if (leftPrzekroj == null || (rightPrzekroj != null && rightPrzekroj > leftPrzekroj))
            {
                return rightPrzekroj;
            }
            return leftPrzekroj;
        }

        /// <summary>
        /// Only the gate or wicket flag is recalculated from the neighbours.
        /// </summary>
        public override void UstawWlasciwosciNaPodstawieSasiadow(Element elLewy, Element elPrawy)
        {
            UstawBramowyFurtkowy(elLewy, elPrawy);
        }

        /// <summary>
        /// Sets SlupBramowyFurtkowy to Tak for kinds F, B, N and W, and to Nie for P and for the
        /// empty kind of a post with no neighbours; posts without the property are left unchanged.
        /// </summary>
        private void UstawBramowyFurtkowy(Element elLewy, Element elPrawy)
        {
            Wlasciwosc wlSlupBramowyFurtkowy = GetWlasciwosc(NazwaWlasciwosciEnum.SlupBramowyFurtkowy);
            if (wlSlupBramowyFurtkowy != null)
            {
                string rodzaj_slupa = RodzajSlupaZeWzgleduNaSasiada(elLewy, elPrawy);
                if (rodzaj_slupa == "F" || rodzaj_slupa == "B" || rodzaj_slupa == "N" || rodzaj_slupa=="W") //P - Przęsłowy, N - Najazwowy, B - do Bramy, F - do Furtki
                {
                    wlSlupBramowyFurtkowy.WartoscWybrana = WartosciWlasciwosciEnum.Tak;
                }
                else
                {
                    wlSlupBramowyFurtkowy.WartoscWybrana = WartosciWlasciwosciEnum.Nie;
                }
            }
        }

        /// <summary>
        /// Buried posts use the buried calculation, all others the foot calculation.
        /// </summary>
        public static double MinDlugoscSlupa(ElementNieSlup elPoprz, SlupStalowy slup, ElementNieSlup elNast)
        {
            if (slup.IsSlupGruntowy())
            {
                return MinDlugoscSlupaWkopanego(elPoprz, slup, elNast);
            }
            else
            {
                return MinDlugoscSlupaNaStopie(elPoprz, slup, elNast);
            }
        }

        /// <summary>
        /// 0 for foot-mounted posts; for buried posts the upper value from the SystemUniwersalny
        /// table, which is also 0 when no table entry matched.
        /// </summary>
        public static double MaxDlugoscSlupa(ElementNieSlup elPoprz, SlupStalowy slup, ElementNieSlup elNast)
        {
            double ret = 0.0;

            if (slup.IsSlupGruntowy())
            {
                ret = MaxDlugoscSlupaWkopanego(elPoprz, slup, elNast);
            }
            return ret;
        }

        /// <summary>
        /// Takes the larger neighbour requirement (clearance + height + plinth - arch +
        /// foundation), adds an elevation step between the neighbours and finally the rise above
        /// the fence.
        /// </summary>
        public static double MinDlugoscSlupaNaStopie(ElementNieSlup elPoprz, SlupStalowy slup, ElementNieSlup elNast)
        {
            double ret = 0.0;
            double val_elLewy = 0.0;
            double val_elPrawy = 0.0;

            // At most one side is dropped: a left sliding gate not opening left is ignored when a
            // right neighbour exists; otherwise a right sliding gate opening left is ignored when
            // a left neighbour exists.
            if (((elPoprz as BramaPrzesuwna)?.KierunekOtwieraniaLewy() == false) && elNast != null) { elPoprz = null; }
            else if (((elNast as BramaPrzesuwna)?.KierunekOtwieraniaLewy() == true) && elPoprz != null) { elNast = null; }

            if (elPoprz != null)
            {
                val_elLewy = elPoprz.GetPrzeswit() + elPoprz.Wysokosc + elPoprz.WysokoscPodmurowki() - elPoprz.GetWysokoscLuku() + elPoprz.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.WysokoscFundamentu);
                //Przześwit + podmurówka + ILE elementy pokrywaja sie na gruncie
            }
            if (elNast != null)
            {
                val_elPrawy = elNast.GetPrzeswit() + elNast.Wysokosc + elNast.WysokoscPodmurowki() - elNast.GetWysokoscLuku() + elNast.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.WysokoscFundamentu);
            }

            ret = Math.Max(val_elLewy, val_elPrawy);

            // When either neighbour sits above zero and above the other, the full elevation
            // difference is added, e.g. elevations 200 and 0 add 200. When a neighbour sits below
            // zero, only the part of the elevation difference not covered by the gap between the
            // requirements is added, e.g. elevations -100 and 0 with equal requirements add 100.
            if (elPoprz != null && elNast != null)
            {
                double valElPoprz = ProjektService.projekt.obrys.GetAbsoluteElevation(elPoprz);
                double valElNast = ProjektService.projekt.obrys.GetAbsoluteElevation(elNast);
                if (valElPoprz > 0 && valElPoprz > valElNast)
                    ret += Math.Abs(valElPoprz - valElNast);
                else if (valElNast > 0 && valElNast > valElPoprz)
                    ret += Math.Abs(valElPoprz - valElNast);
                else if (valElPoprz < 0 && valElPoprz - valElNast < val_elLewy - val_elPrawy)
                    ret += Math.Abs(valElPoprz - valElNast - (val_elLewy - val_elPrawy));
                else if (valElNast < 0 && valElNast - valElPoprz < val_elPrawy - val_elLewy)
                    ret += Math.Abs((valElNast - valElPoprz) - (val_elPrawy - val_elLewy));
            }
            // The rise is added after the elevation step, so it counts once regardless of the
            // neighbour heights.
            ret += IleWystajeNadOgrodzenie(elPoprz, slup, elNast);
            return ret;
        }

        private static double DlugoscSlupaWkopanegoPrzyBramiePSOdStronyNapedu(BramaPrzesuwna brama, SlupStalowy slup)
        {
            return brama.WersjaPosesja ? MinDlugoscSlupaWkopanego(new Przeslo(brama.WersjaPosesja) { ListaWlasciwosci = brama.GetListaWlasciwosciCopy() }, slup, null) : MinDlugoscSlupaWkopanego(brama, slup, null);
        }

        /// <summary>
        /// Rounding step for buried span-kind posts set DoZabetonowania in
        /// MinDlugoscSlupaWkopanego; other buried posts round to 100. As a public static field, a
        /// change affects every such calculation.
        /// </summary>
        public static int SlupPrzeslowyDoZabetonowaniaysokoscZaokraglenie = 200;

        /// <summary>
        /// Returns [minimum, maximum] buried length from fixed values for SystemUniwersalny
        /// neighbours; [0, 0] means no entry matched, and MinDlugoscSlupaWkopanego then computes
        /// the length itself. Type checks use GetType() equality, so only these exact classes
        /// match.
        /// </summary>
        private static double[] MinMaxDlugoscSlupaWkopanegoSystemUniwersalny(ElementNieSlup elPoprz, SlupStalowy slup, ElementNieSlup elNast)
        {
            double[] ret = new double[2];
            ret[0] = 0;
            ret[1] = 0;

            // The left neighbour is read first and writes both values directly. Two-leaf gates,
            // left-opening sliding gates and wickets map heights 1350, 1500 and 1650 to a fixed
            // length of 2000, 2200 and 2400; other heights leave zeros.
            if (elPoprz != null && elPoprz.GetRodzajOgrodzenia() == "SystemUniwersalny")
            {
                ElementNieSlup elP = elPoprz;
                if (elP.GetType() == typeof(BramaDwuskrzydlowa))
                {
                    if (((BramaDwuskrzydlowa)elP).Wysokosc == 1350)
                    {
                        ret[0] = 2000;
                        ret[1] = 2000;
                    }
                    else if (((BramaDwuskrzydlowa)elP).Wysokosc == 1500)
                    {
                        ret[0] = 2200;
                        ret[1] = 2200;
                    }
                    else if (((BramaDwuskrzydlowa)elP).Wysokosc == 1650)
                    {
                        ret[0] = 2400;
                        ret[1] = 2400;
                    }
                }
                else if (elP.GetType() == typeof(BramaPrzesuwna) && ((BramaPrzesuwna)elP).KierunekOtwieraniaLewy())
                {
                    if (((BramaPrzesuwna)elP).Wysokosc == 1350)
                    {
                        ret[0] = 2000;
                        ret[1] = 2000;
                    }
                    else if (((BramaPrzesuwna)elP).Wysokosc == 1500)
                    {
                        ret[0] = 2200;
                        ret[1] = 2200;
                    }
                    else if (((BramaPrzesuwna)elP).Wysokosc == 1650)
                    {
                        ret[0] = 2400;
                        ret[1] = 2400;
                    }
                }
                else if (elP.GetType() == typeof(Furtka))
                {
                    if (((Furtka)elP).Wysokosc == 1350)
                    {
                        ret[0] = 2000;
                        ret[1] = 2000;
                    }
                    else if (((Furtka)elP).Wysokosc == 1500)
                    {
                        ret[0] = 2200;
                        ret[1] = 2200;
                    }
                    else if (((Furtka)elP).Wysokosc == 1650)
                    {
                        ret[0] = 2400;
                        ret[1] = 2400;
                    }
                }
                else if (elP.GetType() == typeof(Przeslo))
                {
                    // Spans give a range with maximum 2400. Height 1200 gives minimum 2200 with a
                    // 300 plinth, 2000 with another plinth and 1800 with none; 1350 gives 2000
                    // without a plinth and 2200 with one; 1650 gives 2200 without and 2400 with.
                    if (((Przeslo)elP).Wysokosc == 1200)
                    {
                        if (((Przeslo)elP).WysokoscPodmurowki() == 300)
                        {
                            ret[0] = 2200;
                            ret[1] = 2400;
                        }
                        else if (((Przeslo)elP).WysokoscPodmurowki() > 0)
                        {
                            ret[0] = 2000;
                            ret[1] = 2400;
                        }
                        else
                        {
                            ret[0] = 1800;
                            ret[1] = 2400;
                        }
                    }
                    else if (((Przeslo)elP).Wysokosc == 1350)
                    {
                        if (!((Przeslo)elP).HasPodmurowka())
                        {
                            ret[0] = 2000;
                            ret[1] = 2400;
                        }
                        else
                        {
                            ret[0] = 2200;
                            ret[1] = 2400;
                        }
                    }
                    else if (((Przeslo)elP).Wysokosc == 1650)
                    {
                        if (!((Przeslo)elP).HasPodmurowka())
                        {
                            ret[0] = 2200;
                            ret[1] = 2400;
                        }
                        else
                        {
                            ret[0] = 2400;
                            ret[1] = 2400;
                        }
                    }
                }
            }

            // The right neighbour then adjusts the result. After a left Przeslo, a right gate or
            // wicket overwrites the span's range with its fixed length, e.g. a 1200 span without
            // plinth, [1800, 2400], beside a 1500 Furtka becomes [2200, 2200]; otherwise the value
            // is merged through UstawWartoscWiesza.
            if (elNast != null && elNast.GetRodzajOgrodzenia() == "SystemUniwersalny")
            {
                ElementNieSlup elP = elNast;
                if (elP.GetType() == typeof(BramaDwuskrzydlowa))
                {
                    if (elPoprz is Przeslo)
                    {
                        if (((BramaDwuskrzydlowa)elP).Wysokosc == 1350)
                        {
                            ret[0] = 2000;
                            ret[1] = 2000;
                        }
                        else if (((BramaDwuskrzydlowa)elP).Wysokosc == 1500)
                        {
                            ret[0] = 2200;
                            ret[1] = 2200;
                        }
                        else if (((BramaDwuskrzydlowa)elP).Wysokosc == 1650)
                        {
                            ret[0] = 2400;
                            ret[1] = 2400;
                        }
                    }
                    else
                    {
                        // Merging keeps the larger minimum and the smaller non-zero maximum, e.g.
                        // an empty left side, [0, 0], with a 1350 gate becomes [2000, 2000].
                        if (((BramaDwuskrzydlowa)elP).Wysokosc == 1350)
                        {
                            UstawWartoscWiesza(ret, 0, 2000);
                            UstawWartoscWiesza(ret, 1, 2000);
                        }
                        else if (((BramaDwuskrzydlowa)elP).Wysokosc == 1500)
                        {
                            UstawWartoscWiesza(ret, 0, 2200);
                            UstawWartoscWiesza(ret, 1, 2200);
                        }
                        else if (((BramaDwuskrzydlowa)elP).Wysokosc == 1650)
                        {
                            UstawWartoscWiesza(ret, 0, 2400);
                            UstawWartoscWiesza(ret, 1, 2400);
                        }
                    }
                }
                else if (elP.GetType() == typeof(BramaPrzesuwna) && ((BramaPrzesuwna)elP).KierunekOtwieraniaPrawy())
                {
                    // A right sliding gate takes part only when KierunekOtwieraniaPrawy() is true,
                    // and then follows the same overwrite-or-merge rule as the two-leaf gate.
                    if (elPoprz is Przeslo)
                    {
                        if (((BramaPrzesuwna)elP).Wysokosc == 1350)
                        {
                            ret[0] = 2000;
                            ret[1] = 2000;
                        }
                        else if (((BramaPrzesuwna)elP).Wysokosc == 1500)
                        {
                            ret[0] = 2200;
                            ret[1] = 2200;
                        }
                        else if (((BramaPrzesuwna)elP).Wysokosc == 1650)
                        {
                            ret[0] = 2400;
                            ret[1] = 2400;
                        }
                    }
                    else
                    {
                        if (((BramaPrzesuwna)elP).Wysokosc == 1350)
                        {
                            UstawWartoscWiesza(ret, 0, 2000);
                            UstawWartoscWiesza(ret, 1, 2000);
                        }
                        else if (((BramaPrzesuwna)elP).Wysokosc == 1500)
                        {
                            UstawWartoscWiesza(ret, 0, 2200);
                            UstawWartoscWiesza(ret, 1, 2200);
                        }
                        else if (((BramaPrzesuwna)elP).Wysokosc == 1650)
                        {
                            UstawWartoscWiesza(ret, 0, 2400);
                            UstawWartoscWiesza(ret, 1, 2400);
                        }
                    }
                }
                else if (elP.GetType() == typeof(Furtka))
                {
                    // A right wicket after a left-opening sliding gate is ignored, so the gate's
                    // values stay; after an empty or any other left side it is merged.
                    if (elPoprz is Przeslo)
                    {
                        if (((Furtka)elP).Wysokosc == 1350)
                        {
                            ret[0] = 2000;
                            ret[1] = 2000;
                        }
                        else if (((Furtka)elP).Wysokosc == 1500)
                        {
                            ret[0] = 2200;
                            ret[1] = 2200;
                        }
                        else if (((Furtka)elP).Wysokosc == 1650)
                        {
                            ret[0] = 2400;
                            ret[1] = 2400;
                        }
                    }
                    else if (!(elPoprz is BramaPrzesuwna && ((BramaPrzesuwna)elPoprz).KierunekOtwieraniaLewy()))
                    {
                        if (((Furtka)elP).Wysokosc == 1350)
                        {
                            UstawWartoscWiesza(ret, 0, 2000);
                            UstawWartoscWiesza(ret, 1, 2000);
                        }
                        else if (((Furtka)elP).Wysokosc == 1500)
                        {
                            UstawWartoscWiesza(ret, 0, 2200);
                            UstawWartoscWiesza(ret, 1, 2200);
                        }
                        else if (((Furtka)elP).Wysokosc == 1650)
                        {
                            UstawWartoscWiesza(ret, 0, 2400);
                            UstawWartoscWiesza(ret, 1, 2400);
                        }
                    }
                }
                else if (elP.GetType() == typeof(Przeslo))
                {
                    // A right span is ignored after a two-leaf gate, a left-opening sliding gate
                    // or a wicket, so their fixed lengths are kept; otherwise its range is merged,
                    // e.g. an empty left side and a 1650 span with plinth give [2400, 2400].
                    if (!(elPoprz is BramaDwuskrzydlowa) && !(elPoprz is BramaPrzesuwna && ((BramaPrzesuwna)elPoprz).KierunekOtwieraniaLewy()) && !(elPoprz is Furtka))
                    {
                        if (((Przeslo)elP).Wysokosc == 1200)
                        {
                            if (((Przeslo)elP).WysokoscPodmurowki() == 300)
                            {
                                UstawWartoscWiesza(ret, 0, 2200);
                                UstawWartoscWiesza(ret, 1, 2400);
                            }
                            else if (((Przeslo)elP).WysokoscPodmurowki() > 0)
                            {
                                UstawWartoscWiesza(ret, 0, 2000);
                                UstawWartoscWiesza(ret, 1, 2400);
                            }
                            else
                            {
                                UstawWartoscWiesza(ret, 0, 1800);
                                UstawWartoscWiesza(ret, 1, 2400);
                            }
                        }
                        else if (((Przeslo)elP).Wysokosc == 1350)
                        {
                            if (!((Przeslo)elP).HasPodmurowka())
                            {
                                UstawWartoscWiesza(ret, 0, 2000);
                                UstawWartoscWiesza(ret, 1, 2400);
                            }
                            else
                            {
                                UstawWartoscWiesza(ret, 0, 2200);
                                UstawWartoscWiesza(ret, 1, 2400);
                            }
                        }
                        else if (((Przeslo)elP).Wysokosc == 1650)
                        {
                            if (!((Przeslo)elP).HasPodmurowka())
                            {
                                UstawWartoscWiesza(ret, 0, 2200);
                                UstawWartoscWiesza(ret, 1, 2400);
                            }
                            else
                            {
                                UstawWartoscWiesza(ret, 0, 2400);
                                UstawWartoscWiesza(ret, 1, 2400);
                            }
                        }
                    }
                }
            }

            return ret;
        }
        /// <summary>
        /// Index 0 keeps the larger value; any other index keeps the smaller one, with 0 treated as
        /// unset and always replaced. E.g. [1800, 2400] given 2200 at index 0 and 2400 at index 1
        /// becomes [2200, 2400].
        /// </summary>
        private static void UstawWartoscWiesza(double[] tab, int index, double wartosc_nastepna)
        {
            if (index == 0)
            {
                if (wartosc_nastepna > tab[index])
                {
                    tab[index] = wartosc_nastepna;
                }
            }
            else
            {
                if (wartosc_nastepna < tab[index] || tab[index] == 0)
                {
                    tab[index] = wartosc_nastepna;
                }
            }
        }

        /// <summary>
        /// Upper value of the table, 0 when nothing matched.
        /// </summary>
        public static double MaxDlugoscSlupaWkopanego(ElementNieSlup elPoprz, SlupStalowy slup, ElementNieSlup elNast)
        {
            return MinMaxDlugoscSlupaWkopanegoSystemUniwersalny(elPoprz, slup, elNast)[1];
        }

        /// <summary>
        /// A table match returns its minimum rounded up to a multiple of 100. Without one, each
        /// side needs digging allowance + height + plinth, or for a non-universal side the plinth
        /// above ground less the arch height. The larger side is taken, an elevation step between
        /// neighbours is added, Jaspis posts add 120, and the total is rounded up to 100, or to 200
        /// for a span-kind post set DoZabetonowania.
        /// </summary>
        public static double MinDlugoscSlupaWkopanego(ElementNieSlup elPoprz, SlupStalowy slup, ElementNieSlup elNast)
        {
            int zaokraglenie = 100;
            double ret = 0.0;
            double val_elLewy = 0.0;
            double val_elPrawy = 0.0;
            double roznica = 0.0;

            ret = MinMaxDlugoscSlupaWkopanegoSystemUniwersalny(elPoprz, slup, elNast)[0];
            if (ret > 0)
            {
                // The table values are multiples of 100, so they come back as they are, e.g. 2200
                // stays 2200.
                ret = Math.Ceiling(ret / zaokraglenie) * zaokraglenie;
                return ret;
            }

            // For a posesja sliding gate on the non-matching side (left not opening left, right
            // opening left), a Przeslo built from a copy of its properties is used in its place,
            // so the gate is measured like a span; a panel-variant gate stays as it is.
            if (((elPoprz as BramaPrzesuwna)?.KierunekOtwieraniaLewy() == false))
            {
                if (elPoprz.WersjaPosesja)
                    elPoprz = new Przeslo(elPoprz.WersjaPosesja) { ListaWlasciwosci = elPoprz.GetListaWlasciwosciCopy() };
            }
            else if (((elNast as BramaPrzesuwna)?.KierunekOtwieraniaLewy() == true) && elNast.WersjaPosesja) { elNast = new Przeslo(elNast.WersjaPosesja) { ListaWlasciwosci = elNast.GetListaWlasciwosciCopy() }; }

            if (elPoprz != null)
            {
                if (elPoprz.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    val_elLewy = elPoprz.NaddatekDlugosciWkopaniaSlupaWZiemie() + elPoprz.Wysokosc + elPoprz.WysokoscPodmurowki();
                }
                else
                {
                    val_elLewy = elPoprz.NaddatekDlugosciWkopaniaSlupaWZiemie() + elPoprz.Wysokosc + elPoprz.GetPomurowkaNadZiemia() - elPoprz.GetWysokoscLuku();
                }
            }
            if (elNast != null)
            {
                if (elNast.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    val_elPrawy = elNast.NaddatekDlugosciWkopaniaSlupaWZiemie() + elNast.Wysokosc + elNast.WysokoscPodmurowki();
                }
                else
                {
                    val_elPrawy = elNast.NaddatekDlugosciWkopaniaSlupaWZiemie() + elNast.Wysokosc + elNast.GetPomurowkaNadZiemia() - elNast.GetWysokoscLuku();
                }
            }

            // roznica is the left requirement minus the right one; its sign selects which
            // elevation differences are added below.
            ret = Math.Max(val_elLewy, val_elPrawy);
            roznica = val_elLewy - val_elPrawy;
            // The elevation step applies only when both neighbours lie on a segment of the
            // outline.
            if (elPoprz != null && elNast != null && ProjektService.projekt.obrys.GetOdcinekNaKtorymJestElement(elPoprz) != null && ProjektService.projekt.obrys.GetOdcinekNaKtorymJestElement(elNast) != null)
            {
                double valElPoprz = ProjektService.projekt.obrys.GetAbsoluteElevation(elPoprz);
                double valElNast = ProjektService.projekt.obrys.GetAbsoluteElevation(elNast);
                double roznicaElementy = valElPoprz - valElNast;
                // With the left requirement larger, the elevation difference is added in full when
                // the right neighbour sits higher, or when the left sits higher by more than the
                // requirement gap. E.g. requirements 1800 and 1500 with elevations 0 and 100 add
                // 100; elevations 500 and 0 add 500; elevations 200 and 0 add nothing. With equal
                // requirements the full difference is always added.
                if (roznica > 0)
                {
                    if (roznicaElementy < 0 || (roznicaElementy > 0 && Math.Abs(roznicaElementy) > Math.Abs(roznica)))
                        ret += Math.Abs(roznicaElementy);
                }
                else if (roznica < 0)
                {
                    // Mirror of the branch above: the drop is added when the left sits higher, or
                    // when the right sits higher by more than the height gap.
                    if (roznicaElementy > 0 || (roznicaElementy < 0 && Math.Abs(roznicaElementy) > Math.Abs(roznica)))
                        ret += Math.Abs(roznicaElementy);
                }
                else
                    ret += Math.Abs(valElPoprz - valElNast);
            }
            // Same 120 as the Jaspis rise in IleWystajeNadOgrodzenie, added before rounding.
            if (slup.SlupJaspis)
            {
                ret += 120.0;
            }
            zaokraglenie = 100;
            Wlasciwosc wlMontaz = slup.GetWlasciwosc(NazwaWlasciwosciEnum.Montaz);
            // Only a post of kind P set DoZabetonowania uses the larger step. The kind is taken
            // from the neighbours as replaced above, so a sliding gate turned into a Przeslo
            // counts as a span side here.
            if (wlMontaz != null && wlMontaz.WartoscWybrana == WartosciWlasciwosciEnum.DoZabetonowania)
            {
                zaokraglenie = slup.RodzajSlupaZeWzgleduNaSasiada(elPoprz, elNast) == "P" ? SlupPrzeslowyDoZabetonowaniaysokoscZaokraglenie : 100;
            }
            
            // Rounds up to the step, e.g. 1830 gives 1900 with step 100 and 2000 with step 200.
            ret = Math.Ceiling(ret / zaokraglenie) * zaokraglenie;
            return ret;
        }
    }
}
