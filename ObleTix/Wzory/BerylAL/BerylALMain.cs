/*
 * Chooses the drawing class for a BerylAL element from the XML element type and forwards drawing
 * to it. It also gives subclasses a shared validation step. A subclass such as Furtka decodes the
 * XML itself and overrides GetElementKonstrukcji. Before drawing, it calls SprawdzPoprawnosc and
 * draws an individual-design placeholder if that returns false.
 */
using ObleTix.Konstrukcje;
using ObleTix.Wzory.BerylAL;

namespace ObleTix.Wzory.BerylAL
{
    public class BerylALMain : WzorMain_Malachity, IWzory
	{
		readonly IWzory m;

		protected int szerokoscProfilu;
		protected int wsuniecieProfliWyp;
		protected int odstepSlupaDoPoprzeczkiGornej;
		protected int odstepMiedzyProfilemPierwszymDrugim;
		protected int wysokoscScietejCzesciProfila;

		/// <summary>
		/// Cap heights for the fill profiles and for the lock-side and hinge-side posts; Furtka
		/// assigns the last two to left or right by opening direction.
		/// </summary>
		protected double wysZaslepProfilWypel = 1.6;
		protected double wysZaslepProfilOdKlam = 2;
		protected double wysZaslepProfilOdZawias = 2.5;

		/// <summary>
		/// Subclass constructors such as Furtka's chain here, so they do not build a second element
		/// from the XML.
		/// </summary>
		public BerylALMain()
		{

		}
		public BerylALMain(object xml)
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
				default:
					break;
			}
		}

		public virtual ElementKonstrukcji GetElementKonstrukcji()
		{
			return (m.GetElementKonstrukcji());
		}

		/// <summary>
		/// Checks run in order, and the first failure writes its error into elKonst and returns
		/// false.
		/// </summary>
		protected bool SprawdzPoprawnosc(ref ElementKonstrukcji elKonst)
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

			// This records the error without returning, so the later check still runs and the
			// method can return true with this error set.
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
