/*
 * Checks the posts in the active section (odcinekAktywny) against several validation rules. When
 * the user agrees, or when the check runs silently, it rewrites their Wysokosc, Przekroj,
 * PowloczkaPrzyslupowa, lintel, mounting and footing properties, then renumbers the section and
 * redraws it. Context-menu handlers reset in-fill heights and delete every element to the left or
 * right of the selected one. Helper methods pick which element becomes active after a deletion,
 * using the Rzedna1/Rzedna2 values of neighbouring elements. All members share the control's
 * odcinekAktywny section and UIDAktywnegoElementu selection. Changes finish with
 * FillPanelSzczegoly and/or OdswiezRysunek so the panel and drawing match the changed section.
 */
using TelmeRo;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.Walidacje;
using VelvoVo.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Elementy = TelmeRo.ProjectClasses.Elementy;
using WlasciwosciClasses = TelmeRo.WlasciwosciClasses;

namespace VelvoVo.Controls
{
    public partial class SzczegolyCtrl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Runs all post checks on the active section and applies the corrections in a fixed order:
        /// height, cross-section, LED-related properties, then mounting mode and footing. It ends
        /// by renumbering, refilling the panel and redrawing. silentMode skips the confirmation
        /// dialog, so corrections are applied directly, and it suppresses the follow-up info
        /// messages. ctxMenuUstawDlugosciSlupow_Click only decides whether the universal-system
        /// warnings are shown. wstaw makes the cross-section check receive an empty UID instead of
        /// the active element's UID.
        /// </summary>
        private void UstawDlugosciSlupow(bool silentMode = false, bool ctxMenuUstawDlugosciSlupow_Click = false, bool wstaw = false)
        {
            // A single validator instance serves every check in this method and is disposed before
            // the final renumber and redraw.
            using (WalidacjaSzczegolow walidacjaSzczegolow = new WalidacjaSzczegolow())
            {
                //najpierw czyszczenie bezsensownych "ograniczen listy" we właściwościach
                if (odcinekAktywny.elementy.Count > 0)
                {
                    foreach (Element el in odcinekAktywny.elementy)
                    {
                        // The same static restriction is applied again to each post before its
                        // cross-section is changed, and to every element after all corrections.
                        WalidacjaSzczegolow.OgraniczListeWyboruWartosciWlasciwosci(el);
                    }
                }

                // In each row, index 0 is the symbol shown to the user, index 1 the element UID
                // looked up below, and index 3 the new height as text.
                List<object[]> zlaNoweDlugosciSlupow = walidacjaSzczegolow.SprawdzDlugosciSlupow(odcinekAktywny.Symbol);

                // Each tuple holds the post (Item1), the required cross-section (Item2) and a flag
                // (Item3) that decides how the replacement section is chosen below.
                var resultSprawdzPrzekrojeSlupow = walidacjaSzczegolow.SprawdzPrzekrojeSlupow(odcinekAktywny, !wstaw ? UIDAktywnegoElementu : "");
                List<object[]> resultSprawdzCzySlupSasiadujacyZBramaMa140 = walidacjaSzczegolow.CzySlupSasiadujacyZBramaDwuskrzydlowaJest140LED(odcinekAktywny.Symbol);
                List<object[]> resultSprawdzCzyKtorysSlupSasiadujacyZBramaMaLEDbialPom = walidacjaSzczegolow.CzyKtorysSlupSasiadujacyZBramaDwuskrzydlowaJestLEDBialPom(odcinekAktywny.Symbol);
                // These three universal-system results are left out of the combined prompt below;
                // they only produce a separate warning later, and nothing is changed for them.
                List<object[]> resultSprawdzCzyBramaDSSposobMontazu2PosiadaSlupy = walidacjaSzczegolow.CzyBramaDSSystemUniwersalnyPosiadaSlupy(odcinekAktywny.Symbol);
                List<object[]> resultSprawdzCzyBramaPSSposobMontazu2PosiadaSlupy = walidacjaSzczegolow.CzyBramaPSSystemUniwersalnyPosiadaSlupy(odcinekAktywny.Symbol);
                List<object[]> resultSprawdzCzyFurtkaSPosobMontazu2PosiadaSlupy = walidacjaSzczegolow.CzyFurtkaSystemUniwersalnyPosiadaSlupy(odcinekAktywny.Symbol);

                // The prompt and the automatic corrections are triggered only by these four
                // checks; any one of them with a row is enough.
                if (zlaNoweDlugosciSlupow.Count > 0 || resultSprawdzPrzekrojeSlupow.Count > 0 || resultSprawdzCzySlupSasiadujacyZBramaMa140.Count > 0 || resultSprawdzCzyKtorysSlupSasiadujacyZBramaMaLEDbialPom.Count > 0)
                {
                    var komunikat = new List<string>();
                    // The message is built as a header, one line per failing check, and a closing
                    // line, all joined with newlines.
                    komunikat.Add(LanguageService.GetString("SzczegolyMsgBrakPoprawnosciSlupow", odcinekAktywny.Symbol));
                    if (zlaNoweDlugosciSlupow.Count > 0)
                    {
                        // Duplicates are removed before joining, so rows with symbols S1, S1, S3
                        // produce "S1, S3".
                        IEnumerable<string> symbole = zlaNoweDlugosciSlupow.Select(r => r[0].ToString());
                        komunikat.Add(LanguageService.GetString("SzczegolyMsgBrakPoprawnosciSlupowDlugosc", String.Join(", ", symbole.Distinct().ToArray())));
                    }
                    if (resultSprawdzPrzekrojeSlupow.Count > 0)
                    {
                        // The cross-section result carries the element itself, so the symbol is
                        // read from Item1 instead of from an array slot.
                        IEnumerable<string> symbole = resultSprawdzPrzekrojeSlupow.Select(r => r.Item1.Symbol);
                        komunikat.Add(LanguageService.GetString("SzczegolyMsgBrakPoprawnosciSlupowPrzekroj", String.Join(", ", symbole.Distinct().ToArray())));
                    }
                    if (resultSprawdzCzySlupSasiadujacyZBramaMa140.Count > 0)
                    {
                        IEnumerable<string> symbole = resultSprawdzCzySlupSasiadujacyZBramaMa140.Select(r => r[0].ToString());
                        komunikat.Add(LanguageService.GetString("SzczegolyMsgBrakPoprawnoscibramaDwuskrzydlowaLED", String.Join(", ", symbole.Distinct().ToArray())));
                    }
                    if (resultSprawdzCzyKtorysSlupSasiadujacyZBramaMaLEDbialPom.Count > 0)
                    {
                        IEnumerable<string> symbole = resultSprawdzCzyKtorysSlupSasiadujacyZBramaMaLEDbialPom.Select(r => r[0].ToString());
                        komunikat.Add(LanguageService.GetString("SzczegolyMsgBrakPoprawnoscibramaDwuskrzydlowaLEDUNI", String.Join(", ", symbole.Distinct().ToArray())));
                    }
                    komunikat.Add(LanguageService.GetString("SzczegolyMsgBrakPoprawnosciSlupowKomunikat"));


                    // With silentMode the || short-circuits and no dialog is shown. Otherwise
                    // corrections run only if the warning returns true. If the user declines, the
                    // method still continues to the remaining checks and the final renumber and
                    // redraw.
                    if (silentMode || ErrorService.WyswietlOstrzezenie(String.Join(Environment.NewLine, komunikat.ToArray())))
                    {
                        // Collects symbols of posts for which IsSlupZSasiedniejStrony is true.
                        // These posts are skipped by the edits and reported once, after all
                        // correction blocks.
                        var poprzednieSlupyZSasiednichStron = new List<string>();
                        if (zlaNoweDlugosciSlupow.Count > 0)
                        {
                            foreach (var itm in zlaNoweDlugosciSlupow)
                            {
                                // itm[1] is an element UID in the active section.
                                var slup = odcinekAktywny.GetElementUID(itm[1].ToString());
                                if (slup.IsSlupZSasiedniejStrony())
                                {
                                    poprzednieSlupyZSasiednichStron.Add(slup.Symbol);
                                }
                                else
                                {
                                    // double.Parse uses the current culture, so the height text in
                                    // itm[3] must match the local decimal separator; otherwise it
                                    // throws FormatException.
                                    slup.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.Wysokosc).WartoscWybranaDouble = double.Parse(itm[3].ToString());
                                }
                                // This runs for every row, including neighbouring-side posts whose
                                // height was not changed above.
                                slup.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.Wysokosc).CheckWartoscWybranaDouble();
                            }
                        }

                        if (resultSprawdzPrzekrojeSlupow.Count > 0)
                        {
                            // Both flags accumulate over all posts: one records that at least one
                            // update succeeded, the other that at least one was refused.
                            bool zmianaSzerokosciPowodujeNaruszeniePozostalychRzednych = false;
                            bool wykonanoZmianeDlugosciSlupa = false;
                            string blad = string.Empty;
                            string[] parametryBledu = null;

                            foreach (var itm in resultSprawdzPrzekrojeSlupow)
                            {
                                var itemPrzekroj = itm.Item2;
                                var loopFlag = itm.Item3;

                                Element slup = itm.Item1;
                                // Restriction is refreshed for this post before its value list is
                                // searched for candidates.
                                WalidacjaSzczegolow.OgraniczListeWyboruWartosciWlasciwosci(slup);
                                if (slup.IsSlupZSasiedniejStrony())
                                {
                                    poprzednieSlupyZSasiednichStron.Add(slup.Symbol);
                                    continue;
                                }
                                // The new section is written into a copy of the property list.
                                // That copy is then passed to ZaktualizujSzczegolyElementu, so the
                                // post is changed only if that call accepts it.
                                var listaWlasciwosciCopy = slup.GetListaWlasciwosciCopy();

                                // Lazy query over the copy; First() below returns the copy's
                                // Przekroj property, not the post's live one.
                                var rzeczywateWlasciwosciPrzekroju = listaWlasciwosciCopy.Where(r => r.NazwaAplikacyjna.Equals(WlasciwosciClasses.NazwaWlasciwosciEnum.Przekroj));

                                // Posts whose copy has no Przekroj property are left unchanged and
                                // do not affect either flag.
                                if (rzeczywateWlasciwosciPrzekroju.Any())
                                {
                                    // Candidates are the values of the post's live Przekroj
                                    // property that compare >= the required section and whose
                                    // WarunekSpelniony is true.
                                    var listaWartosciEx = slup.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.Przekroj).listaWartosci.Where(r => new WlasciwosciClasses.PrzekrojSlupa(r.NazwaAplikacyjna) >= itemPrzekroj).Where(r => r.WarunekSpelniony);

                                    // Fallback when no full section qualifies: compare only the
                                    // profile part with CompareToOnlyProfile. If that also yields
                                    // nothing, the post is skipped.
                                    if (!listaWartosciEx.Any())
                                    {
                                        //takiej nie ma przekrój lepszy szerokość taka sama
                                        listaWartosciEx = slup.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.Przekroj).listaWartosci.Where(r => new WlasciwosciClasses.PrzekrojSlupa(r.NazwaAplikacyjna).CompareToOnlyProfile(itemPrzekroj) >= 0).Where(r => r.WarunekSpelniony);
                                        if (!listaWartosciEx.Any())
                                        {
                                            continue;
                                        }
                                    }
                                    // The starting point is the width gap between the first
                                    // candidate and the currently selected section.
                                    int localminimum = Math.Abs(new WlasciwosciClasses.PrzekrojSlupa(listaWartosciEx.First().NazwaAplikacyjna).Szerokosc - new WlasciwosciClasses.PrzekrojSlupa(slup.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Przekroj)).Szerokosc);
                                    WlasciwosciClasses.WartosciWlasciwosci najbliszyKorzystnyRozmiarNowyPrzekroj = listaWartosciEx.First();


                                    // Keeps the candidate with the smallest absolute width gap;
                                    // ties keep the earlier one. For example, with a current width
                                    // of 100 and candidate widths 120, 80, 100, the gaps are 20,
                                    // 20, 0, so the 100 candidate wins. With only 120 and 80, both
                                    // gaps are 20 and 120 is kept.
                                    foreach (var itm2 in listaWartosciEx)
                                    {
                                        int locIfMinimum = Math.Abs(new WlasciwosciClasses.PrzekrojSlupa(itm2.NazwaAplikacyjna).Szerokosc - new WlasciwosciClasses.PrzekrojSlupa(slup.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Przekroj)).Szerokosc);
                                        if (locIfMinimum < localminimum)
                                        {
                                            najbliszyKorzystnyRozmiarNowyPrzekroj = itm2;
                                            localminimum = locIfMinimum;
                                        }
                                    }
                                    // When Item3 is 0, the nearest-width choice is ignored and the
                                    // first candidate in list order is used.
                                    if (najbliszyKorzystnyRozmiarNowyPrzekroj != null && loopFlag != 0)
                                    {
                                        rzeczywateWlasciwosciPrzekroju.First().SetWartoscWybranaLancuch(najbliszyKorzystnyRozmiarNowyPrzekroj.NazwaAplikacyjna);
                                    }
                                    else
                                    {
                                        rzeczywateWlasciwosciPrzekroju.First().SetWartoscWybranaLancuch(listaWartosciEx.First().NazwaAplikacyjna);
                                    }

                                    // These ref flags are required by the update call; their
                                    // values are not read afterwards.
                                    bool czyZmianaSzerokosciBramyPrzesuwnej = false;
                                    bool czyElementMozeMiecZawias180 = false;

                                    // A false result marks the whole batch as having a rejected
                                    // width change. Its description, if any, builds up in
                                    // blad through the ref parameters across all posts
                                    // in the loop.
                                    if (odcinekAktywny.ZaktualizujSzczegolyElementu(ref blad, ref parametryBledu, slup.UID, listaWlasciwosciCopy, slup.Uwagi, ref czyZmianaSzerokosciBramyPrzesuwnej, ref czyElementMozeMiecZawias180))
                                    {
                                        wykonanoZmianeDlugosciSlupa = true;
                                    }
                                    else
                                    {
                                        zmianaSzerokosciPowodujeNaruszeniePozostalychRzednych = true;
                                    }


                                }
                            }
                            // A refused update is reported only outside silent mode. A generic
                            // message is shown when blad stayed empty; otherwise blad is shown
                            // with its parameters.
                            if (zmianaSzerokosciPowodujeNaruszeniePozostalychRzednych && !silentMode)
                            {
                                if (blad == "")
                                {
                                    ErrorService.WyswietlKomunikat(LanguageService.GetString("SzczegolyMsgZmianaSzerokosciPowodujeNaruszenieRzednychPozostalychElementow"));
                                }
                                else
                                {
                                    ErrorService.WyswietlKomunikat(blad, parametryBledu);
                                }
                            }
                            if (wykonanoZmianeDlugosciSlupa)
                            {
                                // Redraws right after the cross-section updates if any succeeded;
                                // the method also redraws once more at its end.
                                OdswiezRysunek();
                            }
                        }

                        if (resultSprawdzCzyKtorysSlupSasiadujacyZBramaMaLEDbialPom.Count > 0)
                        {
                            // For the LED-related check, PowloczkaPrzyslupowa is set only when the
                            // post has it and itm[2] reads "false" in any letter case. The lintel
                            // profile is then set to round if that property exists. These edits go
                            // straight to the post, not through a copy.
                            foreach (var itm in resultSprawdzCzyKtorysSlupSasiadujacyZBramaMaLEDbialPom)
                            {
                                var slup = odcinekAktywny.GetElementUID(itm[1].ToString());
                                if (slup.IsSlupZSasiedniejStrony())
                                {
                                    poprzednieSlupyZSasiednichStron.Add(slup.Symbol);
                                    continue;
                                }
                                WlasciwosciClasses.Wlasciwosc wlasc = null;
                                wlasc = slup.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.PowloczkaPrzyslupowa);
                                if (wlasc != null && itm[2].ToString().ToLower() == "false")
                                {
                                    wlasc.SetWartoscWybranaLancuch(WlasciwosciClasses.WartosciWlasciwosciEnum.PowloczkaPrzyslupowaTak);

                                    wlasc = slup.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.ProfilNadprozaPrzyslupowego);
                                    if (wlasc != null)
                                    {
                                        wlasc.SetWartoscWybranaLancuch(WlasciwosciClasses.WartosciWlasciwosciEnum.ProfilNadprozaPrzyslupowegoOkragly);
                                    }
                                }
                            }
                        }

                        // This block runs after the LED block, so a post listed in both ends with
                        // the lintel profile set here.
                        if (resultSprawdzCzySlupSasiadujacyZBramaMa140.Count > 0)
                        {
                            foreach (var itm in resultSprawdzCzySlupSasiadujacyZBramaMa140)
                            {
                                var slup = odcinekAktywny.GetElementUID(itm[1].ToString());
                                if (slup.IsSlupZSasiedniejStrony())
                                {
                                    poprzednieSlupyZSasiednichStron.Add(slup.Symbol);
                                    continue;
                                }
                                WlasciwosciClasses.Wlasciwosc wlasc = null;

                                wlasc = slup.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.PowloczkaPrzyslupowa);
                                if (wlasc != null)
                                {
                                    wlasc.SetWartoscWybranaLancuch(WlasciwosciClasses.WartosciWlasciwosciEnum.PowloczkaPrzyslupowaTak);
                                }
                                wlasc = slup.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.PodporaPowlczkiPrzyslupowej);
                                if (wlasc != null)
                                {
                                    // Support and lintel properties are marked as having their
                                    // condition met before a value is chosen, so the value set
                                    // below can be selected.
                                    slup.FastWayWarunekSpelniony(WlasciwosciClasses.NazwaWlasciwosciEnum.PodporaPowlczkiPrzyslupowej, true, true);
                                }
                                wlasc = slup.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.ProfilNadprozaPrzyslupowego);
                                if (wlasc != null)
                                {
                                    slup.FastWayWarunekSpelniony(WlasciwosciClasses.NazwaWlasciwosciEnum.ProfilNadprozaPrzyslupowego, true, true);
                                    // itm[2] reading "true" in any letter case selects the
                                    // reinforced lintel profile; any other text selects the round
                                    // one.
                                    if (itm[2].ToString().ToLower() == "true")
                                    {
                                        wlasc.SetWartoscWybranaLancuch(WlasciwosciClasses.WartosciWlasciwosciEnum.ProfilNadprozaPrzyslupowegoZbrojony);
                                    }
                                    else
                                    {
                                        wlasc.SetWartoscWybranaLancuch(WlasciwosciClasses.WartosciWlasciwosciEnum.ProfilNadprozaPrzyslupowegoOkragly);
                                    }
                                }
                            }
                        }

                        if (poprzednieSlupyZSasiednichStron.Count > 0 && !silentMode)
                        {
                            // One message lists each skipped post once, joined with a comma and no
                            // space, even if the post appeared in several checks.
                            ErrorService.WyswietlKomunikatPoIdentyfikatorze("SlupMozeBycEdytowanyTylkoNaStronieNaKtorejZostalWstawiony", String.Join(",", poprzednieSlupyZSasiednichStron.Distinct()));
                        }
                    }
                }

                // This check runs whether or not the corrections above were accepted. It only
                // informs the user and changes nothing.
                List<string> listaBramDwuskrzydlowychSasiadujacychZSlupemMurowanym = walidacjaSzczegolow.SprawdzCzyBramaDwuskrzydlowaSasiadujeZSlupemMurowanym(odcinekAktywny.Symbol);
                if (listaBramDwuskrzydlowychSasiadujacychZSlupemMurowanym.Count > 0 && !silentMode)
                {
                    ErrorService.WyswietlKomunikat(LanguageService.GetString("WalidacjaSzczegolyBramaDwuskrzydlowaZNapedemSasiadujeZSlupemMurowanym", String.Join(", ", listaBramDwuskrzydlowychSasiadujacychZSlupemMurowanym.ToArray())));
                }

                // The universal-system results gathered at the start are reported only when the
                // ctxMenuUstawDlugosciSlupow_Click flag is set; silentMode is not checked here.
                var komunikatUniDSPsf = new List<string>();
                if (resultSprawdzCzyBramaDSSposobMontazu2PosiadaSlupy.Count > 0)
                {
                    IEnumerable<string> symbole = resultSprawdzCzyBramaDSSposobMontazu2PosiadaSlupy.Select(r => r[0].ToString());
                    komunikatUniDSPsf.Add(LanguageService.GetString("SzczegolyMsgBrakPoprawnoscibramaDwuskrzydlowaSystemUni", String.Join(", ", symbole.Distinct().ToArray())));
                }
                if (resultSprawdzCzyBramaPSSposobMontazu2PosiadaSlupy.Count > 0)
                {
                    IEnumerable<string> symbole = resultSprawdzCzyBramaPSSposobMontazu2PosiadaSlupy.Select(r => r[0].ToString());
                    komunikatUniDSPsf.Add(LanguageService.GetString("SzczegolyMsgBrakPoprawnoscibramaPrzesuwnaSystemUni", String.Join(", ", symbole.Distinct().ToArray())));
                }
                if (resultSprawdzCzyFurtkaSPosobMontazu2PosiadaSlupy.Count > 0)
                {
                    IEnumerable<string> symbole = resultSprawdzCzyFurtkaSPosobMontazu2PosiadaSlupy.Select(r => r[0].ToString());
                    komunikatUniDSPsf.Add(LanguageService.GetString("SzczegolyMsgBrakPoprawnosciFurtkaSystemUni", String.Join(", ", symbole.Distinct().ToArray())));
                }
                if (komunikatUniDSPsf.Count > 0)
                {
                    if (ctxMenuUstawDlugosciSlupow_Click)
                    {
                        ErrorService.WyswietlOstrzezenie(String.Join(Environment.NewLine, komunikatUniDSPsf.ToArray()));
                    }
                }

                // Restriction is re-applied to every element after the corrections above and
                // before the mounting-mode and footing checks read WarunekSpelniony.
                foreach (Element el in odcinekAktywny.elementy)
                {
                    WalidacjaSzczegolow.OgraniczListeWyboruWartosciWlasciwosci(el);
                }

                List<Elementy.SlupStalowy> slupySposobMontazu2wstawioneWInna = walidacjaSzczegolow.SprawdzSposobMontazu(odcinekAktywny.Symbol);
                if (slupySposobMontazu2wstawioneWInna.Count > 0)
                {
                    // A post is changed only when its mounting mode is SposobMontazuWPoziomie,
                    // that value's WarunekSpelniony is false, and its section is the 140x200x3
                    // value. The section is then set to 140x200x2 by direct assignment, without
                    // ZaktualizujSzczegolyElementu.
                    foreach (var itm in slupySposobMontazu2wstawioneWInna)
                    {
                        if (itm.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.SposobMontazu) == WlasciwosciClasses.WartosciWlasciwosciEnum.SposobMontazuWPoziomie)
                        {
                            if (!itm.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.SposobMontazu).listaWartosci.Find(r => r.NazwaAplikacyjna == WlasciwosciClasses.WartosciWlasciwosciEnum.SposobMontazuWPoziomie).WarunekSpelniony)
                            {
                                if (itm.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Przekroj) == WlasciwosciClasses.WartosciWlasciwosciEnum.PrzekrojSlupaCienkościenny140x200x3)
                                {
                                    itm.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.Przekroj).WartoscWybrana = WlasciwosciClasses.WartosciWlasciwosciEnum.PrzekrojSlupaCienkościenny140x200x2;
                                }
                            }
                        }


                    }
                }

                var stopySlupowNiezgodneZPrzekrojem = walidacjaSzczegolow.SprawdzStopySlupow(odcinekAktywny.Symbol);
                if (stopySlupowNiezgodneZPrzekrojem.Count > 0)
                {
                    // itm[1] is the UID of a post whose footing does not fit its section.
                    foreach (var itm in stopySlupowNiezgodneZPrzekrojem)
                    {
                        Element el = odcinekAktywny.GetElementUID(itm[1].ToString());
                        // The footing changes only when at least one RodzajStopy value is enabled.
                        // WartoscWybranaBiuroProjektowe then takes the first enabled value;
                        // otherwise the footing is left as it is.
                        var listaSrokoscStop = el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.RodzajStopy).listaWartosci.Where(r => r.WarunekSpelniony);
                        if (listaSrokoscStop.Any())
                        {
                            el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.RodzajStopy).CheckWartoscWybrana();
                            el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.RodzajStopy).WartoscWybranaBiuroProjektowe = listaSrokoscStop.First().Wartosc;
                        }
                    }
                }
            }

            // Runs on every call, even when the prompt was declined or nothing was found, so
            // element letters, the panel and the drawing always match the section.
            odcinekAktywny.PrzeliterujElementy();
            FillPanelSzczegoly();
            OdswiezRysunek();
        }

        private void ctxMenuDopasujWysokosciPrzesel_Click(object sender, RoutedEventArgs e)
        {
            // Saves the outline for undo before heights are reset, so the reset can be undone.
            ProjektService.undoOperation.SaveObrys(false);
            odcinekAktywny.ResetWysokosciPrzesel();
            FillPanelSzczegoly();
            OdswiezRysunek();
        }

        /// <summary>
        /// If the post on the side opposite the sliding gate's opening direction has a Przekroj
        /// below 100x100x2, it is upgraded to 100x100x2. This is skipped when that post is from a
        /// neighbouring side or the gate is mounted in two rows. The opposite post is the next
        /// element by ordinate for a left-opening gate and the previous one otherwise. The as cast
        /// leaves it null when that neighbour is not a steel post, and then nothing happens.
        /// </summary>
        void ZmienSlupCzolowyBramyPSnaDomyslny(Elementy.BramaPrzesuwna brama)
        {
            String blad = String.Empty;
            String[] parametryBledu = null;

            Elementy.SlupStalowy slupZPrzeciwnejStrony;
            if (brama.KierunekOtwieraniaLewy())
            {
                slupZPrzeciwnejStrony = odcinekAktywny.GetElementNastepnyRzedna(brama) as Elementy.SlupStalowy;
            }
            else
            {
                slupZPrzeciwnejStrony = odcinekAktywny.GetElementPoprzedniRzedna(brama) as Elementy.SlupStalowy;
            }
            if (slupZPrzeciwnejStrony != null && !slupZPrzeciwnejStrony.IsSlupZSasiedniejStrony() &&
                brama.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.BramaSystemUniwersalnyFTS60SposóbMontażu) != WlasciwosciClasses.WartosciWlasciwosciEnum.BramaSystemUniwersalnyFTS60SposóbMontażuDwaSzeregi
                             &&
                (new WlasciwosciClasses.PrzekrojSlupa(slupZPrzeciwnejStrony.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Przekroj)) < new WlasciwosciClasses.PrzekrojSlupa(100, 100, 2, false)
                )
               )
            {
                // As in the cross-section correction above, the new value goes into a property
                // copy and is applied through ZaktualizujSzczegolyElementu.
                var listaWlasciwosciCopy = slupZPrzeciwnejStrony.GetListaWlasciwosciCopy();

                var rzeczywateWlasciwosciPrzekroju = listaWlasciwosciCopy.Where(r => r.NazwaAplikacyjna.Equals(WlasciwosciClasses.NazwaWlasciwosciEnum.Przekroj));

                rzeczywateWlasciwosciPrzekroju.First().SetWartoscWybranaLancuch(WlasciwosciClasses.WartosciWlasciwosciEnum._100x100x2);

                bool czyZmianaSzerokosciBramyPrzesuwnej = false;
                bool czyElementMozeMiecZawias180 = false;

                odcinekAktywny.ZaktualizujSzczegolyElementu(ref blad, ref parametryBledu, slupZPrzeciwnejStrony.UID, listaWlasciwosciCopy, slupZPrzeciwnejStrony.Uwagi, ref czyZmianaSzerokosciBramyPrzesuwnej, ref czyElementMozeMiecZawias180);
                // Here blad is used as a language-service key; parametryBledu is not shown.
                if (blad != "") { ErrorService.WyswietlKomunikat(LanguageService.GetString(blad)); return; }
            }

        }

        /// <summary>
        /// Chooses the element to activate after everything to the left of the active element is
        /// removed. It returns null when nothing is selected or no neighbour exists. The element
        /// after the active one is preferred when its Rzedna1 equals the active element's Rzedna2.
        /// Failing that, the element before the removed range is used if its Rzedna2 equals the
        /// active element's Rzedna1. Otherwise the next element is used.
        /// </summary>
        Element GetElementToBeActiveLewoOd()
        {
            if (String.IsNullOrEmpty(UIDAktywnegoElementu))
            {
                return null;
            }
            else
            {
                var el = ProjektService.projekt.obrys[odcinekAktywny.Symbol].GetElementUID(UIDAktywnegoElementu);
                var elNext = ProjektService.projekt.obrys[odcinekAktywny.Symbol].GetElementNastepny(UIDAktywnegoElementu);
                // The range is found through odcinekAktywny, while el and elNext are read from the
                // project outline entry with the same symbol.
                var rz = odcinekAktywny.GetPrzedzialElementowNaLewoOd(UIDAktywnegoElementu);
                var prev = odcinekAktywny.GetElementPoprzedni(rz.Item1);
                if (elNext != null)
                {
                    // For example, if the active element ends at 250 and the next starts at 250,
                    // the next is returned. If the next starts at 260, the element before the
                    // range is tried instead.
                    if (el.Rzedna2 == elNext.Rzedna1)
                    {
                        //nie było jakiegoś zaciągania 
                        return elNext;
                    }
                    else
                    {
                        if (prev != null)
                        {
                            if (prev.Rzedna2 == el.Rzedna1)
                            {
                                //nie było jakiegoś zaciągania jednak inna strona
                                return prev;
                            }
                            else
                            {
                                //mało eleganckie ale lepsze niż poprzedni tylko jak nie ma innej strony w usuwanym przedziale bo wtedy powinien być poprzedni
                                return elNext;
                            }
                        }
                        else
                        {
                            //tu się nigdy nie powinno wykonać ale niech będzie elNext przekażę jak nie ma innej strony w usuwanym przedziale
                            return elNext;
                        }
                    }
                }
                else
                {
                    // With no following element, the element before the removed range is chosen,
                    // or null if there is none.
                    if (prev != null)
                    {
                        return prev;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of the left-hand rule for removing everything to the right. The element after the
        /// range's last item (rz.Item2) is preferred when its Rzedna1 equals the active element's
        /// Rzedna2. Failing that, the element before the active one is used if its Rzedna2 equals
        /// the active Rzedna1. Otherwise the element after the range is used. It returns null with
        /// no selection or no neighbours.
        /// </summary>
        Element GetElementToBeActivePrawoOd()
        {
            if (String.IsNullOrEmpty(UIDAktywnegoElementu))
            {
                return null;
            }
            else
            {
                var el = ProjektService.projekt.obrys[odcinekAktywny.Symbol].GetElementUID(UIDAktywnegoElementu);
                var elPrev = ProjektService.projekt.obrys[odcinekAktywny.Symbol].GetElementPoprzedni(UIDAktywnegoElementu);
                var rz = odcinekAktywny.GetPrzedzialElementowNaPrawoOd(UIDAktywnegoElementu);
                var next = odcinekAktywny.GetElementNastepny(rz.Item2);
                if (next != null)
                {
                    if (el.Rzedna2 == next.Rzedna1)
                    {
                        //nie było jakiegoś zaciągania 
                        return next;
                    }
                    else
                    {
                        if (elPrev != null)
                        {
                            if (elPrev.Rzedna2 == el.Rzedna1)
                            {
                                //nie było jakiegoś zaciągania jednak inna strona
                                return elPrev;
                            }
                            else
                            {
                                //mało eleganckie ale lepsze niż poprzedni tylko jak nie ma innej strony w usuwanym przedziale bo wtedy powinien być poprzedni
                                return next;
                            }
                        }
                        else
                        {
                            //tu się nigdy nie powinno wykonać ale niech będzie elNext przekażę jak nie ma innej strony w usuwanym przedziale
                            return next;
                        }
                    }
                }
                else
                {
                    // With nothing after the range, the element before the active one is chosen,
                    // or null if there is none.
                    if (elPrev != null)
                    {
                        return elPrev;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }

        private void ctxMenuUsunElementyWstawioneNaLewoOd_Click(object sender, RoutedEventArgs e)
        {
            // The confirmation lists the symbols of the elements that will be removed; nothing
            // changes unless the user answers yes.
            var messageResult = ErrorService.WyswietlPytanieTakPoIdentyfikatorze("SzczegolyMsgMenuUsunElementy", String.Join(", ", odcinekAktywny.GetSymboleElementowNaLewoOd(this.UIDAktywnegoElementu).ToArray()));
            if (messageResult)
            {
                // The undo snapshot is taken before the element to activate is chosen and before
                // the deletion.
                TelmeRo.ProjectClasses.ProjektService.undoOperation.SaveObrys(false);

                var elementToBeActive = GetElementToBeActiveLewoOd(); //get element przed usunięciem przedziału ponieważ właściwy element będzie potem na innej pozycji
                odcinekAktywny.UsunElementyNaLewoOd(this.UIDAktywnegoElementu, false);

                if (elementToBeActive != null)
                {
                    // Activating the surviving element by symbol and UID replaces the plain redraw
                    // used when no element is left to select.
                    SetActiveElement(elementToBeActive.Symbol, elementToBeActive.UID);
                }
                else
                {
                    OdswiezRysunek();
                }
            }
        }

        private void ctxMenuUsunElementyWstawioneNaPrawoOd_Click(object sender, RoutedEventArgs e)
        {
            // Same flow as the left-hand handler, using the right-hand range and
            // GetElementToBeActivePrawoOd.
            var messageResult = ErrorService.WyswietlPytanieTakPoIdentyfikatorze("SzczegolyMsgMenuUsunElementy", String.Join(", ", odcinekAktywny.GetSymboleElementowNaPrawoOd(this.UIDAktywnegoElementu).ToArray()));
            if (messageResult)
            {
                TelmeRo.ProjectClasses.ProjektService.undoOperation.SaveObrys(false);

                var elementToBeActive = GetElementToBeActivePrawoOd(); //get element przed usunięciem przedziału ponieważ właściwy element będzie potem na innej pozycji
                odcinekAktywny.UsunElementyNaPrawoOd(this.UIDAktywnegoElementu, false);

                if (elementToBeActive != null)
                {
                    SetActiveElement(elementToBeActive.Symbol, elementToBeActive.UID);
                }
                else
                {
                    OdswiezRysunek();
                }
            }
        }

        /// <summary>
        /// Same choice rule as the left and right variants, but the neighbours are the nearest
        /// elements before and after the active one that do not belong to its group. It returns
        /// null when nothing is selected or neither neighbour exists.
        /// </summary>
        Element GetElementToBeActiveGrupa()
        {
            if (String.IsNullOrEmpty(UIDAktywnegoElementu))
            {
                return null;
            }
            else
            {
                var el = ProjektService.projekt.obrys[odcinekAktywny.Symbol].GetElementUID(UIDAktywnegoElementu);
                var elNext = ProjektService.projekt.obrys[odcinekAktywny.Symbol].GetElementNastepnyNieNalezacyDoGrupy(UIDAktywnegoElementu);
                var elPrev = ProjektService.projekt.obrys[odcinekAktywny.Symbol].GetElementPoprzedniNieNalezacyDoGrupy(UIDAktywnegoElementu);
                if (elNext != null)
                {
                    // Equal values mean the next non-group element starts exactly where the active
                    // element ends, so it is taken first.
                    if (el.Rzedna2 == elNext.Rzedna1)
                    {
                        //nie było jakiegoś zaciągania 
                        return elNext;
                    }
                    else
                    {
                        if (elPrev != null)
                        {
                            if (elPrev.Rzedna2 == el.Rzedna1)
                            {
                                //nie było jakiegoś zaciągania jednak inna strona
                                return elPrev;
                            }
                            else
                            {
                                //mało eleganckie ale lepsze niż poprzedni tylko jak nie ma innej strony w usuwanym przedziale bo wtedy powinien być poprzedni
                                return elNext;
                            }
                        }
                        else
                        {
                            //tu się nigdy nie powinno wykonać ale niech będzie elNext przekażę jak nie ma innej strony w usuwanym przedziale
                            return elNext;
                        }
                    }
                }
                else
                {
                    // With no following non-group element, the preceding one is used, or null if
                    // there is none.
                    if (elPrev != null)
                    {
                        return elPrev;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }
    }
}
