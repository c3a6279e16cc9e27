using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Windows;
using System.Windows.Media;
using System.Xml.Linq;
using static System.Convert;

namespace ObleTix.Wzory.BerylAL
{
	public class Furtka : BerylALMain
	{
		#region Zmienne

		private ElementKonstrukcji elemFurtka;

		//Gdy ustawione na true to będzie używany słupek murkowy o szerokości 40mm
		bool slupekMurkowy;

		//Szerokości listew / ceowników
		readonly int slupekMurkowySzer = 40;

		/// <summary>
		/// Waga HEL807 wymaga aby pomiędzy przeszkleniem a uszczelką docisną nie było żadnych ciosów lub wypustek.
		/// Trzeba zastosować nacięcie o długości 46mm i głębokości min 4mm
		/// </summary>
		readonly bool profilPoziomyWypelnieniaRomb = true;

		/// <summary>
		/// Długość sześcianu wycinającego 
		/// </summary>
		readonly double profilRombDlugoscSciecia = 46;

		/// <summary>
		/// Wysokość wyciętej części profila pod dogięcie zakładki
		/// </summary>
		int wysokosScietejCzesciProfila;

		//Odsłonięcia na zawiasach do prawej lub lewej
		int odsuniecieZawias;

		//Szerokości ramy prawej i lewej
		int DRamyProfiPrzyKlamce;
		int DRamyProfiPrzyZawiasie;

		//Wysokości zaślepek dla profilu lewego i prawego
		double wysokoscZaslepkiProfilLewy;
		double wysokoscZaslepkiProfilPrawy;

		//Szerokość ceownika/listwy maskującej w miejscu linistki zamontowanej w ramie

		readonly int szerokoscMaskownicyZderzaka = 60;

		//układ przestzenny umieszczania zamka
		readonly double przesuniecieMaskownicyX = 2;

		//Przesunięcie zamka, żeby dostawił wbudowane wkręty
		readonly int przesuniecieZamkaX = 20;

		readonly Brush kolorAntaby = Brushes.Gray;

		#endregion

		/// <summary>
		/// Konstruktor klasy furtka.
		/// </summary>
		public Furtka(object xml)
        {
			// Parameters must be decoded before LiczParametry, because the widths and heights
			// computed there read the decoded L, H and mounting type.
			DekodujParametryXML(xml);
			// LiczParametry must run before the infill count, which depends on
			// wysokosScietejCzesciProfila and rozstaw set here.
			LiczParametry();
			this.ilPret = PoliczProfileWypelnienia().Item1;
			// Both counts come from the same calculation, which is run once per tuple element, so
			// any state it sets is set twice.
			this.ilPretNiestandardowych = PoliczProfileWypelnienia().Item2;
		}

		/// <summary>
		/// Fixes the frame widths, hinge and lock spaces, clear width So and handle height Hk for
		/// this gate.
		/// </summary>
		private void LiczParametry()
        {
			szerokoscProfilu = 40;

			odsunYDol = 5;
			odsunYGora = 5;

			wysokosScietejCzesciProfila = 46;   //Musimy zrobić zawleczenie na profilu poziomym z jego 4 stron, żeby temu zadośćuczynić końcówki profilii muszą mieć przycięte 46mm!
			odstepMiedzyProfilemPierwszymDrugim = 12;

			szerProfilWyp = 100;
			this.rozstaw = 0;
			//Wyliczenie szerokości dla ramowego i zawiasów
			WyznaczRodzajZawiasowFurtkaWzoryPoziome();

			//Słupek murkowy wyliczenie
			if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.slupekMurkowy)
			{
				// A wall post is remembered in its own flag and then treated as 180 hinges, which
				// the next step turns into pin hinges.
				slupekMurkowy = true;
				typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasy180;
			}

			//Zawias 180 jest zamieniany na zawiasy trzpieniowe
			if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
			{
				typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpieniowe;
			}

			// Opening towards the street overrides the mounting type with glued pin hinges,
			// whatever was chosen above.
			if (GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180() == Zawias.KierunkiOtwierania.NaUlice) //NaUlice, zawiasy trzpieniowe wklejane
			{
				typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpienioweWklejane;
			}


