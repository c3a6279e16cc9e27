/*
 * Plain data for one element: name, dimension, quantity, version and finish. The full constructor
 * sets all five in that order; the empty one leaves properties to be set afterwards.
 */
namespace TelmeRo.Specyfikacja
{
    public class Elementy
    {
        public string Nazwa { get; set; }
        public string Wymiar { get; set; }
        public int Ilosc { get; set; }
        public string Wersja { get; set; }
        public string Wykończenie { get; set; }

        public Elementy(string nazwa, string wymiar, int ilosc, string wersja, string wykończenie)
        {
            Nazwa = nazwa;
            Wymiar = wymiar;
            Ilosc = ilosc;
            Wersja = wersja;
            Wykończenie = wykończenie;
        }
        public Elementy()
        {

        }

    }
}
