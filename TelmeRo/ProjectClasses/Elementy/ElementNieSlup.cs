/*
 * Abstract base for elements that are not a slup. Subclasses must supply
 * NaddatekDlugosciWkopaniaSlupaWZiemie and PrzekrojSlupaZBazyDanych, and can use two static
 * helpers that read one value through SQLLiteServiceDaneApp. The whereClause conditions passed to
 * each helper are joined with " and ". One helper reads a przekroj string from Slupy_przekroje;
 * the other reads WYDLUZENIE_SLUPA from Slupy_dlugosci.
 */
using TelmeRo.DBService;
using TelmeRo.WlasciwosciClasses;
using System;
using System.Collections.Generic;

namespace TelmeRo.ProjectClasses.Elementy
{
    [Serializable]
    public abstract class ElementNieSlup : Element
    {
        public static bool ObslugaOknaBledu;

        #region Metody abstrakcyjne

        public abstract double NaddatekDlugosciWkopaniaSlupaWZiemie();

        public abstract WlasciwosciClasses.PrzekrojSlupa PrzekrojSlupaZBazyDanych();

        #endregion

        public override double PolozenieY
        {
            get
            {
                // The base value is lowered by GetWysokoscLuku; for example, a base of 1000 with a
                // luk of 200 gives 800.
                return base.PolozenieY - GetWysokoscLuku();
            }
        }

        #region Metody protected

        /// <summary>
        /// A missing or empty value returns null instead of throwing, so callers must check for
        /// null.
        /// </summary>
        protected static PrzekrojSlupa GetPrzekrojSlupaFromDB(List<string> whereClause)
        {
            using (SQLLiteServiceDaneApp sql = new SQLLiteServiceDaneApp(true))
            {
                string sqlString = "select przekroj from Slupy_przekroje where " + string.Join(" and ", whereClause.ToArray());
                string przekroj = sql.GetStringValue(sqlString);
                if (string.IsNullOrEmpty(przekroj))
                    return null;
                // Expects exactly three parts. For example, "60x40x2.5" gives a=60, b=40 and
                // c=2.5, while "60x40" throws ArgumentException.
                string[] przekroje = przekroj.ToString().Split('x');
                if (przekroje.Length != 3)
                    throw new ArgumentException("Wpis w bazie \"" + przekroj + "\" nie zawiera poprawnej specyfikacji przekroju słupa");
                try
                {
                    // The first two parts must be integers, so "60.5x40x2" raises FormatException
                    // here.
                    int a = int.Parse(przekroje[0]);
                    int b = int.Parse(przekroje[1]);
                    // Uses InvariantCulture so "2.5" parses the same on any machine locale.
                    double c = double.Parse(przekroje[2], System.Globalization.CultureInfo.InvariantCulture);
                    return new PrzekrojSlupa(a, b, c, false);
                }
                catch (FormatException)
                {
                    throw new ArgumentException("Wpis w bazie \"" + przekroj + "\" nie zawiera poprawnej specyfikacji przekroju słupa");
                }
            }
        }

        /// <summary>
        /// Unlike the przekroj helper, a missing value throws ArgumentException rather than
        /// returning null.
        /// </summary>
        protected static double GetWydluzenieSlupaFromDB(List<string> whereClause)
        {
            using (SQLLiteServiceDaneApp sql = new SQLLiteServiceDaneApp(true))
            {
                string sqlString = "select WYDLUZENIE_SLUPA from Slupy_dlugosci where " + string.Join(" and ", whereClause.ToArray());
                string wydluzenie = sql.GetStringValue(sqlString);
                if (string.IsNullOrEmpty(wydluzenie))
                    throw new ArgumentException("Nie udało się znaleźć przekroju dla zadanych parametrów");
                try
                {
                    // Parsed with the current culture, unlike the InvariantCulture parse used for
                    // the third przekroj part.
                    return double.Parse(wydluzenie);
                }
                catch (FormatException)
                {
                    throw new ArgumentException("Wpis w bazie \"" + wydluzenie + "\" nie zawiera poprawnej długości");
                }
            }
        }

        #endregion
    }
}
