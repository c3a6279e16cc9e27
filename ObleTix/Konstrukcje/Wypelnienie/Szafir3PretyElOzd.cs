/*
 * Draws an infill pattern made of a decorative plate with three holes, which sits between two
 * crossbars, and four vertical bars lined up with the plate's notches. It also adds bar segments
 * below the lowest crossbar, inside doubled crossbar pairs, and above the top crossbar at
 * positions supplied from outside. GetListaPrymitywow calls Rysuj, which first fills the private
 * crossbar fields: the ordered list, the gap, the lower crossbar position and the two
 * extra-crossbar flags. Only after that does it call the drawing helpers, which read those fields
 * and so depend on that order. The plate and the bars beside it share one insertion point, and the
 * plate's height of 424.4, the bar pitch of 112.2 and the bar width of 20 are what make the bars
 * meet the plate outline.
 */
using System.Collections.Generic;
using System.Linq;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Rysunek;
using System.Windows;
using System;

namespace ObleTix.Konstrukcje.Wypelnienie
{
    /// <summary>
    /// Relies on its base for XWstaw, YDolnejKrawedziKszt, WystajePozaPoprzeczkeDolna, the crossbar
    /// helpers called in Rysuj and both RysujFragmentPretaPomiedzy overloads used for every bar
    /// piece.
    /// </summary>
    public class Szafir3PretyElOzd : KsztaltownikPionowyBase
    {
        /// <summary>
        /// DXF layer given to the plate outline and to each hole. RysujOzdobny sets it on the holes
        /// and again on every object it returns.
        /// </summary>
        private const string nazwaWarstwyProfile = "PROFILE";
        /// <summary>
        /// Equals the plate outline's full Y extent, 212.2 above and below its centre. Half of it,
        /// 212.2, is where the bars beside the plate start.
        /// </summary>
        private readonly double WysSamSzmarag = 424.4; //wysokość całego wzoru
        /// <summary>
        /// Horizontal step between bars. The four bar axes sit at ±56.1 (half a step) and ±168.3
        /// (one and a half steps) from the insertion X, on either side of the outline's V-notches
        /// at x = ±112.2.
        /// </summary>
        private readonly double rozstawPretowWeWzorze = 112.2;
        /// <summary>
        /// A bar centred at 56.1 spans 46.1 to 66.1, the same x range as the flat edge of the plate
        /// outline at y = ±212.2.
        /// </summary>
        private readonly double szerPret = 20;

        /// <summary>
        /// Worked value: the outline's outer corners at x = ±178.3 lie at y = ±203.92 rather than
        /// ±212.2, and 212.2 − 203.92 ≈ 8.28. The outer side of each outer bar therefore starts
        /// that much closer to the plate centre.
        /// </summary>
        private readonly double deltaPret = 8.28; //bok gałązki na prętach obok elementu ozdobnego muszą skosem podcierać ozdobny, żeby nie było za szeroko

        /// <summary>
        /// Both flags are set through ref in Rysuj, and the first one can also be forced there.
        /// When a flag is true, the bars beside the plate stop at the second crossbar from that
        /// end, and RysujPrety fills the gap between the two crossbars of that pair.
        /// </summary>
        private bool JestDodatkowaPoprzeczkaGorna;
        private bool JestDodatkowaPoprzeczkaDolna;
        /// <summary>
        /// Lowest crossbar at index 0, highest at the end. The helpers index it from both ends, so
        /// it needs at least one entry, and at least two whenever either flag is true.
        /// </summary>
        private List<Poprzeczka> PoprzeczkiUporzadkowane;
        /// <summary>
        /// This gap and PolozeniePoprzeczki are only used to centre the plate when
        /// YPolozenieOzdobnego is 0.
        /// </summary>
        private double PrzestrzenMiedzyPoprzeczkami;
        private double PolozeniePoprzeczki;

        public double DlugoscKszt { get; set; }
        /// <summary>
        /// Each tuple gives one bar above the top crossbar. Item1 is subtracted from
        /// YDolnejKrawedziKszt to get the end away from the crossbar, and Item2 is the bar's X
        /// axis. It must be set before drawing, because the foreach in RysujNadGornaPoprzeczka
        /// throws on a null list.
        /// </summary>
        public List<Tuple<double, double>> DlugoscPretowWynikajacaZLuku { get; set; }