			//Wyliczenie szerokości profili
			DRamy = 180;                        //Szerokość ramy 180mm w prawo i lewo.
			DRamyProfiPrzyZawiasie = 180;
			DRamyProfiPrzyKlamce = 80;          //Szerokość ramy 80mm w prawo i lewo.
			DRamyDol = DRamy;                   //Szerokość dolnego profilu ramowego

			DZawias = GetPrzestrzenNaZawias();  //Szerokość przestrzeni na zawias

			// For every direction except L_UL and P_UL, the hinge space is forced to 30 regardless
			// of GetPrzestrzenNaZawias.
			if ((kierunekOtwierania != KierunekOtwieraniaFurtka.L_UL) && (kierunekOtwierania != KierunekOtwieraniaFurtka.P_UL))
			{
				DZawias = 30;
			}
			
			DZamek = GetPrzestrzenNaZderzakFurtka();  //Zamek

			//Jeżeli jest słupek murkowy to szerokość zadeklarowanej strony 180 zmienia się na 220 dla obu trony.
			if (slupekMurkowy)
			{
				// The 40 mm wall post widens both side spaces, which narrows So by 80.
				DZawias += slupekMurkowySzer;
				DZamek += slupekMurkowySzer;
			}

			//Szerokość między profilami pionowymi (zewnętrznymi)
			So = L - (DZamek + DZawias + DRamyProfiPrzyZawiasie + DRamyProfiPrzyKlamce);    //Szerokość "prześwitu" między profilami pionowymi (zewnętrznymi)
			wsuniecieProfliWyp = 30;        //Wsunięcie końcówek profilii poziomych wypełnienia po 30mm z      prawej i lewej strony

			//Odstęp zawiasu od górnej / dolnej krawędzi furtki
			odsuniecieZawias = 180;

