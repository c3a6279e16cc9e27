/*
 * Holds a tree of construction elements, each with its own drawing primitives and a list of child
 * elements. GetListaPrymitywow flattens the tree depth-first into one new list, so a subclass that
 * overrides it adds whatever it draws when it sits in a parent's list.
 */
using System.Collections.Generic;
using System.Windows.Media;

using ObleTix.Rysunek;


namespace ObleTix.Konstrukcje
{
	public class ElementKonstrukcji : IElementKonstrukcji
	{
		public List<ElementKonstrukcji> ListaElementowKonstrukcji = new();

		public int IloscPretow { get; set; }
		public int IlePretWeWzorze { get; set; }
		public Brush Kolor { get; set; }
		public BladRysowaniaWzoru BladWzoru { get; set; }

		public Dictionary<ZmienneElementy, object> ZmienneElementy { get; set; } = new Dictionary<ZmienneElementy, object>();

		private readonly List<ObiektRysunku> ListaPrymitywow = new();

		/// <summary>
		/// This element's own primitives come first, then each child's primitives, gathered
		/// recursively in list order. The result is a fresh list, so changing it leaves this
		/// element's lists untouched.
		/// </summary>
		virtual public List<ObiektRysunku> GetListaPrymitywow()
		{
			var lista = new List<ObiektRysunku>();
			if (ListaPrymitywow.Count > 0)
			{
				lista.AddRange(ListaPrymitywow);
			}
			if (ListaElementowKonstrukcji.Count > 0)
			{
				foreach (var element in ListaElementowKonstrukcji)
					lista.AddRange(element.GetListaPrymitywow());
			}
			return lista;
		}
		virtual public void AddToList(ElementKonstrukcji el) => ListaElementowKonstrukcji.Add(el);
		virtual public void AddToList(List<ElementKonstrukcji> el) => ListaElementowKonstrukcji.AddRange(el);
		public void CzyscListeElementowKonstrukcji() => ListaElementowKonstrukcji.Clear();
		public void AddToListaPrymitywow(ObiektRysunku o)
		{
			ListaPrymitywow.Add(o);
		}
		public void AddToListaPrymitywow(List<ObiektRysunku> o)
		{
			ListaPrymitywow.AddRange(o);
		}
	}
}
