/*
 * Turns the current project's fence outline into a semicolon-separated order file, with one row
 * per distinct product code and description holding the summed quantity, unit, unit price and
 * currency. MakeCSVFile asks Elementy2CSV for elements grouped by kind: plain spans, small-gate
 * sets, gate sets, composite sets, spans with posts and center boxes. It formats a main row per
 * element with GetLineForElement, adds rows for separately priced parts with
 * GetStringBuilderAdditionalInfo, and collects everything in several StringBuilders.
 * GetCenaElementu lowers an element's price by parts that get their own rows, so most extra rows
 * pair with a deduction there. WriteSb2Csv parses each buffer back into fields, merges equal rows,
 * renumbers them from a running position and streams them out, all reading the static
 * ProjektService.projekt and ApplicationSettings, which must be loaded first.
 */
using TelmeRo.Extensions.Double;
using TelmeRo.Prices;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.ElementyInne;
using TelmeRo.ProjectClasses.Inne;
using TelmeRo.WlasciwosciClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TelmeRo.Zamowienie
{
    /// <summary>
    /// Has no fields. Every method reads the shared static project, so calls depend on each other
    /// only through that project and one instance can serve several exports. IDisposable lets
    /// callers wrap it in a using block.
    /// </summary>
    public class ZamowienieService : IDisposable
    {


        /// <summary>
        /// There is nothing to release: the only stream, the StreamWriter in MakeCSVFile, is
        /// created and closed inside that method.
        /// </summary>
        public void Dispose()
        {
            
        }

        /// <summary>
        /// Single-buffer variant of the export. Every element row, extra row and accessory row goes
        /// into one StringBuilder, which is then parsed, merged by code and description, and
        /// written in one call with an ISO-8859-2 encoding and a header. Because the merge spans
        /// the whole file, identical items from different parts of the project end up in one row.
        /// MakeCSVFile merges only within each section.
        /// </summary>
        public void MakeCSVFile_old(string path)
        {
            // Collects rows as text in the 'Lp;Kod;Nazwa;Ilosc;JM;Cena;...' layout; they are split
            // back into fields before writing.
            StringBuilder sb = new StringBuilder();

            // Running line number placed in the first field of each row. Its exact value does not
            // reach the file, because Lp is reassigned after grouping.
            int licznik = 1;

            // Maps each distinct element to how many times it occurs. A row is written once per
            // element kind, with that count as its quantity.
            Dictionary<Element, int> wszystkieElementy = ProjectClasses.ProjektService.projekt.obrys.GetElementsForZamowienie();
            foreach (Element item in wszystkieElementy.Keys)
            {
                // The preceding and following elements are passed to the code and description
                // builders, whose output can depend on what stands next to the element.
                Element eP = ProjectClasses.ProjektService.projekt.obrys.GetElementPoprzedniRzedna(item);
                Element eN = ProjectClasses.ProjektService.projekt.obrys.GetElementNastepnyRzedna(item);

                // The post-increment gives this row the current number and hands the next one to
                // the extra-info builder, which advances the same counter by reference.
                string lineForElement = GetLineForElement(item, wszystkieElementy[item], licznik++, eP, eN);
                sb.AppendLine(lineForElement);

                // Extra rows for parts priced apart from the element itself, such as lamps,
                // mounting pieces and base plates, with quantities scaled by the element count.
                StringBuilder sbt = GetStringBuilderAdditionalInfo(item, wszystkieElementy[item], ref licznik);
                // An empty builder means the element has no separately listed parts, so nothing is
                // appended.
                if (!string.IsNullOrEmpty(sbt.ToString()))
                {
                    // The block already ends with a line break from AppendLine, so it is appended
                    // without adding another.
                    sb.Append(sbt.ToString());
                }

            }

            //dodanie info o akcesoriach dodatkowych
            if (ProjectClasses.ProjektService.projekt.akcesoriaDodatkowe.HasAkcesoria())
            {
                // Accessories added to the project on their own follow all element rows, and each
                // takes the next line number.
                foreach (Akcesorium ak in ProjectClasses.ProjektService.projekt.akcesoriaDodatkowe.akcesoria)
                {
                    //ustawienie nazwy eksportu do excela
                    var akcesoriaDomyslne = WlasciwosciClasses.AkcesoriaService.ListaAkcesoriow.Where(r => r.Nazwa.Equals(ak.Nazwa));
                    // Takes the export name from the first default accessory with the same Nazwa.
                    // When none matches, the accessory keeps the NazwaExcel it already had. The
                    // project's own accessory object is changed here.
                    if (akcesoriaDomyslne.Any())
                        ak.NazwaExcel = akcesoriaDomyslne.First().NazwaExcel;
                    
                    // For a user-defined accessory GetLineForAkcesorium returns an empty string.
                    // AppendLine then adds a blank line, which the RemoveEmptyEntries split below
                    // drops.
                    sb.AppendLine(GetLineForAkcesorium(ak, licznik++));
                }
            }

            try
            {
                List<PozycjaCsv> csvs = new List<PozycjaCsv>();

                // Splitting on Environment.NewLine matches the terminator AppendLine wrote.
                // RemoveEmptyEntries discards the blank lines left by empty extras or user
                // accessories.
                string[] lista = sb.ToString().Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string item in lista)
                {
                    // Fields are positional: number, code, description, quantity, unit and price;
                    // the trailing empty fields are ignored. Removing dots from the unit turns
                    // 'szt.' into 'szt'.
                    string[] tokens = item.Split(';');
                    csvs.Add(new PozycjaCsv()
                    {
                        Lp = tokens[0],
                        Kod = tokens[1],
                        Nazwa = tokens[2],
                        Ilosc = tokens[3],
                        Jm = tokens[4].Replace(".", ""),
                        Cena = tokens[5]
                    });
                }

                // Rows with the same code and description merge into one: quantities are summed
                // with int.Parse, while unit and price come from the first row of the group. For
                // example, 'K;D;3;szt.;10,00' and 'K;D;2;szt.;10,00' become one row with quantity
                // 5. A quantity that is not an integer string makes int.Parse throw, and the catch
                // below rethrows it. GroupBy keeps groups in the order their first rows appeared.
                List<PozycjaCsv> list2CSV = csvs.GroupBy(p => new { p.Kod, p.Nazwa })
                   .Select(group => new PozycjaCsv
                   {
                       Kod = group.First().Kod,
                       Nazwa = group.First().Nazwa,
                       Ilosc = group.Sum(c => int.Parse(c.Ilosc)).ToString(),
                       Jm = group.First().Jm,
                       Cena = group.First().Cena,
                       Waluta = ApplicationSettings.waluta.ToString(),
                   })
                   .ToList();

                // Numbers the merged rows 1 to n in output order, replacing the numbers they
                // carried before grouping.
                for (int i = 0; i < list2CSV.Count(); i++)
                {
                    list2CSV[i].Lp = (i + 1).ToString();
                }


                // PozycjaCsv.ToString supplies each written row, and GetNaglowek supplies the
                // header placed first.
                List<string> rows = list2CSV.Select(l => l.ToString()).ToList();
                rows.Insert(0, PozycjaCsv.GetNaglowek());
                // Overwrites any existing file at path with the header and the rows, in the
                // ISO-8859-2 encoding.
                System.IO.File.WriteAllLines(path, rows, Encoding.GetEncoding("ISO-8859-2"));
            }
            catch (Exception ex)
            {

                // Any failure is rethrown as a plain Exception that keeps only the message, so
                // callers see neither the original exception type nor its stack.
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Writes the order file section by section to a UTF-8 stream. The order is: header, plain
        /// spans, each small-gate set, each gate set, each composite set, spans with posts, center
        /// boxes, universal-system rows, then colour-marked extras followed by the other extras,
        /// accessories and service rows. Each WriteSb2Csv call merges equal rows only inside its
        /// own chunk, so the same product can appear in more than one section. lp carries the row
        /// number across chunks, which keeps numbering continuous.
        /// </summary>
        public void MakeCSVFile(string path)
        {
            // Partitions the project's outline into the element groups read below, each as a
            // dictionary from element or set to its count.
            Elementy2CSV elementy2CSV = new Elementy2CSV(ProjektService.projekt.obrys);


            StringBuilder sb1 = new StringBuilder();//zwykle płoty (bez zestawów/furtek etc)
            StringBuilder sb2 = new StringBuilder();//elem uniwersalne
            StringBuilder sb3 = new StringBuilder();//elem kolorowe
            StringBuilder sb4 = new StringBuilder();//pozostałe elementy
            // licznik numbers rows before merging and is overwritten by WriteSb2Csv. lp counts
            // rows already written, and the file's numbering follows lp.
            int licznik = 1;
            int lp = 0;

            // append false replaces any existing file. The writer stays open through every section
            // and is closed after the last one.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(path, false, Encoding.UTF8);
            // The header is the first line, before any chunk.
            sw.WriteLine(PozycjaCsv.GetNaglowek());

            Dictionary<Element, int> przesla = elementy2CSV.GetPrzeslaForZamowienie();
            // Plain spans. Universal-system spans are held in sb2 until near the end; all others
            // go to sb1 and are written straight after this loop.
            foreach (Element item in przesla.Keys)
            {
                // Neighbours are looked up per element so its row can reflect what stands beside
                // it.
                Element eP = ProjektService.projekt.obrys.GetElementPoprzedniRzedna(item);
                Element eN = ProjektService.projekt.obrys.GetElementNastepnyRzedna(item);

                if (item.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    string lineForElement = GetLineForElement(item, przesla[item], licznik++, eP, eN);
                    sb2.AppendLine(lineForElement);
                }
                else 
                {
                    string lineForElement = GetLineForElement(item, przesla[item], licznik++, eP, eN);
                    sb1.AppendLine(lineForElement);
                }

                // Extra rows are routed as a whole block. If any line of it contains 'kolor:' in
                // any case, which includes 'Kolor:[' inside descriptions, the entire block goes to
                // sb3; otherwise it goes to sb4. sb3 is written before sb4 at the end.
                StringBuilder sbt = GetStringBuilderAdditionalInfo(item, przesla[item], ref licznik);
                if (!string.IsNullOrEmpty(sbt.ToString()))
                {

                    if (sbt.ToString().IndexOf("kolor:", StringComparison.CurrentCultureIgnoreCase) >= 0)
                    {
                        sb3.Append(sbt);
                    }
                    else
                    {
                        sb4.Append(sbt);
                    }    
                   
                }
            }
            // First chunk, so with lp 0 its rows are numbered from 1 and lp becomes the count of
            // rows written.
            lp = WriteSb2Csv(sw, sb1, lp);


            // Small-gate sets, each with the number of identical sets. Each set is written as its
            // own chunk, so equal rows merge only within one set.
            Dictionary<KompletPojedynczy, int> kompletPojedynczyFurtki = elementy2CSV.GetFurtkiForZamowienie();
            foreach (KompletPojedynczy item in kompletPojedynczyFurtki.Keys)
            {
                int mnoznik = kompletPojedynczyFurtki[item];
                // sb1 is reused for every set. Clearing it keeps the previous set's rows out of
                // this chunk.
                sb1.Clear();

                // The set's main element; its neighbours come from the outline, not from the set.
                Element el = item.Element;
                Element eP = ProjektService.projekt.obrys.GetElementPoprzedniRzedna(el);
                Element eN = ProjektService.projekt.obrys.GetElementNastepnyRzedna(el);
                

                double cenaDodatkowa = 0;
                // A missing RodzajOgrodzenia property leaves the set non-universal instead of
                // failing.
                Wlasciwosc rozOgr = (el.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia));
                bool uni = false;
                if (rozOgr != null)
                {
                    if (rozOgr.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                    {
                        uni = true;
                    }
                }
                if (uni)
                    cenaDodatkowa = GetCenaPozostałychUniwersalne(item, mnoznik);

                // The gate row's quantity is the set count. Universal gates wait in sb2; others go
                // into this set's chunk.
                if (uni)
                    sb2.AppendLine(GetLineForElement(el, mnoznik, licznik++, eP, eN, cenaDodatkowa));
                else
                    sb1.AppendLine(GetLineForElement(el, mnoznik, licznik++, eP, eN, cenaDodatkowa));


                #region additionl info
                //info o lampie LED w słupku
                foreach (Element el2 in item.Elementy)
                {
                    // Extras for each element of the set are requested with quantity 1, not with
                    // the set count.
                    StringBuilder sbt = GetStringBuilderAdditionalInfo(el2, 1, ref licznik);
                    if (!string.IsNullOrEmpty(sbt.ToString()))
                    {
                        if (sbt.ToString().IndexOf("kolor:", StringComparison.CurrentCultureIgnoreCase) >= 0)
                        {
                            sb3.Append(sbt);
                        }
                        else
                        {
                            sb4.Append(sbt);
                        }
                    }
                }
                #endregion

                if (!uni)
                {
                    // Non-universal sets list their posts. The quantity is the set count times how
                    // often the post occurs in one set: two identical sets with a post occurring 3
                    // times give 6.
                    foreach (KeyValuePair<Element, int> slup in item.SlupkiPogrupowane)
                    {
                        Element eP2 = ProjektService.projekt.obrys.GetElementPoprzedniRzedna(slup.Key);
                        Element eN2 = ProjektService.projekt.obrys.GetElementNastepnyRzedna(slup.Key);

                        // Posts get their own neighbours, so the same post kind can produce
                        // different codes in different places.
                        sb1.AppendLine(GetLineForElement(slup.Key, mnoznik * slup.Value, licznik++, eP2, eN2));

                    }
                }
                

                #region additionl info
                foreach (Element el3 in item.Slupki)
                {
                    // Passing uni lets the post's intercom row pick the code variant used for
                    // universal systems.
                    StringBuilder sbt = GetStringBuilderAdditionalInfo(el3, 1, ref licznik, uni);
                    if (!string.IsNullOrEmpty(sbt.ToString()))
                    {
                        if (sbt.ToString().IndexOf("kolor:", StringComparison.CurrentCultureIgnoreCase) >= 0)
                        {
                            sb3.Append(sbt);
                        }
                        else
                        {
                            sb4.Append(sbt);
                        }
                    }

                }
                #endregion



                // A universal set can leave sb1 empty, because its gate row went to sb2 and its
                // posts were not listed; empty chunks are skipped.
                if (sb1.Length > 0)
                {
                    lp = WriteSb2Csv(sw, sb1, lp);
                }
            }

            // Gate sets follow the same pattern as the small-gate sets, with one extra rule for
            // the landing post of a sliding gate.
            Dictionary<KompletPojedynczy, int> kompletPojedynczyBramy = elementy2CSV.GetBramyForZamowienie();
            foreach (KompletPojedynczy item in kompletPojedynczyBramy.Keys)
            {
                int mnoznik = kompletPojedynczyBramy[item];
                // Reset for each set. It becomes true only when the gate's RodzajOgrodzenia
                // property exists and holds the universal value.
                bool czyUni = false;
                sb1.Clear();

                Element el = item.Element;
                Element eP = ProjektService.projekt.obrys.GetElementPoprzedniRzedna(el);
                Element eN = ProjektService.projekt.obrys.GetElementNastepnyRzedna(el);
                Wlasciwosc rozOgr = (el.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia));
                if (rozOgr != null)
                {
                    if (rozOgr.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                    {
                        czyUni = true;
                    }
                }

                // Extra price stays 0 for non-universal gates, so their row price is
                // GetCenaElementu alone.
                double cenaDodatkowa = 0;
                if (czyUni)
                    cenaDodatkowa = GetCenaPozostałychUniwersalne(item, mnoznik);

                if (czyUni)
                    sb2.AppendLine(GetLineForElement(el, mnoznik, licznik++, eP, eN, cenaDodatkowa));
                else
                    sb1.AppendLine(GetLineForElement(el, mnoznik, licznik++, eP, eN, cenaDodatkowa));


                #region additionl info
                //info o lampie LED w slupku i reszta
                foreach (Element el2 in item.Elementy)
                {
                    StringBuilder sbt = GetStringBuilderAdditionalInfo(el2, 1, ref licznik);
                    if (!string.IsNullOrEmpty(sbt.ToString()))
                    {
                        if (sbt.ToString().IndexOf("kolor:", StringComparison.CurrentCultureIgnoreCase) >= 0)
                        {
                            sb3.Append(sbt);
                        }
                        else
                        {
                            sb4.Append(sbt);
                        }
                    }
                }
                #endregion

                // Posts are listed only for non-universal gates; for universal ones their price is
                // already in the gate row.
                if (!czyUni)
                {
                    foreach (KeyValuePair<Element, int> slup in item.SlupkiPogrupowane)
                    {
                        Element eP2 = ProjektService.projekt.obrys.GetElementPoprzedniRzedna(slup.Key);
                        Element eN2 = ProjektService.projekt.obrys.GetElementNastepnyRzedna(slup.Key);

                        //ustawienie elementu za brama 
                        if (el is BramaPrzesuwna)
                        {
                            // The sliding gate's extra landing post gets the gate itself as a
                            // neighbour. With opening direction L the gate becomes its previous
                            // element, otherwise its next one, so the post's code and description
                            // are built as standing beside the gate.
                            if ((el as BramaPrzesuwna).GetObiektDodatkowegoSlupaNajazdowego().Item1 == slup.Key)
                            {
                                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.L)
                                {
                                    eP2 = el;
                                }
                                else
                                {
                                    eN2 = el;
                                }
                            }
                        }

                        // Quantity is the set count times the post's count within one set.
                        sb1.AppendLine(GetLineForElement(slup.Key, mnoznik * slup.Value, licznik++, eP2, eN2));

                    }
                }


                #region additionl info
                //info o lampie LED w slupku
                foreach (Element el3 in item.Slupki)
                {
                    // Post extras use quantity 1 and the gate's universal flag, as in the
                    // small-gate sets.
                    StringBuilder sbt = GetStringBuilderAdditionalInfo(el3, 1, ref licznik, czyUni);
                    if (!string.IsNullOrEmpty(sbt.ToString()))
                    {
                        if (sbt.ToString().IndexOf("kolor:", StringComparison.CurrentCultureIgnoreCase) >= 0)
                        {
                            sb3.Append(sbt);
                        }
                        else
                        {
                            sb4.Append(sbt);
                        }
                    }

                }
                #endregion

                // Skipped when the set's rows all went to sb2.
                if (sb1.Length > 0)
                {
                    lp = WriteSb2Csv(sw, sb1, lp);
                }
            }

            // Composite sets hold several elements, each with its own count inside one set.
            Dictionary<KompletZlozony, int> kompletyZlozone = elementy2CSV.GetZestawyForZamowienie();
            foreach (KompletZlozony item in kompletyZlozone.Keys)
            {
                int mnoznik = kompletyZlozone[item];
                bool czyUni = false;
                sb1.Clear();

                foreach (Element el in item.Elementy.Keys)
                {
                    // Count of this element inside one set. The row quantity below is this times
                    // the set count, so a set ordered twice that contains the element twice gives
                    // 4.
                    int mnoznikEl = item.Elementy[el];

                    // czyUni is not reset between elements. Once one element of the set is
                    // universal, that element and all later elements of the set go to sb2, and the
                    // set's posts are not listed.
                    if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                    {
                        czyUni = true;
                    }

                    double cenaDodatkowa = 0;
                    Wlasciwosc wlRodzOgr = (el.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia));
                    if (wlRodzOgr != null)
                    {
                        // For a universal element, the added price covers only neighbouring posts
                        // that belong to this set, chosen by element type in
                        // GetCenaPozostałychUniwersalnychZZestawu.
                        if (wlRodzOgr.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                            cenaDodatkowa = GetCenaPozostałychUniwersalnychZZestawu(el, mnoznik, mnoznikEl, item.SlupkiPogrupowane, item.Slupki);
                    }


                    Element eP = ProjektService.projekt.obrys.GetElementPoprzedniRzedna(el);
                    Element eN = ProjektService.projekt.obrys.GetElementNastepnyRzedna(el);

                    if (czyUni)
                        sb2.AppendLine(GetLineForElement(el, mnoznik * item.Elementy[el], licznik++, eP, eN, cenaDodatkowa));
                    else
                        sb1.AppendLine(GetLineForElement(el, mnoznik * item.Elementy[el], licznik++, eP, eN, cenaDodatkowa));


                    // Unlike the single sets, extras here get the full quantity: set count times
                    // element count.
                    StringBuilder sbt = GetStringBuilderAdditionalInfo(el, mnoznik * item.Elementy[el], ref licznik);
                    if (!string.IsNullOrEmpty(sbt.ToString()))
                    {
                        if (sbt.ToString().IndexOf("kolor:", StringComparison.CurrentCultureIgnoreCase) >= 0)
                        {
                            sb3.Append(sbt.ToString());
                        }
                        else
                        {
                            sb4.Append(sbt.ToString());
                        }

                        
                    }
                }

                // The post listing depends on czyUni as it stands after the last element of the
                // set.
                if (!czyUni)
                {
                    foreach (KeyValuePair<Element, int> slup in item.SlupkiPogrupowane)
                    {
                        Element eP2 = ProjektService.projekt.obrys.GetElementPoprzedniRzedna(slup.Key);
                        Element eN2 = ProjektService.projekt.obrys.GetElementNastepnyRzedna(slup.Key);

                        sb1.AppendLine(GetLineForElement(slup.Key, mnoznik * slup.Value, licznik++, eP2, eN2));

                    }
                }


                #region additionl info
                //info o lampie LED w słupku
                foreach (Element el3 in item.Slupki)
                {
                    // Post extras in composite sets again use quantity 1.
                    StringBuilder sbt = GetStringBuilderAdditionalInfo(el3, 1, ref licznik, czyUni);
                    if (!string.IsNullOrEmpty(sbt.ToString()))
                    {
                        if (sbt.ToString().IndexOf("kolor:", StringComparison.CurrentCultureIgnoreCase) >= 0)
                        {
                            sb3.Append(sbt.ToString());
                        }
                        else
                        {
                            sb4.Append(sbt.ToString());
                        }
                    }

                }
                #endregion

                if (sb1.Length > 0)
                {
                    lp = WriteSb2Csv(sw, sb1, lp);
                }
            }


           
            //przesla po dodaniu slupkow do pojedynczego kompletu
            sb1.Clear();
            // Spans together with the posts attached to them, written as one chunk; their extras
            // are again split between sb3 and sb4.
            Dictionary<Element, int> przeslaSlupy = elementy2CSV.GetPrzeslaSlupyForZamowienie();
            foreach (Element item in przeslaSlupy.Keys)
            {
                Element eP = ProjektService.projekt.obrys.GetElementPoprzedniRzedna(item);
                Element eN = ProjektService.projekt.obrys.GetElementNastepnyRzedna(item);

                // Quantity is the count from the grouping dictionary; no set multiplier applies
                // here.
                sb1.AppendLine(GetLineForElement(item, przeslaSlupy[item], licznik++, eP, eN));

                StringBuilder sbt = GetStringBuilderAdditionalInfo(item, przeslaSlupy[item], ref licznik);
                if (!string.IsNullOrEmpty(sbt.ToString()))
                {
                    if (sbt.ToString().IndexOf("kolor:", StringComparison.CurrentCultureIgnoreCase) >= 0)
                    {
                        sb3.Append(sbt);
                    }
                    else
                    {
                        sb4.Append(sbt);                        
                    }
                }
            }

            // This runs even when sb1 is empty. An empty buffer splits into no rows, so lp comes
            // back unchanged.
            lp = WriteSb2Csv(sw, sb1, lp);


            //akcesoria dodatkowe
            if (ProjektService.projekt.akcesoriaDodatkowe.HasAkcesoria())
            {
                // Accessories skip sb1 and go straight to the extra buffers, sorted by the same
                // 'kolor:' test. A user accessory yields an empty string and so a blank line,
                // which is dropped when the chunk is parsed.
                foreach (Akcesorium ak in ProjektService.projekt.akcesoriaDodatkowe.akcesoria)
                {
                    var akcesoriaDomyslne = WlasciwosciClasses.AkcesoriaService.ListaAkcesoriow.Where(r => r.Nazwa.Equals(ak.Nazwa));
                    if (akcesoriaDomyslne.Any())
                        ak.NazwaExcel = akcesoriaDomyslne.First().NazwaExcel;


                    string tempStr = GetLineForAkcesorium(ak, licznik++);
                    if (tempStr.IndexOf("kolor:", StringComparison.CurrentCultureIgnoreCase) >= 0)
                    {
                        sb3.AppendLine(tempStr);
                    }
                    else
                    {
                        sb4.AppendLine(tempStr);
                    }
                }
            }


            // Converts base prices into the selected currency using the configured exchange rate.
            Cena cena = new Cena(ApplicationSettings.waluta, ApplicationSettings.kursWalutowy);
            PricesService pricesService = new PricesService();

            // Packaging is added only for a non-zero package count; the count is computed again
            // when the row is built.
            if (ObliczLiczbePakowan() != 0)
            {
                // Service row whose quantity is the package count and whose unit price is the
                // packaging surcharge after conversion. licznik is not advanced, because
                // WriteSb2Csv renumbers rows anyway.
                string uslugaPakowania = licznik.ToString() + ";USŁUGA PAKOWANIA;Usługa pakowania;" + ObliczLiczbePakowan().ToString() + ";szt.;" + cena.GetCenaPoKursie(pricesService.GetCenaFromDoplatyPozostale("UslugaPakowania")).ToString() + ";;;;;;;;";
                sb4.AppendLine(uslugaPakowania);
            }

            // Design service row with quantity 1, added when the global price settings call for
            // it.
            if (PricesGlobal.CzyDoliczacUslugeProjektowania())
            {
                string uslugaPakowania = licznik.ToString() + ";USŁUGA PROJEKTOWA;Usługa projektowa;1;szt.;" + cena.GetCenaPoKursie(pricesService.GetCenaFromDoplatyPozostale("UslugaProjektowa")).ToString() + ";;;;;;;;";
                sb4.AppendLine(uslugaPakowania);
            }

            //CenterBox            
            sb1.Clear();
            // Center boxes are collected in the cleared sb1, so they form their own chunk.
            Dictionary<Element, int> CenterBoxy = elementy2CSV.GetCenterBoxForZamowienie();
            foreach (Element item in CenterBoxy.Keys)
            {
                Element eP = ProjektService.projekt.obrys.GetElementPoprzedniRzedna(item);
                Element eN = ProjektService.projekt.obrys.GetElementNastepnyRzedna(item);

                sb1.AppendLine(GetLineForElement(item, CenterBoxy[item], licznik++, eP, eN));


                // Center box extras such as masking sheets, intercoms and power supplies are
                // routed the same way as the other extras.
                StringBuilder sbt = GetStringBuilderAdditionalInfo(item, CenterBoxy[item], ref licznik);
                if (!string.IsNullOrEmpty(sbt.ToString()))
                {
                    if (sbt.ToString().IndexOf("kolor:", StringComparison.CurrentCultureIgnoreCase) >= 0)
                    {
                        sb3.Append(sbt);
                    }
                    else
                    {
                        sb4.Append(sbt);
                    }
                }
            }

            // Center boxes are written before the universal rows, which are written only if any
            // exist.
            lp = WriteSb2Csv(sw, sb1, lp);
            if(sb2.Length>0)
                lp = WriteSb2Csv(sw, sb2, lp);
            
            // sb3 and sb4 form one chunk, so colour-marked rows come first and equal rows from
            // both buffers still merge.
            StringBuilder sb5 = new StringBuilder();
            sb5.Append(sb3);
            sb5.Append(sb4);

            lp = WriteSb2Csv(sw, sb5, lp);
            

            
            // Closing flushes the remaining buffered rows to the file.
            if (sw != null)
            {
                sw.Close();
            }

            

        }


        /// <summary>
        /// Extra price for a universal element of a composite set. It adds, once each, the price of
        /// neighbouring posts that are part of this set, with the choice depending on element type.
        /// Elements other than small gates, sliding gates and double gates add nothing.
        /// </summary>
        private double GetCenaPozostałychUniwersalnychZZestawu(Element el, int mnoznikZestawow, int mnoznikElementow, Dictionary<Element, int> SlupkiPogrupowane, List<Element> slupki)
        {
            // Neighbours are looked up the same way as for the element's own row.
            Element eP = ProjektService.projekt.obrys.GetElementPoprzedniRzedna(el);
            Element eN = ProjektService.projekt.obrys.GetElementNastepnyRzedna(el);

            double cena = 0;

            if (el is Furtka)//furtka
            {
                // The left post counts only if it is in the set and none of the three left-side
                // checks holds: sliding gate landing post, double gate or small gate. The right
                // post uses only the first two checks, on its right side.
                if (slupki.Contains(eP))//bramy przesuwne nie wchodza
                {
                    if (!(eP as SlupStalowy).CzyZLewejStronyBramaPrzesuwnaSlupNajazdowy() && 
                        !(eP as SlupStalowy).CzyZLewejStronyBramaDwuskrzydlowa() && 
                        !(eP as SlupStalowy).CzyZLewejStronyFurtka())
                        cena += GetCenaElementu(eP, false) * 1;
                }
                if (slupki.Contains(eN))//bramy przesuwne nie wchodza
                {
                    if (!(eN as SlupStalowy).CzyZPrawejStronyBramaPrzesuwnaSlupNajazdowy() && 
                        !(eN as SlupStalowy).CzyZPrawejStronyBramaDwuskrzydlowa())
                        cena += GetCenaElementu(eN, false) * 1;
                }
            }
            else if (el is BramaPrzesuwna)//brama pzesuwna
            {
                // For a sliding gate only one side counts. Opening P adds the previous post, any
                // other direction adds the next one, and each only if it is a key of the grouped
                // posts.
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.P)
                {
                    if (SlupkiPogrupowane.ContainsKey(eP))
                        cena += GetCenaElementu(eP, false) * 1;
                }
                else
                {
                    if (SlupkiPogrupowane.ContainsKey(eN))
                        cena += GetCenaElementu(eN, false) * 1;
                }
            }
            else if (el is BramaDwuskrzydlowa)//brama rozwierna
            {
                // A double gate adds both neighbours when they are among the set's posts.
                if (slupki.Contains(eN))
                    cena += GetCenaElementu(eN, false) * 1;
                if (slupki.Contains(eP))
                    cena += GetCenaElementu(eP, false) * 1;   
            }

            return cena;
        }

        private double DoliczenieCenSlupkowWZestawch_Uniwersalne()
        {
            double ret = 1; 


            return ret;
        }

        /// <summary>
        /// Sums, over the set's grouped posts, unit price times count, pricing posts in universal
        /// mode so that a post's intercom component is left out. Posts A×2 at 100 and B×1 at 150
        /// give 350. The result is a per-set amount added to the gate's unit price, which the row
        /// quantity then multiplies.
        /// </summary>
        private double GetCenaPozostałychUniwersalne(KompletPojedynczy kompletPojedynczy, int mnoznik)
        {
            double cena = 0;
            foreach (KeyValuePair<Element, int> kpslupek in kompletPojedynczy.SlupkiPogrupowane)
            {
                int ilosc = 0;
                // Reads the same count the pair already holds.
                kompletPojedynczy.SlupkiPogrupowane.TryGetValue(kpslupek.Key, out ilosc);
                cena += GetCenaElementu(kpslupek.Key, true) * ilosc;
            }
            return cena;
        }
        
        /// <summary>
        /// Parses one chunk of rows, merges those with equal code and description, numbers them
        /// from lp+1 and writes them to sw. It returns the new last number: with lp 5 and three
        /// merged rows, the rows get 6, 7 and 8, and 8 is returned. An empty chunk writes nothing
        /// and returns lp.
        /// </summary>
        private int WriteSb2Csv(System.IO.StreamWriter sw, StringBuilder sb, int lp = 0)
        {
            int result = 0;
            try
            {
                List<PozycjaCsv> csvs = new List<PozycjaCsv>();

                // Uses the same parsing and merge rules as the single-buffer export: six
                // positional fields, dots removed from the unit, quantities summed with int.Parse,
                // and the first row's price kept.
                string[] lista = sb.ToString().Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                for (int i=0; i<lista.Length;i++)
                {
                    string[] tokens = lista[i].Split(';');
                    csvs.Add(new PozycjaCsv()
                    {
                        Lp = tokens[0],
                        Kod = tokens[1],
                        Nazwa = tokens[2],
                        Ilosc = tokens[3],
                        Jm = tokens[4].Replace(".", ""),
                        Cena = tokens[5]
                    });
                }

                List<PozycjaCsv> list2CSV = csvs.GroupBy(p => new { p.Kod, p.Nazwa })
                   .Select(group => new PozycjaCsv
                   {
                       Kod = group.First().Kod,
                       Nazwa = group.First().Nazwa,
                       Ilosc = group.Sum(c => int.Parse(c.Ilosc)).ToString(),
                       Jm = group.First().Jm,
                       Cena = group.First().Cena,
                       Waluta = ApplicationSettings.waluta.ToString(),
                   })
                   .ToList();

                for (int i = 0; i < list2CSV.Count(); i++)
                {
                    // Continues the numbering after rows already written by earlier chunks.
                    list2CSV[i].Lp = (lp + i + 1).ToString(); 
                }

                List<string> rows = list2CSV.Select(l => l.ToString()).ToList();
                foreach (string item in rows)
                {
                    sw.WriteLine(item);
                }

                // Counts merged rows, so several input lines folded into one row count once.
                result = rows.Count() + lp;

            }
            catch (Exception ex)
            {
                // Failures are rethrown carrying only the message; rows written before the failure
                // stay in the writer.
                throw new Exception(ex.Message);
            }
            return result;
        }


        /// <summary>
        /// Formats one element row: line number, code and description built with the neighbours,
        /// quantity, unit 'szt.' and unit price. The price is GetCenaElementu plus the extra amount
        /// for universal sets, formatted with 'N2' in the current culture, so 1234.5 gets two
        /// decimals and that culture's separators. The trailing empty fields fill the remaining
        /// header columns.
        /// </summary>
        public string GetLineForElement(Element el, int ilosc, int licznik, Element elLewy, Element elPrawy, double cenaUniwersalnych = 0)
        {
            //"Lp;Kod; Nazwa;Ilość;JM;Cena;R;R;R;R;R;R;R" 
            return licznik.ToString() + ";" + this.GetKod(el, elLewy, elPrawy) + ";" + this.GetOpis(el, elLewy, elPrawy) + ";" + ilosc.ToString() + ";szt.;" + (GetCenaElementu(el) + cenaUniwersalnych).ToString("N2") + ";" + string.Empty + ";;;;;;;";
        }

        /// <summary>
        /// Returns the element's order code for the given neighbours. The empty branch leaves the
        /// result as it is, so an empty code is returned unchanged.
        /// </summary>
        public string GetKod(Element el, Element elLewy, Element elPrawy)
        {
            string ret = string.Empty;

            if (!string.IsNullOrEmpty(ret = el.GetKodForZamowienie(elLewy, elPrawy)))
            {

            }

            return ret;
        }

        /// <summary>
        /// Returns the element's order description for the given neighbours, again unchanged when
        /// empty.
        /// </summary>
        public string GetOpis(Element el, Element elLewy, Element elPrawy)
        {
            string ret = string.Empty;

            if (!string.IsNullOrEmpty(ret = el.GetOpisForZamowienie(elLewy, elPrawy)))
            {

            }

            return ret;
        }

        /// <summary>
        /// Unit price of an element in the selected currency. It starts from the element's whole
        /// price and subtracts parts that GetStringBuilderAdditionalInfo lists on separate rows.
        /// The uniwersalny flag is set when pricing posts whose price is folded into a universal
        /// gate row. Deductions use GetCenaSkladnikaWyliczona, while the extra rows print
        /// GetCenaSkladnika.
        /// </summary>
        public double GetCenaElementu(Element el, bool uniwersalny = false)
        {
            // cenaCalosci is the element's full price. GetCenaPoKursie converts it and every
            // subtracted component in the same way.
            double ret = el.cena.GetCenaPoKursie(el.cena.cenaCalosci);

            //odjecie ceny lampy LED błędnie wliczonej w koszt elementu
            if (el is SlupStalowy && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Daszek) == WartosciWlasciwosciEnum.LED)
            {
                // LED lamp on a post; its own row is written by the extra-info builder.
                ret = ret - el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnikaWyliczona(NazwaWlasciwosciEnum.Daszek));
            }

            //odjęcie ceny uchwytów montażowych błędnie wliczonej w koszt elementu
            if (el is Przeslo)
            {
                // Spans lose the mounting-element component with no further check. The matching
                // row is written when the span has the mounting property.
                ret = ret - el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnikaWyliczona(NazwaWlasciwosciEnum.UchwytMontazowy));
            }


            // A universal double gate with automatic opening has its drive and mounting kit listed
            // as separate rows, so both components come off here.
            if (el is BramaDwuskrzydlowa && el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny && el.GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) == WartosciWlasciwosciEnum.Automatyczny)
            {
                //napęd zawsze Marantec
                ret = ret - el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnikaWyliczona(NazwaWlasciwosciEnum.Naped));
                //montaż zawsze AutoUni dla DN i PUE
                ret = ret - el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnikaWyliczona(NazwaWlasciwosciEnum.Montaz));
            }

            //odjęcie ceny domofonu ACO dla slupków uniwersalnych z wliczoną ceną domofonu ACO dla ogrodzenia 
            if (el is SlupStalowy && uniwersalny)
            {
                // The post's intercom component comes off only when the post is priced for a
                // universal gate row.
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.DomofonACO) == WartosciWlasciwosciEnum.Tak)
                {
                    ret = ret - el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnikaWyliczona(NazwaWlasciwosciEnum.DomofonACO));
                }
            }


            // Universal sliding gates: automatic ones leave through the loop below, and manual
            // ones lose the angle-bar component.
            if (el is BramaPrzesuwna && el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
            {


                //uniwersalne i automatyczne -- automatyczne brane z zestawu
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) == WartosciWlasciwosciEnum.Automatyczny)
                {
                    // An automatic universal sliding gate has all its price components removed,
                    // leaving only what remains of cenaCalosci. The drive, base, rack and cap are
                    // listed separately. These amounts are converted by the exchange rate before
                    // they are subtracted.
                    foreach (SkladnikCeny wylacz in el.cena.skladniki)
                    {
                        ret = ret - el.cena.GetCenaPoKursie(wylacz.cenaWyliczona);
                    }
                    // Returning here skips every deduction further down for this gate.
                    return ret;
                }

                //odjęcie ceny katownika dla recznych i uniwersalnych
                
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) == WartosciWlasciwosciEnum.Reczna)
                {
                    ret = ret - el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnikaWyliczona(NazwaWlasciwosciEnum.Katownik));
                }
            }

            if (el is Furtka && el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                // A universal small gate with an electric strike loses its opening-method
                // component, which is listed as the stopper row.
                if(el.GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) == WartosciWlasciwosciEnum.Elektrozaczep)
                {
                    ret = ret - el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnikaWyliczona(NazwaWlasciwosciEnum.SposobOtwierania));
                }
            }


            // Spans on a base wall lose both the plate and the plate holder; each of these is
            // written as its own row.
            if (el is Przeslo && el.HasWlasciwosc(NazwaWlasciwosciEnum.RodzajPodmurowki) && 
                el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajPodmurowki) != WartosciWlasciwosciEnum.BezPodmurowki)
            {
                ret = ret - el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnikaWyliczona(NazwaWlasciwosciEnum.WymiarPodmurowki));
                ret = ret - el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnikaWyliczona(NazwaWlasciwosciEnum.UchwytDoPlyt));
            }

            //skrzynki na listy
            if (el.HasWlasciwosc(NazwaWlasciwosciEnum.Skrzynka) && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Skrzynka) != WartosciWlasciwosciEnum.Brak && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Skrzynka) != WartosciWlasciwosciEnum.Inna)
            {
                // Letterbox types other than none and custom are listed separately. HasWlasciwosc
                // runs first, so elements without the property are skipped before their value is
                // read.
                ret = ret - el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnikaWyliczona(NazwaWlasciwosciEnum.Skrzynka));
            }

            //samozamykacz dla typów bramy bez samozamykacza
            try
            {
                // Exceptions in this block are swallowed. A failure leaves ret unchanged and the
                // later deductions still run, and the same holds for each try block below.
                WartosciWlasciwosciEnum samo = el.GetWartoscWybrana(NazwaWlasciwosciEnum.Samozamykacz);
                if (el is Furtka)
                {
                    // Only the two closer values tested here come off, matching the closers that
                    // get a row.
                    if (samo == WartosciWlasciwosciEnum.Mammoth || samo == WartosciWlasciwosciEnum.Tiger)
                    {
                        ret = ret - el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnikaWyliczona(NazwaWlasciwosciEnum.Samozamykacz));
                    }

                }
            }
            catch { }

            //napedy
            try
            {
                // Only drives that get their own kit row are subtracted: one value for sliding
                // gates and two for double gates.
                if (el is BramaPrzesuwna)
                {
                    if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Naped) == WartosciWlasciwosciEnum.ROGER_TW90_600_HS)
                    {
                        ret = ret - el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnikaWyliczona(NazwaWlasciwosciEnum.Naped));
                    }
                }
                else if (el is BramaDwuskrzydlowa)
                {
                    if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Naped) == WartosciWlasciwosciEnum.ROGER_MONOS4 ||
                        el.GetWartoscWybrana(NazwaWlasciwosciEnum.Naped) == WartosciWlasciwosciEnum.ROGER_BE20)
                    {
                        ret = ret - el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnikaWyliczona(NazwaWlasciwosciEnum.Naped));
                    }
                }
                 
            }
            catch
            { }





            //slup najazdowy
            try
            {
                if (el is BramaPrzesuwna)
                {
                    if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.SlupNajazdowy) != WartosciWlasciwosciEnum.Brak)
                    {
                        // When a landing post is selected, the post, its cap and its foot
                        // components all come off the gate.
                        ret = ret - el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnikaWyliczona(NazwaWlasciwosciEnum.SlupNajazdowy));
                        ret = ret - el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnikaWyliczona(NazwaWlasciwosciEnum.SlupNajazdowyDaszek));
                        ret = ret - el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnikaWyliczona(NazwaWlasciwosciEnum.RodzajStopy));
                    }
                }
            }
            catch
            { }


            //fotokomorki dla bram przesuwnych i rozwiernych
            try
            {
                var x = (el is BramaPrzesuwna || el is BramaDwuskrzydlowa);
                if (x)
                {
                    // Photocells come off when a kind is selected. The subtracted component is the
                    // one keyed by the photocell count.
                    if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.FotokomorkiRodzaj) != WartosciWlasciwosciEnum.Brak)
                    {
                        ret = ret - el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnikaWyliczona(NazwaWlasciwosciEnum.FotokomorkiIlosc));
                    }
                }
            }
            catch
            { }



            //blachy maskujące wliczone w cenę CenterBoxa
            try
            {
                // Masking sheets come off only when their selected amount is positive, the same
                // condition the sheet rows use.
                if (el is CenterBox && el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.BlachaMaskujaca) > 0)
                {
                    ret = ret - el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnikaWyliczona(NazwaWlasciwosciEnum.BlachaMaskujaca));
                }
            }
            catch { }


            //moduł domofonowy
            try
            {
                // Any selected intercom other than none is deducted.
                if (el is CenterBox && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Domofon) != WartosciWlasciwosciEnum.Brak)
                {
                    ret = ret - el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnikaWyliczona(NazwaWlasciwosciEnum.Domofon));
                }
            }
            catch { }

            //centrala
            try
            {
                // The control unit comes off when it is set to yes.
                if (el is CenterBox && el.GetWartoscWybrana(NazwaWlasciwosciEnum.CentralaSterujaca) == WartosciWlasciwosciEnum.Tak)
                {
                    ret = ret - el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnikaWyliczona(NazwaWlasciwosciEnum.CentralaSterujaca));
                }
            }
            catch { }

            //zasilacz
            if (el is CenterBox && el.GetWlasciwosc(NazwaWlasciwosciEnum.Zasilacz) != null)
            {
                // Power supply and LED controller are deducted whenever their property exists,
                // with no try block and whatever value is chosen.
                ret = ret - el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnikaWyliczona(NazwaWlasciwosciEnum.Zasilacz));
            }

            //sterownik LED
            if (el is CenterBox && el.GetWlasciwosc(NazwaWlasciwosciEnum.SterownikLED) != null)
            {
                ret = ret - el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnikaWyliczona(NazwaWlasciwosciEnum.SterownikLED));
            }


            if (el is BramaDwuskrzydlowa || el is BramaPrzesuwna)
            {
                // Additional remotes come off every gate, whatever their count.
                ret = ret - el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnikaWyliczona(NazwaWlasciwosciEnum.PilotyDodatkoweIlosc));
            }



            // No lower bound is applied, so the result is cenaCalosci minus however many
            // components matched.
            return ret;
        }


        /// <summary>
        /// Builds the extra rows for one element. Each matching section appends one or more rows in
        /// the six-field layout, for lamps, mounting pieces, plates and holders, letterboxes,
        /// closers, drive kits, photocells, masking sheets, intercom sets, power supplies,
        /// controllers, remotes, stoppers and universal gate kits. ilosc scales most quantities.
        /// Some sections advance licznik and others reuse its current value; WriteSb2Csv replaces
        /// the numbers anyway. The uniwersalny flag only picks the post intercom code variant.
        /// </summary>
        public StringBuilder GetStringBuilderAdditionalInfo(Element el, int ilosc, ref int licznik, bool uniwersalny = false)
        {
            StringBuilder sb = new StringBuilder();
            string kod = string.Empty;
            string opis = string.Empty;
            double cena = 0;
            // Colour code of the element, substituted into several code templates below.
            string kolor = el.GetKolor1();


            //lampa LED
            if (el is SlupStalowy && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Daszek) == WartosciWlasciwosciEnum.LED)//slup
            {
                string lampa = string.Empty;
                SlupStalowy sl = el as SlupStalowy;
                // The post size written as 'AxB' picks the lamp part of the code. The four listed
                // sizes map to four-digit forms, so '100x100' gives '1010'; any other size leaves
                // that part empty.
                string wymSlupek = string.Format("{0}x{1}", sl.GetWymiarA(), sl.GetWymiarB());
                switch (wymSlupek)
                {
                    case "80x80":
                        lampa = "8080";
                        break;
                    case "100x100":
                        lampa = "1010";
                        break;
                    case "120x120":
                        lampa = "1212";
                        break;
                    case "140x140":
                        lampa = "1414";
                        break;
                    default:
                        break;
                }



                string kolorJasnoProcenty = string.Empty;
                string kolorJasnoString = string.Empty;

                // The LED colour gives a code part and a description word; other values leave both
                // empty.
                var zm = sl.GetWartoscWybrana(NazwaWlasciwosciEnum.KolorLed);
                switch (zm)
                {
                    case WartosciWlasciwosciEnum.Bialy:
                        kolorJasnoProcenty = "W";
                        kolorJasnoString = "Biała";
                        break;
                    case WartosciWlasciwosciEnum.BialoPomaranczowy:
                        kolorJasnoProcenty = "WA";
                        kolorJasnoString = "Biało-pomarańczowa";
                        break;
                    case WartosciWlasciwosciEnum.Pomaranczowy:
                        kolorJasnoProcenty = "A";
                        kolorJasnoString = "Pomarańczowa";
                        break;
                    default:
                        kolorJasnoProcenty = "";
                        break;
                }

                // '^' fills the type position in the code unless the LED type is master. A master
                // lamp uses 'M' and adds a word to the description.
                string zasilacz = "^";
                string zasilaczOpis = "";

                if (sl.GetWartoscWybrana(NazwaWlasciwosciEnum.TypLed) == WartosciWlasciwosciEnum.Master)
                { 
                    zasilacz = "M";
                    zasilaczOpis = " MASTER";
                }


                // Code parts are joined with '_', and the colour part is padded to four characters
                // with '^'. A master lamp on a 100x100 post with colour value Bialy gives
                // 'NAKD_LAMP_LEDM_1010_W^^^_', followed by the two colour parts and '_SZ'.
                kod = "NAKD_LAMP_LED" + zasilacz + "_" + lampa + "_" + kolorJasnoProcenty.PadRight(4, '^') + "_" + el.GetKolor1() + el.GetKolor2() + "_SZ";
                opis = "Lampa LED" + zasilaczOpis + " na słupek " + wymSlupek + " | Opcje: Typ:[" + kolorJasnoString + "] " + sl.GetKolorOpis();
                cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.Daszek));

                // Lamp row priced at the post's lamp component, with the element count as
                // quantity. licznik is not advanced here.
                sb.AppendLine(string.Format("{0};{1};{2};{3};szt.;{4};;;;;;;;", licznik, kod, opis, ilosc, cena.ToString("N2")));
            }


            // Mounting-element templates per selected type. Each keeps a 'kolor' placeholder in
            // the code and an empty 'Kolor:[]' in the description, both filled below. An unlisted
            // type leaves kod and opis as they were.
            if (el is Przeslo && el.HasWlasciwosc(NazwaWlasciwosciEnum.UchwytMontazowy))//montaz do uslug montazowych
            {
                bool czyUslugaMontowa = false;
                bool czyMaska = false;

                var montaz = el.GetWartoscWybrana(NazwaWlasciwosciEnum.UchwytMontazowy);
                switch (montaz)
                {
                    case WartosciWlasciwosciEnum.U1:
                        kod = "NAKD_ELEM_MONT_2525_1515_kolor_SZ";
                        opis = "NOF element montażowy stalowy 25x15/15x15 | Opcje: Kolor:[]";
                        break;
                    case WartosciWlasciwosciEnum.U2:
                        kod = "NAKM_ELEM_MONT_2525_1515_kolor_SZ";
                        opis = "NOF element montażowy aluminiowy 25x25/15x15 | Opcje: Kolor:[]";
                        break;
                    case WartosciWlasciwosciEnum.U3:
                        kod = "NAKD_ELEM_MONT_5030_2020_kolor_SZ";
                        opis = "NOF element montażowy stalowy 50x30/20x20 | Opcje: Kolor:[]";
                        // Only this type can trigger the masking-element swap below.
                        czyMaska = true;
                        break;
                    case WartosciWlasciwosciEnum.U4:
                        kod = "NAKM_ELEM_MONT_3030_2525_kolor_SZ";
                        opis = "NOF element montażowy aluminiowy malachit 30x30/25x25 | Opcje: Kolor:[]";
                        break;
                    case WartosciWlasciwosciEnum.U5:
                        kod = "NAKD_ELEM_MONT_6040_6035_kolor_SZ";
                        opis = "NOF element montażowy stalowy 60x40/60x35 | Opcje: Kolor:[]";
                        break;
                    case WartosciWlasciwosciEnum.U6:
                        // For this type the code depends on the fence system and, in the aluminium
                        // system, on whether the pattern name contains 'BERYL' in any case.
                        if (ProjektService.projekt.SystemOgrodzen == SystemOgrodzen.Aluminium)
                        {
                            if (el.GetWzor().ToUpper().Contains("BERYL"))
                            {
                                kod = "NAKD_ELEM_MONT_7620_AL^^_kolor_SZ";
                                opis = "ALU element montażowy stalowy beryl AL 76x20x55 | Opcje: Kolor:[]";
                            }
                            else
                            {
                                kod = "NAKD_ELEM_MONT_6720_AL^^_kolor_SZ";
                                opis = "ALU element montażowy stalowy AL 67x20x55 | Opcje: Kolor:[]";
                            }
                        }
                        else
                        {
                            kod = "NAKD_ELEM_MONT_6020_^^^^_kolor_SZ";
                            opis = "NOF element montażowy stalowy 60x20 | Opcje: Kolor:[]";
                        }
                        break;
                    case WartosciWlasciwosciEnum.U7:
                        kod = "NAKD_ELEM_MONT_5035_^^^^_kolor_SZ";
                        opis = "NOF element montażowy stalowy 50x35 | Opcje: Kolor:[]";
                        break;
                    case WartosciWlasciwosciEnum.U8:
                        kod = "UAKM_ELEM_MONT_3535_1515_kolor_SZ";
                        opis = "Element montażowy stalowy 35x35/15x15 | Opcje: Kolor:[]";
                        break;
                    default:
                        break;
                }


                //uzupełnienie kodu i opisu
                kod = kod.Replace("kolor", GetKolor(el.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor)) + GetKolor2(el.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor)));
                // The code's 'kolor' placeholder now holds GetKolor plus GetKolor2 for the
                // element's colour. Here the description gets the colour's report name, adjusted
                // by PodmianaOpisKolor.
                opis = opis.Replace("Kolor:[]", "Kolor:[" + PodmianaOpisKolor(el.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor).GetWartoscWybranaForReport(true)) + "]");
                cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.UchwytMontazowy));
                // Number of mounting elements per span, truncated to an integer.
                int ilMont = (int)el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.UchwytMontazowyIlosc);

                // For the swap type with pattern Jaspis and height below 1700, two mounting
                // elements per span are replaced by two masking elements. With 6 per span, this
                // gives a mounting row of ilosc×4 and a masking row of ilosc×2.
                if (czyMaska && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.Jaspis && el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc) < 1700)
                {
                    czyUslugaMontowa = true;
                    ilMont = ilMont - 2;
                }

                //zapis w csv
                if (ilMont > 0)
                    sb.AppendLine(string.Format("{0};{1};{2};{3};{4};{5};{6};;;;;;;", licznik++, kod, opis, ilosc * ilMont, "szt.", cena.ToString("N2"), string.Empty));

                // The masking row reuses the mounting element's unit price and has two pieces per
                // span. If the mounting count drops to zero or below, only the masking row is
                // written.
                if (czyUslugaMontowa)
                {
                    kod = "NAKD_ELEM_MASK_5030_2020_kolor_SZ";
                    opis = "NOF element maskujący stalowy 50x30/20x20 | Opcje: Kolor:[]";
                    kod = kod.Replace("kolor", GetKolor(el.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor)) + GetKolor2(el.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor)));
                    opis = opis.Replace("Kolor:[]", "Kolor:[" + PodmianaOpisKolor(el.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor).GetWartoscWybranaForReport(true)) + "]");

                    sb.AppendLine(string.Format("{0};{1};{2};{3};{4};{5};{6};;;;;;;", licznik++, kod, opis, ilosc * 2, "szt.", cena.ToString("N2"), string.Empty));
                }

            }

            if (el is Przeslo && el.HasWlasciwosc(NazwaWlasciwosciEnum.RodzajPodmurowki) && el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajPodmurowki) != WartosciWlasciwosciEnum.BezPodmurowki)
            {
                // Base plate for panels with a base wall. Sizes missing from this switch leave kod
                // and opis empty.
                kod = string.Empty;
                opis = string.Empty;
                var wymiar = el.GetWartoscWybrana(NazwaWlasciwosciEnum.WymiarPodmurowki);
                switch (wymiar)
                {
                    case WartosciWlasciwosciEnum._200x2500x40G:
                        kod = "MAKB_PLYT_COKO_GLAD_2500_0200_0040_SZ";
                        opis = "Płyta cokołowa gładka 0,2X2,50X0,04 P/II | Kod:[10-0-1]";
                        break;
                    case WartosciWlasciwosciEnum._250x2500x40:
                        kod = "MAKB_PLYT_COKO_GLAD_2500_0250_0040_SZ";
                        opis = "Płyta cokołowa gładka 0,25x2,50x0,04 | Kod:[10-0-8]";
                        break;
                    case WartosciWlasciwosciEnum._200x2500x60P:
                        kod = "MAKB_PLYT_COKO_PLUB_2500_0200_0060_SZ";
                        opis = "Płyta cokołowa płukana 0,2x2,50x0,06 oblana\u00A0 9.181.2 | Kod:[10-1-3]";
                        break;
                    case WartosciWlasciwosciEnum._300x2500x60P:
                        kod = "MAKB_PLYT_COKO_PLUB_2500_0300_0060_SZ";
                        opis = "Płyta cokołowa płukana 0,3x2,50x0,06 oblana\u00A0 9.114 | Kod:[10-1-6]";
                        break;
                    case WartosciWlasciwosciEnum._200x2980x60P:
                        kod = "MAKB_PLYT_COKO_PLUB_2980_0200_0060_SZ";
                        opis = "Płyta cokołowa płukana 0,2x2,98x0,06 oblana\u00A0\u00A0 6.105 | Kod:[10-1-4]";
                        break;
                    case WartosciWlasciwosciEnum._300x2980x60:
                        kod = "MAKB_PLYT_COKO_PLUB_2980_0300_0060_SZ";
                        opis = "Płyta cokołowa płukana 0,3x2,98x0,06 oblana\u00A0\u00A0 9.190 | Kod:[10-1-7]";
                        break;
                    case WartosciWlasciwosciEnum._200x2500x40W:
                        kod = "MAKB_PLYT_COKO_WIBR_2500_0200_0040_SZ";
                        opis = "Płyta cokołowa wibroprasowana 0,2x2,50x0,04\u00A0\u00A0 9.401 | Kod:[10-2-1]";
                        break;
                    case WartosciWlasciwosciEnum._250x2480x40:
                        kod = "MAKB_PLYT_COKO_WIBR_2500_0250_0040_SZ";
                        opis = "Płyta cokołowa wibroprasowana 0,25x2,50x0,04\u00A0\u00A0 9.403 | Kod:[10-2-4]";
                        break;
                    case WartosciWlasciwosciEnum._200x2500x40WA:
                        kod = "MAKB_PLYT_GRAF_WIBR_2500_0200_0040_SZ";
                        opis = "Płyta cokołowa wibroprasowana 0,2x2,50x0,04 Kod: 8,201G | Kolor: [Antracyt]";
                        break;
                    case WartosciWlasciwosciEnum._250x2500x40WA:
                        kod = "MAKB_PLYT_GRAF_WIBR_2500_0250_0040_SZ";
                        opis = "Płyta cokołowa wibroprasowana 0,25x2,50x0,04 Kod: 8,202G | Kolor: [Antracyt]";
                        break;
                    case WartosciWlasciwosciEnum._200x2500x60PE:
                        kod = "MAKB_PLYT_COKO_PELN_2500_0200_0060_SZ";
                        opis = "Płyta cokołowa pełna 0,2X2,50X0,06\u00A0\u00A0 6.111 | Kod:[10-0-3]";
                        break;
                    case WartosciWlasciwosciEnum._300x2500x60PE:
                        kod = "MAKB_PLYT_COKO_PELN_2500_0300_0060_SZ";
                        opis = "Płyta cokołowa pełna 0,3X2,50X0,06\u00A0\u00A0 6.144 | Kod:[10-0-6]";
                        break;
                }


                // The plate row is written when it has a code, a description or a positive price,
                // so a size missing from the table and without a price writes nothing.
                cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.WymiarPodmurowki));
                if (kod != string.Empty || opis != string.Empty || cena > 0)
                {
                    sb.AppendLine(string.Format("{0};{1};{2};{3};{4};{5};{6};;;;;;;", licznik++, kod, opis, ilosc.ToString(), "szt.", cena.ToString("N2"), string.Empty));
                }

                // The holder code follows the plate size group. Every size in the plate table
                // above also appears here. Sizes that only break out keep the empty code and
                // description set before the plate table.
                var wymiarYY = el.GetWartoscWybrana(NazwaWlasciwosciEnum.WymiarPodmurowki);
                switch (wymiarYY)
                {
                    case WartosciWlasciwosciEnum._200x2500x40G:
                    case WartosciWlasciwosciEnum._200x2500x40W:
                    case WartosciWlasciwosciEnum._200x2500x40WA:
                        kod = "MAKD_UCHW_STAL_6040_4020_kolor_KPL";
                        opis = "Uchwyt stalowy uniwersalny 40mm h=200 | Opcje: Kolor:[]";
                        break;
                    case WartosciWlasciwosciEnum._200x2500x60G:
                    case WartosciWlasciwosciEnum._200x2500x60P:
                    case WartosciWlasciwosciEnum._200x2980x60G:
                    case WartosciWlasciwosciEnum._200x2980x60P:
                    case WartosciWlasciwosciEnum._200x2500x60PE:
                        kod = "MAKD_UCHW_STAL_6040_6020_kolor_KPL";
                        opis = "Uchwyt stalowy uniwersalny 60mm h=200 | Opcje: Kolor:[]";
                        break;
                    case WartosciWlasciwosciEnum._300x2500x60G:
                    case WartosciWlasciwosciEnum._300x2500x60P:
                    case WartosciWlasciwosciEnum._300x2980x60:
                    case WartosciWlasciwosciEnum._300x2500x60PE:
                        kod = "MAKD_UCHW_STAL_6040_6030_kolor_KPL";
                        opis = "Uchwyt stalowy uniwersalny 60mm h=300 | Opcje: Kolor:[]";
                        break;
                    case WartosciWlasciwosciEnum._250x2480x40:
                    case WartosciWlasciwosciEnum._250x2500x40:
                    case WartosciWlasciwosciEnum._250x2500x40WA:
                        kod = "MAKD_UCHW_STAL_6040_4025_kolor_KPL";
                        opis = "Uchwyt stalowy uniwersalny 40mm h=250 | Opcje: Kolor:[]";
                        break;
                    case WartosciWlasciwosciEnum._500x2480x60:
                        kod = "";
                        opis = "";
                        break;
                    case WartosciWlasciwosciEnum._2030:
                        break;
                    case WartosciWlasciwosciEnum._2160:
                        break;
                    case WartosciWlasciwosciEnum._2230:
                        break;
                    case WartosciWlasciwosciEnum._2360:
                        break;
                    case WartosciWlasciwosciEnum._2430:
                        break;
                    case WartosciWlasciwosciEnum._250x250:
                        break;
                    case WartosciWlasciwosciEnum._2560:
                        break;
                    case WartosciWlasciwosciEnum._25x25_15x15:
                        break;
                }



                //uzupełnienie kodu i opisu
                kod = kod.Replace("kolor", kolor + el.GetKolor2());
                opis = opis.Replace("Kolor:[]", "Kolor:[" + PodmianaOpisKolor(el.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor).GetWartoscWybranaForReport(true)) + "]");
                // The holder price comes from the plate-holder component.
                cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.UchwytDoPlyt));

                // Written under the same presence rule as the plate row, but with unit 'kpl.'.
                if (kod != string.Empty || opis != string.Empty || cena > 0)
                {
                    sb.AppendLine(string.Format("{0};{1};{2};{3};{4};{5};{6};;;;;;;", licznik++, kod, opis, ilosc.ToString(), "kpl.", cena.ToString("N2"), string.Empty));
                }
            }

            // Letterbox row, with its colour filled in the same way as the plate holder and
            // quantity ilosc.
            if (el.HasWlasciwosc(NazwaWlasciwosciEnum.Skrzynka) && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Skrzynka) != WartosciWlasciwosciEnum.Brak && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Skrzynka) != WartosciWlasciwosciEnum.Inna)
            {
                var wymiar = el.GetWartoscWybrana(NazwaWlasciwosciEnum.Skrzynka);
                switch (wymiar)
                {
                    case WartosciWlasciwosciEnum.Typ3:
                        kod = "NAKD_SKRZ_LIST_DWUS_TYP3_kolor_SZ";
                        opis = "Skrzynka dwustronna typ 3 do osadzenia w przęśle | Opcje: Kolor:[]";
                        break;
                    case WartosciWlasciwosciEnum.Typ7:
                        kod = "NAKD_SKRZ_LIST_MALA_TYP7_kolor_SZ";
                        opis = "Skrzynka na listy mała typ 7 z uchwytami krótkimi | Opcje: Kolor:[]";
                        break;
                    case WartosciWlasciwosciEnum.Typ8:
                        kod = "NAKD_SKRZ_LIST_DUZA_TYP8_kolor_SZ";
                        opis = "Skrzynka na listy duża typ 8 z uchwytami długimi | Opcje: Kolor:[]";
                        break;
                    default:
                        break;

                }

                //uzupełnienie kodu i opisu
                kod = kod.Replace("kolor", kolor + el.GetKolor2());
                opis = opis.Replace("Kolor:[]", "Kolor:[" + PodmianaOpisKolor(el.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor).GetWartoscWybranaForReport(true)) + "]");
                cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.Skrzynka));

                sb.AppendLine(string.Format("{0};{1};{2};{3};{4};{5};{6};;;;;;;", licznik++, kod, opis, ilosc.ToString(), "szt.", cena.ToString("N2"), string.Empty));
            }

            // Only Mammoth and Tiger closers write a line, matching the deduction in
            // GetCenaElementu.
            if (el is Furtka && (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Samozamykacz) == WartosciWlasciwosciEnum.Mammoth || el.GetWartoscWybrana(NazwaWlasciwosciEnum.Samozamykacz) == WartosciWlasciwosciEnum.Tiger))
            {
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Samozamykacz) == WartosciWlasciwosciEnum.Mammoth)
                {
                    kod = "SAMOZAMYKACZ LOCINOX MAMMOTH ZILV";
                    opis = "Samozamykacz Locinox MAMMOTH180 RAL ZILV";
                }
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Samozamykacz) == WartosciWlasciwosciEnum.Tiger)
                {
                    kod = "SAMOZAMYKACZ LOCINOX TIGER ZILV";
                    opis = "Samozamykacz Locinox TIGER ZILV";
                }

                cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.Samozamykacz));
                sb.AppendLine(string.Format("{0};{1};{2};{3};{4};{5};{6};;;;;;;", licznik++, kod, opis, ilosc.ToString(), "szt.", cena.ToString("N2"), string.Empty));
            }

            // One drive-kit row per matching drive. These are the drive values that
            // GetCenaElementu deducts.
            if (el is BramaPrzesuwna && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Naped) == WartosciWlasciwosciEnum.ROGER_TW90_600_HS)
            {
                kod = "MAKE_AUTO_ROGE_TW90_60HS_ZEST";
                opis = "Zestaw ROGER TW90/600/HS";
                cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.Naped));
                sb.AppendLine(string.Format("{0};{1};{2};{3};{4};{5};{6};;;;;;;", licznik++, kod, opis, ilosc.ToString(), "szt.", cena.ToString("N2"), string.Empty));
            }
            else if (el is BramaDwuskrzydlowa && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Naped) == WartosciWlasciwosciEnum.ROGER_MONOS4)
            {
                kod = "MAKE_ROGE_TOP^_AUTO_MONO_S4^^_24V^_ZEST";
                opis = "Zestaw TOP ROGER MONOS4 24V";
                cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.Naped));
                sb.AppendLine(string.Format("{0};{1};{2};{3};{4};{5};{6};;;;;;;", licznik++, kod, opis, ilosc.ToString(), "szt.", cena.ToString("N2"), string.Empty));
            }
            else if (el is BramaDwuskrzydlowa && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Naped) == WartosciWlasciwosciEnum.ROGER_BE20)
            {
                kod = "MAKE_ROGE_TOP^_AUTO_BE20_24V^_ZEST";
                opis = "Zestaw TOP ROGER BE20 24V";
                cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.Naped));
                sb.AppendLine(string.Format("{0};{1};{2};{3};{4};{5};{6};;;;;;;", licznik++, kod, opis, ilosc.ToString(), "szt.", cena.ToString("N2"), string.Empty));
            }


            // Photocell rows need a selected kind and a positive count. Quantity is count times
            // ilosc, so 2 photocells on 3 gates give 6. The wired model depends on the chosen
            // drive.
            if (el is BramaPrzesuwna || el is BramaDwuskrzydlowa)
            {
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.FotokomorkiRodzaj) != WartosciWlasciwosciEnum.Brak)
                {
                    if (el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.FotokomorkiIlosc) > 0)
                    {
                        if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.FotokomorkiRodzaj) == WartosciWlasciwosciEnum.Bezprzewodowe)
                        {
                            kod = "MAKE_FOTO_BEZP_FAAC_XP^^_20WD";
                            opis = "Fotokomórka bezprzewodowa FAAC XP 20W_D z regulacją oka+bateria";
                        }
                        if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.FotokomorkiRodzaj) == WartosciWlasciwosciEnum.Przewodowe)
                        {
                            if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Naped) == WartosciWlasciwosciEnum.ROGER_TW90_600_HS)
                            {
                                kod = "MAKE_ROGE_FOTO_PRZE_R90^_F2ES";
                                opis = "Fotokomórka przewodowa ROGER R90/F2ES";
                            }
                            else if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Naped) == WartosciWlasciwosciEnum.ROGER_MONOS4 ||
                                el.GetWartoscWybrana(NazwaWlasciwosciEnum.Naped) == WartosciWlasciwosciEnum.ROGER_BE20)
                            {
                                kod = "MAKE_ROGE_FOTO_PRZE_M90^_F4ESO";
                                opis = "Fotokomórka przewodowa ROGER M90/F4ESO";
                            }
                            else 
                            { 
                                kod = "MAKE_FOTO_PRZE_FAAC_XP20";
                                opis = "Fotokomórka przewodowa FAAC XP 20 D z regulacją oka";
                            }
                        }

                        cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.FotokomorkiIlosc));
                        sb.AppendLine(string.Format("{0};{1};{2};{3};{4};{5};{6};;;;;;;", licznik++, kod, opis, (el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.FotokomorkiIlosc) * ilosc).ToString(), "szt.", cena.ToString("N2"), string.Empty));
                    }
                }
            }


            //blachy maskujace
            if (el is CenterBox && el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.BlachaMaskujaca) > 0)
            {
                // Masking sheets use the default depth part '400'. For a PaxBox it is '450', the
                // description gains ' L=450', and the PaxBox's own height list is used.
                string opisNazwa = "";
                string opisNazwaTylA = "400";
                var v = (el as CenterBox).GetWysokosciBlach();
                if (el is PaxBox)
                {
                    opisNazwaTylA = "450";
                    opisNazwa = " L=450";
                    v = (el as PaxBox).GetWysokosciBlach();
                }

                foreach (KeyValuePair<string, double> tempBlacha in v.Where(b => b.Value > 0))
                {
                    // Each positive height gives one row. A height of 800 puts '0800' in the code
                    // and sets the unit price to the sheet component times 800/100, that is 8
                    // times it.
                    kod = "NAKD_BLMA_" + tempBlacha.Value.ToString().PadLeft(4, '0') + "_0" + opisNazwaTylA + "_" + kolor + el.GetKolor2() +  "_^^^";
                    opis = string.Format("Blachy maskujące H={0}{1} | Opcje: Kolor:[{2}]", tempBlacha.Value, opisNazwa, PodmianaOpisKolor(el.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor).GetWartoscWybranaForReport(true)));
                    cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.BlachaMaskujaca)) * (tempBlacha.Value/100);
                    sb.AppendLine(string.Format("{0};{1};{2};{3};kpl.;{4};;;;;;;;", licznik++, kod, opis, ilosc, cena.ToString("N2")));
                }
            }


            //moduł domofonowy
            if (el is CenterBox && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Domofon) != WartosciWlasciwosciEnum.Brak && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Domofon) != WartosciWlasciwosciEnum.ZestawKlienta)
            {
                var wym2 = el.GetWartoscWybrana(NazwaWlasciwosciEnum.Domofon);
                switch (wym2)
                {
                    case WartosciWlasciwosciEnum.ZestawBrazowy:
                        if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Panel) == WartosciWlasciwosciEnum.JedenPrzycisk)
                        {
                            kod = "MAUE_ACO^_DOMO_ZEST_BRAZ_PA1P";
                            opis = "Domofon [ACO] Zestaw [Brązowy] Panel [1 Przycisk]";
                        }
                        else if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Panel) == WartosciWlasciwosciEnum.DwaPrzyciski)
                        {
                            kod = kod = "MAUE_ACO^_DOMO_ZEST_BRAZ_PA2P";
                            opis = opis = "Domofon [ACO] Zestaw [Brązowy] Panel [2 Przyciski]";
                        }
                        break;
                    case WartosciWlasciwosciEnum.ZestawSrebrny:
                        if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Panel) == WartosciWlasciwosciEnum.JedenPrzycisk)
                        {
                            kod = kod = "MAUE_ACO^_VIDE_ZEST_SREB_PA1P";
                            opis = "Videodomofon [ACO] Zestaw [Srebrny] Panel [1 Przycisk]";
                        }
                        else if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Panel) == WartosciWlasciwosciEnum.DwaPrzyciski)
                        {
                            kod = kod = "MAUE_ACO^_VIDE_ZEST_SREB_PA2P";
                            opis = "Videodomofon [ACO] Zestaw [Srebrny] Panel [2 Przyciski]";
                        }
                        break;
                    case WartosciWlasciwosciEnum.ZestawZloty:
                        if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Panel) == WartosciWlasciwosciEnum.JedenPrzycisk)
                        {
                            kod = "MAUE_ACO^_VIDE_ZEST_ZLOT_PA1P";
                            opis = "Videodomofon [ACO] Zestaw [Złoty] Panel [1 Przycisk]";
                        }
                        else if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Panel) == WartosciWlasciwosciEnum.DwaPrzyciski)
                        {
                            kod = "MAUE_ACO^_VIDE_ZEST_ZLOT_PA2P";
                            opis = "Videodomofon [ACO] Zestaw [Złoty] Panel [2 Przyciski]";
                        }
                        break;
                    case WartosciWlasciwosciEnum.ZestawHikvision:
                        kod = "MAKE_PLAS_MET^_HIKV_";
                        opis = "Zestaw wideodomofonowy ELNEFEN - HIKVISION / ";

                        if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Panel) == WartosciWlasciwosciEnum.JedenPrzycisk)
                        {
                            kod = kod + "P^1P_";
                            opis = opis + "Panel[1 przycisk]";
                        }
                        else if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Panel) == WartosciWlasciwosciEnum.DwaPrzyciski)
                        {
                            kod = kod + "P^2P_";
                            opis = "Panel[1 przycisk]";
                        }

                        else if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Panel) == WartosciWlasciwosciEnum.SzyfratorJedenPrzycisk)
                        {
                            kod = kod + "PS1P_";
                            opis = "Panel[1 przycisk]";
                        }


                        if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOdbiornika) == WartosciWlasciwosciEnum.WideomonitorBialy7_0)
                        {
                            kod = kod + "_M7\"B_ZEST";
                            opis = opis + " /monitor biały 7\"";
                        }                            
                        else if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOdbiornika) == WartosciWlasciwosciEnum.WideomonitorCzarny7_0)
                        {
                            kod = kod + "_M7\"C_ZEST";
                            opis = opis + " /monitor czarny 7\"";
                        }

                        break;
                    default:
                        break;
                }



                string odbiornik = string.Empty;
                string odbiornikkt = string.Empty;
                string nazwaZestawu = string.Empty;
                string panelOpis = string.Empty;
                string panel = string.Empty;
                string modelOdbiornik = string.Empty;
                string idOdbiornik = string.Empty;
                string opisOdbiornik = string.Empty;


                // The panel type gives a panel code and wording. The intercom set gives the
                // receiver family, set short code and name, and, through the receiver type, the
                // receiver id and wording. Unmatched values leave those parts empty.
                var odbiornikTyp = el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOdbiornika);
                switch (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Panel))
                {
                    case WartosciWlasciwosciEnum.JedenPrzycisk:
                        panel = "P^1P";
                        panelOpis = "1 przycisk";
                        break;
                    case WartosciWlasciwosciEnum.DwaPrzyciski:
                        panel = "P^2P";
                        panelOpis = "2 przyciski";
                        break;
                    case WartosciWlasciwosciEnum.SzyfratorJedenPrzycisk:
                        panel = "PS1P";
                        panelOpis = "szyfrator, 1 przycisk";
                        break;
                    case WartosciWlasciwosciEnum.SzyfratorDwaPrzyciski:
                        panel = "PS2P";
                        panelOpis = "szyfrator, 2 przyciski";
                        break;
                    default:
                        break;
                }

                switch (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Domofon))
                {
                    case WartosciWlasciwosciEnum.ZestawBrazowy:
                        odbiornikkt = "BRAZ";
                        nazwaZestawu = "BRĄZOWY";
                        odbiornik = "DOMO";
                        modelOdbiornik = "Domofon";
                        if (odbiornikTyp == WartosciWlasciwosciEnum.OdbiornikBezsluchawkowy)
                        {
                            idOdbiornik = "UP80";
                            opisOdbiornik = "odbiornik Unifon UP800";
                        }                            
                        else if (odbiornikTyp == WartosciWlasciwosciEnum.OdbiornikSluchawkowy)
                        {
                            idOdbiornik = "UPG2";
                            opisOdbiornik = "odbiornik słuchawkowy INS-UP G2";
                        }
                        break;
                    case WartosciWlasciwosciEnum.ZestawSrebrny:
                        odbiornikkt = "SREB";
                        nazwaZestawu = "SREBRNY";
                        odbiornik = "VIDE";
                        modelOdbiornik = "Wideodomofon";
                        if (odbiornikTyp == WartosciWlasciwosciEnum.WideomonitorBezsluchawkowy3_5)
                        {
                            idOdbiornik = "MP80";
                            opisOdbiornik = "videomonitor MP800";
                        }                            
                        else if (odbiornikTyp == WartosciWlasciwosciEnum.WideomonitorSluchawkowy4_0)
                        {
                            idOdbiornik = "MPR4";
                            opisOdbiornik = "videomonitor INS-MPR4";
                        }
                        break;
                    case WartosciWlasciwosciEnum.ZestawHikvision:
                        odbiornikkt = "HIKV";
                        nazwaZestawu = "HIKVISION";
                        odbiornik = "MAKE_PLAS_MET^";
                        modelOdbiornik = "Zestaw wideodomofonowy ELNEFEN";
                        if (odbiornikTyp == WartosciWlasciwosciEnum.WideomonitorCzarny7_0)
                        {
                            idOdbiornik = "M7\"C";
                            opisOdbiornik = "monitor czarny 7\"";
                        }                            
                        else if (odbiornikTyp == WartosciWlasciwosciEnum.WideomonitorBialy7_0)
                        {
                            idOdbiornik = "M7\"B";
                            opisOdbiornik = "monitor biały 7\"";
                        }
                        break;
                    case WartosciWlasciwosciEnum.ZestawZloty:
                        odbiornikkt = "ZŁOT";
                        nazwaZestawu = "ZŁOTY";
                        odbiornik = "VIDE";
                        modelOdbiornik = "Wideodomofon";
                        if (odbiornikTyp == WartosciWlasciwosciEnum.WideomonitorCzarny7_0)
                        {
                            idOdbiornik = "MP7C";
                            opisOdbiornik = "videomonitor czarny INS- MP7";
                        }                            
                        else if (odbiornikTyp == WartosciWlasciwosciEnum.WideomonitorBialy7_0)
                        {
                            idOdbiornik = "MP7B";
                            opisOdbiornik = "videomonitor biały INS- MP7";
                        }
                        break;
                    default:
                        break;
                }


                // The id joins a fixed prefix, the receiver family, '_ZEST_', the set short code,
                // the panel code and the receiver id, separated by '_', and ends in '_ZEST'.
                string id = "MAUE_ACO^_" + odbiornik + "_ZEST_" + odbiornikkt + "_" + panel + "_" + idOdbiornik + "_ZEST";
                string opisZestawu = modelOdbiornik + " ACO ZESTAW " + nazwaZestawu + " /  Panel [" + panelOpis + "] /" + opisOdbiornik;
                // One set short code uses a layout without the fixed prefix; there the family part
                // already carries the start of the code.
                if (odbiornikkt == "HIKV")
                {
                    id = odbiornik + "_" + odbiornikkt + "_" + panel + "_" + idOdbiornik + "_ZEST";
                    opisZestawu = modelOdbiornik + " - " + nazwaZestawu + " /  Panel [" + panelOpis + "] / " + opisOdbiornik;
                }


                cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.Domofon));
                // Row quantity is ilosc; licznik is not advanced.
                sb.AppendLine(string.Format("{0};{1};{2};{3};szt.;{4};;;;;;;;", licznik, id, opisZestawu, ilosc, cena.ToString("N2")));
            }


            if (el is CenterBox && el.GetWartoscWybrana(NazwaWlasciwosciEnum.CentralaSterujaca) == WartosciWlasciwosciEnum.Tak)
            {
                kod =  "NAKE_CENT_STER_CENT";
                opis = "Centrala Sterująca";
                // Control unit row, written when the unit is set to yes, with quantity ilosc.
                cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.CentralaSterujaca));
                sb.AppendLine(string.Format("{0};{1};{2};{3};szt.;{4};;;;;;;;", licznik, kod, opis, ilosc, cena.ToString("N2")));
            }


            if (el is CenterBox && el.GetWlasciwosc(NazwaWlasciwosciEnum.Zasilacz) != null)
            {
                // A power supply row is written only for the four listed supply values, and its
                // quantity is fixed at 1 regardless of ilosc.
                var zasil = el.GetWartoscWybrana(NazwaWlasciwosciEnum.Zasilacz);
                kod = string.Empty;

                switch (zasil)
                {
                    case WartosciWlasciwosciEnum.Zasilacz60LPV:
                        kod = "NAKE_ZASI_LAMP_LED^_6024_SZ";
                        opis = "Zasilacz LPV-60-24, 60W, IP67";
                        break;
                    case WartosciWlasciwosciEnum.Zasilacz35LPV:
                        kod = "NAKE_ZASI_LAMP_LED^_3524_SZ";
                        opis = "Zasilacz LPV-35-24, 36W, IP67";
                        break;
                    case WartosciWlasciwosciEnum.Zasilacz100LPV:
                        kod = "NAKE_ZASI_LAMP_LED^_1024_SZ";
                        opis = "Zasilacz LPV-100-24, 100W, IP67";
                        break;
                    case WartosciWlasciwosciEnum.Zasilacz150LPV:
                        kod = "NAKE_ZASI_LAMP_LED^_1524_SZ";
                        opis = "Zasilacz LPV-150-24, 150W, IP67";
                        break;
                    default:
                        break;
                }

                if (kod != string.Empty)
                {
                    cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.Zasilacz));
                    sb.AppendLine(string.Format("{0};{1};{2};1;szt.;{3};;;;;;;;", licznik, kod, opis, cena.ToString("N2")));
                }
            }


            if (el is CenterBox && el.GetWlasciwosc(NazwaWlasciwosciEnum.SterownikLED) != null)
            {
                // The LED controller row follows the same rule: two listed values, quantity 1.
                var sterownik = el.GetWartoscWybrana(NazwaWlasciwosciEnum.SterownikLED);
                kod = string.Empty;

                switch (sterownik)
                {
                    case WartosciWlasciwosciEnum.Wlightbox:
                        kod = "NAKE_BLEB_MODU_WIFI_WLIG_BOXS_SZ";
                        opis = "Moduł Blebox WiFi wLightBoxS";
                        break;
                    case WartosciWlasciwosciEnum.WylZmierzchowyTwilightSwitch:
                        kod = "NAKE_BLEB_WYŁĄ_ZMIER_TWILI_SWITCH_SZT";
                        opis = "Wyłącznik zmierzchowy Blebox TwilightSwitch";
                        break;
                    default:
                        break;
                }

                if (kod != string.Empty)
                {
                    cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.SterownikLED));
                    sb.AppendLine(string.Format("{0};{1};{2};1;szt.;{3};;;;;;;;", licznik, kod, opis, cena.ToString("N2")));
                }

            }


            if (el is BramaDwuskrzydlowa || el is BramaPrzesuwna)
            {
                if (el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.PilotyDodatkoweIlosc) > 0)
                {
                    // The remote model follows the drive. With no listed drive, the Marantec
                    // transmitter is used. The quantity is the remote count multiplied by
                    // ilosc.
                    if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Naped) == WartosciWlasciwosciEnum.ROGER_TW90_600_HS)
                    {
                        kod = "MAKE_ROGE_NADA_2KAN_433^_TX52";
                        opis = "Pilot 2-kanałowy ROGER E80/TX52R/2 433Mhz";
                    }
                    else if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Naped) == WartosciWlasciwosciEnum.ROGER_MONOS4 ||
                        el.GetWartoscWybrana(NazwaWlasciwosciEnum.Naped) == WartosciWlasciwosciEnum.ROGER_BE20)
                    {
                        kod = "MAKE_NADA_2KAN_433_ROGE";
                        opis = "Pilot 2-kanałowy ROGER E80/TX52R/2 433Mhz";
                    }
                    else
                    {
                        kod = "MAKE_NADA_2KAN_MARA_392";
                        opis = "Nadajnik mini 2-kanałowy 392 868,3 MHz Marantec";
                    }
                    cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.PilotyDodatkoweIlosc));
                    // The cast applies before multiplying, so 2 remotes per gate and ilosc 3 give
                    // 6.
                    int ile = (int)el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.PilotyDodatkoweIlosc) * ilosc;
                    sb.AppendLine(string.Format("{0};{1};{2};{3};szt;{4};;;;;;;;", licznik, kod, opis, ile, cena.ToString("N2")));
                }
            }


            // Universal small gate with an electric strike: a stopper row whose side follows the
            // opening direction, with LPO or LUL counting as left. Its price is the opening-method
            // component, which GetCenaElementu deducts.
            if (el is Furtka && el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny && el.GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) == WartosciWlasciwosciEnum.Elektrozaczep)
            {
                // With several identical gates, one row of quantity 1 is written for each matching
                // gate from the same span, so each row carries that gate's own direction and
                // colour.
                if (ilosc > 1)
                {
                    // Candidates are the gates returned for this gate's span, filtered to those
                    // whose code and description equal this gate's.
                    List<Element> elementyJakEl = zwrocPodobne(el.ZwrocListFurtekZtegoSamegoOdcinka(), el);

                    foreach (Element item in elementyJakEl)
                    {
                        if (item.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.LPO || item.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.LUL)
                        {
                            kod = "MAKD_ZDEL_GNS^_LEWY_" + item.GetKolor1() + item.GetKolor2() + "_002";
                            opis = "Zderzak z elektrozaczepem | Opcje: Zamek:[GNS][Pochwyty nieruchome] Kierunek:[Lewy]" + item.GetKolorOpis();
                        }
                        else
                        {
                            kod = "MAKD_ZDEL_GNS^_PRAW_" + item.GetKolor1() + item.GetKolor2() + "_002";
                            opis = "Zderzak z elektrozaczepem | Opcje: Zamek:[GNS][Pochwyty nieruchome] Kierunek:[Prawy] " + item.GetKolorOpis();
                        }
                        cena = item.cena.GetCenaPoKursie(item.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.SposobOtwierania));
                        sb.AppendLine(string.Format("{0};{1};{2};1;szt;{3};;;;;;;;", licznik, kod, opis, cena.ToString("N2")));
                    }
                    
                }
                else 
                {
                    if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.LPO || el.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.LUL)
                    {
                        kod = "MAKD_ZDEL_GNS^_LEWY_" + el.GetKolor1() + el.GetKolor2() + "_002";
                        opis = "Zderzak z elektrozaczepem | Opcje: Zamek:[GNS][Pochwyty nieruchome] Kierunek:[Lewy]" + el.GetKolorOpis();
                    }
                    else
                    {
                        kod = "MAKD_ZDEL_GNS^_PRAW_" + el.GetKolor1() + el.GetKolor2() + "_002";
                        opis = "Zderzak z elektrozaczepem | Opcje: Zamek:[GNS][Pochwyty nieruchome] Kierunek:[Prawy] " + el.GetKolorOpis();
                    }
                    cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.SposobOtwierania));
                    sb.AppendLine(string.Format("{0};{1};{2};{3};szt;{4};;;;;;;;", licznik, kod, opis, ilosc, cena.ToString("N2")));
                }

                
            }


            // Universal sliding gate: a side approach adds the angle-bar kit row, and any opening
            // other than manual adds drive, base, toothed-rack and lock-cap rows.
            if (el is BramaPrzesuwna && el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)//brama przesuwna
            {
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Najazd) == WartosciWlasciwosciEnum.NajazdBoczny)//bok
                {
                    kod = "UAKD_ZEPS_BRAM_KĄT^_9005M_KPL";
                    opis = "Zestaw kątowników do bramy uniwersalnej PS | Opcje: Najazd:[Najazd boczny] Kolor:[RAL 9005 Mat]";
                    cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.Katownik));
                    sb.AppendLine(string.Format("{0};{1};{2};{3};szt;{4};;;;;;;;", licznik, kod, opis, ilosc, cena.ToString("N2")));
                }

                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) != WartosciWlasciwosciEnum.Reczna)
                {
                    int listwa = 0;
                    // Rack pieces per gate: 11 for width 4000, 13 for 4500, and 0 for any other
                    // width, which gives a rack row with quantity 0.
                    if (el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc) == 4000)
                    {
                        listwa = 11;
                    }
                    else if (el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc) == 4500)
                    {
                        listwa = 13;
                    }

                    //Napęd
                    kod = "MAKE_AUTO_BM30_500_KITBM30/400/F_ZEST"; 
                    opis = "Napęd UNI-PS typ: [BM30 500] - zestaw";
                    // Drive and base prices come from components looked up by identifier rather
                    // than by property.
                    cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnikaIdentyf("Roger_BM30_500"));
                    sb.AppendLine(string.Format("{0};{1};{2};{3};szt;{4};;;;;;;;", licznik, kod, opis, ilosc, cena.ToString("N2")));

                    //Podstawa
                    kod = "MAKD_PODS_NAPE_PS^^_ROGE_9005M_SZT";
                    opis = "Podstawa napędu ROGER bramy przesuwnej uniwersalnej | Opcje: Kolor:[RAL 9005 Mat]";
                    cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnikaIdentyf("Podstawa_Roger"));
                    sb.AppendLine(string.Format("{0};{1};{2};{3};kpl;{4};;;;;;;;", licznik, kod, opis, ilosc, cena.ToString("N2")));

                    //Listwa
                    kod = "MAK^_LIST_ZEBA_UNIW_0400_SZT";
                    opis = "Listwa zębata [uniwersalna] L-400mm";
                    cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.ListwaZebata));
                    // Rack quantity is pieces per gate times ilosc, so width 4500 and 2 gates give
                    // 26.
                    sb.AppendLine(string.Format("{0};{1};{2};{3};szt;{4};;;;;;;;", licznik, kod, opis, listwa * ilosc, cena.ToString("N2")));

                    kod = "MAKD_ZASL_ZAMK_PS^^_UNI^_" + el.GetKolor1() + el.GetKolor2() + "_SZT";
                    opis = "Zaślepka zamka hakowego bramy przesuwnej " + el.GetKolorOpis();
                    cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.Zaslepka));
                    sb.AppendLine(string.Format("{0};{1};{2};{3};szt;{4};;;;;;;;", licznik, kod, opis, ilosc, cena.ToString("N2")));

                }
            }

            #region automaty do bram rozwiernych
            // Universal double gate whose opening is not manual: a drive row and a mounting-kit
            // row, priced from the drive and mounting components.
            if (el is BramaDwuskrzydlowa && el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny && el.GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) != WartosciWlasciwosciEnum.Reczna)
            {
                kod = "MAKE_AUTO_MARA_COMF_515^";
                opis = "Napęd Marantec do bram rozwiernych Comfort 515-2 868 MHz";
                cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.Naped));
                sb.AppendLine(string.Format("{0};{1};{2};{3};szt;{4};;;;;;;;", licznik, kod, opis, ilosc, cena.ToString("N2")));

                kod = "UAKD_ZEDS_BRAM_TOP^_" + el.GetKolor1() + el.GetKolor2() + "_KPL";
                opis = "Zestaw do bramy uniwersalnej DS TOP | Opcje: " + el.GetKolorOpis();
                cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.Montaz));
                sb.AppendLine(string.Format("{0};{1};{2};{3};szt;{4};;;;;;;;", licznik, kod, opis, ilosc, cena.ToString("N2")));
            }
            #endregion

            #region domofony do slupków
            if (el is SlupStalowy)//slup
            {
                // Post intercom row, written when the property exists and is set to yes. The code
                // variant depends on uniwersalny.
                Wlasciwosc domofon = el.GetWlasciwosc(NazwaWlasciwosciEnum.DomofonACO);
                if (domofon != null && domofon.WartoscWybrana == WartosciWlasciwosciEnum.Tak)
                {
                    if (!uniwersalny)
                    {
                        kod = "MAKE_ACO ^ _DOMO_ZEST_UNIW_PA1P";
                        opis = "Domofon[ACO] Zestaw natynkowy-uniwersalny";
                    }
                    else
                    {
                        kod = "MAKE_ACO^_DOMO_ZEST_UNIW_PA1P";
                        opis = "Domofon [ACO] Zestaw natynkowy-uniwersalny";
                    }
                    cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.DomofonACO));
                    sb.AppendLine(string.Format("{0};{1};{2};{3};szt;{4};;;;;;;;", licznik, kod, opis, ilosc, cena.ToString("N2")));
                }
            }
            #endregion

            return sb;
        }

        /// <summary>
        /// Keeps the elements of the list whose getHash equals the pattern's, in list order. The
        /// pattern itself is kept if it is in the list.
        /// </summary>
        public List<Element> zwrocPodobne(List<Element> listaElementow, Element wzorzec)
        {
            List<Element> ret = new List<Element>();

            string hashWzorzec = getHash(wzorzec);


            foreach (Element element in listaElementow)
            {
                if (getHash(element) == hashWzorzec)
                {
                    ret.Add(element);
                }
            }

            return ret;
        }


        /// <summary>
        /// Key for 'same product': '1_' plus code, '_' and description, all built with the
        /// element's current neighbours, so equal elements in different surroundings can give
        /// different keys.
        /// </summary>
        public string getHash(Element el)
        {
            Element eP = ProjektService.projekt.obrys.GetElementPoprzedniRzedna(el);
            Element eN = ProjektService.projekt.obrys.GetElementNastepnyRzedna(el);

            return "1_" + GetKod(el, eP, eN) + "_" + GetOpis(el, eP, eN);
        }


        /// <summary>
        /// Runs section checks similar to GetStringBuilderAdditionalInfo on a local builder, but
        /// returns only cena. That value is the unit price set by the last matching section, or 0
        /// when none matches; the built rows are not returned. Several sections differ from the row
        /// builder, for example in fixed code parts and unscaled quantities.
        /// </summary>
        public double GetCenaAdditionalInfo(Element el, int ilosc, int licznik = 0)
        {
            StringBuilder sb = new StringBuilder();
            string kod = string.Empty;
            string opis = string.Empty;
            double cena = 0;
            string kolor = el.GetKolor1();


            //lampa LED
            if (el is SlupStalowy && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Daszek) == WartosciWlasciwosciEnum.LED)//slup
            {
                string lampa = string.Empty;
                SlupStalowy sl = el as SlupStalowy;
                string wymSlupek = string.Format("{0}x{1}", sl.GetWymiarA(), sl.GetWymiarB());
                switch (wymSlupek)
                {
                    case "80x80":
                        lampa = "8080";
                        break;
                    case "100x100":
                        lampa = "1010";
                        break;
                    case "120x120":
                        lampa = "1212";
                        break;
                    case "140x140":
                        lampa = "1414";
                        break;
                    default:
                        break;
                }



                string kolorJasnoProcenty = string.Empty;
                string kolorJasnoString = string.Empty;

                var zm = sl.GetWartoscWybrana(NazwaWlasciwosciEnum.KolorLed);
                switch (zm)
                {
                    case WartosciWlasciwosciEnum.Bialy:
                        kolorJasnoProcenty = "W";
                        kolorJasnoString = "Biała";
                        break;
                    case WartosciWlasciwosciEnum.BialoPomaranczowy:
                        kolorJasnoProcenty = "WA";
                        kolorJasnoString = "Biało-pomarańczowa";
                        break;
                    case WartosciWlasciwosciEnum.Pomaranczowy:
                        kolorJasnoProcenty = "A";
                        kolorJasnoString = "Pomarańczowa";
                        break;
                    default:
                        kolorJasnoProcenty = "";
                        break;
                }

                // The code uses '^' for the type position, and the description has no master
                // wording.
                kod = "NAKD_LAMP_LED^_" + lampa + "_" + kolorJasnoProcenty.PadRight(4, '^') + "_" + el.GetKolor1() + el.GetKolor2() + "_SZ";
                opis = "Lampa LED na słupek " + wymSlupek + " | Opcje: Typ:[" + kolorJasnoString + "] " + sl.GetKolorOpis();
                cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.Daszek));
                sb.AppendLine(string.Format("{0};{1};{2};{3};szt.;{4};;;;;;;;", licznik, kod, opis, ilosc, cena.ToString("N2")));
            }

            if (el is Przeslo && el.HasWlasciwosc(NazwaWlasciwosciEnum.UchwytMontazowy))//montaz do uslug montazowych
            {
               
                var montaz = el.GetWartoscWybrana(NazwaWlasciwosciEnum.UchwytMontazowy);
                switch (montaz)
                {
                    case WartosciWlasciwosciEnum.U1:
                        kod = "NAKD_ELEM_MONT_2525_1515_kolor_SZ";
                        opis = "NOF element montażowy stalowy 25x15/15x15 | Opcje: Kolor:[]";
                        break;
                    case WartosciWlasciwosciEnum.U2:
                        kod = "NAKM_ELEM_MONT_2525_1515_kolor_SZ";
                        opis = "NOF element montażowy aluminiowy 25x25/15x15 | Opcje: Kolor:[]";
                        break;
                    case WartosciWlasciwosciEnum.U3:
                        kod = "NAKD_ELEM_MONT_5030_2020_kolor_SZ";
                        opis = "NOF element montażowy stalowy 50x30/20x20 | Opcje: Kolor:[]";
                        break;
                    case WartosciWlasciwosciEnum.U4:
                        kod = "NAKM_ELEM_MONT_3030_2525_kolor_SZ";
                        opis = "NOF element montażowy aluminiowy malachit 30x30/25x25 | Opcje: Kolor:[]";
                        break;
                    case WartosciWlasciwosciEnum.U5:
                        kod = "NAKD_ELEM_MONT_6040_6035_kolor_SZ";
                        opis = "NOF element montażowy stalowy 60x40/60x35 | Opcje: Kolor:[]";
                        break;
                    case WartosciWlasciwosciEnum.U6:
                        // This variant has a single code for this mounting type, whatever the
                        // system and pattern.
                        kod = "NAKD_ELEM_MONT_6020_^^^^_kolor_SZ";
                        opis = "NOF element montażowy stalowy 60x20 | Opcje: Kolor:[]";
                        break;
                    case WartosciWlasciwosciEnum.U7:
                        kod = "NAKD_ELEM_MONT_5035_^^^^_kolor_SZ";
                        opis = "NOF element montażowy stalowy 50x35 | Opcje: Kolor:[]";
                        break;
                    case WartosciWlasciwosciEnum.U8:
                        kod = "UAKM_ELEM_MONT_3535_1515_kolor_SZ";
                        opis = "Element montażowy stalowy 35x35/15x15 | Opcje: Kolor:[]";
                        break;
                    default:
                        break;
                }


                //uzupełnienie kodu i opisu
                kod = kod.Replace("kolor", GetKolor(el.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor)) + GetKolor2(el.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor)));
                opis = opis.Replace("Kolor:[]", "Kolor:[" + PodmianaOpisKolor(el.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor).GetWartoscWybranaForReport(true)) + "]");
                cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.UchwytMontazowy));
                // The mounting row is written with no swap and no zero check.
                int ilMont = (int)el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.UchwytMontazowyIlosc);

                //zapis w csv
                sb.AppendLine(string.Format("{0};{1};{2};{3};{4};{5};{6};;;;;;;", licznik++, kod, opis, ilosc * ilMont, "szt.", cena.ToString("N2"), string.Empty));
            }

            if (el is Przeslo && el.HasWlasciwosc(NazwaWlasciwosciEnum.RodzajPodmurowki) && el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajPodmurowki) != WartosciWlasciwosciEnum.BezPodmurowki)
            {
                var wymiar = el.GetWartoscWybrana(NazwaWlasciwosciEnum.WymiarPodmurowki);
                switch (wymiar)
                {
                    case WartosciWlasciwosciEnum._200x2500x40G:
                        kod = "MAKB_PLYT_COKO_GLAD_2500_0200_0040_SZ";
                        opis = "Płyta cokołowa gładka 0,2X2,50X0,04 P/II | Kod:[10-0-1]";
                        break;
                    case WartosciWlasciwosciEnum._250x2500x40:
                        kod = "MAKB_PLYT_COKO_GLAD_2500_0250_0040_SZ";
                        opis = "Płyta cokołowa gładka 0,25x2,50x0,04 | Kod:[10-0-8]";
                        break;
                    case WartosciWlasciwosciEnum._200x2500x60P:
                        kod = "MAKB_PLYT_COKO_PLUB_2500_0200_0060_SZ";
                        opis = "Płyta cokołowa płukana 0,2x2,50x0,06 oblana\u00A0 9.181.2 | Kod:[10-1-3]";
                        break;
                    case WartosciWlasciwosciEnum._300x2500x60P:
                        kod = "MAKB_PLYT_COKO_PLUB_2500_0300_0060_SZ";
                        opis = "Płyta cokołowa płukana 0,3x2,50x0,06 oblana\u00A0 9.114 | Kod:[10-1-6]";
                        break;
                    case WartosciWlasciwosciEnum._200x2980x60P:
                        kod = "MAKB_PLYT_COKO_PLUB_2980_0200_0060_SZ";
                        opis = "Płyta cokołowa płukana 0,2x2,98x0,06 oblana\u00A0\u00A0 6.105 | Kod:[10-1-4]";
                        break;
                    case WartosciWlasciwosciEnum._300x2980x60:
                        kod = "MAKB_PLYT_COKO_PLUB_2980_0300_0060_SZ";
                        opis = "Płyta cokołowa płukana 0,3x2,98x0,06 oblana\u00A0\u00A0 9.190 | Kod:[10-1-7]";
                        break;
                    case WartosciWlasciwosciEnum._200x2500x40W:
                        kod = "MAKB_PLYT_COKO_WIBR_2500_0200_0040_SZ";
                        opis = "Płyta cokołowa wibroprasowana 0,2x2,50x0,04\u00A0\u00A0 9.401 | Kod:[10-2-1]";
                        break;
                    case WartosciWlasciwosciEnum._250x2480x40:
                        kod = "MAKB_PLYT_COKO_WIBR_2500_0250_0040_SZ";
                        opis = "Płyta cokołowa wibroprasowana 0,25x2,50x0,04\u00A0\u00A0 9.403 | Kod:[10-2-4]";
                        break;
                    case WartosciWlasciwosciEnum._200x2500x40WA:
                        kod = "MAKB_PLYT_COKO_GLAD_2500_020A_0040_SZ";
                        opis = "Płyta cokołowa gładka 0,2X2,50X0,04 | Kod:[10-0-9] kolor:[Antracyt]";
                        break;
                    case WartosciWlasciwosciEnum._250x2500x40WA:
                        kod = "MAKB_PLYT_COKO_GLAD_2500_025A_0040_SZ";
                        opis = "Płyta cokołowa gładka 0,25X2,50X0,04 | Kod:[10-0-9] kolor:[Antracyt]";
                        break;
                    case WartosciWlasciwosciEnum._200x2500x60PE:
                        kod = "MAKB_PLYT_COKO_PELN_2500_0200_0060_SZ";
                        opis = "Płyta cokołowa pełna 0,2X2,50X0,06\u00A0\u00A0 6.111 | Kod:[10-0-3]";
                        break;
                    case WartosciWlasciwosciEnum._300x2500x60PE:
                        kod = "MAKB_PLYT_COKO_PELN_2500_0300_0060_SZ";
                        opis = "Płyta cokołowa pełna 0,3X2,50X0,06\u00A0\u00A0 6.144 | Kod:[10-0-6]";
                        break;
                }


                cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.WymiarPodmurowki));

                // The plate row is appended without the presence check used by the row builder.
                sb.AppendLine(string.Format("{0};{1};{2};{3};{4};{5};{6};;;;;;;", licznik++, kod, opis, ilosc.ToString(), "szt.", cena.ToString("N2"), string.Empty));


                var wymiarYY = el.GetWartoscWybrana(NazwaWlasciwosciEnum.WymiarPodmurowki);
                switch (wymiarYY)
                {
                    case WartosciWlasciwosciEnum._200x2500x40G:
                    case WartosciWlasciwosciEnum._200x2500x40W:
                    case WartosciWlasciwosciEnum._200x2500x40WA:
                        kod = "MAKD_UCHW_STAL_6040_4020_kolor_KPL";
                        opis = "Uchwyt stalowy uniwersalny 40mm h=200 | Opcje: Kolor:[]";
                        break;
                    case WartosciWlasciwosciEnum._200x2500x60G:
                    case WartosciWlasciwosciEnum._200x2500x60P:
                    case WartosciWlasciwosciEnum._200x2980x60G:
                    case WartosciWlasciwosciEnum._200x2980x60P:
                    case WartosciWlasciwosciEnum._200x2500x60PE:
                        kod = "MAKD_UCHW_STAL_6040_6020_kolor_KPL";
                        opis = "Uchwyt stalowy uniwersalny 60mm h=200 | Opcje: Kolor:[]";
                        break;
                    case WartosciWlasciwosciEnum._300x2500x60G:
                    case WartosciWlasciwosciEnum._300x2500x60P:
                    case WartosciWlasciwosciEnum._300x2980x60:
                    case WartosciWlasciwosciEnum._300x2500x60PE:
                        kod = "MAKD_UCHW_STAL_6040_6030_kolor_KPL";
                        opis = "Uchwyt stalowy uniwersalny 60mm h=300 | Opcje: Kolor:[]";
                        break;
                    case WartosciWlasciwosciEnum._250x2480x40:
                    case WartosciWlasciwosciEnum._250x2500x40:
                    case WartosciWlasciwosciEnum._250x2500x40WA:
                        kod = "MAKD_UCHW_STAL_6040_4025_kolor_KPL";
                        opis = "Uchwyt stalowy uniwersalny 40mm h=250 | Opcje: Kolor:[]";
                        break;
                    case WartosciWlasciwosciEnum._500x2480x60:
                        kod = "";
                        opis = "";
                        break;
                    case WartosciWlasciwosciEnum._2030:
                        break;
                    case WartosciWlasciwosciEnum._2160:
                        break;
                    case WartosciWlasciwosciEnum._2230:
                        break;
                    case WartosciWlasciwosciEnum._2360:
                        break;
                    case WartosciWlasciwosciEnum._2430:
                        break;
                    case WartosciWlasciwosciEnum._250x250:
                        break;
                    case WartosciWlasciwosciEnum._2560:
                        break;
                    case WartosciWlasciwosciEnum._25x25_15x15:
                        break;
                }



                //uzupełnienie kodu i opisu
                kod = kod.Replace("kolor", kolor + el.GetKolor2());
                opis = opis.Replace("Kolor:[]", "Kolor:[" + PodmianaOpisKolor(el.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor).GetWartoscWybranaForReport(true)) + "]");
                cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.UchwytDoPlyt));
                sb.AppendLine(string.Format("{0};{1};{2};{3};{4};{5};{6};;;;;;;", licznik++, kod, opis, ilosc.ToString(), "kpl.", cena.ToString("N2"), string.Empty));

            }

            if (el.HasWlasciwosc(NazwaWlasciwosciEnum.Skrzynka) && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Skrzynka) != WartosciWlasciwosciEnum.Brak && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Skrzynka) != WartosciWlasciwosciEnum.Inna)
            {
                var wymiar = el.GetWartoscWybrana(NazwaWlasciwosciEnum.Skrzynka);
                switch (wymiar)
                {
                    case WartosciWlasciwosciEnum.Typ3:
                        kod = "NAKD_SKRZ_LIST_DWUS_TYP3_kolor_SZ";
                        opis = "Skrzynka dwustronna typ 3 do osadzenia w przęśle | Opcje: Kolor:[]";
                        break;
                    case WartosciWlasciwosciEnum.Typ7:
                        kod = "NAKD_SKRZ_LIST_MALA_TYP7_kolor_SZ";
                        opis = "Skrzynka na listy mała typ 7 z uchwytami krótkimi | Opcje: Kolor:[]";
                        break;
                    case WartosciWlasciwosciEnum.Typ8:
                        kod = "NAKD_SKRZ_LIST_DUZA_TYP8_kolor_SZ";
                        opis = "Skrzynka na listy duża typ 8 z uchwytami długimi | Opcje: Kolor:[]";
                        break;
                    default:
                        break;

                }

                //uzupełnienie kodu i opisu
                kod = kod.Replace("kolor", kolor + el.GetKolor2());
                opis = opis.Replace("Kolor:[]", "Kolor:[" + PodmianaOpisKolor(el.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor).GetWartoscWybranaForReport(true)) + "]");
                cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.Skrzynka));

                sb.AppendLine(string.Format("{0};{1};{2};{3};{4};{5};{6};;;;;;;", licznik++, kod, opis, ilosc.ToString(), "szt.", cena.ToString("N2"), string.Empty));
            }

            // Any closer other than none enters here. Values other than the two named ones leave
            // kod and opis unchanged but still set cena.
            if (el is Furtka && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Samozamykacz) != WartosciWlasciwosciEnum.Brak)
            {
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Samozamykacz) == WartosciWlasciwosciEnum.Mammoth)
                {
                    kod = "SAMOZAMYKACZ LOCINOX MAMMOTH ZILV";
                    opis = "Samozamykacz Locinox MAMMOTH180 RAL ZILV";
                }
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Samozamykacz) == WartosciWlasciwosciEnum.Tiger)
                {
                    kod = "SAMOZAMYKACZ LOCINOX TIGER ZILV";
                    opis = "Samozamykacz Locinox TIGER ZILV";
                }

                cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.Samozamykacz));
                sb.AppendLine(string.Format("{0};{1};{2};{3};{4};{5};{6};;;;;;;", licznik++, kod, opis, ilosc.ToString(), "szt.", cena.ToString("N2"), string.Empty));
            }

            if (el is BramaPrzesuwna || el is BramaDwuskrzydlowa)
            {
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.FotokomorkiRodzaj) != WartosciWlasciwosciEnum.Brak)
                {
                    if (el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.FotokomorkiIlosc) > 0)
                    {
                        if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.FotokomorkiRodzaj) == WartosciWlasciwosciEnum.Bezprzewodowe)
                        {
                            kod = "MAKE_FOTO_BEZP_FAAC_XP^^_20WD";
                            opis = "Fotokomórka bezprzewodowa FAAC XP 20W_D z regulacją oka+bateria";
                        }
                        if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.FotokomorkiRodzaj) == WartosciWlasciwosciEnum.Przewodowe)
                        {
                            kod = "MAKE_FOTO_PRZE_FAAC_XP20";
                            opis = "Fotokomórka przewodowa FAAC XP 20 D z regulacją oka";
                        }

                        cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.FotokomorkiIlosc));
                        // The photocell quantity is the count itself, not scaled by ilosc.
                        sb.AppendLine(string.Format("{0};{1};{2};{3};{4};{5};{6};;;;;;;", licznik++, kod, opis, el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.FotokomorkiIlosc), "szt.", cena.ToString("N2"), string.Empty));
                    }
                }
            }


            //blachy maskujace
            if (el is CenterBox && el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.BlachaMaskujaca) > 0)
            {
                var v = (el as CenterBox).GetWysokosciBlach();

                foreach (KeyValuePair<string, double> tempBlacha in v.Where(b => b.Value > 0))
                {
                    // The depth part is always '0400' here, with no separate case for PaxBox.
                    kod = "NAKD_BLMA_" + tempBlacha.Value.ToString().PadLeft(4, '0') + "_0400_" + kolor + el.GetKolor2() + "_^^^";
                    opis = string.Format("Blachy maskujące H={0} | Opcje: Kolor:[{1}]", tempBlacha.Value, PodmianaOpisKolor(el.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor).GetWartoscWybranaForReport(true)));
                    cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.BlachaMaskujaca)) * (tempBlacha.Value / 100);
                    sb.AppendLine(string.Format("{0};{1};{2};{3};kpl.;{4};;;;;;;;", licznik++, kod, opis, ilosc, cena.ToString("N2")));
                }
            }


            //moduł domofonowy
            if (el is CenterBox && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Domofon) != WartosciWlasciwosciEnum.Brak && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Domofon) != WartosciWlasciwosciEnum.ZestawKlienta)
            {
                var wym2 = el.GetWartoscWybrana(NazwaWlasciwosciEnum.Domofon);
                switch (wym2)
                {
                    case WartosciWlasciwosciEnum.ZestawBrazowy:
                        if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Panel) == WartosciWlasciwosciEnum.JedenPrzycisk)
                        {
                            kod = "MAUE_ACO^_DOMO_ZEST_BRAZ_PA1P";
                            opis = "Domofon [ACO] Zestaw [Brązowy] Panel [1 Przycisk]";
                        }
                        else if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Panel) == WartosciWlasciwosciEnum.DwaPrzyciski)
                        {
                            kod = kod = "MAUE_ACO^_DOMO_ZEST_BRAZ_PA2P";
                            opis = opis = "Domofon [ACO] Zestaw [Brązowy] Panel [2 Przyciski]";
                        }
                        break;
                    case WartosciWlasciwosciEnum.ZestawSrebrny:
                        if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Panel) == WartosciWlasciwosciEnum.JedenPrzycisk)
                        {
                            kod = kod = "MAUE_ACO^_VIDE_ZEST_SREB_PA1P";
                            opis = "Videodomofon [ACO] Zestaw [Srebrny] Panel [1 Przycisk]";
                        }
                        else if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Panel) == WartosciWlasciwosciEnum.DwaPrzyciski)
                        {
                            kod = kod = "MAUE_ACO^_VIDE_ZEST_SREB_PA2P";
                            opis = "Videodomofon [ACO] Zestaw [Srebrny] Panel [2 Przyciski]";
                        }
                        break;
                    case WartosciWlasciwosciEnum.ZestawZloty:
                        if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Panel) == WartosciWlasciwosciEnum.JedenPrzycisk)
                        {
                            kod = "MAUE_ACO^_VIDE_ZEST_ZLOT_PA1P";
                            opis = "Videodomofon [ACO] Zestaw [Złoty] Panel [1 Przycisk]";
                        }
                        else if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Panel) == WartosciWlasciwosciEnum.DwaPrzyciski)
                        {
                            kod = "MAUE_ACO^_VIDE_ZEST_ZLOT_PA2P";
                            opis = "Videodomofon [ACO] Zestaw [Złoty] Panel [2 Przyciski]";
                        }
                        break;
                    default:
                        break;
                }



                string odbiornik = string.Empty;
                string odbiornikkt = string.Empty;
                string nazwaZestawu = string.Empty;
                string panelOpis = string.Empty;
                string panel = string.Empty;
                string modelOdbiornik = string.Empty;
                string idOdbiornik = string.Empty;
                string opisOdbiornik = string.Empty;


                var odbiornikTyp = el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOdbiornika);
                switch (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Panel))
                {
                    case WartosciWlasciwosciEnum.JedenPrzycisk:
                        panel = "P^1P";
                        panelOpis = "1 przycisk";
                        break;
                    case WartosciWlasciwosciEnum.DwaPrzyciski:
                        panel = "P^2P";
                        panelOpis = "2 przyciski";
                        break;
                    case WartosciWlasciwosciEnum.SzyfratorJedenPrzycisk:
                        panel = "PS1P";
                        panelOpis = "szyfrator, 1 przycisk";
                        break;
                    case WartosciWlasciwosciEnum.SzyfratorDwaPrzyciski:
                        panel = "PS2P";
                        panelOpis = "szyfrator, 2 przyciski";
                        break;
                    default:
                        break;
                }

                switch (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Domofon))
                {
                    case WartosciWlasciwosciEnum.ZestawBrazowy:
                        odbiornikkt = "BRAZ";
                        nazwaZestawu = "BRĄZOWY";
                        odbiornik = "DOMO";
                        modelOdbiornik = "Domofon";
                        if (odbiornikTyp == WartosciWlasciwosciEnum.OdbiornikBezsluchawkowy)
                        {
                            idOdbiornik = "UP80";
                            opisOdbiornik = "odbiornik Unifon UP800";
                        }                            
                        else if (odbiornikTyp == WartosciWlasciwosciEnum.OdbiornikSluchawkowy)
                        {
                            idOdbiornik = "UPG2";
                            opisOdbiornik = "odbiornik słuchawkowy INS-UP G2";
                        }

                        break;
                    case WartosciWlasciwosciEnum.ZestawSrebrny:
                        odbiornikkt = "SREB";
                        nazwaZestawu = "SREBRNY";
                        odbiornik = "VIDE";
                        modelOdbiornik = "Wideodomofon";
                        if (odbiornikTyp == WartosciWlasciwosciEnum.WideomonitorBezsluchawkowy3_5)
                        {
                            idOdbiornik = "MP80";
                            opisOdbiornik = "videomonitor MP800";
                        }                            
                        else if (odbiornikTyp == WartosciWlasciwosciEnum.WideomonitorSluchawkowy4_0)
                        {
                            idOdbiornik = "MPR4";
                            opisOdbiornik = "videomonitor INS-MPR4";
                        }
                        break;
                    case WartosciWlasciwosciEnum.ZestawZloty:
                        odbiornikkt = "ZŁOT";
                        nazwaZestawu = "ZŁOTY";
                        odbiornik = "VIDE";
                        modelOdbiornik = "Wideodomofon";
                        if (odbiornikTyp == WartosciWlasciwosciEnum.WideomonitorCzarny7_0)
                        {
                            idOdbiornik = "MP7C";
                            opisOdbiornik = "videomonitor czarny INS- MP7";
                        }                            
                        else if (odbiornikTyp == WartosciWlasciwosciEnum.WideomonitorBialy7_0)
                        {
                            idOdbiornik = "MP7B";
                            opisOdbiornik = "videomonitor biały INS- MP7";
                        }
                        break;
                    default:
                        break;
                }




                string id = "MAUE_ACO^_" + odbiornik + "_ZEST_" + odbiornikkt + "_" + panel + "_" + idOdbiornik + "_ZEST";
                string opisZestawu = modelOdbiornik + " ACO ZESTAW " + nazwaZestawu + " /  Panel [" + panelOpis + "] / " + opisOdbiornik;


                // cena here is the intercom component, which replaces any earlier value.
                cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.Domofon));
                sb.AppendLine(string.Format("{0};{1};{2};{3};szt.;{4};;;;;;;;", licznik, id, opisZestawu, ilosc, cena.ToString("N2")));
            }


            if (el is CenterBox && el.GetWartoscWybrana(NazwaWlasciwosciEnum.CentralaSterujaca) == WartosciWlasciwosciEnum.Tak)
            {
                kod = "NAKE_CENT_STER_CENT";
                opis = "Centrala Sterująca";
                cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.CentralaSterujaca));
                sb.AppendLine(string.Format("{0};{1};{2};{3};szt.;{4};;;;;;;;", licznik, kod, opis, ilosc, cena.ToString("N2")));
            }


            if (el is CenterBox && el.GetWlasciwosc(NazwaWlasciwosciEnum.Zasilacz) != null)
            {
                var zasil = el.GetWartoscWybrana(NazwaWlasciwosciEnum.Zasilacz);
                kod = string.Empty;

                switch (zasil)
                {
                    case WartosciWlasciwosciEnum.Zasilacz60LPV:
                        kod = "NAKE_ZASI_LAMP_LED^_6024_SZ";
                        opis = "Zasilacz LPV-60-24, 60W, IP67";
                        break;
                    case WartosciWlasciwosciEnum.Zasilacz35LPV:
                        kod = "NAKE_ZASI_LAMP_LED^_3524_SZ";
                        opis = "Zasilacz LPV-35-24, 36W, IP67";
                        break;
                    case WartosciWlasciwosciEnum.Zasilacz100LPV:
                        kod = "NAKE_ZASI_LAMP_LED^_1024_SZ";
                        opis = "Zasilacz LPV-100-24, 100W, IP67";
                        break;
                    case WartosciWlasciwosciEnum.Zasilacz150LPV:
                        kod = "NAKE_ZASI_LAMP_LED^_1524_SZ";
                        opis = "Zasilacz LPV-150-24, 150W, IP67";
                        break;
                    default:
                        break;
                }

                if (kod != string.Empty)
                {
                    cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.Zasilacz));
                    sb.AppendLine(string.Format("{0};{1};{2};1;szt.;{3};;;;;;;;", licznik, kod, opis, cena.ToString("N2")));
                }
            }


            if (el is CenterBox && el.GetWlasciwosc(NazwaWlasciwosciEnum.SterownikLED) != null)
            {
                var sterownik = el.GetWartoscWybrana(NazwaWlasciwosciEnum.SterownikLED);
                kod = string.Empty;

                switch (sterownik)
                {
                    case WartosciWlasciwosciEnum.Wlightbox:
                        kod = "NAKE_BLEB_MODU_WIFI_WLIG_BOXS_SZ";
                        opis = "Moduł Blebox WiFi wLightBoxS";
                        break;
                    case WartosciWlasciwosciEnum.WylZmierzchowyTwilightSwitch:
                        kod = "NAKE_BLEB_WYŁĄ_ZMIER_TWILI_SWITCH_SZT";
                        opis = "Wyłącznik zmierzchowy Blebox TwilightSwitch";
                        break;
                    default:
                        break;
                }

                if (kod != string.Empty)
                {
                    cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.SterownikLED));
                    sb.AppendLine(string.Format("{0};{1};{2};1;szt.;{3};;;;;;;;", licznik, kod, opis, cena.ToString("N2")));
                }

            }


            if (el is BramaDwuskrzydlowa || el is BramaPrzesuwna)
            {
                if (el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.PilotyDodatkoweIlosc) > 0)
                {
                    // One transmitter code is used for every drive, and the quantity is the remote
                    // count alone.
                    kod = "MAKE_NADA_2KAN_MARA_392";
                    opis = "Nadajnik mini 2-kanałowy 392 868,3 MHz Marantec";
                    cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.PilotyDodatkoweIlosc));
                    int ile = (int)el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.PilotyDodatkoweIlosc);
                    sb.AppendLine(string.Format("{0};{1};{2};{3};szt;{4};;;;;;;;", licznik, kod, opis, ile, cena.ToString("N2")));
                }
            }


            if (el is Furtka && el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny && el.GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) == WartosciWlasciwosciEnum.Elektrozaczep)
            {
                // The left code is chosen for LPO or PUL, and cena comes from the drive component.
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.LPO || el.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.PUL)
                {
                    kod = "MAKD_ZDEL_GNS^_LEWY_" + el.GetKolor1() + el.GetKolor2() + "_002";
                    opis = "Zderzak z elektrozaczepem | Opcje: Zamek:[GNS][Pochwyty nieruchome] Kierunek:[Prawy] Kolor:[" + el.GetKolorOpis() + "]";
                }
                else
                {
                    kod = "MAKD_ZDEL_GNS^_PRAW_" + el.GetKolor1() + el.GetKolor2() + "_002";
                    opis = "Zderzak z elektrozaczepem | Opcje: Zamek:[GNS][Pochwyty nieruchome] Kierunek:[Prawy] Kolor:[" + el.GetKolorOpis() + "]";
                }
                cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.Naped));
                sb.AppendLine(string.Format("{0};{1};{2};1;szt;{3};;;;;;;;", licznik, kod, opis, cena.ToString("N2")));
            }


            // Only side-approach universal sliding gates enter. The angle-bar row's quantity is
            // the rack piece count.
            if (el is BramaPrzesuwna && el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Najazd) == WartosciWlasciwosciEnum.NajazdBoczny)
            {
                int listwa = 0;
                if (el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc) == 4000)
                {
                    listwa = 11;
                }
                else if (el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc) == 4500)
                {
                    listwa = 13;
                }

                kod = "UAKD_ZEPS_BRAM_KĄT^_9005M_KPL";
                opis = "Zestaw kątowników do bramy uniwersalnej PS | Opcje: Najazd:[Najazd boczny] Kolor:[RAL 9005 Mat]";
                cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.Katownik));
                sb.AppendLine(string.Format("{0};{1};{2};{3};szt;{4};;;;;;;;", licznik, kod, opis, listwa, cena.ToString("N2")));

                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) != WartosciWlasciwosciEnum.Reczna)
                {
                    //Napęd
                    kod = "MAKE_AUTO_GENI_500^ZEST";
                    opis = "Napęd UNI-PS typ: [GENIUS 500] - zestaw";
                    cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.Naped));
                    sb.AppendLine(string.Format("{0};{1};{2};{3};szt;{4};;;;;;;;", licznik, kod, opis, ilosc, cena.ToString("N2")));

                    //Podstawa
                    kod = "MAKD_PODS_NAPE_PS^^_GENI_9005M_SZT";
                    opis = "Podstawa napędu ROGER bramy przesuwnej uniwersalnej Kolor: [RAL 9005 Mat]";
                    cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.Naped));
                    sb.AppendLine(string.Format("{0};{1};{2};{3};kpl;{4};;;;;;;;", licznik, kod, opis, ilosc, cena.ToString("N2")));

                    //Listwa
                    kod = "MAK^_LIST_ZEBA_UNIW_0400_SZT";
                    opis = "Listwa zębata [uniwersalna] L-400mm Do bramy L = 4000 - 11 szt Do bramy L = 4500 - 13 szt";
                    cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.ListwaZebata));
                    sb.AppendLine(string.Format("{0};{1};{2};{3};szt;{4};;;;;;;;", licznik, kod, opis, ilosc, cena.ToString("N2")));

                    kod = "MAKD_ZASL_ZAMK_PS^^_UNI^_" + el.GetKolor1() + el.GetKolor2() + "_SZT";
                    opis = "Zaślepka zamka hakowego bramy przesuwnej Kolor:[" + el.GetKolorOpis() + "]";
                    cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.Zaslepka));
                    sb.AppendLine(string.Format("{0};{1};{2};{3};szt;{4};;;;;;;;", licznik, kod, opis, ilosc, cena.ToString("N2")));

                }

            }


            if (el is BramaDwuskrzydlowa && el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny && el.GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) != WartosciWlasciwosciEnum.Reczna)
            {
                // The drive code carries the colour parts here.
                kod = "MAKE_AUTO_MARA_COMF_515^" + el.GetKolor1() + el.GetKolor2() + "_KPL";
                opis = "Napęd Marantec do bram rozwiernych Comfort 515-2 868 MHz";
                cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.Naped));
                sb.AppendLine(string.Format("{0};{1};{2};{3};szt;{4};;;;;;;;", licznik, kod, opis, ilosc, cena.ToString("N2")));

                kod = "UAKD_ZEDS_BRAM_TOP ^ _" + el.GetKolor1() + el.GetKolor2() + "_KPL";
                opis = "Zestaw do bramy uniwersalnej DS TOP | Opcje: Kolor:[" + el.GetKolorOpis() + "]";
                cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.Montaz));
                sb.AppendLine(string.Format("{0};{1};{2};{3};szt;{4};;;;;;;;", licznik, kod, opis, ilosc, cena.ToString("N2")));
            }


            if (el is SlupStalowy)//slup
            {
                Wlasciwosc domofon = el.GetWlasciwosc(NazwaWlasciwosciEnum.DomofonACO);
                if (domofon != null && domofon.WartoscWybrana == WartosciWlasciwosciEnum.Tak)
                {
                    kod = "MAKE_ACO ^ _DOMO_ZEST_UNIW_PA1P";
                    opis = "Domofon[ACO] Zestaw natynkowy-uniwersalny";
                    cena = el.cena.GetCenaPoKursie(el.cena.GetCenaSkladnika(NazwaWlasciwosciEnum.DomofonACO));
                    sb.AppendLine(string.Format("{0};{1};{2};1;szt;{3};;;;;;;;", licznik, kod, opis, cena.ToString("N2")));
                }
            }
            
            // Returns cena from the last section that set it.
            return cena;
        }

        #region additional info
        /// <summary>
        /// Short colour code, padded to four characters with '^'. Ocynk gives 'ZN^^'. For RAL
        /// values the first run of digits in the enum name is used, so RAL7016MAT gives '7016'. A
        /// colour outside the list gives '^^^^'. WartoscWybrana is read directly, so a null wl
        /// throws.
        /// </summary>
        private string GetKolor(Wlasciwosc wl)
        {
            string ret = string.Empty;

            var v = wl.WartoscWybrana;
            switch (v)
            {
                case WartosciWlasciwosciEnum.Ocynk:
                    ret = "ZN";
                    break;
                case WartosciWlasciwosciEnum.ModernBrown:
                    ret = "MB";
                    break;
                case WartosciWlasciwosciEnum.Antracyt:
                    ret = "AN";
                    break;
                case WartosciWlasciwosciEnum.AntracytVS:
                    ret = "ANVS";
                    break;
                case WartosciWlasciwosciEnum.AntracytDB:
                    ret = "ANDB";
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
                case WartosciWlasciwosciEnum.RAL9005STRUKTURA:
                case WartosciWlasciwosciEnum.RAL9006POLYSK:
                case WartosciWlasciwosciEnum.RAL9010MAT:
                case WartosciWlasciwosciEnum.RAL9010POLYSK:
                case WartosciWlasciwosciEnum.RAL9011SM:
                    // Regex \d+ returns the first run of digits in the value's name.
                    ret = System.Text.RegularExpressions.Regex.Match(v.ToString(), @"\d+").Value;
                    break;


                default:
                    break;
            }


            return ret.PadRight(4, '^');
        }

        /// <summary>
        /// Finish letter: 'M' for the MAT values, 'P' for the POLYSK values, 'S' for STRUKTURA and
        /// '^' for RAL9011SM. ModernBrown, RAL9005VS and any unlisted value stay empty. PadLeft(1,
        /// '^') turns an empty result into '^' and leaves one-letter results as they are.
        /// </summary>
        private string GetKolor2(Wlasciwosc wl)
        {
            string ret = string.Empty;

            var v = wl.WartoscWybrana;
            switch (v)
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
                    ret = "M";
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
                    ret = "P";
                    break;
                case WartosciWlasciwosciEnum.RAL7016STRUKTURA:
                case WartosciWlasciwosciEnum.RAL9005STRUKTURA:                    
                    ret = "S";
                    break;
                case WartosciWlasciwosciEnum.RAL9011SM:                    
                    ret = "^";
                    break;
                case WartosciWlasciwosciEnum.ModernBrown:
                    break;
                case WartosciWlasciwosciEnum.RAL9005VS:
                    break;
            }


            return ret.PadLeft(1, '^');
        }
        
        /// <summary>
        /// Adjusts a colour name for descriptions. Any name containing 'METALICZNA' in any case
        /// becomes a fixed text. Otherwise only the first of POŁYSK, MAT or STRUKTURA found is put
        /// in title case, so 'RAL 7016 MAT' becomes 'RAL 7016 Mat'. A null name throws on ToUpper.
        /// </summary>
        private string PodmianaOpisKolor(string kolor)
        {
            if (kolor.ToUpper().Contains("METALICZNA"))
            {
                kolor = "RAL 9011 SM 401165";
            }
            else if (kolor.Contains("POŁYSK"))
            {
                kolor = kolor.Replace("POŁYSK", "Połysk");
            }
            else if (kolor.Contains("MAT"))
            {
                kolor = kolor.Replace("MAT", "Mat");
            }
            else if (kolor.Contains("STRUKTURA"))
            {
                kolor = kolor.Replace("STRUKTURA", "Struktura");
            }



            return kolor;
        }
        #endregion
        /// <summary>
        /// Builds an accessory line, or an empty string for a user accessory. The code and description come
        /// from the defaults of segment "A", so a project without that segment throws here. When
        /// prices are held gross, VAT is removed so the file shows net prices.
        /// </summary>
        public string GetLineForAkcesorium(Akcesorium ak, int licznik)
        {
            if (ak.Nazwa == NazwaAkcesoriumEnum.AkcesoriumUzytkownika)
                return string.Empty;

            // The quantity is written as given, so it must be an integer string for the merge in
            // WriteSb2Csv. The unit's trailing dot is removed when the chunk is parsed.
            return string.Format("{0};{1};{2};{3};{4};{5};{6};;;;;;;",
                licznik.ToString(),
                ak.GetKodForZamowienie(ProjektService.projekt.obrys["A"].wlasciwosciDomyslne),
                ak.GetOpisForZamowienie2(ProjektService.projekt.obrys.GetWlasciwosciDomyslneOdcinka("A")),
                ak.Ilosc,
                GetJednostkaMiaryForAkcesorium(ak),
                ProjectClasses.ProjektService.pricesService.CzyCenaJakoBrutto ? ak.CenaPoKursie.RemoveVat(ProjectClasses.ProjektService.projekt.pricesGlobal.vat).ToString("N2") : ak.CenaPoKursie.ToString("N2"),
                string.Empty);
        }

        /// <summary>
        /// The four plate-holder accessories are counted in sets ('kpl.'); everything else is
        /// counted in pieces.
        /// </summary>
        string GetJednostkaMiaryForAkcesorium(Akcesorium ak)
        {
            string ret = "szt.";

            if(ak.Nazwa == NazwaAkcesoriumEnum.UchwytyDoPlyty40x200x35 || ak.Nazwa == NazwaAkcesoriumEnum.UchwytyDoPlyty40x250x35 ||
               ak.Nazwa == NazwaAkcesoriumEnum.UchwytyDoPlyty60x200x35 || ak.Nazwa == NazwaAkcesoriumEnum.UchwytyDoPlyty60x300x35)
            {
                ret = "kpl.";
            }

            return ret;
        }

        /// <summary>
        /// Number of packages for the packaging service row. It is 0 unless the outline has
        /// segments and at least one element has WersjaPosesja set. If the fence has horizontal
        /// panels and any horizontal element's pattern is not Turkus, the count is 1 + value/20000.
        /// Otherwise, and for vertical panels, it is 1 + value/12000; both results are truncated.
        /// Other projects get 0.
        /// </summary>
        public int ObliczLiczbePakowan()
        {
            int result = 0;

            Cena cena = new Cena(ApplicationSettings.waluta, ApplicationSettings.kursWalutowy);
            // The order value is the project's total after currency conversion, so the divisors
            // below apply to the converted amount.
            double wartoscZamowienia = cena.GetCenaPoKursie(ProjektService.projekt.pricesGlobal.GetWartoscCalkowita());
            PricesService pricesService = new PricesService();

            result = 0;
            if (ProjektService.projekt.obrys.odcinki.Count != 0)
            {
                // Packaging applies only when some element has WersjaPosesja set.
                if (ProjektService.projekt.obrys.odcinki.SelectMany(elementy => elementy.elementy).Any(x => x.WersjaPosesja))                
                {
                    // Looks across all elements for any RodzajOgrodzenia property with the
                    // horizontal-panel value. The next query does the same for the vertical-panel
                    // value.
                    IEnumerable<Wlasciwosc> ilew = ProjektService.projekt.obrys.odcinki.SelectMany(elementy => elementy.elementy)
                        .SelectMany(x => x.ListaWlasciwosci)
                        .Where(y => y.NazwaAplikacyjna == NazwaWlasciwosciEnum.RodzajOgrodzenia)
                        .Where(z => z.WartoscWybrana == WartosciWlasciwosciEnum.NOFpoziome);

                    IEnumerable<Wlasciwosc> ilewPionowe = ProjektService.projekt.obrys.odcinki.SelectMany(elementy => elementy.elementy)
                        .SelectMany(x => x.ListaWlasciwosci)
                        .Where(y => y.NazwaAplikacyjna == NazwaWlasciwosciEnum.RodzajOgrodzenia)
                        .Where(z => z.WartoscWybrana == WartosciWlasciwosciEnum.NOFpionowe);

                    if (ilew.Any())
                    {
                        // Checks each element's fence type and pattern. Any horizontal element
                        // whose pattern is not Turkus selects the larger divisor.
                        if (ProjektService.projekt.obrys.odcinki.SelectMany(elementy => elementy.elementy)
                            .Select(e => new { Rodzaj = e.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia), Wzor = e.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) })
                            .Any(a => a.Rodzaj == WartosciWlasciwosciEnum.NOFpoziome && !(a.Wzor == WartosciWlasciwosciEnum.Turkus)))
                        {
                            // For a value of 30000: 1 + 1.5 = 2.5, truncated to 2.
                            result = (int)(1 + wartoscZamowienia / 20000);//pakowanie standardowe
                        }
                        else
                        {
                            // For a value of 30000: 1 + 2.5 = 3.5, truncated to 3. Any value below
                            // 12000 gives 1.
                            result = (int)(1 + wartoscZamowienia / 12000);//pakowanie standardowe
                        }
                    }
                    else if (ilewPionowe.Any())//odcinki z panelem pionowym
                    {
                        // Vertical panels use the same divisor as the Turkus case.
                        result = (int)(1 + wartoscZamowienia / 12000);//pakowanie standardowe
                    }
                    else
                    {
                        result = 0;
                    }
                }
            }

            return result;
        }
    }
}
