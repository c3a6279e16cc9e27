/*
 * Adds to WzorMain two helpers that build Modul_1 and Modul_2 elements from an insertion point, a
 * width and an element type, passing 0 for the remaining three arguments.
 * CzyRysowacTylkoModulGorny is true only when H equals 600, the value wysokoscModulGorny holds.
 */
using netDxf;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Modulowe;
using System.Windows;

namespace ObleTix.Wzory
{
    public class WzorMain_Modulowe : WzorMain
    {
        protected readonly double wysokoscModulGorny = 600;
        protected double odlegloscPoYDoWstawieniaModulu = 115.5;
        protected int DRamyDol;
        protected bool CzyJestPoprzeczkaNapedowa;


        protected ElementKonstrukcji RysujModul_1(Point pktWstawienia, double szerokosc, TypElementu typElementu)
        {
            return new Modul_1(pktWstawienia, szerokosc, typElementu, 0, 0, 0);
        }
       
        protected ElementKonstrukcji RysujModul_2(Point pktWstawienia, double szerokosc, TypElementu typElementu)
        {
            return new Modul_2(pktWstawienia, szerokosc, typElementu, 0, 0, 0);
        }

        protected bool CzyRysowacTylkoModulGorny()
        {
            if (H == 600)
                return true;
            else
                return false;
        }

    }
}
