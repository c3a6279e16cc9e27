using System;
using System.Windows;
using System.Windows.Media;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;

namespace ObleTix.Wzory.BerylAL {

	/// <summary>
	/// Brama przesuwna
	/// </summary>
	public class BramaPrzesuwna:BerylALMain {

		#region Deklaracje zmiennych lokalnych

		private ElementKonstrukcji elemBP;
		private int LGornyProfilRamy;
		private int DRamyGornyProfil;
		/// <summary>
		/// The number of narrow fields used for reinforcement: 4 when L is over 4990, otherwise 3.
		/// The drawing loop places one fewer vertical than this.
		/// </summary>
		private int ilPolMalych;
		private double XprofilPionowyPosrodku;
		private double szerPolaMalego;
		private int dProfilSrodkowy;
		private bool BramaZKlamka;
		/// <summary>
		/// Direction sign, +1 for opening P and -1 otherwise. It multiplies every horizontal
		/// offset, length and width so that one set of formulas draws the gate mirrored.
		/// </summary>
		private int wspKier = 1;

		/// <summary>
		/// Passed to every horizontal filling bar together with profilRombDlugoscSciecia, so all
		/// bars are drawn with the same bevelled bottom cut.
		/// </summary>
		private readonly bool profilPoziomyWypelnieniaRomb = true;
		private readonly double profilRombDlugoscSciecia = 46;

		#endregion

		#region Konstruktor

		/// <summary>
		/// The calls must run in this order. LiczParametry reads the values decoded from the XML
		/// (H, L, zamek, direction), and PoliczProfileWypelnienia needs the Hko and szerProfilWyp
		/// that LiczParametry sets.
		/// </summary>
		public BramaPrzesuwna(Object xml) {
			DekodujParametryXML(xml);
			LiczParametry();
			// The field is assigned only after the call returns, so ilPret ends up as the returned
			// count. For H 1500 that count is 13. ilPretNiestandardowych keeps whatever the method
			// set inside.
			ilPret = PoliczProfileWypelnienia();
		}
		
		#endregion

		#region Metody

