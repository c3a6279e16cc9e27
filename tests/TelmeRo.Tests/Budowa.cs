using System.Collections.Generic;
using System.Windows;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.Podstawowe;

namespace TelmeRo.Tests
{
    /// <summary>
    /// Kroki, którymi użytkownik buduje projekt, wywoływane tak jak robią to kontrolki 004:
    /// InformacjeCtrl/ObrysCanvas (system, odcinek, długość, wybór odcinka), SzczegolyCtrl
    /// (wstawienie elementu z okna WstawElement, wypełnienie odcinka, ceny elementu).
    /// </summary>
    internal static class Budowa
    {
        /// <summary>Nowy projekt ze stalowym odcinkiem A o podanej długości [m], wybranym jako aktywny.</summary>
        public static Odcinek NowyOdcinek(double dlugosc)
        {
            ProjektService.New();
            ProjektService.projekt.SystemOgrodzen = SystemOgrodzen.Stal;
            Obrys obrys = ProjektService.projekt.obrys;
            string symbol = obrys.DodajOdcinek(new Point(10, 10), new Point(20, 10));
            obrys[symbol].Dlugosc = dlugosc;
            obrys.SetActive(symbol);
            return obrys[symbol];
        }

        /// <summary>
        /// Nowy projekt z dwoma połączonymi odcinkami A i B (B zaczyna się tam, gdzie kończy się A),
        /// narysowanymi jak na ObrysCanvas; A jest aktywny.
        /// </summary>
        public static Obrys DwaOdcinki(double dlugoscA, double dlugoscB)
        {
            ProjektService.New();
            ProjektService.projekt.SystemOgrodzen = SystemOgrodzen.Stal;
            Obrys obrys = ProjektService.projekt.obrys;
            obrys.DodajOdcinek(new Point(10, 10), new Point(20, 10));
            obrys.DodajOdcinek(new Point(20, 10), new Point(20, 20));
            obrys["A"].Dlugosc = dlugoscA;
            obrys["B"].Dlugosc = dlugoscB;
            obrys.SetActive("A");
            return obrys;
        }

        /// <summary>Nowy element z wartościami domyślnymi aktywnego odcinka (UruchomOknoWstawiania).</summary>
        public static T Nowy<T>(T el) where T : Element
        {
            ProjektService.projekt.obrys.FillWithDefaults(el, false);
            return el;
        }

        /// <summary>
        /// Wstawienie z okna WstawElement: obok zaznaczonego elementu (MiejscePoLewej/PoPrawej)
        /// albo w rzędnej [mm]; po wstawieniu element dostaje cenę.
        /// </summary>
        public static bool Wstaw(Element el, MiejsceWstawienia miejsce, double rzedna, string uidZaznaczonego, out string blad, out string[] pola)
        {
            Odcinek odcinek = ProjektService.projekt.obrys.GetAktywnyOdcinek();
            el.miejsceWstawienia = miejsce;
            if (el.IsKotwica())
                el.rzednaWstawienia = rzedna;
            blad = string.Empty;
            pola = null;
            if (!ProjektService.projekt.obrys.WstawElement(ref blad, ref pola, odcinek.Symbol, el, uidZaznaczonego, odcinek.GetPrzedzialZajetosciDlaElementu(uidZaznaczonego)))
                return false;
            Wycen(el);
            return true;
        }

        public static Element Wstaw(Element el, MiejsceWstawienia miejsce, double rzedna = 0, string uidZaznaczonego = "")
        {
            bool wstawiono = Wstaw(el, miejsce, rzedna, uidZaznaczonego, out string blad, out string[] pola);
            Xunit.Assert.True(wstawiono, blad + " " + string.Join(",", pola ?? new string[0]));
            return el;
        }

        /// <summary>
        /// "Wypełnij pozostałą przestrzeń" (SzczegolyCtrl.ctxMenuWypelnijPrzestrzen_Click): słupy obok
        /// bram i furtek bez sąsiada, potem wypełnienie przęsłami i słupami, potem ceny wszystkich elementów.
        /// </summary>
        public static string Wypelnij(Odcinek odcinek) => Wypelnij(odcinek, out _);

        public static string Wypelnij(Odcinek odcinek, out string[] parametryKomunikatu)
        {
            Obrys obrys = ProjektService.projekt.obrys;
            var bramyFurtki = new List<Element>();
            bramyFurtki.AddRange(odcinek.GetElementsOfType<BramaPrzesuwna>());
            bramyFurtki.AddRange(odcinek.GetElementsOfType<BramaDwuskrzydlowa>());
            bramyFurtki.AddRange(odcinek.GetElementsOfType<Furtka>());
            string messKey = string.Empty;
            var parametry = new List<string>();
            foreach (Element el in bramyFurtki)
            {
                string messageId = string.Empty;
                string[] pola = null;
                if (odcinek.GetElementPoprzedniRzedna(el) == null && el.Rzedna1 != 0)
                {
                    var slup = Nowy(new SlupStalowy(odcinek.WersjaPosesja));
                    slup.miejsceWstawienia = MiejsceWstawienia.MiejscePoLewej;
                    var kopia = odcinek.GetElementsCopy();
                    if (odcinek.CzyMoznaWstawicElement(ref kopia, ref messKey, ref parametry, slup, el.UID))
                        obrys.WstawElement(ref messageId, ref pola, odcinek.Symbol, slup, el.UID, odcinek.GetPrzedzialZajetosciDlaElementu(el.UID));
                }
                if (odcinek.GetElementNastepnyRzedna(el) == null && el.Rzedna2 != odcinek.Dlugosc * 1000)
                {
                    var slup = Nowy(new SlupStalowy(odcinek.WersjaPosesja));
                    slup.miejsceWstawienia = MiejsceWstawienia.MiejscePoPrawej;
                    var kopia = odcinek.GetElementsCopy();
                    if (odcinek.CzyMoznaWstawicElement(ref kopia, ref messKey, ref parametry, slup, el.UID))
                        obrys.WstawElement(ref messageId, ref pola, odcinek.Symbol, slup, el.UID, odcinek.GetPrzedzialZajetosciDlaElementu(el.UID));
                }
            }
            string komunikat = string.Empty;
            parametryKomunikatu = new string[0];
            odcinek.WypelnijPozostaleMiejsceNaOdcinku(ref komunikat, ref parametryKomunikatu, odcinek.WersjaPosesja);
            foreach (Element el in odcinek.elementy)
                Wycen(el);
            return komunikat;
        }

        /// <summary>SzczegolyCtrl.FillCenyElementu.</summary>
        public static void Wycen(Element el)
        {
            if (el is ElementNieSlup nieSlup)
                el.MinimalnyPrzekrojSlupa = nieSlup.PrzekrojSlupaZBazyDanych();
            ProjektService.pricesService.FillPrice(el);
            el.cena.FillCenaCalosci(el.GetWlasciwosciSkrocone());
        }
    }
}