        /// <summary>
        /// Because 0 is the marker, a plate centre of exactly Y = 0 cannot be requested and is
        /// recomputed instead.
        /// </summary>
        public double YPolozenieOzdobnego { get; set; } = 0; //0 - nie ustawiono jeszcze, trzeba na danych obliczyc

        /// <summary>
        /// Y do bramy przesuwnej, gdzie ewentualnie podcinam pręt ozdobny i zaczynam pręty pionowe
        /// 0 - brak
        /// </summary>
        public double YProfilDolnyBramaPrzesuwna { get; set; }

        public Szafir3PretyElOzd()
        {
        }

        /// <summary>
        /// Every call rebuilds the crossbar state, so any changes to crossbars or properties made
        /// between calls are picked up.
        /// </summary>
        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            return Rysuj();
        }

        /// <summary>
        /// The three assignments below must come before any Rysuj helper runs, because every helper
        /// reads PoprzeczkiUporzadkowane and the flags.
        /// </summary>
        private List<ObiektRysunku> Rysuj()
        {
            PoprzeczkiUporzadkowane = UporzadkujPoprzeczkiOdNajnizszej();
            PrzestrzenMiedzyPoprzeczkami = PoliczPrzestrzenDostepnaMiedzyPoprzeczkamiWewnetrznymi(PoprzeczkiUporzadkowane,
                ref JestDodatkowaPoprzeczkaGorna, ref JestDodatkowaPoprzeczkaDolna);
            PolozeniePoprzeczki = PolozeniePoprzeczkiDolnejDoRysowaniaElOzdobny(PoprzeczkiUporzadkowane);

            //dodaj dodatkowa poprzeczke, gdy nie ma poprzeczki dolnej oraz jest ich wiecej niż 1
            if (!PoprzeczkiUporzadkowane.Any(p => p.GetType() == typeof(PoprzeczkaDolna)) && PoprzeczkiUporzadkowane.Count() > 1)
            {
                // With more than one crossbar and none of exact type PoprzeczkaDolna, the top end
                // is treated as doubled whatever the gap calculation returned. The GetType()
                // comparison does not match subclasses of PoprzeczkaDolna.
                JestDodatkowaPoprzeczkaGorna = true;
            }

            // Example: PolozeniePoprzeczki 1500 and a gap of 600 give a plate centre of 1500 − 300
            // = 1200. Larger Y is toward the lower crossbar here, since the bars below the plate
            // run from Y + 212.2 down to it.
            double YPktWstawieniaElOzd = YPolozenieOzdobnego != 0 ? YPolozenieOzdobnego : PolozeniePoprzeczki - PrzestrzenMiedzyPoprzeczkami / 2;

            List<ObiektRysunku> Obiekty = new List<ObiektRysunku>();
            // The plate and the bars beside it get the same point, so the bar axes stay tied to
            // the plate's notches.
            Obiekty.AddRange(RysujOzdobny(new Point(XWstaw, YPktWstawieniaElOzd)));
            Obiekty.AddRange(RysujPretyPrzyOzdobnym(new Point(XWstaw, YPktWstawieniaElOzd)));
            //pręty nad górną poprzeczką wynikające z łuku
            Obiekty.AddRange(RysujNadGornaPoprzeczka());


            //pręty we wzorze - po 2 z każdej strony od punktu wstawienia
            for (int i = 0; i < 2; i++)
            {
                // i = 0 gives the inner pair at XWstaw ± 56.1 and i = 1 the outer pair at ± 168.3.
                // These are the same four axes as beside the plate, but here only the segments
                // outside the inner crossbars are drawn.
                Obiekty.AddRange(RysujPrety(XWstaw + rozstawPretowWeWzorze / 2 + i * rozstawPretowWeWzorze));
                Obiekty.AddRange(RysujPrety(XWstaw - rozstawPretowWeWzorze / 2 - i * rozstawPretowWeWzorze));
            }

            return Obiekty;
        }

