/*
 * Lays out a 510-high frame around a fixed 630-wide decorative part. It places one
 * ElementOzdobnyModul_1 centred in the module, a 25-wide vertical post on each side of the 630
 * span, and four rows of 15-wide horizontal profiles whose outer segments fill the rest of the
 * width. Everything is built once in the constructor and passed to AddToList.
 */
using System.Windows;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.Modulowe
{
	/// <summary>
	/// Klasa opisuje konstrukcję 630x510
	/// </summary>
	public class Modul_1 : ElementModul
	{
		private double xWstaw, yWstaw;
		private readonly double wysokoscModul = 510;
		private double szerokosc;
		private readonly double szerStalegoFragmentu = 630;
		private readonly double szerProfilPionowyModul = 25;
		private readonly double szerProfilWewPoziomyModul = 15;
		private readonly int profilZamka;
		private readonly int szerokoscZamka;
		private readonly int kierunekRysowania;

		/// <summary>
		/// Stały rozstaw pionowy profili poprzecznych
		/// </summary>
		private readonly double rozstawProfiliPoziomych_15_15 = 118;

		/// <summary>
		/// ProfilZamka is a 1-based row number (1 to 4), and KierunekRysowania (-1 or 1) picks the
		/// side to shorten. The defaults of 0 match no row, so nothing is shortened.
		/// </summary>
		public Modul_1(Point pktWstawienia, double szerokosc, TypElementu typElementu,int ProfilZamka=0, int SzerokoscZamka=0, int KierunekRysowania=0)
            :base(pktWstawienia,szerokosc, typElementu)
        {
            this.profilZamka = ProfilZamka;
            this.szerokoscZamka = SzerokoscZamka;
            this.kierunekRysowania = KierunekRysowania;
            BudujModul();
        }


		/// <summary>
		/// Składanie modułu w formie elementow rysunkowych
		/// </summary>
		private void BudujModul()
		{
			xWstaw = Pwstaw.X;
			yWstaw = Pwstaw.Y;
			szerokosc = this.szerokoscModul;
			// Inside a Przeslo the drawn width grows by 16 and the start moves 8 to the left, so
			// the extra 8 overhangs each side. For example, 800 becomes 816 drawn from x - 8.
			if (typElementuWKtorymMontowanyJestModul == TypElementu.Przeslo)
			{
				szerokosc += 16;
				xWstaw -= 8;
			}

			Point pktOrigin = WyznaczPolozenieElementuOzdobnego();

			ElementOzdobnyModul_1 el = new ElementOzdobnyModul_1(pktOrigin);
			AddToList(el);

			ProfilRamyPionowy pionowyLewy = new ProfilRamyPionowy
			{
				XWstaw = pktOrigin.X - szerStalegoFragmentu / 2 - szerProfilPionowyModul,
				YDolnejKrawedzi = pktOrigin.Y + wysokoscModul / 2,
				SzerokoscProfil = szerProfilPionowyModul,
				PrzekrojProfil = "25x25x1.5",
				DlugoscProfil = wysokoscModul,
				RysowacWypelnienie = true
			};

			AddToList(pionowyLewy);
			ProfilRamyPionowy pionowyPrawy = new ProfilRamyPionowy
			{
				XWstaw = pktOrigin.X + szerStalegoFragmentu / 2,
				YDolnejKrawedzi = pktOrigin.Y + wysokoscModul / 2,
				SzerokoscProfil = szerProfilPionowyModul,
				PrzekrojProfil = "25x25x1.5",
				DlugoscProfil = wysokoscModul,
				RysowacWypelnienie = true
			};
			AddToList(pionowyPrawy);

			double localXstart = xWstaw, localYstart = yWstaw;

			// Length of each outer segment: (816 - 630 - 50) / 2 = 68 for the example above. It is
			// positive only when szerokosc exceeds 680.
			double dlugoscProfiluDl = (((szerokosc - szerStalegoFragmentu - 2 * szerProfilPionowyModul) / 2));
			for (int iter = 0; iter < 4; iter++)
			{
				for (int iter2 = 0; iter2 < 3; iter2++)
				{
					ProfilRamyPoziomy prp = new ProfilRamyPoziomy
					{
						XWstaw = localXstart,
						YDolnejKrawedzi = localYstart + szerProfilWewPoziomyModul,
						PrzekrojProfil = "15x15x1.2",
						SzerokoscProfil = szerProfilWewPoziomyModul,
						DlugoscProfil = iter2 % 2 == 0 ? dlugoscProfiluDl : szerStalegoFragmentu,
						RysowacWypelnienie = true
					};
					// Cut on the chosen row. With -1 the right segment keeps its start and loses
					// szerokoscZamka at its end. With 1 the left segment starts szerokoscZamka
					// later and keeps its right end against the post.
					if (iter2 == 2 && iter + 1 == profilZamka && kierunekRysowania == -1)
					{

						prp.DlugoscProfil = prp.DlugoscProfil - szerokoscZamka;

					}
					else if (iter2 == 0 && iter + 1 == profilZamka && kierunekRysowania == 1)
					{
						prp.XWstaw = prp.XWstaw + szerokoscZamka;
						prp.DlugoscProfil = prp.DlugoscProfil - szerokoscZamka;
					}
							
					// Middle 630 segments are added only on the first and last rows; rows 2 and 3
					// get only the outer segments.
					if (iter2 != 1 || (iter != 1 && iter != 2))//poziome profile dł. 630
					{
						AddToList(prp);

					}

					// The cursor advances by the nominal lengths, not the cut ones, so a cut never
					// moves the segments that follow.
					if (iter2 % 2 == 0)
					{
						localXstart = localXstart + dlugoscProfiluDl + szerProfilPionowyModul;

					}
					else
					{
						localXstart = localXstart + szerStalegoFragmentu + szerProfilPionowyModul;
					}

				}
				localXstart = xWstaw;
				localYstart += rozstawProfiliPoziomych_15_15;
			}
		}

		/// <summary>
		/// Metoda wyznaczająca punkt wstawienia dla elementu ozdobnego
		/// </summary>
		/// <returns></returns>
		private Point WyznaczPolozenieElementuOzdobnego()
		{
			return new Point(xWstaw + szerokosc / 2, yWstaw + wysokoscModul / 2 - 70.50);
		}

	}
}
