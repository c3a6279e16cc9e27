/*
 * Shared base for the Malachit 120 pattern. The XML constructor picks the concrete pattern (fence
 * panel, gate, double gate or sliding gate) from the element type in the XML and delegates
 * GetElementKonstrukcji to it. The subclasses use the parameterless constructor, inherit the
 * protected dimension fields, and call SprawdzPoprawnosc before drawing.
 */
using netDxf.Entities;
using ObleTix.Konstrukcje;
using System.Windows;

namespace ObleTix.Wzory.Malachit120
{
    public class Malachit120Main : WzorMain_Malachity, IWzory
    {
        private readonly IWzory m;

        protected int szerCeownik;
        protected int wsuniecieProfliWyp;
        protected int odstepSlupaDoPoprzeczkiGornej;
        public Malachit120Main() { }

        /// <summary>
        /// Dispatching here cannot recurse, because each subclass constructor goes through the
        /// parameterless base constructor.
        /// </summary>
        public Malachit120Main(object xml)
        {
            switch (ZwrocTypElementuXML(xml))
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


		/// <summary>
		/// Subclasses such as Furtka override this, so the delegation to m applies only to an
		/// instance built with the XML constructor.
		/// </summary>
		public virtual ElementKonstrukcji GetElementKonstrukcji() => m.GetElementKonstrukcji();

		/// <summary>
		/// The checks run in order and the first one that fails stores its error code and returns
		/// false, so each element gets at most one of those errors.
		/// </summary>
		protected bool SprawdzPoprawnosc(ref ElementKonstrukcji elKonst)
		{
			if (WymusBladRysowania)
			{
				elKonst.BladWzoru = BladRysowaniaWzoru.WymuszoneZAplikacji;
				return false;
			}
			else if (!CzyPoprawneWymiary() || CzyLuk)
			{
				elKonst.BladWzoru = BladRysowaniaWzoru.NieprawidloweParametryWejsciowe;
				return false;
			}
			else if (!CzyBramaDwuskrzydlowaSymetryczna())
			{
				elKonst.BladWzoru = BladRysowaniaWzoru.BramaAsymertycznaLubJednoskrzydlowa;
				return false;
			}
			else if (ilPret == 0)
			{
				// A zero bar count only records the spacing error; the method still goes on to the
				// cutout check and can return true.
				elKonst.BladWzoru = BladRysowaniaWzoru.BladWzoruRozstawPretowWypelnienia;
			}

			// This check runs even after the bar count error above, and it replaces that error
			// code when it fails.
			if (BladWstawieniaWycieciaPodSkrzynkeInstalacyjna())
			{
				elKonst.BladWzoru = BladRysowaniaWzoru.NieprawidloweWycieciePodSkrzynke;
				return false;
			}

			return true;
		}
	}
}
