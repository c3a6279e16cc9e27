/*
 * Builds the drawing of a sliding gate as a list of frame profiles, infill modules, lock parts, a
 * catcher and an optional mailbox. The constructor decodes the XML parameters, then LiczParametry
 * derives the dimensions from H, L, Lc and the options, then PoliczProfileWypelnienia counts the
 * infill bars. The order matters because each step reads fields set by the step before it.
 * GetElementKonstrukcji later reads all these fields to place every part. wspKier (+1 or -1)
 * multiplies horizontal lengths and offsets, so the same code draws a gate that opens either way.
 */
using System;
using System.Windows;

using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Modulowe;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;

namespace ObleTix.Wzory.MOF1F
{
	internal class BramaPrzesuwna : MOF1FMain
	{
		/// <summary>
		/// Direction sign: +1 for opening direction P and -1 otherwise. Horizontal widths and X
		/// offsets are multiplied by it, so the drawing mirrors around PktStartBrama.X.
		/// </summary>
		private int wspKier = 1;
		private ElementKonstrukcji elemBP;

		/// <summary>
		/// Length of the top profile: the drawn width So, plus one frame depth, plus the 200 tail
		/// Lz.
		/// </summary>
		private int LGornyProfilRamy;
		/// <summary>
		/// Stays 0 unless L is at least 3500, so the small-field loop in GetElementKonstrukcji does
		/// nothing for shorter gates.
		/// </summary>
		private int ilPolMalych;
		/// <summary>
		/// Half of a field, less the frame depth that separates the two halves.
		/// </summary>
		private double szerPolaMalego;
		/// <summary>
		/// Infill bar index that carries the lock, chosen by H band. It stays 0 when there is no
		/// lock.
		/// </summary>
		private int ProfilZamek = 0;

		private bool BramaZKlamka;
		double wysokoscWypelnieniaModulF;
		double wysokoscRozpoczeciaRysowaniaModulF;
		/// <summary>
		/// Starts at PktWstaw.Y and gets a height-dependent offset only for H up to 1550. Taller
		/// gates place the lock from the F module frame instead.
		/// </summary>
		private double yWstawieniaZamka;

		public BramaPrzesuwna(object xml)
		{
			DekodujParametryXML(xml);
			LiczParametry();
			PoliczProfileWypelnienia();
		}

