/*
 * Produces the drawing of one part in one of two sizes, chosen by RodzajZawiasu, as a single
 * Obrazek block named after that size. GetObiektyRysunku picks a geometry list and GetNazwaBloku
 * picks the matching block name. Both switch on the same field with the same fallback, so the name
 * and the shape stay paired. RysujKotwice takes the freshly built primitives and mirrors them,
 * mirroring them a second time when ZawiasyPrawe is set. It then moves them to PktWstawienia and
 * wraps them in the block with a Y-negated insertion point and a DXF mirror flag tied to
 * ZawiasyPrawe.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    public class Kotwa : ElementyKonstrukcjiInny
    {
        /// <summary>
        /// Selects both the geometry and the block name; any value other than M16 or M20 is drawn
        /// as M16.
        /// </summary>
        public RodzajZawiasu RodzajZawiasu;
        /// <summary>
        /// When true, every primitive also gets OdbicieLustrzaneWzdluzOsiY and the block is flagged
        /// for DXF mirroring.
        /// </summary>
        public bool ZawiasyPrawe;
        /// <summary>
        /// Translation target for the primitives; the block insertion point uses the same X and the
        /// negated Y.
        /// </summary>
        public Point PktWstawienia;

        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            return RysujKotwice();
        }

        private List<ObiektRysunku> RysujKotwice()
        {
            
            // The geometry methods create new primitive objects on every call, so the in-place
            // mirrors and translation below never pile up across repeated draws.
            var obiektyRysunku = GetObiektyRysunku();

            // Mirroring happens before the translation, so it acts on the local coordinates where
            // the part's right end sits at x = 0 and its axis on y = 0.
            foreach (var det in obiektyRysunku)
            {
                det.OdbicieLustrzaneWzdluzOsiX();
                if (ZawiasyPrawe)
                {
                    det.OdbicieLustrzaneWzdluzOsiY();
                }
                // No extra offset is added here, unlike the vertical offset some sibling parts
                // use; e.g. PktWstawienia (300, 40) moves every point by exactly (300, 40).
                det.TranslacjaOWektor(PktWstawienia.X, PktWstawienia.Y);
            }

            // One Obrazek wraps all primitives; no layer name is set here, so the block keeps
            // whatever Obrazek uses by default.
            var grupaDetalow = new List<ObiektRysunku>
            {
                new Rysunek.Obrazek(obiektyRysunku,GetNazwaBloku())
                {
                    // Tied to the same flag as the Y mirror above, so the DXF block is mirrored
                    // exactly when the primitives were.
                    OdbicieLustrzaneWDXF = ZawiasyPrawe,
                    PunktWstawienia = new Point(PktWstawienia.X, -PktWstawienia.Y),
                }
            };

            return grupaDetalow;
        }

        /// <summary>
        /// Must stay in step with GetObiektyRysunku: a new size needs a case in both switches, or
        /// its block name and geometry will not match.
        /// </summary>
        private string GetNazwaBloku()
        {
            switch (RodzajZawiasu)
            {
                case RodzajZawiasu.M16:
                    return "kotwa M16";
                case RodzajZawiasu.M20:
                    return "kotwa M20";
                // Unlisted sizes fall back to the M16 name, matching the M16 geometry fallback in
                // GetObiektyRysunku.
                default:
                    return "kotwa M16";
            }
        }

        private List<ObiektRysunku> GetObiektyRysunku()
        {
            switch (RodzajZawiasu)
            {
                case RodzajZawiasu.M16:
                    return GetObiektyRysunku_M16_Kotwa();
                case RodzajZawiasu.M20:
                    return GetObiektyRysunku_M20_Kotwa();
                // Same fallback as GetNazwaBloku, so an unlisted size yields M16 geometry under
                // the M16 name.
                default:
                    return GetObiektyRysunku_M16_Kotwa();
            }
        }

        /// <summary>
        /// Local geometry 135 long and 22 tall: a body from x = -120 to 0 between y = -11 and 11,
        /// closed by a point at (-135, 0). The long edges are split into segments, with short
        /// segments at y = ±9.5 and diagonals linking top and bottom.
        /// </summary>
        private List<ObiektRysunku> GetObiektyRysunku_M16_Kotwa()
        {
            var obrysDetalu = new List<ObiektRysunku>
            {
                new Rysunek.Linia(new Point(-7.27595761418343E-12, 11), new Point(7.27595761418343E-12, -11),false),
                new Rysunek.Linia(new Point(-120.000000000022, 11), new Point(-120.000000000022, -11),false),
                new Rysunek.Linia(new Point(-120.000000000022, -11), new Point(-116.796389621501, -11),false),
                new Rysunek.Linia(new Point(-112.066608235669, -11), new Point(-93.5437500308253, -11),false),
                new Rysunek.Linia(new Point(-88.8139686449649, -11), new Point(-70.291110440121, -11),false),
                new Rysunek.Linia(new Point(-65.5613290542897, -11), new Point(-47.0384708493875, -11.0000000000291),false),
                new Rysunek.Linia(new Point(-42.3086894635562, -11.0000000000291), new Point(-23.7858312587123, -11),false),
                new Rysunek.Linia(new Point(-19.0560498728519, -11), new Point(-2.18278728425503E-11, -11),false),
                new Rysunek.Linia(new Point(-115.849870607395, -9.5), new Point(-111.120089221535, -9.4999999999709),false),
                new Rysunek.Linia(new Point(-92.5972310166908, -9.4999999999709), new Point(-87.8674496308304, -9.5),false),
                new Rysunek.Linia(new Point(-69.3445914259864, -9.5), new Point(-64.614810040126, -9.5),false),
                new Rysunek.Linia(new Point(-46.0919518352821, -9.5), new Point(-41.3621704494217, -9.5),false),
                new Rysunek.Linia(new Point(-22.8393122445777, -9.5), new Point(-18.1095308587464, -9.5),false),
                new Rysunek.Linia(new Point(-120.000000000051, 11), new Point(-102.914110747828, 10.9999999999709),false),
                new Rysunek.Linia(new Point(-98.1843293619677, 10.9999999999709), new Point(-79.6614711570946, 10.9999999999709),false),
                new Rysunek.Linia(new Point(-74.9316897712633, 10.9999999999709), new Point(-56.4088315664194, 11),false),
                new Rysunek.Linia(new Point(-51.679050180559, 11), new Point(-33.156191975715, 11),false),
                new Rysunek.Linia(new Point(-28.4264105898546, 11), new Point(-9.90355238498159, 10.9999999999709),false),
                new Rysunek.Linia(new Point(-5.17377099915029, 10.9999999999709), new Point(-2.18278728425503E-11, 11),false),
                new Rysunek.Linia(new Point(-103.860629761904, 9.4999999999709), new Point(-99.1308483760731, 9.5),false),
                new Rysunek.Linia(new Point(-80.6079901712583, 9.4999999999709), new Point(-75.8782087853979, 9.4999999999709),false),
                new Rysunek.Linia(new Point(-57.3553505805539, 9.4999999999709), new Point(-52.6255691946935, 9.4999999999709),false),
                new Rysunek.Linia(new Point(-34.1027109898496, 9.4999999999709), new Point(-29.3729296039601, 9.4999999999709),false),
                new Rysunek.Linia(new Point(-10.8500713991161, 9.4999999999709), new Point(-6.12029001325573, 9.4999999999709),false),
                new Rysunek.Linia(new Point(-135.000000000022, 0), new Point(-120.000000000022, 11),false),
                new Rysunek.Linia(new Point(-135.000000000022, 0), new Point(-120.000000000022, -11),false),
                new Rysunek.Linia(new Point(-5.17377099915029, 11), new Point(-19.0560498728519, -11),false),
                new Rysunek.Linia(new Point(-9.9035523850107, 11), new Point(-23.7858312587123, -11),false),
                new Rysunek.Linia(new Point(-28.4264105898546, 11), new Point(-42.3086894635562, -11),false),
                new Rysunek.Linia(new Point(-33.156191975715, 11), new Point(-47.0384708494166, -11),false),
                new Rysunek.Linia(new Point(-51.679050180559, 11), new Point(-65.5613290542606, -11),false),
                new Rysunek.Linia(new Point(-56.4088315664194, 11), new Point(-70.291110440121, -11),false),
                new Rysunek.Linia(new Point(-74.9316897712633, 11), new Point(-88.8139686449649, -11),false),
                new Rysunek.Linia(new Point(-79.6614711571237, 11), new Point(-93.5437500308253, -11),false),
                new Rysunek.Linia(new Point(-98.1843293619677, 11), new Point(-112.066608235669, -11),false),
                new Rysunek.Linia(new Point(-102.914110747828, 11), new Point(-116.79638962153, -11),false)
            };

            return obrysDetalu;
        }
        private List<ObiektRysunku> GetObiektyRysunku_M20_Kotwa()
        {
            var listaDetali = new List<ObiektRysunku>
            {
                new Rysunek.Linia(new Point(-150, -13.75), new Point(-150, 13.75),false),
                new Rysunek.Linia(new Point(-150, 13.75), new Point(-145.995487026841, 13.75),false),
                new Rysunek.Linia(new Point(-140.083260294559, 13.75), new Point(-116.929687538504, 13.75),false),
                new Rysunek.Linia(new Point(-111.017460806179, 13.75), new Point(-87.8638880501239, 13.75),false),
                new Rysunek.Linia(new Point(-81.9516613178275, 13.75), new Point(-58.7980885616998, 13.7500000000364),false),
                new Rysunek.Linia(new Point(-52.885861829418, 13.7500000000364), new Point(-29.7322890733631, 13.75),false),
                new Rysunek.Linia(new Point(-23.8200623410376, 13.75), new Point(0, 13.75),false),
                new Rysunek.Linia(new Point(-144.812338259217, 11.875), new Point(-138.900111526891, 11.8749999999636),false),
                new Rysunek.Linia(new Point(-115.746538770836, 11.8749999999636), new Point(-109.834312038511, 11.875),false),
                new Rysunek.Linia(new Point(-86.6807392824558, 11.875), new Point(-80.7685125501303, 11.875),false),
                new Rysunek.Linia(new Point(-57.6149397940753, 11.875), new Point(-51.7027130617498, 11.875),false),
                new Rysunek.Linia(new Point(-28.5491403056949, 11.875), new Point(-22.6369135733985, 11.875),false),
                new Rysunek.Linia(new Point(-150.000000000029, -13.75), new Point(-128.642638434758, -13.7499999999636),false),
                new Rysunek.Linia(new Point(-122.730411702432, -13.7499999999636), new Point(-99.5768389463337, -13.7499999999636),false),
                new Rysunek.Linia(new Point(-93.6646122140519, -13.7499999999636), new Point(-70.511039457997, -13.75),false),
                new Rysunek.Linia(new Point(-64.5988127256715, -13.75), new Point(-41.4452399696165, -13.75),false),
                new Rysunek.Linia(new Point(-35.533013237291, -13.75), new Point(-12.3794404811924, -13.7499999999636),false),
                new Rysunek.Linia(new Point(-6.46721374891058, -13.7499999999636), new Point(0, -13.75),false),
                new Rysunek.Linia(new Point(-129.825787202353, -11.8749999999636), new Point(-123.913560470057, -11.875),false),
                new Rysunek.Linia(new Point(-100.759987714046, -11.8749999999636), new Point(-94.8477609817201, -11.8749999999636),false),
                new Rysunek.Linia(new Point(-71.6941882256651, -11.8749999999636), new Point(-65.7819614933396, -11.8749999999636),false),
                new Rysunek.Linia(new Point(-42.6283887372847, -11.8749999999636), new Point(-36.7161620049155, -11.8749999999636),false),
                new Rysunek.Linia(new Point(-13.5625892488606, -11.8749999999636), new Point(-7.6503625165351, -11.8749999999636),false),
                new Rysunek.Linia(new Point(0, -13.75), new Point(0, 13.75),false),
                new Rysunek.Linia(new Point(-168.75, 0), new Point(-150, -13.75),false),
                new Rysunek.Linia(new Point(-168.75, 0), new Point(-150, 13.75),false),
                new Rysunek.Linia(new Point(-6.46721374891058, -13.75), new Point(-23.8200623410376, 13.75),false),
                new Rysunek.Linia(new Point(-12.3794404812361, -13.75), new Point(-29.7322890733631, 13.75),false),
                new Rysunek.Linia(new Point(-35.533013237291, -13.75), new Point(-52.885861829418, 13.75),false),
                new Rysunek.Linia(new Point(-41.4452399696165, -13.75), new Point(-58.7980885617435, 13.75),false),
                new Rysunek.Linia(new Point(-64.5988127256715, -13.75), new Point(-81.9516613177984, 13.75),false),
                new Rysunek.Linia(new Point(-70.511039457997, -13.75), new Point(-87.8638880501239, 13.75),false),
                new Rysunek.Linia(new Point(-93.6646122140519, -13.75), new Point(-111.017460806179, 13.75),false),
                new Rysunek.Linia(new Point(-99.5768389463774, -13.75), new Point(-116.929687538504, 13.75),false),
                new Rysunek.Linia(new Point(-122.730411702432, -13.75), new Point(-140.083260294559, 13.75),false),
                new Rysunek.Linia(new Point(-128.642638434758, -13.75), new Point(-145.995487026885, 13.75),false)
            };

            return listaDetali;
        }

    }
}
