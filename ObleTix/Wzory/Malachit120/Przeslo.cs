/*
 * Builds the drawing of a fence panel as an ElementKonstrukcji. The constructor decodes the XML
 * parameters, derives the dimensions and counts the 120 mm profiles, and GetElementKonstrukcji
 * then uses these shared fields to add the rails, end channels, connectors, profiles, box cutout
 * and optional mailbox. The order matters because So, o1 and rozstaw, set before drawing, decide
 * every position and the profile count. Positions are measured from PktWstaw with y growing
 * downward, so the panel's bottom edge is PktWstaw.Y + H.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System.Windows;
using System.Windows.Media;

namespace ObleTix.Wzory.Malachit120
{
	/// <summary>
	/// Fence panel: no side frame posts; the channels at both ends carry the profiles and the
	/// connectors.
	/// </summary>
	public class Przeslo : Malachit120Main
	{	
		private ElementKonstrukcji elemPrzeslo;
		
		

		public Przeslo(object xml)
		{
			DekodujParametryXML(xml);
			// LiczParametry reads L from the decoded XML, so decoding must come first.
			LiczParametry();

			// Both calls reset o1 and rozstaw to the same values, so the two tuple items come from
			// equal inputs.
			ilPret = PoliczProfileWypelnienia().Item1;
			ilPretNiestandardowych = PoliczProfileWypelnienia().Item2;
		}

		private void LiczParametry()
		{
			szerCeownik = 35;
			odsunYDol = 5;
			odsunYGora = 5;      
			szerProfilWyp = 120;
			rozstaw = 20;

			// The panel's clear width is L less both 35 mm channels, e.g. L = 2000 gives So =
			// 1930.
			So = L - 2 * szerCeownik;

			// DRamy sets the drawn width of both rails and enters the channel length and the
			// mailbox height below.
			DRamy = 40;
			DRamyDol = DRamy;

			wsuniecieProfliWyp = 30;
			// This 10 mm gap shortens the channels under the top rail and trims the ends of that
			// rail.
			odstepSlupaDoPoprzeczkiGornej = 10;


		}

		/// <summary>
		/// Sets a 30 mm first offset and 20 mm spacing before counting, so the fields used by the
		/// drawing loop match the count.
		/// </summary>
		private (int,int) PoliczProfileWypelnienia()
		{
            o1 = 30; rozstaw = 20;
            return PoliczMalachit_120(o1, rozstaw, TypElementu.Przeslo);
		}


		public override ElementKonstrukcji GetElementKonstrukcji()
		{
			elemPrzeslo = new ElementKonstrukcji();

			// Only the stored count changes here: the drawing loop below runs over ilPret, so when
			// ilPret is 0 no profiles are drawn.
			if (ilPret == 0 && ilPretNiestandardowych != 0)
			{
                DodajWartoscDoSlownikaZmienneElementy(elemPrzeslo, ZmienneElementy.IlePretow, ilPretNiestandardowych);
			}
			else
			{
                DodajWartoscDoSlownikaZmienneElementy(elemPrzeslo, ZmienneElementy.IlePretow, ilPret);
			}

			

			// On failure none of the geometry below is added; only the placeholder drawing for
			// individual design is returned.
			if (!SprawdzPoprawnosc(ref elemPrzeslo))
			{
				elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
				return elemPrzeslo;
			}

			// The top rail is shortened by 10 mm at each corner, 40 mm in total, and offset by 20
			// mm from the channel.
			ProfilRamy profilRamyGorny = new ProfilGorny()
			{
				XWstaw = PktWstaw.X + szerCeownik + (odstepSlupaDoPoprzeczkiGornej * 2),                
				YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy,
				PrzekrojProfil = "40x20x1.5",
				RysowacWypelnienie = true,
				DlugoscProfil = So - odstepSlupaDoPoprzeczkiGornej * 4,
				SzerokoscProfil = DRamy                
            };

			elemPrzeslo.AddToList(profilRamyGorny);

			// The bottom rail spans the whole clear width, starting right after the left channel.
			ProfilRamy profilRamyDolny = new ProfilDolny()
			{
				XWstaw = PktWstaw.X + szerCeownik,
				YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
				PrzekrojProfil = "40x20x1.5",
				RysowacWypelnienie = true,                
				DlugoscProfil = So,
				SzerokoscProfil = DRamyDol
			};

			elemPrzeslo.AddToList(profilRamyDolny);

			// Channels run from the panel's bottom edge up to 10 mm under the top rail, e.g. H =
			// 1500 gives 1500 - (5 + 40 + 10) = 1445.
			CeownikWypelnieniaPionowy ceownikWypelnieniaLewy = new CeownikWypelnieniaPionowy()
			{
				XWstaw = PktWstaw.X,
				YDolnejKrawedzi = PktWstaw.Y + H,
				Przekroj = "Ceownik 35x35 + Ceownik 25x20",
				SzerokoscRys = szerCeownik,
				DlugoscRys = H - (odsunYGora + DRamy + odstepSlupaDoPoprzeczkiGornej),
				DlugoscRzeczywista = H - (odsunYGora + DRamy + odstepSlupaDoPoprzeczkiGornej),
				RysowacWypelnienie = true
			};

			elemPrzeslo.AddToList(ceownikWypelnieniaLewy);

            // Connectors sit 5 mm outside each outer edge at the top; CzyPrawe marks the right
            // one.
            Lacznik lacznikLewy = new Lacznik()
            {
                pktWstawienia = new Point(PktWstaw.X - 5, PktWstaw.Y),
                CzyPrawe = false
            };

            elemPrzeslo.AddToList(lacznikLewy);

            CeownikWypelnieniaPionowy ceownikWypelnieniaPrawy = new CeownikWypelnieniaPionowy()
			{
				XWstaw = PktWstaw.X + L - szerCeownik,
				YDolnejKrawedzi = PktWstaw.Y + H,
				Przekroj = "Ceownik 35x35 + Ceownik 25x20",
				SzerokoscRys = szerCeownik,
				DlugoscRys = H - (odsunYGora + DRamy + odstepSlupaDoPoprzeczkiGornej),
				DlugoscRzeczywista = H - (odsunYGora + DRamy + odstepSlupaDoPoprzeczkiGornej),
				RysowacWypelnienie = true
			};

			elemPrzeslo.AddToList(ceownikWypelnieniaPrawy);


            Lacznik lacznikPrawy = new Lacznik()
            {
                pktWstawienia = new Point(PktWstaw.X + L + 5, PktWstaw.Y),
                CzyPrawe = true
            };

            elemPrzeslo.AddToList(lacznikPrawy);

			double y = 0;

			// Profiles stack upward in 140 mm steps. Example with PktWstaw.Y = 0 and H = 1500:
			// first y = 1500 - 5 - 40 - 30 = 1425, second 1285.
			for (int i = 0; i < ilPret; i++)
			{
				if (i == 0)
				{
					y = (PktWstaw.Y + H - odsunYDol - DRamyDol) - o1;
				}
				else
				{
					y = y - (rozstaw + szerProfilWyp);
				}

				KsztaltownikPoziomy ksztaltownikWypelnienia;

				// Grey marking, worked example: ilPret = 10 and IloscCeownikow = 3 give i > 5 and
				// i < 9, so indices 6 to 8 are grey and the top profile is not.
				if(KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret == IloscCeownikow)
                {
					// Drawn length is So, while the real length adds the 30 mm insertion at both
					// ends, e.g. So = 1930 gives 1990.
					ksztaltownikWypelnienia = new KsztaltownikPoziomy()
					{
						XWstaw = PktWstaw.X + szerCeownik,
						YDolnejKrawedzi = y,
						DlugoscKszt = So,
						DlugoscRzeczywista = So + (2 * wsuniecieProfliWyp),
						Przekroj = "120x20x1.2",
						RysowacWypelnienie = true,
						SzerokoscKszt = szerProfilWyp,
						Kolor = Brushes.DarkGray
					};
				}
				else if(KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && i > ilPret - 2 - IloscCeownikow && i < ilPret - 1)
                {
					ksztaltownikWypelnienia = new KsztaltownikPoziomy()
					{
						XWstaw = PktWstaw.X + szerCeownik,
						YDolnejKrawedzi = y,
						DlugoscKszt = So,
						DlugoscRzeczywista = So + (2 * wsuniecieProfliWyp),
						Przekroj = "120x20x1.2",
						RysowacWypelnienie = true,
						SzerokoscKszt = szerProfilWyp,
						Kolor = Brushes.DarkGray
					};
				}
                else
                {
					ksztaltownikWypelnienia = new KsztaltownikPoziomy()
					{
						XWstaw = PktWstaw.X + szerCeownik,
						YDolnejKrawedzi = y,
						DlugoscKszt = So,
						DlugoscRzeczywista = So + (2 * wsuniecieProfliWyp),
						Przekroj = "120x20x1.2",
						RysowacWypelnienie = true,
						SzerokoscKszt = szerProfilWyp
					};
				}
					

				elemPrzeslo.AddToList(ksztaltownikWypelnienia);
			}

		

			// The box cutout is added every time; its size and position come from the decoded
			// parameters.
			SkrzynkaWyciecie wyciecie = new SkrzynkaWyciecie()
			{
				pktWstawienia = new Point(XWycieciaPodSkrzynke, PktWstaw.Y + H),
				WyciecieSzerokosc = SzerWycieciaPodSkrzynke,
				WyciecieWysokosc = WysWycieciaPodSkrzynke
            };
            elemPrzeslo.AddToList(wyciecie);

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                double yy;

                double y3;
                double x3;
                // Up to 1600 the box top is at the top rail's lower edge.
                if (H <= 1600)
                {
                    y3 = PktWstaw.Y + odsunYGora + DRamy;                    
                    yy = y3;
                }
                else
                {
                    // This is the top edge of the ninth profile: o1, nine profiles and eight gaps
                    // above the bottom rail. The box height is then subtracted so the box ends
                    // there.
                    y3 = PktWstaw.Y + H - odsunYDol - DRamy - o1 - 8 * rozstaw - 9 * szerProfilWyp;
                    y3 -= skrzynka.GetWysokoscSkrzynki;
                    yy = y3;
                }
                
                yy = y3;
                // The x position is worked out from the panel's outer edge PktWstaw.X over the
                // clear width So, for a horizontal pattern.
                x3 = WyznaczXPolozeniaSkrzynka(PktWstaw.X, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy, 0);
                skrzynka.pktWstawienia = new Point(x3, yy);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(skrzynka);
            }

            return elemPrzeslo;
        }
    }
}
