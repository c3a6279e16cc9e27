/*
 * Builds the drawing of a portal structure and its house number. The drawing has a canopy strip
 * across the full width and, under it, one wide post and two narrow posts grouped at the side
 * chosen by kierunekZadaszenia. The constructor decodes the XML parameters. GetElementKonstrukcji
 * then copies the width into szerPortalux and puts the frame primitives from WstawKonstrukcje and
 * the number primitives from WstawNumer into a new ElementKonstrukcji. Digits sit right-aligned in
 * slots 98 units apart, and a trailing non-digit is drawn as text instead.
 */
namespace ObleTix.Wzory.Inne
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    using ObleTix.Konstrukcje;
    using ObleTix.Konstrukcje.Pozostale;
    using ObleTix.Konstrukcje.Rama;
    using ObleTix.Konstrukcje.Wypelnienie;
    using ObleTix.Rysunek;

    /// <summary>
    /// Portalux.
    /// </summary>
    internal class Portalux : SlupekMain, IWzory
    {
        /// <summary>
        /// Replaced by a fresh element on every GetElementKonstrukcji call, so earlier results are
        /// not added to.
        /// </summary>
        private ElementKonstrukcji elemPrl;
        /// <summary>
        /// Total height; the posts get the height left under the canopy, 2500 - 300 = 2200.
        /// </summary>
        private readonly double wysPortalux = 2500;
        private readonly double wysZadaszenia = 300;

        /// <summary>
        /// The post group spans 200 + 50 + 50 + 2 * 75 = 450 units measured from the outer edge of
        /// the outer narrow post.
        /// </summary>
        private readonly double szerSlupGlowny = 200;
        private readonly double szerSlupBoczny = 50;
        private readonly double szerokoscPrzerwyMiedzySlupami = 75; // odleglość pomiędzy poszczególnymi fragmentami portaluXa

        // korekty wstawienia cyfr portaluxa
        private readonly double przesunieciePoX = 10;
        /// <summary>
        /// Offsets of the number anchor from the insertion point (or, for "L", from the main post).
        /// </summary>
        private readonly double przesunieciePoY = 30;
        /// <summary>
        /// Drops the trailing letter this far below the digit baseline point.
        /// </summary>
        private readonly double korektaLiteryPoY = 93;

        /// <summary>
        /// Szerokosc Portaluxa.
        /// </summary>
        private double szerPortalux;

        // "standardowa" wartość ramy
        private readonly string PrzekrojKonstrukcji = "100x50";

        /// <summary>
        /// Initializes a new instance of the <see cref="Portalux"/> class.
        /// </summary>
        /// <param name="xml">Obiekt XML.</param>
        public Portalux(object xml)
        {
            // Parameters such as PktWstaw, kierunekZadaszenia, NumerDomu and the colours are
            // expected to be filled in here, since later methods read them.
            this.DekodujParametryXML(xml);
        }

        /// <summary>
        /// Licz parametry.
        /// </summary>
        private void LiczParametry() => this.szerPortalux = this.SzerokoscPortaLux;

        /// <inheritdoc/>
        public ElementKonstrukcji GetElementKonstrukcji()
        {
            // Must run before both drawing methods, which read szerPortalux.
            this.LiczParametry();

            this.elemPrl = new ElementKonstrukcji();
            // The frame primitives go in before the number primitives.
            this.elemPrl.AddToListaPrymitywow(this.WstawKonstrukcje());
            this.elemPrl.AddToListaPrymitywow(this.WstawNumer());

            return this.elemPrl;
        }

        /// <summary>
        /// Wstawia konstrukcję portaluXa.
        /// </summary>
        /// <returns></returns>
        private List<ObiektRysunku> WstawKonstrukcje()
        {
            var list = new List<ObiektRysunku>();

            List<ElementKonstrukcji> woSkladowe = new List<ElementKonstrukcji>();
            double XSlupekGlowny = 0;
            double XSlupekBocznyDrugi = 0;
            double XSlupekBocznyPierwszy = 0;
            // "L" packs the posts against the right edge; any other value packs them from the left
            // edge.
            if (this.kierunekZadaszenia == "L")
            {
                // Example with X = 0 and width 1000: outer narrow post at 950, inner narrow post
                // at 950 - 50 - 75 = 825, main post at 825 - 75 - 200 = 550.
                XSlupekBocznyDrugi = this.PktWstaw.X + this.szerPortalux - szerSlupBoczny;
                XSlupekBocznyPierwszy = XSlupekBocznyDrugi - szerSlupBoczny - szerokoscPrzerwyMiedzySlupami;
                XSlupekGlowny = XSlupekBocznyPierwszy - szerokoscPrzerwyMiedzySlupami - this.szerSlupGlowny;
            }
            else
            {
                // Example with X = 0: outer narrow post at 0, inner at 125, and main post at 250.
                XSlupekBocznyDrugi = this.PktWstaw.X;
                XSlupekBocznyPierwszy = XSlupekBocznyDrugi + szerokoscPrzerwyMiedzySlupami + szerSlupBoczny;
                XSlupekGlowny = XSlupekBocznyPierwszy + szerokoscPrzerwyMiedzySlupami + szerSlupBoczny;
            }
            // Post bottoms sit at Y + 2500, which means Y grows downward and the posts span from Y
            // + 300 to Y + 2500.
            woSkladowe.Add(new ProfilLewy
            {
                XWstaw = XSlupekGlowny,
                DlugoscProfil = this.wysPortalux - this.wysZadaszenia,
                SzerokoscProfil = this.szerSlupGlowny,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = this.PktWstaw.Y + this.wysPortalux,
                PrzekrojProfil = this.PrzekrojKonstrukcji,
            });
            woSkladowe.Add(new ProfilLewy
            {
                XWstaw = XSlupekBocznyDrugi,
                DlugoscProfil = this.wysPortalux - this.wysZadaszenia,
                SzerokoscProfil = this.szerSlupBoczny,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = this.PktWstaw.Y + this.wysPortalux,
                PrzekrojProfil = this.PrzekrojKonstrukcji,
            });
            // Colours are set through a static call, so they must be set before the shape below is
            // built.
            KsztaltownikPionowy.SetColors(this.kolorPortalux, this.kolorPortaluxDekoracja);

            // Unlike the ProfilLewy entries, the X here is moved by half the width, to 825 + 25 =
            // 850 in the "L" example.
            woSkladowe.Add(new KsztaltownikPionowy
            {
                DlugoscKszt = this.wysPortalux - this.wysZadaszenia,
                RysowacWypelnienie = true,
                SzerokoscKszt = this.szerSlupBoczny,
                XWstaw = XSlupekBocznyPierwszy + (this.szerSlupBoczny / 2),
                YDolnejKrawedziKszt = this.PktWstaw.Y + this.wysPortalux,
                Przekroj = this.PrzekrojKonstrukcji,
            });
            // The canopy spans the whole width at the top, from Y to Y + 300.
            woSkladowe.Add(new ProfilLewy
            {
                XWstaw = this.PktWstaw.X,
                DlugoscProfil = this.wysZadaszenia,
                SzerokoscProfil = this.szerPortalux,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = this.PktWstaw.Y + this.wysZadaszenia,
                PrzekrojProfil = this.PrzekrojKonstrukcji,
            });
            // Four parts are always added above, so this test always passes.
            if (woSkladowe.Count > 0)
            {
                foreach (var woSk in woSkladowe)
                {
                    list.AddRange(woSk.GetListaPrymitywow());
                }
            }

            return list;
        }

        /// <summary>
        /// Wstawia cyfry portaluXa.
        /// </summary>
        /// <returns></returns>
        private List<ObiektRysunku> WstawNumer()
        {
            var tlo = new SolidColorBrush(Color.FromArgb(255, 229, 229, 229));

            var list = new List<ObiektRysunku>();

            var wysNum = 1.5;
            // Passed to Napis for the letter only.
            var grubColor = 120;
            var liter = false;
            Point PktWstawNumeru = new Point(PktWstaw.X + przesunieciePoX, PktWstaw.Y + przesunieciePoY);
            // This starting value survives only when no length branch below assigns a new one.
            Point drugaCyfraXy = new Point(179, 312);    // wstępne dane pozycji drugiej cyfry dla numeru 2-cyfrowego

            // przesuniecie wstawienia na lewy numer za ściana z prawej
            if (this.kierunekZadaszenia == "L")
            {
                // Works out to X + width - 440, which is the main post X (X + width - 450) plus
                // przesunieciePoX; with X = 0 and width 1000 that is 560.
                PktWstawNumeru = new Point(PktWstaw.X + szerPortalux + przesunieciePoX - this.szerSlupGlowny - 2 * szerSlupBoczny - 2 * szerokoscPrzerwyMiedzySlupami, PktWstaw.Y + przesunieciePoY);
            }
            if (this.NumerDomu == null)
            {
                // The property itself is replaced, and an empty number draws nothing.
                this.NumerDomu = "";
            }

            //sprawdzenie czy ten ostatni jest liczbą czy literą
            if (this.NumerDomu.Length > 0)
            if (this.NumerDomu[this.NumerDomu.Length - 1] < 48 || this.NumerDomu[this.NumerDomu.Length - 1] > 57)
            {
                // Codes 48–57 are the ASCII digits '0'–'9', so any other final character counts as
                // a letter.
                liter = true;
            }
            // Slot X offsets are 0, 98, 196 and 294, and the last character always lands in the
            // 294 slot so numbers align on the right.
            if (this.NumerDomu.Length == 1)
            {
                // A single character is drawn as a Cyfra in the rightmost slot even when it is not
                // a digit.
                Cyfra num3 = new Cyfra(this.NumerDomu[0], new Point(PktWstawNumeru.X + 294, PktWstawNumeru.Y), wysNum);
                list.AddRange(num3.GetListaPrymitywow());
            }
            else if (this.NumerDomu.Length == 2)
            {
                drugaCyfraXy = new Point(PktWstawNumeru.X + 294, PktWstawNumeru.Y);
                Cyfra num2 = new Cyfra(NumerDomu[0], new Point(PktWstawNumeru.X + 196, PktWstawNumeru.Y), wysNum);
                list.AddRange(num2.GetListaPrymitywow());
                if (liter == false)
                {
                    num2 = new Cyfra(NumerDomu[1], drugaCyfraXy, wysNum);
                    list.AddRange(num2.GetListaPrymitywow());
                }
            }
            else if (this.NumerDomu.Length == 3)
            {
                // For three characters the last slot is pushed 16 units further right, to 310.
                drugaCyfraXy = new Point(PktWstawNumeru.X + 294 + 16, PktWstawNumeru.Y);
                Cyfra num2 = new Cyfra(NumerDomu[0], new Point(PktWstawNumeru.X + 98, PktWstawNumeru.Y), wysNum);
                list.AddRange(num2.GetListaPrymitywow());
                num2 = new Cyfra(NumerDomu[1], new Point(PktWstawNumeru.X + 196, PktWstawNumeru.Y), wysNum);
                list.AddRange(num2.GetListaPrymitywow());
                if (liter == false)
                {
                    num2 = new Cyfra(NumerDomu[2], drugaCyfraXy, wysNum);
                    list.AddRange(num2.GetListaPrymitywow());
                }
            }
            else if (this.NumerDomu.Length == 4)
            {
                drugaCyfraXy = new Point(PktWstawNumeru.X + 294, PktWstawNumeru.Y);
                // Four characters fill all slots, starting at the anchor itself.
                Cyfra num2 = new Cyfra(NumerDomu[0], PktWstawNumeru, wysNum);
                list.AddRange(num2.GetListaPrymitywow());
                num2 = new Cyfra(NumerDomu[1], new Point(PktWstawNumeru.X + 98, PktWstawNumeru.Y), wysNum);
                list.AddRange(num2.GetListaPrymitywow());
                num2 = new Cyfra(NumerDomu[2], new Point(PktWstawNumeru.X + 196, PktWstawNumeru.Y), wysNum);
                list.AddRange(num2.GetListaPrymitywow());
                if (liter == false)
                {
                    num2 = new Cyfra(NumerDomu[3], drugaCyfraXy, wysNum);
                    list.AddRange(num2.GetListaPrymitywow());
                }
            }

            // A trailing letter skips the Cyfra path and is drawn as text at the last-slot point,
            // lowered by korektaLiteryPoY.
            if (liter == true)
            {
                // For two characters with anchor (10, 30) the letter goes to (304, 123).
                Napis litera = new Napis(new Point(drugaCyfraXy.X, drugaCyfraXy.Y + this.korektaLiteryPoY), this.NumerDomu[this.NumerDomu.Length - 1].ToString(), grubColor, "Arial Black", 0.5, "");
                litera.MeasureString();
                list.Add(litera);
            }

            foreach (var rys in list)
            {
                // Every number primitive, letter included, is moved to the PROFILE DXF layer; the
                // frame primitives are not touched here.
                rys.NazwaWarstwyDXF = "PROFILE";
            }

            // An empty list is returned when NumerDomu is empty.
            return list;
        }
    }
}