			// Uklad przestrzenny: strajkery, klamki, zamki
			if (H <= 1210)
			{
				// Below 1210 the handle height drops one to one with H; for example, H = 1000
				// gives Hk = 940 - 210 = 730.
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

		/// <summary>
		/// Returns the standard and the non-standard infill profile counts, with the first profile
		/// 30 mm from the frame.
		/// </summary>
		private (int, int) PoliczProfileWypelnienia()
        {

			o1 = 30.0;  //od DS

			return PoliczMalachit_100AL(o1, this.rozstaw, wysokosScietejCzesciProfila, TypElementu.Furtka);
			
        }

		/// <summary>
		/// Builds the drawing for one gate; invalid input returns only the individual-design
		/// placeholder with the error already set.
		/// </summary>
		public override ElementKonstrukcji GetElementKonstrukcji()
		{
			int c = 0;  //Szerokość profila lewego
			int k = 0;  //Szerokość profila prawego
			//l szerokosc slupka murkowego
			int l = 0;

			elemFurtka = new ElementKonstrukcji();

            // The standard count is used unless it is zero and a non-standard count exists.
            DodajWartoscDoSlownikaZmienneElementy(elemFurtka, ZmienneElementy.IlePretow, (ilPret != 0 || ilPretNiestandardowych == 0) ? ilPret : ilPretNiestandardowych);

			if (!SprawdzPoprawnosc(ref elemFurtka))
			{
				elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
				return elemFurtka;
			}
			
			if (slupekMurkowy)
				l = slupekMurkowySzer;

			// P_PO and L_UL put the hinge post (180) on the left, while L_PO and P_UL mirror it;
			// any other direction leaves c and k at zero.
			double wstawRamyX = PktWstaw.X;     //Wstaw ramki bez elementów konstrukcyjnych
			if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
			{
				wstawRamyX = PktWstaw.X + DZawias;
				c = DRamy;
				k = DRamyProfiPrzyKlamce;
				wysokoscZaslepkiProfilLewy = wysZaslepProfilOdZawias;
				wysokoscZaslepkiProfilPrawy = wysZaslepProfilOdKlam;
			}
			else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
			{
				wstawRamyX = PktWstaw.X + DZamek;
				if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe) 
				{
					// With mounting channels, the frame is shifted past the 20 mm channel on the
					// lock side.
					wstawRamyX += 20;
				}
				c = DRamyProfiPrzyKlamce;
				k = DRamy;
				wysokoscZaslepkiProfilLewy = wysZaslepProfilOdKlam;
				wysokoscZaslepkiProfilPrawy = wysZaslepProfilOdZawias;
			}

            #region 9.Rysowanie listew montażowych dla zawiasów ceownikowych
            // These two 20 mm channels lie at both outer edges of the full width L, not at the
            // frame.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
			{
				CeownikMontazowyZawias ceownik1 = new CeownikMontazowyZawias
				{
					XWstaw = PktWstaw.X,                //X wstawienia ceownika
					DlugoscCeownik = H,                 //Długosć ceownika
					SzerokoscCeownik = 20,              //Szerokość ceownika
					YDolnejKrawedzi = PktWstaw.Y + H,   //Dolna krawędź ceownika
					PrzekrojCeownik = "60x20",
					RysowacWypelnienie = true
				};

				elemFurtka.AddToList(ceownik1);         //Ceownik 60x20 montażowy dla zawiasów

				CeownikMontazowyZawias ceownik2 = new CeownikMontazowyZawias
				{
					XWstaw = PktWstaw.X + L - 20,       //X wstawienia ceownika
					DlugoscCeownik = H,                 //Długoć ceownika
					SzerokoscCeownik = 20,              //Szerokość ceownika
					YDolnejKrawedzi = PktWstaw.Y + H,   //Dolna krawędź ceownika
					PrzekrojCeownik = "60x20",
					RysowacWypelnienie = true
				};

				elemFurtka.AddToList(ceownik2);         //Ceownik 60x20 montażowy dla zawiasów
			}
			#endregion

			#region 10.Zawiasy

			//Wyznaczenie odsunięcia poprzecznego i pionowego zawiasów (DS i LS)
			bool czyZawiasyPrawe = false;
			double odsunieciePoprzecznePolZawiasowX = PktWstaw.X;

			// Wyznaczenie odsunięcia poprzecznego
			if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
			{
				if (slupekMurkowy)
					odsunieciePoprzecznePolZawiasowX += 40;
				// After LiczParametry, zawiasy180 is always replaced, so these offsets never apply
				// here.
				if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)  //Odsunięcie zawiasu na długość słupka jeżeli jest wybrane 180mm na zawiasie
					odsunieciePoprzecznePolZawiasowX += DZawias;
			}
			else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
			{
				odsunieciePoprzecznePolZawiasowX = PktWstaw.X + L;
				if (slupekMurkowy)
					odsunieciePoprzecznePolZawiasowX -= 40;
				if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)  //Odsunięcie zawiasu na długość słupka jeżeli jest wybrane 180mm na zawiasie
					odsunieciePoprzecznePolZawiasowX -= DZawias;
				czyZawiasyPrawe = true;     //Lustrzane odbicie zawiasu
			}

			// Both hinges sit 180 mm in from the top and bottom edges, so a gate shorter than 360
			// mm gets crossed hinges.
			Point zawiasGorny = new Point(odsunieciePoprzecznePolZawiasowX, PktWstaw.Y + this.odsuniecieZawias);      //Wstawienie wzdłużne, poprzeczne górnego zawiasu
			Point zawiasDolny = new Point(odsunieciePoprzecznePolZawiasowX, PktWstaw.Y + H - this.odsuniecieZawias);  //Wstawienie wzdłużne, poprzeczne dolnego zawiasu

			Zawias z1 = new Zawias
			{
				pktWstawienia = zawiasGorny,                            //Wstawienie wzdłużne, poprzeczne górnego zawiasu
				typMontazu = this.typMontazuFurtkaBrama,                //Typ montażu zasadniczy wstawie
				rodzajZawiasu = this.rodzajZawiasow,                    //Rodzaj zawias
				ZawiasyPrawe = czyZawiasyPrawe,                         //Lustrzane odbicie zawiasu
				PrzestrzenNaZawias = DZawias,                           //Podaję przestrzeń na zawias aby zdeterminować szerokośc poziomej uszczelki i zaczepu
				KierunekOtwierania = this.GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180()
			};
			elemFurtka.AddToList(z1);                                   //Rysowanie zawiasu furtki górnego

