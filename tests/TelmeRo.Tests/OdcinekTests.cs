/*
 * Drives one run through the editing calls the details panel uses. It checks element positions
 * (Rzedna1/Rzedna2, in mm from the run's start), symbols, anchors and the message keys returned on
 * a refusal. Each test starts a new run with Budowa.NowyOdcinek inside program.Wykonaj, places
 * elements with Budowa.Wstaw and often fills the rest with Budowa.Wypelnij. Later steps act on
 * elements placed by earlier ones, so the order of steps inside a test matters. Every refusal is
 * checked to leave both the element list and every position as they were.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.Podstawowe;
using TelmeRo.Walidacje;
using TelmeRo.WlasciwosciClasses;
using VelvoVo.Classes;
using Xunit;

namespace TelmeRo.Tests
{
    /// <summary>
    /// Editing one run as SzczegolyCtrl does: filling it, inserting gates and wickets, deleting
    /// and pushing elements, anchors and property changes.
    /// </summary>
    public class OdcinekTests(StartProgramuFixture program)
    {
        /// <summary>
        /// These message keys come back as the error text of the editing calls. The tests compare
        /// the keys themselves, not translated text.
        /// </summary>
        private const string PrzekroczylobyDlugosc = "SzczegolyMsgWstawienieElementuPrzekroczylobyDlugoscOdcinka";
        private const string NaruszaInnyObiekt = "SzczegolyMsgWstawienieElementuNaruszaInnyObiekt";
        private const string NaruszylobyKotwice = "SzczegolyMsgWstawienieElementuNaruszylobyKotwice";
        private const string ZmianaSzerokosci = "SzczegolyMsgZmianaSzerokosciPowodujeNaruszenieRzednychPozostalychElementow";

        /// <summary>
        /// Asserts that the run is covered with no gap or overlap: the first element starts at 0,
        /// each later one starts where the previous ends (to six places), and the last ends at
        /// DlugoscMM. First throws on an empty run.
        /// </summary>
        private static void ZaczynaSieOdZeraIStykaDoKonca(Odcinek odcinek)
        {
            Assert.Equal(0, odcinek.elementy.First().Rzedna1);
            for (int i = 1; i < odcinek.elementy.Count; i++)
                Assert.Equal(odcinek.elementy[i - 1].Rzedna2, odcinek.elementy[i].Rzedna1, 6);
            Assert.Equal(odcinek.DlugoscMM(), odcinek.elementy.Last().Rzedna2, 6);
        }

        [Fact]
        public void FillingARunCoversItWithPanelsNoWiderThanTheDefaultAndPostsBetween()
        {
            program.Wykonaj(() =>
            {
                // NowyOdcinek takes metres, so this run is 10000 mm long.
                Odcinek odcinek = Budowa.NowyOdcinek(10);
                double szerokoscDomyslna = odcinek.wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc, "").WartoscWybranaDouble;

                // An empty return means the fill reported no problem.
                Assert.Equal(string.Empty, Budowa.Wypelnij(odcinek));

                // post, panel, post, ... panel, post: the whole run, no gaps, no overlaps
                ZaczynaSieOdZeraIStykaDoKonca(odcinek);
                Assert.Equal(0, odcinek.DlugoscPozostala());
                for (int i = 0; i < odcinek.elementy.Count; i++)
                    Assert.IsType(i % 2 == 0 ? typeof(SlupStalowy) : typeof(Przeslo), odcinek.elementy[i]);
                Assert.IsType<SlupStalowy>(odcinek.elementy.Last());

                // As few panels as fit, all equally wide, none wider than the run's default width.
                List<Przeslo> przesla = odcinek.GetElementsOfType<Przeslo>();
                // Posts are 80 mm wide, as the insertion tests show. The six posts leave 10000 -
                // 480 = 9520 mm for the five panels, mounting clearance included.
                Assert.Equal(5, przesla.Count);
                // Every panel is at most the default width and no more than 200 below it.
                Assert.All(przesla, p => Assert.InRange(p.GetSzerokoscBezLuzuMontazowego(), szerokoscDomyslna - 200, szerokoscDomyslna));
                Assert.Single(przesla.Select(p => p.GetSzerokoscBezLuzuMontazowego()).Distinct());

                // One group, lettered: identical elements share a symbol.
                Assert.Single(odcinek.elementy.Select(r => r.IdGrupyWstawionychElementow).Distinct());
                // A non-zero group id means the fill stamped its elements as one inserted group.
                Assert.NotEqual(0, odcinek.elementy[0].IdGrupyWstawionychElementow);
                // Distinct keeps the order of first appearance: posts S1 first, then panels E1.
                Assert.Equal(new[] { "S1", "E1" }, odcinek.elementy.Select(r => r.Symbol).Distinct());

                // Filling a full run again changes nothing.
                int ile = odcinek.elementy.Count;
                // A second fill on a full run must return an empty message and add no elements.
                Assert.Equal(string.Empty, Budowa.Wypelnij(odcinek));
                Assert.Equal(ile, odcinek.elementy.Count);
            });
        }

        [Fact]
        public void FillingAroundAWicketGivesItItsPostsAndReportsAGapTooShortForAPanel()
        {
            program.Wykonaj(() =>
            {
                Odcinek odcinek = Budowa.NowyOdcinek(10);
                // RzednaPoPrawej at 500 places the wicket's left edge at 500 and anchors it there.
                Element furtka = Budowa.Wstaw(Budowa.Nowy(new Furtka(true)), MiejsceWstawienia.RzednaPoPrawej, 500);

                string komunikat = Budowa.Wypelnij(odcinek, out string[] parametry);

                // The wicket keeps its place, a post on each side of it
                Assert.Equal(500, furtka.Rzedna1);
                Element lewy = odcinek.GetElementPoprzedniRzedna(furtka);
                Element prawy = odcinek.GetElementNastepnyRzedna(furtka);
                Assert.IsType<SlupStalowy>(lewy);
                Assert.IsType<SlupStalowy>(prawy);
                Assert.Equal(WartosciWlasciwosciEnum.Tak, lewy.GetWartoscWybrana(NazwaWlasciwosciEnum.SlupBramowyFurtkowy));
                Assert.Equal(WartosciWlasciwosciEnum.Tak, prawy.GetWartoscWybrana(NazwaWlasciwosciEnum.SlupBramowyFurtkowy));
                // the 420 mm before the post stay free: no panel is that narrow
                Assert.Equal(420, lewy.Rzedna1);
                Assert.Same(lewy, odcinek.GetFirstElement());
                // The fill reports the short gap with the run's symbol as its only parameter, yet
                // it still fills the rest of the run.
                Assert.Equal(PrzekroczylobyDlugosc, komunikat);
                Assert.Equal(new[] { odcinek.Symbol }, parametry);
                // the rest is filled to the end
                Assert.Equal(odcinek.DlugoscMM(), odcinek.GetMaxRzedna2());
                // DlugoscPozostala is in metres: the free 420 mm reads as 0.42.
                Assert.Equal(0.42, odcinek.DlugoscPozostala(), 6);
                // WalidacjaSzczegolow is disposable, hence the using. The run is listed as not
                // filled because the gap remains.
                using (var walidacja = new WalidacjaSzczegolow())
                    Assert.Equal(new[] { odcinek.Symbol }, walidacja.OdcinkiNieWypelnione());
            });
        }

        [Fact]
        public void InsertingAWicketASlidingGateAndADoubleGateAndRefusingWhatOverlapsOrDoesNotFit()
        {
            program.Wykonaj(() =>
            {
                // A 12 m run: 12000 mm.
                Odcinek odcinek = Budowa.NowyOdcinek(12);
                Element furtka = Budowa.Wstaw(Budowa.Nowy(new Furtka(true)), MiejsceWstawienia.RzednaPoPrawej, 1000);
                Element brama = Budowa.Wstaw(Budowa.Nowy(new BramaPrzesuwna(true)), MiejsceWstawienia.MiejscePoPrawej, 0, furtka.UID);
                Element dwuskrzydlowa = Budowa.Wstaw(Budowa.Nowy(new BramaDwuskrzydlowa(true)), MiejsceWstawienia.RzednaOs, 9000);

                // RzednaPoPrawej anchors the wicket's left edge at 1000, and the wicket is 1000
                // wide.
                Assert.Equal((1000d, 2000d), (furtka.Rzedna1, furtka.Rzedna2));
                // Placed to the right of the wicket, the sliding gate starts at the wicket's end
                // and is 4000 wide.
                Assert.Equal((2000d, 6000d), (brama.Rzedna1, brama.Rzedna2));
                // RzednaOs centres the element on 9000: a 3500 mm double gate spans 9000 ± 1750 =
                // 7250..10750.
                Assert.Equal((7250d, 10750d), (dwuskrzydlowa.Rzedna1, dwuskrzydlowa.Rzedna2));
                Assert.Equal(new[] { "F1", "P1", "D1" }, odcinek.elementy.Select(r => r.Symbol));
                // Elements placed at a coordinate are anchored at that value; the sliding gate,
                // placed beside another element, is not.
                Assert.True(furtka.IsKotwica());
                Assert.Equal(1000, furtka.GetKotwicaValue());
                Assert.Equal(9000, dwuskrzydlowa.GetKotwicaValue());
                Assert.False(brama.IsKotwica());

                // A post to the left of the sliding gate: no room before it, so it takes the
                // gate's place and the gate moves right (the double gate, not touching, stays).
                Element slup = Budowa.Wstaw(Budowa.Nowy(new SlupStalowy(true)), MiejsceWstawienia.MiejscePoLewej, 0, brama.UID);
                // The 80 mm post takes 2000..2080 and shifts the unanchored gate by 80. The gate
                // now ends at 6080, still short of the double gate's 7250.
                Assert.Equal((2000d, 2080d), (slup.Rzedna1, slup.Rzedna2));
                Assert.Equal((2080d, 6080d), (brama.Rzedna1, brama.Rzedna2));
                Assert.Equal(7250, dwuskrzydlowa.Rzedna1);
                Assert.Equal(new[] { furtka, slup, brama, dwuskrzydlowa }, odcinek.elementy);

                // Snapshots of the element order and of every position, which each refusal below
                // must leave unchanged.
                List<Element> przed = odcinek.elementy.ToList();
                var polozenia = odcinek.elementy.Select(r => (r.Rzedna1, r.Rzedna2)).ToList();
                // A refused insert must return false with the expected key and exactly one
                // parameter, the symbol of the element in the way, or empty when none is.
                void Odmowa(Element nowy, MiejsceWstawienia miejsce, double rzedna, string uid, string oczekiwanyBlad, string symbol)
                {
                    Assert.False(Budowa.Wstaw(nowy, miejsce, rzedna, uid, out string blad, out string[] pola));
                    Assert.Equal(oczekiwanyBlad, blad);
                    Assert.Equal(new[] { symbol }, pola);
                    // The refusal is shown through {0} (ErrorService.WyswietlKomunikat) and through
                    // AAA (SzczegolyCtrl): neither shows a placeholder.
                    foreach (string tekst in new[] { string.Format(LanguageService.GetString(blad), pola), LanguageService.GetString(blad, string.Join(", ", pola)) })
                        Assert.DoesNotMatch("AAA|BBB|\\{\\d\\}", tekst);
                    Assert.Equal(przed, odcinek.elementy);
                    Assert.Equal(polozenia, odcinek.elementy.Select(r => (r.Rzedna1, r.Rzedna2)));
                }
                // overlapping the wicket
                Odmowa(Budowa.Nowy(new Furtka(true)), MiejsceWstawienia.RzednaPoPrawej, 1500, "", NaruszaInnyObiekt, "F1");
                // ending beyond the run, or starting before it
                Odmowa(Budowa.Nowy(new Furtka(true)), MiejsceWstawienia.RzednaPoPrawej, 11500, "", PrzekroczylobyDlugosc, "");
                // RzednaPoLewej anchors the right edge at 500, so the 1000 mm wicket would start
                // at -500. As with 11500 above (ending at 12500 in a 12000 mm run), the parameter
                // is empty because no element is in the way.
                Odmowa(Budowa.Nowy(new Furtka(true)), MiejsceWstawienia.RzednaPoLewej, 500, "", PrzekroczylobyDlugosc, "");
                // next to the sliding gate it would push the anchored double gate
                Odmowa(Budowa.Nowy(new BramaPrzesuwna(true)), MiejsceWstawienia.MiejscePoPrawej, 0, brama.UID, NaruszylobyKotwice, "D1");

                // The check on a copy (WstawSlupyObokBramFurtekItp) gives the code and leaves the run alone.
                List<Element> kopia = odcinek.GetElementsCopy();
                string kod = string.Empty;
                var parametry = new List<string>();
                Element nowa = Budowa.Nowy(new Furtka(true));
                nowa.miejsceWstawienia = MiejsceWstawienia.RzednaPoPrawej;
                nowa.rzednaWstawienia = 1500;
                // The element carries its placement in miejsceWstawienia and rzednaWstawienia
                // instead of taking them as arguments. On refusal it fills the code and the
                // parameters through the ref arguments.
                Assert.False(odcinek.CzyMoznaWstawicElement(ref kopia, ref kod, ref parametry, nowa, ""));
                // This check returns its own code, not the message key that Wstaw returns for the
                // same overlap.
                Assert.Equal("error_msg4", kod);
                Assert.Equal(new[] { "F1" }, parametry);
                Assert.Equal(przed, odcinek.elementy);
            });
        }

        [Fact]
        public void DeletingElementsAndPushingThemAndTheirGroupTogether()
        {
            program.Wykonaj(() =>
            {
                Odcinek odcinek = Budowa.NowyOdcinek(10);
                // A wicket anchored with its left edge at 0; the fill then puts its post at its
                // right edge.
                Element furtka = Budowa.Wstaw(Budowa.Nowy(new Furtka(true)), MiejsceWstawienia.RzednaPoPrawej, 0);
                Budowa.Wypelnij(odcinek);
                Element slupFurtki = odcinek.GetElementNastepnyRzedna(furtka);
                Element przeslo = odcinek.GetElementNastepnyRzedna(slupFurtki);
                // The wicket is 1000 wide, so its post spans 1000..1080 and the filled panels
                // start at 1080.
                Assert.Equal((1000d, 1080d), (slupFurtki.Rzedna1, slupFurtki.Rzedna2));
                Assert.Equal(1080, przeslo.Rzedna1);

                // An anchored element doesn't move; the wicket goes, its post stays where it was.
                Assert.Equal(string.Empty, odcinek.CzyJestPrzestrzenNaLewoOdElementu(slupFurtki.UID));
                // The anchor is removed before the wicket is deleted.
                odcinek.UsunKotwice(furtka.UID);
                odcinek.UsunElement(furtka.UID);
                Assert.Null(odcinek.GetElementUID(furtka.UID));
                // Deleting does not close the gap: the post stays at 1000.
                Assert.Equal(1000, slupFurtki.Rzedna1);
                Assert.Same(slupFurtki, odcinek.GetFirstElement());

                // The post goes to the start of the run ...
                Assert.Equal("START", odcinek.CzyJestPrzestrzenNaLewoOdElementu(slupFurtki.UID));
                // The post moves the whole 1000 mm to 0..80.
                odcinek.DosunAktualnyElementDoLewej(slupFurtki.UID);
                Assert.Equal((0d, 80d), (slupFurtki.Rzedna1, slupFurtki.Rzedna2));
                Assert.Equal(string.Empty, odcinek.CzyJestPrzestrzenNaLewoOdElementu(slupFurtki.UID));

                // ... and the filled group after it, as a whole, up to that post.
                List<Element> grupa = odcinek.elementy.Where(r => r.IdGrupyWstawionychElementow == przeslo.IdGrupyWstawionychElementow).ToList();
                Assert.True(odcinek.CzyElementJestWstawionyJakoGrupa(przeslo.UID));
                // The answer ends with a bar and the symbol of the element the group would stop
                // against. It becomes empty once the group touches it.
                string doPrzesuniecia = odcinek.GetGrupaDoPrzesunieciaWLewo(przeslo.UID);
                Assert.EndsWith("|" + slupFurtki.Symbol, doPrzesuniecia);
                // The whole group moves 1000 left as one block, so the panel goes from 1080 to 80
                // and the group stays contiguous.
                odcinek.DosunGrupeElementowElementDoLewej(przeslo.UID);
                Assert.Equal(80, przeslo.Rzedna1);
                // What is left is the moved post plus the filled group: the deleted wicket's place
                // is now free at the end.
                Assert.Equal(odcinek.elementy.Count, grupa.Count + 1);
                for (int i = 1; i < odcinek.elementy.Count; i++)
                    Assert.Equal(odcinek.elementy[i - 1].Rzedna2, odcinek.elementy[i].Rzedna1, 6);
                // The 1000 mm freed at the end reads as 1.0 m.
                Assert.Equal(1.0, odcinek.DlugoscPozostala(), 6);
                // For the last element the free space reaches the run's end, hence END.
                Assert.Equal("END", odcinek.CzyJestPrzestrzenNaPrawoOdElementu(odcinek.GetLastElement().UID));
                Assert.Equal(string.Empty, odcinek.GetGrupaDoPrzesunieciaWLewo(przeslo.UID));

                // A single element leaves a gap; deleting the group leaves only the post.
                Element drugiSlup = odcinek.GetElementNastepnyRzedna(przeslo);
                odcinek.UsunElement(przeslo.UID);
                // Deleting one panel leaves a gap, so the post after it can move left as far as
                // the wicket's post.
                Assert.Equal(slupFurtki.Symbol, odcinek.CzyJestPrzestrzenNaLewoOdElementu(drugiSlup.UID));
                // Deleting by the post's UID removes the whole filled group the post belongs to.
                odcinek.UsunGrupeElementow(drugiSlup.UID, false);
                Assert.Equal(new[] { slupFurtki }, odcinek.elementy);

                // Everything to the right of / to the left of an element.
                Budowa.Wypelnij(odcinek);
                Element srodkowy = odcinek.elementy[4];
                // Removes everything after the middle element, then everything before it, leaving
                // only that element.
                odcinek.UsunElementyNaPrawoOd(srodkowy.UID, false);
                Assert.Same(srodkowy, odcinek.GetLastElement());
                odcinek.UsunElementyNaLewoOd(srodkowy.UID, false);
                Assert.Equal(new[] { srodkowy }, odcinek.elementy);
            });
        }

        [Fact]
        public void AnAnchoredElementIsNotPushedUntilItsAnchorIsRemoved()
        {
            program.Wykonaj(() =>
            {
                Odcinek odcinek = Budowa.NowyOdcinek(10);
                // RzednaOs centres the 1000 mm wicket on 5000: 4500..5500.
                Element furtka = Budowa.Wstaw(Budowa.Nowy(new Furtka(true)), MiejsceWstawienia.RzednaOs, 5000);
                Assert.Equal((4500d, 5500d), (furtka.Rzedna1, furtka.Rzedna2));
                // Placed beside the wicket, the post takes 5500..5580 and has no anchor.
                Element slup = Budowa.Wstaw(Budowa.Nowy(new SlupStalowy(true)), MiejsceWstawienia.MiejscePoPrawej, 0, furtka.UID);
                Assert.False(slup.IsKotwica());

                // the anchor keeps the post's right edge at 5580
                odcinek.UstawKotwice(slup.UID, MiejsceWstawienia.RzednaPoLewej);
                Assert.True(slup.IsKotwica());
                Assert.Equal(5580, slup.rzednaWstawienia);
                Assert.Equal(5580, slup.GetKotwicaValue());
                Assert.Equal(string.Empty, odcinek.CzyJestPrzestrzenNaPrawoOdElementu(slup.UID));
                // There is no room to gain to the right, so the push leaves the post at 5500.
                odcinek.DosunAktualnyElementDoPrawej(slup.UID);
                Assert.Equal(5500, slup.Rzedna1);

                // a panel next to the wicket would push it
                Assert.False(Budowa.Wstaw(Budowa.Nowy(new Przeslo(true)), MiejsceWstawienia.MiejscePoPrawej, 0, furtka.UID, out string blad, out string[] pola));
                Assert.Equal(NaruszylobyKotwice, blad);
                Assert.Equal(new[] { slup.Symbol }, pola);
                Assert.Equal(2, odcinek.elementy.Count);

                odcinek.UsunKotwice(slup.UID);
                Assert.False(slup.IsKotwica());
                // With the anchor gone, the panel takes the wicket's right edge and shifts the
                // post to its end.
                Element przeslo = Budowa.Wstaw(Budowa.Nowy(new Przeslo(true)), MiejsceWstawienia.MiejscePoPrawej, 0, furtka.UID);
                Assert.Equal(5500, przeslo.Rzedna1);
                Assert.Equal(przeslo.Rzedna2, slup.Rzedna1);
                Assert.Equal(new[] { furtka, przeslo, slup }, odcinek.elementy);
                // the wicket's own anchor still holds it
                Assert.Equal(string.Empty, odcinek.CzyJestPrzestrzenNaLewoOdElementu(furtka.UID));
            });
        }

        [Fact]
        public void ChangingAnElementsWidthMovesItsNeighboursOrIsRefused()
        {
            program.Wykonaj(() =>
            {
                // The wicket spans 1000..2000, then its post 2000..2080, then the panel from 2080.
                // The sliding gate is anchored at 6000.
                Odcinek odcinek = Budowa.NowyOdcinek(10);
                Element furtka = Budowa.Wstaw(Budowa.Nowy(new Furtka(true)), MiejsceWstawienia.RzednaPoPrawej, 1000);
                Element slup = Budowa.Wstaw(Budowa.Nowy(new SlupStalowy(true)), MiejsceWstawienia.MiejscePoPrawej, 0, furtka.UID);
                Element przeslo = Budowa.Wstaw(Budowa.Nowy(new Przeslo(true)), MiejsceWstawienia.MiejscePoPrawej, 0, slup.UID);
                Element brama = Budowa.Wstaw(Budowa.Nowy(new BramaPrzesuwna(true)), MiejsceWstawienia.RzednaPoPrawej, 6000);

                // Edits a copy of the element's properties, as the details panel does, and applies
                // it with ZaktualizujSzczegolyElementu. The zawias180 result is discarded.
                bool Zmien(Element el, double szerokosc, string uwagi, out string blad, out bool bramaPrzesuwna)
                {
                    // the edited list, as the details panel hands it over
                    List<Wlasciwosc> lista = el.GetListaWlasciwosciCopy();
                    lista.First(w => w.NazwaAplikacyjna == NazwaWlasciwosciEnum.Szerokosc).WartoscWybranaDouble = szerokosc;
                    blad = string.Empty;
                    string[] parametry = null;
                    bramaPrzesuwna = false;
                    bool zawias180 = false;
                    return odcinek.ZaktualizujSzczegolyElementu(ref blad, ref parametry, el.UID, lista, uwagi, ref bramaPrzesuwna, ref zawias180);
                }

                // anchored by its left edge, the wicket grows to the right and pushes the post and the panel touching it
                Assert.True(Zmien(furtka, 1200, "uwaga", out string blad, out bool bramaPrzesuwna));
                // A wicket anchored by its left edge grows 200 to the right, and the touching post
                // and panel shift by the same 200.
                Assert.Equal((1000d, 2200d), (furtka.Rzedna1, furtka.Rzedna2));
                Assert.Equal(1200, furtka.GetSzerokoscElementu());
                Assert.Equal("uwaga", furtka.Uwagi);
                Assert.Equal((2200d, 2280d), (slup.Rzedna1, slup.Rzedna2));
                Assert.Equal(2280, przeslo.Rzedna1);
                Assert.Equal(6000, brama.Rzedna1);
                Assert.False(bramaPrzesuwna);

                // growing into the anchored gate is refused and the width stays
                Assert.False(Zmien(przeslo, 3700, null, out blad, out bramaPrzesuwna));
                Assert.Equal(ZmianaSzerokosci, blad);
                Assert.Equal(przeslo.Rzedna1 + przeslo.GetSzerokoscElementu(), przeslo.Rzedna2);
                Assert.Equal(2000, przeslo.GetSzerokoscBezLuzuMontazowego());
                Assert.Equal(6000, brama.Rzedna1);

                // anchored by its right edge, the wicket shrinks from the left; the post doesn't move
                odcinek.UstawKotwice(furtka.UID, MiejsceWstawienia.RzednaPoLewej);
                Assert.True(Zmien(furtka, 900, "uwaga", out blad, out bramaPrzesuwna));
                // 2200 - 900 = 1300: the left edge moves and the post at 2200 stays put.
                Assert.Equal((1300d, 2200d), (furtka.Rzedna1, furtka.Rzedna2));
                Assert.Equal(2200, slup.Rzedna1);

                // the sliding gate can't grow past the end of the run; a smaller width is reported for its posts
                Assert.False(Zmien(brama, 4500, null, out blad, out bramaPrzesuwna));
                Assert.Equal(ZmianaSzerokosci, blad);
                // 6000 + 3500 = 9500 fits.
                Assert.True(Zmien(brama, 3500, null, out blad, out bramaPrzesuwna));
                Assert.True(bramaPrzesuwna);
                Assert.Equal((6000d, 9500d), (brama.Rzedna1, brama.Rzedna2));
            });
        }
    }
}
