/*
 * Draws a letterbox front as a rectangular outline, a smaller glass rectangle and a text label,
 * all placed around pktWstawienia. Width and height are fixed per box type. For type inna they are
 * instead parsed once in the constructor from a "width;height" string. GetListaPrymitywow builds
 * fresh objects on every call from the current pktWstawienia and TekstWarstwaJezykowa, so both can
 * be set after construction.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.Pozostale
{
    /// <summary>
    /// Klasa prezentuje jedna ze skrzynek na listy
    /// </summary>
    public class SkrzynkaNaListy : PozostaleMain
    {
        #region konstruktor
        /// <summary>
        /// Konstruktor skrzynki na listy
        /// </summary>
        public SkrzynkaNaListy(SkrzynkaListy rodzajSkrzynkiNaListy, string wymiary = "")
        {
            skrzynka = rodzajSkrzynkiNaListy;
            // The text is kept only for type inna and only when it is non-empty; other types
            // ignore it and use the fixed sizes.
            if (rodzajSkrzynkiNaListy == SkrzynkaListy.inna && wymiary != "")
            {
                PodaneWymiary = wymiary;
            }

            // Runs last, so PodaneWymiary is already set when type inna is decoded.
            UzupelnijWymiarySkrzynki();
        }
        #endregion

        #region field/property

        private readonly SkrzynkaListy skrzynka;

        private readonly string PodaneWymiary = "";

        /// <summary>
        /// Punkt wstawienia skrzynki
        /// 0,0 jest na dole skrzynki na środku szerokości
        /// symetria wzgledem osi Y
        /// </summary>
        public Point pktWstawienia { get; set; }

        public string TekstWarstwaJezykowa { get; set; }

        /// <summary>
        /// Stays 0 when the type matches no branch or the text cannot be decoded; RysujSkrzynke
        /// then draws nothing.
        /// </summary>
        private int WysSkrzynka;
        public int GetWysokoscSkrzynki => WysSkrzynka;

        private int SzerSkrzynka;
        public int GetSzerokoscSkrzynki => SzerSkrzynka;
        #endregion

        /// <summary>
        /// Zwraca obiekty rysunku skrzynki
        /// </summary>
        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            return RysujSkrzynke();
        }

        private List<ObiektRysunku> RysujSkrzynke()
        {
            // With an unknown size the method returns an empty list rather than a zero-size
            // outline and label.
            if (SzerSkrzynka == 0 || WysSkrzynka == 0)
            {
                return new List<ObiektRysunku>();
            }

            Ksztalt ObrysSkrzynki = new Ksztalt(true, false, 2) {NazwaWarstwyDXF = "0"};
            // SzerSkrzynka / 2 is integer division, so odd widths lose a unit: Typ7 with 265 gives
            // ±132, an outline 264 wide.
            ObrysSkrzynki.DodajDoObwiedni(new Linia(new Point(-SzerSkrzynka / 2, 0),
                new Point(SzerSkrzynka / 2, 0), false));
            ObrysSkrzynki.DodajDoObwiedni(new Linia(new Point(SzerSkrzynka / 2, 0),
                new Point(SzerSkrzynka / 2, WysSkrzynka), false));
            ObrysSkrzynki.DodajDoObwiedni(new Linia(new Point(SzerSkrzynka / 2, WysSkrzynka),
                new Point(-SzerSkrzynka / 2, WysSkrzynka), false));
            ObrysSkrzynki.DodajDoObwiedni(new Linia(new Point(-SzerSkrzynka / 2, WysSkrzynka),
                new Point(-SzerSkrzynka / 2, 0), false));
            // Only the outline is moved here; the glass lines are moved in the loop below, and the
            // label is positioned directly from the insertion point.
            ObrysSkrzynki.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y);

            // Integer division happens before the conversion to double: for Typ3, (395 - 30) / 2 =
            // 182 rather than 182.5, so the glass spans ±182.
            double polowaSzerokosciSzyby = (SzerSkrzynka - 30) / 2;
            // The glass runs from y = 20 to y = 57 whatever the box height.
            List<ObiektRysunku> Szyba = new List<ObiektRysunku>()
            {
                new Linia(new Point(-polowaSzerokosciSzyby, 20), new Point(polowaSzerokosciSzyby, 20), false),
                new Linia(new Point(polowaSzerokosciSzyby, 20), new Point(polowaSzerokosciSzyby, 57), false),
                new Linia(new Point(polowaSzerokosciSzyby, 57), new Point(-polowaSzerokosciSzyby, 57), false),
                new Linia(new Point(-polowaSzerokosciSzyby, 57), new Point(-polowaSzerokosciSzyby, 20), false)
            };

            foreach (ObiektRysunku obiektr in Szyba)
            {
                obiektr.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y);
            }

            List<ObiektRysunku> Skrzynka = new List<ObiektRysunku>() { ObrysSkrzynki };
            Skrzynka.AddRange(Szyba);

            // opis skrzynki
            string skrzynkaOpis =
                string.IsNullOrEmpty(TekstWarstwaJezykowa) ? skrzynka.ToString() : TekstWarstwaJezykowa;

            // The label sits right of centre at 70% of the height; for Typ3 that is (X + 182 / 6 ≈
            // X + 30.3, Y + 214.2). The shown text may be the language text, but the last argument
            // is always the type name.
            Skrzynka.Add(new Napis(new Point(pktWstawienia.X + (polowaSzerokosciSzyby / 6), pktWstawienia.Y + 0.7 * WysSkrzynka),
                skrzynkaOpis, 50, skrzynka.ToString()));

            return Skrzynka;
        }

        /// <summary>
        /// Ustawia wymiary skrzynki w zaleznosci od tego, co zostanie wybrane
        /// </summary>
        private void UzupelnijWymiarySkrzynki()
        {
            // Sizes for the catalogue types; a type other than these and inna leaves both at 0.
            if (skrzynka == SkrzynkaListy.Typ3)
            {
                SzerSkrzynka = 395;
                WysSkrzynka = 306;
            }
            else if (skrzynka == SkrzynkaListy.Typ7)
            {
                SzerSkrzynka = 265;
                WysSkrzynka = 362;
            }
            else if (skrzynka == SkrzynkaListy.Typ8)
            {
                SzerSkrzynka = 400;
                WysSkrzynka = 330;
            }
            else if (skrzynka == SkrzynkaListy.inna)
            {
                DekodujWymiarySkrzynki();
            }
        }

        /// <summary>
        /// parsuje wymiary skrzynki
        /// </summary>
        private void DekodujWymiarySkrzynki()
        {
            // For example "300;400" gives 300 by 400. "300;400;" splits into three parts and "300"
            // has no separator, so both leave the sizes unchanged.
            if (PodaneWymiary != string.Empty && PodaneWymiary.Contains(";"))
            {
                // zakladamy wymiary w formacie szerokosc;wysokosc
                string[] tablica = PodaneWymiary.Split(new[] { ';' });
                if (tablica.GetLength(0) == 2)
                {
                    // A part that is not an integer in the int range leaves the dimensions at 0.
                    int szer, wys;
                    if (Int32.TryParse(tablica[0], out szer) && Int32.TryParse(tablica[1], out wys))
                    {
                        SzerSkrzynka = szer;
                        WysSkrzynka = wys;
                    }
                }
            }
        }
    }
}
