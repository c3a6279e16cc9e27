/*
 * Holds one allowed value of a property, read from a database row. The value is either a text
 * value or a range, and it can carry a condition written in DataView RowFilter syntax.
 * GetListaPotrzebnychWartosciDoWarunku extracts the property names that the condition refers to,
 * so callers know which values to gather. CzyRekordSpelniaWarunek then evaluates the condition
 * against those values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using TelmeRo.Extensions;

namespace TelmeRo.WlasciwosciClasses
{
    public class WartosciWlasciwosci
    {
        public WartosciWlasciwosci()
        {
            // tylko do xml serializacji
        }

        public string Wartosc { get; set; }

        public int ZakresOd { get; set; }

        public int ZakresDo { get; set; }

        public string IdWarstwyJezykowej { get; set; }

        public string NazwaWarstwaJezykowa { get; set; }

        public int LP { get; set; }

        public string Warunek { get; set; }

        /// <summary>
        /// WarunekSpelniony and Wyswietlic start as true; no shown code changes them.
        /// </summary>
        public bool WarunekSpelniony = true;

        public bool Wyswietlic = true;

        public WartosciWlasciwosciEnum NazwaAplikacyjna { get; set; }

        public int skok { get; set; }

        private bool ObslugaOknaBledu;

        /// <summary>
        /// Warunek is rewritten in place, with repeated spaces collapsed and newlines removed, so
        /// this call changes the stored condition text.
        /// </summary>
        public List<NazwaWlasciwosciEnum> GetListaPotrzebnychWartosciDoWarunku()
        {
            List<NazwaWlasciwosciEnum> listaPotrzebnychWartosci = new List<NazwaWlasciwosciEnum>();
            if (string.IsNullOrEmpty(Warunek))
            {
                return listaPotrzebnychWartosci;
            }

            Warunek.Copy();
            Warunek = Regex.Replace(Warunek, " {2,}", " ");
            Warunek = Warunek.Replace("(\n ", "(");
            Warunek = Warunek.Replace("(\n", "(");
            Warunek = Warunek.Replace("\n", " ");
            List<string> klauzule = new List<string>();
            // Only lowercase " and " and " or " surrounded by spaces act as separators. The
            // parentheses are trimmed only at the ends of each clause.
            if (Warunek.Contains(" and ") && Warunek.Contains(" or "))
            {
                string split = " and | or ";
                string[] kl = Regex.Split(Warunek, split);
                if (kl != null && kl.Length > 0)
                {
                    for (int i = 0; i < kl.GetLength(0); i++)
                    {
                        kl[i] = kl[i].Trim().TrimEnd(')').TrimStart('(');
                    }
                }

                klauzule.AddRange(kl.ToArray());
            }
            else if (Warunek.Replace(" ", string.Empty).Contains(") and (".Replace(" ", string.Empty)) || Warunek.Contains(" and "))
            {
                string[] kl = Warunek.Split(new[] { " and " }, StringSplitOptions.RemoveEmptyEntries);
                if (kl != null && kl.Length > 0)
                {
                    for (int i = 0; i < kl.GetLength(0); i++)
                    {
                        kl[i] = kl[i].Trim().TrimEnd(')').TrimStart('(');
                    }
                }

                klauzule.AddRange(kl);
            }
            else if (Warunek.Replace(" ", string.Empty).Contains(") or (".Replace(" ", string.Empty)))
            {
                string[] kl = Warunek.Split(new[] { " or " }, StringSplitOptions.RemoveEmptyEntries);
                if (kl != null && kl.Length > 0)
                {
                    for (int i = 0; i < kl.GetLength(0); i++)
                    {
                        kl[i] = kl[i].Trim().TrimEnd(')').TrimStart('(');
                    }
                }

                klauzule.AddRange(kl);
            }
            else
            {
                klauzule.Add(Warunek.Trim().TrimEnd(')').TrimStart('('));
            }

            foreach (string klauzula in klauzule)
            {
                string znak_rownosci = string.Empty;
                // Two-character operators are tested before single characters, so "<=" is not
                // taken as "<". For example, "Wysokosc >= 100" yields ">=" and the name Wysokosc.
                if (klauzula.Contains("<="))
                {
                    znak_rownosci = "<=";
                }
                else if (klauzula.Contains(">="))
                {
                    znak_rownosci = ">=";
                }
                else if (klauzula.Contains("<>"))
                {
                    znak_rownosci = "<>";
                }
                else if (klauzula.Contains("<"))
                {
                    znak_rownosci = "<";
                }
                else if (klauzula.Contains(">"))
                {
                    znak_rownosci = ">";
                }
                else if (klauzula.Contains("="))
                {
                    znak_rownosci = "=";
                }

                // The text left of the operator must match a NazwaWlasciwosciEnum member exactly,
                // or Enum.Parse throws. A clause with no operator gives an empty name and also
                // throws.
                var nz = (NazwaWlasciwosciEnum)Enum.Parse(typeof(NazwaWlasciwosciEnum), klauzula.Substring(0, klauzula.IndexOf(znak_rownosci)).Trim());
                if (!listaPotrzebnychWartosci.Contains(nz))
                {
                    listaPotrzebnychWartosci.Add(nz);
                }
            }

            return listaPotrzebnychWartosci;
        }

        public bool CzyRekordSpelniaWarunek(Dictionary<NazwaWlasciwosciEnum, object> pozostaleWartosci)
        {
            // Builds a one-row table whose columns are the supplied property names, so the
            // condition can be evaluated as a RowFilter on it.
            DataTable dtCheck = new DataTable();
            foreach (NazwaWlasciwosciEnum key in pozostaleWartosci.Keys)
            {
                dtCheck.Columns.Add(key.ToString());
            }

            DataRow dr1 = dtCheck.NewRow();
            foreach (NazwaWlasciwosciEnum key in pozostaleWartosci.Keys)
            {
                dr1[key.ToString()] = pozostaleWartosci[key];
            }

            dtCheck.Rows.Add(dr1);
            DataView dataView = dtCheck.AsDataView();
            try
            {
                // An empty condition filters nothing, so the one row remains and the result is
                // true. Any exception, such as a syntax error, a column missing from the
                // dictionary or a null Warunek, gives false.
                dataView.RowFilter = Warunek.Replace("\n", string.Empty);
                return dataView.Count > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Each named column must exist in the row, or the indexer throws. Integer columns that
        /// fail to parse stay 0, and database nulls become empty strings.
        /// </summary>
        public WartosciWlasciwosci(DataRow row)
        {
            Wartosc = row["Wartosc"].ToString();
            if (int.TryParse(row["ZakresOd"].ToString(), out int wynik))
            {
                ZakresOd = wynik;
            }

            if (int.TryParse(row["ZakresDo"].ToString(), out wynik))
            {
                ZakresDo = wynik;
            }

            IdWarstwyJezykowej = row["IdWarstwyJezykowej"].ToString();
            if (int.TryParse(row["LP"].ToString(), out wynik))
            {
                LP = wynik;
            }

            if (int.TryParse(row["skok"].ToString(), out wynik))
            {
                skok = wynik;
            }

            

            if (row["Nazwaaplikacyjna"] != null && !string.IsNullOrEmpty(row["Nazwaaplikacyjna"].ToString()))
            {
                // A comma-separated list replaces Wartosc as the value. A single name must be a
                // WartosciWlasciwosciEnum member, or Enum.Parse throws.
                if (row["Nazwaaplikacyjna"].ToString().Contains(","))//wiele właściwości wliczających
                {
                Wartosc = row["Nazwaaplikacyjna"].ToString();
                }
                else
                {
                    NazwaAplikacyjna = (WartosciWlasciwosciEnum)Enum.Parse(typeof(WartosciWlasciwosciEnum), row["Nazwaaplikacyjna"].ToString());
                }
            }

            Warunek = row["Warunek"].ToString();
        }

        public override string ToString()
        {
            // With no text value, a range is shown, for example "<10, 20>".
            if (!string.IsNullOrEmpty(Wartosc))
            {
                return Wartosc;
            }
            else
            {
                return $"<{ZakresOd.ToString()}, {ZakresDo.ToString()}>";
            }
        }

        public WartosciWlasciwosci Copy()
        {
            // Makes a shallow copy; its fields are strings, value types and an enum, so the copy
            // shares no mutable state.
            return (WartosciWlasciwosci)MemberwiseClone();
        }

        public string GetStringToDisplay()
        {
            // The translated name takes priority; Wartosc is the fallback.
            if (!string.IsNullOrEmpty(NazwaWarstwaJezykowa))
            {
                return NazwaWarstwaJezykowa;
            }
            else
            {
                return Wartosc.ToString();
            }
        }

        public bool IsWarunek()
        {
            return !string.IsNullOrEmpty(Warunek);
        }
    }
}
