/*
 * Brings a loaded Projekt up to the current format by applying migration steps chosen by the
 * project's stored version. Repair reads that version and returns at once if it is not older than
 * the running version. Otherwise it runs, in ascending version order, each step whose threshold
 * the stored version falls below, so a very old file receives every later step in turn. All steps
 * change the Projekt's segments (odcinki), their elements and their properties in place. Two
 * passes, PoprawkiGlobalne and PrzeliterujElementy, then run for every project that was older.
 */
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.Podstawowe;
using TelmeRo.WlasciwosciClasses;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRo.ProjectClasses.OldVersion
{
    public class RepairProject
    {
        /// <summary>
        /// Calls FastWayWarunekSpelniony for ZawiasWspawany on every BramaDwuskrzydlowa in every
        /// segment. OfType also matches subclasses of BramaDwuskrzydlowa.
        /// </summary>
        private void PoprawkiDlaWersjiPonizej_1_7_19_0(Projekt projekt)
        {
            foreach (BramaDwuskrzydlowa bramaDwuskrzydlowa in projekt.obrys.odcinki.SelectMany((Odcinek odcinek) => odcinek.elementy).OfType<BramaDwuskrzydlowa>())
            {
                bramaDwuskrzydlowa.FastWayWarunekSpelniony(NazwaWlasciwosciEnum.ZawiasWspawany, true, false);
            }
        }

		public void Repair(Projekt projekt, Version currentVersion)
		{
			Version projectVersion = projekt.plikInfo.GetVersion();

			// A project at or above the running version is left untouched, including by the two
			// global passes at the end.
			if (projectVersion >= currentVersion)
				return;

			if (projectVersion < new Version(1, 0, 0, 0))
				PoprawkiDlaWersjiPonizej1001(projekt);

			if (projectVersion <= new Version(1, 0, 0, 4))
				PoprawkiDlaWersjiPonizej1005(projekt);

			if (projectVersion < new Version(1, 7, 4, 0))
				PoprawkiDlaWersjiPonizej1_7_4_0(projekt);

			if (projectVersion < new Version(1, 7, 12, 0))
				PoprawkiDlaWersjiPonizej_1_7_12_0(projekt);

            if (projectVersion < new Version(1, 7, 19, 0))
                PoprawkiDlaWersjiPonizej_1_7_19_0(projekt);

            if (projectVersion < new Version("1.7.70"))
                PoprawkiDlaWersjiPonizej_1_7_70_OrazBezWlasciwosciSystemOgrodzen(projekt);

            // These two passes run for every older project, whatever its version.
            PoprawkiGlobalne(projekt);
			PrzeliterujElementy(projekt);
		}

		private void PoprawkiDlaWersjiPonizej1001(Projekt projekt)
		{
			foreach (Odcinek odcinek in projekt.obrys.odcinki)
			{
				odcinek.WersjaPosesja = true;
			}
		}
		
		/// <summary>
		/// W wersji posesji, zmieniłem klasę Odcinek i dodałem mu właściwość (zabezpieczona lista wlasciwosciDefault),
		/// ale najpierw tworzyłem pustą instancję listy z GetWlasciwosciDomyslne() i później sprawdzałem czy na liście jest jakichś element.
		/// Mało tego, wcześniej w konstruktorze byl Add(GetWlasciwosciDomyslne()), w końcu go usunąłem, Teraz w konstruktorz będzie pusty parametr.
		/// Poniżej zatem konwertuję starą wersję projektu na nową.
		/// XML podobny (WersjaPosesja na True).
		/// </summary>
		private void PoprawkiDlaWersjiPonizej1005(Projekt projekt)
		{
			// Re-letters each segment first, then adds the WysokoscOgrodzeniaPosesja default
			// property where it is missing.
			foreach (Odcinek odcinek in projekt.obrys.odcinki)
			{
				odcinek.PrzeliterujElementy();

				if (odcinek.wlasciwosciDomyslne != null && odcinek.WersjaPosesja)
				{
                    // Segments that already hold the property are skipped, so running this step
                    // again changes nothing.
                    if (odcinek.wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.WysokoscOgrodzeniaPosesja) == null)
					{
						//Ustawiam dla właściwości Wysokość.
						Wlasciwosc wysokosc = odcinek.wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc);
						if (wysokosc != null)
						{
							// Hides the old Wysokosc property; the new property takes its place in
							// the list.
							wysokosc.Widoczna = 0;
							wysokosc.WidocznaWstaw = 0;
						}

						WlasciwoscDomyslna wlasciwoscDomyslna = new WlasciwoscDomyslna(
						    WlasciwosciService.GetWlasciwoscCopy(
                                NazwaWlasciwosciEnum.WysokoscOgrodzeniaPosesja, Przeslo.GetPrefixStatic(true)),
                            Przeslo.GetPrefixStatic(true), 100);

						// Renumbers lp from 1 and shifts every entry after Wysokosc up by one,
						// leaving room for the new entry. Example: for [A, Wysokosc, B], A gets lp
						// 1, Wysokosc gets lp 2 (remembered as 2), and B gets lp 4. If more than
						// one entry is Wysokosc, the last one wins.
						int i_zapamietanyIndex = -1;
						double d_zapamietanaWartoscWybranaDouble = 1500;
						for (int i = 0; i < odcinek.wlasciwosciDomyslne.lista.Count; i++)
						{
							int lpToSet = i + 1 + (i_zapamietanyIndex != -1 ? 1 : 0);
							odcinek.wlasciwosciDomyslne.lista[i].lp = lpToSet;

							if (odcinek.wlasciwosciDomyslne.lista[i].wlasciwosc.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wysokosc)
							{
								i_zapamietanyIndex = lpToSet;
								d_zapamietanaWartoscWybranaDouble = odcinek.wlasciwosciDomyslne.lista[i].wlasciwosc.WartoscWybranaDouble;
							}
						}

						// Without a Wysokosc entry the new property is never added to the list.
						if (i_zapamietanyIndex != -1)
						{
							wlasciwoscDomyslna.wlasciwosc.Widoczna = 1;
							// Builds the enum name from the old height, for example 1500 gives
							// "wysOgro_1500". Enum.Parse throws if no member has that name, for
							// example for a fractional height.
							wlasciwoscDomyslna.wlasciwosc.WartoscWybrana = (WartosciWlasciwosciEnum)Enum.Parse(typeof(WartosciWlasciwosciEnum), "wysOgro_" + d_zapamietanaWartoscWybranaDouble.ToString());
							// The remembered lp equals the list index just after Wysokosc, so the
							// new entry goes directly behind it.
							odcinek.wlasciwosciDomyslne.lista.Insert(i_zapamietanyIndex, wlasciwoscDomyslna);
						}
					}
				}
			}
		}
		
		private void PoprawkiGlobalne(Projekt projekt)
		{
			foreach (Odcinek odcinek in projekt.obrys.odcinki)
			{
				foreach (Element element in odcinek.elementy)
				{
					// Both channel properties must exist on the element before the colour is
					// checked.
					if (element.GetWlasciwosc(NazwaWlasciwosciEnum.KolorCeownikow) != null &&
					    element.GetWlasciwosc(NazwaWlasciwosciEnum.IloscCeownikow) != null)
					{
						// A channel colour of Brak means no channels, so the channel count is set
						// to 0.
						if (element.GetWartoscWybrana(NazwaWlasciwosciEnum.KolorCeownikow) == WartosciWlasciwosciEnum.Brak)
						{
							element.GetWlasciwosc(NazwaWlasciwosciEnum.IloscCeownikow).WartoscWybranaDouble = 0;
						}
					}
				}
			}
		}
		
		private void PrzeliterujElementy(Projekt projekt)
		{
			foreach (Odcinek odcinek in projekt.obrys.odcinki)
			{
				//Przeliterowuję odcinek, ale tylko gdy istnieje choć jeden element bez literki.
				foreach (Element element in odcinek.elementy)
				{
					// A single element without a Symbol is enough to re-letter the whole segment;
					// break avoids re-lettering it again for the other unlettered elements.
					if (element.Symbol == null)
					{
						odcinek.PrzeliterujElementy();
						break;
					}
				}
			}
		}

        /// <param name="projekt"></param>
        private void PoprawkiDlaWersjiPonizej_1_7_12_0(Projekt projekt)
        {
            // Moves the old Domofon choice on each CenterBox over to the RodzajOdbiornika
            // property.
            List<CenterBox> examples = projekt.obrys.odcinki.SelectMany((Odcinek odc) => odc.elementy).OfType<CenterBox>().ToList();

            if (examples.Count > 0)
            {
                // RodzajOdbiornika zastępuje Domofon. Trzeba to zatem przekonwerować.
                examples.ForEach((CenterBox cb) =>
                {
                    // Domofon is read without a null check, so a box that has RodzajOdbiornika
                    // must also carry Domofon.
                    if (cb.HasWlasciwosc(NazwaWlasciwosciEnum.RodzajOdbiornika))
                    {
                        Wlasciwosc domofon = cb.GetWlasciwosc(NazwaWlasciwosciEnum.Domofon);
                        Wlasciwosc odbiornik = cb.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOdbiornika);

                        cb.FastWayWarunekSpelniony(NazwaWlasciwosciEnum.RodzajOdbiornika, true, false);

                        // Only the three Zestaw values are mapped; any other Domofon value leaves
                        // the receiver's choice as it was.
                        switch (domofon.WartoscWybrana)
                        {
                            case WartosciWlasciwosciEnum.ZestawBrazowy:
                                odbiornik.WartoscWybrana = WartosciWlasciwosciEnum.OdbiornikSluchawkowy;
                                break;
                            case WartosciWlasciwosciEnum.ZestawSrebrny:
                                odbiornik.WartoscWybrana = WartosciWlasciwosciEnum.WideomonitorSluchawkowy4_0;
                                break;
                            case WartosciWlasciwosciEnum.ZestawZloty:
                                odbiornik.WartoscWybrana = WartosciWlasciwosciEnum.WideomonitorBialy7_0;
                                break;
                            default:
                                break;
                        }
                    }
                });
            }
        }

        /// <param name="projekt"></param>
        private void PoprawkiDlaWersjiPonizej1_7_4_0(Projekt projekt)
        {
            // For each gate kind, the condition is set on all matching gates before their
            // active-leaf width is adjusted.
            List<BramaDwuskrzydlowa> symetryczne = GetBramyByRodzaj(projekt, WartosciWlasciwosciEnum.Symetryczna);
            symetryczne.ForEach((BramaDwuskrzydlowa bramaSymetryczna) =>
            {
                bramaSymetryczna.FastWayWarunekSpelniony(
                    NazwaWlasciwosciEnum.SkrzydloCzynneSzerokosc, true, false);
            });
            symetryczne.ForEach((BramaDwuskrzydlowa brama) =>
            {
                //Symetryczna nie posiada właściwości odległość od końca, a więc wyzerować skrzydło.
                UstawWartoscWybranaDoubleSkrzydloCzynneSzerokosc(brama);
            });

            List<BramaDwuskrzydlowa> jednoskrzydlowe = GetBramyByRodzaj(projekt, WartosciWlasciwosciEnum.Jednoskrzydlowa);
            jednoskrzydlowe.ForEach((BramaDwuskrzydlowa bramaJednoskrzydlowa) =>
            {
                bramaJednoskrzydlowa.FastWayWarunekSpelniony(
                    NazwaWlasciwosciEnum.SkrzydloCzynneSzerokosc, true, false);
            });
            jednoskrzydlowe.ForEach((BramaDwuskrzydlowa brama) =>
            {
                //Jednoskrzydlowa nie posiada właściwości odległość od końca, a więc wyzerować skrzydło.
                UstawWartoscWybranaDoubleSkrzydloCzynneSzerokosc(brama);
            });

            // Asymmetric gates keep a non-negative width; only a negative width is replaced by a
            // default.
            List<BramaDwuskrzydlowa> asymetryczne = GetBramyByRodzaj(projekt, WartosciWlasciwosciEnum.Asymetryczna);
            asymetryczne.ForEach((BramaDwuskrzydlowa bramaAsymetryczna) =>
            {
                bramaAsymetryczna.FastWayWarunekSpelniony(
                    NazwaWlasciwosciEnum.SkrzydloCzynneSzerokosc, true, false);
            });
            asymetryczne.ForEach((BramaDwuskrzydlowa brama) =>
            {
                UstawWartoscWybranaDoubleSkrzydloCzynneSzerokosc(brama);
            });
        }

		private List<BramaDwuskrzydlowa> GetBramyByRodzaj(Projekt projekt, WartosciWlasciwosciEnum rodzajBramy)
		{
			List<BramaDwuskrzydlowa> bramaDwuskrzydlowe = new List<BramaDwuskrzydlowa>();
			// The exact type test leaves out subclasses, unlike the OfType used in the other
			// steps.
			List<Element> elementy = projekt.obrys.odcinki.SelectMany((o) => o.elementy).Where((e) => e.GetType() == typeof(BramaDwuskrzydlowa)).ToList();
			foreach (BramaDwuskrzydlowa brama in elementy)
			{
				// Gates without a RodzajBramy property are never returned.
				if (brama.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajBramy) != null)
				{
					if (brama.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajBramy) == rodzajBramy)
					{
						bramaDwuskrzydlowe.Add(brama);
					}
				}
			}
			return bramaDwuskrzydlowe;
		}
		
		private void UstawWartoscWybranaDoubleSkrzydloCzynneSzerokosc(BramaDwuskrzydlowa brama)
		{
			Wlasciwosc skrzydloCzynneSzerokosc = brama.GetWlasciwosc(NazwaWlasciwosciEnum.SkrzydloCzynneSzerokosc);
			WartosciWlasciwosciEnum rodzajBramy = brama.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajBramy);
			// One-leaf and symmetric gates get a width of 0. Asymmetric gates with a negative
			// width get the default from GetWartoscWybranaDoubleOrDefault. Any other kind is left
			// unchanged.
			if (rodzajBramy == WartosciWlasciwosciEnum.Jednoskrzydlowa || rodzajBramy == WartosciWlasciwosciEnum.Symetryczna)
			{
				skrzydloCzynneSzerokosc.WartoscWybranaDouble = 0;
			} else if (rodzajBramy == WartosciWlasciwosciEnum.Asymetryczna)
			{
				if (skrzydloCzynneSzerokosc.WartoscWybranaDouble < 0) {
					skrzydloCzynneSzerokosc.WartoscWybranaDouble = brama.GetWartoscWybranaDoubleOrDefault(NazwaWlasciwosciEnum.SkrzydloCzynneSzerokosc);
				}
			}
		}

        /// <summary>
        /// Ustawiam system Stal bez systemu właściwości. Dla starszych wersji na wszelki wypadek.
        /// </summary>
        /// <param name="projekt"></param>
        private void PoprawkiDlaWersjiPonizej_1_7_70_OrazBezWlasciwosciSystemOgrodzen(Projekt projekt)
        {
            // Sets Stal only while no system is selected and the outline has at least one segment;
            // an empty project stays on WybierzSystem.
            if (projekt.SystemOgrodzen == SystemOgrodzen.WybierzSystem)
            {
                if (projekt.obrys.odcinki.Any())
                {
                    projekt.SystemOgrodzen = SystemOgrodzen.Stal;
                }
            }
        }
    }
}
