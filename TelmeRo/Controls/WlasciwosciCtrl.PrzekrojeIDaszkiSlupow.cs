/*
 * Narrows which post section (Przekroj), cap (Daszek) and mounting (Montaz) options can be chosen,
 * and sets a few dependent values on elements and properties. Options are limited by setting
 * WarunekSpelniony or Wyswietlic on each value, then refreshing the matching control. The static
 * helpers work only on the element or properties passed to them. UstawPrzekrojeIDaszkiSlupow reads
 * the control's mode flags and the shared listaDomyslnaPrzekrojow. That list is written only on
 * the default-properties path and later read by the gate-post and post-insert branches, so those
 * branches see whatever list the default-properties path last stored.
 */
using ObleTix;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.WlasciwosciClasses;
using Wlasciw = TelmeRo.WlasciwosciClasses;
using PrzekrojSlupa = TelmeRo.WlasciwosciClasses.PrzekrojSlupa;
using System.Windows.Documents;
using TelmeRo.ProjectClasses;

namespace TelmeRo.Controls
{
    /// <summary>
    /// Logika interakcji dla klasy WlasciwosciCtrl.xaml
    /// </summary>
    public partial class WlasciwosciCtrl : UserControl
    {
        /// <summary>
        /// Fills in the extra span and extra post attached to a base element: their role values,
        /// the post section, the span's width and the two ordinates (Rzedna1, Rzedna2). It does
        /// nothing unless the element and both extra parts are present.
        /// </summary>
        public static void KorektaWlasciwosciDlaDodatkowychElementow(TelmeRo.ProjectClasses.Elementy.Element elPodstawowy)
        {
            // All three must be non-null, because every step below dereferences the extra span or
            // extra post.
            if (elPodstawowy != null && elPodstawowy.DodatkowePrzeslo != null && elPodstawowy.DodatkoweSlup != null)
            {
                // The role value is set only when the extra span has a Zastosowanie property; a
                // missing property is skipped silently, and so is a missing SlupekWracajacyDoLinii
                // below.
                if (elPodstawowy.DodatkowePrzeslo.GetWlasciwosc(NazwaWlasciwosciEnum.Zastosowanie) != null)
                    elPodstawowy.DodatkowePrzeslo.GetWlasciwosc(NazwaWlasciwosciEnum.Zastosowanie).WartoscWybrana = WartosciWlasciwosciEnum.PrzesuniecieLiniiOgrodzenia;

                if (elPodstawowy.DodatkoweSlup.GetWlasciwosc(NazwaWlasciwosciEnum.SlupekWracajacyDoLinii) != null)
                    elPodstawowy.DodatkoweSlup.GetWlasciwosc(NazwaWlasciwosciEnum.SlupekWracajacyDoLinii).WartoscWybrana = WartosciWlasciwosciEnum.Tak;

                double wymiar = 0;
                double elPodstawowySzerokosc = 0;
                double elDodatkowySzerokosc = 0;

                if (elPodstawowy.DodatkoweSlup.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj) != null && elPodstawowy.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj) != null)
                {
                    // The extra post takes the base element's chosen section only when both
                    // elements carry a Przekroj property; otherwise the extra post keeps its own
                    // section.
                    elPodstawowy.DodatkoweSlup.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj).WartoscWybrana = elPodstawowy.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj).WartoscWybrana;
                }


                if (elPodstawowy != null)
                    elPodstawowySzerokosc = elPodstawowy.GetSzerokoscElementu();

                if (elPodstawowy.DodatkoweSlup != null)
                    elDodatkowySzerokosc = elPodstawowy.DodatkoweSlup.GetSzerokoscElementu();

                // The span width is what is left of the dimension from PortaLux.GetWymiarB after
                // both posts and a mounting clearance on each side. For example, B = 1000, base
                // width 60, extra post width 60 and clearance 10 give 1000 - 60 - 60 - 2*10 = 860.
                // The extra span must be a Przeslo, or the cast throws.
                wymiar = new PortaLux().GetWymiarB() - elPodstawowySzerokosc - elDodatkowySzerokosc - (((Przeslo)elPodstawowy.DodatkowePrzeslo).GetLuzMontazowy() * 2);

                // Unlike the properties above, Szerokosc is written without a null check, so the
                // extra span must have a Szerokosc property.
                elPodstawowy.DodatkowePrzeslo.GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc).WartoscWybranaDouble = wymiar;

                // Both extra parts copy the base element's two ordinates, so they sit at the same
                // levels as the base element.
                elPodstawowy.DodatkoweSlup.Rzedna1 = elPodstawowy.Rzedna1;
                elPodstawowy.DodatkoweSlup.Rzedna2 = elPodstawowy.Rzedna2;

                elPodstawowy.DodatkowePrzeslo.Rzedna1 = elPodstawowy.Rzedna1;
                elPodstawowy.DodatkowePrzeslo.Rzedna2 = elPodstawowy.Rzedna2;
            }

        }

        public static void KorektaWlasciwosciDlaDodatkowegoSlupa(ref Element el)
        {
        }


        /// <summary>
        /// Steps a height value down one level, depending on whether a base wall (podmurowka) is
        /// chosen. The comparisons are exact double matches, so a height not exactly equal to 1200,
        /// 1350, 1500 or 1650 is left alone, except for the final 1200 rule.
        /// </summary>
        public static void ZmienWysokoscUniwersalny(Wlasciwosc wlWysokosc, Wlasciwosc wlPodmorowka)
        {
            // With a base wall, 1350 drops to 1200 and 1200 stays 1200. Without one, both values
            // are left as they are here, and 1200 is raised by the last rule.
            if (wlWysokosc.WartoscWybranaDouble == 1350 || wlWysokosc.WartoscWybranaDouble == 1200)
            {
                if (wlPodmorowka.WartoscWybrana != WartosciWlasciwosciEnum.BezPodmurowki )
                {
                    wlWysokosc.WartoscWybranaDouble = 1200;
                }
                
            }
            else if (wlWysokosc.WartoscWybranaDouble == 1500)
            {
                // 1500 becomes 1350 only with a base wall; without one it stays 1500.
                if (wlPodmorowka.WartoscWybrana != WartosciWlasciwosciEnum.BezPodmurowki)
                {
                    wlWysokosc.WartoscWybranaDouble = 1350;
                }
                
            }
            else if (wlWysokosc.WartoscWybranaDouble == 1650)
            {
                // 1650 always becomes 1500, whatever the base-wall choice. Because the result is
                // 1500, the final rule does not touch it.
                wlWysokosc.WartoscWybranaDouble = 1500;
            }
            // Runs after the chain, so a 1200 without a base wall ends as 1350. For example, 1200
            // with BezPodmurowki gives 1350, and 1500 with a base wall gives 1350.
            if(wlWysokosc.WartoscWybranaDouble == 1200 && wlPodmorowka.WartoscWybrana == WartosciWlasciwosciEnum.BezPodmurowki)
            {
                wlWysokosc.WartoscWybranaDouble = 1350;
            }
        }
        /// <summary>
        /// Recomputes which section, cap and mounting values are enabled after property wl changes,
        /// then refreshes the affected controls. The flags wersjaWlasciwosciDomyslne,
        /// SlupBramowyFurtkowy, oknoWstawieniaSlupa and SlupPrzeslowy pick the blocks that run. The
        /// last two are exclusive: insert-window mode wins.
        /// </summary>
        public void UstawPrzekrojeIDaszkiSlupow(Wlasciwosc wl)
        {


            // Only a change to one of these names makes the minimum section be read again from the
            // database. Inside the default-properties path, that path admits just
            // WysokoscOgrodzeniaPosesja, Wzor and RodzajOgrodzenia from this list.
            List<NazwaWlasciwosciEnum> listaWlasciwosciDodatkowych = new List<NazwaWlasciwosciEnum>()
            {
                NazwaWlasciwosciEnum.RodzajOgrodzenia,
                NazwaWlasciwosciEnum.Wzor,
                NazwaWlasciwosciEnum.Szerokosc,
                NazwaWlasciwosciEnum.Wysokosc,
                NazwaWlasciwosciEnum.SposobOtwierania,
                NazwaWlasciwosciEnum.RodzajBramy,
                NazwaWlasciwosciEnum.SzerokoscSkrzydlaWiekszego,
                NazwaWlasciwosciEnum.WysokoscOgrodzeniaPosesja
            };

            // Default-properties mode is the only path that computes the allowed section list and
            // stores it in listaDomyslnaPrzekrojow. It also re-gates caps and mounting whenever
            // one of the five names below changed.
            if (wersjaWlasciwosciDomyslne)
            {
                if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.WysokoscOgrodzeniaPosesja || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wzor
                       || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.RodzajOgrodzenia || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Przekroj
                       || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.WariantWypelnienia)
                {
                    //Pobranie wlasciwosci Przekroj - na podstawie tej wartosci ZMIENIONEJ WARTOSCI na Wlasciwosci zostanie ustalona wlasciwosc Daszek
                    // odpowiadajaca Przekrojowi

                    if (GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) != null)
                    {
                        Wlasciwosc wlDaszek;
                        Wlasciwosc wlPrzekroj;
                        Wlasciwosc wlMontaz;
                        //ustawienie przekroju slupa zgodnie z ograniczeniami systemowymi
                        if (wl.NazwaAplikacyjna != NazwaWlasciwosciEnum.Przekroj)
                        {
                            // A temporary span is built from the fence type, pattern, fill variant
                            // and height, only so that its minimum post section can be worked out;
                            // it is not added to the project.
                            TelmeRo.ProjectClasses.Elementy.Przeslo tempPion = new TelmeRo.ProjectClasses.Elementy.Przeslo(wersjaWlasciwosciDomyslne);
                            tempPion.ListaWlasciwosci.Add(GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).Copy());
                            tempPion.ListaWlasciwosci.Add(GetWlasciwosc(NazwaWlasciwosciEnum.Wzor).Copy());
                            tempPion.ListaWlasciwosci.Add(GetWlasciwosc(NazwaWlasciwosciEnum.WariantWypelnienia).Copy());
                            Wlasciwosc wlWysokosc = GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc).Copy();
                            // When a property-fence height is chosen, that value replaces the
                            // general height. Its enum name, minus the "wysOgro_" prefix, must
                            // parse as a number, or double.Parse throws.
                            if (GetWlasciwosc(NazwaWlasciwosciEnum.WysokoscOgrodzeniaPosesja) != null && GetWlasciwosc(NazwaWlasciwosciEnum.WysokoscOgrodzeniaPosesja).WartoscWybrana != WartosciWlasciwosciEnum.Brak)
                                wlWysokosc.WartoscWybranaDouble = double.Parse(GetWlasciwosc(NazwaWlasciwosciEnum.WysokoscOgrodzeniaPosesja).WartoscWybrana.ToString().Replace("wysOgro_", string.Empty));
                            tempPion.ListaWlasciwosci.Add(wlWysokosc);

                            if (listaWlasciwosciDodatkowych.Contains(wl.NazwaAplikacyjna))
                            {
                                // If the database gives no section, 60x60x2 is the minimum. When
                                // the change is not in the list above, MinimalnyPrzekrojSlupa
                                // keeps whatever the new span already holds.
                                tempPion.MinimalnyPrzekrojSlupa = tempPion.PrzekrojSlupaZBazyDanych() ?? new PrzekrojSlupa(WartosciWlasciwosciEnum._60x60x2);
                            }

                            // Brak means no section is chosen yet; 60x60x2 then stands in as the
                            // starting candidate.
                            var przekrojWybranyWartoscDomyslna = GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj).WartoscWybrana;
                            if (przekrojWybranyWartoscDomyslna == WartosciWlasciwosciEnum.Brak)
                                przekrojWybranyWartoscDomyslna = WartosciWlasciwosciEnum._60x60x2;

                            PrzekrojSlupa przekroj = new PrzekrojSlupa(przekrojWybranyWartoscDomyslna);

                            // The candidate is raised to the minimum when the minimum compares
                            // larger. For example, with 60x60x2 chosen and a minimum of 80x80x2,
                            // the candidate becomes 80x80x2.
                            if (tempPion.MinimalnyPrzekrojSlupa != null)
                            {
                                if (tempPion.MinimalnyPrzekrojSlupa > przekroj)
                                    przekroj = tempPion.MinimalnyPrzekrojSlupa;
                            }



                            wlPrzekroj = GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj);
                            wlMontaz = GetWlasciwosc(NazwaWlasciwosciEnum.Montaz);

                            // Each section is enabled if it is at least the minimum, then
                            // overridden by fixed rules. Order matters, because every later rule
                            // overwrites WarunekSpelniony.
                            foreach (WartosciWlasciwosci war in wlPrzekroj.listaWartosci)
                            {
                                if (new PrzekrojSlupa(war.NazwaAplikacyjna) >= tempPion.MinimalnyPrzekrojSlupa)
                                {
                                    war.WarunekSpelniony = true;
                                }
                                else
                                {
                                    war.WarunekSpelniony = false;
                                }

                                // These three sections are switched off here whatever the minimum.
                                if (war.NazwaAplikacyjna == WartosciWlasciwosciEnum._140x140x4 ||
                                    war.NazwaAplikacyjna == WartosciWlasciwosciEnum._80x80x3 ||
                                    war.NazwaAplikacyjna == WartosciWlasciwosciEnum._100x100x3)
                                {
                                    war.WarunekSpelniony = false;
                                }

                                // For the universal system, exactly 60x60x2, 80x80x2 and 100x100x2
                                // are allowed, even if the minimum is larger.
                                if (GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                                {
                                    war.WarunekSpelniony = false;
                                    if (war.NazwaAplikacyjna == WartosciWlasciwosciEnum._60x60x2 || war.NazwaAplikacyjna == WartosciWlasciwosciEnum._80x80x2 ||
                                        war.NazwaAplikacyjna == WartosciWlasciwosciEnum._100x100x2)
                                    {
                                        war.WarunekSpelniony = true;
                                    }
                                }
                            }

                            // The 300x60 sections follow the pattern alone: on for Jaspis or OPAL,
                            // off otherwise. This runs after the universal-system rule, so it can
                            // re-enable them there too.
                            Wlasciwosc wlWzor = GetWlasciwosc(NazwaWlasciwosciEnum.Wzor);
                            if (wlWzor != null)
                            {
                                if (wlWzor.WartoscWybrana == WartosciWlasciwosciEnum.Jaspis ||
                                    wlWzor.WartoscWybrana == WartosciWlasciwosciEnum.OPAL)
                                {
                                    foreach (WartosciWlasciwosci war in wlPrzekroj.listaWartosci)
                                    {
                                        if (war.NazwaAplikacyjna == WartosciWlasciwosciEnum._300x60x2 ||
                                    war.NazwaAplikacyjna == WartosciWlasciwosciEnum._300x60x3)
                                        {
                                            war.WarunekSpelniony = true;
                                        }
                                    }
                                }
                                else
                                {
                                    foreach (WartosciWlasciwosci war in wlPrzekroj.listaWartosci)
                                    {
                                        if (war.NazwaAplikacyjna == WartosciWlasciwosciEnum._300x60x2 ||
                                    war.NazwaAplikacyjna == WartosciWlasciwosciEnum._300x60x3)
                                        {
                                            war.WarunekSpelniony = false;
                                        }
                                    }
                                }

                            }

                            //zglaszanie zdarzenia zwiazanego z 'zalaczeniem' danej wartosci
                            if (przekroj >= tempPion.MinimalnyPrzekrojSlupa)
                            {
                                // The candidate is written back only if it reaches the minimum,
                                // which is why the candidate was raised above.
                                wlPrzekroj.SetWartoscWybranaLancuch(przekroj.ToEnum());
                            }






                            // Stores the section value list so that the gate-post and post-insert
                            // branches can later see which sections this pass disabled.
                            OdswiezKontrolke(wlPrzekroj);
                            listaDomyslnaPrzekrojow = wlPrzekroj.listaWartosci;
                        }

                        // Przekroj is read again here because, when wl itself is Przekroj, the
                        // block above was skipped and wlPrzekroj was never assigned.
                        wlDaszek = GetWlasciwosc(NazwaWlasciwosciEnum.Daszek);
                        wlPrzekroj = GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj);

                        // Universal system: every cap is off except D6Zaslepka, plus LED when the
                        // section is 80x80x2 or 100x100x2. Any other fence type only disables
                        // D6Zaslepka and leaves the rest as they were.
                        foreach (WartosciWlasciwosci war in wlDaszek.listaWartosci)
                        {
                            if (GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                            {
                                war.WarunekSpelniony = false;
                                if (war.NazwaAplikacyjna == WartosciWlasciwosciEnum.D6Zaslepka)
                                {
                                    war.WarunekSpelniony = true;
                                }
                                if ((wlPrzekroj.WartoscWybrana == WartosciWlasciwosciEnum._80x80x2 || wlPrzekroj.WartoscWybrana == WartosciWlasciwosciEnum._100x100x2)
                                    && war.NazwaAplikacyjna == WartosciWlasciwosciEnum.LED)
                                {
                                    war.WarunekSpelniony = true;
                                }
                            }
                            else
                            {
                                if (war.NazwaAplikacyjna == WartosciWlasciwosciEnum.D6Zaslepka)
                                {
                                    war.WarunekSpelniony = false;
                                }
                            }
                        }
                        OdswiezKontrolke(wlDaszek);

                        // The universal system always disallows foot mounting (Stopa) and allows
                        // concreting-in (DoZabetonowania). Other systems re-enable Stopa unless
                        // the section is 120x120x2.
                        wlMontaz = GetWlasciwosc(NazwaWlasciwosciEnum.Montaz);
                        if (GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                        {
                            foreach (WartosciWlasciwosci war in wlMontaz.listaWartosci)
                            {
                                if (war.NazwaAplikacyjna == WartosciWlasciwosciEnum.Stopa)
                                {
                                    war.WarunekSpelniony = false;
                                }
                                else if (war.NazwaAplikacyjna == WartosciWlasciwosciEnum.DoZabetonowania)
                                {
                                    war.WarunekSpelniony = true;
                                }
                            }
                            OdswiezKontrolke(wlMontaz);
                        }
                        else 
                        {
                            if (GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj) != null && GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj).WartoscWybrana != WartosciWlasciwosciEnum._120x120x2)
                            {
                                // Takes the first Stopa value; the list is expected to contain
                                // one.
                                wlMontaz.listaWartosci.Where(war => war.NazwaAplikacyjna == WartosciWlasciwosciEnum.Stopa).ToList().ElementAtOrDefault(0).WarunekSpelniony = true;
                                OdswiezKontrolke(wlMontaz);
                            }                            
                        }
                        // Only when the section itself changed, and outside the universal system,
                        // are both mounting options set from the section: 120x120x3 rules out
                        // concreting-in and 120x120x2 rules out the foot.
                        if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Przekroj)
                        {
                            if (GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana != WartosciWlasciwosciEnum.SystemUniwersalny)
                            {
                                if (GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj).WartoscWybrana == WartosciWlasciwosciEnum._120x120x3)
                                {
                                    foreach (WartosciWlasciwosci war in wlMontaz.listaWartosci)
                                    {
                                        if (war.NazwaAplikacyjna == WartosciWlasciwosciEnum.DoZabetonowania)
                                        {
                                            war.WarunekSpelniony = false;
                                            OdswiezKontrolke(wlMontaz);
                                        }
                                    }
                                }
                                else
                                {
                                    foreach (WartosciWlasciwosci war in wlMontaz.listaWartosci)
                                    {
                                        if (war.NazwaAplikacyjna == WartosciWlasciwosciEnum.DoZabetonowania)
                                        {
                                            war.WarunekSpelniony = true;
                                            OdswiezKontrolke(wlMontaz);
                                        }
                                    }
                                }
                                // This check is independent of the one above, so each section
                                // decides both options. For example, 120x120x3 gives Stopa on and
                                // DoZabetonowania off.
                                if (GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj).WartoscWybrana == WartosciWlasciwosciEnum._120x120x2)
                                {
                                    foreach (WartosciWlasciwosci war in wlMontaz.listaWartosci)
                                    {
                                        if (war.NazwaAplikacyjna == WartosciWlasciwosciEnum.Stopa)
                                        {
                                            war.WarunekSpelniony = false;
                                            OdswiezKontrolke(wlMontaz);
                                        }
                                    }
                                }
                                else
                                {
                                    foreach (WartosciWlasciwosci war in wlMontaz.listaWartosci)
                                    {
                                        if (war.NazwaAplikacyjna == WartosciWlasciwosciEnum.Stopa)
                                        {
                                            war.WarunekSpelniony = true;
                                            OdswiezKontrolke(wlMontaz);
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }

            // Gate or wicket posts outside the universal system lose the 60x60x2 and 120x120x2
            // sections. They also lose every cap except LED when a neighbouring double gate opens
            // automatically.
            if (SlupBramowyFurtkowy)
            {
                Wlasciwosc wlPrzekroj = GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj);

                if (wlPrzekroj != null)
                {
                    foreach (var war in wlPrzekroj.listaWartosci)
                    {
                        // The inner loop does not read its entry, so the switch-off happens only
                        // when listaDomyslnaPrzekrojow has at least one entry.
                        foreach (var warListaDomyslna in listaDomyslnaPrzekrojow)
                        {
                            if (war.NazwaAplikacyjna == WartosciWlasciwosciEnum._60x60x2 ||
                                war.NazwaAplikacyjna == WartosciWlasciwosciEnum._120x120x2)
                            {
                                if (!SlupSystemuUniwersalnego)
                                {
                                    war.WarunekSpelniony = false;

                                }
                            }
                        }
                    }
                }

                Wlasciwosc wlDaszek = GetWlasciwosc(NazwaWlasciwosciEnum.Daszek);
                if (wlDaszek != null)
                {
                    // Every cap is first made visible again, so a cap hidden by an earlier call
                    // comes back when no neighbour is automatic.
                    if (!SlupSystemuUniwersalnego)
                    {
                        foreach (WartosciWlasciwosci war in wlDaszek.listaWartosci)
                        {
                            war.Wyswietlic = true;
                            // The active element and its neighbours are looked up again for each
                            // cap value. A neighbour that is not a BramaDwuskrzydlowa becomes null
                            // and does not count.
                            Element element = ProjektService.projekt.obrys.GetAktywnyOdcinek().GetElementUID(UIDAktywnegoElementu);
                            var elPoprzedni = ProjektService.projekt.obrys.GetAktywnyOdcinek().GetElementPoprzedni(element) as TelmeRo.ProjectClasses.Elementy.BramaDwuskrzydlowa;
                            var elNastepny = ProjektService.projekt.obrys.GetAktywnyOdcinek().GetElementNastepny(element) as TelmeRo.ProjectClasses.Elementy.BramaDwuskrzydlowa;

                            // && binds tighter than ||, so this means (previous exists and is
                            // automatic) or (next exists and is automatic).
                            if (elPoprzedni != null && elPoprzedni.GetWlasciwosc(NazwaWlasciwosciEnum.SposobOtwierania).WartoscWybrana == WartosciWlasciwosciEnum.Automatyczny ||
                              elNastepny != null && elNastepny.GetWlasciwosc(NazwaWlasciwosciEnum.SposobOtwierania).WartoscWybrana == WartosciWlasciwosciEnum.Automatyczny)
                            {
                                if (war.NazwaAplikacyjna != WartosciWlasciwosciEnum.LED)
                                {
                                    war.Wyswietlic = false;
                                }
                            }
                        }
                    }
                }
            }

            // When a post is being inserted, any section that the default-properties pass disabled
            // is disabled here too. Sections are never re-enabled here, so this can only narrow
            // the list.
            if (oknoWstawieniaSlupa && GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj) != null)
            {
                Wlasciwosc wlPrzekroj = GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj);
                foreach (var war in wlPrzekroj.listaWartosci)
                {
                    foreach (var warListaDomyslna in listaDomyslnaPrzekrojow)
                    {
                        // Matching is done by NazwaAplikacyjna, because the two lists hold
                        // separate value objects.
                        if (war.NazwaAplikacyjna == warListaDomyslna.NazwaAplikacyjna)
                        {
                            if (!warListaDomyslna.WarunekSpelniony)
                            {
                                war.WarunekSpelniony = false;
                            }
                        }
                    }
                }

                Wlasciwosc wl1 = GetWlasciwosc(NazwaWlasciwosciEnum.Montaz);
                // Mounting is rebuilt from all-enabled only when the section changed: 120x120x2
                // removes Stopa, 120x120x3 removes DoZabetonowania, and a universal fence type in
                // the active segment's default properties also removes Stopa.
                if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Przekroj)
                {
                    foreach (WartosciWlasciwosci war in wl1.listaWartosci)
                    {
                        war.WarunekSpelniony = true;
                        if (wlPrzekroj.WartoscWybrana == WartosciWlasciwosciEnum._120x120x2)
                        {
                            if (war.NazwaAplikacyjna == WartosciWlasciwosciEnum.Stopa)
                            {
                                war.WarunekSpelniony = false;
                            }
                        }
                        if (wlPrzekroj.WartoscWybrana == WartosciWlasciwosciEnum._120x120x3)
                        {
                            if (war.NazwaAplikacyjna == WartosciWlasciwosciEnum.DoZabetonowania)
                            {
                                war.WarunekSpelniony = false;
                            }
                        }
                        if (ProjektService.projekt.obrys.GetAktywnyOdcinek().wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia, "") != null)
                        {
                            if (ProjektService.projekt.obrys.GetAktywnyOdcinek().wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia, "").WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                            {
                                if (war.NazwaAplikacyjna == WartosciWlasciwosciEnum.Stopa)
                                {
                                    war.WarunekSpelniony = false;
                                }

                            }
                        }
                    }
                    OdswiezKontrolke(wl1);
                }
            }
            else if (SlupPrzeslowy && GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj) != null)
            {
                // A span post always loses the 80x80x3, 100x100x3 and 140x140x4 sections. The
                // single | here is a non-short-circuit OR on bools, with the same result as ||.
                Wlasciwosc wlPrzekroj = GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj);

                foreach (WartosciWlasciwosci war in wlPrzekroj.listaWartosci)
                {
                    if (war.NazwaAplikacyjna == WartosciWlasciwosciEnum._80x80x3 || war.NazwaAplikacyjna == WartosciWlasciwosciEnum._100x100x3
                        | war.NazwaAplikacyjna == WartosciWlasciwosciEnum._140x140x4)
                    {
                        war.WarunekSpelniony = false;
                    }
                }

                // Outside the universal system, mounting is reset to all-enabled and then trimmed
                // by the same two section rules as above. Inside it, the mounting flags are left
                // as they are.
                if (!SlupSystemuUniwersalnego)
                {
                    foreach (WartosciWlasciwosci war in GetWlasciwosc(NazwaWlasciwosciEnum.Montaz).listaWartosci)
                    {
                        war.WarunekSpelniony = true;
                        if (wlPrzekroj.WartoscWybrana == WartosciWlasciwosciEnum._120x120x2)
                        {
                            if (war.NazwaAplikacyjna == WartosciWlasciwosciEnum.Stopa)
                            {
                                war.WarunekSpelniony = false;
                            }
                        }
                        if (wlPrzekroj.WartoscWybrana == WartosciWlasciwosciEnum._120x120x3)
                        {
                            if (war.NazwaAplikacyjna == WartosciWlasciwosciEnum.DoZabetonowania)
                            {
                                war.WarunekSpelniony = false;
                            }
                        }
                    }
                }

                // Both controls are refreshed in either case, including the foot type list, which
                // may depend on the mounting choice.
                OdswiezKontrolkeBezBazy(NazwaWlasciwosciEnum.Montaz);

                OdswiezKontrolkeBezBazy(NazwaWlasciwosciEnum.RodzajStopy);
            }
        }

        /// <summary>
        /// Picks a value for ZawiasWspawany only if kolekcjaZaleznosci lists it as depending on wl.
        /// </summary>
        private void UstawWlasciwoscZawiasWspawany(Wlasciwosc wl)
        {
            // A property with no entry in the collection, or whose entry does not include
            // ZawiasWspawany, leaves the hinge choice unchanged.
            if (!kolekcjaZaleznosci.ContainsKey(wl.NazwaAplikacyjna))
                return;
            if (!kolekcjaZaleznosci[wl.NazwaAplikacyjna].Contains(NazwaWlasciwosciEnum.ZawiasWspawany))
                return;

            var wlZawias = GetWlasciwosc(NazwaWlasciwosciEnum.ZawiasWspawany);

            // The first enabled hinge value in list order is chosen. If none is enabled, the
            // property falls back to its default value.
            if (wlZawias.listaWartosci.Where(war => war.WarunekSpelniony).Any())
            {
                wlZawias.WartoscWybrana = wlZawias.listaWartosci.Where(wartosc => wartosc.WarunekSpelniony).First().NazwaAplikacyjna;
            }
            else
            {
                wlZawias.WartoscWybrana = wlZawias.GetEnumWartoscDomyslna();
            }
                
        }
    }
}
