/*
 * Keeps a most-recently-used list of up to 40 project files in the current user's registry and
 * mirrors it into the shared static DataTable dtNaglowki. AddRecentFile and RemoveMRU each read
 * the whole list back, edit it in memory, rewrite the entire LastFile tree through SaveMRU and
 * then refill dtNaglowki, so the registry and the table end in the same order. Entry i is stored
 * as value LastFile{i} under LastFile, with its other fields in subkey
 * LastFile\InformacjeDodatkowe\LastFile{i}. The remaining public getters read paths straight from
 * the registry and keep only files that still exist on disk.
 */
using TelmeRo.ProjectClasses.Podstawowe;
using TelmeRo.SystemExtension;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace TelmeRo.RegistryClasses
{
    public class RegistryFileService : RegistryService
    {
        #region Fields

        static readonly string subKeyNameLastFile = "LastFile";
        /// <summary>
        /// Nested under LastFile, so deleting the LastFile tree in SaveMRU also removes every
        /// detail subkey.
        /// </summary>
        static readonly string subKeyPathInformacjeDodatkowe = subKeyNameLastFile + "\\InformacjeDodatkowe";
        static readonly string valueNameAdresInwestycji = "AdresInwestycji";
        static readonly string valueNameAdres = "Adres";
        static readonly string valueNameNazwa = "Nazwa";
        static readonly string valueNameData = "Data";
        static readonly string valueNameNazwaProjektu = "NazwaProjektu";
        /// <summary>
        /// Cap used when trimming in AddRecentFile and when filling the table; the path getters
        /// further down probe indices 0 through 40, one more than this.
        /// </summary>
        static readonly int maxNumberOfFiles = 40;

        /// <summary>
        /// Its initial value has no columns, so the first WypelnijDtNaglowki call builds them;
        /// later calls keep the schema and only replace the rows.
        /// </summary>
        public static DataTable dtNaglowki = new DataTable();

        #endregion

        /// <summary>
        /// Moves or adds path to the front of the stored list, taking the remaining fields from
        /// daneInwestycji, the edit date from plikInfo and the project name as given, then saves
        /// and refreshes the table.
        /// </summary>
        public static void AddRecentFile(string path, DaneInwestycji daneInwestycji, PlikInfo plikInfo, string projektNazwa)
        {
            List<LastUsedFileInfo> listMRU = GetListaOstatnichPlikowZrejestru();
            // The comparison is exact and case-sensitive, so the same file stored with different
            // letter case stays as two entries.
            if (listMRU.Any(i => i.Sciezka == path))
            {
                listMRU.RemoveAll(p => p.Sciezka == path);
            }

            LastUsedFileInfo mru = new LastUsedFileInfo
            {
                Sciezka = path,
                Adres = daneInwestycji.Adres,
                AdresInwestycji = daneInwestycji.AdresInwestycji,
                Data = plikInfo.dataEdycji,
                Nazwa = daneInwestycji.Nazwa,
                NazwaProjektu = projektNazwa
            };

            // The new entry goes first and trimming drops the oldest: with 40 stored entries plus
            // 1 new one the list has 41, and Take keeps indices 0 to 39.
            listMRU.Insert(0, mru);
            listMRU = listMRU.Take(maxNumberOfFiles).ToList();

            // Saving and refilling both use this in-memory list, so the table matches what was
            // just written without a second registry read.
            SaveMRU(listMRU);
            WypelnijDtNaglowki(listMRU);
        }

        #region SaveMethods

        /// <summary>
        /// Rewrites the whole list so that entry i lands at index i, keeping the numbering
        /// contiguous for the reader.
        /// </summary>
        private static void SaveMRU(List<LastUsedFileInfo> listaMRU)
        {
            // usuniecie lastFile
            DeleteSubKeyTree(subKeyNameLastFile);

            // Deleting first matters: saving 5 entries over 8 old ones would otherwise leave
            // LastFile5 to LastFile7 behind, and the reader would count and load all 8.
            for (int i = 0; i < listaMRU.Count; i++)
            {
                // The path goes directly under LastFile, and the details for the same index go
                // into their own subkey; nulls are written as empty strings so every value is a
                // string.
                SaveValue(subKeyNameLastFile, subKeyNameLastFile + i, listaMRU[i].Sciezka);

                SaveValue(subKeyPathInformacjeDodatkowe + "\\" + subKeyNameLastFile + i, valueNameAdresInwestycji, listaMRU[i].AdresInwestycji ?? "");
                SaveValue(subKeyPathInformacjeDodatkowe + "\\" + subKeyNameLastFile + i, valueNameNazwa, listaMRU[i].Nazwa ?? "");
                SaveValue(subKeyPathInformacjeDodatkowe + "\\" + subKeyNameLastFile + i, valueNameAdres, listaMRU[i].Adres ?? "");
                // The date is written with the current culture's ToString and parsed back with
                // DateTime.TryParse, so a culture change between runs can leave the date unreadable (read as null).
                SaveValue(subKeyPathInformacjeDodatkowe + "\\" + subKeyNameLastFile + i, valueNameData, listaMRU[i].Data != null ? listaMRU[i].Data.ToString() : "");
                SaveValue(subKeyPathInformacjeDodatkowe + "\\" + subKeyNameLastFile + i, valueNameNazwaProjektu, listaMRU[i].NazwaProjektu ?? "");
            }
        }

        #endregion

        #region GetMethods

        /// <summary>
        /// Rebuilds the list in stored order, most recent first, from the values written by
        /// SaveMRU.
        /// </summary>
        private static List<LastUsedFileInfo> GetListaOstatnichPlikowZrejestru()
        {
            // The loop bound re-reads the value count of LastFile on each pass; only values
            // directly on LastFile count, not the InformacjeDodatkowe subkey, and indices 0 to
            // count-1 are read.
            List<LastUsedFileInfo> mru = new List<LastUsedFileInfo>();

            // odczyt z rejestru ostatniego oraz wszystkie pliki
            for (int i = 0; i < GetValueCountForSubKey(subKeyNameLastFile); i++)
            {
                LastUsedFileInfo fileStats = new LastUsedFileInfo();
                string stats = GetStringValue(subKeyNameLastFile, subKeyNameLastFile + i); //odczyt sciezki
                // An index with no stored path is skipped together with its details, so the result
                // can be shorter than the value count.
                if (!string.IsNullOrEmpty(stats))
                {
                    fileStats.Sciezka = stats;

                    fileStats.AdresInwestycji = GetStringValue(subKeyPathInformacjeDodatkowe + "\\" + subKeyNameLastFile + i, valueNameAdresInwestycji);
                    fileStats.Adres = GetStringValue(subKeyPathInformacjeDodatkowe + "\\" + subKeyNameLastFile + i, valueNameAdres);
                    var data = GetStringValue(subKeyPathInformacjeDodatkowe + "\\" + subKeyNameLastFile + i, valueNameData);
                    DateTime parsedData;
                    // An empty or unparseable date becomes null instead of stopping the load.
                    if (!string.IsNullOrEmpty(data) && DateTime.TryParse(data, out parsedData))
                    {
                        fileStats.Data = parsedData;
                    }
                    else
                    {
                        fileStats.Data = null;
                    }
                    fileStats.Nazwa = GetStringValue(subKeyPathInformacjeDodatkowe + "\\" + subKeyNameLastFile + i, valueNameNazwa);
                    fileStats.NazwaProjektu = GetStringValue(subKeyPathInformacjeDodatkowe + "\\" + subKeyNameLastFile + i, valueNameNazwaProjektu);

                    mru.Add(fileStats);
                }
            }
            return mru;
        }
        #endregion
        /// <summary>
        /// The column order must match the argument order of Rows.Add in WypelnijDtNaglowki; only
        /// data is typed, as a DateTime column that allows DBNull.
        /// </summary>
        private static void MakeDtNaglowki()
        {
            dtNaglowki = new System.Data.DataTable();
            dtNaglowki.Columns.Add("sciezka");
            dtNaglowki.Columns.Add("plik");
            dtNaglowki.Columns.Add("nazwa");
            dtNaglowki.Columns.Add("adres");
            dtNaglowki.Columns.Add("adresInwestycji");
            dtNaglowki.Columns.Add("data", typeof(DateTime));
            dtNaglowki.Columns["data"].AllowDBNull = true;
        }
        /// <summary>
        /// Reloads the table from the registry without changing the stored list.
        /// </summary>
        public static void WypelnijDtNaglowki()
        {
            WypelnijDtNaglowki(GetListaOstatnichPlikowZrejestru());
        }

        /// <summary>
        /// Fills dtNaglowki with one row per entry, at most 40, in list order.
        /// </summary>
        private static void WypelnijDtNaglowki(List<LastUsedFileInfo> listMRU)
        {
            if (dtNaglowki == null || dtNaglowki.Columns.Count == 0)
            {
                MakeDtNaglowki();
            }
            else
            {
                dtNaglowki.Clear();
            }

            for (int i = 0; i < Math.Min(maxNumberOfFiles, listMRU.Count); i++)
            {
                // The display name prefers the project name; without one, a path such as
                // D:\Projekty\Biuro.xyz gives Biuro.
                var plik = !string.IsNullOrEmpty(listMRU[i].NazwaProjektu) ? listMRU[i].NazwaProjektu : Path.GetFileNameWithoutExtension(listMRU[i].Sciezka);

                dtNaglowki.Rows.Add(listMRU[i].Sciezka, plik, listMRU[i].Nazwa, listMRU[i].Adres, listMRU[i].AdresInwestycji, listMRU[i].Data);
            }
        }

        /// <summary>
        /// Usuwanie sciezki i zapis na nowo listy plikow MRU
        /// </summary>
        /// <param name="path"></param> sciezka
        public static void RemoveMRU(string path)
        {
            // Same read, edit, save and refill cycle as AddRecentFile but without inserting; the
            // registry is rewritten even when the path was not in the list.
            List<LastUsedFileInfo> listMRU = GetListaOstatnichPlikowZrejestru();
            if (listMRU.Any(i => i.Sciezka == path))
            {
                listMRU.RemoveAll(p => p.Sciezka == path);
            }
            SaveMRU(listMRU);
            WypelnijDtNaglowki(listMRU);
        }

        private static void SortDtNaglowki()
        {
            System.Data.DataView dv = dtNaglowki.DefaultView;
            dv.Sort = "data desc";
            dtNaglowki = dv.ToTable();
        }

        public static List<string> GetAllFilesPathFromRegistry()
        {
            List<string> listaSciezek = new List<string>();

            // A missing value reads as an empty string, which File.Exists rejects, so gaps and
            // deleted files are skipped while the order stays most recent first.
            for (int i = 0; i <= maxNumberOfFiles; i++)
            {
                string sciezka = GetStringValue(subKeyNameLastFile, subKeyNameLastFile + i.ToString());
                if (File.Exists(sciezka))
                {
                    listaSciezek.Add(sciezka);
                }
            }

            return listaSciezek;
        }

        /// <summary>
        /// Collects the folder of each existing file in list order, each folder once as checked by
        /// ContainsIgnoreCase.
        /// </summary>
        public static List<string> GetListaOstatnichFolderow()
        {
            List<string> listaSciezekFolderow = new List<string>();

            for (int i = 0; i <= maxNumberOfFiles; i++)
            {
                string sciezka = GetStringValue(subKeyNameLastFile, subKeyNameLastFile + i.ToString());
                if (File.Exists(sciezka))
                {
                    if (!listaSciezekFolderow.ContainsIgnoreCase(Path.GetDirectoryName(sciezka)))
                    {
                        listaSciezekFolderow.Add(Path.GetDirectoryName(sciezka));
                    }
                }
            }

            return listaSciezekFolderow;
        }

        /// <summary>
        /// Returns the full path of the most recent file that still exists, not its folder, or
        /// string.Empty when there is none.
        /// </summary>
        public static string GetDefaultSaveProjectDirectory()
        {
            List<string> listaSciezek = GetAllFilesPathFromRegistry();
            if (listaSciezek.Count > 0)
            {
                return listaSciezek.First();
            }
            return string.Empty;
        }

    }
}
