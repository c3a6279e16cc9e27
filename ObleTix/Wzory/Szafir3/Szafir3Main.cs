/*
 * Base class for the Szafir3 pattern. The constructor that takes XML picks the subclass for the
 * element type and hands GetElementKonstrukcji to it. Subclasses such as Przeslo use the
 * parameterless constructor and override GetElementKonstrukcji. They share the ornament and
 * bar-group fields, the input checks, and the helper that places the ornament vertically.
 */
using ObleTix.Konstrukcje;

namespace ObleTix.Wzory.Szafir3
{
   public class Szafir3Main : WzorMain, IWzory
   {
      /// <summary>
      /// Set by each subclass: how many ornaments there are, and how many plain bars sit on each
      /// side and between two ornaments.
      /// </summary>
      protected int ileOzdobnych;
      protected int ilePretowZewnetrznych;
      protected int ilePretowPomiedzy;
      private readonly IWzory wzorWrazZAsortymentem;

      public Szafir3Main()
      {

      }
      public Szafir3Main(object xml)
      {
         switch (ZwrocTypElementuXML(xml))
         {
            case TypElementu.Przeslo:
               wzorWrazZAsortymentem = new Przeslo(xml);
               break;
            case TypElementu.Furtka:
               wzorWrazZAsortymentem = new Furtka(xml);
               break;
            case TypElementu.BramaDwuskrzydlowa:
               wzorWrazZAsortymentem = new BramaDwuskrzydlowa(xml);
               break;
            case TypElementu.BramaPrzesuwna:
               wzorWrazZAsortymentem = new BramaPrzesuwna(xml);
               break;
            default:
               break;
         }
      }

      public virtual ElementKonstrukcji GetElementKonstrukcji()
      {
         return wzorWrazZAsortymentem.GetElementKonstrukcji();
      }

      /// <summary>
      /// Runs the checks in a fixed order. The first failure records its error kind in BladWzoru
      /// and returns false, and ilPret == 0 means no bar layout was found.
      /// </summary>
      protected bool SprawdzPoprawnosc(ref ElementKonstrukcji elKonst)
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
      /// Puts the ornament halfway between the top rail and the bottom. The top rail offset is 150
      /// up to a height of 1700 and 250 above it, so a height of 1500 gives (1500 − 150) / 2 = 675.
      /// </summary>
      private double PolozenieOzdobnegoDlaPrzesla(double HPrzesla)
      {
         double wysokoscPrzesla = HPrzesla;
         double wysPG = HPrzesla <= 1700 ? 150 : 250;
         double wysPD = 0;
         double wysOzdobna = (wysokoscPrzesla - wysPG - wysPD) / 2;
         return wysOzdobna;
      }

      protected void LiczPolozenieElementuOzdobnego()
      {
         // Runs only when a reference panel height is set. The result is measured from the top
         // rail, which includes the arch height when there is one.
         if (wysPrzesloOdniesieniaElementOzdobny != 0)
         {
            double y = CzyLuk ? PktWstaw.Y + wysLuku + wysPG : PktWstaw.Y + wysPG;
            YPolozeniaElementuOzdobnego = y + PolozenieOzdobnegoDlaPrzesla(wysPrzesloOdniesieniaElementOzdobny);
         }
      }
   }
}