        /// <summary>
        /// Builds the plate around the origin as one closed outline with three holes, then moves it
        /// onto the insertion point.
        /// </summary>
        private List<ObiektRysunku> RysujOzdobny(Point pktWstawieniaElOzd)
        {
            List<ObiektRysunku> obiektyRys = new List<ObiektRysunku>();

            #region Generowanie ozdobka
            // Outer contour of 29 segments: straight sides at x = ±178.3 between y = ±100, angled
            // corners, and top and bottom edges whose flats at 46.1..66.1 and 158.3..178.3 (both
            // signs) are where the bars meet the plate.
            Ksztalt ksztEl1 = new Ksztalt(true);
            ksztEl1.DodajDoObwiedni(new Linia(new Point(-178.300000000047, -203.91572875253), new Point(-126.342135623796, -151.957864376265)));
            ksztEl1.DodajDoObwiedni(new Linia(new Point(-126.342135623796, -151.957864376265), new Point(-178.300000000047, -100)));
            ksztEl1.DodajDoObwiedni(new Linia(new Point(-178.300000000047, -100), new Point(-178.300000000047, 100)));
            ksztEl1.DodajDoObwiedni(new Linia(new Point(-178.300000000047, 100), new Point(-126.342135623796, 151.957864376265)));
            ksztEl1.DodajDoObwiedni(new Linia(new Point(-126.342135623796, 151.957864376265), new Point(-178.300000000047, 203.91572875253)));
            ksztEl1.DodajDoObwiedni(new Linia(new Point(-178.300000000047, 203.91572875253), new Point(-158.300000000047, 212.199999999997)));
            ksztEl1.DodajDoObwiedni(new Linia(new Point(-158.300000000047, 212.199999999997), new Point(-112.200000000012, 166.099999999999)));
            ksztEl1.DodajDoObwiedni(new Linia(new Point(-112.200000000012, 166.099999999999), new Point(-66.1000000000349, 212.199999999997)));
            ksztEl1.DodajDoObwiedni(new Linia(new Point(-66.1000000000349, 212.199999999997), new Point(-46.1000000000349, 212.199999999997)));
            ksztEl1.DodajDoObwiedni(new Linia(new Point(-46.1000000000349, 212.199999999997), new Point(-0.00216536183143035, 166.102165361794)));
            ksztEl1.DodajDoObwiedni(new Linia(new Point(-0.00216536183143035, 166.102165361794), new Point(46.0999999999767, 212.199999999997)));
            ksztEl1.DodajDoObwiedni(new Linia(new Point(46.0999999999767, 212.199999999997), new Point(66.0999999999767, 212.199999999997)));
            ksztEl1.DodajDoObwiedni(new Linia(new Point(66.0999999999767, 212.199999999997), new Point(112.199999999953, 166.099999999999)));
            ksztEl1.DodajDoObwiedni(new Linia(new Point(112.199999999953, 166.099999999999), new Point(158.299999999988, 212.199999999997)));
            ksztEl1.DodajDoObwiedni(new Linia(new Point(158.299999999988, 212.199999999997), new Point(178.299999999988, 203.91572875253)));
            ksztEl1.DodajDoObwiedni(new Linia(new Point(178.299999999988, 203.91572875253), new Point(126.34213562368, 151.957864376265)));
            ksztEl1.DodajDoObwiedni(new Linia(new Point(126.34213562368, 151.957864376265), new Point(178.299999999988, 100)));
            ksztEl1.DodajDoObwiedni(new Linia(new Point(178.299999999988, 100), new Point(178.299999999988, -100)));
            ksztEl1.DodajDoObwiedni(new Linia(new Point(178.299999999988, -100), new Point(126.34213562368, -151.957864376265)));
            ksztEl1.DodajDoObwiedni(new Linia(new Point(126.34213562368, -151.957864376265), new Point(178.299999999988, -203.91572875253)));
            ksztEl1.DodajDoObwiedni(new Linia(new Point(178.299999999988, -203.91572875253), new Point(158.299999999988, -212.199999999997)));
            ksztEl1.DodajDoObwiedni(new Linia(new Point(158.299999999988, -212.199999999997), new Point(112.199999999953, -166.099999999999)));
            ksztEl1.DodajDoObwiedni(new Linia(new Point(112.199999999953, -166.099999999999), new Point(66.0999999999767, -212.199999999997)));
            ksztEl1.DodajDoObwiedni(new Linia(new Point(66.0999999999767, -212.199999999997), new Point(46.0999999999767, -212.199999999997)));
            ksztEl1.DodajDoObwiedni(new Linia(new Point(46.0999999999767, -212.199999999997), new Point(-0.00216536183143035, -166.102165361794)));
            ksztEl1.DodajDoObwiedni(new Linia(new Point(-0.00216536183143035, -166.102165361794), new Point(-46.1000000000349, -212.199999999997)));
            ksztEl1.DodajDoObwiedni(new Linia(new Point(-46.1000000000349, -212.199999999997), new Point(-66.1000000000349, -212.199999999997)));
            ksztEl1.DodajDoObwiedni(new Linia(new Point(-66.1000000000349, -212.199999999997), new Point(-112.200000000012, -166.099999999999)));
            ksztEl1.DodajDoObwiedni(new Linia(new Point(-112.200000000012, -166.099999999999), new Point(-158.300000000047, -212.199999999997)));

            // Left hole, a six-sided slot from x −158.3 to −66.1 that comes to a point at y =
            // ±137.8. ksztZn below is its mirror image on the right.
            Ksztalt ksztZniew = new Ksztalt(true, false, 2);
            ksztZniew.DodajDoObwiedni(new Linia(new Point(-158.300000000047, -91.7157287525333), new Point(-112.200000000012, -137.815728752539)));
            ksztZniew.DodajDoObwiedni(new Linia(new Point(-112.200000000012, -137.815728752539), new Point(-66.1000000000349, -91.7157287525333)));
            ksztZniew.DodajDoObwiedni(new Linia(new Point(-66.1000000000349, -91.7157287525333), new Point(-66.1000000000349, 91.7157287525333)));
            ksztZniew.DodajDoObwiedni(new Linia(new Point(-66.1000000000349, 91.7157287525333), new Point(-112.200000000012, 137.815728752539)));
            ksztZniew.DodajDoObwiedni(new Linia(new Point(-112.200000000012, 137.815728752539), new Point(-158.300000000047, 91.7157287525333)));
            ksztZniew.DodajDoObwiedni(new Linia(new Point(-158.300000000047, 91.7157287525333), new Point(-158.300000000047, -91.7157287525333)));
            ksztZniew.NazwaWarstwyDXF = nazwaWarstwyProfile;

            Ksztalt ksztZn = new Ksztalt(true, false, 2);
            ksztZn.DodajDoObwiedni(new Linia(new Point(158.300000000047, -91.7157287525333), new Point(112.200000000012, -137.815728752539)));
            ksztZn.DodajDoObwiedni(new Linia(new Point(112.200000000012, -137.815728752539), new Point(66.1000000000349, -91.7157287525333)));
            ksztZn.DodajDoObwiedni(new Linia(new Point(66.1000000000349, -91.7157287525333), new Point(66.1000000000349, 91.7157287525333)));
            ksztZn.DodajDoObwiedni(new Linia(new Point(66.1000000000349, 91.7157287525333), new Point(112.200000000012, 137.815728752539)));
            ksztZn.DodajDoObwiedni(new Linia(new Point(112.200000000012, 137.815728752539), new Point(158.300000000047, 91.7157287525333)));
            ksztZn.DodajDoObwiedni(new Linia(new Point(158.300000000047, 91.7157287525333), new Point(158.300000000047, -91.7157287525333)));
            ksztZn.NazwaWarstwyDXF = nazwaWarstwyProfile;

            // Middle hole between x = ±46.1, with two pointed lobes at each end that reach y =
            // ±193.9.
            Ksztalt ksztKwad = new Ksztalt(true, false, 2);
            ksztKwad.DodajDoObwiedni(new Linia(new Point(-46.1000000000349, -100), new Point(-98.0578643762856, -151.957864376265)));
            ksztKwad.DodajDoObwiedni(new Linia(new Point(-98.0578643762856, -151.957864376265), new Point(-56.1000000000349, -193.915728752538)));
            ksztKwad.DodajDoObwiedni(new Linia(new Point(-56.1000000000349, -193.915728752538), new Point(0, -137.815728752539)));
            ksztKwad.DodajDoObwiedni(new Linia(new Point(0, -137.815728752539), new Point(56.0999999999767, -193.91572875253)));
            ksztKwad.DodajDoObwiedni(new Linia(new Point(56.0999999999767, -193.91572875253), new Point(98.0578643762274, -151.957864376265)));
            ksztKwad.DodajDoObwiedni(new Linia(new Point(98.0578643762274, -151.957864376265), new Point(46.0999999999767, -100)));
            ksztKwad.DodajDoObwiedni(new Linia(new Point(46.0999999999767, -100), new Point(46.0999999999767, 100)));
            ksztKwad.DodajDoObwiedni(new Linia(new Point(46.1000000000349, 100), new Point(98.0578643762856, 151.957864376265)));
            ksztKwad.DodajDoObwiedni(new Linia(new Point(98.0578643762856, 151.957864376265), new Point(56.1000000000349, 193.915728752538)));
            ksztKwad.DodajDoObwiedni(new Linia(new Point(56.1000000000349, 193.915728752538), new Point(0, 137.815728752539)));
            ksztKwad.DodajDoObwiedni(new Linia(new Point(0, 137.815728752539), new Point(-56.0999999999767, 193.91572875253)));
            ksztKwad.DodajDoObwiedni(new Linia(new Point(-56.0999999999767, 193.91572875253), new Point(-98.0578643762274, 151.957864376265)));
            ksztKwad.DodajDoObwiedni(new Linia(new Point(-98.0578643762274, 151.957864376265), new Point(-46.0999999999767, 100)));
            ksztKwad.DodajDoObwiedni(new Linia(new Point(-46.1000000000349, 100), new Point(-46.1000000000349, -100)));
            ksztKwad.NazwaWarstwyDXF = nazwaWarstwyProfile;

            // The holes are attached to the outline instead of being added to the result, so the
            // returned list holds a single object.
            ksztEl1.DodajDoWyciecia(ksztZniew);
            ksztEl1.DodajDoWyciecia(ksztZn);
            ksztEl1.DodajDoWyciecia(ksztKwad);

            obiektyRys.Add(ksztEl1);
            #endregion

            foreach (var item in obiektyRys)
            {
                item.NazwaWarstwyDXF = nazwaWarstwyProfile;
                // Mirroring is applied while the plate is still centred on the origin. Translation
                // comes last, so the centre lands exactly on pktWstawieniaElOzd.
                item.OdbicieLustrzaneWzdluzOsiX();
                item.TranslacjaOWektor(pktWstawieniaElOzd.X, pktWstawieniaElOzd.Y);
            }

            return obiektyRys;
        }

