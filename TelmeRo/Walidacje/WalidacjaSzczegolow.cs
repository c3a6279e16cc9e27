/*
 * Validates a fence project's outline and adjusts which property values its elements may take. The
 * checks read the segments and elements of ProjektService.projekt.obrys and return lists of
 * symbols, UIDs, elements or suggested corrections. Neighbours are found through segment lookups,
 * either by position (the Rzedna variants) or by list order. Many rules depend on whether a
 * neighbour's RodzajOgrodzenia is SystemUniwersalny. Post cross-sections are checked per run of
 * steel posts: SprawdzPrzekrojeSlupow splits a segment into runs and SprawdzGrupeSlupow proposes
 * new sections for each run. SprawdzStopySlupow and OgraniczListeWyboruWartosciWlasciwosci change
 * WarunekSpelniony and Wyswietlic flags on the shared model, and other checks read those flags, so
 * the order of calls changes the results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRo.ProjectClasses;
using TelmeRo.WlasciwosciClasses;
using System.Data.SQLite;
using TelmeRo.DBService;
using System.Data;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.Podstawowe;

namespace TelmeRo.Walidacje
{
    /// <summary>
    /// Holds no fields, so every check reflects the project as it is at call time. The checks that
    /// take a segment symbol return null when the symbol is not found, and an empty list when
    /// nothing fails, so callers must handle both.
    /// </summary>
    public class WalidacjaSzczegolow : IDisposable
    {

        /// <summary>
        /// Collects the symbols of segments whose DlugoscPozostala is above zero. The Where query
        /// is lazy, so both Any and Select run it, which calls DlugoscPozostala twice for each
        /// segment. When nothing matches, a new empty list is returned.
        /// </summary>
        public List<string> OdcinkiNieWypelnione()
        {
            var x = ProjektService.projekt.obrys.odcinki.Where(r => r.DlugoscPozostala() > 0);

            if (!x.Any())
                return new List<string>();

            else
                return x.Select(r => r.Symbol).ToList();
        }

        /// <summary>
        /// Works like the method above but keeps segments with a negative DlugoscPozostala. A
        /// segment at exactly zero appears in neither list.
        /// </summary>
        public List<string> OdcinkiPrzekroczone()
        {
            var x = ProjektService.projekt.obrys.odcinki.Where(r => r.DlugoscPozostala() < 0);

            if (!x.Any())
                return new List<string>();

            else
                return x.Select(r => r.Symbol).ToList();
        }

        /// <summary>
        /// Pairs each element with the next element by position and reports both symbols when the
        /// pair collides. Each symbol is added only once, even when an element collides with both
        /// of its neighbours. A null next element, for example at the end of a segment, is skipped.
        /// </summary>
        public List<string> ElementyKolizyjne()
        {
            var lista = new List<string>();

            foreach (var odc in ProjektService.projekt.obrys.odcinki)
            {
                foreach (var el in odc.elementy)
                {
                    var elNast = odc.GetElementNastepnyRzedna(el);

                    if (elNast != null)
                    {
                        // Exemption checked before the collision test: the pair is skipped when
                        // both Wzor values contain "sodalit" (ignoring case) and the pair is
                        // panel–panel, panel then sliding gate, or sliding gate then panel. For
                        // example, two such Przeslo elements side by side are not reported,
                        // although two non-posts would otherwise collide.
                        if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor).ToString().ToLower().Contains("sodalit"))
                        {
                            if (elNast.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor).ToString().ToLower().Contains("sodalit"))
                            {
                                if ((el is Przeslo && elNast is Przeslo) || (el is Przeslo && elNast is BramaPrzesuwna) || (el is BramaPrzesuwna && elNast is Przeslo))
                                {
                                    continue;
                                }
                            }
                        }

                        // A post next to a non-post is the expected layout and passes. Two posts
                        // collide unless either one is SlupMurowany or PortaLux: a SlupStalowy
                        // followed by a SlupMurowany passes, while two SlupStalowy are reported.
                        // Two non-posts, such as Przeslo then Furtka, are reported unless the
                        // exemption above applied.
                        if ((el.IsSlup() && elNast.IsSlup() && el.GetType() != typeof(SlupMurowany) && elNast.GetType() != typeof(SlupMurowany) && el.GetType() != typeof(PortaLux) && elNast.GetType() != typeof(PortaLux)) || (!el.IsSlup() && !elNast.IsSlup()))
                        {
                            if (!lista.Contains(el.Symbol))
                                lista.Add(el.Symbol);
                            if (!lista.Contains(elNast.Symbol))
                                lista.Add(elNast.Symbol);
                        }
                    }
                }
            }

            return lista;
        }

        /// <summary>
        /// Reports both symbols of each position-adjacent pair in which a PortaLux borders
        /// something other than a panel or a wicket. Each symbol is added once.
        /// </summary>
        public List<string> ElementyKolizyjnePortalux()
        {
            var lista = new List<string>();

            foreach (var odc in ProjektService.projekt.obrys.odcinki)
            {
                foreach (var el in odc.elementy)
                {
                    var elNast = odc.GetElementNastepnyRzedna(el);

                    if (elNast != null)
                    {
                        // Because && binds tighter than ||, this reads as (el is neither Przeslo
                        // nor Furtka and the next is PortaLux) or (el is PortaLux and the next is
                        // neither Przeslo nor Furtka). For example, SlupStalowy then PortaLux is
                        // reported, while Furtka then PortaLux is not.
                        if ((!(el is Przeslo) && !(el is Furtka)) && elNast is PortaLux || (el is PortaLux && !(elNast is Przeslo) && !(elNast is Furtka)))
                        {
                            if (!lista.Contains(el.Symbol))
                                lista.Add(el.Symbol);
                            if (!lista.Contains(elNast.Symbol))
                                lista.Add(elNast.Symbol);
                        }
                    }
                }
            }

            return lista;
        }

        /// <summary>
        /// For each PortaLux with a KierunekZadaszenia property, the roof direction says which side
        /// must hold a Furtka. L needs one before the element and P needs one after it; otherwise
        /// the PortaLux symbol is reported. A missing property, or any other value, is not checked.
        /// </summary>
        public List<string> ElementyKolizyjnePortaluxKierunek()
        {
            var lista = new List<string>();

            foreach (var odc in ProjektService.projekt.obrys.odcinki)
            {
                foreach (var el in odc.elementy)
                {
                    if (el is PortaLux)
                    {
                        var wlasc = el.GetWlasciwosc(NazwaWlasciwosciEnum.KierunekZadaszenia);

                        if (wlasc != null)
                        {
                            if (wlasc.WartoscWybrana == WartosciWlasciwosciEnum.L)
                            {
                                // The L case looks up the previous element in list order
                                // (GetElementPoprzedni), while the P case below uses the next
                                // element by position (GetElementNastepnyRzedna). The two
                                // directions therefore find their neighbour in different ways.
                                if (!(odc.GetElementPoprzedni(el) is Furtka))
                                {
                                    if (!lista.Contains(el.Symbol))
                                        lista.Add(el.Symbol);
                                }
                            }
                            else if (wlasc.WartoscWybrana == WartosciWlasciwosciEnum.P)
                            {
                                if (!(odc.GetElementNastepnyRzedna(el) is Furtka))
                                {
                                    if (!lista.Contains(el.Symbol))
                                        lista.Add(el.Symbol);
                                }
                            }
                        }
                    }
                }
            }

            return lista;
        }

        /// <summary>
        /// Returns the symbols of the first overlapping pair found across all segments, in segment
        /// order. Returns an empty list when no pair overlaps. Only one pair is ever reported per
        /// call.
        /// </summary>
        public List<string> ElementyZachodzace()
        {
            foreach (var odc in ProjektService.projekt.obrys.odcinki)
            {
                // Sorts a copy, so the order of odc.elementy is left unchanged. After sorting by
                // Rzedna1, only neighbouring pairs need to be compared.
                var lista = new List<Element>(odc.elementy);
                lista.Sort(delegate(Element e1, Element e2) { return e1.Rzedna1.CompareTo(e2.Rzedna1); });

                for (int i = 0; i < lista.Count - 1; i++)
                {
                    // An overlap means the earlier element's Rzedna2 lies past the next element's
                    // Rzedna1. For example, an element ending at 2000 followed by one starting at
                    // 1990 overlaps by 10 and is returned.
                    if (lista[i].Rzedna2 > lista[i + 1].Rzedna1)
                    {
                        // Tiny differences count as touching rather than overlapping. An end of
                        // 2000.0000003 against a start of 2000 differs by 3e-7, which is below
                        // 5e-7, so the pair is skipped.
                        if(Math.Abs(lista[i].Rzedna2 - lista[i + 1].Rzedna1) < 0.0000005)
                        {
                            continue;
                        }

                        // A PortaLux and a Furtka may overlap, in either order.
                        if (lista[i] is PortaLux && lista[i + 1] is Furtka)
                        {
                            continue;
                        }
                        if (lista[i] is Furtka && lista[i + 1] is PortaLux)
                        {
                            continue;
                        }
                        // Returns at the first real overlap, so later overlaps stay hidden until
                        // this one is resolved.
                        return new List<string> { lista[i].Symbol, lista[i + 1].Symbol };
                    }
                }
            }

            return new List<string>();
        }

        /// <summary>
        /// Metoda sprawdza czy długości słupów stalowych odcinka mieszczą się w dopuszczalnym zakresie
        /// </summary>
        /// <param name="symbolOdcinka"></param>
        /// <returns></returns>
        public List<object[]> SprawdzDlugosciSlupow(string symbolOdcinka)
        {
            // Each entry is the object[] built by ZwrocWyjatek, so one post can contribute up to
            // two entries.
            List<object[]> listaWyjatkow = new List<object[]>();
            // An unknown symbol gives null rather than an empty list.
            var odcinek = ProjektService.projekt.obrys[symbolOdcinka];

            if (odcinek == null)
                return null;

            foreach (var slup in odcinek.elementy.OfType<SlupStalowy>())
            {
                // Neighbours are looked up by position on the whole outline, not only this
                // segment. The as cast turns a neighbouring post, or a missing neighbour, into
                // null before it reaches MinDlugoscSlupa and MaxDlugoscSlupa.
                var elPoprz = ProjektService.projekt.obrys.GetElementPoprzedniRzedna(slup) as ElementNieSlup;
                var elNast = ProjektService.projekt.obrys.GetElementNastepnyRzedna(slup) as ElementNieSlup;

                double nowaMinimalnaWysokoscSlupa = SlupStalowy.MinDlugoscSlupa(elPoprz, slup, elNast);
                double nowaMaxymalnaWysokoscSlupa = SlupStalowy.MaxDlugoscSlupa(elPoprz, slup, elNast);

                var wyjatek = ZwrocWyjatek(slup, elPoprz, elNast, nowaMinimalnaWysokoscSlupa, nowaMaxymalnaWysokoscSlupa);

                if (wyjatek != null)
                    listaWyjatkow.Add(wyjatek);

                // A post with a DodatkoweSlup and WrocDoLinii set to Tak is also checked through
                // its extra post. The null check on the property runs first, so posts without
                // WrocDoLinii skip this step.
                if (slup.DodatkoweSlup != null && slup.GetWlasciwosc(NazwaWlasciwosciEnum.WrocDoLinii) != null && slup.GetWartoscWybrana(NazwaWlasciwosciEnum.WrocDoLinii) == WartosciWlasciwosciEnum.Tak)
                {
                    wyjatek = ZwrocWyjatekDlaDodatkowegoSlupa(slup, elNast);

                    if (wyjatek != null)
                        listaWyjatkow.Add(wyjatek);
                }
            }

            return listaWyjatkow;
        }

        /// <summary>
        /// Computes the limits for DodatkoweSlup, using DodatkowePrzeslo as its previous neighbour
        /// and the main post's next neighbour. It passes the main post to ZwrocWyjatek, so the
        /// entry carries the main post's symbol, UID and height. The explicit (SlupStalowy) cast
        /// throws InvalidCastException if DodatkoweSlup is any other type.
        /// </summary>
        private object[] ZwrocWyjatekDlaDodatkowegoSlupa(SlupStalowy slup, ElementNieSlup elNast)
        {
            ElementNieSlup nowyElPoprz = slup.DodatkowePrzeslo as ElementNieSlup;
            var nowaMinimalnaWysokoscSlupa = SlupStalowy.MinDlugoscSlupa(nowyElPoprz, (SlupStalowy)slup.DodatkoweSlup, elNast);
            var nowaMaksymalnaWysokoscSlupa = SlupStalowy.MaxDlugoscSlupa(nowyElPoprz, (SlupStalowy)slup.DodatkoweSlup, elNast);

            return ZwrocWyjatek(slup, nowyElPoprz, elNast, nowaMinimalnaWysokoscSlupa, nowaMaksymalnaWysokoscSlupa);
        }

        /// <summary>
        /// Compares the post's Wysokosc with the limits. A value of zero or below on either limit
        /// means no limit on that side. When the minimum fires, the maximum is not checked, so only
        /// one entry per call is possible.
        /// </summary>
        private object[] ZwrocWyjatek(SlupStalowy slup, ElementNieSlup elPoprz, ElementNieSlup elNast, double nowaMinimalnaWysokoscSlupa, double nowaMaxymalnaWysokoscSlupa)
        {
            var mon = slup.GetWlasciwosc(NazwaWlasciwosciEnum.Montaz);
            // Applies only to DoZabetonowania posts whose minimum is zero or above and whose
            // maximum is exactly zero. For these, the minimum is raised to the current height
            // rounded up to a step, and the rounded value replaces the minimum only when it is
            // larger.
            if (mon != null && mon.WartoscWybrana == WartosciWlasciwosciEnum.DoZabetonowania)
            {
                if (nowaMinimalnaWysokoscSlupa >= 0 && nowaMaxymalnaWysokoscSlupa == 0)
                {
                    // The step is the SlupStalowy constant when RodzajSlupaZeWzgleduNaSasiada
                    // returns "P", and 100 otherwise. Math.Ceiling of height over step, multiplied
                    // by the step, gives the rounded height. A rounded value above the current
                    // height then makes the post report as too short, with the rounded value as
                    // the target.
                    int zaokraglenie = slup.RodzajSlupaZeWzgleduNaSasiada(elPoprz, elNast) == "P" ? SlupStalowy.SlupPrzeslowyDoZabetonowaniaysokoscZaokraglenie : 100;
                    double zaokraglonyDoZabetonowania = Math.Ceiling(slup.Wysokosc / zaokraglenie) * zaokraglenie;
                    if (zaokraglonyDoZabetonowania > nowaMinimalnaWysokoscSlupa)
                        nowaMinimalnaWysokoscSlupa = zaokraglonyDoZabetonowania;
                }
            }

            // Entry layout is symbol, UID, current height, target height, target minus current.
            // For example, height 1500 with minimum 1700 gives [symbol, UID, 1500, 1700, 200].
            if (nowaMinimalnaWysokoscSlupa > 0 && nowaMinimalnaWysokoscSlupa > slup.Wysokosc)
            {
                return new object[] { slup.Symbol, slup.UID, slup.Wysokosc, nowaMinimalnaWysokoscSlupa, nowaMinimalnaWysokoscSlupa - slup.Wysokosc };
            }
            else if (nowaMaxymalnaWysokoscSlupa > 0 && nowaMaxymalnaWysokoscSlupa < slup.Wysokosc)
            {
                // A negative last value means the post must be shortened. For example, height 2200
                // with maximum 2000 gives a difference of -200.
                return new object[] { slup.Symbol, slup.UID, slup.Wysokosc, nowaMaxymalnaWysokoscSlupa, nowaMaxymalnaWysokoscSlupa - slup.Wysokosc };
            }

            return null;
        }

        /// <summary>
        /// Metoda ustala przekroje grupy słupów
        /// </summary>
        /// <param name="grupa"></param>
        /// <returns>zwraca przekroj slupow do zmiany item1 - slup, item2 nowy przekroj, item3 0 jeżeli przekrój wyrównano do słupa zmienianego, 1 jeżeli przekrój jest zwiększany</returns>
        private List<ValueTuple<SlupStalowy, PrzekrojSlupa, int>> SprawdzGrupeSlupow(List<SlupStalowy> grupa, SlupStalowy slupZmieniany)
        {
            // The largest PrzekrojMinimalny in the run and the largest selected Przekroj, both
            // ordered by the PrzekrojSlupa comparison.
            var maksymalnyPrzekrojMinimalny = grupa.Select(sl => sl.PrzekrojMinimalny).Max();
            var maksymalnyPrzekrojSlupa = grupa.Select(sl => new PrzekrojSlupa(sl.GetWartoscWybrana(NazwaWlasciwosciEnum.Przekroj))).Max();

            // The run's target section is its largest selected section, raised to the largest
            // minimum when it falls below that. For example, selected sections up to 80x80x3 with
            // one post needing 100x100x3 give a target of 100x100x3.
            if (maksymalnyPrzekrojSlupa != null && maksymalnyPrzekrojMinimalny != null && maksymalnyPrzekrojSlupa < maksymalnyPrzekrojMinimalny)
            {
                maksymalnyPrzekrojSlupa = maksymalnyPrzekrojMinimalny;
            }

            var ret = new List<ValueTuple<SlupStalowy, PrzekrojSlupa, int>>();

            foreach (var el in grupa)
            {
                // The Contains result is the same on every iteration. When the edited post belongs
                // to this run, every post follows the edited post's section with flag 0, instead
                // of the run's target.
                if (grupa.Contains(slupZmieniany))
                {
                    // The edited post's section, raised to the run's largest minimum when it is
                    // smaller.
                    var przekrojDlaWszystkich = new PrzekrojSlupa(slupZmieniany.GetWartoscWybrana(NazwaWlasciwosciEnum.Przekroj));
                    if (przekrojDlaWszystkich < maksymalnyPrzekrojMinimalny)
                    {
                        przekrojDlaWszystkich = maksymalnyPrzekrojMinimalny;
                    }

                    // Only widths are compared. A post at 120x120x2 in a run set to 120x120x3 gets
                    // no entry. Each entry gets a fresh PrzekrojSlupa built from ToEnum().
                    if (new PrzekrojSlupa(el.GetWartoscWybrana(NazwaWlasciwosciEnum.Przekroj)).Szerokosc != przekrojDlaWszystkich.Szerokosc)
                    {
                        ret.Add(new ValueTuple<SlupStalowy, PrzekrojSlupa, int>(el, new PrzekrojSlupa(przekrojDlaWszystkich.ToEnum()), 0));
                    }
                }
                else
                {
                    // When the run has no edited post, smaller posts are raised to the target with
                    // flag 1. Larger posts are never lowered here.
                    if (new PrzekrojSlupa(el.GetWartoscWybrana(NazwaWlasciwosciEnum.Przekroj)) < maksymalnyPrzekrojSlupa)
                    {
                        // The three nested conditions leave a post unchanged when the target is
                        // NxNx3 and the post is at NxNx2 of the same width N (80, 100 or 120) and
                        // its PrzekrojMinimalny does not exceed that NxNx2. For example, with
                        // target 100x100x3, a post at 100x100x2 with minimum 80x80x2 is kept,
                        // while the same post with minimum 100x100x3 is raised.
                        if (maksymalnyPrzekrojSlupa.ToEnum() != WartosciWlasciwosciEnum._120x120x3 || el.GetWartoscWybrana(NazwaWlasciwosciEnum.Przekroj) != WartosciWlasciwosciEnum._120x120x2 || !(el.PrzekrojMinimalny <= new PrzekrojSlupa(WartosciWlasciwosciEnum._120x120x2)))
                            if (maksymalnyPrzekrojSlupa.ToEnum() != WartosciWlasciwosciEnum._100x100x3 || el.GetWartoscWybrana(NazwaWlasciwosciEnum.Przekroj) != WartosciWlasciwosciEnum._100x100x2 || !(el.PrzekrojMinimalny <= new PrzekrojSlupa(WartosciWlasciwosciEnum._100x100x2)))
                                if (maksymalnyPrzekrojSlupa.ToEnum() != WartosciWlasciwosciEnum._80x80x3 || el.GetWartoscWybrana(NazwaWlasciwosciEnum.Przekroj) != WartosciWlasciwosciEnum._80x80x2 || !(el.PrzekrojMinimalny <= new PrzekrojSlupa(WartosciWlasciwosciEnum._80x80x2)))
                                {
                                    var zamienionyNa140x140x3 = false;

                                    // With a target of 140x140x4, a post whose SasiadLewy or
                                    // SasiadPrawy contains "Box", and which has no enabled section
                                    // value at or above 140x140x4, gets 140x140x3 instead. The
                                    // flag suppresses the default entry below, and no entry is
                                    // added if the post is already at 140x140x3.
                                    if (maksymalnyPrzekrojSlupa.ToEnum() == WartosciWlasciwosciEnum._140x140x4)
                                    {
                                        if (el.SasiadLewy.Contains("Box") || el.SasiadPrawy.Contains("Box"))
                                        {
                                            if (!el.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj).listaWartosci.Where(r => new PrzekrojSlupa(r.NazwaAplikacyjna) >= new PrzekrojSlupa(WartosciWlasciwosciEnum._140x140x4)).Where(r => r.WarunekSpelniony).Any())
                                            {
                                                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Przekroj) != WartosciWlasciwosciEnum._140x140x3)
                                                {
                                                    ret.Add(new ValueTuple<SlupStalowy, PrzekrojSlupa, int>(el, new PrzekrojSlupa(WartosciWlasciwosciEnum._140x140x3), 1));
                                                }
                                                zamienionyNa140x140x3 = true;
                                            }
                                        }
                                    }

                                    if (!zamienionyNa140x140x3)
                                        ret.Add(new ValueTuple<SlupStalowy, PrzekrojSlupa, int>(el, maksymalnyPrzekrojSlupa, 1));
                                }
                    }
                    else if (new PrzekrojSlupa(el.GetWartoscWybrana(NazwaWlasciwosciEnum.Przekroj)).CompareTo(maksymalnyPrzekrojSlupa) == 0)
                    {
                        // A post already equal to a 140x140x4 target gets the same "Box" fallback
                        // to 140x140x3, with flag 1.
                        if (maksymalnyPrzekrojSlupa.ToEnum() == WartosciWlasciwosciEnum._140x140x4)
                        if (el.SasiadLewy.Contains("Box") || el.SasiadPrawy.Contains("Box"))
                        {
                            if (!el.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj).listaWartosci.Where(r => new PrzekrojSlupa(r.NazwaAplikacyjna) >= new PrzekrojSlupa(WartosciWlasciwosciEnum._140x140x4)).Where(r => r.WarunekSpelniony).Any())
                            {
                                ret.Add(new ValueTuple<SlupStalowy, PrzekrojSlupa, int>(el, new PrzekrojSlupa(WartosciWlasciwosciEnum._140x140x3), 1));
                            }
                        }
                    }
                }

                // Runs independently of the branches above. A post whose selected section is
                // marked unsatisfied in its own value list gets an entry with the target and flag
                // 1, so the same post can appear twice in the result.
                foreach (var pr in el.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj).listaWartosci)
                {
                    if (pr.NazwaAplikacyjna.Equals(el.GetWartoscWybrana(NazwaWlasciwosciEnum.Przekroj)) && !pr.WarunekSpelniony)
                    {
                        ret.Add(new ValueTuple<SlupStalowy, PrzekrojSlupa, int>(el, maksymalnyPrzekrojSlupa, 1));
                    }
                }
            }

            return ret;
        }

        /// <summary>
        ///  metoda zwraca zestaw elementow ,ze modelu systemu uniwersalnego,ktory nie spelnia wymagan colorboxa
        /// </summary>
        /// <param name="grupaElementow"></param>
        /// <returns></returns>
        private List<Element> SprawdzKolorySystemUni(List<Element> grupaElementow)
        {
            // Works within one group built by SprawdzKoloryElementowSystemUni, so neighbours are
            // taken from the list and not from the segment.
            var listaBlednychElementow = new List<Element>();
            for (int i = 0; i < grupaElementow.Count; i++)
            {
                var element = grupaElementow[i];
                // Elements without RodzajOgrodzenia are skipped. For the others, Kolor is read
                // without a null check, so they need a Kolor property.
                if (element.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) != null)
                {
                    var rodzajOgrodzenia = element.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana;
                    var kolor = element.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor).WartoscWybrana;

                    if (rodzajOgrodzenia == WartosciWlasciwosciEnum.SystemUniwersalny)
                    {
                        // Only universal-system double gates, wickets and sliding gates are
                        // judged. Panels and posts act only as the neighbours they are compared
                        // with.
                        if (element is BramaDwuskrzydlowa || element is Furtka || element is BramaPrzesuwna)
                        {
                            // The first element has no previous neighbour and the last has no
                            // next. On the first mismatch the element is added and continue skips
                            // the other side. For example, in the group [S1 RAL7016, gate RAL9005,
                            // S2 RAL9005], the gate is flagged through S1.
                            if (i > 0)
                            {
                                var elementPoprzedni = grupaElementow[i - 1];
                                if (elementPoprzedni != null && elementPoprzedni.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor) != null)
                                {
                                    var kolorPoprzedni = elementPoprzedni.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor).WartoscWybrana;
                                    if (kolor != kolorPoprzedni)
                                    {
                                        listaBlednychElementow.Add(element);
                                        continue;
                                    }
                                }
                            }
                            // The next neighbour is compared only when the previous one matched,
                            // was missing, or had no Kolor. The Contains check keeps the element
                            // from being added twice.
                            if (i < grupaElementow.Count - 1)
                            {
                                var elementNastepny = grupaElementow[i + 1];
                                if (elementNastepny != null && elementNastepny.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor) != null)
                                {
                                    var kolorNastepny = elementNastepny.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor).WartoscWybrana;
                                    if (kolor != kolorNastepny)
                                    {
                                        if (!listaBlednychElementow.Contains(element))
                                            listaBlednychElementow.Add(element);
                                        continue;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return listaBlednychElementow;
        }

        /// <summary>
        /// Metoda ustala przekroje slupow, jezeli przekroj slupa jest mniejszy niz przekroj slupa minimalny to musi zostac wzmocniony
        /// jezeli przekroj slupa jest wiekszy niz przekroj slupa minimalny to slup moze zostac pomniejszony
        /// </summary>
        /// <param name="odcinek">odcinek do sprawdzenia</param>
        /// <returns>Zwraca element do sprawdzenia item1 - slup, item2 - nowy przekrój, item3 - zmniejszenie (0), zwiekszenie (1)</returns>
        public List<ValueTuple<SlupStalowy, PrzekrojSlupa, int>> SprawdzPrzekrojeSlupow(Odcinek odcinek, string UIDAktywnegoElementu = "")
        {
            // Only a SlupStalowy found by the UID counts as the edited post. Any other result
            // leaves slupNowy null, so SprawdzGrupeSlupow raises each run to its own target.
            var aktywnyElement = odcinek.GetElementUID(UIDAktywnegoElementu);
            SlupStalowy slupNowy = null;
            if (aktywnyElement != null && aktywnyElement is SlupStalowy)
            {
                slupNowy = aktywnyElement as SlupStalowy;
            }
            var ret = new List<ValueTuple<SlupStalowy, PrzekrojSlupa, int>>();

            if (!odcinek.HasElements())
                return ret;

            var lista = new List<SlupStalowy>();

            // The walk starts at the first element in list order and then follows neighbours by
            // position.
            Element nastAkt = odcinek.elementy[0];

            do
            {
                if (nastAkt is SlupStalowy)
                {
                    lista.Add(nastAkt as SlupStalowy);
                }

                var element = odcinek.GetElementNastepnyRzedna(nastAkt);

                // A run ends when the next element by position is missing, a sliding gate, a panel
                // or a masonry post. Elements such as wickets or double gates between steel posts
                // keep the run going but are not added. For example, S1, Furtka, S2, Przeslo forms
                // the run [S1, S2].
                if (element == null || element is BramaPrzesuwna || element is Przeslo || element is SlupMurowany)
                {
                    ret.AddRange(SprawdzGrupeSlupow(lista, slupNowy));

                    lista = new List<SlupStalowy>();

                    // After a run closes, the walk resumes from GetElementNastepny (list order) of
                    // the current element, not from the boundary found by position. The loop ends
                    // when that lookup is null.
                    element = odcinek.GetElementNastepny(nastAkt);
                }

                nastAkt = element;
            }
            while (nastAkt != null);

            return ret;
        }

        /// <summary>
        /// Metoda sprawdza czy bramy i furtki systemu uniwersalnego mają kolor zgodny z kolorem elementów, które znajdują się bezpośrednio przy nich
        /// </summary>
        /// <param name="odcinek">odcinek do sprawdzenia</param>
        /// <returns>lista nieprawidlowych elementow</returns>
        public List<Element> SprawdzKoloryElementowSystemUni(Odcinek odcinek)
        {
            List<Element> listaBlednychElementow = new List<Element>();

            if (!odcinek.HasElements())
                return listaBlednychElementow;

            var lista = new List<Element>();

            Element nastAkt = odcinek.elementy[0];

            do
            {
                // Unlike the cross-section walk, every element is added to the group, panels and
                // gates included.
                lista.Add(nastAkt);

                var element = odcinek.GetElementNastepnyRzedna(nastAkt);

                // The next element starts a new group when: the current element is a P-opening
                // sliding gate followed by a steel post; the next element is an L-opening sliding
                // gate; there is no next element; or the next element is a panel or masonry post.
                // For example, with Przeslo, S1, L gate, S2, the group [Przeslo, S1] is checked
                // when the walk reaches S1.
                if ((nastAkt is BramaPrzesuwna && nastAkt.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.P && element is SlupStalowy)
                        || (element is BramaPrzesuwna && element.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.L)
                        || element == null
                        || element is Przeslo
                        || element is SlupMurowany)
                {
                    listaBlednychElementow.AddRange(SprawdzKolorySystemUni(lista));

                    lista = new List<Element>();

                    element = odcinek.GetElementNastepny(nastAkt);
                }

                nastAkt = element;
            }
            while (nastAkt != null);

            return listaBlednychElementow;
        }

        /// <summary>
        /// Metoda sprawdza czy kierunek otwierania furtki systemu uniwersalnego pasuje do sąsiedniej bramy przesuwnej lub dwuskrzydlowej
        /// </summary>
        /// <param name="odcinek"></param>
        /// <returns>Lista furtek i proponowanych kierunków otwierania</returns>
        public List<ValueTuple<Furtka, WartosciWlasciwosciEnum>> SprawdzKierunekFurtki(Odcinek odcinek)
        {
            List<ValueTuple<Furtka, WartosciWlasciwosciEnum>> listaBlednychElementow = new List<ValueTuple<Furtka, WartosciWlasciwosciEnum>>();

            if (!odcinek.HasElements())
                return listaBlednychElementow;

            // Only universal-system wickets are judged. For each side, the element beyond the
            // immediate neighbour decides the suggestion.
            var listaFurtek = odcinek.GetElementsOfType<Furtka>();

            foreach (var furtka in listaFurtek)
            {
                if (furtka.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    // The immediate neighbours come from list order. The next lookup steps one
                    // further by position to reach the element beyond them.
                    var elementPoprzedni = odcinek.GetElementPoprzedni(furtka);
                    var elementNastepny = odcinek.GetElementNastepny(furtka);

                    if (elementPoprzedni != null)
                    {
                        var elementPoprzedni2 = odcinek.GetElementPoprzedniRzedna(elementPoprzedni);

                        // On the left side, a double gate or a left-opening sliding gate turns PPO
                        // into a suggested LPO and LUL into PUL. Any other value gets no entry.
                        if (elementPoprzedni2 is BramaDwuskrzydlowa || (elementPoprzedni2 is BramaPrzesuwna && elementPoprzedni2.GetBramaPrzesuwna().KierunekOtwieraniaLewy()))
                        {
                            if (furtka.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.PPO)
                            {
                                listaBlednychElementow.Add(new ValueTuple<Furtka, WartosciWlasciwosciEnum>(furtka, WartosciWlasciwosciEnum.LPO));
                            }
                            else if (furtka.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.LUL)
                            {
                                listaBlednychElementow.Add(new ValueTuple<Furtka, WartosciWlasciwosciEnum>(furtka, WartosciWlasciwosciEnum.PUL));
                            }
                        }
                    }

                    if (elementNastepny != null)
                    {
                        var elementNastepny2 = odcinek.GetElementNastepnyRzedna(elementNastepny);

                        // On the right side, a double gate or a sliding gate that does not open
                        // left turns LPO into PPO and PUL into LUL. Both sides are checked
                        // independently, so one wicket can receive two suggestions.
                        if (elementNastepny2 is BramaDwuskrzydlowa || (elementNastepny2 is BramaPrzesuwna && !elementNastepny2.GetBramaPrzesuwna().KierunekOtwieraniaLewy()))
                        {
                            if (furtka.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.LPO)
                            {
                                listaBlednychElementow.Add(new ValueTuple<Furtka, WartosciWlasciwosciEnum>(furtka, WartosciWlasciwosciEnum.PPO));
                            }
                            else if (furtka.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.PUL)
                            {
                                listaBlednychElementow.Add(new ValueTuple<Furtka, WartosciWlasciwosciEnum>(furtka, WartosciWlasciwosciEnum.LUL));
                            }
                        }
                    }
                }
            }

            return listaBlednychElementow;
        }

        /// <summary>
        /// Metoda sprawdza czy inny element posiada system uniwersalny
        /// Wykorzystywane w celu dodatkowego opisu przy stopie
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool SprawdzCzySasiadSystemUniwersalny(Element item)
        {
            ElementNieSlup elP = null;
            ElementNieSlup NN = null;

            // Neighbours are looked up by position across the whole outline. Each lookup runs
            // twice, and posts never count because only ElementNieSlup values are kept.
            if (ProjektService.projekt.obrys.GetElementPoprzedniRzedna(item) is ElementNieSlup)
            {
                elP = ProjektService.projekt.obrys.GetElementPoprzedniRzedna(item) as ElementNieSlup;
            }

            if (ProjektService.projekt.obrys.GetElementNastepnyRzedna(item) is ElementNieSlup)
            {
                NN = ProjektService.projekt.obrys.GetElementNastepnyRzedna(item) as ElementNieSlup;
            }

            // Returns true if either non-post neighbour is universal, and false when both are
            // missing or are posts.
            if (elP != null && elP.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                return true;
            }
            if (NN != null && NN.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                return true;
            }

            return false;
        }

        #region Metody pomocnicze

        /// <summary>
        /// Takes the first number of a section name as the width. For example, _140x140x4 becomes
        /// "140x140x4" after removing underscores, and the first part, 140, is returned.
        /// </summary>
        private double GetSzerokoscPoPrzekroju(WartosciWlasciwosciEnum przekroj)
        {
            return Double.Parse(przekroj.ToString().Replace("_0", string.Empty).Replace("_", string.Empty).Split('x')[0]);
        }

        /// <summary>
        /// Metoda zwraca wiekszy przekroj
        /// </summary>
        /// <param name="przekroj1"></param>
        /// <param name="przekroj2"></param>
        /// <returns></returns>
        public WartosciWlasciwosciEnum ZwrocWiekszyPrzekroj(WartosciWlasciwosciEnum przekroj1, WartosciWlasciwosciEnum przekroj2)
        {
            // Cleans each name by removing "podwojny", then "_0", then any remaining "_". For
            // example, _120x120x3podwojny becomes "120x120x3", which splits into [120, 120, 3].
            var wartosci1 = przekroj1.ToString().Replace("podwojny", string.Empty).Replace("_0", string.Empty).Replace("_", string.Empty).Split('x');
            var wartosci2 = przekroj2.ToString().Replace("podwojny", string.Empty).Replace("_0", string.Empty).Replace("_", string.Empty).Split('x');

            var szerokoscLiczba1 = new int[wartosci1.Length];
            var szerokoscLiczba2 = new int[wartosci2.Length];

            // Both arrays are indexed with the first array's length, so both names must split into
            // at least that many numeric parts, or Int32.Parse and the indexing throw.
            for (int i = 0; i < wartosci1.Length; i++)
            {
                szerokoscLiczba1[i] = Int32.Parse(wartosci1[i]);
                szerokoscLiczba2[i] = Int32.Parse(wartosci2[i]);
            }

            // Width (index 0) decides first and wall (index 2) second, and ties return przekroj1.
            // For example, _100x100x3 against _120x120x2 returns the 120 one. Since "podwojny" is
            // ignored, _120x120x3podwojny against _120x120x3 returns the first argument.
            if (szerokoscLiczba1[0] < szerokoscLiczba2[0])
                return przekroj2;
            if (szerokoscLiczba1[0] > szerokoscLiczba2[0])
                return przekroj1;
            if (szerokoscLiczba1[2] < szerokoscLiczba2[2])
                return przekroj2;
            if (szerokoscLiczba1[2] > szerokoscLiczba2[2])
                return przekroj1;
            if (szerokoscLiczba1[2] == szerokoscLiczba2[2])
                return przekroj1;

            return WartosciWlasciwosciEnum._60x60x2;
        }
       
        /// <summary>
        /// Metoda wywolywana po stworzeniu xmla dla nowego obrysu
        /// </summary>
        /// <param name="odcinek"></param>
        public void WypelnijMinimalnyPrzekrojSlupaProwadzacego(Odcinek odcinek)
        {
            // One connection serves the whole loop and is disposed when the using block ends,
            // including when an exception leaves it.
            using (var conn = new SQLLiteServiceDaneApp(true))
            {
                foreach (var bramaPrzesuwna in odcinek.elementy.OfType<BramaPrzesuwna>())
                {
                    // Gates that are not WersjaPosesja get _120x120x3podwojny without any query.
                    if (!bramaPrzesuwna.WersjaPosesja)
                    {
                        bramaPrzesuwna.MinimalnyPrzekrojSlupaProwadzacego = WartosciWlasciwosciEnum._120x120x3podwojny;
                        continue;
                    }

                    // The where clause filters on the panel prefix from
                    // Przeslo.GetPrefixStatic(true), the gate's fence kind, and a height range
                    // that must contain the gate's height. For example, height 1500 gives
                    // "wysokosc_od<=1500 and wysokosc_do>=1500". The values are written straight
                    // into the SQL text.
                    var testowePola = new List<string> 
                        {
                            string.Format("symbol_elementu='{0}'", Przeslo.GetPrefixStatic(true)),
                            string.Format("Rodzaj_ogrodzenia='{0}'", bramaPrzesuwna.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia).ToString()),
                            string.Format("wysokosc_od<={0}", bramaPrzesuwna.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc).ToString()),
                            string.Format("wysokosc_do>={0}", bramaPrzesuwna.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc).ToString())
                        };

                    var przekroj = conn.GetStringValue(string.Format("select przekroj from Slupy_przekroje where {0}", string.Join(" and ", testowePola.ToArray())));

                    // A null or empty result falls back to _60x60x2. Otherwise the stored text is
                    // prefixed with "_" and parsed as an enum member name, so "100x100x3" becomes
                    // _100x100x3. Text that names no member makes Enum.Parse throw.
                    bramaPrzesuwna.MinimalnyPrzekrojSlupaProwadzacego = string.IsNullOrEmpty(przekroj) ? WartosciWlasciwosciEnum._60x60x2 : (WartosciWlasciwosciEnum)Enum.Parse(typeof(WartosciWlasciwosciEnum), "_" + przekroj);
                }
            }
        }

        /// <summary>
        /// Metoda zliczyc ile slupków murowanych przyleguje do sprawdzanej bramy
        /// - jest to potrzebne to okreslenia wysyłania informacji o ryglu EA LOCK
        /// </summary>
        /// <returns></returns>
        public List<string> SprawdzCzyBramaDwuskrzydlowaSasiadujeZSlupemMurowanym()
        {
            // Gathers results from every segment. Each qualifying gate contributes one symbol.
            var listaRet = new List<string>();

            foreach (var obrys in ProjektService.projekt.obrys.odcinki)
            {
              listaRet.AddRange(SprawdzCzyBramaDwuskrzydlowaSasiadujeZSlupemMurowanym(obrys.Symbol));
            }

            return listaRet;
        }

        /// <summary>
        /// Metoda zliczyc ile slupków murowanych przyleguje do sprawdzanej bramy
        /// - jest to potrzebne to okreslenia wysyłania informacji o ryglu EA LOCK
        /// </summary>
        /// <returns></returns>
        public List<string> SprawdzCzyBramaDwuskrzydlowaSasiadujeZSlupemMurowanym(string symbolOdcinka)
        {
            var listaRet = new List<string>();

            var odcinek = ProjektService.projekt.obrys[symbolOdcinka];

            if (odcinek == null)
                return null;

            var listaBramDwuskrzydlowych = odcinek.GetElementsOfType<BramaDwuskrzydlowa>();

            foreach (var bramaDwuskrzydlowa in listaBramDwuskrzydlowych)
            {
                // Only automatic double gates count. A masonry post directly before or after the
                // gate in list order adds the gate's symbol once.
                if (bramaDwuskrzydlowa.GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) == WartosciWlasciwosciEnum.Automatyczny)
                {
                    var elementPoprzedni = odcinek.GetElementPoprzedni(bramaDwuskrzydlowa);
                    var elementNastepny = odcinek.GetElementNastepny(bramaDwuskrzydlowa);

                    if ((elementPoprzedni != null && elementPoprzedni is SlupMurowany) ||
                    (elementNastepny != null && elementNastepny is SlupMurowany))
                    {
                        listaRet.Add(bramaDwuskrzydlowa.Symbol);
                    }
                }
            }

            return listaRet;
        }

        /// <summary>
        /// Metoda sprawdza czy slup sasiadujący z bramą skrzydlową automatyczną ma przekrój 140x140 i daszek LED
        /// </summary>
        /// <returns></returns>
        public List<object[]> CzySlupSasiadujacyZBramaDwuskrzydlowaJest140LED(string symbolOdcinka)
        {
            var listaRet = new List<object[]>();

            var odcinek = ProjektService.projekt.obrys[symbolOdcinka];

            if (odcinek == null)
                return null;

            var listaSlupow = odcinek.GetElementsOfType<SlupStalowy>();

            foreach (var slup in listaSlupow)
            {
                var elementPoprzedni = odcinek.GetElementPoprzedni(slup);
                var elementNastepny = odcinek.GetElementNastepny(slup);

                // The accepted sections for a post beside an automatic double gate.
                var dozwoloneWartosci = new List<WartosciWlasciwosciEnum> { WartosciWlasciwosciEnum._140x140x3, WartosciWlasciwosciEnum._140x140x4 };

                // Posts with a universal-system neighbour on either side are skipped here.
                // CzyKtorysSlupSasiadujacyZBramaDwuskrzydlowaJestLEDBialPom handles those layouts.
                if ((elementPoprzedni == null || elementPoprzedni.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) != WartosciWlasciwosciEnum.SystemUniwersalny) &&
                    (elementNastepny == null || elementNastepny.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) != WartosciWlasciwosciEnum.SystemUniwersalny))
                {
                    if ((elementPoprzedni != null && elementPoprzedni is BramaDwuskrzydlowa && elementPoprzedni.GetBramaDwuskrzydlowa().GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) == WartosciWlasciwosciEnum.Automatyczny) ||
                    (elementNastepny != null && elementNastepny is BramaDwuskrzydlowa && elementNastepny.GetBramaDwuskrzydlowa().GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) == WartosciWlasciwosciEnum.Automatyczny))
                    {
                        // A post fails when its section is not 140x140x3 or 140x140x4, or its
                        // Daszek is not LED. The third value is true when the element before the
                        // post is any double gate.
                        if (!dozwoloneWartosci.Contains(slup.GetWartoscWybrana(NazwaWlasciwosciEnum.Przekroj)) || slup.GetWartoscWybrana(NazwaWlasciwosciEnum.Daszek) != WartosciWlasciwosciEnum.LED)
                        {
                            listaRet.Add(new object[] { slup.Symbol, slup.UID, elementPoprzedni != null && elementPoprzedni is BramaDwuskrzydlowa });
                        }
                    }
                }
            }

            return listaRet;
        }

        /// <summary>
        /// Metoda sprawdza czy brama dwuskrzydlowa posiada słupy
        /// </summary>
        /// <returns></returns>
        public List<object[]> CzyBramaDSSystemUniwersalnyPosiadaSlupy(string symbolOdcinka)
        {
            var listaRet = new List<object[]>();

            var odcinek = ProjektService.projekt.obrys[symbolOdcinka];

            if (odcinek == null)
                return null;

            var listaBramDS = odcinek.GetElementsOfType<BramaDwuskrzydlowa>();

            // Only universal-system double gates are checked, using neighbours in list order.
            foreach (var bram in listaBramDS)
            {
                if (bram.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    var elementPoprzedni = odcinek.GetElementPoprzedni(bram);
                    var elementNastepny = odcinek.GetElementNastepny(bram);

                    // The is test is false for null, so a missing neighbour counts as a missing
                    // steel post. The third value flags a double gate directly before this gate.
                    if (!(elementPoprzedni is SlupStalowy) || !(elementNastepny is SlupStalowy))
                    {
                        listaRet.Add(new object[] { bram.Symbol, bram.UID, elementPoprzedni != null && elementPoprzedni is BramaDwuskrzydlowa });
                    }
                }
            }

            return listaRet;
        }

        /// <summary>
        /// Metoda sprawdza czy brama przesuwna posiada słup lewy lub prawy
        /// </summary>
        /// <returns></returns>
        public List<object[]> CzyBramaPSSystemUniwersalnyPosiadaSlupy(string symbolOdcinka)
        {
            var listaRet = new List<object[]>();

            var odcinek = ProjektService.projekt.obrys[symbolOdcinka];

            if (odcinek == null)
                return null;

            var listaBramPS = odcinek.GetElementsOfType<BramaPrzesuwna>();

            foreach (var bram in listaBramPS)
            {
                if (bram.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    var elementPoprzedni = odcinek.GetElementPoprzedni(bram);
                    var elementNastepny = odcinek.GetElementNastepny(bram);

                    // A P-opening gate needs a steel post before it, and an L-opening gate needs
                    // one after it. Any other opening value is not checked.
                    if (bram.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.P)
                    {
                        if (!(elementPoprzedni is SlupStalowy))
                        {
                            listaRet.Add(new object[] { bram.Symbol, bram.UID, elementPoprzedni != null && elementPoprzedni is BramaPrzesuwna });
                        }
                    }
                    else if (bram.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.L)
                    {
                        // In both branches, the third value tells whether the element before the
                        // gate is a sliding gate, even here where the element after is checked.
                        if (!(elementNastepny is SlupStalowy))
                        {
                            listaRet.Add(new object[] { bram.Symbol, bram.UID, elementPoprzedni != null && elementPoprzedni is BramaPrzesuwna });
                        }
                    }
                }
            }

            return listaRet;
        }

        /// <summary>
        /// Metoda sprawdza czy furtka systemu uniwersalnego posiada z obu stron słupy o tym samym przekroju
        /// </summary>
        /// <returns></returns>
        public List<object[]> CzyFurtkaSystemUniwersalnyPosiadaSlupy(string symbolOdcinka)
        {
            var listaRet = new List<object[]>();

            var odcinek = ProjektService.projekt.obrys[symbolOdcinka];

            if (odcinek == null)
                return null;

            var listaFurtek = odcinek.GetElementsOfType<Furtka>();

            foreach (var furtka in listaFurtek)
            {
                if (furtka.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    var elementPoprzedni = odcinek.GetElementPoprzedni(furtka);
                    var elementNastepny = odcinek.GetElementNastepny(furtka);

                    // A universal-system wicket is reported when either list-order neighbour is
                    // missing or is not a steel post.
                    if (!(elementPoprzedni is SlupStalowy) || !(elementNastepny is SlupStalowy))
                    {
                        listaRet.Add(new object[] { furtka.Symbol, furtka.UID, elementPoprzedni != null && elementPoprzedni is Furtka });
                    }

                    // Count covers the whole list, so once any wicket in the segment has an entry,
                    // later wickets skip the section comparison. When it runs, unequal Przekroj
                    // values on the two neighbours report the wicket.
                    if (listaRet.Count == 0 && elementPoprzedni != null && elementNastepny != null && elementPoprzedni.GetWartoscWybrana(NazwaWlasciwosciEnum.Przekroj) != elementNastepny.GetWartoscWybrana(NazwaWlasciwosciEnum.Przekroj))
                    {
                        listaRet.Add(new object[] { furtka.Symbol, furtka.UID, elementPoprzedni != null && elementPoprzedni is Furtka });
                    }
                }
            }

            return listaRet;
        }

        /// <summary>
        /// Metoda sprawdza czy brama dwuskrzydlowa posiada słup lewy i prawy
        /// </summary>
        /// <returns></returns>
        public List<object[]> CzyBramaDSTOPPosiadaSlupy(string symbolOdcinka)
        {
            var listaRet = new List<object[]>();

            var odcinek = ProjektService.projekt.obrys[symbolOdcinka];

            if (odcinek == null)
                return null;

            var listaBramDS = odcinek.GetElementsOfType<BramaDwuskrzydlowa>();

            foreach (var bram in listaBramDS)
            {
                // Checks every automatic double gate, whatever its fence kind, using neighbours by
                // position rather than by list order.
                if (bram.GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) == WartosciWlasciwosciEnum.Automatyczny)
                {
                    var elementPoprzedni = odcinek.GetElementPoprzedniRzedna(bram);
                    var elementNastepny = odcinek.GetElementNastepnyRzedna(bram);

                    if (!(elementPoprzedni is SlupStalowy) || !(elementNastepny is SlupStalowy))
                    {
                        listaRet.Add(new object[] { bram.Symbol, bram.UID, elementPoprzedni != null && elementPoprzedni is BramaDwuskrzydlowa });
                    }
                }
            }

            return listaRet;
        }

        /// <summary>
        /// Metoda sprawdza czy rodzaj stopy słupów bramowych i furtkowych montowanych na stopie jest dozwolony
        /// </summary>
        /// <param name="symbolOdcinka"></param>
        /// <returns></returns>
        public List<object[]> SprawdzStopySlupow(string symbolOdcinka)
        {
            var listaRet = new List<object[]>();

            var odcinek = ProjektService.projekt.obrys[symbolOdcinka];

            if (odcinek == null)
                return null;

            var listaSlupow = odcinek.GetElementsOfType<SlupStalowy>();

            foreach (SlupStalowy slup in listaSlupow)
            {
                // Only posts mounted on a Stopa are judged.
                if (slup.GetWartoscWybrana(NazwaWlasciwosciEnum.Montaz) == WartosciWlasciwosciEnum.Stopa)
                {
                    // FastWayWarunekSpelniony runs on RodzajStopy before the flags are read.
                    // SlupBramowyFurtkowy is then read without a null check, so these posts need
                    // that property.
                    slup.FastWayWarunekSpelniony(NazwaWlasciwosciEnum.RodzajStopy, true, false);

                    if (slup.GetWlasciwosc(NazwaWlasciwosciEnum.SlupBramowyFurtkowy).WartoscWybrana == WartosciWlasciwosciEnum.Tak)
                    {
                        foreach (var rodzajStopy in slup.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajStopy).listaWartosci)
                        {
                            // For gate and wicket posts, _100x150 is disabled in the model itself
                            // before the check. The flag stays false after the method returns, and
                            // a post with that foot selected is always reported.
                            if (rodzajStopy.NazwaAplikacyjna == WartosciWlasciwosciEnum._100x150)
                                rodzajStopy.WarunekSpelniony = false;

                            if (rodzajStopy.NazwaAplikacyjna == slup.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajStopy) && !rodzajStopy.WarunekSpelniony)
                            {
                                listaRet.Add(new object[] { slup.Symbol, slup.UID });
                            }
                        }
                        
                    }
                }
            }

            return listaRet;
        }


        /// <summary>
        /// Metoda sprawdza czy kazdy slup ma odpowienidni sposab montazu
        /// </summary>
        /// <param name="symbolOdcinka"></param>
        /// <returns></returns>
        public List<SlupStalowy> SprawdzSposobMontazu(string symbolOdcinka)
        {
            var listaRet = new List<SlupStalowy>();

            var odcinek = ProjektService.projekt.obrys[symbolOdcinka];

            if (odcinek == null)
                return null;

            var listaSlupow = odcinek.GetElementsOfType<SlupStalowy>();

            foreach (SlupStalowy slup in listaSlupow)
            {
                // A post is added when its selected Montaz value is marked unsatisfied. Duplicate
                // value names would add the post more than once.
                foreach (var mW in slup.GetWlasciwosc(NazwaWlasciwosciEnum.Montaz).listaWartosci)
                {
                    if (slup.GetWartoscWybrana(NazwaWlasciwosciEnum.Montaz) == mW.NazwaAplikacyjna && !mW.WarunekSpelniony)
                    {
                        listaRet.Add(slup);
                    }
                }
            }       

            return listaRet;
        }


        /// <summary>
        /// Metoda sprawdza czy kolor slupa jest poprawny
        /// - w przypadku zmiany wzoru
        /// </summary>
        /// <param name="symbolOdcinka"></param>
        /// <returns></returns>
        public List<SlupStalowy> SprawdzKolor(string symbolOdcinka)
        {
            var listaRet = new List<SlupStalowy>();

            var odcinek = ProjektService.projekt.obrys[symbolOdcinka];

            if (odcinek == null)
                return null;

            var listaSlupow = odcinek.GetElementsOfType<SlupStalowy>();

            foreach (SlupStalowy slup in listaSlupow)
            {
                // Works the same way for the selected Kolor value.
                foreach (var mW in slup.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor).listaWartosci)
                {
                    if (slup.GetWartoscWybrana(NazwaWlasciwosciEnum.Kolor) == mW.NazwaAplikacyjna && !mW.WarunekSpelniony)
                    {
                        listaRet.Add(slup);
                    }
                }
            }

            return listaRet;
        }

        public List<Element> SprawdzPoprawnoscWlasciwosciElementow(string symbolOdcinka)
        {
            var listaRet = new List<Element>();

            Odcinek odcinek = ProjektService.projekt.obrys[symbolOdcinka];
            if (odcinek == null)
                return null;

            foreach (var item in odcinek.elementy)
            {
                // Only Kolor and Daszek are judged. An element failing both is added twice.
                var zakCols = new List<NazwaWlasciwosciEnum>()
                {
                    NazwaWlasciwosciEnum.Kolor,
                    NazwaWlasciwosciEnum.Daszek
                };

                foreach (var wlasciwosc in item.ListaWlasciwosci)
                {
                    foreach (var wartosc in wlasciwosc.listaWartosci)
                    {
                        // Matches the selected value of a Kolor or Daszek property when any entry
                        // with that name is marked unsatisfied.
                        if (wlasciwosc.WartoscWybrana == wartosc.NazwaAplikacyjna && wlasciwosc.listaWartosci.Any(r => r.NazwaAplikacyjna == wartosc.NazwaAplikacyjna && !r.WarunekSpelniony) &&
                            zakCols.Contains(wlasciwosc.NazwaAplikacyjna))
                        {
                            listaRet.Add(item);
                        }
                    }
                }
            }

            return listaRet;
        }

        /// <summary>
        /// Metoda ogranicza listę dostępnych wartości właściwości elementu w zależności od elementów sąsiednich
        /// </summary>
        /// <param name="el"></param>
        public static void OgraniczListeWyboruWartosciWlasciwosci(Element el)
        {
            // A null element is ignored.
            if (el == null)
                return;

            // The segment lookup is used without a null check, so the element must lie on a
            // segment of the outline.
            var odc = ProjektService.projekt.obrys.GetOdcinekNaKtorymJestElement(el);
            var elPoprz = odc.GetElementPoprzedniRzedna(el);
            var NN = odc.GetElementNastepnyRzedna(el);

            /*
             * Metoda sprawdza czy są elementy systemu uniwersalnego, aby odpowiednio oznaczyć potencjalnie nie pasujące elementy do wytypowanych słupów
             */
            bool czyJestSystemUniwersalny = false;
            // Aluminium segments get no changes at all; even the dependency recomputation is
            // skipped. The universal-neighbour flag uses only the positional neighbours, before
            // the post fallback below.
            if (odc.SystemOgrodzen != SystemOgrodzen.Aluminium)
            {
                if((elPoprz is ElementNieSlup && elPoprz.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny) || ((NN is ElementNieSlup && NN.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)))
                    czyJestSystemUniwersalny = true;

                // The dependency recomputation runs first and every rule after it writes on top,
                // so neighbour rules override its results. Within this method, later blocks also
                // override earlier ones; the minimum-section pass at the end comes last.
                sprawdzListeWartosciDlaElementu(el);

                if (el is SlupStalowy)
                {
                    SlupStalowy slup = el as SlupStalowy;

                    // Positional lookups are null at the ends of a segment. The post's own
                    // GetSasiadLewy and GetSasiadPrawy fill the gap, so rodzajSlupa and all later
                    // neighbour rules see them.
                    if (elPoprz == null)
                        elPoprz = slup.GetSasiadLewy(el);

                    if (NN == null)
                        NN = slup.GetSasiadPrawy(el);

                    string rodzajSlupa = slup.RodzajSlupaZeWzgleduNaSasiada(elPoprz, NN);


                    // Every section is re-enabled first, so flags from an earlier call do not
                    // carry over. The branches below then disable values.
                    var wlPrz = el.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj);

                    if (wlPrz != null)
                    { 
                    foreach (var przekroj in wlPrz.listaWartosci)
                    {
                        przekroj.WarunekSpelniony = true;
                    }
                    }

                    // For codes F, B, N and W, 60x60x2 and 120x120x2 are disabled while 80x80x3,
                    // 100x100x3 and 140x140x4 are enabled. The else branch does the reverse, and
                    // sections not named keep the reset flag.
                    if (rodzajSlupa == "F" || rodzajSlupa == "B" || rodzajSlupa == "N" || rodzajSlupa == "W")
                    {
                        if (wlPrz != null)
                        {
                        foreach (var przekroj in wlPrz.listaWartosci)
                        {

                            if (przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._60x60x2 || przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._120x120x2)
                            {
                                przekroj.WarunekSpelniony = false;
                            }
                            else if (przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._80x80x3 || przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._100x100x3 || przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._140x140x4)
                            {
                                przekroj.WarunekSpelniony = true;
                            }
                            // These rules sit inside the loop over section values, so they repeat
                            // for each value. The Montaz and RodzajSlupka writes are the same
                            // every time; only the 300x60 flags depend on the current value.
                            if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Przekroj) == WartosciWlasciwosciEnum._120x120x3)
                            {
                                foreach (var pr in el.GetWlasciwosc(NazwaWlasciwosciEnum.Montaz).listaWartosci)
                                {
                                    if (pr.NazwaAplikacyjna == WartosciWlasciwosciEnum.DoZabetonowania)
                                        pr.WarunekSpelniony = true;
                                }
                            }

                            // A Jaspis or OPAL pattern on either neighbour sets RodzajSlupka to
                            // SlupJaspis, reading that property without a null check, and enables
                            // 300x60x2 and 300x60x3. Otherwise an existing RodzajSlupka becomes
                            // SlupZwykly and those sections are disabled. Each side reads as
                            // (neighbour not null && pattern), joined by ||.
                            if (NN != null && NN.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.Jaspis || elPoprz != null && elPoprz.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.Jaspis)
                            {
                                el.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajSlupka).WartoscWybrana = WartosciWlasciwosciEnum.SlupJaspis;

                                if (przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._300x60x2 || przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._300x60x3)
                                {
                                    przekroj.WarunekSpelniony = true;
                                }
                            }

                            else if (NN != null && NN.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.OPAL || elPoprz != null && elPoprz.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.OPAL)
                            {
                                el.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajSlupka).WartoscWybrana = WartosciWlasciwosciEnum.SlupJaspis;

                                if (przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._300x60x2 || przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._300x60x3)
                                {
                                    przekroj.WarunekSpelniony = true;
                                }
                            }
                            else if (el.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajSlupka) != null)
                            {
                                el.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajSlupka).WartoscWybrana = WartosciWlasciwosciEnum.SlupZwykly;

                                if (przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._300x60x2 || przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._300x60x3)
                                {
                                    przekroj.WarunekSpelniony = false;
                                }
                            }
                            // With no neighbour on either side, even after the fallback, the
                            // segment's default Wzor decides. This can switch back to SlupJaspis
                            // and re-enable the 300x60 sections after the branch above chose
                            // SlupZwykly.
                            if (elPoprz == null && NN == null)
                            {
                                if (ProjektService.projekt.obrys.GetWlasciwosciDomyslneOdcinka(odc.Symbol).GetWlasciwosc(NazwaWlasciwosciEnum.Wzor, "").WartoscWybrana == WartosciWlasciwosciEnum.Jaspis || ProjektService.projekt.obrys.GetWlasciwosciDomyslneOdcinka(odc.Symbol).GetWlasciwosc(NazwaWlasciwosciEnum.Wzor, "").WartoscWybrana == WartosciWlasciwosciEnum.OPAL)
                                {
                                    el.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajSlupka).WartoscWybrana = WartosciWlasciwosciEnum.SlupJaspis;

                                    if (przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._300x60x2 || przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._300x60x3)
                                    {
                                        przekroj.WarunekSpelniony = true;
                                    }
                                }
                            }
                        }
                        }
                    }
                    else
                    {
                        // Codes other than F, B, N and W allow the lighter sections and disable
                        // 80x80x3, 100x100x3 and 140x140x4.
                        if (wlPrz != null)
                        { 
                        foreach (var przekroj in wlPrz.listaWartosci)
                        {
                            if (przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._80x80x3 || przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._100x100x3 || przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._140x140x4)
                            {
                                przekroj.WarunekSpelniony = false;
                            }
                            else if (przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._60x60x2 || przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._120x120x2)
                            {
                                przekroj.WarunekSpelniony = true;
                            }
                            // Here DoZabetonowania is disabled when 120x120x3 is selected and
                            // enabled otherwise. In the F, B, N, W branch it is only ever enabled.
                            if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Przekroj) == WartosciWlasciwosciEnum._120x120x3)
                            {
                                foreach (var pr in el.GetWlasciwosc(NazwaWlasciwosciEnum.Montaz).listaWartosci)
                                {
                                    if (pr.NazwaAplikacyjna == WartosciWlasciwosciEnum.DoZabetonowania)
                                        pr.WarunekSpelniony = false;
                                }
                            }
                            else
                            {
                                foreach (var pr in el.GetWlasciwosc(NazwaWlasciwosciEnum.Montaz).listaWartosci)
                                {
                                    if (pr.NazwaAplikacyjna == WartosciWlasciwosciEnum.DoZabetonowania)
                                        pr.WarunekSpelniony = true;
                                }
                            }
                            // Without a universal neighbour, Stopa is disabled for a selected
                            // 120x120x2 and enabled for anything else. With one, Stopa is left
                            // alone here, and the Montaz block further down disables it.
                            if (!czyJestSystemUniwersalny)
                            {
                                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Przekroj) == WartosciWlasciwosciEnum._120x120x2)
                                    foreach (var pr in el.GetWlasciwosc(NazwaWlasciwosciEnum.Montaz).listaWartosci)
                                    {
                                        if (pr.NazwaAplikacyjna == WartosciWlasciwosciEnum.Stopa)
                                            pr.WarunekSpelniony = false;
                                    }
                                else
                                    foreach (var pr in el.GetWlasciwosc(NazwaWlasciwosciEnum.Montaz).listaWartosci)
                                    {
                                        if (pr.NazwaAplikacyjna == WartosciWlasciwosciEnum.Stopa)
                                            pr.WarunekSpelniony = true;
                                    }
                            }
                            if (NN != null && NN.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.Jaspis || elPoprz != null && elPoprz.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.Jaspis)
                            {
                                el.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajSlupka).WartoscWybrana = WartosciWlasciwosciEnum.SlupJaspis;

                                if (przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._300x60x2 || przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._300x60x3)
                                {
                                    przekroj.WarunekSpelniony = true;
                                }
                            }
                            else if (NN != null && NN.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.OPAL || elPoprz != null && elPoprz.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.OPAL)
                            {
                                el.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajSlupka).WartoscWybrana = WartosciWlasciwosciEnum.SlupJaspis;

                                if (przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._300x60x2 || przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._300x60x3)
                                {
                                    przekroj.WarunekSpelniony = true;
                                }
                            }
                            else if (el.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajSlupka) != null)
                            {
                                el.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajSlupka).WartoscWybrana = WartosciWlasciwosciEnum.SlupZwykly;

                                if (przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._300x60x2 || przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._300x60x3)
                                {
                                    przekroj.WarunekSpelniony = false;
                                }
                            }
                            // The default-pattern fallback in this branch applies only to
                            // WersjaPosesja segments, while the F, B, N, W branch applies it to
                            // every segment.
                            if (odc.WersjaPosesja && elPoprz == null && NN == null)
                            {
                                if (ProjektService.projekt.obrys.GetWlasciwosciDomyslneOdcinka(odc.Symbol).GetWlasciwosc(NazwaWlasciwosciEnum.Wzor, "").WartoscWybrana == WartosciWlasciwosciEnum.Jaspis || ProjektService.projekt.obrys.GetWlasciwosciDomyslneOdcinka(odc.Symbol).GetWlasciwosc(NazwaWlasciwosciEnum.Wzor, "").WartoscWybrana == WartosciWlasciwosciEnum.OPAL)
                                {
                                    //slupki Jaspis oraz OPAL tylko Posesja
                                    el.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajSlupka).WartoscWybrana = WartosciWlasciwosciEnum.SlupJaspis;

                                    if (przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._300x60x2 || przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._300x60x3)
                                    {
                                        przekroj.WarunekSpelniony = true;
                                    }
                                }
                            }
                        }
                        }
                    }

                    //sasiad w systemie uniwersalnym
                    if ((elPoprz != null && elPoprz.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) != null && elPoprz.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny) ||
                        (NN != null && NN.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) != null && NN.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny))
                    {
                        // With a universal neighbour, the heavier listed sections are disabled and
                        // 60x60x2, 80x80x2 and 100x100x2 are enabled. A universal sliding gate
                        // after the post opening P, or before it opening L, also disables every
                        // width other than 80. For example, a post before a P-opening universal
                        // gate keeps only 80x80x2, because 80x80x3 is already off.
                        if (wlPrz != null)
                        { 
                        foreach (var przekroj in wlPrz.listaWartosci)
                        {
                            if (przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._80x80x3 || przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._120x120x2 || przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._120x120x3 || przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._100x100x3 || przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._140x140x3 || przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._140x140x4)
                            {
                                przekroj.WarunekSpelniony = false;
                            }
                            else if (przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._60x60x2 || przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._80x80x2 || przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._100x100x2)
                            {
                                przekroj.WarunekSpelniony = true;
                            }
                            //jezeli brama przesuwna systemu uniwersalnego przyleguje z prawej
                            if (NN is BramaPrzesuwna && NN.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny && NN.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.P
                                && new PrzekrojSlupa(przekroj.NazwaAplikacyjna).Szerokosc != 80)
                            {
                                przekroj.WarunekSpelniony = false;
                            }
                            //jezeli brama przesuwna systemu uniwersalnego przyleguje z lewej
                            if (elPoprz is BramaPrzesuwna && elPoprz.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny && elPoprz.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.L
                                && new PrzekrojSlupa(przekroj.NazwaAplikacyjna).Szerokosc != 80)
                            {
                                przekroj.WarunekSpelniony = false;
                            }
                            // For an F post, the wicket is taken from the previous neighbour, or
                            // else from the next. A wicket of Wysokosc 1650 disables 60x60x2.
                            if (rodzajSlupa == "F")
                            {
                                Furtka f = elPoprz as Furtka;
                                if (f == null)
                                    f = NN as Furtka;

                                if ((f.Wysokosc == 1650 && przekroj.NazwaAplikacyjna == WartosciWlasciwosciEnum._60x60x2))
                                {
                                    przekroj.WarunekSpelniony = false;
                                }
                            }
                        }
                        }
                    }

                    // Daszek and Kolor depend on the layout. If every neighbour is universal
                    // (CzyUkladTylkoUniwersalny), D0, D1 and D2 are hidden, D6 is shown and
                    // allowed, and only the three gloss RAL colours are allowed.
                    var kolDas = el.GetWlasciwosc(NazwaWlasciwosciEnum.Daszek);
                    var kol = el.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor);

                    if (CzyUkladTylkoUniwersalny(elPoprz, NN))
                    {
                        if (kolDas != null)
                        { 
                        foreach (var daszenk in kolDas.listaWartosci)
                        {

                            if (daszenk.NazwaAplikacyjna == WartosciWlasciwosciEnum.D0Zaslepka ||
                                daszenk.NazwaAplikacyjna == WartosciWlasciwosciEnum.D1Kula ||
                                daszenk.NazwaAplikacyjna == WartosciWlasciwosciEnum.D2Koperta)
                            {
                                daszenk.Wyswietlic = false;
                            }

                            else if (daszenk.NazwaAplikacyjna == WartosciWlasciwosciEnum.D6Zaslepka)
                            {
                                daszenk.Wyswietlic = true;
                                daszenk.WarunekSpelniony = true;
                            }
                        }
                        }
                        if (kol != null)
                        { 
                        foreach (var kolors in kol.listaWartosci)
                        {
                            if (kolors.NazwaAplikacyjna == WartosciWlasciwosciEnum.RAL6005POLYSK ||
                            kolors.NazwaAplikacyjna == WartosciWlasciwosciEnum.RAL9005POLYSK ||
                                kolors.NazwaAplikacyjna == WartosciWlasciwosciEnum.RAL7016POLYSK)
                            {
                                kolors.WarunekSpelniony = true;
                            }
                            else
                            {
                                kolors.WarunekSpelniony = false;
                            }
                        }
                    }
                    }
                    else if (CzyUkladMieszany(elPoprz, NN))
                    {
                        // In a mixed layout, exactly one neighbour is universal: all four caps are
                        // shown and every colour is allowed. Earlier WarunekSpelniony flags on the
                        // caps are left as they were.
                        if (kolDas != null)
                        {
                            foreach (var daszenk in kolDas.listaWartosci)
                            {

                                if (daszenk.NazwaAplikacyjna == WartosciWlasciwosciEnum.D0Zaslepka ||
                                    daszenk.NazwaAplikacyjna == WartosciWlasciwosciEnum.D1Kula ||
                                    daszenk.NazwaAplikacyjna == WartosciWlasciwosciEnum.D2Koperta ||
                                    daszenk.NazwaAplikacyjna == WartosciWlasciwosciEnum.D6Zaslepka)
                                {
                                    daszenk.Wyswietlic = true;
                                }
                            }
                        }
                        if (kol != null)
                        {
                            foreach (var kolors in kol.listaWartosci)
                            {
                                kolors.WarunekSpelniony = true;

                            }
                        }
                    }
                    else if (el is SlupStalowy)
                    {
                        // DomofonACO Tak is disabled when the post is not F, B, N or W, or when
                        // neither neighbour is universal. Nothing here enables it again.
                        if (!(rodzajSlupa == "F" || rodzajSlupa == "B" || rodzajSlupa == "N" || rodzajSlupa == "W") ||
                            ((elPoprz == null || elPoprz.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) == null || elPoprz.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) != WartosciWlasciwosciEnum.SystemUniwersalny) &&
                            (NN == null || NN.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) == null || NN.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) != WartosciWlasciwosciEnum.SystemUniwersalny)))
                        {
                            var wlds = el.GetWlasciwosc(NazwaWlasciwosciEnum.DomofonACO);
                            if (wlds != null)
                            { 
                            foreach (var ds in wlds.listaWartosci)
                            {
                                if (ds.NazwaAplikacyjna == WartosciWlasciwosciEnum.Tak)
                                    ds.WarunekSpelniony = false;
                            }
                            }
                        }

                        // With at least one neighbour, the three gloss colours are disabled and
                        // the rest enabled, the reverse of the universal-only case. A post with no
                        // neighbours keeps its colour flags.
                        if (NN != null || elPoprz != null)
                        {
                            if (kol != null)
                            { 
                            foreach (var kolors in kol.listaWartosci)
                            {

                                if (kolors.NazwaAplikacyjna == WartosciWlasciwosciEnum.RAL6005POLYSK ||
                                kolors.NazwaAplikacyjna == WartosciWlasciwosciEnum.RAL9005POLYSK ||
                                    kolors.NazwaAplikacyjna == WartosciWlasciwosciEnum.RAL7016POLYSK)
                                {
                                    kolors.WarunekSpelniony = false;
                                }
                                else
                                {
                                    kolors.WarunekSpelniony = true;
                                }
                            }
                        }
                        }

                        // With any neighbour, D6 is hidden and disallowed and the other caps are
                        // shown. Their WarunekSpelniony flags are left unchanged.
                        if (kolDas != null)
                        {
                            foreach (var daszenk in kolDas.listaWartosci)
                            {

                                if (elPoprz != null || NN != null)
                                {
                                    if (daszenk.NazwaAplikacyjna == WartosciWlasciwosciEnum.D6Zaslepka)
                                    {
                                        daszenk.Wyswietlic = false;
                                        daszenk.WarunekSpelniony = false;
                                    }
                                    else
                                    {
                                        daszenk.Wyswietlic = true;
                                    }
                                }
                            }
                        }
                    }
                    if (!(el is SlupStalowy || el is SlupMurowany) && el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) != WartosciWlasciwosciEnum.SystemUniwersalny)
                    {
                        if (kol != null)
                        {
                            foreach (var kolors in kol.listaWartosci)
                            {
                                if (kolors.NazwaAplikacyjna == WartosciWlasciwosciEnum.RAL6005POLYSK ||
                                kolors.NazwaAplikacyjna == WartosciWlasciwosciEnum.RAL9005POLYSK ||
                                    kolors.NazwaAplikacyjna == WartosciWlasciwosciEnum.RAL7016POLYSK)
                                {
                                    kolors.WarunekSpelniony = false;
                                }
                                else
                                {
                                    kolors.WarunekSpelniony = true;
                                }
                            }
                        }
                    }

                    // An automatic double gate on either side shows only the LED cap. Hiding the
                    // others sets only Wyswietlic, and the neighbours here include the fallback
                    // ones.
                    kolDas = el.GetWlasciwosc(NazwaWlasciwosciEnum.Daszek);
                    if (kolDas != null)
                    {
                        foreach (var daszenk in kolDas.listaWartosci)
                        {
                            if (((elPoprz is BramaDwuskrzydlowa && elPoprz.GetBramaDwuskrzydlowa().GetWlasciwosc(NazwaWlasciwosciEnum.SposobOtwierania).WartoscWybrana == WartosciWlasciwosciEnum.Automatyczny) || (NN is BramaDwuskrzydlowa && NN.GetBramaDwuskrzydlowa().GetWlasciwosc(NazwaWlasciwosciEnum.SposobOtwierania).WartoscWybrana == WartosciWlasciwosciEnum.Automatyczny)))
                            {
                                if (daszenk.NazwaAplikacyjna != WartosciWlasciwosciEnum.LED)
                                {
                                    daszenk.Wyswietlic = false;
                                }
                                else
                                {
                                    daszenk.Wyswietlic = true;
                                }
                            }
                        }
                    }

                    // metoda sprawdza czy po którejś stronie znajduje się element systemu uniwersalnego i wtedy blokuje montaż na stopie
                    var montaz = el.GetWlasciwosc(NazwaWlasciwosciEnum.Montaz);
                    if (montaz != null)
                    {
                        if (elPoprz != null && elPoprz.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) != null && elPoprz.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                        {
                            // Either universal neighbour disables Stopa. The first Stopa match is
                            // dereferenced directly, so the Montaz list must contain a Stopa
                            // value.
                            montaz.listaWartosci.Where(r => r.NazwaAplikacyjna == WartosciWlasciwosciEnum.Stopa).ToList().ElementAtOrDefault(0).WarunekSpelniony = false;
                        }
                        if (NN != null && NN.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) != null && NN.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                        {
                            montaz.listaWartosci.Where(r => r.NazwaAplikacyjna == WartosciWlasciwosciEnum.Stopa).ToList().ElementAtOrDefault(0).WarunekSpelniony = false;
                        }
                    }

                    //metoda ustala minimalny przekrój słupa wynikający z podanej wysokości
                    if (slup.PrzekrojMinimalny != null && wlPrz != null)
                    {
                        // Runs last, so it overrides every earlier enable: MinimalnyPrzekrojSlupa
                        // is copied from PrzekrojMinimalny, and each section below it is disabled.
                        el.MinimalnyPrzekrojSlupa = slup.PrzekrojMinimalny;
                        foreach (WartosciWlasciwosci item in wlPrz.listaWartosci)
                        {
                            if (new PrzekrojSlupa(item.NazwaAplikacyjna) < slup.MinimalnyPrzekrojSlupa)
                            {
                                item.WarunekSpelniony = false;
                            }
                        }
                    }
                }
                else if (el is BramaPrzesuwna)
                {
                    // SlupNajazdowy depends on the side the gate opens to. A left-opening gate
                    // looks at the next neighbour and a right-opening gate at the previous one; a
                    // gate opening neither way is left unchanged.
                    var brama = el as BramaPrzesuwna;
                    var slupy = el.GetWlasciwosc(NazwaWlasciwosciEnum.SlupNajazdowy);
                    
                    if (slupy != null)
                    {
                        // A masonry post on the checked side allows every value. Otherwise every
                        // value except Brak is disallowed, and Brak keeps its current flag.
                        if (brama.KierunekOtwieraniaLewy())
                        {
                            if (NN is SlupMurowany)
                                slupy.listaWartosci.ForEach(delegate(WartosciWlasciwosci r) { r.WarunekSpelniony = true; });
                            else
                                slupy.listaWartosci.FindAll(r => r.NazwaAplikacyjna != WartosciWlasciwosciEnum.Brak).ForEach(delegate(WartosciWlasciwosci r) { r.WarunekSpelniony = false; }); 
                        }
                        else if (brama.KierunekOtwieraniaPrawy())
                        {
                            if (elPoprz is SlupMurowany)
                                slupy.listaWartosci.ForEach(delegate(WartosciWlasciwosci r) { r.WarunekSpelniony = true; });
                            else
                                slupy.listaWartosci.FindAll(r => r.NazwaAplikacyjna != WartosciWlasciwosciEnum.Brak).ForEach(delegate(WartosciWlasciwosci r) { r.WarunekSpelniony = false; });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Metoda przelicza spełnienie warunków wartości właściwości zależnych od innych właściwości elementu
        /// </summary>
        /// <param name="el"></param>
        private static void sprawdzListeWartosciDlaElementu(Element el)
        {
            // PrzypiszZaleznosci maps a property name to the properties whose values depend on it.
            // Only properties the element actually has, and that appear as keys, trigger a
            // recomputation.
            var zakazane = el.PrzypiszZaleznosci();

            foreach (var item in el.ListaWlasciwosci)
            {
                if (zakazane.ContainsKey(item.NazwaAplikacyjna))
                {
                    List<NazwaWlasciwosciEnum> nazwaWlasciwosciesKlucza = new List<NazwaWlasciwosciEnum>();
                    // The list is replaced by TryGetValue; a key with an empty list does nothing.
                    zakazane.TryGetValue(item.NazwaAplikacyjna, out nazwaWlasciwosciesKlucza);

                    if (nazwaWlasciwosciesKlucza.Count > 0)
                    {
                        foreach (var nazwaWlasciwosci in nazwaWlasciwosciesKlucza)
                        {
                            var wlasciw = el.GetWlasciwosc(nazwaWlasciwosci);

                            if (wlasciw != null)
                            {
                                foreach (var wartoscISobie in wlasciw.listaWartosci)
                                {
                                    // Each value of a dependent property gets its own map of the
                                    // current selections it needs. Names appear as keys, so
                                    // Dictionary.Add requires each needed name to be listed only
                                    // once.
                                    var dictWartosci = new Dictionary<NazwaWlasciwosciEnum, object>();

                                    foreach (var potwartosci in wartoscISobie.GetListaPotrzebnychWartosciDoWarunku())
                                    {
                                        var wPotrzebnaWlasciwosc = el.GetWlasciwosc(potwartosci);

                                        if (wPotrzebnaWlasciwosc != null)
                                        {
                                            // The stored value depends on the property type: the
                                            // selected value for Lancuch, the number for Zakres,
                                            // and the text for WartoscTekstowa. A needed property
                                            // the element lacks, or one of another type, is left
                                            // out of the map.
                                            if (wPotrzebnaWlasciwosc.Typ == TypWlasciwosci.Lancuch)
                                            {
                                                dictWartosci.Add(potwartosci, wPotrzebnaWlasciwosc.WartoscWybrana);
                                            }

                                            else if (wPotrzebnaWlasciwosc.Typ == TypWlasciwosci.Zakres)
                                            {
                                                dictWartosci.Add(potwartosci, wPotrzebnaWlasciwosc.WartoscWybranaDouble);
                                            }

                                            else if (wPotrzebnaWlasciwosc.Typ == TypWlasciwosci.WartoscTekstowa)
                                            {
                                                dictWartosci.Add(potwartosci, wPotrzebnaWlasciwosc.WartoscWybranaTekst);
                                            }
                                        }
                                    }

                                    // The non-short-circuit & combines Wyswietlic with the
                                    // condition result, so a hidden value can never be satisfied
                                    // whatever its condition says.
                                    wartoscISobie.WarunekSpelniony = wartoscISobie.Wyswietlic & wartoscISobie.CzyRekordSpelniaWarunek(dictWartosci);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Metoda sprawdza czy podany slup jest slupem przeslowym systemuUniwesalnego
        /// </summary>
        /// <param name="elPoprz"></param>
        /// <param name="elNast"></param>
        /// <param name="elSystemuUniwersalnego"></param>
        /// <returns></returns>
        private static bool czySlupPrzeslowySystemuUniwersalnego(Element elPoprz, Element elNast, ref Przeslo elSystemuUniwersalnego)
        {
            // Returns true with the universal panel in elSystemuUniwersalnego when both sides are
            // universal panels (the previous one is returned), when only the previous side is a
            // universal panel and there is no next, or when there is no previous and the next is
            // one. On false, the ref argument is left unchanged.
            if (elPoprz is Przeslo && elPoprz.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny && elNast is Przeslo && elNast.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                elSystemuUniwersalnego = elPoprz as Przeslo;
                return true;
            }
            else if (elPoprz is Przeslo && elPoprz.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny && elNast == null)
            {
                elSystemuUniwersalnego = elPoprz as Przeslo;
                return true;
            }
            else if (elPoprz == null && elNast is Przeslo && elNast.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                elSystemuUniwersalnego = elNast as Przeslo;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Has nothing to release. Implementing IDisposable only lets callers wrap instances in a
        /// using block.
        /// </summary>
        public void Dispose()
        {

        }
        /// <summary>
        /// Decides whether every present neighbour belongs to the universal system. Masonry posts
        /// count as universal only in the cases shown below.
        /// </summary>
        private static bool CzyUkladTylkoUniwersalny(Element elPoprz, Element elNast)
        {

            if (elPoprz == null && elNast == null)
            {
                return false;
            }
            else if (elNast is SlupMurowany && elPoprz is SlupMurowany)
            {
                // Two masonry posts are tested before the general both-present case, so they
                // depend on the segment's default RodzajOgrodzenia rather than passing
                // automatically.
                var odc = ProjektService.projekt.obrys.GetOdcinekNaKtorymJestElement(elPoprz);
                if (odc.wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia, "") != null && odc.wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia, "").WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                    return true;
                else
                    return false;
            }
            else if (elPoprz != null && elNast != null)
            {
                // With both neighbours present, each must be universal or a masonry post. A
                // universal panel with a masonry post gives true, while a universal panel with a
                // steel post gives false.
                if ((elPoprz.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) != null && elPoprz.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny || elPoprz is SlupMurowany) &&
                    (elNast.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) != null && elNast.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny || elNast is SlupMurowany))
                {
                    return true;
                }
            }
            else if (elPoprz != null && elNast == null)
            {
                // With one neighbour, it must be universal itself, or a masonry post on a segment
                // whose default fence kind is universal.
                var odc = ProjektService.projekt.obrys.GetOdcinekNaKtorymJestElement(elPoprz);
                if ((elPoprz.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) != null && elPoprz.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny) ||
                    (elPoprz is SlupMurowany && odc.wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia, "") != null && odc.wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia, "").WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny))
                {
                    return true;
                }
            }
            else if (elPoprz == null && elNast != null)
            {
                var odc = ProjektService.projekt.obrys.GetOdcinekNaKtorymJestElement(elNast);
                if ((elNast.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) != null && elNast.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny) ||
                        (elNast is SlupMurowany && odc.wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia, "") != null && odc.wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia, "").WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True only when both neighbours exist and exactly one of them is universal. Masonry posts
        /// count as non-universal here, and a missing neighbour always gives false.
        /// </summary>
        private static bool CzyUkladMieszany(Element elPoprz, Element elNast)
        {
            if (elPoprz == null || elNast == null)
            {
                return false;
            }
            else
            {
                int systemUniLicznik = 0;

                if (elPoprz.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) != null && elPoprz.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    systemUniLicznik++;
                }

                if (elNast.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) != null && elNast.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    systemUniLicznik++;
                }

                if (systemUniLicznik == 1)
                {
                    return true;
                }

            }
            return false;
        }
        #endregion

        /// <summary>
        /// Metoda sprawdza czy przy automatycznej bramie dwuskrzydłowej obok systemu uniwersalnego
        /// któryś ze słupów ma daszek LED w kolorze biało-pomarańczowym
        /// </summary>
        /// <param name="symbolOdcinka"></param>
        /// <returns></returns>
        public List<object[]> CzyKtorysSlupSasiadujacyZBramaDwuskrzydlowaJestLEDBialPom(string symbolOdcinka)
        {
            // Covers steel posts with a universal neighbour beside an automatic double gate. At
            // least one of the two posts framing the gate should carry an LED cap with
            // BialoPomaranczowy light, and each failing gate is reported once.
            var listaRet = new List<object[]>();

            var odcinek = ProjektService.projekt.obrys[symbolOdcinka];

            if (odcinek == null)
                return null;

            var listaSlupow = odcinek.GetElementsOfType<SlupStalowy>();

            foreach (var slup in listaSlupow)
            {
                var elementPoprzedni = odcinek.GetElementPoprzedni(slup);
                var elementNastepny = odcinek.GetElementNastepny(slup);

                if ((elementPoprzedni != null && elementPoprzedni.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny) ||
                    (elementNastepny != null && elementNastepny.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny))
                {
                    // True when this post lacks either the LED cap or the BialoPomaranczowy
                    // colour.
                    bool slupBezLedBialPom = slup.GetWartoscWybrana(NazwaWlasciwosciEnum.Daszek) != WartosciWlasciwosciEnum.LED || slup.GetWartoscWybrana(NazwaWlasciwosciEnum.KolorLed) != WartosciWlasciwosciEnum.BialoPomaranczowy;

                    Element bramaDS = null;
                    Element slupDrugi = null;

                    // The right side is tried first. The post across the gate is found in list
                    // order from the gate, so a post beside gates on both sides is judged only
                    // against the right one.
                    if (slup.GetSasiadPrawy() is BramaDwuskrzydlowa && slup.GetSasiadPrawy().GetBramaDwuskrzydlowa().GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) == WartosciWlasciwosciEnum.Automatyczny)
                    {
                        bramaDS = slup.GetSasiadPrawy();
                        slupDrugi = odcinek.GetElementNastepny(bramaDS);
                    }
                    else if (slup.GetSasiadLewy() is BramaDwuskrzydlowa && slup.GetSasiadLewy().GetBramaDwuskrzydlowa().GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) == WartosciWlasciwosciEnum.Automatyczny)
                    {
                        bramaDS = slup.GetSasiadLewy();
                        slupDrugi = odcinek.GetElementPoprzedni(bramaDS);
                    }

                    // Skips the post when there is no automatic gate, no post across it, or when
                    // this post already has the white-orange LED. In that last case the gate
                    // already passes.
                    if (bramaDS == null || slupDrugi == null || !slupBezLedBialPom)
                        continue;

                    if (slupDrugi.GetWartoscWybrana(NazwaWlasciwosciEnum.Daszek) != WartosciWlasciwosciEnum.LED || slupDrugi.GetWartoscWybrana(NazwaWlasciwosciEnum.KolorLed) != WartosciWlasciwosciEnum.BialoPomaranczowy)
                    {
                        // Entries are keyed by gate UID at index 3, so the second post of the same
                        // failing gate adds nothing. The third value is always false here.
                        if (!listaRet.Any(r => r[3].ToString() == bramaDS.UID))
                        {
                            listaRet.Add(new object[] { slup.Symbol, slup.UID, false, bramaDS.UID });
                        }
                    }
                }
            }

            return listaRet;
        }

    }
}