		/// <summary>
		/// Derives the dimensions in dependency order: So before Lprzeciwwaga and PktStartBrama, Ln
		/// before Ld, and the heights before Hko.
		/// </summary>
		private void LiczParametry()
		{
			CzyFalbana = false;

			yWstawieniaZamka = PktWstaw.Y;
			szerProfilWyp = 15;
			rozstaw = 118;
			// H bands pick the lock bar and its offset. For example, H 1350 falls in the second
			// band, giving ProfilZamek 3 and yWstawieniaZamka = PktWstaw.Y + 358. Above 1550 no
			// offset is added.
			if (zamek != RodzajZamka.brak)
			{
				if (H <= 1300)
				{
					ProfilZamek = 2;
					yWstawieniaZamka += 240;
				}
				else if (H <= 1400)
				{
					ProfilZamek = 3;
					yWstawieniaZamka += 358;
				}
				else if (H <= 1550)
				{
					ProfilZamek = 4;
					yWstawieniaZamka += 456;
				}
				else if (H <= 1800)
				{
					ProfilZamek = 2;
				}
				else if (H > 1800)
				{
					ProfilZamek = 9;
				}
			}

			BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();


			WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Poziome();

			// So is the drawn width. It depends on L, Lc, whether a handle lock is drawn and the
			// approach side, and the counterweight length and start point are derived from it.
			So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());
			Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor);
			PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);
			Hn = 80;

			Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej();

			Ld = Ln - DRamy;
			Hd = 80;
			Hc = H - Hn;

			// Height of the end post between the top and bottom parts. For example, H 1500 with Hn
			// and Hd 80 and DRamy 60 gives 1280. With a flounce, HDolZFalbana replaces Hd.
			Hko = H - Hn - Hd - DRamy;
			if (CzyFalbana)
			{
				Hfalbana = 100;
				HDolZFalbana = Hfalbana + 2 * DRamy;
				Hko = H - Hn - HDolZFalbana - DRamy;
			}

			Lz = 200;
			LGornyProfilRamy = (int)So + DRamy + Lz;
			Hp = H + 100;

			// The guide post is 80x80 without a drive and 140x140 with one. Lp holds the matching
			// size.
			if (NapedBramy != RodzajNapeduBramy.Naped)
			{
				PrzekrojSlupaProwadzacego = "80x80";
				Lp = 80;
			}
			else
			{
				PrzekrojSlupaProwadzacego = "140x140";
				Lp = 140;
			}

			if (kierunekOtwieraniaBP == KierunekOtwieraniaBP.P)
			{
				wspKier = 1;
			}
			else
			{
				wspKier = -1;
			}

			// Angle of the diagonal tension profile from rise h over the counterweight length. For
			// example, 1500 over 1500 gives atan(1), which is 45 degrees. h is a double, so the
			// division is floating point.
			double h = (H - DRamy);
			KatNaciagRadiany = System.Math.Atan(h / Lprzeciwwaga);
			KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);

			// L of 3000 or more splits So into two fields joined by one frame depth. For example,
			// So 4000 and DRamy 60 give szerPola 2000 - 30 = 1970. L of 3500 or more halves each
			// field again, here (1970 - 60) / 2 = 955.
			ilePol = 1;
			szerPola = (int)So;
			if (L >= 3000)
			{
				ilePol = 2;
				szerPola = (int)So / 2 - DRamy / 2;
			}
			if (L >= 3500)
			{
				ilPolMalych = 4;
				szerPolaMalego = (szerPola - DRamy) / 2d;
			}
		}

		/// <summary>
		/// Computes the infill height and start Y for the F module. It builds a temporary module
		/// only to read its horizontal bar count into ilPret; nothing from that module is drawn.
		/// </summary>
		void PoliczProfileWypelnienia()
		{
			double odsyPD;

			// The infill height is H less two frame depths, the 510 band and the bottom part. For
			// example, H 1800, DRamy 60, Hn and Hd 80 give 1800 - 60 - 510 - 60 - 160 = 1010.
			if (CzyFalbana == false)
				odsyPD = H - DRamy // dolny profil wypelnienia
					- 510 - DRamy // górny profil wypełnienia
					- (Hn + Hd);      // Wysokość dolna 
			else
				odsyPD = H - DRamy
					- 510 - DRamy
					- Hn
					- HDolZFalbana;

			wysokoscWypelnieniaModulF = odsyPD;

			// Module drawing starts at the top of the bottom part, measured up from PktWstaw.Y +
			// H.
			if (CzyFalbana == false)
				wysokoscRozpoczeciaRysowaniaModulF = PktWstaw.Y + H - (Hn + Hd);
			else
				wysokoscRozpoczeciaRysowaniaModulF = PktWstaw.Y + H - Hn - HDolZFalbana;

			var mod = new Modul_F(new Point(PktStartBrama.X, wysokoscRozpoczeciaRysowaniaModulF),
				szerPola,
				wysokoscWypelnieniaModulF,
				TypElementu.BramaPrzesuwna,
				false);
			ilPret = mod.PoliczIloscProfiliPoziomych();
		}

		/// <summary>
		/// Creates a fresh ElementKonstrukcji on every call and replaces elemBP, so repeated calls
		/// do not accumulate parts.
		/// </summary>
		public override ElementKonstrukcji GetElementKonstrukcji()
		{
			elemBP = new ElementKonstrukcji();
			DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.IlePretow, ilPret);
			DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, (So + Lc));

			// When validation fails, the element holds only the bar count, the real width and a
			// placeholder drawing for individual design.
			if (SprawdzPoprawnosc(ref elemBP) == false)
			{
				elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
				return elemBP;
			}

			Modul_1 moduł1 = null;
			Modul_F modułF = null;

			ProfilRamy pC;

			// Bearing profile along the bottom, running the full length Ln in the opening
			// direction.
			ProfilRamy pN = new ProfilNosny
			{
				XWstaw = PktStartBrama.X,
				PrzekrojProfil = "80x80",
				DlugoscProfil = Ln * wspKier,
				RysowacWypelnienie = true,
				SzerokoscProfil = Hn,
				YDolnejKrawedzi = PktStartBrama.Y + H,
			};
			elemBP.AddToList(pN);

			// Front profile of height Hc = H - Hn, standing on the bearing profile with width Lc.
			pC = new ProfilCzolowy
			{
				XWstaw = PktStartBrama.X,
				PrzekrojProfil = "60x40x3.0",
				DlugoscProfil = Hc,
				RysowacWypelnienie = true,
				SzerokoscProfil = Lc * wspKier,
				YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
			};
			elemBP.AddToList(pC);

			ProfilRamy pK, pD, pG, pNaciag;
			//Profil Dolny
			if (CzyFalbana == false)
			{
				pD = new ProfilDolny
				{
					XWstaw = PktStartBrama.X + Lc * wspKier,
					PrzekrojProfil = "60x60x3.0",
					DlugoscProfil =  (Ln - Lc) * wspKier,
					RysowacWypelnienie = true,
					SzerokoscProfil = Hd,
					YDolnejKrawedzi = PktStartBrama.Y + H - Hn

				};
				elemBP.AddToList(pD);
			}
			else
			{
				pD = new ProfilDolny
				{
					XWstaw = PktStartBrama.X + Lc * wspKier,
					PrzekrojProfil = "60x60x3.0",
					DlugoscProfil = (Ln - Lc) * wspKier,
					RysowacWypelnienie = true,
					SzerokoscProfil = DRamy,
					YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
					CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
					CieciePrawoWartosc = wspKier * DRamy,
				};
				elemBP.AddToList(pD);

				ProfilRamy pDB = new ProfilDolny
				{
					XWstaw = PktStartBrama.X + Lc * wspKier,
					PrzekrojProfil = "60x60x3.0",
					DlugoscProfil = (Ln - Lc) * wspKier,
					RysowacWypelnienie = true,
					SzerokoscProfil = DRamy,
					YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy - Hfalbana,
					CieciePrawo = SposobCieciaProfiliPoziomych.Dolem,
					CieciePrawoWartosc = wspKier * DRamy,
				};
				elemBP.AddToList(pDB);

				ProfilRamy pDS = new ProfilRamyPionowy
				{
					XWstaw = wspKier == 1 ? PktStartBrama.X + Ln - Lc : PktStartBrama.X - Ln,
					PrzekrojProfil = "60x60x3.0",
					DlugoscProfil = 220,
					RysowacWypelnienie = true,
					SzerokoscProfil = DRamy,
					YDolnejKrawedzi = PktStartBrama.Y + H - Hn,

					CiecieGora = wspKier == 1 ? SposobCiecieProfiliPionowych.Lewo : SposobCiecieProfiliPionowych.Prawo,
					CiecieGoraWartosc = wspKier == 1 ? DRamy : -DRamy,

					CiecieDol = wspKier == 1 ? SposobCiecieProfiliPionowych.Lewo : SposobCiecieProfiliPionowych.Prawo,
					CiecieDolWartosc = DRamy,
				};
				elemBP.AddToList(pDS);
			}



			//Profil Końcowy
			pK = new ProfilKoncowy
			{
				XWstaw = PktStartBrama.X + (Lc + (int)So) * wspKier,
				PrzekrojProfil = "60x60x3.0",
				DlugoscProfil = Hko,
				RysowacWypelnienie = true,
				SzerokoscProfil = DRamy * wspKier,
				YDolnejKrawedzi = (!CzyFalbana ?
				//Jeżeli nie ma falbany
					PktStartBrama.Y + H - Hn - Hd :
				//jeżeli jest falbana
					PktStartBrama.Y + H - Hn - HDolZFalbana)
			};
			elemBP.AddToList(pK);

			//Profil Górny
			pG = new ProfilGorny
			{
				XWstaw = PktStartBrama.X + Lc * wspKier,
				PrzekrojProfil = "60x60x3.0",
				DlugoscProfil = LGornyProfilRamy * wspKier,
				RysowacWypelnienie = true,
				SzerokoscProfil = DRamy,
				YDolnejKrawedzi = PktStartBrama.Y + DRamy,
			};
			elemBP.AddToList(pG);

			//PROFIL NACIĄG
			pNaciag = new ProfilNaciag
			{
				XWstaw = PktStartBrama.X + Ln * wspKier,
				PrzekrojProfil = "60x60x3.0",
				RysowacWypelnienie = true,
				SzerokoscProfil = DRamy,
				YDolnejKrawedzi = (!CzyFalbana ?
				//jeżeli nie ma falbany
					PktStartBrama.Y + H - Hn - Hd :
				//jeżeli jest falbana
					PktStartBrama.Y + H - Hn - 2 * DRamy - Hfalbana),

				Xgora = PktStartBrama.X + (Lc + DRamy + (int)So) * wspKier,
				Ygora = PktStartBrama.Y + DRamy,

				katNaciag = KatNaciagRadiany,
				wspK = wspKier,
			};
			elemBP.AddToList(pNaciag);

			// Two fields get a reinforcing vertical at the boundary after the first field.
			if (ilePol > 1)
			{
				ProfilRamy psw = new ProfilRamyPionowyWzmacniajacy
				{
					XWstaw = (PktStartBrama.X + (Lc + szerPola) * wspKier),
					DlugoscProfil = Hko,
					PrzekrojProfil = "60x60x3.0",
					RysowacWypelnienie = true,
					SzerokoscProfil = DRamy * wspKier,
					YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana
				};
				elemBP.AddToList(psw);
			}

			// Starts one small width m past the front profile and steps by m + DRamy. Indices 0
			// and 2 land at Lc + m and Lc + 3m + 2*DRamy, the middles of the two fields since
			// szerPola = 2m + DRamy. Only those indices get a dashed channel.
			double xWstaw = PktStartBrama.X + wspKier * (Lc + szerPolaMalego);
			for (int i = 0; i < ilPolMalych; i++)
			{
				if (i % 2 == 0)
				{
					ProfilRamy pRP = new CeownikWzmacniajacyPionowy
					{
						XWstaw = xWstaw,
						YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
						PrzekrojProfil = "60x20x3.0",
						SzerokoscProfil = (wspKier * DRamy),
						DlugoscProfil = wysokoscWypelnieniaModulF,
						RysowacWypelnienie = true,
						RysujPrzerywana = true
					};
					elemBP.AddToList(pRP);
				}

				// With a flounce, every small field gets a 100 vertical at its far edge and a
				// flounce panel filling the small width behind it.
				if (CzyFalbana == true)
				{
					ProfilRamy pRP = new ProfilRamyPionowy
					{
						XWstaw = xWstaw,
						YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy,
						PrzekrojProfil = "60x60x3.0",
						SzerokoscProfil = (wspKier * DRamy),
						DlugoscProfil = 100,
						RysowacWypelnienie = true
					};
					elemBP.AddToList(pRP);

					Falbana pR2 = new Falbana
					{
						XWstaw = xWstaw - wspKier * szerPolaMalego,
						YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy,
						DostepnaPrzestrzenNaFalbane = szerPolaMalego,
						WysokoscFalbany = Hfalbana,
						RysujOdLewejDoPrawej = wspKier == 1 ? true : false,
					};
					elemBP.AddToList(pR2);
				}

				xWstaw += wspKier * (DRamy + szerPolaMalego);
			}

			// xWS walks the fields from the front profile, advancing one field width plus one
			// frame depth per field.
			double xWS = PktStartBrama.X + wspKier * Lc;
			ProfilRamy pP = null;
			for (int i = 0; i < ilePol; i++)
			{
				odlegloscPoYDoWstawieniaModulu = 60 + 60 + 10.5;
				// Mirrored gates grow leftward, so the module origin moves back one field width to
				// stay at the field's left edge.
				double xModulu = wspKier == 1 ? xWS : xWS - szerPola;

				// Only the first field of a gate up to 1550 high passes the lock bar data to its
				// top module. Other fields pass zeros.
				if (i == 0 && H <= 1550)
				{
					moduł1 = new Modul_1(new Point(xModulu, PktWstaw.Y + odlegloscPoYDoWstawieniaModulu),
						szerPola,
						TypElementu.BramaPrzesuwna,
						ProfilZamek,
						135,
						wspKier);
				}
				else
				{
					moduł1 = new Modul_1(new Point(xModulu, PktWstaw.Y + odlegloscPoYDoWstawieniaModulu),
						szerPola,
						TypElementu.BramaPrzesuwna,
						0,
						0,
						0);
				}
				elemBP.AddToList(moduł1);
				moduł1 = new Modul_1(new Point(xModulu, PktWstaw.Y + odlegloscPoYDoWstawieniaModulu),
					szerPola,
					TypElementu.BramaPrzesuwna,
					ProfilZamek,
					135,
					wspKier);

				// Horizontal profile below the 510 band of each field. The last one stays in pP
				// and is used later to position the mailbox.
				pP = new ProfilRamyPoziomy
				{
					XWstaw = xWS,
					DlugoscProfil = wspKier * szerPola,
					PrzekrojProfil = "",
					RysowacWypelnienie = true,
					SzerokoscProfil = DRamy,
					YDolnejKrawedzi = PktWstaw.Y + DRamy + 510 + DRamy
				};
				elemBP.AddToList(pP);

				// For gates above 1550, the lock data goes to the first field's F module instead.
				if (i == 0 && H > 1550)
				{
					modułF = new Modul_F(new Point(xModulu, wysokoscRozpoczeciaRysowaniaModulF),
						szerPola,
						wysokoscWypelnieniaModulF,
						TypElementu.BramaPrzesuwna,
						KolorCeownikow,
						KolorWyrobu,
						false,
						ProfilZamek,
						wspKier);
				}
				else
				{
					modułF = new Modul_F(new Point(xModulu, wysokoscRozpoczeciaRysowaniaModulF),
						szerPola,
						wysokoscWypelnieniaModulF,
						TypElementu.BramaPrzesuwna,
						KolorCeownikow,
						KolorWyrobu,
						false,
						0,
						0);
				}
				elemBP.AddToList(modułF);
				// The lock and catcher code below reads wysWstawieniaRamki from this instance,
				// which is built with the lock data.
				modułF = new Modul_F(new Point(xModulu, wysokoscRozpoczeciaRysowaniaModulF),
					szerPola,
					wysokoscWypelnieniaModulF,
					TypElementu.BramaPrzesuwna,
					KolorCeownikow,
					KolorWyrobu,
					false,
					ProfilZamek,
					wspKier);
				xWS += wspKier * (szerPola + DRamy);
			}

			double xZamka = 0;
			double yZamka = 0;
			// The Y of the lock frame follows the bar index. For example, ProfilZamek 3 with
			// rozstaw 118 gives PktWstaw.Y + 130.5 + 15 + 354 - 15 = PktWstaw.Y + 484.5.
			if (BramaZKlamka)
			{
				xZamka = PktStartBrama.X + wspKier * Lc;
				yZamka = PktWstaw.Y + odlegloscPoYDoWstawieniaModulu + szerProfilWyp + ProfilZamek * rozstaw - 15;
				// Gates up to 1550 get one vertical piece, shortened and shifted by 32 when H is
				// over 1400. Taller gates get two horizontals 210 apart, closed by a 230 vertical
				// inside the F module.
				if (H <= 1550)
				{
					int dl = 220;
					if (H > 1400)
					{
						dl = dl - 32;
						yZamka = yZamka - 32;
					}

					ProfilRamy pPZ = new ProfilRamyPionowy
					{
						XWstaw = wspKier == 1 ? xZamka + 155 - 40 : xZamka + wspKier * 135,
						YDolnejKrawedzi = yZamka,
						DlugoscProfil = dl,
						SzerokoscProfil = 15,
						PrzekrojProfil = "60x40x2.0",
						RysowacWypelnienie = true
					};
					elemBP.AddToList(pPZ);
				}
				else
				{
					ProfilRamy pPZ = new ProfilRamyPoziomy
					{
						XWstaw = xZamka,
						YDolnejKrawedzi = wysokoscRozpoczeciaRysowaniaModulF - modułF.wysWstawieniaRamki,
						DlugoscProfil = wspKier * 135,
						RysowacWypelnienie = true,
						SzerokoscProfil = 20,
						PrzekrojProfil = "60x40x2.0",
						CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
						CieciePrawoWartosc = wspKier * 20,
					};
					elemBP.AddToList(pPZ);

					ProfilRamy pPZ2 = new ProfilRamyPoziomy
					{
						XWstaw = xZamka,
						YDolnejKrawedzi = wysokoscRozpoczeciaRysowaniaModulF - modułF.wysWstawieniaRamki - 230 + 20,
						DlugoscProfil = wspKier * 135,
						RysowacWypelnienie = true,
						SzerokoscProfil = 20,
						PrzekrojProfil = "60x40x2.0",
						CieciePrawo = SposobCieciaProfiliPoziomych.Dolem,
						CieciePrawoWartosc = wspKier * 20,
					};
					elemBP.AddToList(pPZ2);

					ProfilRamy pPZS = new ProfilRamyPionowy
					{
						XWstaw = (wspKier == 1 ? ((xZamka + 135) - 20) : xZamka + wspKier * 135),
						YDolnejKrawedzi = (wysokoscRozpoczeciaRysowaniaModulF - modułF.wysWstawieniaRamki),
						DlugoscProfil = 240 - 10,
						SzerokoscProfil = 20,
						PrzekrojProfil = "60x40x2.0",
						RysowacWypelnienie = true,
						CiecieGora = wspKier == 1 ? SposobCiecieProfiliPionowych.Lewo : SposobCiecieProfiliPionowych.Prawo,
						CiecieGoraWartosc = wspKier == 1 ? 20 : -20,
						CiecieDol = wspKier == 1 ? SposobCiecieProfiliPionowych.Lewo : SposobCiecieProfiliPionowych.Prawo,
						CiecieDolWartosc = 20,
					};
					elemBP.AddToList(pPZS);
				}
			}


			// The lock goes at yWstawieniaZamka for gates up to 1550 and otherwise relative to the
			// F module frame. zamekPoPrawej is set for mirrored gates.
			if (BramaZKlamka)
			{
				Zamek o = new Zamek
				{
					czyElektrozaczep = CzyElektrozaczep,
					rodzajKlamki = klamka,
					rodzajZamka = zamek,
					zamekPoPrawej = wspKier == -1 ? true : false,
					pktWstawienia = H <= 1550 ?
					new Point(xZamka, yWstawieniaZamka) :
					new Point(xZamka,
					wysokoscRozpoczeciaRysowaniaModulF - modułF.wysWstawieniaRamki - 240 + 105),
					ZamekBramyPrzesuwnej = true
				};
				elemBP.AddToList(o);
			}

			// The catcher is drawn only for front approach with a lock. For direction P it is
			// shifted 20 left of the gate start.
			if (NajazdBP == Najazd.OdCzola && zamek != RodzajZamka.brak)
			{
				ChwytakBramyPS cb = new ChwytakBramyPS
				{
					pktWstawienia = new Point(kierunekOtwieraniaBP == KierunekOtwieraniaBP.P ?
					PktStartBrama.X - 20 : PktStartBrama.X,
					H <= 1550 ?
					yWstawieniaZamka : wysokoscRozpoczeciaRysowaniaModulF - modułF.wysWstawieniaRamki - 240 + 105),
					SzerChwytak = 20,
					WysChwytak = 128 + 57,
				};
				elemBP.AddToList(cb);
			}


			if (SkrzynkaPocztowa != SkrzynkaListy.brak)
			{
				SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
				double ySkrzynki;

				// The mailbox starts just below the top frame. For H over 1500 up to 1700 the Max
				// moves it to sit above the last horizontal profile when that is lower, and above
				// 1700 at least to that profile's lower edge.
				ySkrzynki = ((PktWstaw.Y + odsunYGora + DRamy));
				if (H > 1500 && H <= 1700)
				{
					ySkrzynki = System.Math.Max(ySkrzynki, (pP.YDolnejKrawedzi - skrzynka.GetWysokoscSkrzynki - pP.SzerokoscProfil));
				}
				else if (H > 1700)
				{
					ySkrzynki = System.Math.Max(ySkrzynki, pP.YDolnejKrawedzi);
				}
				// X comes from the gate start shifted by one frame depth, the mailbox width and
				// So.
				double xSkrzynki = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier * DRamy,
				skrzynka.GetSzerokoscSkrzynki, //szerokość skrzynki
				So,
				RodzajWzoru.poziomy,
				0);
				skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
				skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
				elemBP.AddToList(skrzynka);
			}

			return elemBP;
		}
	}
}