			Zawias z2 = new Zawias
			{
				pktWstawienia = zawiasDolny,                            //Wstawienie wzdłużne, poprzeczne dolnego zawiasu
				typMontazu = this.typMontazuFurtkaBrama,                //Typ montażu zasadniczy wstawie
				rodzajZawiasu = this.rodzajZawiasow,                    //Rodzaj zawias
				ZawiasyPrawe = czyZawiasyPrawe,                         //Lustrzane odbicie zawiasu
				PrzestrzenNaZawias = DZawias,                           //Podaję przestrzeń na zawias aby zdeterminować szerokośc poziomej uszczelki i zaczepu
				KierunekOtwierania = this.GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180()
			};
			elemFurtka.AddToList(z2);                                   //Rysowanie zawiasu furtki dolnego

			//Kotwy betonowe na dole i na górze (Zdefiniowane w klasie zawias)
			if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
			{
				Kotwa k1 = new Kotwa
				{
					PktWstawienia = zawiasGorny,
					RodzajZawiasu = this.rodzajZawiasow,
					ZawiasyPrawe = czyZawiasyPrawe,
				};
				elemFurtka.AddToList(k1);		//Kotwa betonowa	górna

				Kotwa k2 = new Kotwa
				{
					PktWstawienia = zawiasDolny,
					RodzajZawiasu = this.rodzajZawiasow,
					ZawiasyPrawe = czyZawiasyPrawe,
				};
				elemFurtka.AddToList(k2);		//Kotwa betonowa	dolna
			}

			#endregion

			#region 11.Słupki

			////////////////// Poniżej zagnieżdżony profil aluminiowy. Prawy lub lewy profil nie bedzie miał 180mm a 80mm (w zależności od kierunku otwierania)
	#region 11.1.Profil pionowy (wzdłiżny) - SŁUPEK ZAWIAS

			ProfilLewy pro1 = new ProfilLewy
			{
				XWstaw = wstawRamyX,
				DlugoscProfil = H,
				SzerokoscProfil = c,
				RysowacWypelnienie = true,
				YDolnejKrawedzi = PktWstaw.Y + H,
				PrzekrojProfil = "180x40x2.5"
			};

			ZakonczeniePreta p1 = new ZakonczeniePreta(new Point(wstawRamyX + c / 2, PktWstaw.Y)) { grot = Grot.ALParametryczne, szerokoscZaslepki = c, wysokoscParametryczna = wysokoscZaslepkiProfilLewy };
			p1 = p1.WybierzZakonczeniePreta();

			elemFurtka.AddToList(pro1);
			elemFurtka.AddToList(p1);

	#endregion

	#region 11.2.Profil pionowy (wzdłiżny) - SŁUPEK KLAMKA/ZAMEK

			ProfilPrawy pro2 = new ProfilPrawy
			{
				XWstaw = wstawRamyX + c + So,
				DlugoscProfil = H,
				SzerokoscProfil = k,
				RysowacWypelnienie = true,
				YDolnejKrawedzi = PktWstaw.Y + H,
				PrzekrojProfil = "80x40x2.0"
			};

			// The lock-side post begins right after the left post and the clear width So.
			ZakonczeniePreta p2 = new ZakonczeniePreta(new Point(wstawRamyX + c + So + k / 2, PktWstaw.Y)) { grot = Grot.ALParametryczne, szerokoscZaslepki = k, wysokoscParametryczna = wysokoscZaslepkiProfilPrawy };
			p2 = p2.WybierzZakonczeniePreta();

			elemFurtka.AddToList(pro2);
			elemFurtka.AddToList(p2);

	#endregion

	#region 11.3.Profil poziomy (poprzeczny) - dolny

			ProfilDolny pro3 = new ProfilDolny
			{
				XWstaw = (wstawRamyX + c),
				DlugoscProfil = So,
				PrzekrojProfil = "40x40x2.0",
				RysowacWypelnienie = true,
				SzerokoscProfil = DRamyDol,
				YDolnejKrawedzi = PktWstaw.Y + H
			};
			elemFurtka.AddToList(pro3);
			#endregion

			#endregion

			#region 12.Wstawienie poprzeczek wypełnienia (pionowych)

			// The infill posts stand just inside the outer posts and start above the bottom rail,
			// DRamyDol high.
			CeownikWypelnieniaPionowy cpw1 = new CeownikWypelnieniaPionowy
			{
				XWstaw = wstawRamyX + c,
				YDolnejKrawedzi = PktWstaw.Y + H - DRamyDol,
				Przekroj = "Profil 40x40",
				SzerokoscRys = szerokoscProfilu,
				DlugoscRys = this.Hprofile,
				DlugoscRzeczywista = this.Hprofile,
				RysowacWypelnienie = true
			};

