/*
 * Builds the outline of a gate lock as Linia and Luk primitives and returns it wrapped in named
 * DXF blocks. There is one block for most combinations, two for a GNS or FORTYLOCK lock with
 * Pochwyt_Pochwyt, and none when nothing matches. GetListaPrymitywow passes straight to
 * RysujZamek, which checks the sliding-gate flag first, then the lock type and handle type, and
 * calls one drawing method. Each drawing method writes its shapes at fixed coordinates around a
 * local origin. It mirrors every shape about the X axis, mirrors it about the Y axis when the hand
 * calls for it, translates it to pktWstawienia plus a vertical offset, and groups the result in an
 * Obrazek whose insertion point, mirror flag and layer come from the same fields.
 */
using ObleTix.Rysunek;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    /// <summary>
    /// Callers set the public fields and then ask for primitives. Nothing in this class assigns
    /// those fields or keeps shapes between calls. Every drawing method allocates its own list and
    /// its own Obrazek, so two calls return independent objects, and a field changed between calls
    /// affects only the next result.
    /// </summary>
    public class Zamek: ElementyKonstrukcjiInny
    {
        /// <summary>
        /// Lock type, read only in RysujZamek and only when ZamekBramyPrzesuwnej is false. LAKY and
        /// LAKQ each have two drawings. GNS and FORTYLOCK share every drawing except the brak case,
        /// which the code matches for GNS alone.
        /// </summary>
        public RodzajZamka rodzajZamka;
        /// <summary>
        /// Handle type. The LAKY and LAKQ branches test it only for equality with Klamka_Klamka, so
        /// every other value takes their pull drawing. The GNS and FORTYLOCK branches match
        /// Klamka_Klamka, the three Antaba values, Pochwyt_Pochwyt and brak one by one. Any other
        /// value falls through to the empty list for those lock types.
        /// </summary>
        public RodzajKlamki rodzajKlamki;
        /// <summary>
        /// Base point of the lock in drawing coordinates. After mirroring, every drawing method
        /// adds pktWstawienia.X to X, and adds pktWstawienia.Y plus an offset to Y. The offset is
        /// deltaY (100) for the lock bodies, 87.75 or 90 for the inserts, and 0 for RysujGNS_Klamka
        /// and RysujPochwytUNI. The block insertion point is built from the same values with Y
        /// negated.
        /// </summary>
        public Point pktWstawienia;
        /// <summary>
        /// Hand of the lock. In every drawing method it sets both the Y-axis mirror of the shapes
        /// and the OdbicieLustrzaneWDXF flag of the block, with the same condition in both places.
        /// That condition is !zamekPoPrawej everywhere except RysujAluminiowy_Klamka, which uses
        /// zamekPoPrawej. It also gates the width shift in RysujGNS_BezKlamki.
        /// </summary>
        public bool zamekPoPrawej; 
        public bool czyElektrozaczep;
        /// <summary>
        /// Read only in RysujGNS_BezKlamki, and only together with zamekPoPrawej. When both are
        /// true, that insert is shifted left by its rounded width of 23. Every other drawing
        /// ignores it, including the UNI insert.
        /// </summary>
        public bool aluminium;
        /// <summary>
        /// Read only inside the sliding-gate branch of RysujZamek. For a lock that is not a sliding
        /// gate, the handle choice comes from rodzajKlamki alone, so this flag changes nothing
        /// there.
        /// </summary>
        public bool bezKlamki;
        /// <summary>
        /// Tested before every other field in RysujZamek. When true, the result is either the bare
        /// GNS insert or the sliding-gate body, and neither rodzajZamka nor rodzajKlamki can change
        /// which.
        /// </summary>
        public bool ZamekBramyPrzesuwnej;

        /// <summary>
        /// Vertical offset, in drawing units, between pktWstawienia and the local origin of the
        /// lock bodies. It is added to Y in both the shape translation and the block insertion
        /// point.
        /// </summary>
        private readonly double deltaY = 100;

        #region Lista prymitywów
        /// <summary>
        /// Returns the lock's blocks for the caller's drawing. The list is never null, because
        /// every path through RysujZamek returns either a newly built list or a new empty one. An
        /// empty result means the lock and handle combination has no drawing.
        /// </summary>
        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            return RysujZamek();
        }
        /// <summary>
        /// Dispatch order matters. The sliding-gate flag is checked before the lock type, so a
        /// sliding gate never reaches the LAKY, LAKQ, GNS or FORTYLOCK branches, whatever
        /// rodzajZamka holds.
        /// </summary>
        private List<ObiektRysunku> RysujZamek()
        {
            // For a sliding gate, bezKlamki picks the bare GNS insert. Otherwise the sliding-gate
            // lock is drawn, and rodzajKlamki is ignored.
            if (ZamekBramyPrzesuwnej)
            {
                // Only this branch reads bezKlamki. For a sliding gate with bezKlamki false, the
                // handle type plays no part at all.
                if (bezKlamki)
                {
                    // This is the same method the GNS and FORTYLOCK Antaba case uses. The insert
                    // therefore gets the 87.75 offset instead of deltaY, and it is shifted left by
                    // 23 for an aluminium lock on the right.
                    return RysujGNS_BezKlamki();
                }
                // The sliding-gate body uses the shared deltaY of 100 and the usual hand rule,
                // with its shapes authored at negative X and mirrored when the lock is not on the
                // right.
                return RysujZamekBramyPrzesuwnejAluminiowy();
            }

            // For LAKY and LAKQ, every handle type other than Klamka_Klamka (including Brak and
            // the Antaba variants) takes the pull variant.
            if (rodzajZamka == RodzajZamka.LAKY && rodzajKlamki == RodzajKlamki.Klamka_Klamka)
            {
                // LAKY with Klamka_Klamka draws the body with a rose and a lever. The pull variant
                // keeps the same frame but closes the rose's left scallops and the side-line gap
                // that the lever needs here.
                return RysujOrnamentowy_Klamka();
            }
            else if (rodzajZamka == RodzajZamka.LAKY && rodzajKlamki != RodzajKlamki.Klamka_Klamka)
            {
                // Each of the four LAKY and LAKQ conditions repeats the lock-type test and pairs
                // it with either == or != Klamka_Klamka. The pairs exclude each other, so
                // reordering these four branches would not change any result.
                return RysujOrnamentowy_Pochwyt();
            }
            else if (rodzajZamka == RodzajZamka.LAKQ && rodzajKlamki == RodzajKlamki.Klamka_Klamka)
            {
                // LAKQ with Klamka_Klamka is the only combination that reaches
                // RysujAluminiowy_Klamka. Its shapes sit on the positive X side, so its mirror
                // condition is the reverse of every other method.
                return RysujAluminiowy_Klamka();
            }
            else if (rodzajZamka == RodzajZamka.LAKQ && rodzajKlamki != RodzajKlamki.Klamka_Klamka)
            {
                // LAKQ with any handle other than Klamka_Klamka comes here, including brak and the
                // Antaba values. They all get the aluminium body with a closed rose and no lever.
                return RysujAluminiowy_Pochwyt();
            }
            else if ((rodzajZamka == RodzajZamka.GNS || rodzajZamka == RodzajZamka.FORTYLOCK) && rodzajKlamki == RodzajKlamki.Klamka_Klamka)
            {
                // GNS and FORTYLOCK share this branch and the next two. RysujGNS_Klamka places its
                // spindle directly on pktWstawienia with no vertical offset, unlike the lock
                // bodies, which sit 100 units away.
                return RysujGNS_Klamka();
            }
            else if ((rodzajZamka == RodzajZamka.GNS || rodzajZamka == RodzajZamka.FORTYLOCK) && (rodzajKlamki == RodzajKlamki.Antaba || rodzajKlamki == RodzajKlamki.Antaba800 || rodzajKlamki == RodzajKlamki.Antaba1400))
            {
                // All three Antaba values draw only the insert, with no rose or lever. The
                // position is the same one the sliding gate without a handle gets.
                return RysujGNS_BezKlamki();
            }
            else if ((rodzajZamka == RodzajZamka.GNS || rodzajZamka == RodzajZamka.FORTYLOCK) && rodzajKlamki == RodzajKlamki.Pochwyt_Pochwyt)
            {
                // The insert list is created fresh by the call, so appending the pull blocks to it
                // changes no shared state.
                List<ObiektRysunku> elementyZamka = RysujGNS_BezKlamkiUNI();
                // The result holds two blocks: the UNI insert first, offset 90, then the pull,
                // offset 0. Both use the same X translation and the same hand rule, so on either
                // side they share a vertical line through pktWstawienia.X.
                elementyZamka.AddRange(RysujPochwytUNI());
                return elementyZamka;
            }
            else if ((rodzajZamka == RodzajZamka.GNS) && rodzajKlamki == RodzajKlamki.brak)
            {
                // Only GNS is tested here. FORTYLOCK with brak matches no branch and reaches the
                // empty list below, as does any lock type other than LAKY, LAKQ, GNS and
                // FORTYLOCK.
                return RysujGNS_BezKlamkiUNI();
            }
            // Unmatched combinations give an empty list rather than null, so callers can iterate
            // the result without a check.
            return new List<ObiektRysunku>();
        }
        private List<ObiektRysunku> RysujChwytak()
        {
            return null;
        }
        /// <summary>
        /// Before mirroring, this LAKY body spans X 0 to -80 and Y 0 to 160. It has an outer frame
        /// with a 5-unit inner offset, curved sides made of arcs of radius 54.55 and 59.55, a
        /// scalloped rose around (-30, 100), a keyhole around (-30, 37) and a lever that reaches
        /// left to about X -130.5. That is the radius-7.5 cap centred at -123.
        /// </summary>
        private List<ObiektRysunku> RysujOrnamentowy_Klamka()
        {
            // Each full Luk gives centre, start point, end point, radius, then start angle, end
            // angle and swept angle in radians, running counterclockwise. For centre (-30, 25.5)
            // and radius 5, start angle π gives (-35, 25.5), and going from π to 0 sweeps π. For
            // the keyhole head, going from 5.341 to 4.084 wraps past 2π and sweeps 2π − 1.258 =
            // 5.025. The inner side lines at X -80 and -75 stop at about Y 90 and resume at 110,
            // leaving room for the lever.
            List<ObiektRysunku> elementyZamka = new List<ObiektRysunku>
            {

                new Linia(new Point(0, 160), new Point(0, 0), false),
                new Linia(new Point(-5, 155), new Point(-5, 5), false),
                new Linia(new Point(-80, 142.395186847297), new Point(-80, 109.99906737843), false),
                new Linia(new Point(-80, 90.00093262157), new Point(-80, 17.6048131527023), false),
                new Linia(new Point(-75, 138.936536994312), new Point(-75, 109.887105637167), false),
                new Linia(new Point(-75, 90.1128943628332), new Point(-75, 21.0634630056888), false),
                new Linia(new Point(0, 160), new Point(-55, 160), false),
                new Linia(new Point(-5, 155), new Point(-52.6565320092923, 155), false),
                new Linia(new Point(0, 0), new Point(-55, 0), false),
                new Linia(new Point(-5, 5), new Point(-52.6565320092923, 5), false),
                new Luk(new Point(-97.6502702235739, 194.012972891184), new Point(-79.9999999997271, 142.395186847392), new Point(-54.9999999997252, 160.000000000386), 54.5520657265837, 5.04186689743318, 5.60997946670911, 0.568112569275925),
                new Luk(new Point(-97.6502702235739, 194.012972891184), new Point(-75.0000000003982, 138.936536994147), new Point(-52.6565320096426, 154.999999999599), 59.5520657265837, 5.10255719055892, 5.56886112367616, 0.466303933117239),
                new Luk(new Point(-97.6502702235739, -34.0129728911843), new Point(-54.9999999997252, -3.85696807825298e-10), new Point(-79.999999999727, 17.6048131526078), 54.5520657265837, 0.673205840470477, 1.2413184097464, 0.568112569275924),
                new Luk(new Point(-97.6502702235739, -34.0129728911843), new Point(-52.6565320096425, 5.00000000040089), new Point(-75.0000000003982, 21.0634630058531), 59.5520657265837, 0.714324183503424, 1.18062811662066, 0.466303933117241),
                new Luk(new Point(-30, 100), new Point(-37.5686519689092, 93.4642898340328), new Point(-37.5758053327479, 106.527417066521), 10, 3.85388570239423, 2.43039480396643, 4.85969440875178),
                new Luk(new Point(-30, 113.5375), new Point(-24.9589276994812, 115.514825228925), new Point(-35.0410723005188, 115.514825228925), 5.415, 0.373801457828911, 2.76779119576088, 2.39398973793197),
                new Luk(new Point(-37.9571428529016, 110.952067561351), new Point(-35.041072300503, 115.514825228972), new Point(-43.1976986224571, 109.588689321031), 5.415, 1.00211998855697, 3.39610972646769, 2.39398973791072),
                new Luk(new Point(-42.8749275893351, 104.183317561351), new Point(-43.197698622444, 109.588689321016), new Point(-46.1871827779492, 108.467146522164), 5.415, 1.6304385192719, 2.22898065467924, 0.59854213540734),
                new Luk(new Point(-42.8749275893351, 95.8166824386494), new Point(-46.1871827779492, 91.5328534778366), new Point(-43.197698622444, 90.4113106789842), 5.415, 4.05420465250035, 4.65274678790769, 0.59854213540734),
                new Luk(new Point(-37.9571428529016, 89.0479324386497), new Point(-43.1976986224571, 90.4113106789698), new Point(-35.041072300503, 84.4851747710287), 5.415, 2.88707558071189, 5.28106531862261, 2.39398973791072),
                new Luk(new Point(-30, 86.4625000000001), new Point(-35.0410723005188, 84.4851747710753), new Point(-24.9589276994812, 84.4851747710753), 5.415, 3.5153941114187, 5.90938384935068, 2.39398973793197),
                new Luk(new Point(-22.0428571470838, 89.0479324386497), new Point(-24.9589276994824, 84.4851747710287), new Point(-16.8023013775283, 90.4113106789698), 5.415, 4.14371264214676, 0.254517072877897, 2.39398973791072),
                new Luk(new Point(-17.1250724106503, 95.8166824386494), new Point(-16.8023013775415, 90.4113106789842), new Point(-13.6867473561116, 100.000000000027), 5.415, 4.77203117286169, 0.882835603606554, 2.39398973792445),
                new Luk(new Point(-17.1250724106503, 104.183317561351), new Point(-13.6867473561116, 99.9999999999733), new Point(-16.8023013775415, 109.588689321016), 5.415, 5.40034970357303, 1.51115413431789, 2.39398973792445),
                new Luk(new Point(-22.0428571470838, 110.952067561351), new Point(-16.8023013775283, 109.588689321031), new Point(-24.9589276994824, 115.514825228972), 5.415, 6.02866823430169, 2.13947266503282, 2.39398973791072),
                new Linia(new Point(-35, 38.1261364575475), new Point(-35, 25.5), false),
                new Linia(new Point(-25, 38.1261364575475), new Point(-25, 25.5), false),
                new Luk(new Point(-30, 45), new Point(-24.9999999998175, 38.1261364577299), new Point(-35.0000000001825, 38.1261364577299), 8.49999999997502, 5.34126390590844, 4.08351405486094, 5.02543545613209),
                new Luk(new Point(-30, 25.5), new Point(-35, 25.5), new Point(-25, 25.5), 5, 3.14159265358979, 0, 3.14159265358979),
                new Luk(new Point(-30, 52.5883913161201), new Point(-24.3993686741237, 54.7851996454555), new Point(-35.6006313258763, 54.7851996454555), 6.016065, 0.373801457828911, 2.76779119576088, 2.39398973793197),
                new Luk(new Point(-38.8403857095836, 49.7159758767875), new Point(-35.6006313258688, 54.7851996455144), new Point(-44.6626431695598, 48.2012626517919), 6.016065, 1.00211998855697, 3.39610972646769, 2.39398973791072),
                new Luk(new Point(-42.4658348402736, 31.3993686740932), new Point(-44.6626431695536, 36.9999999999913), new Point(-44.6626431695536, 25.7987373481951), 6.016065, 1.9445977846139, 4.33858752256568, 2.39398973795178),
                new Luk(new Point(-42.4658348402736, 42.6006313258813), new Point(-44.6626431695536, 48.2012626517794), new Point(-44.6626431695536, 36.9999999999832), 6.016065, 1.9445977846139, 4.33858752256568, 2.39398973795178),
                new Luk(new Point(-21.1596142904018, 49.7159758767875), new Point(-15.337356830425, 48.2012626517944), new Point(-24.3993686742036, 54.7851996454588), 6.016065, 6.02866823430213, 2.13947266504998, 2.39398973792744),
                new Luk(new Point(-17.5341651597409, 31.3993686740932), new Point(-15.337356830461, 25.7987373481951), new Point(-15.337356830461, 36.9999999999913), 6.016065, 5.0861904382037, 1.19699486897589, 2.39398973795178),
                new Luk(new Point(-17.5341651597409, 42.6006313258813), new Point(-15.337356830461, 36.9999999999832), new Point(-15.337356830461, 48.2012626517794), 6.016065, 5.0861904382037, 1.19699486897589, 2.39398973795178),
                new Luk(new Point(-30, 21.1040854924149), new Point(-35.6006313258764, 18.9072771630795), new Point(-24.3993686741237, 18.9072771630795), 6.016065, 3.5153941114187, 5.90938384935068, 2.39398973793197),
                new Luk(new Point(-38.8403857095836, 23.9765009317484), new Point(-44.6626431695598, 25.4912141567441), new Point(-35.6006313258688, 18.9072771630215), 6.016065, 2.88707558071189, 5.28106531862261, 2.39398973791072),
                new Luk(new Point(-21.1596142904018, 23.9765009317484), new Point(-24.3993686742036, 18.9072771630771), new Point(-15.3373568304256, 25.4912141567441), 6.016065, 4.14371264212961, 0.254517072877897, 2.39398973792788),
                new Luk(new Point(-123, 100), new Point(-118.969003857245, 106.324639918374), new Point(-118.969003857245, 93.6753600816259), 7.5, 1.00336683805177, 5.27981846912782, 4.27645163107605),
                new Linia(new Point(-119, 106.125031527265), new Point(-119, 93.8749684727345), false),
                new Linia(new Point(-116, 106.125031527265), new Point(-116, 93.8749684727345), false),
                new Luk(new Point(-117.5, 105.994315184995), new Point(-116, 106.125031527265), new Point(-119, 106.125031527265), 1.505684815005, 0.0869246334184495, 3.05466802017134, 2.96774338675289),
                new Luk(new Point(-117.5, 94.0056848150052), new Point(-119, 93.8749684727346), new Point(-116, 93.8749684727346), 1.505684815005, 3.22851728700824, 6.19626067376114, 2.9677433867529),
                new Luk(new Point(-83.5, -24.0312499999804), new Point(-50.9999999999353, 105.999999999984), new Point(-116.000000000065, 105.999999999984), 134.031249999981, 1.32587421195968, 1.81571844163011, 0.489844229670431),
                new Luk(new Point(-83.5, 224.03124999998), new Point(-116.000000000065, 94.0000000000162), new Point(-50.9999999999353, 94.0000000000162), 134.031249999981, 4.46746686554947, 4.95731109521991, 0.489844229670432),
                new Linia(new Point(-97.5453303700778, 106.974262558206), new Point(-82.462104239501, 91.8910364276303), false),
                new Linia(new Point(-109.464936607721, 104.751733172119), new Point(-96.7961733360862, 92.0829699004848), false),
                new Linia(new Point(-84.5877300917345, 108.158797903594), new Point(-69.4560678502166, 93.0271356620778), false),
                new Linia(new Point(-70.2037627814716, 107.916966217059), new Point(-57.5222757261072, 95.2354791616944), false),
                new Luk(new Point(-102.124578903036, 101.959361219107), new Point(-97.5453303699768, 106.974262558113), new Point(-101.875992411027, 108.745888852844), 6.79107889569046, 0.830775164712164, 1.53418328732239, 0.703408122610228),
                new Luk(new Point(-114.044185140694, 99.7368318330341), new Point(-109.464936607635, 104.75173317204), new Point(-113.795598648685, 106.523359466772), 6.79107889569046, 0.830775164712164, 1.53418328732239, 0.703408122610228),
                new Luk(new Point(-77.8828557069937, 96.9059377671406), new Point(-82.4621042400532, 91.8910364281345), new Point(-78.1314421989037, 90.1194101333994), 6.79107889569046, 3.97236781830196, 4.67577594092676, 0.703408122624803),
                new Luk(new Point(-92.1669565344491, 97.176838414005), new Point(-96.7961733365056, 92.0829699008666), new Point(-92.4662555582742, 90.3002429828398), 6.88310574011361, 3.97474299288242, 4.66889212972919, 0.694149136846763),
                new Luk(new Point(-89.1337067373388, 103.083456669247), new Point(-84.5877300917343, 108.158797903593), new Point(-88.88029947914, 109.892331544652), 6.81358879794209, 0.84036271190058, 1.53359629593014, 0.693233584029563),
                new Luk(new Point(-74.7830113145755, 102.902064878087), new Point(-70.2037627815114, 107.916966217095), new Point(-74.5344248225665, 109.688592511829), 6.79107889569504, 0.830775164711858, 1.53418328732239, 0.703408122610534),
                new Luk(new Point(-64.8768193172436, 98.042037001162), new Point(-69.4560678503031, 93.027135662156), new Point(-65.1254058091536, 91.2555093674209), 6.79107889569046, 3.97236781830196, 4.67577594092676, 0.703408122624803),
                new Luk(new Point(-52.9430271931633, 100.250380500807), new Point(-57.5222757262228, 95.2354791618008), new Point(-53.1916136850733, 93.4638528670657), 6.79107889569046, 3.97236781830196, 4.67577594092676, 0.703408122624803),
                new Linia(new Point(-51, 106.125031527265), new Point(-51, 93.8749684727345), false),
                new Linia(new Point(-48, 107.125031527265), new Point(-48, 92.8749684727345), false),
                new Luk(new Point(-49.5, 105.994315184995), new Point(-48, 106.125031527265), new Point(-51, 106.125031527265), 1.505684815005, 0.0869246334184495, 3.05466802017134, 2.96774338675289),
                new Luk(new Point(-49.5, 94.0056848150052), new Point(-51, 93.8749684727346), new Point(-48, 93.8749684727346), 1.505684815005, 3.22851728700824, 6.19626067376114, 2.9677433867529),
                new Linia(new Point(-45, 107.125031527265), new Point(-45, 92.8749684727345), false),
                new Luk(new Point(-46.5, 106.994315184995), new Point(-45, 107.125031527265), new Point(-48, 107.125031527265), 1.505684815005, 0.0869246334184495, 3.05466802017134, 2.96774338675289),
                new Luk(new Point(-46.5, 93.0056848150052), new Point(-48, 92.8749684727346), new Point(-45, 92.8749684727346), 1.505684815005, 3.22851728700824, 6.19626067376114, 2.9677433867529),
                new Linia(new Point(-45, 93.7401510133873), new Point(-28.1066130930703, 93.1130468036408), false),
                new Luk(new Point(-27.9211344239156, 98.109605385634), new Point(-28.1066130930704, 93.1130468036408), new Point(-22.9211344239155, 98.109605385634), 5.00000000000014, 4.67528473341483, 0, 1.60790057376476),
                new Linia(new Point(-22.9211344239156, 98.109605385634), new Point(-22.9211344239156, 101.877096355063), false),
                new Luk(new Point(-27.9211344239302, 101.877096355062), new Point(-22.9211344239156, 101.877096355062), new Point(-28.1038360784883, 106.873757250657), 5.00000000001455, 0, 1.60734479401192, 1.60734479401192),
                new Linia(new Point(-28.1038360784878, 106.873757250642), new Point(-45, 106.255953247333), false)

            };

            // The steps run in a fixed order: mirror about the X axis, optionally mirror about the
            // Y axis, then translate. Both mirrors act on the local coordinates around the origin,
            // so translating first would throw the shape away from the insertion point.
            foreach (ObiektRysunku obiekt in elementyZamka)
            {
                // The X-axis mirror is applied unconditionally. The shapes are authored with Y
                // pointing one way and flipped once here for every hand.
                obiekt.OdbicieLustrzaneWzdluzOsiX();
                // A left lock gets the extra Y-axis mirror. Shapes drawn at negative X then extend
                // to the positive side of the insertion point.
                if (!zamekPoPrawej)
                    obiekt.OdbicieLustrzaneWzdluzOsiY();
                // With pktWstawienia (500, 1000), every shape moves by (500, 1100).
                obiekt.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y + deltaY);
            }
            // The shapes are mirrored and translated in place before they are grouped. The block
            // name identifies this lock and handle combination in the export.
            Obrazek zamekORN = new Obrazek(elementyZamka, "zamek Locinox z klamka widok")
            {
                OdbicieLustrzaneWDXF = !zamekPoPrawej,
                PunktWstawienia = new Point(pktWstawienia.X, -(pktWstawienia.Y + deltaY) + 10),
                NazwaWarstwyDXF = "PROFILE"
            };

            // RysujZamek returns this one-element list unchanged. The transformed shapes are
            // reachable only through the Obrazek.
            return new List<ObiektRysunku>() { zamekORN };
        }
        /// <summary>
        /// Draws the LAKQ body with a handle. Before mirroring, its outline lies at positive X: the
        /// body runs from 0 to 91, the lever reaches 135.5, and Y runs from 0 to 160. The slanted
        /// top and bottom edges meet the right side at X 91 through radius-10 corners centred at X
        /// 81.
        /// </summary>
        private List<ObiektRysunku> RysujAluminiowy_Klamka()
        {
            // The right edge at X 91 stops at about Y 94.7 and resumes at 105.3, where the lever
            // leaves the body. The lever tapers from 15 high at the rose (Y 92.5 to 107.5) to 8
            // high at X 128.5, and ends in a plate 7 units wide. The rose is two arcs around (28,
            // 100) with radii 14 and 7.5, and the keyhole near X 28 is bounded by three-arc
            // scallops.
            List<ObiektRysunku> elementyZamka = new List<ObiektRysunku>
            {
                new Linia(new Point(33, 34.6261364575621), new Point(33, 22), false),
                new Linia(new Point(23, 34.6261364575621), new Point(23, 22), false),
                new Linia(new Point(46, 33.8259549281211), new Point(46, 30.1740450718644), false),
                new Linia(new Point(10, 34.1208897059987), new Point(9.99999999994179, 29.8791102940595), false),
                new Linia(new Point(83.05401511729, 144.667675839562), new Point(11.0159405371523, 159.786777911941), false),
                new Luk(new Point(81, 134.880897927622), new Point(91, 134.880897927622), new Point(83.0540151174639, 144.667675839541), 10, 0, 1.36392237780071, 1.36392237780071),
                new Linia(new Point(8.96192541986238, 160), new Point(0, 160), false),
                new Luk(new Point(8.96192541986238, 150), new Point(11.0159405373263, 159.786777911919), new Point(8.96192541986238, 160), 10, 1.36392237780071, 1.5707963267949, 0.206873948994182),
                new Linia(new Point(8.90227771352511, 1.77635683940025e-15), new Point(0, 1.77635683940025e-15), false),
                new Luk(new Point(8.90227771352511, 10), new Point(8.90227771352511, 1.77635683940025e-15), new Point(11.0715822920911, 0.238129398244789), 10, 4.71238898038469, 4.9310579262975, 0.21866894591281),
                new Linia(new Point(91, 134.880897927622), new Point(91, 105.307671128609), false),
                new Linia(new Point(91, 94.694029850747), new Point(91, 26.021716063653), false),
                new Linia(new Point(83.1693045781576, 16.2598454618128), new Point(11.0715822916827, 0.238129398159801), false),
                new Luk(new Point(81, 26.021716063653), new Point(83.169304578566, 16.2598454618978), new Point(91, 26.021716063653), 10, 4.9310579262975, 0, 1.35212738088209),
                new Luk(new Point(28, 100), new Point(40.0757847807435, 107.083461154631), new Point(40.0781856067029, 92.920633329878), 14, 0.530496324309819, 5.75302801487187, 5.22253169056205),
                new Luk(new Point(28, 100), new Point(28, 107.5), new Point(28, 92.5), 7.5, 1.5707963267949, 4.71238898038469, 3.14159265358979),
                new Linia(new Point(128.5, 96), new Point(128.5, 104), false),
                new Linia(new Point(135.5, 96), new Point(135.5, 104), false),
                new Linia(new Point(128.5, 104), new Point(28.2613753573969, 107.495444144442), false),
                new Linia(new Point(128.5, 96), new Point(28, 92.5), false),
                new Linia(new Point(46.5, 93.1442786069529), new Point(46.5, 106.859440867891), false),
                new Linia(new Point(128.5, 104), new Point(135.5, 104), false),
                new Linia(new Point(135.5, 96), new Point(128.5, 96), false),
                new Luk(new Point(21, 33.8259549281211), new Point(45.9999999999999, 33.8259549281211), new Point(38.416416690698, 51.7610721470291), 24.9999999999999, 0, 0.800069756185047, 0.800069756185047),
                new Luk(new Point(27.9665666767978, 41.0000018151914), new Point(38.4164166912167, 51.7610721465362), new Point(17.5061336644577, 51.7507850980199), 15, 0.800069756185047, 2.34250681978143, 1.54243706359638),
                new Luk(new Point(34.8033768146997, 33.9734223170963), new Point(17.5061336641058, 51.7507850976859), new Point(9.9999999999866, 33.825954928105), 24.8038151912859, 2.34250681978143, 3.14753803967769, 0.80503121989626),
                new Luk(new Point(21, 30.1740450718644), new Point(38.416416690698, 12.2389278529564), new Point(45.9999999999999, 30.1740450718644), 24.9999999999999, 5.48311555099454, 0, 0.800069756185047),
                new Luk(new Point(27.9665666767978, 22.9999981848086), new Point(17.5061336644577, 12.2492149019801), new Point(38.4164166912167, 12.2389278534638), 15, 3.94067848739816, 5.48311555099454, 1.54243706359638),
                new Luk(new Point(34.8033768146997, 30.0265776828892), new Point(9.9999999999866, 30.1740450718805), new Point(17.5061336641058, 12.2492149022995), 24.8038151912859, 3.1356472675019, 3.94067848739816, 0.805031219896262),
                new Luk(new Point(28, 41.5), new Point(32.9999999998261, 34.6261364574392), new Point(23.0000000001739, 34.6261364574392), 8.50000000000045, 5.34126390585441, 4.08351405491497, 5.02543545624015),
                new Luk(new Point(28, 22), new Point(23, 22), new Point(33, 22), 5, 3.14159265358979, 0, 3.14159265358979),
                new Linia(new Point(0, 160), new Point(0, 1.77635683940025e-15), false)
            };

            // This body is drawn on the positive X side, unlike the others, and it takes the
            // Y-axis mirror when zamekPoPrawej is true.
            foreach (ObiektRysunku obiekt in elementyZamka)
            {
                // The X-axis mirror comes first here, as in every drawing method, and does not
                // depend on the hand.
                obiekt.OdbicieLustrzaneWzdluzOsiX();
                // The condition here is zamekPoPrawej itself, mirroring the usual convention
                // because the shapes start on the opposite side.
                if (zamekPoPrawej)
                    obiekt.OdbicieLustrzaneWzdluzOsiY();
                // For a left lock at (500, 1000), no Y-axis mirror is applied, so the body's local
                // X 0 to 135.5 lands on 500 to 635.5. A right lock is mirrored first and lands on
                // 364.5 to 500, with the lever pointing toward smaller X.
                obiekt.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y + deltaY);
            }

            // The insertion point negates the translated Y and adds 10. For pktWstawienia (500,
            // 1000) the shapes moved by (500, 1100) and the point is (500, -1090). Every body
            // drawn with deltaY builds its point the same way.
            Obrazek zamekALU = new Obrazek(elementyZamka, "zamek Locinox przemysłowy widok")
            {
                OdbicieLustrzaneWDXF = zamekPoPrawej,
                PunktWstawienia = new Point(pktWstawienia.X, -(pktWstawienia.Y + deltaY) + 10),
                NazwaWarstwyDXF = "PROFILE"
            }; ;

            // The list holds one block for RysujZamek to return.
            return new List<ObiektRysunku>() { zamekALU };
        }
        /// <summary>
        /// The outline matches the handle variant, except that the handle rose is replaced by a
        /// full circle. The left edge is one continuous line, without the gap left for the handle.
        /// </summary>
        private List<ObiektRysunku> RysujOrnamentowy_Pochwyt()
        {
            // Before mirroring, the frame matches RysujOrnamentowy_Klamka: X 0 to -80, Y 0 to 160,
            // the same side arcs and the same keyhole near (-30, 37). The two rose scallops
            // centred at X -42.87 sweep 2.394 rad here against 0.599 in the handle variant, so the
            // rose is closed on its left where the lever used to meet it.
            List<ObiektRysunku> elementyZamka = new List<ObiektRysunku>
            {
                new Linia(new Point(0, 160), new Point(0, 0), false),
                new Linia(new Point(-5, 155), new Point(-5, 5), false),
                new Linia(new Point(-79.9999999999854, 142.395186847306), new Point(-80, 17.6048131526995), false),
                new Linia(new Point(-75.0000000000145, 138.936536994303), new Point(-75.0000000000145, 21.0634630056961), false),
                new Linia(new Point(0, 160), new Point(-55, 160), false),
                new Linia(new Point(-5, 155), new Point(-52.6565320092923, 155), false),
                new Linia(new Point(0, 0), new Point(-55, 0), false),
                new Linia(new Point(-5, 5), new Point(-52.6565320092923, 5), false),
                new Luk(new Point(-97.6502702235739, 194.012972891184), new Point(-79.9999999997498, 142.395186847384), new Point(-54.9999999999066, 160.000000000158), 54.5520657265837, 5.04186689743274, 5.60997946670378, 0.568112569271033),
                new Luk(new Point(-97.6502702235739, 194.012972891184), new Point(-75.0000000003411, 138.93653699417), new Point(-52.6565320094549, 154.999999999815), 59.5520657265837, 5.10255719055996, 5.56886112368097, 0.466303933121011),
                new Luk(new Point(-97.6502702235739, -34.0129728911843), new Point(-54.9999999999066, -1.5825207810849e-10), new Point(-79.9999999997498, 17.6048131526156), 54.5520657265837, 0.67320584047581, 1.24131840974684, 0.568112569271033),
                new Luk(new Point(-97.6502702235739, -34.0129728911843), new Point(-52.6565320094549, 5.00000000018453), new Point(-75.000000000341, 21.0634630058296), 59.5520657265837, 0.714324183498616, 1.18062811661963, 0.466303933121012),
                new Luk(new Point(-30, 113.5375), new Point(-24.9589276994938, 115.514825228957), new Point(-35.0410723005062, 115.514825228957), 5.415, 0.373801457835261, 2.76779119575453, 2.39398973791927),
                new Luk(new Point(-37.9571428529016, 110.952067561351), new Point(-35.0410723004997, 115.51482522897), new Point(-43.1976986224547, 109.588689321022), 5.415, 1.00211998855624, 3.39610972646945, 2.39398973791321),
                new Luk(new Point(-37.9571428529016, 89.0479324386497), new Point(-43.1976986224547, 90.411310678979), new Point(-35.0410723004997, 84.4851747710309), 5.415, 2.88707558071013, 5.28106531862335, 2.39398973791321),
                new Luk(new Point(-30, 86.4624999999996), new Point(-35.0410723005062, 84.4851747710428), new Point(-24.9589276994938, 84.4851747710428), 5.415, 3.51539411142505, 5.90938384934433, 2.39398973791928),
                new Luk(new Point(-22.0428571470838, 89.0479324386497), new Point(-24.9589276994858, 84.4851747710309), new Point(-16.8023013775307, 90.411310678979), 5.415, 4.14371264214603, 0.254517072879659, 2.39398973791322),
                new Luk(new Point(-17.1250724106503, 95.8166824386499), new Point(-16.8023013775415, 90.4113106789847), new Point(-13.6867473560959, 100.000000000015), 5.415, 4.77203117286169, 0.8828356036028, 2.39398973792069),
                new Luk(new Point(-17.1250724106503, 104.183317561351), new Point(-13.6867473560959, 99.9999999999862), new Point(-16.8023013775415, 109.588689321016), 5.415, 5.40034970357678, 1.51115413431789, 2.3939897379207),
                new Luk(new Point(-22.0428571470838, 110.952067561351), new Point(-16.8023013775307, 109.588689321022), new Point(-24.9589276994858, 115.51482522897), 5.415, 6.02866823429993, 2.13947266503356, 2.39398973791322),

                new Linia(new Point(-35, 38.1261364575475), new Point(-35, 25.5), false),
                new Linia(new Point(-25, 38.1261364575475), new Point(-25, 25.5), false),
                new Luk(new Point(-30, 45), new Point(-24.9999999998175, 38.1261364577299), new Point(-35.0000000001825, 38.1261364577299), 8.49999999997502, 5.34126390590844, 4.08351405486094, 5.02543545613209),
                new Luk(new Point(-30, 25.5), new Point(-35, 25.5), new Point(-25, 25.5), 5, 3.14159265358979, 0, 3.14159265358979),
                new Luk(new Point(-30, 52.5883913161197), new Point(-24.3993686741376, 54.7851996454907), new Point(-35.6006313258624, 54.7851996454907), 6.016065, 0.373801457835261, 2.76779119575453, 2.39398973791927),
                new Luk(new Point(-38.8403857095836, 49.7159758767875), new Point(-35.6006313258651, 54.785199645512), new Point(-44.6626431695572, 48.2012626517816), 6.016065, 1.00211998855624, 3.39610972646945, 2.39398973791321),
                new Luk(new Point(-42.4658348402736, 31.3993686740932), new Point(-44.6626431695545, 36.999999999991), new Point(-44.6626431695545, 25.7987373481955), 6.016065, 1.94459778461407, 4.33858752256552, 2.39398973795145),
                new Luk(new Point(-42.4658348402736, 42.6006313258813), new Point(-44.6626431695545, 48.201262651779), new Point(-44.6626431695545, 36.9999999999836), 6.016065, 1.94459778461407, 4.33858752256552, 2.39398973795145),
                new Luk(new Point(-21.1596142904018, 49.7159758767875), new Point(-15.3373568304283, 48.2012626517816), new Point(-24.3993686741974, 54.7851996454628), 6.016065, 6.02866823429993, 2.13947266504876, 2.39398973792842),
                new Luk(new Point(-17.5341651597409, 31.3993686740932), new Point(-15.337356830461, 25.7987373481951), new Point(-15.337356830461, 36.9999999999913), 6.016065, 5.0861904382037, 1.19699486897589, 2.39398973795178),
                new Luk(new Point(-17.5341651597409, 42.6006313258813), new Point(-15.337356830461, 36.9999999999832), new Point(-15.337356830461, 48.2012626517794), 6.016065, 5.0861904382037, 1.19699486897589, 2.39398973795178),
                new Luk(new Point(-30, 21.1040854924149), new Point(-35.6006313258624, 18.9072771630439), new Point(-24.3993686741376, 18.9072771630439), 6.016065, 3.51539411142505, 5.90938384934433, 2.39398973791928),
                new Luk(new Point(-38.8403857095836, 23.9765009317489), new Point(-44.6626431695572, 25.4912141567548), new Point(-35.6006313258651, 18.9072771630244), 6.016065, 2.88707558071013, 5.28106531862335, 2.39398973791321),
                new Luk(new Point(-21.1596142904018, 23.9765009317489), new Point(-24.3993686741974, 18.9072771630736), new Point(-15.3373568304283, 25.4912141567548), 6.016065, 4.14371264213083, 0.254517072879659, 2.39398973792842),
                new Luk(new Point(-42.8749275893497, 95.8166824386499), new Point(-46.3132526438944, 100.000000000023), new Point(-43.1976986225373, 90.4113106789894), 5.415, 2.25875704998468, 4.65274678789311, 2.39398973790842),
                new Luk(new Point(-42.8749275893497, 104.183317561351), new Point(-43.1976986225373, 109.588689321011), new Point(-46.3132526438944, 99.9999999999783), 5.415, 1.63043851928648, 4.0244282571949, 2.39398973790842),

                new Luk(new Point(-20, 100), 10,true),
            };


            // The transforms are the same as in the handle variant: X-axis mirror, Y-axis mirror
            // only for a lock that is not on the right, then translation by deltaY.
            foreach (ObiektRysunku obiekt in elementyZamka)
            {
                obiekt.OdbicieLustrzaneWzdluzOsiX();
                if (!zamekPoPrawej)
                    obiekt.OdbicieLustrzaneWzdluzOsiY();
                // Both mirrors keep the local origin fixed, and that origin is the outer frame
                // corner at (0, 0). So that corner always lands on (pktWstawienia.X,
                // pktWstawienia.Y + 100), whichever hand is drawn.
                obiekt.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y + deltaY);
            }
            // The DXF mirror flag uses the same condition as the Y-axis mirror in the loop above,
            // and the insertion point uses the same +10 formula as the handle variant.
            Obrazek zamekORN = new Obrazek(elementyZamka, "zamek Locinox LAKY 4040 F2 widok z elektrozaczepem")
            {
                OdbicieLustrzaneWDXF = !zamekPoPrawej,
                PunktWstawienia = new Point(pktWstawienia.X, -(pktWstawienia.Y + deltaY) + 10),
                NazwaWarstwyDXF = "PROFILE"
            };

            // One block per call; RysujZamek returns this list as it is.
            return new List<ObiektRysunku>() { zamekORN };
        }

        /// <summary>
        /// The shapes are authored at negative X, so the hand rule is the usual one: mirror when
        /// the lock is not on the right.
        /// </summary>
        private List<ObiektRysunku> RysujAluminiowy_Pochwyt()
        {
            // The body frame and keyhole are those of RysujAluminiowy_Klamka reflected to negative
            // X, so X runs from 0 to -91 and Y from 0 to 160. There is no lever, so the left edge
            // at X -91 is a single line. The rose is two full circles, centred at (-14, 100) with
            // radius 14 and at (-20.5, 100) with radius 7.5.
            List<ObiektRysunku> elementyZamka = new List<ObiektRysunku>
            {
                new Linia(new Point(-33, 34.6261364575621), new Point(-33, 22), false),
                new Linia(new Point(-23, 34.6261364575621), new Point(-23, 22), false),
                new Linia(new Point(-46, 33.8259549281211), new Point(-46, 30.1740450718644), false),
                new Linia(new Point(-10, 34.1208897059987), new Point(-9.99999999994179, 29.8791102940595), false),
                new Linia(new Point(-83.05401511729, 144.667675839562), new Point(-11.0159405371523, 159.786777911941), false),
                new Luk(new Point(-81, 134.880897927622), new Point(-83.0540151174639, 144.667675839541), new Point(-91, 134.880897927622), 10, 1.77767027578908, 3.14159265358979, 1.36392237780071),
                new Linia(new Point(-8.96192541986238, 160), new Point(0, 160), false),
                new Luk(new Point(-8.96192541986238, 150), new Point(-8.96192541986238, 160), new Point(-11.0159405373263, 159.786777911919), 10, 1.5707963267949, 1.77767027578908, 0.206873948994183),
                new Linia(new Point(-8.90227771352511, 0), new Point(0, 0), false),
                new Luk(new Point(-8.90227771352511, 10), new Point(-11.0715822920911, 0.238129398244789), new Point(-8.90227771352511, 0), 10, 4.49372003447188, 4.71238898038469, 0.21866894591281),
                new Linia(new Point(-90.9999999999854, 134.880897927622), new Point(-91, 26.021716063653), false),
                new Linia(new Point(-83.1693045781576, 16.2598454618128), new Point(-11.0715822916827, 0.238129398159799), false),
                new Luk(new Point(-81, 26.021716063653), new Point(-91, 26.021716063653), new Point(-83.169304578566, 16.2598454618978), 10, 3.14159265358979, 4.49372003447188, 1.35212738088209),
                new Luk(new Point(-21, 33.8259549281211), new Point(-38.4164166906867, 51.7610721470401), new Point(-45.9999999999999, 33.8259549281211), 24.9999999999999, 2.34152289740411, 3.14159265358979, 0.80006975618568),
                new Luk(new Point(-27.9665666767978, 41.0000018151914), new Point(-17.5061336644577, 51.7507850980199), new Point(-38.4164166912099, 51.7610721465428), 15, 0.799085833808365, 2.34152289740411, 1.54243706359575),
                new Luk(new Point(-34.8033768146997, 33.9734223170963), new Point(-9.99999999998661, 33.8259549281049), new Point(-17.5061336641058, 51.7507850976859), 24.8038151912859, 6.27723992109169, 0.799085833808365, 0.805031219896263),
                new Luk(new Point(-21, 30.1740450718644), new Point(-45.9999999999999, 30.1740450718644), new Point(-38.4164166906867, 12.2389278529454), 24.9999999999999, 3.14159265358979, 3.94166240977547, 0.80006975618568),
                new Luk(new Point(-27.9665666767978, 22.9999981848086), new Point(-38.4164166912099, 12.2389278534572), new Point(-17.5061336644578, 12.2492149019801), 15, 3.94166240977547, 5.48409947337122, 1.54243706359575),
                new Luk(new Point(-34.8033768146997, 30.0265776828892), new Point(-17.5061336641058, 12.2492149022995), new Point(-9.99999999998661, 30.1740450718805), 24.8038151912859, 5.48409947337122, 0.00594538608789694, 0.805031219896264),
                new Luk(new Point(-28, 41.5), new Point(-23.0000000001739, 34.6261364574392), new Point(-32.9999999998261, 34.6261364574392), 8.50000000000045, 5.34126390585441, 4.08351405491497, 5.02543545624015),
                new Luk(new Point(-28, 22), new Point(-33, 22), new Point(-23, 22), 5, 3.14159265358979, 0, 3.14159265358979),
                new Linia(new Point(0, 160), new Point(0, 0), false),
                new Luk(new Point(-14, 100), 14, true),
                new Luk(new Point(-20.5, 100), 7.5, true)
            };

            // The transform order and hand rule are the usual ones. The shapes start at negative X
            // and are mirrored only when the lock is not on the right.
            foreach (ObiektRysunku obiekt in elementyZamka)
            {
                obiekt.OdbicieLustrzaneWzdluzOsiX();
                if (!zamekPoPrawej)
                    obiekt.OdbicieLustrzaneWzdluzOsiY();
                // For a right lock at (500, 1000), there is no Y-axis mirror, so the body's local
                // X -91 to 0 lands on 409 to 500. A left lock is mirrored and lands on 500 to 591.
                obiekt.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y + deltaY);
            }

            // The insertion point uses the +10 formula shared by the deltaY bodies, and the mirror
            // flag matches the loop condition.
            Obrazek zamekALU = new Obrazek(elementyZamka, "zamek przemyslowy z pochwytem")
            {
                OdbicieLustrzaneWDXF = !zamekPoPrawej,
                PunktWstawienia = new Point(pktWstawienia.X, -(pktWstawienia.Y + deltaY) + 10),
                NazwaWarstwyDXF = "PROFILE"
            }; ;

            // The single block is returned as the whole result.
            return new List<ObiektRysunku>() { zamekALU };
        }
        //=========================GNS==================//
        private List<ObiektRysunku> RysujGNS_Klamka()
        {
            // The handle and cylinder are authored around the origin at the handle spindle. The
            // cylinder sits below it at negative Y.
            List<ObiektRysunku> elementyZamka = new List<ObiektRysunku>
            {
                new Linia(new Point(5.00000000011642, -96.8738635423069), new Point(5.00000000011642, -109.5), false),
                new Luk(new Point(5.82085490918871e-11, -109.5), new Point(-5, -109.5), new Point(5.00000000011642, -109.5), 5.00000000005821, 3.14159265358979, 0, 3.14159265358979),
                new Linia(new Point(-5, -109.5), new Point(-4.99999999988358, -96.8738635423069), false),
                new Luk(new Point(1.16416210005355e-10, -90.0000000001061), new Point(5.00000000011642, -96.8738635423069), new Point(-4.99999999988359, -96.8738635423069), 8.49999999981159, 5.34126390589586, 4.08351405487351, 5.02543545615724),
                new Linia(new Point(6.42857142852154, -97.5663729750959), new Point(6.42857142852154, -109.5), false),
                new Luk(new Point(-1.16414433648515e-10, -109.5), new Point(-6.42857142875437, -109.5), new Point(6.42857142852154, -109.5), 6.42857142863795, 3.14159265358979, 0, 3.14159265358979),
                new Linia(new Point(-6.42857142875437, -109.5), new Point(-6.42857142852154, -97.5663729750959), false),
                new Luk(new Point(8.88178419700125e-16, -90.0000000002058), new Point(6.42857142852153, -97.5663729750959), new Point(-6.42857142852153, -97.5663729750959), 9.92857142829471, 5.41666466732476, 4.00811329344462, 4.87463393329945),
                new Linia(new Point(11.3239514373709, -85.1401340198936), new Point(11.3239514373709, -111.556842755905), false),
                new Luk(new Point(2.75252286587784, -111.556842755919), new Point(2.75252286589239, -120.128271327412), new Point(11.3239514373709, -111.556842755905), 8.57142857149302, 4.71238898038639, 1.6977234432967e-12, 1.5707963267949),
                new Linia(new Point(2.75252286589239, -120.128271327412), new Point(-3.06383258139249, -120.128271327616), false),
                new Luk(new Point(-3.06383258126152, -111.556842756239), new Point(-11.6352611526381, -111.556842756108), new Point(-3.06383258139249, -120.128271327616), 8.5714285713766, 3.14159265357451, 4.71238898036941, 1.5707963267949),
                new Linia(new Point(-11.6352611526381, -111.556842756108), new Point(-11.6352611526381, -85.1401340196607), false),
                new Luk(new Point(-3.06383258127607, -85.1401340195443), new Point(-3.06383258139249, -76.5687054481823), new Point(-11.6352611526381, -85.1401340196607), 8.57142857136205, 1.57079632680848, 3.14159265360337, 1.5707963267949),
                new Linia(new Point(-3.06383258139249, -76.5687054481823), new Point(2.75252286589239, -76.568705448386), false),
                new Luk(new Point(2.75252286587784, -85.140134019879), new Point(11.3239514373709, -85.1401340198936), new Point(2.75252286589239, -76.568705448386), 8.57142857149302, 6.28318530717789, 1.5707963267932, 1.5707963267949),
                new Luk(new Point(0, 0), new Point(-12.0781856065594, -7.07936667033814), new Point(-12.0757847805916, 7.08346115486108), 13.9999999999854, 3.67174994591602, 2.61109632926029, 5.22253169052386),
                new Luk(new Point(0, 0), new Point(-1.37772764903934e-15, -7.4999999999922), new Point(4.5924254967978e-16, 7.4999999999922), 7.4999999999922, 4.71238898038469, 1.5707963267949, 3.14159265358979),
                new Linia(new Point(0, 7.49999999994179), new Point(-107.556986094569, 7.49999999994179), false),
                new Linia(new Point(0, -7.49999999985448), new Point(-107.556986094569, -7.49999999985448), false),
                new Linia(new Point(-107.556986094569, 7.49999999994179), new Point(-107.556986094569, -7.49999999985448), false)
            };

            // The shapes are authored around the spindle at the origin. The lever runs 15 high
            // from X 0 to -107.56, and the rose is circles of radius 14 and 7.5. Below it is the
            // same pair of keyhole outlines and the same rounded rectangle, corner radius 8.57,
            // that RysujGNS_BezKlamki draws, shifted down 88. The keyhole head is centred at (0,
            // -90) here against (0, -2) there.
            foreach (ObiektRysunku obiekt in elementyZamka)
            {
                // The X-axis mirror is applied for every hand, so the keyhole and rectangle end up
                // on the opposite side of the spindle from where they are authored.
                obiekt.OdbicieLustrzaneWzdluzOsiX();
                // For a lock not on the right, the Y-axis mirror swings the lever from negative X
                // to positive X. The spindle, at the origin, does not move.
                if (!zamekPoPrawej)
                    obiekt.OdbicieLustrzaneWzdluzOsiY();
                // No vertical offset is added here. Unlike the other bodies, this drawing is
                // placed directly at pktWstawienia.
                obiekt.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y);
            }

            // The insertion point is (X, -Y), with no offset and no +10, matching the zero offset
            // of the translation. For pktWstawienia (500, 1000) it is (500, -1000).
            Obrazek zamekGNS = new Obrazek(elementyZamka, "zamek GNS z klamką widok")
            {
                OdbicieLustrzaneWDXF = !zamekPoPrawej,
                PunktWstawienia = new Point(pktWstawienia.X, -pktWstawienia.Y),
                NazwaWarstwyDXF = "PROFILE"
            };

            // One block; RysujZamek returns it directly.
            return new List<ObiektRysunku>() { zamekGNS };
        }
        private List<ObiektRysunku> RysujGNS_BezKlamki()
        {
            // The vertical offset for this insert is 87.75, not the shared deltaY of 100. The UNI
            // variant uses 90, and the UNI pull uses 0.
            double deltaYZamka = 87.75;
            // The insert is two nested keyhole outlines, with heads of radius 8.5 and 9.93 near
            // (0, -2) and slots down to Y -21.5 with round ends. Around them is a rounded
            // rectangle from X -11.64 to 11.32 and Y -32.13 to 11.43, with corner radius 8.57.
            // RysujGNS_BezKlamkiUNI copies these coordinates exactly.
            List<ObiektRysunku> elementyZamka = new List<ObiektRysunku>
            {
                new Linia(new Point(5.00000000023101, -8.87386354230671), new Point(5.00000000023101, -21.4999999999998), false),
                new Luk(new Point(1.14596332423389e-10, -21.4999999999998), new Point(-5.00000000000182, -21.4999999999998), new Point(5.00000000023101, -21.4999999999998), 5.00000000011642, 3.14159265358979, 0, 3.14159265358979),
                new Linia(new Point(-5.00000000000182, -21.4999999999998), new Point(-4.99999999976899, -8.87386354230671), false),
                new Luk(new Point(2.31011654250324e-10, -2.00000000010592), new Point(5.00000000023101, -8.87386354230671), new Point(-4.99999999976899, -8.8738635423067), 8.49999999981159, 5.34126390589586, 4.08351405487351, 5.02543545615724),
                new Linia(new Point(6.42857142863613, -9.56637297509565), new Point(6.42857142863613, -21.4999999999998), false),
                new Luk(new Point(-1.81898940354586e-12, -21.4999999999998), new Point(-6.42857142863977, -21.4999999999998), new Point(6.42857142863613, -21.4999999999998), 6.42857142863795, 3.14159265358979, 0, 3.14159265358979),
                new Linia(new Point(-6.42857142863977, -21.4999999999998), new Point(-6.42857142840694, -9.56637297509565), false),
                new Luk(new Point(1.14596332423389e-10, -2.00000000020559), new Point(6.42857142863613, -9.56637297509565), new Point(-6.42857142840693, -9.56637297509565), 9.92857142829471, 5.41666466732476, 4.00811329344462, 4.87463393329945),
                new Linia(new Point(11.323951437369, 2.85986598010663), new Point(11.323951437369, -23.5568427559044), false),
                new Luk(new Point(2.75252286593422, -23.5568427559772), new Point(2.75252286600698, -32.128271327412), new Point(11.323951437369, -23.5568427559044), 8.57142857143481, 4.71238898039318, 8.48861721654115e-12, 1.5707963267949),
                new Linia(new Point(2.75252286600698, -32.128271327412), new Point(-3.06383258127789, -32.1282713276157), false),
                new Luk(new Point(-3.06383258120513, -23.5568427561809), new Point(-11.6352611526399, -23.5568427561082), new Point(-3.0638325812779, -32.1282713276157), 8.57142857143481, 3.1415926535813, 4.7123889803762, 1.5707963267949),
                new Linia(new Point(-11.6352611526399, -23.5568427561082), new Point(-11.6352611526399, 2.85986598033946), false),
                new Luk(new Point(-3.06383258121969, 2.85986598039767), new Point(-3.06383258127789, 11.4312945518179), new Point(-11.6352611526399, 2.85986598033946), 8.57142857142026, 1.57079632680169, 3.14159265359658, 1.5707963267949),
                new Linia(new Point(-3.06383258127789, 11.4312945518179), new Point(2.75252286600698, 11.4312945516142), false),
                new Luk(new Point(2.75252286593422, 2.85986598017939), new Point(11.323951437369, 2.85986598010664), new Point(2.75252286600698, 11.4312945516142), 8.57142857143481, 6.2831853071711, 1.57079632678641, 1.5707963267949),
            };
            // The shift is applied only for an aluminium lock on the right. The rounded width, 23
            // for the shapes below, moves the insert left by its own width before placement.
            double delta = 0;
            // For a lock on the left, or a lock with aluminium false, delta stays 0 and the
            // insert's local origin lands on pktWstawienia.X. The width is measured before the
            // loop, while the shapes are still in local coordinates.
            if (aluminium && zamekPoPrawej)
            {
                // Math.Round uses banker's rounding, so a width of exactly x.5 rounds to the even
                // neighbour.
                delta = Math.Round(GET_szerokoscWkladki(elementyZamka));
            }
            // The steps are the usual ones, with delta applied only in the translation.
            foreach (ObiektRysunku obiekt in elementyZamka)
            {
                obiekt.OdbicieLustrzaneWzdluzOsiX();
                if (!zamekPoPrawej)
                    obiekt.OdbicieLustrzaneWzdluzOsiY();
                // The width shift applies to the shapes only. PunktWstawienia below still uses the
                // unshifted X, so the block's insertion point and its geometry differ by delta.
                obiekt.TranslacjaOWektor(pktWstawienia.X - delta, pktWstawienia.Y + deltaYZamka);
            }
            // For pktWstawienia (500, 1000), an aluminium right lock has its shapes moved by (477,
            // 1087.75), while the insertion point is (500, -1087.75). Without the shift, both X
            // values are 500. The point has no +10, unlike the deltaY bodies.
            Obrazek ob = new Obrazek(elementyZamka, "wkładka GNS")
            {
                OdbicieLustrzaneWDXF = !zamekPoPrawej,
                PunktWstawienia = new Point(pktWstawienia.X, -(pktWstawienia.Y + deltaYZamka)),
                NazwaWarstwyDXF = "PROFILE"
            };

            // A single-block list is returned, both for the Antaba case and for the sliding gate
            // without a handle.
            return new List<ObiektRysunku>() { ob };
        }
        /// <summary>
        /// Returns the horizontal extent of the shapes in local coordinates, before any mirroring
        /// or translation. Mirroring does not change a width, so the result is the same on either
        /// side. It returns 0 for a null or empty list.
        /// </summary>
        private double GET_szerokoscWkladki(List<ObiektRysunku> obiekty)
        {
            // The early return keeps the seeds below out of the result for null or empty input,
            // where they would otherwise produce MinValue − MaxValue.
            if (obiekty == null || obiekty.Count == 0)
                return 0;

            // The extremes start at the opposite ends of the double range, so the first shape
            // always replaces them.
            double minX = double.MaxValue;
            double maxX = double.MinValue;

            // Only the extremes are kept, so the order of the shapes in the list does not affect
            // the result.
            foreach (var obj in obiekty)
            {
                // A line contributes both of its end points, one X value each.
                if (obj is Linia l)
                {
                    // For the GNS insert, the vertical side lines supply X 11.3240 on the right
                    // and -11.6353 on the left. The corner arcs give the same values.
                    minX = Math.Min(minX, Math.Min(l.PktPocz.X, l.PktKon.X));
                    maxX = Math.Max(maxX, Math.Max(l.PktPocz.X, l.PktKon.X));
                }
                else if (obj is Luk luk)
                {
                    // The start and end points of an arc are compared as well as its circle
                    // extremes below.
                    double startX = luk.PktPocz.X;
                    double endX = luk.PktKon.X;
                    double cx = luk.PktSr.X;
                    double r = luk.PromienLuku;
                    // For the GNS insert, the widest arcs have centres 2.7525 and -3.0638 and
                    // radius 8.5714. That gives maxX 11.3240 and minX -11.6353, a width of about
                    // 22.96.
                    double leftX = cx - r;
                    // Every arc is treated as if it reached cx − r and cx + r, whatever its
                    // angles. For the GNS insert this matches the true extent, because the corner
                    // arcs that set the extremes start or end at angle 0 or π, which are exactly
                    // those points.
                    double rightX = cx + r;

                    // Each comparison folds three candidates into the running extreme, so an arc
                    // can only widen the range, never narrow it.
                    minX = Math.Min(minX, Math.Min(startX, Math.Min(endX, leftX)));
                    maxX = Math.Max(maxX, Math.Max(startX, Math.Max(endX, rightX)));
                }
            }

            // Shapes other than Linia and Luk are skipped. A list holding only such shapes returns
            // MinValue minus MaxValue rather than 0.
            return maxX - minX;
        }
        /// <summary>
        /// The geometry is identical to RysujGNS_BezKlamki. Only the vertical offset differs (90),
        /// and there is no width shift for aluminium.
        /// </summary>
        private List<ObiektRysunku> RysujGNS_BezKlamkiUNI()
        {
            // 90 is 2.25 more than the 87.75 of RysujGNS_BezKlamki, so for the same pktWstawienia
            // the two inserts land 2.25 units apart vertically.
            double deltaYZamka = 90;
            List<ObiektRysunku> elementyZamka = new List<ObiektRysunku>
            {
                new Linia(new Point(5.00000000023101, -8.87386354230671), new Point(5.00000000023101, -21.4999999999998), false),
                new Luk(new Point(1.14596332423389e-10, -21.4999999999998), new Point(-5.00000000000182, -21.4999999999998), new Point(5.00000000023101, -21.4999999999998), 5.00000000011642, 3.14159265358979, 0, 3.14159265358979),
                new Linia(new Point(-5.00000000000182, -21.4999999999998), new Point(-4.99999999976899, -8.87386354230671), false),
                new Luk(new Point(2.31011654250324e-10, -2.00000000010592), new Point(5.00000000023101, -8.87386354230671), new Point(-4.99999999976899, -8.8738635423067), 8.49999999981159, 5.34126390589586, 4.08351405487351, 5.02543545615724),
                new Linia(new Point(6.42857142863613, -9.56637297509565), new Point(6.42857142863613, -21.4999999999998), false),
                new Luk(new Point(-1.81898940354586e-12, -21.4999999999998), new Point(-6.42857142863977, -21.4999999999998), new Point(6.42857142863613, -21.4999999999998), 6.42857142863795, 3.14159265358979, 0, 3.14159265358979),
                new Linia(new Point(-6.42857142863977, -21.4999999999998), new Point(-6.42857142840694, -9.56637297509565), false),
                new Luk(new Point(1.14596332423389e-10, -2.00000000020559), new Point(6.42857142863613, -9.56637297509565), new Point(-6.42857142840693, -9.56637297509565), 9.92857142829471, 5.41666466732476, 4.00811329344462, 4.87463393329945),
                new Linia(new Point(11.323951437369, 2.85986598010663), new Point(11.323951437369, -23.5568427559044), false),
                new Luk(new Point(2.75252286593422, -23.5568427559772), new Point(2.75252286600698, -32.128271327412), new Point(11.323951437369, -23.5568427559044), 8.57142857143481, 4.71238898039318, 8.48861721654115e-12, 1.5707963267949),
                new Linia(new Point(2.75252286600698, -32.128271327412), new Point(-3.06383258127789, -32.1282713276157), false),
                new Luk(new Point(-3.06383258120513, -23.5568427561809), new Point(-11.6352611526399, -23.5568427561082), new Point(-3.0638325812779, -32.1282713276157), 8.57142857143481, 3.1415926535813, 4.7123889803762, 1.5707963267949),
                new Linia(new Point(-11.6352611526399, -23.5568427561082), new Point(-11.6352611526399, 2.85986598033946), false),
                new Luk(new Point(-3.06383258121969, 2.85986598039767), new Point(-3.06383258127789, 11.4312945518179), new Point(-11.6352611526399, 2.85986598033946), 8.57142857142026, 1.57079632680169, 3.14159265359658, 1.5707963267949),
                new Linia(new Point(-3.06383258127789, 11.4312945518179), new Point(2.75252286600698, 11.4312945516142), false),
                new Luk(new Point(2.75252286593422, 2.85986598017939), new Point(11.323951437369, 2.85986598010664), new Point(2.75252286600698, 11.4312945516142), 8.57142857143481, 6.2831853071711, 1.57079632678641, 1.5707963267949),
            };
            // There is no aluminium check and no width shift, so on the Pochwyt_Pochwyt and brak
            // paths a right aluminium lock keeps its insert at pktWstawienia.X.
            foreach (ObiektRysunku obiekt in elementyZamka)
            {
                obiekt.OdbicieLustrzaneWzdluzOsiX();
                if (!zamekPoPrawej)
                    obiekt.OdbicieLustrzaneWzdluzOsiY();
                // For pktWstawienia (500, 1000), the shapes move by (500, 1090).
                obiekt.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y + deltaYZamka);
            }
            // The insertion point mirrors the translation with Y negated and no +10, so for (500,
            // 1000) it is (500, -1090).
            Obrazek ob = new Obrazek(elementyZamka, "wkładka GNS UNI")
            {
                OdbicieLustrzaneWDXF = !zamekPoPrawej,
                PunktWstawienia = new Point(pktWstawienia.X, -(pktWstawienia.Y + deltaYZamka)),
                NazwaWarstwyDXF = "PROFILE"
            };

            // When called from the Pochwyt_Pochwyt branch, this list is extended by the pull's
            // block. A new list is returned on every call.
            return new List<ObiektRysunku>() { ob };
        }
        /// <summary>
        /// The pull bar here is vertical, rising from the lock body to about Y 207.5 in local
        /// units, before mirroring. The top edge of the body is split to let it pass.
        /// </summary>
        private List<ObiektRysunku> RysujZamekBramyPrzesuwnejAluminiowy()
        {
            // Before mirroring, the body spans X 0 to -91 and Y 0 to 160, with the same slanted
            // edges and keyhole as RysujAluminiowy_Pochwyt. The rose here is centred at (-28,
            // 100). Its outer radius-14 arc sweeps 5.22 rad and leaves its top open. The bar
            // tapers from X -35.5 to -20.5 at the rose to X -32 to -24 at Y 200.5, has a cross
            // line at Y 118.5, and ends in a plate 7 high.
            List<ObiektRysunku> elementyZamka = new List<ObiektRysunku>
            {
                new Linia(new Point(-33, 34.6261364575475), new Point(-33, 22), false),
                new Linia(new Point(-23, 34.6261364575475), new Point(-23, 22), false),
                new Linia(new Point(-46, 33.8259549281211), new Point(-46, 30.1740450718207), false),
                new Linia(new Point(-10, 34.1208897059551), new Point(-10, 29.8791102940449), false),
                new Linia(new Point(-83.05401511729, 144.667675839562), new Point(-33.582817720584, 155.050519737641), false),
                new Linia(new Point(-22.496259391919, 157.377328275756), new Point(-11.0159405371523, 159.786777911941), false),
                new Luk(new Point(-81, 134.880897927622), new Point(-83.0540151174684, 144.667675839562), new Point(-91.0000000000218, 134.880897927622), 10.0000000000218, 1.77767027578908, 3.14159265358979, 1.36392237780071),
                new Linia(new Point(-8.96192541986238, 160), new Point(0, 160), false),
                new Luk(new Point(-8.96192541986238, 150), new Point(-8.96192541986238, 159.999999999998), new Point(-11.0159405373259, 159.786777911917), 9.99999999999821, 1.5707963267949, 1.77767027578908, 0.206873948994183),
                new Linia(new Point(-8.90227771352511, 0), new Point(0, 0), false),
                new Luk(new Point(-8.90227771352511, 10), new Point(-11.0715822915012, 0.238129398143517), new Point(-8.90227771352511, 2.91038304567337e-11), 9.9999999999709, 4.49372003453166, 4.71238898038469, 0.218668945853029),
                new Linia(new Point(-83.1693045781576, 16.2598454618128), new Point(-11.0715822916827, 0.238129398145247), false),
                new Luk(new Point(-81, 26.0217160636093), new Point(-90.9999999999987, 26.0217160636093), new Point(-83.1693045779821, 16.2598454617257), 9.99999999999872, 3.14159265358979, 4.49372003453166, 1.35212738094187),
                new Luk(new Point(-28, 100), new Point(-35.0793666705461, 112.078185606473), new Point(-20.9165388450733, 112.075784780588), 14.0000000000159, 2.10095361913706, 1.04030000246124, 5.22253169050377),
                new Luk(new Point(-28, 100), new Point(-35.5, 100), new Point(-20.5, 100), 7.5, 3.14159265358979, 0, 3.14159265358979),
                new Linia(new Point(-32, 200.5), new Point(-24, 200.5), false),
                new Linia(new Point(-32, 207.5), new Point(-24, 207.5), false),
                new Linia(new Point(-24, 200.5), new Point(-20.5045558555285, 100.261375357397), false),
                new Linia(new Point(-32, 200.5), new Point(-35.5, 100), false),
                new Linia(new Point(-34.855721393018, 118.5), new Point(-21.1405591320945, 118.5), false),
                new Linia(new Point(-24, 200.5), new Point(-24, 207.5), false),
                new Linia(new Point(-32, 207.5), new Point(-32, 200.5), false),
                new Luk(new Point(-21, 33.8259549281211), new Point(-38.4164166921137, 51.7610721456241), new Point(-45.9999999999782, 33.8259549281211), 24.9999999999782, 2.34152289748452, 3.14159265358979, 0.800069756105271),
                new Luk(new Point(-27.9665666767978, 41.0000018151477), new Point(-17.5061336649072, 51.7507850983996), new Point(-38.4164166920681, 51.7610721456517), 14.99999999999, 0.799085833849521, 2.34152289748452, 1.542437063635),
                new Luk(new Point(-34.8033768146997, 33.9734223170672), new Point(-9.9999999999971, 33.8259549280759), new Point(-17.5061336648447, 51.7507850983612), 24.8038151912754, 6.27723992109169, 0.799085833849521, 0.805031219937417),
                new Luk(new Point(-21, 30.1740450718207), new Point(-45.9999999999999, 30.1740450718207), new Point(-38.4164166921288, 12.2389278543021), 24.9999999999999, 3.14159265358979, 3.94166240969506, 0.800069756105271),
                new Luk(new Point(-27.9665666767978, 22.9999981847941), new Point(-38.416416692078, 12.2389278542799), new Point(-17.5061336648973, 12.249214901532), 15.0000000000042, 3.94166240969506, 5.48409947333007, 1.542437063635),
                new Luk(new Point(-34.8033768146997, 30.0265776828746), new Point(-17.5061336648214, 12.2492149015566), new Point(-9.99999999996358, 30.1740450718661), 24.8038151913089, 5.48409947333007, 0.00594538608789655, 0.805031219937417),
                new Luk(new Point(-28, 41.5), new Point(-22.9999999999388, 34.6261364576417), new Point(-33.0000000000612, 34.6261364576417), 8.49999999997502, 5.34126390589078, 4.0835140548786, 5.0254354561674),
                new Luk(new Point(-28, 22), new Point(-33, 22), new Point(-23, 22), 5, 3.14159265358979, 0, 3.14159265358979),
                new Linia(new Point(0, 160), new Point(0, 0), false),
                new Linia(new Point(-90.9999999999987, 26.0217160636093), new Point(-91.0000000000218, 134.880897927622), false)
            };

            // The transforms are the usual ones. The shapes start at negative X and are mirrored
            // only when the lock is not on the right.
            foreach (ObiektRysunku obiekt in elementyZamka)
            {
                obiekt.OdbicieLustrzaneWzdluzOsiX();
                if (!zamekPoPrawej)
                    obiekt.OdbicieLustrzaneWzdluzOsiY();
                // The bar's end at local Y 207.5 lies 47.5 beyond the body's 160-unit edge, so
                // this drawing reaches further from pktWstawienia than the other bodies.
                obiekt.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y + deltaY);
            }

            // The insertion point uses the +10 formula of the deltaY bodies. For pktWstawienia
            // (500, 1000) it is (500, -1090), while the shapes were moved by (500, 1100).
            Obrazek zamekALU = new Obrazek(elementyZamka, "zamek LSKZ 4040 U2")
            {
                OdbicieLustrzaneWDXF = !zamekPoPrawej,
                PunktWstawienia = new Point(pktWstawienia.X, -(pktWstawienia.Y + deltaY) + 10),
                NazwaWarstwyDXF = "PROFILE"
            }; ;

            // One block is returned. The sliding-gate branch of RysujZamek passes it back
            // unchanged.
            return new List<ObiektRysunku>() { zamekALU };
        }
        /// <summary>
        /// Draws the pull for the Pochwyt_Pochwyt GNS and FORTYLOCK combination. A zero offset
        /// places its origin exactly at pktWstawienia, while the UNI insert sits 90 units away.
        /// </summary>
        private List<ObiektRysunku> RysujPochwytUNI()
        {
            double deltaYZamka = 0;
            // Before mirroring, the pull spans X -67.5 to 12.5 and Y -27.5 to 27.5. It has a round
            // end of radius 12.5 centred at the origin and a flat back at X -67.5 with corner
            // radius 5. Its sides narrow through pairs of arcs with radius 20.98 and 16.22 that
            // meet near X -23.4.
            List<ObiektRysunku> elementyZamka = new List<ObiektRysunku>
            {
                new Linia(new Point(-67.5, 15), new Point(-67.5, -15), false),
                new Linia(new Point(-8.36252700898331, 12.5), new Point(0, 12.5), false),
                new Luk(new Point(0, 0), new Point(12.5, 0), new Point(7.65404249467096e-16, 12.5), 12.5, 0, 1.5707963267949, 1.5707963267949),
                new Linia(new Point(12.5, 0), new Point(12.5, 0), false),
                new Linia(new Point(0, -12.5), new Point(-8.36252700898331, -12.5), false),
                new Luk(new Point(0, 0), new Point(-2.29621274840129e-15, -12.5), new Point(12.5, 0), 12.5, 4.71238898038469, 0, 1.5707963267949),
                new Linia(new Point(-37.334138290229, -27.5), new Point(-62.5, -27.5), false),
                new Luk(new Point(-62.5, -22.5), new Point(-67.5, -22.5), new Point(-62.5, -27.5), 5, 3.14159265358979, 4.71238898038469, 1.5707963267949),
                new Linia(new Point(-67.5, -22.5), new Point(-67.5, 22.5), false),
                new Luk(new Point(-62.5, 22.5), new Point(-62.5, 27.5), new Point(-67.5, 22.5), 5, 1.5707963267949, 3.14159265358979, 1.5707963267949),
                new Linia(new Point(-62.5, 27.5), new Point(-37.334138290229, 27.5), false),
                new Luk(new Point(-7.93126350448915, 33.4717923779227), new Point(-23.3995144443179, 19.3036846491014), new Point(-7.5, 12.5), 20.9762261561273, 3.88314905771172, 4.73295006174725, 0.849801004035528),
                new Luk(new Point(-37.497119632766, 11.2795714855205), new Point(-23.3995144443179, 19.3036846491013), new Point(-37.6601009751612, 27.5), 16.2212473044248, 0.517451444391439, 1.58084389475488, 1.06339245036345),
                new Luk(new Point(-7.93126350448915, -33.4717923779227), new Point(-7.5, -12.5), new Point(-23.3995144443179, -19.3036846491013), 20.9762261561273, 1.55023524543234, 2.40003624946787, 0.849801004035528),
                new Luk(new Point(-37.497119632766, -11.2795714855205), new Point(-37.6601009751612, -27.5), new Point(-23.3995144443179, -19.3036846491013), 16.2212473044248, 4.7023414124247, 5.76573386278815, 1.06339245036345)
            };
            // No width shift or aluminium check applies here. The pull's local origin lands on
            // pktWstawienia.X for both hands, and for a lock not on the right the back swings to
            // positive X.
            foreach (ObiektRysunku obiekt in elementyZamka)
            {
                obiekt.OdbicieLustrzaneWzdluzOsiX();
                if (!zamekPoPrawej)
                    obiekt.OdbicieLustrzaneWzdluzOsiY();
                // With deltaYZamka 0 and pktWstawienia (500, 1000), the centre of the round end
                // moves to (500, 1000). The UNI insert returned beside it is moved by (500, 1090).
                obiekt.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y + deltaYZamka);
            }
            // The block uses the same name as the UNI insert, so the two blocks returned together
            // for Pochwyt_Pochwyt share one name.
            Obrazek ob = new Obrazek(elementyZamka, "wkładka GNS UNI")
            {
                OdbicieLustrzaneWDXF = !zamekPoPrawej,
                PunktWstawienia = new Point(pktWstawienia.X, -(pktWstawienia.Y + deltaYZamka)),
                NazwaWarstwyDXF = "PROFILE"
            };

            // The Pochwyt_Pochwyt branch appends this single block after the insert's block.
            return new List<ObiektRysunku>() { ob };
        }
        #endregion
    }
}
