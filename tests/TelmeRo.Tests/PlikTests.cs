/*
 * Tests of project files, run on the App's thread through program.Wykonaj. They cover saving,
 * which writes the .pmo, its header and the row at the head of the recent files list; opening,
 * which restores the elements, and a file that is no project, which fails and leaves the open
 * project in place. They also check that the recent list still loads under another date format,
 * and that autosave writes into the data folder until DeleteAutoSave removes it. DesDostepny
 * decides whether the save test reads the file back or checks an in-memory XmlSerializer round
 * trip and then skips. Every test replaces the static ProjektService.projekt and cleans up in
 * finally, because all tests share that project and the recent list.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Xml.Serialization;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.Podstawowe;
using TelmeRo.RegistryClasses;
using Xunit;

namespace TelmeRo.Tests
{
    /// <summary>Project files (.pmo) as PMMenu and MainWindow save, open and autosave them.</summary>
    public class PlikTests(StartProgramuFixture program)
    {
        /// <summary>
        /// CryptClass encrypts each section of a .pmo file with DES. Wine's bcrypt has no DES
        /// ("Unknown error 0xc1000002"); there CryptClass.encrypt returns an empty text.
        /// </summary>
        private static bool DesDostepny()
        {
            try
            {
                // Encrypting one 8-byte block with a throwaway key shows whether DES works here; a
                // CryptographicException from Create, the key setters or the transform all count
                // as unavailable.
                using (DES des = DES.Create())
                {
                    des.Key = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
                    des.IV = new byte[8];
                    des.CreateEncryptor().TransformFinalBlock(new byte[8], 0, 8);
                }
                return true;
            }
            catch (CryptographicException)
            {
                return false;
            }
        }

        /// <summary>
        /// Marks the project changed, which starts the autosave on a worker thread, and waits for
        /// its file: the file is written once every section has been encrypted.
        /// </summary>
        private static void ZmianaZAutozapisem()
        {
            string plik = Path.Combine(StartProgramuFixture.KatalogDanych, "AutoSave", "autosave.pmo");
            // Deleting first means the poll below can only succeed on a file this change wrote,
            // not on one left over from an earlier test.
            ProjektService.DeleteAutoSave();
            ProjektService.ZaszlyZmiany = true;
            // Polls every 50 ms up to 400 times, about 20 seconds, and stops as soon as the file
            // can be opened.
            for (int i = 0; i < 400 && !Zapisany(plik); i++)
                Thread.Sleep(50);
            // A timeout fails here rather than letting the next step run while the worker thread
            // still writes.
            Assert.True(Zapisany(plik));
        }

        private static bool Zapisany(string plik)
        {
            try
            {
                // FileShare.None opens only a file that exists and that no other handle holds, so
                // a file still being written counts as not saved; a missing file also surfaces as
                // an IOException.
                using (new FileStream(plik, FileMode.Open, FileAccess.Read, FileShare.None))
                    return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        private static string NowyPlik(string nazwa)
        {
            string plik = Path.Combine(Path.GetTempPath(), nazwa);
            // A fixed name in the temp folder is deleted first, so a file from an earlier run
            // can't make the save or open checks pass.
            if (File.Exists(plik))
                File.Delete(plik);
            return plik;
        }

        [Fact]
        public void SavingRecordsTheFileAndTheRecentFilesListAndOpeningRestoresTheProject()
        {
            // The lambda's result tells whether the read-back part ran; the skip is raised
            // outside, after the dispatcher call has returned and finally has closed the file.
            bool odczytano = program.Wykonaj(() =>
            {
                Odcinek odcinek = Budowa.NowyOdcinek(10);
                Budowa.Wstaw(Budowa.Nowy(new Furtka(true)), MiejsceWstawienia.RzednaPoPrawej, 1000);
                Budowa.Wypelnij(odcinek);
                ProjektService.projekt.Nazwa = "Ogrodzenie Kowalskich";
                ProjektService.projekt.daneInwestycji.Nazwa = "Jan Kowalski";
                ProjektService.projekt.Uwagii = "od ulicy";
                // Type, symbol and both ordinates of each element, in order, are compared after
                // reloading, so the element order must survive as well.
                var przed = odcinek.elementy.Select(e => (e.GetType(), e.Symbol, e.Rzedna1, e.Rzedna2)).ToList();
                string plik = NowyPlik("teltest-projekt.pmo");
                try
                {
                    // an unsaved change (its autosave finished first: CryptClass isn't run twice at once)
                    ZmianaZAutozapisem();
                    Assert.True(ProjektService.Save(plik, out string blad), blad);
                    Assert.Equal(string.Empty, blad);
                    Assert.False(ProjektService.ZaszlyZmiany);

                    // the file's header: its path, the program's version, the time of the save
                    PlikInfo info = ProjektService.projekt.plikInfo;
                    Assert.True(info.CzyPlikJestZapisany());
                    Assert.Equal(plik, info.sciezkaDoPliku);
                    Assert.Equal(ProjektService.GetCurrentApplicationVersion(), info.GetVersion());
                    // The one-minute window tolerates a slow run while still requiring the time of
                    // this save.
                    Assert.InRange(info.dataEdycji.Value, DateTime.Now.AddMinutes(-1), DateTime.Now);
                    Assert.Equal(plik, ProjektService.GetFileNameForTitleBar());
                    Assert.True(new FileInfo(plik).Length > 0);

                    // the recent files: first in the list, under the project's name
                    DataRow ostatni = RegistryFileService.dtNaglowki.Rows[0];
                    // Row 0 is the newest entry, so the file just saved must be put at the head of
                    // the list.
                    Assert.Equal(plik, ostatni["sciezka"]);
                    Assert.Equal("Ogrodzenie Kowalskich", ostatni["plik"]);
                    Assert.Equal("Jan Kowalski", ostatni["nazwa"]);
                    Assert.Equal(plik, RegistryFileService.GetDefaultSaveProjectDirectory());
                    Assert.Contains(Path.GetDirectoryName(plik), RegistryFileService.GetListaOstatnichFolderow());

                    if (!DesDostepny())
                    {
                        // What the file's sections hold, without the cipher.
                        var strumien = new MemoryStream();
                        // An in-memory round trip checks that name, remarks, system, run length
                        // and elements serialize and come back equal, which is the part of saving
                        // that doesn't need the cipher.
                        new XmlSerializer(typeof(Projekt)).Serialize(strumien, ProjektService.projekt);
                        strumien.Position = 0;
                        Projekt kopia = (Projekt)new XmlSerializer(typeof(Projekt)).Deserialize(strumien);
                        Assert.Equal("Ogrodzenie Kowalskich", kopia.Nazwa);
                        Assert.Equal("od ulicy", kopia.Uwagii);
                        Assert.Equal(SystemOgrodzen.Stal, kopia.SystemOgrodzen);
                        Assert.Equal(10, kopia.obrys["A"].Dlugosc);
                        Assert.Equal(przed, kopia.obrys["A"].elementy.Select(e => (e.GetType(), e.Symbol, e.Rzedna1, e.Rzedna2)));
                        // Returning false makes the caller skip the test instead of passing it.
                        return false;
                    }

                    DaneInwestycji dane = null;
                    PlikInfo naglowek = null;
                    // ReadNaglowek reads only the investment data and the header, without loading
                    // the project.
                    Assert.True(ProjektService.ReadNaglowek(plik, ref dane, ref naglowek));
                    Assert.Equal("Jan Kowalski", dane.Nazwa);
                    Assert.Equal(plik, naglowek.sciezkaDoPliku);

                    // A new project is made first, so the checks below can only pass on what Read
                    // loaded.
                    ProjektService.New();
                    string bladOdczytu = string.Empty;
                    Assert.True(ProjektService.Read(plik, ref bladOdczytu), bladOdczytu);
                    Assert.Equal("Ogrodzenie Kowalskich", ProjektService.projekt.Nazwa);
                    Assert.Equal(przed, ProjektService.projekt.obrys["A"].elementy.Select(e => (e.GetType(), e.Symbol, e.Rzedna1, e.Rzedna2)));
                    // The price of run A must be above zero after reading.
                    Assert.True(ProjektService.projekt.pricesGlobal.GetCenaOdcinka("A") > 0);
                    Assert.False(ProjektService.ZaszlyZmiany);
                    return true;
                }
                finally
                {
                    // The file is closed even when an assertion fails, so the next test doesn't
                    // start with this file open.
                    ProjektService.CloseFile();
                }
            });
            if (!odczytano)
                Assert.Skip("DES is not available (Wine): the .pmo sections cannot be encrypted or read back.");
        }

        [Fact]
        public void TheRecentFilesListStillLoadsAfterTheDateFormatChanged()
        {
            program.Wykonaj(() =>
            {
                // Restored in finally, because CurrentCulture is per thread and the App's thread
                // is shared by every test.
                CultureInfo kultura = CultureInfo.CurrentCulture;
                // The recent file's date is stored with the date format of the day: a day first
                // one, then read back under a month first one (the user changed the region).
                CultureInfo dzienNajpierw = (CultureInfo)CultureInfo.InvariantCulture.Clone();
                dzienNajpierw.DateTimeFormat.ShortDatePattern = "dd.MM.yyyy";
                CultureInfo miesiacNajpierw = (CultureInfo)CultureInfo.InvariantCulture.Clone();
                miesiacNajpierw.DateTimeFormat.ShortDatePattern = "MM/dd/yyyy";
                string plik = NowyPlik("teltest-ostatni.pmo");
                try
                {
                    CultureInfo.CurrentCulture = dzienNajpierw;
                    var info = new PlikInfo { sciezkaDoPliku = plik, dataEdycji = new DateTime(2024, 5, 24, 10, 30, 0) };
                    RegistryFileService.AddRecentFile(plik, new DaneInwestycji { Nazwa = "Jan Kowalski" }, info, "Ogrodzenie Kowalskich");

                    // MainWindow's start reads the list
                    CultureInfo.CurrentCulture = miesiacNajpierw;
                    // A day above 12 written day first can't be parsed month first, so the row
                    // loads only if reading the list copes with the changed format.
                    RegistryFileService.WypelnijDtNaglowki();
                    DataRow ostatni = RegistryFileService.dtNaglowki.Rows[0];
                    Assert.Equal(plik, ostatni["sciezka"]);
                    Assert.Equal("Jan Kowalski", ostatni["nazwa"]);
                }
                finally
                {
                    CultureInfo.CurrentCulture = kultura;
                    // Removing the entry keeps the temp file out of the recent list for later
                    // tests and runs.
                    RegistryFileService.RemoveMRU(plik);
                }
            });
        }

        [Fact]
        public void OpeningAFileThatIsNoProjectFailsAndKeepsTheOpenProject()
        {
            program.Wykonaj(() =>
            {
                Budowa.NowyOdcinek(10);
                Projekt otwarty = ProjektService.projekt;
                string plik = NowyPlik("teltest-uszkodzony.pmo");
                // Plain text is no valid project file, so Read must fail on it.
                File.WriteAllText(plik, "to nie jest projekt");
                try
                {
                    string blad = string.Empty;
                    Assert.False(ProjektService.Read(plik, ref blad));
                    Assert.NotEqual(string.Empty, blad);
                    // Same instance: a failed read leaves ProjektService.projekt as it was.
                    Assert.Same(otwarty, ProjektService.projekt);
                }
                finally
                {
                    ProjektService.CloseFile();
                }
            });
        }

        [Fact]
        public void AutosaveKeepsTheProjectInAppDataUntilItIsDeleted()
        {
            program.Wykonaj(() =>
            {
                Budowa.NowyOdcinek(10);
                // the folder the program unpacks its databases to
                string plik = Path.Combine(StartProgramuFixture.KatalogDanych, "AutoSave", "autosave.pmo");
                // With no autosave file present, GetAutoSaveFile reports an empty string.
                ProjektService.DeleteAutoSave();
                Assert.Equal(string.Empty, ProjektService.GetAutoSaveFile());

                // a change starts the autosave in the background
                ZmianaZAutozapisem();
                // Once the autosave exists, GetAutoSaveFile returns its full path.
                Assert.Equal(plik, ProjektService.GetAutoSaveFile());

                ProjektService.DeleteAutoSave();
                Assert.Equal(string.Empty, ProjektService.GetAutoSaveFile());
                Assert.False(File.Exists(plik));
                // Clears the flag so later tests don't start with the project marked as changed.
                ProjektService.ZaszlyZmiany = false;
            });
        }
    }
}
