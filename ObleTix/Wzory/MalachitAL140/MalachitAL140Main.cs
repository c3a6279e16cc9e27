/*
 * Base for the aluminium Malachit 140 patterns. The XML constructor reads the element type, builds
 * the matching Przeslo, Furtka, BramaDwuskrzydlowa or BramaPrzesuwna, and GetElementKonstrukcji
 * forwards to it. Concrete classes use the parameterless constructor and override
 * GetElementKonstrukcji. They share the profile fields and cap heights declared here and call
 * SprawdzPoprawnosc before drawing.
 */
using ObleTix.Konstrukcje;

namespace ObleTix.Wzory.MalachitAL140
{
    public class MalachitAL140Main : WzorMain_Malachity, IWzory
    {
        private readonly IWzory m;

        protected int szerokoscProfilu;
        protected int wsuniecieProfliWyp;
        protected int odstepSlupaDoPoprzeczkiGornej;
        protected int odstepMiedzyProfilemPierwszymDrugim;
        protected int wysokoscScietejCzesciProfila;

        /// <summary>
        /// Cap heights for fill profiles, lock-side frame profiles and hinge-side frame profiles;
        /// subclasses pass them as parametric heights.
        /// </summary>
        protected double wysZaslepProfilWypel = 1.6;
        protected double wysZaslepProfilOdKlam = 2;
        protected double wysZaslepProfilOdZawias = 2.5;

        public MalachitAL140Main() { }

        public MalachitAL140Main(object xml)
        {
            // Only the four listed types assign m; for any other type it stays null.
            switch (ZwrocTypElementuXML(xml))
            {
                case TypElementu.Przeslo: m = new Przeslo(xml); break;
                case TypElementu.Furtka: m = new Furtka(xml); break;
                case TypElementu.BramaDwuskrzydlowa: m = new BramaDwuskrzydlowa(xml); break;
                case TypElementu.BramaPrzesuwna: m = new BramaPrzesuwna(xml); break;
            }
        }

        public virtual ElementKonstrukcji GetElementKonstrukcji()
        {
            return m.GetElementKonstrukcji();
        }

        /// <summary>
        /// Checks run in order, and the first failing one sets BladWzoru and returns false. A zero
        /// bar count sets its error without returning. A later failing check overwrites that error;
        /// otherwise the method returns true with the error kept.
        /// </summary>
        protected bool SprawdzPoprawnosc(ref ObleTix.Konstrukcje.ElementKonstrukcji elKonst)
        {
            if (WymusBladRysowania)
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.WymuszoneZAplikacji;
                return false;
            }
            if (!CzyPoprawneWymiary() || CzyLuk)
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.NieprawidloweParametryWejsciowe;
                return false;
            }
            if (!CzyBramaDwuskrzydlowaSymetryczna())
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.BramaAsymertycznaLubJednoskrzydlowa;
                return false;
            }
            if (ilPret == 0)
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.BladWzoruRozstawPretowWypelnienia;
            }
            if (BladWstawieniaWycieciaPodSkrzynkeInstalacyjna())
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.NieprawidloweWycieciePodSkrzynke;
                return false;
            }
            return true;
        }

    }


}
