/*
 * Holds the one open fence project in static state and moves it to and from disk. A saved file is
 * three sections joined by a marker string: investment data, file information and the whole
 * project, each serialised to XML, Base64-encoded and encrypted. Save and Read go through OpenFile
 * and CloseFile, which keep a FileStream open on the current file between calls, so the file stays
 * locked while it is being edited. Read rebuilds the project from the third section and then
 * refreshes it from the database, prices and repair rules. Setting ZaszlyZmiany to true starts an
 * autosave on a background worker.
 */
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.ElementyInne;
using TelmeRo.ProjectClasses.Inne;
using TelmeRo.ProjectClasses.OldVersion;
using TelmeRo.ProjectClasses.Podstawowe;
using TelmeRo.Properties;
using TelmeRo.RegistryClasses;
using TelmeRo.Security;
using TelmeRo.WlasciwosciClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Windows;
using System.Xml.Linq;
using TelmeRo.Controls;
using TelmeRo.Prices;

namespace TelmeRo.ProjectClasses
{
    public class ProjektService
    {
        /// <summary>
        /// Shared undo queue; New and a successful Read clear it, so undo never reaches back into a
        /// previously loaded project.
        /// </summary>
        public static UndoOperation undoOperation = new UndoOperation();

        /// <summary>
        /// Backing field for ZaszlyZmiany; assign through the property so that autosave is
        /// triggered.
        /// </summary>
        private static bool _zaszlyZmiany = false;

        /// <summary>
        /// When true, OpenFile opens files read-only and lets others write, and Read skips
        /// RepairProject.
        /// </summary>
        public static bool BiuroProjektowe { get; set; }

        /// <summary>
        /// The current project; New and Read replace the object, so references taken earlier go
        /// stale.
        /// </summary>
        public static Projekt projekt = new Projekt();
        /// <summary>
        /// Separates the three sections in the file text: Read takes what follows its last
        /// occurrence, and ReadNaglowek takes what precedes its first occurrence and what lies
        /// between the first and the last.
        /// </summary>
        private static readonly string wyroznikNaglownka = "j2iNA6Sd901*&@08jokjsq2-ckidomwn@#$%&#$DFGMFsdaf";
        /// <summary>
        /// Fixed autosave target under the application data folder; every autosave overwrites the
        /// same file.
        /// </summary>
        private static readonly string _autoSavePath = Path.Combine(ApplicationSettings.AppDataPath,"AutoSave\\autosave.pmo");

        /// <summary>
        /// A single shared worker, so at most one autosave runs at a time.
        /// </summary>
        private static readonly BackgroundWorker _autoSaveWorker = new BackgroundWorker();
        #region ZMIANY
        /// <summary>
        /// Only assigning true starts an autosave; assigning false, as Save, Read and New do, just
        /// clears the flag.
        /// </summary>
        public static bool ZaszlyZmiany {
            get { return _zaszlyZmiany; }
            set { _zaszlyZmiany = value; 
                if(_zaszlyZmiany) 
                {
                    AutoSave();
                }
            }
        }

        /// <summary>
        /// Subscribes only the object currently held in projekt; after New or Read replace it, this
        /// has to be called again for the new object.
        /// </summary>
        public static void AddPropertyChanged()
        {
            projekt.PropertyChanged += Projekt_PropertyChanged;
        }

        #endregion
        /// <summary>
        /// Assigning false to ZaszlyZmiany does not start an autosave, so a fresh project never
        /// overwrites the autosave file. The FileStream from a previous Read or Save is left open.
        /// </summary>
        public static void New()
        {
            projekt = new Projekt();
            ZaszlyZmiany = false;
            undoOperation.ClearQueue();
        }

        private static void Projekt_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }


