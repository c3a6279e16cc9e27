/*
 * Base class for bar-end tips and factory choosing one. WybierzZakonczeniePreta reads grot and
 * builds the matching subclass at the stored insertion point, passing the cap width and parametric
 * height only to the types that take them. The base itself draws nothing, because lista is never
 * filled here, and it asks for no shortening of the bar.
 */
using System.Collections.Generic;
using System.Windows;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.Pozostale
{
    public class ZakonczeniePreta : PozostaleMain
    {
        protected Point pktWstawienia;

        protected List<ObiektRysunku> lista = new List<ObiektRysunku>();

        protected bool skorygujPunktWstawienia;
        public double szerokoscZaslepki;

        public Grot grot { get; set; }

        public double wysokoscParametryczna { get; set; }

        public ZakonczeniePreta()
        {
        }

        public ZakonczeniePreta(Point pktWstaw)
        {
            pktWstawienia = pktWstaw;
        }

        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            return lista;
        }

        public ZakonczeniePreta WybierzZakonczeniePreta()
        {
            // Stays null if grot matches no case.
            ZakonczeniePreta zp = null;
            switch (grot)
            {
                case Grot.Brak:
                    // Brak uses the parameterless constructor, so the result has the default point
                    // (0, 0) and an empty drawing.
                    zp = new ZakonczeniePreta();
                    break;

                case Grot.P0:
                    zp = new P0(pktWstawienia);
                    break;

                case Grot.P1:
                    zp = new P1(pktWstawienia);
                    break;

                case Grot.P2:
                    zp = new P2(pktWstawienia);
                    break;

                case Grot.P3:
                    zp = new P3(pktWstawienia);
                    break;

                case Grot.P4:
                    zp = new P4(pktWstawienia);
                    break;

                case Grot.P5:
                    zp = new P5(pktWstawienia);
                    break;

                case Grot.P6:
                    zp = new P6(pktWstawienia);
                    break;

                case Grot.AL:
                    // Only the two AL variants receive szerokoscZaslepki, and only ALParametryczna
                    // also receives wysokoscParametryczna.
                    zp = new AL(pktWstawienia, szerokoscZaslepki);
                    break;

                case Grot.ALParametryczne:
                    zp = new ALParametryczna(pktWstawienia, szerokoscZaslepki, wysokoscParametryczna);
                    break;
            }

            // grot, szerokoscZaslepki and wysokoscParametryczna are not copied onto the new object
            // as properties.
            return zp;
        }

        public virtual double SkrocPretODlugosc()
        {
            // 0 means the bar is not shortened; P0 keeps this value.
            return 0d;
        }
    }
}
