using System;

namespace TelmeRo.Printing
{
    /// <summary>
    /// A value type, so assigning or passing it copies every field; setting a property on a copy
    /// leaves the original page record unchanged.
    /// </summary>
    public struct PageWidokElementy
    {
        /// <summary>
        /// Liczba elementow we wszystkich dotychczas wydrukowanych stronach, nie licza elementu na biezacej stronie
        /// </summary>
        public int LicznikCalosci { get; set; }

        /// <summary>
        /// Liczba elementow na biezacej stronie aktualnie
        /// </summary>
        public int LicznikWStronie { get; set; }

        /// <summary>
        /// Odcinek ogrodzenia przypisany do strony zaczynajacy sie od elementu ElementOd (a konczocy sie w ElementTo)
        /// </summary>
        public string OdcinekOgrodzenia { get; set; }

        /// <summary>
        /// element od ktorego zaczyna sie wycinek
        /// </summary>
        public int ElementOd { get; set; }

        /// <summary>
        /// element na ktorym zakonczy sie wyscinek
        /// </summary>
        public int ElementDo { get; set; }

        public String ElementOdUID { get; set; }

        public String ElementDoUID { get; set; }

        public String KopiaElementuPoprzedzajacegoUID { get; set; }

        public String KopiaElementuNastepnegoUID { get; set; }

        public double SzerokoscCalkowita { get; set; }

        public double miejsceZlewejNaOtwartaBramePrzesuwna { get; set; }

        /// <returns>True, if single element in the <see cref="PageWidokElementy"/></returns>
        public bool IsOneElement()
        {
            // Compares only the indices, not the UIDs. For example, a page holding element 3 alone
            // has ElementOd = ElementDo = 3.
            return this.ElementOd == this.ElementDo;
        }
    }
}