        /// <summary>
        /// Draws the eight bar pieces that touch the plate. For each of the four axes, one piece
        /// runs from the plate's Y + 212.2 side to the lower crossbar and one from its Y − 212.2
        /// side to the upper crossbar. Each piece has three lines, so its plate end is left open
        /// and its crossbar end is closed by a cap line.
        /// </summary>
        private List<ObiektRysunku> RysujPretyPrzyOzdobnym(Point PktWstawOzdobny)
        {
            //uściślone Y wewnetrznej krawedzi poprzeczki dolne i górnej (w zależności od rodzaju poprzeczki -> górna/dolna, wewn. bardziej w to będź)
            double YGornaKrawPoprz = JestDodatkowaPoprzeczkaGorna ? PoprzeczkiUporzadkowane[PoprzeczkiUporzadkowane.Count - 2].YdolnaKrawedz : PoprzeczkiUporzadkowane[PoprzeczkiUporzadkowane.Count - 1].YdolnaKrawedz;
            // The lower end defaults to the top edge of the lowest crossbar, or of the second
            // lowest when that end is doubled. A nonzero YProfilDolnyBramaPrzesuwna overrides
            // both.
            double YDolnaKrawPoprz;

            if (YProfilDolnyBramaPrzesuwna != 0)
            {
                YDolnaKrawPoprz = YProfilDolnyBramaPrzesuwna;
            }
            else
            {
                YDolnaKrawPoprz = JestDodatkowaPoprzeczkaDolna ? PoprzeczkiUporzadkowane[1].YgornaKrawedz :
                                    PoprzeczkiUporzadkowane[0].YgornaKrawedz;
            }

            List<ObiektRysunku> PretyDookolnaOzdob = new List<ObiektRysunku>();
            // Line order is the left side from the plate to the crossbar, the cap along the
            // crossbar edge, then the right side back to the plate. Example: with the plate at X
            // 0, this inner left bar has its sides at −66.1 and −46.1.
            PretyDookolnaOzdob.AddRange(RysujFragmentPretaPomiedzy(new List<Linia>
            {
                new Linia(new Point(PktWstawOzdobny.X-rozstawPretowWeWzorze/2-szerPret/2, PktWstawOzdobny.Y+WysSamSzmarag/2), new Point(PktWstawOzdobny.X-rozstawPretowWeWzorze/2-szerPret/2, YDolnaKrawPoprz), false),
                new Linia(new Point(PktWstawOzdobny.X-rozstawPretowWeWzorze/2-szerPret/2, YDolnaKrawPoprz), new Point(PktWstawOzdobny.X-rozstawPretowWeWzorze/2+szerPret/2, YDolnaKrawPoprz), false),
                new Linia(new Point(PktWstawOzdobny.X-rozstawPretowWeWzorze/2+szerPret/2, YDolnaKrawPoprz), new Point(PktWstawOzdobny.X-rozstawPretowWeWzorze/2+szerPret/2, PktWstawOzdobny.Y+WysSamSzmarag/2), false)
            }));

            PretyDookolnaOzdob.AddRange(RysujFragmentPretaPomiedzy(new List<Linia>
            {
                new Linia(new Point(PktWstawOzdobny.X+rozstawPretowWeWzorze/2-szerPret/2, PktWstawOzdobny.Y+WysSamSzmarag/2), new Point(PktWstawOzdobny.X+rozstawPretowWeWzorze/2-szerPret/2, YDolnaKrawPoprz), false),
                new Linia(new Point(PktWstawOzdobny.X+rozstawPretowWeWzorze/2-szerPret/2, YDolnaKrawPoprz), new Point(PktWstawOzdobny.X+rozstawPretowWeWzorze/2+szerPret/2, YDolnaKrawPoprz), false),
                new Linia(new Point(PktWstawOzdobny.X+rozstawPretowWeWzorze/2+szerPret/2, YDolnaKrawPoprz), new Point(PktWstawOzdobny.X+rozstawPretowWeWzorze/2+szerPret/2, PktWstawOzdobny.Y+WysSamSzmarag/2), false)
            }));

            PretyDookolnaOzdob.AddRange(RysujFragmentPretaPomiedzy(new List<Linia>
            {
                new Linia(new Point(PktWstawOzdobny.X-rozstawPretowWeWzorze/2-szerPret/2, PktWstawOzdobny.Y-WysSamSzmarag/2), new Point(PktWstawOzdobny.X-rozstawPretowWeWzorze/2-szerPret/2, YGornaKrawPoprz), false),
                new Linia(new Point(PktWstawOzdobny.X-rozstawPretowWeWzorze/2-szerPret/2, YGornaKrawPoprz), new Point(PktWstawOzdobny.X-rozstawPretowWeWzorze/2+szerPret/2, YGornaKrawPoprz), false),
                new Linia(new Point(PktWstawOzdobny.X-rozstawPretowWeWzorze/2+szerPret/2, YGornaKrawPoprz), new Point(PktWstawOzdobny.X-rozstawPretowWeWzorze/2+szerPret/2, PktWstawOzdobny.Y-WysSamSzmarag/2), false)
            }));

            PretyDookolnaOzdob.AddRange(RysujFragmentPretaPomiedzy(new List<Linia>
            {
                new Linia(new Point(PktWstawOzdobny.X+rozstawPretowWeWzorze/2-szerPret/2, PktWstawOzdobny.Y-WysSamSzmarag/2), new Point(PktWstawOzdobny.X+rozstawPretowWeWzorze/2-szerPret/2, YGornaKrawPoprz), false),
                new Linia(new Point(PktWstawOzdobny.X+rozstawPretowWeWzorze/2-szerPret/2, YGornaKrawPoprz), new Point(PktWstawOzdobny.X+rozstawPretowWeWzorze/2+szerPret/2, YGornaKrawPoprz), false),
                new Linia(new Point(PktWstawOzdobny.X+rozstawPretowWeWzorze/2+szerPret/2, YGornaKrawPoprz), new Point(PktWstawOzdobny.X+rozstawPretowWeWzorze/2+szerPret/2, PktWstawOzdobny.Y-WysSamSzmarag/2), false)
            }));

            // For outer bars only the outer side is shortened by deltaPret. Here the left side
            // starts at Y + 212.2 − 8.28 ≈ Y + 203.92 to meet the plate's slanted corner, while
            // the inner side keeps its full length.
            PretyDookolnaOzdob.AddRange(RysujFragmentPretaPomiedzy(new List<Linia>
            {
                new Linia(new Point(PktWstawOzdobny.X-1.5*rozstawPretowWeWzorze-szerPret/2, PktWstawOzdobny.Y+WysSamSzmarag/2-deltaPret), new Point(PktWstawOzdobny.X-1.5*rozstawPretowWeWzorze-szerPret/2, YDolnaKrawPoprz), false),
                new Linia(new Point(PktWstawOzdobny.X-1.5*rozstawPretowWeWzorze-szerPret/2, YDolnaKrawPoprz), new Point(PktWstawOzdobny.X-1.5*rozstawPretowWeWzorze+szerPret/2, YDolnaKrawPoprz), false),
                new Linia(new Point(PktWstawOzdobny.X-1.5*rozstawPretowWeWzorze+szerPret/2, YDolnaKrawPoprz), new Point(PktWstawOzdobny.X-1.5*rozstawPretowWeWzorze+szerPret/2, PktWstawOzdobny.Y+WysSamSzmarag/2), false)
            }));

            // On the right the outer side is the last line, so the shortening shows up in its end
            // point instead of its start.
            PretyDookolnaOzdob.AddRange(RysujFragmentPretaPomiedzy(new List<Linia>
            {
                new Linia(new Point(PktWstawOzdobny.X+1.5*rozstawPretowWeWzorze-szerPret/2, PktWstawOzdobny.Y+WysSamSzmarag/2), new Point(PktWstawOzdobny.X+1.5*rozstawPretowWeWzorze-szerPret/2, YDolnaKrawPoprz), false),
                new Linia(new Point(PktWstawOzdobny.X+1.5*rozstawPretowWeWzorze-szerPret/2, YDolnaKrawPoprz), new Point(PktWstawOzdobny.X+1.5*rozstawPretowWeWzorze+szerPret/2, YDolnaKrawPoprz), false),
                new Linia(new Point(PktWstawOzdobny.X+1.5*rozstawPretowWeWzorze+szerPret/2, YDolnaKrawPoprz), new Point(PktWstawOzdobny.X+1.5*rozstawPretowWeWzorze+szerPret/2, PktWstawOzdobny.Y+WysSamSzmarag/2-deltaPret), false)
            }));

            // Above the plate the shortening changes sign: the outer side starts at Y − 212.2 +
            // 8.28.
            PretyDookolnaOzdob.AddRange(RysujFragmentPretaPomiedzy(new List<Linia>
            {
                new Linia(new Point(PktWstawOzdobny.X-1.5*rozstawPretowWeWzorze-szerPret/2, PktWstawOzdobny.Y-WysSamSzmarag/2+deltaPret), new Point(PktWstawOzdobny.X-1.5*rozstawPretowWeWzorze-szerPret/2, YGornaKrawPoprz), false),
                new Linia(new Point(PktWstawOzdobny.X-1.5*rozstawPretowWeWzorze-szerPret/2, YGornaKrawPoprz), new Point(PktWstawOzdobny.X-1.5*rozstawPretowWeWzorze+szerPret/2, YGornaKrawPoprz), false),
                new Linia(new Point(PktWstawOzdobny.X-1.5*rozstawPretowWeWzorze+szerPret/2, YGornaKrawPoprz), new Point(PktWstawOzdobny.X-1.5*rozstawPretowWeWzorze+szerPret/2, PktWstawOzdobny.Y-WysSamSzmarag/2), false)
            }));

            PretyDookolnaOzdob.AddRange(RysujFragmentPretaPomiedzy(new List<Linia>
            {
                new Linia(new Point(PktWstawOzdobny.X+1.5*rozstawPretowWeWzorze-szerPret/2, PktWstawOzdobny.Y-WysSamSzmarag/2), new Point(PktWstawOzdobny.X+1.5*rozstawPretowWeWzorze-szerPret/2, YGornaKrawPoprz), false),
                new Linia(new Point(PktWstawOzdobny.X+1.5*rozstawPretowWeWzorze-szerPret/2, YGornaKrawPoprz), new Point(PktWstawOzdobny.X+1.5*rozstawPretowWeWzorze+szerPret/2, YGornaKrawPoprz), false),
                new Linia(new Point(PktWstawOzdobny.X+1.5*rozstawPretowWeWzorze+szerPret/2, YGornaKrawPoprz), new Point(PktWstawOzdobny.X+1.5*rozstawPretowWeWzorze+szerPret/2, PktWstawOzdobny.Y-WysSamSzmarag/2+deltaPret), false)
            }));
            return PretyDookolnaOzdob;
        }