		/// <summary>
		/// Fixes the profile dimensions first, because the widths, lengths and angle computed later
		/// depend on them (DRamyGornyProfil, Hd, Hn, szerProfilWyp).
		/// </summary>
		private void LiczParametry() {
			szerokoscProfilu = 40;
			szerProfilWyp = 100;
			rozstaw = 0;
			odstepMiedzyProfilemPierwszymDrugim = 12;
			wysokoscScietejCzesciProfila = 46;
			dProfilSrodkowy = 60;
			DRamyGornyProfil = 80;
			BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();
			CzyFalbana = false;


			// The lock height Hk is set only when a lock is chosen. For H 1000 it is 940 - 210 =
			// 730, for H 1500 it is 1020, and for H 1690 or more it is 1110. At H exactly 1210 the
			// first branch gives 940.
			if (zamek != RodzajZamka.brak)
			{
				if (H <= 1210)
				{
					Hk = 940 - (1210 - H);
				}
				else if (H > 1210 && H < 1690)
				{
					Hk = 1020;
				}
				else
				{
					Hk = 1110;
				}
			}

			//Profile poziome
			WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Poziome();

			//Szerokosc dla 100AL
			So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());
			XprofilPionowyPosrodku = So / 2 - dProfilSrodkowy / 2;
			//Dlugosc przeciwwagi
			Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int) So, Wzor);
			//Punkty startow
			PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);

			//Prawa strona
			Hn = 80;
			Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej();
			Ld = Ln - DRamy;
			Hd = 100;
			// Hc is the front profile height above the 80-high carrying profile. Hko also removes
			// the 100-high bottom profile. For H 1500 this gives Hc 1420 and Hko 1320, and Hko
			// becomes the filling height.
			Hc = H - Hn;
			Hko = H - Hn - Hd;
			Lz = 200;
			// The top profile spans the drawing width, one frame depth and the fixed 200 overhang,
			// so it is longer than the filling.
			LGornyProfilRamy = (int)So + DRamy + Lz;
			Hp = H + 100;

			// Any drive setting other than Naped gets the 80x80 guide post, and only Naped uses
			// 140x140.
			if (NapedBramy != RodzajNapeduBramy.Naped) {
				PrzekrojSlupaProwadzacego = "80x80";
				Lp = 80;
			}
			else {
				PrzekrojSlupaProwadzacego = "140x140";
				Lp = 140;
			}

			//Wspolczynnik dla kierunku otwierania
			if (kierunekOtwieraniaBP == KierunekOtwieraniaBP.P) {
				wspKier = 1;
			}
			else {
				wspKier = -1;
			}

			//Katy naciagu
			double przeciwlegla;
			 // The tension angle is atan of the frame height above its top edge over the
			 // counterweight length. It feeds the ProfilNaciag diagonal drawn later.
			 przeciwlegla = H - DRamy;
			KatNaciagRadiany = Math.Atan(przeciwlegla / Lprzeciwwaga);
			KatNaciagStopnie =  MathUtils.RadianyNaStopnie(KatNaciagRadiany);

			//Profile wypelnienia
			ilePol = 1;
			szerPola = (int) So;

			//Ilosc profili srodkowych
			if (L > 4990) {
				ilPolMalych = 4;
				szerPolaMalego = ((szerPola - DRamy) / 4d);
			}
			else {
				ilPolMalych = 3;
				szerPolaMalego = ((szerPola - DRamy) / 3d);
			}

		}
		
		/// <summary>
		/// Sets the edge offset o1 and zero spacing, then hands the bar calculation to
		/// PoliczMalachit_100AL for this element type.
		/// </summary>
		private (int, int) PoliczProfileWypelnienia2() {
			o1 = CzyFalbana ? 15 : 25;
			rozstaw = 0;
			return PoliczMalachit_100AL(o1, rozstaw, wysokoscScietejCzesciProfila,TypElementu.BramaPrzesuwna);
		}

		/// <summary>
		/// Returns how many 100-wide bars fit in Hko, truncated. The remainder of Hko minus both
		/// offsets decides between the standard and non-standard count. For Hko 1320: (1320 - 50) %
		/// 100 = 70, so the else branch sets the non-standard count from ilPret on entry, zeroes
		/// ilPret, and the method returns 13.
		/// </summary>
		private int PoliczProfileWypelnienia() {
			Hprofile = Hko;
			o1 = CzyFalbana ? 15 : 25;
		   double ilP = Hprofile /szerProfilWyp;
			dynamic temp2 = (Hprofile - 2 * o1) % (rozstaw + szerProfilWyp);
			if (temp2==100) {
				ilPret = ilPret + 1;
				ilPretNiestandardowych = 0;
			}
			else {
				ilPretNiestandardowych = ilPret + 1;
				if(temp2>100) {
					ilPretNiestandardowych++;
				}
				ilPret = 0;
			}

			return (int) ilP;
		}

		/// <summary>
		/// Metoda odpowiedzialna za zwrócenie kolekcji elementów budujących konstrukcję
		/// </summary>
		/// <returns>Kolekcja elementów budujących konstrukcję</returns>
		public override ElementKonstrukcji GetElementKonstrukcji() {
			elemBP = new ElementKonstrukcji();

			// The non-standard count is reported only when no standard bars remain and that count
			// is nonzero.
			if (ilPret == 0 && ilPretNiestandardowych != 0 ) {
				DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.IlePretow, ilPretNiestandardowych);
			}
			else {
				DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.IlePretow, ilPret);
			}
			DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, So + Lc);
		
			// If validation fails, only the individual-design drawing is added, and the geometry
			// below is never built.
			if (!SprawdzPoprawnosc(ref elemBP)) {
				elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
				return elemBP;
			}


			// The carrying profile runs along the very bottom at Y + H with signed length Ln.
			// Everything else is stacked on top of it.
			ProfilRamy profilNosny = new ProfilNosny {
				XWstaw = PktStartBrama.X,
				PrzekrojProfil = "80x80",
				DlugoscProfil = Ln * wspKier,
				RysowacWypelnienie = true,
				SzerokoscProfil = Hn,
				YDolnejKrawedzi = PktStartBrama.Y + H
			};
			elemBP.AddToList(profilNosny);

			ProfilRamy Profil280x60 = new ProfilCzolowy {
				XWstaw = PktStartBrama.X,
				PrzekrojProfil = "60x40x3.0",
				DlugoscProfil = Hc,
				RysowacWypelnienie = true, 
				SzerokoscProfil = Lc * wspKier,
				YDolnejKrawedzi = PktStartBrama.Y + H - Hn
			};

			// The end cap sits centred over the front profile at the insertion Y. The object
			// returned by WybierzZakonczeniePreta replaces the original one.
			ZakonczeniePreta zakoncz = new ZakonczeniePreta(new Point(PktStartBrama.X + (Lc * wspKier / 2), PktWstaw.Y)) {
				grot = Grot.ALParametryczne,
				szerokoscZaslepki = Lc,
				wysokoscParametryczna = wysZaslepProfilWypel
			};
			zakoncz = zakoncz.WybierzZakonczeniePreta();

			elemBP.AddToList(Profil280x60);
			elemBP.AddToList(zakoncz);
			
			// Ramy

			//Dolny
			if (CzyFalbana) {
				// LiczParametry sets CzyFalbana to false. Unless it changes later, the single
				// bottom profile in the else branch is drawn. This branch draws two bottom
				// profiles separated by DRamy + Hfalbana, plus a 220-long end post.
				ProfilRamyPoziomy profildolny = new ProfilDolny {
					XWstaw = PktStartBrama.X + (Lc * wspKier),
					PrzekrojProfil = "60x60x3.0",
					DlugoscProfil = (Ln - Lc) * wspKier,
					RysowacWypelnienie = true,
					SzerokoscProfil = DRamy,
					YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
					CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
					CieciePrawoWartosc = (wspKier * DRamy)
					
				};
				elemBP.AddToList(profildolny);

				ProfilRamyPoziomy profildolny2 = new ProfilDolny {
					XWstaw = PktStartBrama.X + (Lc * wspKier),
					PrzekrojProfil = "60x60x3.0",
					DlugoscProfil = (Ln - Lc) * wspKier,
					RysowacWypelnienie = true,
					SzerokoscProfil = DRamy,
					YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy - Hfalbana,
					CieciePrawo = SposobCieciaProfiliPoziomych.Dolem,
					CieciePrawoWartosc = (wspKier * DRamy)
				};
				elemBP.AddToList(profildolny2);


				// The X position depends on direction, so the post lands at the far end of the
				// carrying profile on either side.
				ProfilRamy profildolny3 = new ProfilRamyPionowy {
					XWstaw = (wspKier == 1) ? PktStartBrama.X + Ln-Lc : PktStartBrama.X - Ln,
					PrzekrojProfil = "60x60x3.0",
					DlugoscProfil = 220,
					RysowacWypelnienie = true,
					SzerokoscProfil = DRamy,
					YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
					CiecieDol = (wspKier == 1) ? SposobCiecieProfiliPionowych.Prawo : SposobCiecieProfiliPionowych.Lewo,
					CiecieDolWartosc = DRamy,
					CiecieGora = (wspKier == 1) ? SposobCiecieProfiliPionowych.Prawo : SposobCiecieProfiliPionowych.Lewo,
					CiecieGoraWartosc = (wspKier == 1) ? DRamy : -DRamy
				};
				elemBP.AddToList(profildolny3);
			}
			else {
				ProfilRamy profildolny = new ProfilDolny {
					XWstaw = PktStartBrama.X + (Lc * wspKier),
					PrzekrojProfil = "60x60x3.0",
					DlugoscProfil = (Ln - Lc) * wspKier,
					RysowacWypelnienie = true,
					SzerokoscProfil = Hd,
					YDolnejKrawedzi = PktStartBrama.Y + H - Hn
				};
				elemBP.AddToList(profildolny);
			}

			//Koncowy
			ProfilRamy profilkoncowy = new ProfilKoncowy {
				XWstaw = PktStartBrama.X + (Lc + (int) So) * wspKier,
				PrzekrojProfil = "60x80x4.0",
				DlugoscProfil = Hko - DRamyGornyProfil,
				RysowacWypelnienie = true,
				SzerokoscProfil = DRamy * wspKier,
				YDolnejKrawedzi = (CzyFalbana) ? PktStartBrama.Y + H - Hn - HDolZFalbana : PktStartBrama.Y + H - Hn - Hd
			};
			// The end profile stands at Lc + So from the start. It rises from the top of the
			// bottom profile and is 80 shorter than Hko, which leaves room for the top profile.
			elemBP.AddToList(profilkoncowy);

			//Gorny
			ProfilRamy profilgorny = new ProfilGorny {
				XWstaw = PktStartBrama.X + (Lc * wspKier),
				PrzekrojProfil = "80x40x3.0",
				DlugoscProfil = (LGornyProfilRamy * wspKier),
				RysowacWypelnienie = true,
				SzerokoscProfil = DRamyGornyProfil,
				YDolnejKrawedzi = PktStartBrama.Y + DRamyGornyProfil
			};
			// The top profile's bottom edge is DRamyGornyProfil below the start Y, so the profile
			// occupies the top band of the drawing.
			elemBP.AddToList(profilgorny);

			//Naciag
			ProfilRamy profilNaciag = new ProfilNaciag {
				XWstaw = PktStartBrama.X + ((Ln) * wspKier),
				PrzekrojProfil = "80x40x2.0",
				RysowacWypelnienie = true,
				SzerokoscProfil = DRamyGornyProfil,
				YDolnejKrawedzi = (CzyFalbana) ? PktStartBrama.Y + H - Hn - 2 * DRamy - Hfalbana : PktStartBrama.Y + H - Hn - Hd,
				Xgora = PktStartBrama.X + ((Lc + DRamy + (int) So) * wspKier),
				Ygora = PktStartBrama.Y + DRamyGornyProfil,
				katNaciag = KatNaciagRadiany,
				wspK = wspKier
			};
			// The diagonal runs from the far end of the carrying profile up to the top corner at
			// Lc + DRamy + So, using the angle computed in LiczParametry.
			elemBP.AddToList(profilNaciag);

			//Profile wypelnienia
			double XPier;

			// For direction -1 the offset also includes the profile width. Since the profile is
			// drawn with a positive width from its insertion X, this keeps it adjacent to the
			// front profile.
			XPier = (wspKier == 1) ? PktStartBrama.X + (wspKier * Lc) : PktStartBrama.X + wspKier * (Lc + szerokoscProfilu);
			
			//dlugosc profilu wypelnienia
			double i = (double) szerProfilWyp - wysokoscScietejCzesciProfila;

			// 1. profil wypelnienia
			CeownikWypelnieniaPionowy ceownikPion = new CeownikWypelnieniaPionowy {
				XWstaw = XPier,
				YDolnejKrawedzi = (CzyFalbana) ? PktStartBrama.Y + H - Hn - HDolZFalbana : PktStartBrama.Y + H - Hn - Hd,
				Przekroj = "Ceownik 35x35 + Ceownik 25x20",
				SzerokoscRys = szerokoscProfilu,
				DlugoscRys = Hprofile,
				DlugoscRzeczywista = Hprofile,
				RysowacWypelnienie = true
			};
			zakoncz = new ZakonczeniePreta(new Point(XPier + szerokoscProfilu / 2, PktWstaw.Y)) {
				grot = Grot.ALParametryczne,
				szerokoscZaslepki = (szerokoscProfilu),
				wysokoscParametryczna = wysZaslepProfilWypel
			};
			zakoncz = zakoncz.WybierzZakonczeniePreta();
			elemBP.AddToList(ceownikPion);
			elemBP.AddToList(zakoncz);

			// 2. profil wypelnienia
			ceownikPion = new CeownikWypelnieniaPionowy {
				XWstaw = (XPier + wspKier * (szerPola - szerokoscProfilu)),
				YDolnejKrawedzi = (CzyFalbana) ? PktStartBrama.Y + H - Hn - HDolZFalbana : PktStartBrama.Y + H - Hn - Hd,
				Przekroj = "Ceownik 35x35 + Ceownik 25x20",
				SzerokoscRys = szerokoscProfilu,
				DlugoscRys = Hprofile,
				DlugoscRzeczywista = Hprofile,
				RysowacWypelnienie = true,
			};
			// The second vertical is placed szerPola - 40 from the first. With szerPola 3000 and
			// opening P, it stands 2960 to the right.
			zakoncz = new ZakonczeniePreta(new Point(XPier + wspKier * (szerPola - szerokoscProfilu) + szerokoscProfilu / 2, PktWstaw.Y)) {
				grot = Grot.ALParametryczne,
				szerokoscZaslepki = (szerokoscProfilu),
				wysokoscParametryczna = wysZaslepProfilWypel
			};
			zakoncz = zakoncz.WybierzZakonczeniePreta();
			elemBP.AddToList(ceownikPion);

			elemBP.AddToList(zakoncz);

			double j = 0;
			double l = 0;

			// The first bar's bottom edge is 46 above the bottom profile top, and each later bar
			// is 100 higher because rozstaw is 0. With Y 0 and H 1500 the edges are at 1274, 1174
			// and so on upward.
			for (int a = 0; a < ilPret; a++) {
				if (a == 0) {
					j = (PktStartBrama.Y + H - Hn - Hd) - (wysokoscScietejCzesciProfila);
				}
				else {
					j -= rozstaw + szerProfilWyp;
				}
				// l is the visible span between the two verticals. g adds the insertion depth at
				// both ends and gives the real cut length.
				l = szerPola - (2 * szerokoscProfilu);
				double g = l + (2 * wsuniecieProfliWyp);
				double XPoz = (wspKier == 1) ? XPier + szerokoscProfilu : XPier;
				KsztaltownikPoziomy ceownikPoziom = new KsztaltownikPoziomy();
				// Every bar is grey when the coloured count equals ilPret. Otherwise a window of
				// indexes is grey. For ilPret 13 and IloscCeownikow 3, the test a > 8 and a < 12
				// picks bars 9 to 11 and leaves the top bar uncoloured.
				if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret == IloscCeownikow) {
					ceownikPoziom = new KsztaltownikPoziomy {
						XWstaw = XPoz,
						YDolnejKrawedzi = j,
						DlugoscKszt = wspKier * l,
						DlugoscRzeczywista =  g,
						Przekroj = "100x20x1.2",
						RysowacWypelnienie = true,
						SzerokoscKszt = i,
						Kolor = Brushes.DarkGray,
						czyRomb = profilPoziomyWypelnieniaRomb,
						dlugoscScieciaDol = profilRombDlugoscSciecia,
						KolorSciecia = this.cieniowanieProfilaPoziomego

					};
				}
				else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && a >ilPret-2- IloscCeownikow  &&  a < ilPret-1  ) {
					ceownikPoziom = new KsztaltownikPoziomy {
						XWstaw = XPoz,
						YDolnejKrawedzi = j,
						DlugoscKszt = wspKier * l,
						DlugoscRzeczywista =  g,
						Przekroj = "100x20x1.2",
						RysowacWypelnienie = true,
						SzerokoscKszt = i,
						Kolor = Brushes.DarkGray,
						czyRomb = profilPoziomyWypelnieniaRomb,
						dlugoscScieciaDol = profilRombDlugoscSciecia,
						KolorSciecia = cieniowanieProfilaPoziomego
					};
				}
				else {
					ceownikPoziom = new KsztaltownikPoziomy {
						XWstaw = XPoz,
						YDolnejKrawedzi = j,
						DlugoscKszt = wspKier * l,
						DlugoscRzeczywista =  g,
						Przekroj = "100x20x1.2",
						RysowacWypelnienie = true,
						SzerokoscKszt = i,
						czyRomb = profilPoziomyWypelnieniaRomb,
						dlugoscScieciaDol = profilRombDlugoscSciecia,
						KolorSciecia = cieniowanieProfilaPoziomego
					};
				}
				elemBP.AddToList(ceownikPoziom);
			}

			XPier = XPier + (wspKier * (szerPola + DRamy));

			// Profile C wzmacniajace posrodku bramy
			XPier = PktStartBrama.X + wspKier * Lc + wspKier * szerPolaMalego;


			// Reinforcing verticals start one narrow field past the front profile. The loop runs
			// ilPolMalych - 1 times, stepping DRamy + szerPolaMalego each time, so it draws two or
			// three dashed verticals.
			for (int c = 1; c < ilPolMalych; c++)
			{
				//pionowy
				ProfilRamyPionowy ceownik = new CeownikWzmacniajacyPionowy {
					XWstaw = XPier,
					YDolnejKrawedzi = (CzyFalbana) ? PktStartBrama.Y + H - Hn - HDolZFalbana : PktStartBrama.Y + H - Hn - Hd,
					PrzekrojProfil = "60x20x3.0",
					SzerokoscProfil = wspKier * DRamy,
					DlugoscProfil = Hprofile - DRamyGornyProfil,
					RysowacWypelnienie = false,
					RysujPrzerywana = true
				};
				elemBP.AddToList(ceownik);
				XPier = XPier + wspKier * (DRamy + szerPolaMalego);
			}

			// Stopka w bramie
			double XStopka = 0;
			double YStopka = 0;

			if (BramaZKlamka) {
				XStopka = PktStartBrama.X + (wspKier * Lc / 2);
				// The lock sits at the middle of the front profile, Hk above the bottom edge. Hk
				// is assigned only when a lock type is set.
				YStopka = PktStartBrama.Y + H - Hk;
				Zamek zamek = new Zamek {
					czyElektrozaczep = CzyElektrozaczep,
					rodzajKlamki = klamka,
					rodzajZamka = this.zamek,
					zamekPoPrawej = (wspKier != 1),
					pktWstawienia = new Point(XStopka, YStopka),
					ZamekBramyPrzesuwnej = true,
					bezKlamki = true
				};
				elemBP.AddToList(zamek);
			}

			//Skrzynka na listy
			if (SkrzynkaPocztowa != SkrzynkaListy.brak) {
				SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

				//Wyznaczanie miejsca wstawienia skrzynki
				double wspPocz;
				// wspPocz is the top of the bottom profile and serves as the reference for placing
				// the letterbox.
				if (CzyFalbana==true) {
					wspPocz = PktStartBrama.Y + H - Hn - HDolZFalbana;
				}
				else {
					wspPocz = PktStartBrama.Y + H - Hn - Hd;
				}
				double ySkrzynki;

				// Low gates place the box one frame depth below the insertion Y. Taller gates
				// stack o1, nine bar widths, eight gaps and the box height above wspPocz. For H
				// 2000 and Y 0 without falbana: 1820 - 25 - 900 - box height.
				if (H <= 1600) {
					ySkrzynki = PktWstaw.Y + DRamy;
				}
				else {
					ySkrzynki = (wspPocz - (o1) - (8 * rozstaw) - (9 * szerProfilWyp) - skrzynka.GetWysokoscSkrzynki);
				}
				// The helper gets a start shifted by one frame depth and the drawing width So, and
				// centres the box horizontally according to the horizontal pattern type.
				var xSkrzynki = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier * DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy);
				skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
				skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
				elemBP.AddToList(skrzynka);
			}
			return elemBP;
		}


		#endregion

	}
}
