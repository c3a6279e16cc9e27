using System.Collections.Generic;
using TelmeRo.ProjectClasses.Elementy;

namespace TelmeRo.Zamowienie
{
    /// <summary>
    /// Jedna brama albo furtka ze swoimi słupkami, jako pozycja zamówienia. Identyczne komplety
    /// z całego projektu są łączone w jeden (ich liczba jest wartością w słowniku Elementy2CSV).
    /// </summary>
    public class KompletPojedynczy
    {
        /// <summary>Brama lub furtka kompletu (pierwsza z połączonych).</summary>
        public Element Element { get; set; }

        /// <summary>Wszystkie bramy/furtki połączonych kompletów, każda raz.</summary>
        public List<Element> Elementy { get; set; } = new List<Element>();

        /// <summary>Słupki jednego kompletu: słupek i ile takich słupków ma komplet.</summary>
        public Dictionary<Element, int> SlupkiPogrupowane { get; set; } = new Dictionary<Element, int>();

        /// <summary>Wszystkie słupki połączonych kompletów, każdy raz.</summary>
        public List<Element> Slupki { get; set; } = new List<Element>();
    }
}
