using System;

namespace TelmeRo.ProjectClasses.Podstawowe
{
    /// <summary>
    /// Informacje o pliku projektu zapisywane w nagłówku pliku .pmo.
    /// </summary>
    public class PlikInfo
    {
        public string sciezkaDoPliku;

        public DateTime? dataEdycji;

        /// <summary>
        /// Wersja programu, którą zapisano plik (tekst, bo Version nie przechodzi przez XmlSerializer).
        /// </summary>
        public string wersja;

        public void Fill(string sciezka, Version wersjaAplikacji)
        {
            sciezkaDoPliku = sciezka;
            wersja = wersjaAplikacji.ToString();
            dataEdycji = DateTime.Now;
        }

        /// <summary>
        /// Plik bez zapisanej wersji (lub z nieczytelną) traktowany jest jak najstarszy.
        /// </summary>
        public Version GetVersion()
        {
            if (Version.TryParse(wersja, out Version result))
                return result;
            return new Version(0, 0, 0, 0);
        }

        public bool CzyPlikJestZapisany()
        {
            return !string.IsNullOrEmpty(sciezkaDoPliku);
        }
    }
}