        /// <summary>
        /// For one bar axis, draws only the segments outside the span already covered beside the
        /// plate: below the lowest crossbar, and inside a doubled crossbar pair at either end.
        /// </summary>
        private List<ObiektRysunku> RysujPrety(double XOsiPreta)
        {
            var res = new List<ObiektRysunku>();
            // Runs from the frame's bottom edge to the bottom edge of the lowest crossbar, and
            // only when WystajePozaPoprzeczkeDolna is set.
            if (WystajePozaPoprzeczkeDolna)
                res.AddRange(RysujFragmentPretaPomiedzy(YDolnejKrawedziKszt, PoprzeczkiUporzadkowane[0].YdolnaKrawedz, XOsiPreta));

            // These segments fill the gaps that the pieces from RysujPretyPrzyOzdobnym leave,
            // because those pieces stop at the inner crossbar of a doubled pair.
            if (JestDodatkowaPoprzeczkaGorna)
            {
                //dolna krawędź najwyższej oraz górna krawedz kolejnej od konca
                res.AddRange(RysujFragmentPretaPomiedzy(PoprzeczkiUporzadkowane[PoprzeczkiUporzadkowane.Count - 1].YdolnaKrawedz,
                    PoprzeczkiUporzadkowane[PoprzeczkiUporzadkowane.Count - 2].YgornaKrawedz, XOsiPreta));

            }
            if (JestDodatkowaPoprzeczkaDolna)
            {
                //dolna krawędź poprz na 1 miejscu oraz górna krawedź na 0 miejscu (od najniższej)
                res.AddRange(RysujFragmentPretaPomiedzy(PoprzeczkiUporzadkowane[1].YdolnaKrawedz,
                    PoprzeczkiUporzadkowane[0].YgornaKrawedz, XOsiPreta));
            }
            return res;
        }

        /// <summary>
        /// Draws one bar per entry of DlugoscPretowWynikajacaZLuku, each from the top edge of the
        /// highest crossbar to YDolnejKrawedziKszt − Item1 at X = Item2. An empty list adds
        /// nothing.
        /// </summary>
        private List<ObiektRysunku> RysujNadGornaPoprzeczka()
        {
            List<ObiektRysunku> obiekty = new List<ObiektRysunku>();

            foreach (var item in DlugoscPretowWynikajacaZLuku)
            {
                obiekty.AddRange(RysujFragmentPretaPomiedzy(PoprzeczkiUporzadkowane[PoprzeczkiUporzadkowane.Count - 1].YgornaKrawedz,
                    YDolnejKrawedziKszt - item.Item1, item.Item2));
            }

            return obiekty;
        }
    }
}
