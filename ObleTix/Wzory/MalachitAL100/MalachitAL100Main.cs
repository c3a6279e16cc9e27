/*
 * Base for the MalachitAL100 patterns that holds the shared profile fields and the validation used
 * by each element type. Built from XML, it reads the element type and creates the matching
 * concrete pattern, then forwards GetElementKonstrukcji to it. Subclasses such as Furtka use the
 * parameterless constructor instead and override GetElementKonstrukcji.
 */
using System.Windows;
using ObleTix.Konstrukcje;
namespace ObleTix.Wzory.MalachitAL100
{
    public class MalachitAL100Main : WzorMain_Malachity, IWzory
    {
        //KLASA RODZIC


        private readonly IWzory m;

        /// <summary>
        /// Used implicitly by subclass constructors, so building a subclass does not run the XML
        /// type dispatch again.
        /// </summary>
        public MalachitAL100Main()
        {

        }

        protected int szerokoscProfilu;
        protected int wsuniecieProfliWyp;
        protected int odstepSlupaDoPoprzeczkiGornej;
        protected int odstepMiedzyProfilemPierwszymDrugim;
        protected int wysokoscScietejCzesciProfila;

        /// <summary>
        /// Base end-cap heights for infill profiles, handle-side stiles and hinge-side stiles.
        /// </summary>
        protected double wysZaslepProfilWypel = 1.6;
        protected double wysZaslepProfilOdKlam = 2;
        protected double wysZaslepProfilOdZawias = 2.5;

        public MalachitAL100Main(object xml)
        {
            var typElementu = ZwrocTypElementuXML(xml);
            // An element type not listed here leaves m unassigned.
            switch (typElementu)
            {
                case TypElementu.Przeslo:
                    m = new Przeslo(xml);
                    break;

                case TypElementu.Furtka:
                    m = new Furtka(xml);
                    break;

                case TypElementu.BramaDwuskrzydlowa:
                    m = new BramaDwuskrzydlowa(xml);
                    break;

                case TypElementu.BramaPrzesuwna:
                    m = new BramaPrzesuwna(xml);
                    break;
            }
        }

        public virtual ElementKonstrukcji GetElementKonstrukcji()
        {
            return m.GetElementKonstrukcji();
        }

        /// <summary>
        /// Checks run in order and the first failure sets BladWzoru and returns false. Zero
        /// profiles only records an error code and still lets drawing continue.
        /// </summary>
        protected bool SprawdzPoprawnosc(ref ElementKonstrukcji elKonst)
        {
            if (WymusBladRysowania)
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.WymuszoneZAplikacji;
                return false;
            }

            if (CzyPoprawneWymiary() == false || CzyLuk)
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.NieprawidloweParametryWejsciowe;
                return false;
            }

            if (CzyBramaDwuskrzydlowaSymetryczna() == false)
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.BramaAsymertycznaLubJednoskrzydlowa;
                return false;
            }

            if (ilPret == 0)
                elKonst.BladWzoru = BladRysowaniaWzoru.BladWzoruRozstawPretowWypelnienia;

            if (BladWstawieniaWycieciaPodSkrzynkeInstalacyjna())
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.NieprawidloweWycieciePodSkrzynke;
                return false;
            }

            return true;
        }
    }
}
