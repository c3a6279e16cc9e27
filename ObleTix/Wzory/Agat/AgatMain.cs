/*
 * Builds the construction element for an Agat pattern by reading the element type from the XML,
 * creating the matching Przeslo, Furtka, BramaDwuskrzydlowa or BramaPrzesuwna object and passing
 * GetElementKonstrukcji on to it. SprawdzPoprawnosc and UstawProfilWypelnienia are shared steps
 * for derived classes: one rejects bad input, the other sets the infill profile from the chosen
 * variant.
 */
using ObleTix.Konstrukcje;

namespace ObleTix.Wzory.Agat
{
	public class AgatMain : WzorMain, IWzory
	{
		private readonly IWzory m;

		public AgatMain()
		{
		}

		public AgatMain(object xml)
		{
			switch (this.ZwrocTypElementuXML(xml))
			{
			case TypElementu.Przeslo:
				this.m = new Przeslo(xml);
				break;
			case TypElementu.Furtka:
				this.m = new Furtka(xml);
				break;
			case TypElementu.BramaDwuskrzydlowa:
				this.m = new BramaDwuskrzydlowa(xml);
				break;
			case TypElementu.BramaPrzesuwna:
				this.m = new BramaPrzesuwna(xml);
				break;
			}
		}

		public virtual ElementKonstrukcji GetElementKonstrukcji()
		{
			return this.m.GetElementKonstrukcji();
		}

		/// <summary>
		/// Checks run in a fixed order and stop at the first failure, so only that error is written
		/// to BladWzoru and later checks are never evaluated; ilPret of zero means no bar spacing
		/// was found.
		/// </summary>
		protected bool SprawdzPoprawnosc(ref ElementKonstrukcji elKonst)
		{
			if (this.WymusBladRysowania)
			{
				elKonst.BladWzoru = BladRysowaniaWzoru.WymuszoneZAplikacji;
				return false;
			}
			if (!this.CzyPoprawneWymiary())
			{
				elKonst.BladWzoru = BladRysowaniaWzoru.NieprawidloweParametryWejsciowe;
				return false;
			}
			if (!this.CzyBramaDwuskrzydlowaSymetryczna())
			{
				elKonst.BladWzoru = BladRysowaniaWzoru.BramaAsymertycznaLubJednoskrzydlowa;
				return false;
			}
			if (this.ilPret == 0)
			{
				elKonst.BladWzoru = BladRysowaniaWzoru.BladWzoruRozstawPretowWypelnienia;
				return false;
			}
			if (this.BladWstawieniaWycieciaPodSkrzynkeInstalacyjna())
			{
				elKonst.BladWzoru = BladRysowaniaWzoru.NieprawidloweWycieciePodSkrzynke;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Any variant other than the three listed leaves szerProfilWyp and ProfilWypelnienia
		/// unchanged; e.g. v15_15 with P0 gives 15.0 and "15x15x1.0".
		/// </summary>
		protected void UstawProfilWypelnienia()
        {
            if (WariantAgat == WariantWypelnieniaAgat.v15_15)
            {
                szerProfilWyp = 15.0;
                ProfilWypelnienia = ZakonczeniePretow == Grot.P0 ? "15x15x1.0" : "15x15x1.2";
            }
            else if (WariantAgat == WariantWypelnieniaAgat.v20_20)
            {
                szerProfilWyp = 20.0;
                ProfilWypelnienia = "20x20x1.2";
            }
            else if (WariantAgat == WariantWypelnieniaAgat.v25_25)
            {
                szerProfilWyp = 25.0;
                ProfilWypelnienia = "25x25x1.5";
            }
        }
	}
}
