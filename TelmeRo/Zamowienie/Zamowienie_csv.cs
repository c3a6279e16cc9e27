/*
 * Builds semicolon-separated rows: PozycjaCsv holds seven text fields, and ToString writes them in
 * GetNaglowek's column order followed by a check value that Helpers.ObliczCRC computes over those
 * fields plus the running application's version.
 */
using System;
using System.Text;
using TelmeRo;
using System.Windows;

namespace TelmeRo.Zamowienie
{
    public class Helpers
    {
        /// <summary>
        /// Sums the ISO-8859-2 bytes, reducing mod 195 after each one, so the result is 0 to 194
        /// and empty text gives 0; for "zzz" (122 each): 122, then 244 becomes 49, then 171.
        /// </summary>
        public static int ObliczCRC(string tekst)
        {
            byte[] b = Encoding.GetEncoding("iso-8859-2").GetBytes(tekst);
            int crc = 0;

            foreach (byte c in b)
            {
                crc += c;
                crc %= 195;
            }
            return crc;
        }
    }

    public class PozycjaCsv
    {
        public string Lp { get; set; }
        public string Kod { get; set; }
        public string Nazwa { get; set; }
        public string Ilosc { get; set; }
        public string Jm { get; set; }
        public string Cena { get; set; }
        public string Waluta { get; set; }
        /// <summary>
        /// Recomputed on every read; because the entry assembly's version is part of the input, the
        /// same row gives a different value under another version.
        /// </summary>
        public string CRC
        {
            get
            {
                string s = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
                return Helpers.ObliczCRC(Lp + Kod + Nazwa + Ilosc + Jm + Cena + Waluta + s).ToString();
            }
        }

        public static string GetNaglowek()
        {
            return "LP;KOD;NAZWA;ILOSC;JM;CENA;WALUTA;CRC;";
        }

        public override string ToString()
        {
            return Lp + ";" + Kod + ";" + Nazwa + ";" + Ilosc + ";" + Jm + ";" + Cena + ";" + Waluta + ";" + CRC + ";";
        }
    }
}