			ZakonczeniePreta zp2 = new ZakonczeniePreta(new Point(wstawRamyX + c + this.szerokoscProfilu / 2, PktWstaw.Y)) { grot = Grot.ALParametryczne, szerokoscZaslepki = this.szerokoscProfilu, wysokoscParametryczna = wysZaslepProfilWypel };
			zp2 = zp2.WybierzZakonczeniePreta();

			elemFurtka.AddToList(cpw1);
			elemFurtka.AddToList(zp2);

			//prawy profil
			CeownikWypelnieniaPionowy cpw2 = new CeownikWypelnieniaPionowy
			{
				XWstaw = wstawRamyX + c + So - this.szerokoscProfilu,
				YDolnejKrawedzi = PktWstaw.Y + H - DRamyDol,
				Przekroj = "Profil 40x40",
				SzerokoscRys = szerokoscProfilu,
				DlugoscRys = this.Hprofile,
				DlugoscRzeczywista = this.Hprofile,
				RysowacWypelnienie = true
			};

			ZakonczeniePreta zp3 = new ZakonczeniePreta(new Point(wstawRamyX + c + So - this.szerokoscProfilu / 2, PktWstaw.Y)) { grot = Grot.ALParametryczne, szerokoscZaslepki = this.szerokoscProfilu, wysokoscParametryczna = wysZaslepProfilWypel };
			zp3 = zp3.WybierzZakonczeniePreta();

			elemFurtka.AddToList(cpw2);
			elemFurtka.AddToList(zp3);
			#endregion

			#region 13.Wstawienie poprzeczek wypełnienia (poziomych)

			#region 13.1. Pozioma panika

			//Pozioma panika
			double odleglPoprzeczek = this.szerProfilWyp - wysokosScietejCzesciProfila;    //Odległość poprzeczek od siebie
			double wstawYpoprzeczek = 0;

			// Profiles are stacked upward from the bottom rail; each next one moves up by rozstaw
			// plus 100.
			for (int i = 0; i < ilPret; i++)
			{
				if (i == 0)
				{
					wstawYpoprzeczek = (PktWstaw.Y + H - DRamyDol - wysokosScietejCzesciProfila);
				}
				else
				{
					wstawYpoprzeczek -= (rozstaw + szerProfilWyp);
				}

				KsztaltownikPoziomy p3;

				//Wstawiam na koniec profile kolorowe dekoracyjne
				if (this.KolorCeownikow != "Brak" && this.KolorWyrobu != this.KolorCeownikow && ilPret == this.IloscCeownikow)
				{
					p3 = new KsztaltownikPoziomy
					{
						XWstaw = wstawRamyX + c + szerokoscProfilu,
						YDolnejKrawedzi = wstawYpoprzeczek,
						DlugoscKszt = So - (2 * szerokoscProfilu),
						DlugoscRzeczywista = So - (2 * szerokoscProfilu) + (2 * this.wsuniecieProfliWyp),
						Przekroj = "104x20x1.2",
						RysowacWypelnienie = true,
						SzerokoscKszt = odleglPoprzeczek,
						Kolor = Brushes.DarkGray,
						czyRomb = this.profilPoziomyWypelnieniaRomb,
						dlugoscScieciaDol = this.profilRombDlugoscSciecia,
						KolorSciecia = this.cieniowanieProfilaPoziomego
					};
				}
				else if (this.KolorCeownikow != "Brak" && this.KolorWyrobu != this.KolorCeownikow && i > ((int)ilPret - (2) - IloscCeownikow) && i < ilPret - 1)
				{
					p3 = new KsztaltownikPoziomy
					{
						XWstaw = wstawRamyX + c + szerokoscProfilu,
						YDolnejKrawedzi = wstawYpoprzeczek,
						DlugoscKszt = So - (2 * szerokoscProfilu),
						DlugoscRzeczywista = So - (2 * szerokoscProfilu) + (2 * this.wsuniecieProfliWyp),
						Przekroj = "104x20x1.2",
						RysowacWypelnienie = true,
						SzerokoscKszt = odleglPoprzeczek,
						Kolor = Brushes.DarkGray,
						czyRomb = this.profilPoziomyWypelnieniaRomb,
						dlugoscScieciaDol = this.profilRombDlugoscSciecia,
						KolorSciecia = this.cieniowanieProfilaPoziomego
					};
				}
				else
				{
					p3 = new KsztaltownikPoziomy
					{
						XWstaw = wstawRamyX + c + szerokoscProfilu,
						YDolnejKrawedzi = wstawYpoprzeczek,
						DlugoscKszt = So - (2 * szerokoscProfilu),
						DlugoscRzeczywista = So - (2 * szerokoscProfilu) + (2 * this.wsuniecieProfliWyp),
						Przekroj = "104x20x1.2",
						RysowacWypelnienie = true,
						SzerokoscKszt = odleglPoprzeczek,
						czyRomb = this.profilPoziomyWypelnieniaRomb,
						dlugoscScieciaDol = this.profilRombDlugoscSciecia,
						KolorSciecia = this.cieniowanieProfilaPoziomego
					};
				}

				elemFurtka.AddToList(p3);
			}

