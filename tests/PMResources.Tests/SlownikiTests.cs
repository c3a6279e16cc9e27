using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace PMResources.Tests
{
    /// <summary>
    /// Every language key the code names must stand in each of the four dictionaries of PMResources
    /// (FindResource throws on a missing key).
    /// </summary>
    public class SlownikiTests
    {
        // Calls that take a key, dictionary lookups, XAML references, DataTable row keys and the
        // variables that carry a key to one of those calls.
        private static readonly string[] WzorceKodu =
        {
            @"(?<!ResourceManager\.)(?:FindResource|GetString|PoIdentyfikatorze|ShowError|BladWalidacjiPola|WlasciwoscPrzywroconoWartosc)\(\s*""([^""\s]+)""\s*[,)]",
            @"slownik\[\s*""([^""]+)""\s*\]",
            @"\{DynamicResource\s+([^}\s]+)\s*\}",
            @"Rows\.Add\(\s*""([A-Z][A-Za-z]{3,}\w*)""\s*,",
            @"\b(?:id|messKey|tytul|temp|blad|IdWarstwyJezykowej)\s*=\s*""([A-Za-z]\w+)""\s*;",
        };

        // IdWarstwyJezykowej values held by the databases.
        private const string WzorzecBazy = @"'((?:Szczegoly|Akcesoria)\w+)'";

        private static readonly string Katalog = ZnajdzKatalogGlowny();

        private static string ZnajdzKatalogGlowny()
        {
            // The folder is written into the assembly at build time, so the test finds the sources
            // wherever its output lands.
            string katalog = typeof(SlownikiTests).Assembly.GetCustomAttributes(typeof(AssemblyMetadataAttribute), false)
                .Cast<AssemblyMetadataAttribute>().Single(a => a.Key == "KatalogGlowny").Value;
            return Path.GetFullPath(katalog.Replace('\\', Path.DirectorySeparatorChar));
        }

        private static SortedSet<string> KluczeZKodu()
        {
            var klucze = new SortedSet<string>(StringComparer.Ordinal);
            foreach (var czesc in new[] { "Logowanie", "ObleTix", "TelmeRo", "VelvoVo" })
            {
                foreach (var plik in Directory.EnumerateFiles(Path.Combine(Katalog, czesc), "*.*", SearchOption.AllDirectories)
                    .Where(p => (p.EndsWith(".cs") || p.EndsWith(".xaml")) && !p.Contains($"{Path.DirectorySeparatorChar}obj{Path.DirectorySeparatorChar}") && !p.Contains($"{Path.DirectorySeparatorChar}bin{Path.DirectorySeparatorChar}")))
                {
                    string tekst = File.ReadAllText(plik);
                    foreach (var wzorzec in WzorceKodu)
                        foreach (Match m in Regex.Matches(tekst, wzorzec))
                            klucze.Add(m.Groups[1].Value);
                }
            }
            foreach (var plik in Directory.EnumerateFiles(Path.Combine(Katalog, "TelmeRo", "DBService"), "*.sql"))
                foreach (Match m in Regex.Matches(File.ReadAllText(plik), WzorzecBazy))
                    klucze.Add(m.Groups[1].Value);
            return klucze;
        }

        [Theory]
        [InlineData("PL")]
        [InlineData("EN")]
        [InlineData("DE")]
        [InlineData("CZ")]
        public void SlownikZawieraKazdyKlucz(string jezyk)
        {
            XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
            var slownik = XDocument.Load(Path.Combine(Katalog, "PMResources", "String", jezyk + ".xaml")).Root
                .Elements().Where(e => !string.IsNullOrWhiteSpace(e.Value))
                .Select(e => (string)e.Attribute(x + "Key")).ToHashSet();

            var klucze = KluczeZKodu();
            Assert.True(klucze.Count > 100, "Za mało kluczy znalezionych w kodzie: " + klucze.Count);
            var brakujace = klucze.Where(k => !slownik.Contains(k)).ToList();
            Assert.True(brakujace.Count == 0, jezyk + ".xaml nie zawiera: " + string.Join(", ", brakujace));
        }
    }
}
