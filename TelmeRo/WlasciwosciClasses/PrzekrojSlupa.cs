/*
 * Models a post cross-section (width, depth, wall thickness and a double flag). It can be built
 * from numbers, from an "AxBxC" string or from a WartosciWlasciwosciEnum member name, and
 * converted back to that enum. Instances are ordered by width and then by wall thickness.
 */
using System;
using System.Linq;

namespace TelmeRo.WlasciwosciClasses
{
    public class PrzekrojSlupa : IComparable<PrzekrojSlupa>
    {
        public int Szerokosc { get; }
        public int Glebokosc { get; }
        public double GruboscScianki { get; }
        public bool Podwojny { get; }

        public PrzekrojSlupa(int szerokosc, int glebokosc, double gruboscScianki, bool podwojny = false)
        {
            // The else branch runs only when all three values are positive.
            if (szerokosc <= 0 || glebokosc <= 0 || gruboscScianki <= 0)
            {
                throw new ArgumentException("Szerokość, głębokość i grubość ścianki słupa muszą być większe od zera");
            }
            else
            {
                Szerokosc = szerokosc;
                Glebokosc = glebokosc;
                GruboscScianki = gruboscScianki;
                Podwojny = podwojny;
            }
        }

        /// <summary>
        /// No validation is done here and Podwojny stays false. The parsers allow surrounding
        /// whitespace, so ToString output such as "60 x 40 x 2" parses back when the culture's
        /// decimal separator matches.
        /// </summary>
        public PrzekrojSlupa(string wartosc)
        {
            string[] splitted = wartosc.Split('x');
            Szerokosc = int.Parse(splitted[0]);
            Glebokosc = int.Parse(splitted[1]);
            GruboscScianki = double.Parse(splitted[2]);
        }

        public PrzekrojSlupa()
        {
            //pusty, do serializacji
        }

        public PrzekrojSlupa(WartosciWlasciwosciEnum wartoscWlasciwosciEnum)
        {
            if (wartoscWlasciwosciEnum.ToString().Contains("podwojny"))
            {
                Podwojny = true;
            }
            // For example, "_60x40x125podwojny" becomes "60x40x125", so the thickness is read as
            // 125 until the member checks below map it to 1.25.
            string[] wartosc = wartoscWlasciwosciEnum.ToString().Replace("_", string.Empty).Replace("podwojny", string.Empty).Split('x');
            Szerokosc = int.Parse(wartosc[0]);
            Glebokosc = int.Parse(wartosc[1]);
            GruboscScianki = double.Parse(wartosc[2]);

            if (wartoscWlasciwosciEnum == WartosciWlasciwosciEnum._60x40x125)
            {
                GruboscScianki = 1.25;
            }
            else if (wartoscWlasciwosciEnum == WartosciWlasciwosciEnum._60x40x150)
            {
                GruboscScianki = 1.5;
            }
            else if (wartoscWlasciwosciEnum == WartosciWlasciwosciEnum._60x40x20)
            {
                GruboscScianki = 2;
            }

            // Any other member whose thickness part encodes a value above 10 cannot be mapped, so
            // it is rejected here.
            if (GruboscScianki > 10)
            {
                throw new ArgumentException("Nie potrafię przeliczyć przekroju dla właściwości " + wartoscWlasciwosciEnum.ToString());
            }
        }

        public override string ToString()
        {
            return $"{Szerokosc} x {Glebokosc} x {GruboscScianki}";
        }

        public WartosciWlasciwosciEnum ToEnum()
        {
            // This mirrors the mapping in the enum constructor: 1.25 becomes "125", 1.5 becomes
            // "150", and 2 becomes "20" only for a 60x40 section. Enum.Parse throws when no member
            // has the resulting name.
            string grubosc = GruboscScianki.ToString("0.##");
            if (GruboscScianki == 1.25)
            {
                grubosc = "125";
            }
            else if(GruboscScianki == 1.5)
            {
                grubosc = "150";
            }
            else if(Szerokosc == 60 && Glebokosc == 40 && GruboscScianki == 2)
            {
                grubosc = "20";
            }

            string wartosc = $"_{Szerokosc}x{Glebokosc}x{grubosc}";
            if (Podwojny)
            {
                wartosc += "podwojny";
            }
            return (WartosciWlasciwosciEnum)Enum.Parse(typeof(WartosciWlasciwosciEnum), wartosc);
        }

        /// <summary>
        /// Depth and Podwojny are ignored, so 60x40x2 and 60x60x2 compare as equal. A null other
        /// throws NullReferenceException, and so do the operators below.
        /// </summary>
        public int CompareTo(PrzekrojSlupa other)
        {
            if (Szerokosc != other.Szerokosc)
            {
                return Szerokosc - other.Szerokosc;
            }
            else if (GruboscScianki < other.GruboscScianki)
            {
                return -1;
            }
            else if (GruboscScianki > other.GruboscScianki)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        public static bool operator <=(PrzekrojSlupa slup1, PrzekrojSlupa slup2)
        {
            return slup1.CompareTo(slup2) <= 0;
        }

        public static bool operator >=(PrzekrojSlupa slup1, PrzekrojSlupa slup2)
        {
            return slup1.CompareTo(slup2) >= 0;
        }

        public static bool operator <(PrzekrojSlupa slup1, PrzekrojSlupa slup2)
        {
            return slup1.CompareTo(slup2) < 0;
        }

        public static bool operator >(PrzekrojSlupa slup1, PrzekrojSlupa slup2)
        {
            return slup1.CompareTo(slup2) > 0;
        }

        /// <summary>
        /// A result of zero means only that the widths match.
        /// </summary>
        public int CompareToOnlyProfile(PrzekrojSlupa other)
        {
            return Szerokosc - other.Szerokosc;
        }

        /// <summary>
        /// Returns a new instance on each call: 60x60x2 when the flag is set, otherwise 60x40x1.25.
        /// </summary>
        public static PrzekrojSlupa GetMinimanyPrzekroj(bool wersjaPosesja)
        {
            if (wersjaPosesja)
            {
                return new PrzekrojSlupa(60, 60, 2, false);
            }
            else
            {
                return new PrzekrojSlupa(60, 40, 1.25, false);
            }
        }
    }
}