			#endregion

	#endregion

			#region 14.ZDERZAK DLA FURTKI

			////////////Zderzak
			Point pktStart_PktWstawRegulowanyZderzakLewy = new Point(0, 0);
			Point pktStart_PktWstawRegulowanyZderzakPrawy = new Point(0, 0);

			// The returned value is discarded, so DZamek keeps the value set in LiczParametry.
			GetPrzestrzenNaZderzakFurtka();

            //Określenie wierzchołka pomocniczego dla wstawienia zderzaka zamka kotwi (regulowanego) - To będzie wspólny punkt dla zamka (do podstawienia do metody rysuj)
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
			{
				 // The lock point adds widths to PktWstaw.X, as in the mirrored case below.
				 pktStart_PktWstawRegulowanyZderzakLewy = new Point((PktWstaw.X + DZawias + k + c + So - przesuniecieZamkaX), (PktWstaw.Y + H - this.Hk));
			}
			else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
			{
				//Określenie wierzchołka pomocniczego dla wstawienia zderzaka zamka kotwi (regulowanego) - To będzie wspólny punkt dla zamka (do podstawienia do metody rysuj)
				pktStart_PktWstawRegulowanyZderzakLewy = new Point((PktWstaw.X + l + szerokoscMaskownicyZderzaka + przesuniecieZamkaX - przesuniecieMaskownicyX), (PktWstaw.Y + H - this.Hk));
			}

			Zamek zd1 = new Zamek
			{
				czyElektrozaczep = this.CzyElektrozaczep,
				rodzajKlamki = this.klamka,
				rodzajZamka = this.zamek,
				zamekPoPrawej = (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL),
				pktWstawienia = pktStart_PktWstawRegulowanyZderzakLewy,
				aluminium = true
			};

			elemFurtka.AddToList(zd1);

			#endregion

			#region 16.Wstawianie klamek (Antaba)

			if (klamka == RodzajKlamki.Antaba || klamka == RodzajKlamki.Antaba800 || klamka == RodzajKlamki.Antaba1400)
			{
				// For the 800 and 1400 handles on tall gates, Y is set so the handle's top reaches
				// 1400 or 1600 from the bottom.
				double AntWstawY = this.PktWstaw.Y; //domyślnie wysokość antaby na samym dole

				if (klamka == RodzajKlamki.Antaba800)
				{
					if (H > 1400) AntWstawY = this.PktWstaw.Y + H - 1400;
				}
				else if (klamka == RodzajKlamki.Antaba1400)
				{
					if(H>1600) AntWstawY = this.PktWstaw.Y + H - 1600;
				}

				// wstawienie wzdłużne antaby
				if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
				{
					// This reuses the lock-point variable, so the lock, which was already added,
					// is unaffected.
					pktStart_PktWstawRegulowanyZderzakLewy = new Point(PktWstaw.X + DZawias + k + c + So, AntWstawY);
				}
				else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
				{
					pktStart_PktWstawRegulowanyZderzakLewy = new Point(PktWstaw.X + l + szerokoscMaskownicyZderzaka - przesuniecieMaskownicyX + przesuniecieZamkaX, AntWstawY);
				}

				Antaba a1 = new Antaba
				{
					pktWstawienia = pktStart_PktWstawRegulowanyZderzakLewy,
					antabaPoPrawej = (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL),
					antaba = ZwrocRodzajAntabyAL(this.klamka),
					kolorAntaby = this.kolorAntaby,
					rysuOdZeraPoY = true
				};
				elemFurtka.AddToList(a1);
			}
			#endregion

