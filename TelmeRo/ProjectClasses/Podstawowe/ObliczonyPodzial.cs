/*
 * Plain data holder for a computed division: ileSegmentow, szerokoscPrzesla,
 * szerokoscOstatniegoPrzesla and luz.
 */
namespace TelmeRo.ProjectClasses.Podstawowe
{
    public class ObliczonyPodzial
    {
        public int ileSegmentow;
        public double szerokoscPrzesla;
        public double szerokoscOstatniegoPrzesla;
        public double luz;

        public ObliczonyPodzial()
        {

        }
    }
}
