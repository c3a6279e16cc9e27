using System.Collections.Generic;
using TelmeRo.ProjectClasses.Elementy;

namespace TelmeRo.Zamowienie
{
    /// <summary>
    /// Kilka bram/furtek stojących obok siebie (rozdzielonych tylko słupkami) ze wszystkimi
    /// słupkami, jako pozycja zamówienia. Identyczne zestawy są łączone w jeden.
    /// </summary>
    public class KompletZlozony
    {
        /// <summary>Bramy/furtki jednego zestawu w kolejności na odcinku i ile ich jest w zestawie.</summary>
        public Dictionary<Element, int> Elementy { get; set; } = new Dictionary<Element, int>();

        /// <summary>Słupki jednego zestawu: słupek i ile takich słupków ma zestaw.</summary>
        public Dictionary<Element, int> SlupkiPogrupowane { get; set; } = new Dictionary<Element, int>();

        /// <summary>Wszystkie słupki połączonych zestawów, każdy raz.</summary>
        public List<Element> Slupki { get; set; } = new List<Element>();
    }
}
