/*
 * Plain data for one recently used file entry: its path, project name, name, address, investment
 * address and optional edit date.
 */
using System;

namespace TelmeRo.RegistryClasses
{
    [System.Diagnostics.DebuggerDisplay("{Sciezka}")]
    public class LastUsedFileInfo
    {
        public string NazwaProjektu { get; set; }
        public string Sciezka { get; set; }
        public string Nazwa { get; set; }
        public string Adres { get; set; }
        public string AdresInwestycji { get; set; }
        public DateTime? Data { get; set; }
    }
}
