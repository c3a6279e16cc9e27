/*
 * Pairs a property with a prefix, an ordinal and a used flag, so property defaults can be stored
 * and XML-serialized together.
 */
using System.Xml.Serialization;

namespace TelmeRo.WlasciwosciClasses {
  public class WlasciwoscDomyslna {
    [XmlElement]
    public Wlasciwosc wlasciwosc;
    public string prefix;
    public int lp;
    public bool used = true;
    public WlasciwoscDomyslna() {
    }
    public WlasciwoscDomyslna(Wlasciwosc w, string prefix, int lp) {
      this.wlasciwosc = w;
      this.prefix = prefix;
      this.lp = lp;
    }
    public override string ToString() {
      return wlasciwosc.NazwaAplikacyjna.ToString() + " - " + prefix;
    }
    public WlasciwoscDomyslna Copy() {
      // MemberwiseClone copies prefix, lp and used, while the wrapped property goes through
      // Wlasciwosc.Copy, so value lists are not shared.
      WlasciwoscDomyslna wlasciwosc = (WlasciwoscDomyslna)this.MemberwiseClone();
      wlasciwosc.wlasciwosc = this.wlasciwosc.Copy();
      return wlasciwosc;
    }
  }
}
