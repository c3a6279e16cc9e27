/*
 * Draws an Ametyst fence panel from XML parameters. The constructor must decode the XML first,
 * then derive the fixed dimensions, then compute the bar layout, because each step reads fields
 * set by the one before. GetElementKonstrukcji reads those fields. It validates them, then adds
 * the top, middle and bottom rails and vertical bars that alternate tall and short. It finishes
 * with the installation-box cutout and an optional mailbox, all added to one ElementKonstrukcji.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Wypelnienie;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Wzory.Ametyst
{
	public class Przeslo : AmetystMain
	{
		private ElementKonstrukcji elemPrzeslo;

		public Przeslo(object xml)
		{
			this.DekodujParametryXML(xml);
			this.LiczParametry();
			this.PoliczPrety();
		}

		private void LiczParametry()
		{
			this.szerProfilWyp = 15.0;
			// Short bars reach half the straight height; e.g. H = 1500 with no arch gives 750, so
			// wysPSr below becomes 600.
			this.DlugoscPretowKrotkichBezGrota = !this.CzyLuk ? (double)this.H / 2.0 : ((double)this.H - this.wysLuku) / 2.0;
			// Bars with the P0 ending use the thinner wall. Every other ending gets the 1.2 wall.
			this.ProfilWypelnienia = this.ZakonczeniePretow == Grot.P0 ? "15x15x1.0" : "15x15x1.2";
			// Panels longer than 1000 get the thicker rail wall.
			this.ProfilPoprzeczki = (double)this.L > 1000.0 ? "25x25x1.5" : "25x25x1.2";
			this.DRamy = 25;
			this.ProfilPoprzeczkaDodatkowa = this.ProfilPoprzeczki;
			this.DPoprzeczkaDodatkowa = 25;
			// rozstaw is only provisional: PoliczPrety overwrites it, and passes its own 49/78
			// spacing limits to the calculator instead of these o1 fields.
			this.rozstaw = 75.0;
			this.szerWypelnienia = (double)this.L;
			this.o1_ZakresMax = 75.0;
			this.o1_ZakresMin = 50.0;
			this.wysPG = 150;
			this.wysPSr = this.DlugoscPretowKrotkichBezGrota - 150.0;
			// The bottom rail sits 125 above the panel's lower edge (100 plus the frame depth).
			this.wysPD = 100 + this.DRamy;
			if (this.CzyLuk)
			{
				this.H1 = this.H - this.wysLuku;
			}
			else
			{
				this.H1 = this.H;
			}
		}

		public void PoliczPrety()
		{
			RozmieszczeniePretow rozmieszczeniePretow = new RozmieszczeniePretow();
			rozmieszczeniePretow.So = this.szerWypelnienia;
			rozmieszczeniePretow.szerokoscPreta = this.szerProfilWyp;
			rozmieszczeniePretow.o1_ZakresMin = 49.0;
			// Narrow panels get wider spacing limits; e.g. L = 300 gives a 78 maximum and a 72
			// minimum.
			rozmieszczeniePretow.o1_ZakresMax = (double)this.L <= 310.0 ? 78.0 : 75.0;
			rozmieszczeniePretow.rozstawKsiazkowy = 75.0;
			rozmieszczeniePretow.rozstawKsiazkowyMax = 78.0;
			rozmieszczeniePretow.rozstawKsiazkowyMin = (double)this.L <= 240.0 ? 71.0 : 72.0;
			rozmieszczeniePretow.ilePol = 1;
			rozmieszczeniePretow.ileElementowOzdobnych = 0;
			// With an odd count, the first and last bars have even indexes, so both ends of the
			// panel get tall bars.
			rozmieszczeniePretow.wymuszonaLiczbaPretow = RozmieszczeniePretow.WymuszonaLiczbaPretow.priorytetNieparzysta;
			rozmieszczeniePretow.typElementu = RozmieszczeniePretow.TypElementu.przeslo;
			RozmieszczeniePretow rozmieszczeniePretow2 = rozmieszczeniePretow;
			rozmieszczeniePretow2.Policz();
			// These results feed every bar position in GetElementKonstrukcji; o1 is the distance
			// to the first bar's axis.
			this.ilPret = rozmieszczeniePretow2.iloscPretow;
			this.rozstaw = rozmieszczeniePretow2.rozstaw;
			this.o1 = rozmieszczeniePretow2.odlegloscDoOsiPierszegoPreta;
			this.o1bis = rozmieszczeniePretow2.odlegloscDoOsiOstatniegoPreta;
		}

		public override ElementKonstrukcji GetElementKonstrukcji()
		{
			this.elemPrzeslo = new ElementKonstrukcji();
			this.elemPrzeslo.IloscPretow = this.ilPret;
			// IloscPretow is set before this check, so even a rejected element reports the bar
			// count; it then gets only the individual-study drawing.
			if (!this.SprawdzPoprawnosc(ref this.elemPrzeslo))
			{
				this.elemPrzeslo.AddToListaPrymitywow(this.RysujDoIndywidualnegoOpracowania());
				return this.elemPrzeslo;
			}
			List<Poprzeczka> list = new List<Poprzeczka>();
			ElementKonstrukcji elementKonstrukcji = this.elemPrzeslo;
			Poprzeczka poprzeczka = new PoprzeczkaGorna();
			poprzeczka.Dp = (double)this.L;
			poprzeczka.Gp = (double)this.DRamy;
			poprzeczka.X = this.PktWstaw.X;
			// Y grows downward from PktWstaw, so an arch pushes the top rail down by its height.
			poprzeczka.wysokoscMontazu = this.CzyLuk ? (this.PktWstaw.Y + this.wysLuku + (double)this.wysPG) : (this.PktWstaw.Y + (double)this.wysPG);
			poprzeczka.RysowacWypelnienie = true;
			poprzeczka.PrzekrojProfilPoprzeczki = this.ProfilPoprzeczki;
			elementKonstrukcji.AddToList(poprzeczka);
			list.Add(poprzeczka);
			ElementKonstrukcji elementKonstrukcji2 = this.elemPrzeslo;
			Poprzeczka poprzeczka2 = new PoprzeczkaSrodkowa();
			// Up to H = 1700 the middle rail spans only the bars: it starts 25 left of the first
			// bar's outer edge, and its length adds the bar width plus 50 to L − 2·o1.
			poprzeczka2.Dp = ((this.H <= 1700) ? ((double)this.L - 2.0 * this.o1 + (double)this.szerProfilWyp + 50.0) : ((double)this.L));
			poprzeczka2.Gp = (double)this.DPoprzeczkaDodatkowa;
			poprzeczka2.X = ((this.H <= 1700) ? (this.PktWstaw.X + this.o1 - (double)this.szerProfilWyp / 2.0 - 25.0) : this.PktWstaw.X);
			poprzeczka2.wysokoscMontazu = this.PktWstaw.Y + (double)this.H - this.wysPSr;
			poprzeczka2.RysowacWypelnienie = true;
			poprzeczka2.PrzekrojProfilPoprzeczki = this.ProfilPoprzeczkaDodatkowa;
			elementKonstrukcji2.AddToList(poprzeczka2);
			list.Add(poprzeczka2);
			ElementKonstrukcji elementKonstrukcji3 = this.elemPrzeslo;
			Poprzeczka poprzeczka3 = new PoprzeczkaDolna();
			poprzeczka3.Dp = (double)this.L;
			poprzeczka3.Gp = (double)this.DRamy;
			poprzeczka3.X = this.PktWstaw.X;
			poprzeczka3.wysokoscMontazu = this.PktWstaw.Y + (double)this.H - this.wysPD;
			poprzeczka3.RysowacWypelnienie = true;
			poprzeczka3.PrzekrojProfilPoprzeczki = this.ProfilPoprzeczki;
			elementKonstrukcji3.AddToList(poprzeczka3);
			list.Add(poprzeczka3);
			// Width between the axes of the outer bars minus one bar width, used as the arch span.
			double szerTotal = (double)this.L - 2.0 * this.o1 - (double)this.szerProfilWyp;
			// An arched panel uses a fixed 150 rise for the bar tops, not wysLuku.
			LukWzoru lukWzoru = this.CzyLuk ? new LukWzoru(150.0, szerTotal, (double)this.H) : new LukWzoru(0.0, szerTotal, (double)this.H);
			this.ZwrocWysokoscGrota();
			for (int i = 0; i < this.ilPret; i++)
			{
				double num2;
				double num3;
				double num4;
				// Even-index bars are tall and follow the arch: num3 is their horizontal offset
				// from the arch centre, corrected by the delta, and num4 is the arch-derived
				// length at that offset.
				if (i % 2 == 0)
				{
					double pktSrodkaSzer = this.PktWstaw.X + (double)this.L / 2.0;
					double x = this.PktWstaw.X + this.o1 + (double)i * this.rozstaw;
					num2 = this.WyznaczDeltaDlaRysowaniaPretow(x, pktSrodkaSzer, TypElementu.Przeslo, 0.0);
					num3 = szerTotal / 2.0 - (double)i * this.rozstaw + num2;
					num4 = lukWzoru.LiczDlugoscProfiluWPozycji(num3);
				}
				else
				{
					num4 = this.DlugoscPretowKrotkichBezGrota;
				}
				double num5 = 0.0;
				// Tall bars take the top ending and short bars take the lower-bar ending.
				num5 = ((i % 2 == 0) ? this.ZwrocWymiarWysokosciZakonczeniaPreta(this.ZakonczeniePretow) : this.ZwrocWymiarWysokosciZakonczeniaPreta(this.ZakonczeniePretowDolnych));
				ZakonczeniePreta zakonczeniePreta = new ZakonczeniePreta();
				double dlugoscProfil = 0.0;
				if (i % 2 == 0)
				{
					// A tall bar's profile is shortened by its ending so the tip stays within
					// num4, while a short bar keeps its full length and its ending sits above it.
					dlugoscProfil = num4 - num5;
					zakonczeniePreta = new ZakonczeniePreta(new Point(this.PktWstaw.X + this.o1 + (double)i * this.rozstaw, this.PktWstaw.Y + (double)this.H - num4));
					zakonczeniePreta.grot = this.ZakonczeniePretow;
				}
				else
				{
					dlugoscProfil = num4;
					zakonczeniePreta = new ZakonczeniePreta(new Point(this.PktWstaw.X + this.o1 + (double)i * this.rozstaw, this.PktWstaw.Y + (double)this.H - num4 - num5));
					zakonczeniePreta.grot = this.ZakonczeniePretowDolnych;
				}
				zakonczeniePreta = zakonczeniePreta.WybierzZakonczeniePreta();
				KsztaltownikPionowy ksztaltownikPionowy = new KsztaltownikPionowy();
				ksztaltownikPionowy.DlugoscKszt = dlugoscProfil;
				// Short bars stop below the top rail, so only the middle and bottom rails (list
				// items 1 and 2) are checked for collisions.
				ksztaltownikPionowy.PoprzeczkiKolizyjne = ((i % 2 != 0) ? list.GetRange(1, 2) : list);
				ksztaltownikPionowy.RysowacWypelnienie = true;
				ksztaltownikPionowy.SzerokoscKszt = this.szerProfilWyp;
				ksztaltownikPionowy.XWstaw = this.PktWstaw.X + this.o1 + (double)i * this.rozstaw;
				ksztaltownikPionowy.YDolnejKrawedziKszt = this.PktWstaw.Y + (double)this.H;
				ksztaltownikPionowy.Przekroj = this.ProfilWypelnienia;
				this.elemPrzeslo.AddToList(ksztaltownikPionowy);
				this.elemPrzeslo.AddToList(zakonczeniePreta);
			}
			// The cutout is added on every successful draw, sized from the cutout fields.
			SkrzynkaWyciecie wyciecie = new SkrzynkaWyciecie();
			wyciecie.pktWstawienia = new Point(this.XWycieciaPodSkrzynke, this.PktWstaw.Y + (double)this.H);
			wyciecie.WyciecieSzerokosc = this.SzerWycieciaPodSkrzynke;
			wyciecie.WyciecieWysokosc = this.WysWycieciaPodSkrzynke;
			this.elemPrzeslo.AddToList(wyciecie);
			if (this.SkrzynkaPocztowa != SkrzynkaListy.brak)
			{
				SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(this.SkrzynkaPocztowa, this.SkrzynkaPocztowaInnaWymiary);
				double ySkrzynki;
				// Up to H = 1700 the mailbox top is at the top of the straight part below the
				// arch; taller panels place it just under the top rail.
				if (this.H <= 1700)
				{
					ySkrzynki = (this.PktWstaw.Y + (double)this.H - this.H1);
				}
				else
				{
					ySkrzynki = this.PktWstaw.Y + (this.CzyLuk ? this.wysLuku : 0.0) + (double)this.wysPG + (double)this.DRamy;
				}
				double xSkrzynki = this.WyznaczXPolozeniaSkrzynka(this.PktWstaw.X, skrzynka.GetSzerokoscSkrzynki, (double)this.L, RodzajWzoru.pionowy, 0.0);
				skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
				skrzynka.TekstWarstwaJezykowa = this.StringSkrzynkaPocztowa;
				this.elemPrzeslo.AddToList(skrzynka);
			}
			return this.elemPrzeslo;
		}
	}
}