        /// <summary>
        /// Returns false without saving while an earlier autosave is still running, so a change
        /// made at that moment only reaches disk on the next change. Any exception, for example
        /// from serialisation in GetSekcje, also gives false.
        /// </summary>
        public static bool AutoSave()
        {
            try {
                if(_autoSaveWorker.IsBusy) {
                    return false;
                }
                // Removing before adding keeps exactly one handler attached, however many times
                // AutoSave runs.
                _autoSaveWorker.DoWork -= AutoSaveWorker_DoWork;
                _autoSaveWorker.DoWork += AutoSaveWorker_DoWork;
                // The project is serialised here, on the thread that changes it; the worker only
                // encrypts and writes the sections.
                _autoSaveWorker.RunWorkerAsync(GetSekcje());
            } catch {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs on the worker thread and receives the string array built by GetSekcje.
        /// </summary>
        private static void AutoSaveWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveToFile(_autoSavePath, (string[])e.Argument);
        }

        /// <summary>
        /// Returns an empty string, not null, when there is no autosave file.
        /// </summary>
        public static string GetAutoSaveFile()
        {
            if (File.Exists(_autoSavePath))
            {
                return _autoSavePath;
            }

            return "";
        }
        public static void DeleteAutoSave()
        {
            if (File.Exists(_autoSavePath))
            {
                File.Delete(_autoSavePath);
            }
        }

        /// <summary>
        /// On failure returns false with the exception message in blad; the file stays closed, the
        /// flag is unchanged and the recent-files list is not updated.
        /// </summary>
        public static bool Save(string filePath, out string blad)
        {
            blad = "";

            //zamknij plik
            CloseFile();
            try
            {
                // plikInfo is filled before serialising so that the second section carries the new
                // path and the current version.
                projekt.plikInfo.Fill(filePath, GetCurrentApplicationVersion());
                SaveToFile(filePath);
            }
            catch (Exception ex)
            {
                blad = ex.Message;
                return false;
            }

            //zapisuje liste ostatnich plikow
            RegistryFileService.AddRecentFile(filePath, projekt.daneInwestycji, projekt.plikInfo, projekt.Nazwa);
            //otworz plik
            OpenFile(filePath);
            ZaszlyZmiany = false;
            return true;
        }

       
        /// <summary>
        /// zapisz obiekt projektu do pliku
        /// </summary>
        /// <param name="filePath"></param>
        private static void SaveToFile(string filePath)
        {
            SaveToFile(filePath, GetSekcje());
        }

        /// <summary>
        /// Creates a missing target folder first. The sections are written in the order 0, 1, 2
        /// with the marker between them, and ReadNaglowek and Read depend on that order.
        /// </summary>
        private static void SaveToFile(string filePath, string[] sekcje)
        {
            string dirPath = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(CryptClass.encrypt(sekcje[0]));
            sb.Append(wyroznikNaglownka);
            sb.Append(CryptClass.encrypt(sekcje[1]));
            sb.Append(wyroznikNaglownka);
            sb.Append(CryptClass.encrypt(sekcje[2]));
            File.WriteAllText(filePath, sb.ToString());
        }

        /// <summary>
        /// Base64 of the XML of the customer data, the file information and the project.
        /// </summary>
        private static string[] GetSekcje()
        {
            string[] sekcje = new string[3];

            // The distributor from the settings is copied into the project before serialising, so
            // each save records the current value.
            projekt.dystrybutor = ApplicationSettings.dystrybutor;

            using (MemoryStream ms = new MemoryStream())
            {
                XmlSerializer xmlz = new XmlSerializer(typeof(DaneInwestycji));
                xmlz.Serialize(ms, projekt.daneInwestycji);
                sekcje[0] = Convert.ToBase64String(ms.ToArray());
                ms.Close();
            }

            using (MemoryStream ms = new MemoryStream())
            {
                XmlSerializer xmlz = new XmlSerializer(typeof(PlikInfo));
                xmlz.Serialize(ms, projekt.plikInfo);
                sekcje[1] = Convert.ToBase64String(ms.ToArray());
                ms.Close();
            }

            using (MemoryStream ms = new MemoryStream())
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Projekt));
                serializer.Serialize(ms, projekt);
                sekcje[2] = Convert.ToBase64String(ms.ToArray());
                ms.Close();
            }
            return sekcje;
        }
 

        /// <summary>
        /// odczytaj plik i zwroc obiekt projektu oraz stworz kolecje warstw jezykowych
        /// </summary>
        /// <param name="filePath"></param>
        public static bool Read(string filePath)
        {
            string blad = "";
            Read(filePath, ref blad);
            return string.IsNullOrEmpty(blad);
        }
        
        /// <summary>
        /// Closes any previous file and keeps the new one open through fs. After deserialisation
        /// succeeds, projekt already holds the new object, so an exception in the later refresh
        /// steps returns false with the partly refreshed project in place.
        /// </summary>
        public static bool Read(string filePath, ref string blad)
        {
            try
            {
                CloseFile();

                OpenFile(filePath);

                int dataLength = (int)fs.Length;
                int position = 0;
                byte[] buffer = new byte[dataLength];
                // Loops because a single Read may return fewer bytes than requested; position and
                // dataLength move together until the whole file is in the buffer.
                while (dataLength > 0)
                {
                    // Read may return anything from 0 to numBytesToRead.
                    int n = fs.Read(buffer, position, dataLength);
                    position += n;
                    dataLength -= n;
                }
                string strBuffer = Encoding.ASCII.GetString(buffer);

                //odcinanie nagłówka
                int lastIndex = strBuffer.LastIndexOf(wyroznikNaglownka);
                // The project is the last section; the header sections before it are not decoded
                // here.
                string strProjekt = strBuffer.Substring(lastIndex + wyroznikNaglownka.Length);


                XmlSerializer xmlz = new XmlSerializer(typeof(Projekt));
                buffer = null;
                // Undoes the steps of SaveToFile in reverse: decrypt the text, then decode the
                // Base64 into XML bytes.
                buffer = Convert.FromBase64String(CryptClass.decrypt(strProjekt));

                MemoryStream ms = new MemoryStream(buffer);
                // DTD processing is prohibited on every XML reader in this class.
                projekt = (Projekt)xmlz.Deserialize(new XmlTextReader(ms) { DtdProcessing = DtdProcessing.Prohibit });

                // Database values are filled in first, and only then are prices computed and
                // accessory prices converted with the current currency, rate and gross/net
                // setting.
                UzupelnijProjektODaneZBazy();
                projekt.FillPricesGlobal();
                projekt.akcesoriaDodatkowe.UpdateCeny(ApplicationSettings.waluta, ApplicationSettings.kursWalutowy,pricesService.CzyCenaJakoBrutto);
               
                //na biurocieraczej niemozna zapisywac starych plikow z projektu
                if (!BiuroProjektowe)
                {
                    
                    //naprawa projektu jak w starszej wersji general nwidywcznost refreash od elementow wybrane
                    RepairProject repair = new RepairProject();
                    repair.Repair(projekt, GetCurrentApplicationVersion());
                }
            }

            catch (Exception ex)
            {
                blad = ex.Message;
                return false;
            }

            // Reached only on success, so a failed read leaves the undo queue of the previous
            // project untouched.
            undoOperation.ClearQueue();

            ZaszlyZmiany = false;

            return true;
        }

        /// <summary>
        /// Creates a new WlasciwosciCtrl for each element only to set its channel colour names,
        /// evaluates the condition of every property with FastWayWarunekSpelniony, and then adjusts
        /// CenterBox masking plates.
        /// </summary>
        private static void UstawCzyWarunekSpelnionyDlaKazdejWlasciwosci()
        {
            foreach(Odcinek odc in projekt.obrys.odcinki)
            {
                foreach(Element el in odc.elementy)
                {
                    WlasciwosciCtrl  wlasciwosciControl = new WlasciwosciCtrl();
                    wlasciwosciControl.UstawNazweKolorCeownikow(el);

                    foreach (Wlasciwosc wl in el.ListaWlasciwosci)
                    {
                        el.FastWayWarunekSpelniony(wl.NazwaAplikacyjna, false, false);
                    }
                    SprawdzPoprawnoscBlachCenterbox(el);
                }
            }
        }
        /// <summary>
        /// Non-CenterBox elements are left unchanged. Only positive plate heights are summed, and
        /// the masking plate is raised to the sum but never lowered. Example: heights 100, 0 and
        /// 250 give 350, so a masking value of 300 becomes 350, while 400 stays.
        /// </summary>
        public static void SprawdzPoprawnoscBlachCenterbox(Element element)
        {
            CenterBox centerBox = element as CenterBox;
            if(centerBox != null)
            {
                double sumaWysokosci = 0;
                foreach(KeyValuePair<string,double> pair in centerBox.GetWysokosciBlach().Where(b=>b.Value>0))
                {
                    sumaWysokosci += pair.Value;
                }
                if(centerBox.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.BlachaMaskujaca)< sumaWysokosci)
                {
                    centerBox.GetWlasciwosc(NazwaWlasciwosciEnum.BlachaMaskujaca).WartoscWybranaDouble = sumaWysokosci;
                }
            }
        }   
        /// <summary>
        /// sprawdza poprawnosc czy po wczytaniu plik jest prawidłowy np na biurocie odbywa się;:
        /// 1. naprawa wartości slupa na stopę 
        /// 2. naprawa wartości 0 na np 10 w powisezbni dziurozca
        /// te napawy sa wymgae dla poprawnej dzialnia programu oraz jego katalogu 
        /// </summary>
        public static void SprawdzPoprawnoscWlasciwosci(ref string blad)
        {
            // listaNapraw is static and collects the repairs made during the checks below, so it
            // is cleared first to count only this pass.
            Wlasciwosc.listaNapraw.Clear();

            // Conditions are evaluated before the per-property checks, which rely on them.
            UstawCzyWarunekSpelnionyDlaKazdejWlasciwosci();


            foreach (Odcinek odc in projekt.obrys.odcinki)
            {
                foreach (Element el in odc.elementy)
                {
                    // For the universal fence system the width check is skipped; the channel count
                    // check is skipped for every element.
                    bool omijajacRodzajOgrodzenia = false;
                    if(el.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) != null && el.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                    {
                        omijajacRodzajOgrodzenia = true;
                    }
                    foreach (Wlasciwosc wl in el.ListaWlasciwosci)
                    {
                        if(!(wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Szerokosc && omijajacRodzajOgrodzenia ) && wl.NazwaAplikacyjna != NazwaWlasciwosciEnum.IloscCeownikow)
                            wl.SprawdzPoprawnoscWlasciwosciIZaleznychOdNiej(el);
                    }

                    if (el != null)
                    {
                        Element el_prev = odc.GetElementPoprzedni(el);


                        // Reapplies the element's heights from its own Rzedna1 before they are
                        // compared with the neighbour.
                        el.SetRzedne(el.Rzedna1);

                        // An element may not start lower than the previous one ends. Example:
                        // previous Rzedna2 = 120 and this Rzedna1 = 100 gives Rzedna1 = 120. The
                        // exception is a Furtka after a PortaLux whose roof direction is P, where
                        // the heights are kept.
                        if (el_prev != null)
                        {
                            //jeśli porta lux zrobiona z przodu to fix będzie ok te same rzedne poprzedni element i furtka obowiazuj
                            if (!(el_prev is PortaLux && el is Furtka && el_prev.GetWlasciwosc(NazwaWlasciwosciEnum.KierunekZadaszenia) != null &&
                                el_prev.GetWlasciwosc(NazwaWlasciwosciEnum.KierunekZadaszenia).WartoscWybrana == WartosciWlasciwosciEnum.P))
                            {
                                if (el.Rzedna1 < el_prev.Rzedna2)
                                {
                                    el.Rzedna1 = el_prev.Rzedna2;
                                    el.SetRzedne(el.Rzedna1);
                                    //jak elem Wstawki to rowneiz zmiana rzednej stawiania na dokladnie rzedna 2
                                    if (el.rzednaWstawienia != 0)
                                    {
                                        el.rzednaWstawienia = el.Rzedna2;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // blad receives a key rather than a readable message, and is left unchanged when
            // nothing was repaired.
            if (Wlasciwosc.listaNapraw.Count != 0)
            {
                blad = "WlasciwosciNiezgodneZWersja";
            }
        }

 
        private static Wlasciwosc GetWlasciwosc(List<Wlasciwosc> listaWlasciwosci, NazwaWlasciwosciEnum nazwa)
        {
            var wlasciwosci = listaWlasciwosci.Where(r => r.NazwaAplikacyjna.Equals(nazwa));

            if (!wlasciwosci.Any())
            {
                return null;
            }

            return wlasciwosci.First();

        }

        private static void FillKolekcjaZaleznosci()
        {
 
        }

        /// <summary>
        /// For each segment, first refreshes the elements from the database, then reconciles the
        /// segment's stored default properties with a full default set built for its fence system.
        /// </summary>
        private static void UzupelnijProjektODaneZBazy()
        {
            foreach (Odcinek odc in projekt.obrys.odcinki)
            {
                if (odc.HasElements())
                {
                    foreach (Element el in odc.elementy)
                    {
                        UzupelnijDaneZBazyDlaElementu(el);
                        // A steel post carries an additional span and post; these are refreshed
                        // only when both are present.
                        if (el is SlupStalowy && el.DodatkowePrzeslo != null && el.DodatkoweSlup != null)
                        {
                            UzupelnijDaneZBazyDlaElementu(el.DodatkowePrzeslo);
                            UzupelnijDaneZBazyDlaElementu(el.DodatkoweSlup);
                        }
                    }
                }


                // Entries to remove are collected and removed after the loop, because the list is
                // being enumerated.
                List<WlasciwoscDomyslna> listaDoUsuniecia = new List<WlasciwoscDomyslna>();
                WlasciwosciDomyslne wlDomyslneWszystko = new WlasciwosciDomyslne();
                wlDomyslneWszystko.Init(odc.SystemOgrodzen);

                foreach (WlasciwoscDomyslna wlasciwoscDomyslna in odc.wlasciwosciDomyslne.lista)
                {
                    // A stored default is matched to the full set by property name and prefix.
                    WlasciwoscDomyslna wlDomyslnaWszystko = wlDomyslneWszystko.GetWlasciwoscDomysl(wlasciwoscDomyslna.wlasciwosc.NazwaAplikacyjna, wlasciwoscDomyslna.prefix);
                    bool usunac = false;
                    if (wlDomyslnaWszystko == null)
                    {
     
                        // A Wysokosc default with no match falls back to WysokoscOgrodzeniaPosesja
                        // and takes that entry's lp; only when both are missing is it removed.
                        if (wlasciwoscDomyslna.wlasciwosc.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wysokosc)
                        {
                            //this makes sure that visibility wiil change...
                            wlDomyslnaWszystko = wlDomyslneWszystko.GetWlasciwoscDomysl(NazwaWlasciwosciEnum.WysokoscOgrodzeniaPosesja, wlasciwoscDomyslna.prefix);
                        }

                        if (wlDomyslnaWszystko == null)
                        {
                            usunac = true;
                        }
                    }

                    //jesli istenieje wysokość ogrodzenia na posesji a standardowa nie, to ustaw widoczność standardowej na 0 a ,,na posesji" na 1
                    if (wlasciwoscDomyslna.wlasciwosc.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wysokosc && odc.wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.WysokoscOgrodzeniaPosesja, "") != null)
                    {
                        wlasciwoscDomyslna.wlasciwosc.Widoczna = 0;
                        wlasciwoscDomyslna.wlasciwosc.WidocznaWstaw = 0;
                    }
                    //lub na odwrót
                    if (wlasciwoscDomyslna.wlasciwosc.NazwaAplikacyjna == NazwaWlasciwosciEnum.WysokoscOgrodzeniaPosesja && odc.wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc, "") != null)
                    {
                        wlasciwoscDomyslna.wlasciwosc.Widoczna = 1;
                    }

                    if (usunac)
                    {
                        listaDoUsuniecia.Add(wlasciwoscDomyslna);
                    }
                    else
                    {
                        // Matched entries take their order number from the full set, and Sort
                        // afterwards orders the list by it.
                        wlasciwoscDomyslna.lp = wlDomyslnaWszystko.lp;
                    }

                }
                if (listaDoUsuniecia.Count > 0)
                {
                    odc.wlasciwosciDomyslne.Remove(listaDoUsuniecia);
                }
                odc.wlasciwosciDomyslne.Sort();
            }
        }

        /// <summary>
        /// Elements with a null property list are skipped. Otherwise the value lists are filled
        /// from the database and then checked by WlasciwosciService.
        /// </summary>
        private static void UzupelnijDaneZBazyDlaElementu(Element el)
        {
            //element nie ma właściwości
            if (el == null || el.ListaWlasciwosci == null)
            {
                return;
            }
            el.UzupelnijListeWartosciOBazeDanych();

            WlasciwosciService.CheckListaWlasciwosci(el);
        }

        /// <summary>
        /// Replaces display names by their language-layer id for element properties and their
        /// values, segment defaults and their values, and accessories. Entries with an empty id, or
        /// an id not in slownik, keep their current name.
        /// </summary>
        public static   void UaktualnijWarstweJezykowa(Dictionary<string, string> slownik)
        {
            foreach (Odcinek odc in projekt.obrys.odcinki)
            {

                // Elements are visited only in segments that have them, but the defaults of every
                // segment are updated.
                if (odc.HasElements())
                {
                    foreach (Element element in odc.elementy)
                    {
                        foreach (Wlasciwosc w in element.ListaWlasciwosci)
                        {
                            if (!string.IsNullOrEmpty(w.IdWarstwyJezykowej) && slownik.ContainsKey(w.IdWarstwyJezykowej))
                            {
                                w.NazwaWarstwaJezykowa = slownik[w.IdWarstwyJezykowej];
                            }
                            if (w.HasListaWartosci())
                            {
                                w.listaWartosci.Where(wartosc => !string.IsNullOrEmpty(wartosc.IdWarstwyJezykowej) && slownik.ContainsKey(wartosc.IdWarstwyJezykowej)).ToList().ForEach(wartoscProcudureStacjonarna =>
                                {
                                    wartoscProcudureStacjonarna.NazwaWarstwaJezykowa = slownik[wartoscProcudureStacjonarna.IdWarstwyJezykowej];
                                });
                            }
                        }
                    }
                }

                foreach (WlasciwoscDomyslna wlA in odc.wlasciwosciDomyslne.lista)
                {
                    if (!string.IsNullOrEmpty(wlA.wlasciwosc.IdWarstwyJezykowej) && slownik.ContainsKey(wlA.wlasciwosc.IdWarstwyJezykowej))
                    {
                        wlA.wlasciwosc.NazwaWarstwaJezykowa = slownik[wlA.wlasciwosc.IdWarstwyJezykowej];
                    }
                    if (wlA.wlasciwosc.HasListaWartosci())
                    {
                        wlA.wlasciwosc.listaWartosci.Where(wartosc => !string.IsNullOrEmpty(wartosc.IdWarstwyJezykowej) && slownik.ContainsKey(wartosc.IdWarstwyJezykowej)).ToList().ForEach(wartoscDom =>
                        {
                            wartoscDom.NazwaWarstwaJezykowa = slownik[wartoscDom.IdWarstwyJezykowej];
                        });
                    }

                }
            }

            //dla Akcesorioow
            projekt.akcesoriaDodatkowe.akcesoria.Where(r => !string.IsNullOrEmpty(r.IdWarstwyJezykowej) && slownik.ContainsKey(r.IdWarstwyJezykowej)).ToList().ForEach(r => { r.NazwaWarstwaJezykowa = slownik[r.IdWarstwyJezykowej]; });
        }

        /// <summary>
        /// SetAttributes replaces all attributes with Archive, so a read-only flag is removed
        /// before opening. In normal mode the file is held read-write and others may only read it;
        /// in office mode it is opened read-only and others may still write. FileMode.Open throws
        /// if the file does not exist.
        /// </summary>
        private static void OpenFile(string filePath)
        {
            File.SetAttributes(filePath, FileAttributes.Archive);
            if (!BiuroProjektowe)
            {
                fs = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.Read);
                return;
            }
            fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        }

        /// <summary>
        /// odczytaj tylko dane na nagłówku
        /// </summary>
        /// <param name="filePath"></param>
        public static bool ReadNaglowek(string filePath, ref DaneInwestycji daneInwestycji, ref PlikInfo plikInfo)
        {
            //otworz plik tylko do odczytu
            FileStream fsStream1 = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            int dataLength = (int)fsStream1.Length;
            int position = 0;
            byte[] buffer = new byte[dataLength];
            while (dataLength > 0)
            {
                // Read may return anything from 0 to numBytesToRead.
                int n = fsStream1.Read(buffer, position, dataLength);
                position += n;
                dataLength -= n;
            }
            string strBuffer = Encoding.ASCII.GetString(buffer);



            int lastIndex = strBuffer.IndexOf(wyroznikNaglownka);
            string strDaneInwestycja = strBuffer.Substring(0, lastIndex);
            XmlSerializer xmlz = new XmlSerializer(typeof(DaneInwestycji));
            buffer = Convert.FromBase64String(CryptClass.decrypt(strDaneInwestycja));
            MemoryStream ms = new MemoryStream(buffer);
            daneInwestycji = (DaneInwestycji)xmlz.Deserialize(new XmlTextReader(ms) { DtdProcessing = DtdProcessing.Prohibit });

            // The second section starts just after the first marker and ends at the last marker,
            // which in a three-section file is the second one.
            lastIndex = lastIndex + wyroznikNaglownka.Length;
            int lenhght = strBuffer.LastIndexOf(wyroznikNaglownka) - lastIndex;
            string strPlikInfo = strBuffer.Substring(lastIndex, lenhght);
            xmlz = new XmlSerializer(typeof(PlikInfo));
            buffer = Convert.FromBase64String(CryptClass.decrypt(strPlikInfo));
            ms = new MemoryStream(buffer);
            plikInfo = (PlikInfo)xmlz.Deserialize(new XmlTextReader(ms) { DtdProcessing = DtdProcessing.Prohibit });
            fsStream1.Close();

            return true;
        }


        /// <summary>
        /// Null-safe, so it can be called when no file is open.
        /// </summary>
        public static void CloseFile()
        {
            fs?.Close();
            fs = null;
        }

        /// <summary>
        /// metoda zwraca ciag tekstowy (string) zawierający nazwę pliku w postaci np. Projekt1
        /// </summary>
        public static string GetFileNameForTitleBar()
        {
            // Returns the path stored in plikInfo, which Save fills through Fill.
            return projekt.plikInfo.sciezkaDoPliku;
        }

        public static Version GetCurrentApplicationVersion()
        {
            return new Version(Assembly.GetEntryAssembly().FullName.Split('=')[1].Split(',')[0]);
        }


        private static byte[] NaprawPlikProjekt(MemoryStream memStream)
        {
            byte[] correctStream;
            using (XmlReader reader = new XmlTextReader(memStream) { DtdProcessing = DtdProcessing.Prohibit })
            {
                using (MemoryStream memStreamCorrect = new MemoryStream())
                {
                    XmlWriterSettings xmlWriterSettings = new XmlWriterSettings() { NewLineHandling = NewLineHandling.Replace };
                    using (XmlWriter writer = XmlWriter.Create(memStreamCorrect, xmlWriterSettings))
                    {
                        while (reader.Read())
                        {
                            switch (reader.NodeType)
                            {
                                case XmlNodeType.Element:
                                    writer.WriteStartElement(reader.Prefix, reader.Name, reader.NamespaceURI);
                                    writer.WriteAttributes(reader, true);
                                    if (reader.IsEmptyElement)
                                        writer.WriteEndElement();
                                    break;
                                case XmlNodeType.Text:
                                    string wartoscElement = reader.Value;
                                    if (reader.Value == "Typ stopy")
                                    {
                                        wartoscElement = "Typ slupa";
                                    }
                                    else if (reader.Value == "TypStopy")
                                    {
                                        wartoscElement = "TypSlupa";
                                    }
                                    else if (reader.Value == "SzczegolyTypStopy")
                                    {
                                        wartoscElement = "SzczegolyTypSlupa";
                                    }
                                    writer.WriteString(wartoscElement);
                                    break;

                                case XmlNodeType.EndElement:
                                    writer.WriteEndElement();
                                    break;
                                case XmlNodeType.ProcessingInstruction:
                                case XmlNodeType.XmlDeclaration:
                                    writer.WriteProcessingInstruction(reader.Name, reader.Value);
                                    break;
                                case XmlNodeType.SignificantWhitespace:
                                    writer.WriteWhitespace(reader.Value);
                                    break;
                                case XmlNodeType.Whitespace:
                                    writer.WriteWhitespace(reader.Value);
                                    break;
                            }
                        }
                    }
                    correctStream = memStreamCorrect.ToArray();
                }

            }
            return correctStream;
        }

        /// <summary>
        /// The handle set by OpenFile and released by CloseFile; while it is open, the current file
        /// stays locked to the degree chosen by BiuroProjektowe.
        /// </summary>
        private static FileStream fs = null;

        /// <summary>
        /// Shared price service; Read takes its gross/net setting when updating accessory prices.
        /// </summary>
        public static PricesService pricesService = new PricesService();

    }
}
