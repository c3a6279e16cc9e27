/*
 * Plain data for one extra accessory: name, quantity, version and dimension. The full constructor
 * takes dimension before quantity; the empty one leaves properties to be set afterwards.
 */
namespace TelmeRo.Specyfikacja
{
    public class AkcesoriaDodatkowe
    {
        public string Nazwa { get; set; }
        public int Ilosc { get; set; }
        public string Wersja { get; set; }
        public string Wymiar { get; set; }

        public AkcesoriaDodatkowe(string nazwa, string wymiar, int ilosc, string wersja)
        {
            Nazwa = nazwa;
            Wymiar = wymiar;
            Ilosc = ilosc;
            Wersja = wersja;
        }
        public AkcesoriaDodatkowe()
        {

        }

    }
}
