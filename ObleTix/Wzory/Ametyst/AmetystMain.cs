
namespace ObleTix.Wzory.Ametyst
{
    /// <summary>
    /// Klasa główna wzory zawierająca metody.
    /// </summary>
    public class AmetystMain : WzorMain, IWzory
    {
        private readonly IWzory m;
        //        Wysokość poprzeczki dodatkowej.
        protected int DPoprzeczkaDodatkowa;
        //        Profil poprzeczki dodatkowej.
        protected string ProfilPoprzeczkaDodatkowa = "";
        //        Długość pretów krótkich wypełnienia brany pod uwagę dla grota lancet
        protected double DlugoscPretowKrotkichBezGrota;
        //        Konstruktor użyty przy otrzymywaniu parametrów z aplikacji.
        //        Tworzy instancję klasy odpowiedzialnej za wzór danego elementu
        public AmetystMain()
        {

        }
        public AmetystMain(object xml)
        {
            // Picks the pattern class by element type; any other type leaves m null, so
            // GetElementKonstrukcji would then throw.
            switch (ZwrocTypElementuXML(xml))
            {
                case TypElementu.Przeslo:
                    m = new Przeslo(xml);
                    break;
                case TypElementu.Furtka:
                    m = new Furtka(xml);
                    break;
                case TypElementu.BramaDwuskrzydlowa:
                    m = new BramaDwuskrzydlowa(xml);
                    break;
                case TypElementu.BramaPrzesuwna:
                    m = new BramaPrzesuwna(xml);
                    break;

            }
        }

        /// <summary>
        /// Metoda zwraca elemnety  konstrukcji: poszczególne profile w zależności od indywidualnych wzorów.
        /// </summary>
        public virtual Konstrukcje.ElementKonstrukcji GetElementKonstrukcji()
        {
            return m.GetElementKonstrukcji();
        }
        /// <summary>
        /// Metoda sprawdzająca czy można narysować konstrukję.
        /// </summary>
        /// <param name="elKonst">ElementKonstrukcji</param>
        protected bool SprawdzPoprawnosc(ref Konstrukcje.ElementKonstrukcji elKonst)
        {
            if (WymusBladRysowania)
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.WymuszoneZAplikacji;
                return false;
            }
            if (!CzyPoprawneWymiary())
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.NieprawidloweParametryWejsciowe;
                return false;

            }
            if (!CzyBramaDwuskrzydlowaSymetryczna())
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.BramaAsymertycznaLubJednoskrzydlowa;
                return false;
            }
            // Zero bars means the bar spacing could not be resolved.
            if (ilPret == 0)
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.BladWzoruRozstawPretowWypelnienia;
                return false;
            }
            if (BladWstawieniaWycieciaPodSkrzynkeInstalacyjna())
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.NieprawidloweWycieciePodSkrzynke;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Metoda zwracająca wysokość Grota.
        /// </summary>
        protected double ZwrocWysokoscGrota()
        {
            return new Konstrukcje.Pozostale.ZakonczeniePreta(new System.Windows.Point(0, 0))
            {
                grot = ZakonczeniePretow
            }.WybierzZakonczeniePreta().SkrocPretODlugosc();
        }
        /// <summary>
        /// Ustalenia wysokość dla góra profila poprzęchowego dolnego w zależności
        /// od wysokości przęsła odniesienia.
        /// </summary>
        /// <param name="HPrzesla"></param>
        private double PolozeniePoprzeczkiSrodkowejDlaPrzesla(double HPrzesla)
        {
            // The middle rail sits 150 mm below half the reference height, e.g. 1500 gives 900.
            return HPrzesla / 2 + 150;
        }
        /// <summary>
        /// Metoda która określa wysoukość półki dla profila poprzęczki dolnej.
        /// W zależności od wysokości bramy, furtki,wstawionego przęsła odniesienia.
        /// </summary>
        protected double LiczPolozeniePoprzeczki()
        {
            // Without a reference panel height the position is 0.
            if (wysPrzesloOdniesieniaElementOzdobny != 0)
            {
                return PolozeniePoprzeczkiSrodkowejDlaPrzesla(wysPrzesloOdniesieniaElementOzdobny);
            }
            return 0;
        }

        /// <summary>
        /// Metoda zwraca wysokość element zakończenia.
        /// </summary>
        /// <param name="grot">Grot</param>
        protected double ZwrocWymiarWysokosciZakonczeniaPreta(Grot grot)
        {
            return new Konstrukcje.Pozostale.ZakonczeniePreta()
            {
                grot = grot
            }.WybierzZakonczeniePreta().SkrocPretODlugosc();
        }
    }
}