			#region 15.Chwytak dla furtki

			ChwytakFurtki chf1;

			// The pull handle is set up here but is never added to the element, and its point is
			// always the origin.
			chf1 = new ChwytakFurtki();
			chf1.czyElektrozaczep = this.CzyElektrozaczep;
			chf1.rodzajZamka = this.zamek;
			chf1.zamekPoPrawej = (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL);
			chf1.pktWstawienia = pktStart_PktWstawRegulowanyZderzakPrawy;
			#endregion

			if (CzyRysowacKatownikMaskujacyZderzakFurtka())
			{
				MaskownicaZawiasow mz1 = new MaskownicaZawiasow
				{
					XWstaw = (this.kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO) ? (PktWstaw.X + l - przesuniecieMaskownicyX) : (c + k + So + DZawias + 2.0 * wstawRamyX - szerokoscMaskownicyZderzaka + przesuniecieMaskownicyX),
					YDolnejKrawedzi = PktWstaw.Y + H,
					DlugoscCeownik = H,
					PrzekrojCeownik = szerokoscMaskownicyZderzaka + "x30x2.0",
					SzerokoscCeownik = szerokoscMaskownicyZderzaka,
					RysowacWypelnienie = true
				};
				elemFurtka.AddToList(mz1);
			}

			#region 17.Skrzynka na listy

			//Wstawienie skrzynki na listy jeżeli użytkownik wybrał jakąś z palety istniejących
			if (SkrzynkaPocztowa != SkrzynkaListy.brak)
			{
				SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(this.SkrzynkaPocztowa, this.SkrzynkaPocztowaInnaWymiary);        //Wielkosć skrzynki na listy
				// On gates taller than 1600, the box is placed above the ninth infill profile
				// counted from the bottom; otherwise it hangs just below the top.
				double ySkrzynki = ((H > 1600) ? PktWstaw.Y + H - odsunYDol - (DRamy) - o1 - 8 * rozstaw - 9 * szerProfilWyp - skrzynka.GetWysokoscSkrzynki : PktWstaw.Y + odsunYGora + (DRamy));

				//---------Połozenie skrzynki na listy-------
				double xSkrzynki = WyznaczXPolozeniaSkrzynka((wstawRamyX + DRamy), skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy);

				skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
				skrzynka.TekstWarstwaJezykowa = this.StringSkrzynkaPocztowa;      //string dla warstwy językowej
				elemFurtka.AddToList(skrzynka);
			}

			#endregion


			#region 18.Slupek murkowy

			//Slupek murkowy ceownik 60x40
			if (slupekMurkowy)
			{
				CeownikMontazowyZawias ceownikonek1 = new CeownikMontazowyZawias
				{
					XWstaw = PktWstaw.X,                //X wstawienia ceownika
					DlugoscCeownik = H,                 //Długosć ceownika
					SzerokoscCeownik = 40,              //Szerokość ceownika
					YDolnejKrawedzi = PktWstaw.Y + H,   //Dolna krawędź ceownika
					PrzekrojCeownik = "60x40",
					RysowacWypelnienie = true
				};

				elemFurtka.AddToList(ceownikonek1);     //Ceownik 60x40 montażowy dla zawiasów

				CeownikMontazowyZawias ceownikonek2 = new CeownikMontazowyZawias
				{
					XWstaw = PktWstaw.X + L - 40,       //X wstawienia ceownika
					DlugoscCeownik = H,                 //Długoć ceownika
					SzerokoscCeownik = 40,              //Szerokość ceownika
					YDolnejKrawedzi = PktWstaw.Y + H,   //Dolna krawędź ceownika
					PrzekrojCeownik = "60x40",
					RysowacWypelnienie = true
				};

				elemFurtka.AddToList(ceownikonek2);     //Ceownik 60x40 montażowy dla zawiasów
			}

			#endregion
			return elemFurtka;
		}
	}
}
