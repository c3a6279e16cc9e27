/*
 * Builds the drawing of a single-leaf gate in the Ametyst pattern. The constructor decodes the XML
 * parameters, derives the heights and the inner fill width So, and then gets the bar count,
 * spacing and end offsets from the bar-placement helper. GetElementKonstrukcji reads those
 * inherited fields to add the parts to one ElementKonstrukcji: two posts with caps, three
 * crossbars, optional mounting channels, two hinges (plus anchors for glued hinges), alternating
 * long and short bars, then the lock, the catch and an optional mailbox. The opening direction
 * sets the post offset, the hinge side, the side the bars start from and the lock side. If
 * validation fails, only a placeholder drawing is returned.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Wzory.Ametyst
{
	/// <summary>
	/// Single-leaf gate of the Ametyst pattern. Two frame posts enclose an inner fill width So,
	/// with clearance left for the hinge and the lock stop.
	/// </summary>
	internal class Furtka : AmetystMain
	{
		/// <summary>
		/// Holds the result of the latest GetElementKonstrukcji call, which creates it anew each
		/// time.
		/// </summary>
		private ElementKonstrukcji elemFurtka;

		/// <summary>
		/// This flag limits PoliczRozstaw to one change of the bar count. A second attempt fails by
		/// setting ilPret to zero.
		/// </summary>
		private bool juzZmienianoIloscPretow;

		/// <summary>
		/// LiczParametry sets So, which PoliczPrety hands to the helper, so these calls must stay
		/// in this order after decoding.
		/// </summary>
		public Furtka(object xml)
		{
			this.DekodujParametryXML(xml);
			this.LiczParametry();
			this.PoliczPrety();
		}

		private void LiczParametry()
		{
			this.szerProfilWyp = 15.0;
			// Short bars are based on half of the height below the arch. For example, H 2000 with
			// wysLuku 200 gives 900.
			this.DlugoscPretowKrotkichBezGrota = !this.CzyLuk ? ((double)this.H / 2.0) : (((double)this.H - this.wysLuku) / 2.0);
			if (this.CzyLuk)
			{
				this.H1 = this.H - this.wysLuku;
			}
			else
			{
				this.H1 = this.H;
			}
			// Any end piece other than P0 selects the 1.2 mm wall profile; P0 keeps 1.0 mm.
			this.ProfilWypelnienia = ((this.ZakonczeniePretow != Grot.P0) ? "15x15x1.2" : "15x15x1.0");
			this.ProfilPoprzeczki = "40x40x2.0";
			this.PrzekrojKonstrukcji = "40x40x2.0";
			this.DRamy = 40;
			this.ProfilPoprzeczkaDodatkowa = this.ProfilPoprzeczki;
			this.DPoprzeczkaDodatkowa = this.DRamy;
			this.rozstaw = 75.0;
			// PoliczRozstaw reads these two range fields, while PoliczPrety passes its own 50..75
			// range to the helper.
			this.o1_ZakresMax = 75.0;
			this.o1_ZakresMin = 42.5;
			this.wysPG = 150;
			// When a reference height for a decorative element is set, the middle crossbar follows
			// LiczPolozeniePoprzeczki instead of the short-bar height.
			this.wysPSr = ((this.wysPrzesloOdniesieniaElementOzdobny == 0.0) ? (this.DlugoscPretowKrotkichBezGrota - 150.0) : (this.H1 - this.LiczPolozeniePoprzeczki()));
			// With DRamy 40 the bottom crossbar sits 140 above the bottom edge.
			this.wysPD = 100 + this.DRamy;
			// The hinge type must be decided before the hinge clearance is read on the next line.
			this.WyznaczRodzajZawiasowFurtkaWzoryPionowe();
			// Both clearances are subtracted from L below, so they set how much width is left for
			// the fill.
			this.DZawias = this.GetPrzestrzenNaZawias();
			this.DZamek = this.GetPrzestrzenNaZderzakFurtka();
			// Example: L = 1000, DZawias = 30, DZamek = 20, DRamy = 40 gives So = 1000 - (30 + 20
			// + 80) = 870, and 850 with C-channel mounting.
			this.So = (double)this.L - (this.DZawias + this.DZamek + (double)(2 * this.DRamy));
			// The 20 taken off for C-channel mounting matches the 20-wide channels that
			// GetElementKonstrukcji places at both ends of L.
			if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
			{
				this.So -= 20.0;
			}
			// Handle height is 1030, lowered one-for-one when the frame is under 1290. For example
			// H1 = 1200 gives 940.
			if (this.H1 < 1290.0)
			{
				this.Hk = 1030.0 - (1290.0 - this.H1);
			}
			else
			{
				this.Hk = 1030.0;
			}
		}

		/// <summary>
		/// Uses a single field and no decorative elements. The helper is given 15 as the
		/// reinforcing bar width too, so every bar is an ordinary 15 bar. Its count, spacing and
		/// both end offsets overwrite the fields set in LiczParametry, and o1bis is later used as
		/// the start offset for the bars.
		/// </summary>
		private void PoliczPrety()
		{
			RozmieszczeniePretow rozmieszczeniePretow = new RozmieszczeniePretow();
			rozmieszczeniePretow.So = this.So;
			rozmieszczeniePretow.szerokoscPreta = this.szerProfilWyp;
			rozmieszczeniePretow.szerokoscPretaWzmocnieniowego = this.szerProfilWyp;
			rozmieszczeniePretow.o1_ZakresMin = 50.0;
			rozmieszczeniePretow.o1_ZakresMax = 75.0;
			rozmieszczeniePretow.rozstawKsiazkowy = 75.0;
			rozmieszczeniePretow.rozstawKsiazkowyMax = 77.0;
			rozmieszczeniePretow.rozstawKsiazkowyMin = 73.0;
			rozmieszczeniePretow.ilePol = 1;
			rozmieszczeniePretow.ileElementowOzdobnych = 0;
			rozmieszczeniePretow.typElementu = RozmieszczeniePretow.TypElementu.furtka;
			RozmieszczeniePretow rozmieszczeniePretow2 = rozmieszczeniePretow;
			rozmieszczeniePretow2.Policz();
			this.ilPret = rozmieszczeniePretow2.iloscPretow;
			this.rozstaw = rozmieszczeniePretow2.rozstaw;
			this.o1 = rozmieszczeniePretow2.odlegloscDoOsiPierszegoPreta;
			this.o1bis = rozmieszczeniePretow2.odlegloscDoOsiOstatniegoPreta;
		}

		/// <summary>
		/// Centres the bars in So and then moves the spacing 1 mm at a time until the offset o1
		/// fits its range. Once the spacing reaches 77 or 71, the bar count changes by two and the
		/// spacing resets to 75, but only once. Otherwise it ends with ilPret = 0.
		/// </summary>
		private void PoliczRozstaw()
		{
			// Example: So = 870, 11 bars, spacing 75 gives o1 = (870 - 750) / 2 = 60.
			this.o1 = Math.Round((this.So - (double)(this.ilPret - 1) * this.rozstaw) / 2.0, 2);
			// The offset is the same on both ends because the bars are centred.
			this.o1bis = this.o1;
			// Each recursive call recomputes o1 with the changed spacing. For example, So 920 with
			// 11 bars gives 85 at spacing 75 and 80 at 76. At 77 it gives 75, which fits.
			if (this.o1 > this.o1_ZakresMax)
			{
				if (this.rozstaw >= 77.0)
				{
					if (this.juzZmienianoIloscPretow)
					{
						this.ilPret = 0;
						return;
					}
					// Adding two bars takes two more spacings out of So, so o1 drops by one
					// spacing. The count keeps its parity, so the long/short alternation at both
					// ends is unchanged.
					this.ilPret += 2;
					this.rozstaw = 75.0;
					this.juzZmienianoIloscPretow = true;
				}
				else
				{
					this.rozstaw += 1.0;
				}
				this.PoliczRozstaw();
			}
			if (this.o1 < this.o1_ZakresMin)
			{
				if (this.rozstaw <= 71.0)
				{
					if (this.juzZmienianoIloscPretow)
					{
						this.ilPret = 0;
						return;
					}
					// Removing two bars frees two spacings, so o1 grows by one spacing.
					this.ilPret -= 2;
					this.rozstaw = 75.0;
					this.juzZmienianoIloscPretow = true;
				}
				else
				{
					this.rozstaw -= 1.0;
				}
				this.PoliczRozstaw();
			}
		}

		/// <summary>
		/// Nothing is drawn unless validation passes. After that, parts are added in a fixed order:
		/// frame, crossbars, channels, hinges, bars, lock and catch, mailbox.
		/// </summary>
		public override ElementKonstrukcji GetElementKonstrukcji()
		{
			this.elemFurtka = new ElementKonstrukcji();
			if (!this.SprawdzPoprawnosc(ref this.elemFurtka))
			{
				this.elemFurtka.AddToListaPrymitywow(this.RysujDoIndywidualnegoOpracowania());
				return this.elemFurtka;
			}
			// num is the X of the left post's outer edge, and every other X is offset from it.
			// Example: PktWstaw.X 0, DZawias 30, DZamek 20, So 870 with P_PO gives num 30. The
			// right post then spans 940..980, which leaves 20 up to L 1000.
			double num = this.PktWstaw.X;
			// The left post is shifted by the clearance on whichever side the hinges or the lock
			// stop sit. The C-channel adds its 20 on the lock side only here.
			if (this.kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || this.kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
			{
				num = this.PktWstaw.X + this.DZawias;
			}
			else if (this.kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || this.kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
			{
				num = this.PktWstaw.X + this.DZamek;
				if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
				{
					num += 20.0;
				}
			}
			ElementKonstrukcji elementKonstrukcji = this.elemFurtka;
			// Y grows downward here. The bottom edge is PktWstaw.Y + H and the post top is H1
			// above it.
			ProfilRamy profilRamy = new ProfilLewy();
			profilRamy.XWstaw = num;
			profilRamy.DlugoscProfil = this.H1;
			profilRamy.SzerokoscProfil = (double)this.DRamy;
			profilRamy.RysowacWypelnienie = true;
			profilRamy.YDolnejKrawedzi = this.PktWstaw.Y + (double)this.H;
			profilRamy.PrzekrojProfil = this.PrzekrojKonstrukcji;
			elementKonstrukcji.AddToList(profilRamy);
			ElementKonstrukcji elementKonstrukcji2 = this.elemFurtka;
			ZakonczenieKsztaltownikowNOFPionowe zakonczenieKsztaltownikowNOFPionowe = new ZakonczenieKsztaltownikowNOFPionowe();
			// The post cap sits centred on the post at the frame top, which is H1 below the bottom
			// edge.
			zakonczenieKsztaltownikowNOFPionowe.pktWstawienia = new Point(num + (double)this.DRamy / 2.0, this.PktWstaw.Y + (double)this.H - this.H1);
			zakonczenieKsztaltownikowNOFPionowe.SzerokoscZakonczenia = (double)this.DRamy;
			zakonczenieKsztaltownikowNOFPionowe.WysokoscZakonczenia = 15.0;
			elementKonstrukcji2.AddToList(zakonczenieKsztaltownikowNOFPionowe);
			ElementKonstrukcji elementKonstrukcji3 = this.elemFurtka;
			ProfilRamy profilRamy2 = new ProfilPrawy();
			// The right post starts right after the fill width.
			profilRamy2.XWstaw = num + (double)this.DRamy + this.So;
			profilRamy2.DlugoscProfil = this.H1;
			profilRamy2.SzerokoscProfil = (double)this.DRamy;
			profilRamy2.RysowacWypelnienie = true;
			profilRamy2.YDolnejKrawedzi = this.PktWstaw.Y + (double)this.H;
			profilRamy2.PrzekrojProfil = this.PrzekrojKonstrukcji;
			elementKonstrukcji3.AddToList(profilRamy2);
			ElementKonstrukcji elementKonstrukcji4 = this.elemFurtka;
			ZakonczenieKsztaltownikowNOFPionowe zakonczenieKsztaltownikowNOFPionowe2 = new ZakonczenieKsztaltownikowNOFPionowe();
			zakonczenieKsztaltownikowNOFPionowe2.pktWstawienia = new Point(num + (double)this.DRamy + this.So + (double)this.DRamy / 2.0, this.PktWstaw.Y + (double)this.H - this.H1);
			zakonczenieKsztaltownikowNOFPionowe2.SzerokoscZakonczenia = (double)this.DRamy;
			zakonczenieKsztaltownikowNOFPionowe2.WysokoscZakonczenia = 15.0;
			elementKonstrukcji4.AddToList(zakonczenieKsztaltownikowNOFPionowe2);
			// The crossbars are added top, middle, bottom. The bar loop relies on this order when
			// it takes indices 1 and 2 for short bars.
			List<Poprzeczka> list = new List<Poprzeczka>();
			ElementKonstrukcji elementKonstrukcji5 = this.elemFurtka;
			Poprzeczka poprzeczka = new PoprzeczkaGorna();
			poprzeczka.Dp = this.So;
			poprzeczka.Gp = (double)this.DRamy;
			poprzeczka.X = num + (double)this.DRamy;
			// The top crossbar is measured down from the drawing top and moves down by the arch
			// height when the gate is arched.
			poprzeczka.wysokoscMontazu = (this.CzyLuk ? (this.PktWstaw.Y + this.wysLuku + (double)this.wysPG) : (this.PktWstaw.Y + (double)this.wysPG));
			poprzeczka.RysowacWypelnienie = true;
			poprzeczka.PrzekrojProfilPoprzeczki = this.ProfilPoprzeczki;
			elementKonstrukcji5.AddToList(poprzeczka);
			list.Add(poprzeczka);
			ElementKonstrukcji elementKonstrukcji6 = this.elemFurtka;
			Poprzeczka poprzeczka2 = new PoprzeczkaSrodkowa();
			poprzeczka2.Dp = this.So;
			poprzeczka2.Gp = (double)this.DPoprzeczkaDodatkowa;
			poprzeczka2.X = num + (double)this.DRamy;
			// The middle crossbar sits wysPSr above the bottom edge.
			poprzeczka2.wysokoscMontazu = this.PktWstaw.Y + (double)this.H - this.wysPSr;
			poprzeczka2.RysowacWypelnienie = true;
			poprzeczka2.PrzekrojProfilPoprzeczki = this.ProfilPoprzeczkaDodatkowa;
			elementKonstrukcji6.AddToList(poprzeczka2);
			list.Add(poprzeczka2);
			ElementKonstrukcji elementKonstrukcji7 = this.elemFurtka;
			Poprzeczka poprzeczka3 = new PoprzeczkaDolna();
			poprzeczka3.Dp = this.So;
			poprzeczka3.Gp = (double)this.DRamy;
			poprzeczka3.X = num + (double)this.DRamy;
			poprzeczka3.wysokoscMontazu = this.PktWstaw.Y + (double)this.H - (double)this.wysPD;
			poprzeczka3.RysowacWypelnienie = true;
			poprzeczka3.PrzekrojProfilPoprzeczki = this.ProfilPoprzeczki;
			elementKonstrukcji7.AddToList(poprzeczka3);
			list.Add(poprzeczka3);
			// The channels are drawn only for C-channel mounting, one flush with each end of L,
			// each 20 wide and the full frame height.
			if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
			{
				ElementKonstrukcji elementKonstrukcji8 = this.elemFurtka;
				CeownikMontazowyZawias ceownikMontazowyZawias = new CeownikMontazowyZawias();
				ceownikMontazowyZawias.XWstaw = this.PktWstaw.X;
				ceownikMontazowyZawias.DlugoscCeownik = this.H1;
				ceownikMontazowyZawias.SzerokoscCeownik = 20;
				ceownikMontazowyZawias.YDolnejKrawedzi = this.PktWstaw.Y + (double)this.H;
				ceownikMontazowyZawias.PrzekrojCeownik = "60x20";
				ceownikMontazowyZawias.RysowacWypelnienie = true;
				elementKonstrukcji8.AddToList(ceownikMontazowyZawias);
				ElementKonstrukcji elementKonstrukcji9 = this.elemFurtka;
				CeownikMontazowyZawias ceownikMontazowyZawias2 = new CeownikMontazowyZawias();
				// The second channel is placed flush with the right end of the total width L.
				ceownikMontazowyZawias2.XWstaw = this.PktWstaw.X + (double)this.L - 20.0;
				ceownikMontazowyZawias2.DlugoscCeownik = this.H1;
				ceownikMontazowyZawias2.SzerokoscCeownik = 20;
				ceownikMontazowyZawias2.YDolnejKrawedzi = this.PktWstaw.Y + (double)this.H;
				ceownikMontazowyZawias2.PrzekrojCeownik = "60x20";
				ceownikMontazowyZawias2.RysowacWypelnienie = true;
				elementKonstrukcji9.AddToList(ceownikMontazowyZawias2);
			}
			// If the opening direction matches neither pair, both hinge points stay at (0,0) and
			// zawiasyPrawe stays false.
			Point pktWstawienia = new Point(0.0, 0.0);
			Point pktWstawienia2 = new Point(0.0, 0.0);
			bool zawiasyPrawe = false;
			// For left-side hinges, X starts at the left end of L and moves in by the channel
			// width or by the hinge clearance, depending on the mounting type.
			double num2 = this.PktWstaw.X;
			if (this.kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || this.kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
			{
				if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
				{
					num2 += 20.0;
				}
				if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
				{
					num2 += this.DZawias;
				}
				// Hinges are centred on the top and bottom crossbars and placed on the side that
				// the opening direction selects.
				pktWstawienia = new Point(num2, this.CzyLuk ? (this.PktWstaw.Y + this.wysLuku + (double)this.wysPG + (double)this.DRamy / 2.0) : (this.PktWstaw.Y + (double)this.wysPG + (double)this.DRamy / 2.0));
				pktWstawienia2 = new Point(num2, this.PktWstaw.Y + (double)this.H - (double)this.wysPD + (double)this.DRamy / 2.0);
			}
			else if (this.kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || this.kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
			{
				// For right-side hinges, X starts from the right end of L and moves inward by the
				// same amounts.
				num2 = this.PktWstaw.X + (double)this.L;
				if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
				{
					num2 -= 20.0;
				}
				if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
				{
					num2 -= this.DZawias;
				}
				zawiasyPrawe = true;
				pktWstawienia = new Point(num2, this.CzyLuk ? (this.PktWstaw.Y + this.wysLuku + (double)this.wysPG + (double)this.DRamy / 2.0) : (this.PktWstaw.Y + (double)this.wysPG + (double)this.DRamy / 2.0));
				pktWstawienia2 = new Point(num2, this.PktWstaw.Y + (double)this.H - (double)this.wysPD + (double)this.DRamy / 2.0);
			}
			ElementKonstrukcji elementKonstrukcji10 = this.elemFurtka;
			// Both hinges share type, side, direction and clearance; only their points differ.
			Zawias zawias = new Zawias();
			zawias.pktWstawienia = pktWstawienia;
			zawias.typMontazu = this.typMontazuFurtkaBrama;
			zawias.rodzajZawiasu = this.rodzajZawiasow;
			zawias.ZawiasyPrawe = zawiasyPrawe;
			zawias.KierunekOtwierania = this.GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180();
			zawias.PrzestrzenNaZawias = this.DZawias;
			elementKonstrukcji10.AddToList(zawias);
			ElementKonstrukcji elementKonstrukcji11 = this.elemFurtka;
			Zawias zawias2 = new Zawias();
			zawias2.pktWstawienia = pktWstawienia2;
			zawias2.typMontazu = this.typMontazuFurtkaBrama;
			zawias2.rodzajZawiasu = this.rodzajZawiasow;
			zawias2.ZawiasyPrawe = zawiasyPrawe;
			zawias2.KierunekOtwierania = this.GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180();
			zawias2.PrzestrzenNaZawias = this.DZawias;
			elementKonstrukcji11.AddToList(zawias2);
			// Anchors are added only for glued hinges, at the same points as the hinges.
			if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
			{
				ElementKonstrukcji elementKonstrukcji12 = this.elemFurtka;
				Kotwa kotwa = new Kotwa();
				kotwa.PktWstawienia = pktWstawienia;
				kotwa.RodzajZawiasu = this.rodzajZawiasow;
				kotwa.ZawiasyPrawe = zawiasyPrawe;
				elementKonstrukcji12.AddToList(kotwa);
				ElementKonstrukcji elementKonstrukcji13 = this.elemFurtka;
				Kotwa kotwa2 = new Kotwa();
				kotwa2.PktWstawienia = pktWstawienia2;
				kotwa2.RodzajZawiasu = this.rodzajZawiasow;
				kotwa2.ZawiasyPrawe = zawiasyPrawe;
				elementKonstrukcji13.AddToList(kotwa2);
			}
			double num3 = 0.0;
			double num4 = 0.0;
			int num5 = 1;
			// num3 is the distance from the starting post face to the first bar axis. num4 is that
			// face's X, and num5 is the direction the bars advance.
			num3 = this.o1bis;
			// Bars are laid out from the side opposite the hinges. num5 gives the direction, so
			// with P_PO or L_UL the bars run leftwards from the right post.
			if (this.kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || this.kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
			{
				// Bars start at the inner face of the right post and advance leftward.
				num4 = num + (double)this.DRamy + this.So;
				num5 = -1;
			}
			else if (this.kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || this.kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
			{
				num4 = num + (double)this.DRamy;
				num5 = 1;
			}
			double num6 = this.So;
			// The arch spans the fill width So. Its rise is wysLuku for arched gates and zero
			// otherwise.
			LukWzoru lukWzoru = this.CzyLuk ? new LukWzoru(this.wysLuku, num6, (double)this.H) : new LukWzoru(0.0, num6, (double)this.H);
			this.ZwrocWysokoscGrota();
			for (int i = 0; i < this.ilPret; i++)
			{
				double num8;
				// Here the odd indices are the long arched bars, which is the reverse of the
				// panel.
				if (i % 2 != 0)
				{
					double pktSrodkaSzer = num + (double)this.DRamy + this.So / 2.0;
					// x is always measured from the left inner face, whichever direction the bars
					// advance.
					double x = num + (double)this.DRamy + num3 + (double)i * this.rozstaw;
					double num9 = this.WyznaczDeltaDlaRysowaniaPretow(x, pktSrodkaSzer, TypElementu.Furtka, 0.0);
					// num10 is the distance of the bar from the fill centre, corrected by delta.
					// Example: So 870, num3 60, i 1, spacing 75 and delta 0 give 435 - 60 - 75 =
					// 300.
					double num10 = num6 / 2.0 - num3 - (double)i * this.rozstaw + num9;
					num8 = lukWzoru.LiczDlugoscProfiluWPozycji(num10);
				}
				else
				{
					// Short bars reach 150 above the middle crossbar.
					num8 = this.wysPSr + 150.0;
				}
				double num13;
				if (i % 2 != 0)
				{
					num13 = this.ZwrocWymiarWysokosciZakonczeniaPreta(this.ZakonczeniePretow);
				}
				else
				{
					num13 = this.ZwrocWymiarWysokosciZakonczeniaPreta(this.ZakonczeniePretowDolnych);
				}
				ZakonczeniePreta zakonczeniePreta = new ZakonczeniePreta();
				double dlugoscProfil = 0.0;
				if (i % 2 != 0)
				{
					// A long bar is shortened by its end-piece height, so bar plus end piece reach
					// the arch height num8.
					dlugoscProfil = num8 - num13;
					// Example: with num 30, DRamy 40 and So 870, num4 is 940 and num5 is -1. Bar 0
					// then lands at 880 and bar 1 at 805.
					zakonczeniePreta = new ZakonczeniePreta(new Point(num4 + (double)num5 * (num3 + (double)i * this.rozstaw), this.PktWstaw.Y + (double)this.H - num8));
					zakonczeniePreta.grot = this.ZakonczeniePretow;
				}
				else
				{
					dlugoscProfil = num8;
					// A short bar keeps its full length, so its end piece starts above the bar
					// top.
					zakonczeniePreta = new ZakonczeniePreta(new Point(num4 + (double)num5 * (num3 + (double)i * this.rozstaw), this.PktWstaw.Y + (double)this.H - num8 - num13));
					zakonczeniePreta.grot = this.ZakonczeniePretowDolnych;
				}
				// The returned object replaces the one built above, so it must be assigned back
				// before it is added.
				zakonczeniePreta = zakonczeniePreta.WybierzZakonczeniePreta();
				KsztaltownikPionowy ksztaltownikPionowy = new KsztaltownikPionowy();
				ksztaltownikPionowy.DlugoscKszt = dlugoscProfil;
				// Short bars skip the top crossbar and collide only with the middle and bottom
				// ones (list indices 1 and 2).
				ksztaltownikPionowy.PoprzeczkiKolizyjne = ((i % 2 != 0) ? list : list.GetRange(1, 2));
				ksztaltownikPionowy.RysowacWypelnienie = true;
				ksztaltownikPionowy.SzerokoscKszt = this.szerProfilWyp;
				ksztaltownikPionowy.XWstaw = num4 + (double)num5 * (num3 + (double)i * this.rozstaw);
				// Every bar rises from the bottom edge. The crossbars in PoprzeczkiKolizyjne are
				// the ones it is drawn against.
				ksztaltownikPionowy.YDolnejKrawedziKszt = this.PktWstaw.Y + (double)this.H;
				ksztaltownikPionowy.Przekroj = this.ProfilWypelnienia;
				this.elemFurtka.AddToList(ksztaltownikPionowy);
				this.elemFurtka.AddToList(zakonczeniePreta);
			}
			Point pktWstawienia3 = new Point(0.0, 0.0);
			Point pktWstawienia4 = new Point(0.0, 0.0);
			bool zamekPoPrawej = false;
			double przestrzenNaZderzakFurtka = this.GetPrzestrzenNaZderzakFurtka();
			if (this.kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || this.kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
			{
				zamekPoPrawej = true;
				// The lock sits on the inner face of the post opposite the hinges, at height Hk
				// above the bottom edge.
				pktWstawienia3 = new Point(num + (double)this.DRamy + this.So, this.PktWstaw.Y + (double)this.H - this.Hk);
				// The stop goes past the right post by its clearance, and the lock sits on the
				// post face.
				pktWstawienia4 = new Point(num + (double)(2 * this.DRamy) + this.So + przestrzenNaZderzakFurtka, pktWstawienia3.Y);
			}
			else if (this.kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || this.kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
			{
				pktWstawienia3 = new Point(num + (double)this.DRamy, this.PktWstaw.Y + (double)this.H - this.Hk);
				// Example: num 20 with a stop clearance of 20 puts the catch at X 0, which is the
				// left end of L when PktWstaw.X is 0.
				pktWstawienia4 = new Point(num - przestrzenNaZderzakFurtka, pktWstawienia3.Y);
			}
			ElementKonstrukcji elementKonstrukcji14 = this.elemFurtka;
			Zamek zamek = new Zamek();
			zamek.czyElektrozaczep = this.CzyElektrozaczep;
			zamek.rodzajKlamki = this.klamka;
			zamek.rodzajZamka = this.zamek;
			zamek.zamekPoPrawej = zamekPoPrawej;
			zamek.pktWstawienia = pktWstawienia3;
			// The lock and the catch share zamekPoPrawej and the same Y, so they stay on one side
			// and at one height.
			elementKonstrukcji14.AddToList(zamek);
			ElementKonstrukcji elementKonstrukcji15 = this.elemFurtka;
			ChwytakFurtki chwytakFurtki = new ChwytakFurtki();
			chwytakFurtki.czyElektrozaczep = this.CzyElektrozaczep;
			chwytakFurtki.rodzajZamka = this.zamek;
			chwytakFurtki.zamekPoPrawej = zamekPoPrawej;
			chwytakFurtki.pktWstawienia = pktWstawienia4;
			elementKonstrukcji15.AddToList(chwytakFurtki);
			if (this.SkrzynkaPocztowa != SkrzynkaListy.brak)
			{
				SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(this.SkrzynkaPocztowa, this.SkrzynkaPocztowaInnaWymiary);
				// In the gate the mailbox always hangs under the top crossbar, and the bar offset
				// is passed so it can line up with the bars.
				double ySkrzynki = this.PktWstaw.Y + (this.CzyLuk ? this.wysLuku : 0.0) + (double)this.wysPG + (double)this.DRamy;
				// The mailbox X is found within So from the inner face of the left post.
				double xSkrzynki = this.WyznaczXPolozeniaSkrzynka(num + (double)this.DRamy, skrzynka.GetSzerokoscSkrzynki, this.So, RodzajWzoru.pionowy, num3);
				skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
				skrzynka.TekstWarstwaJezykowa = this.StringSkrzynkaPocztowa;
				this.elemFurtka.AddToList(skrzynka);
			}
			return this.elemFurtka;
		}
	}
}
