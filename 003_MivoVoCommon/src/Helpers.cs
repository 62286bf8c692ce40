using System;

namespace MivoVo.Common
{
    /// <summary>
    /// Klasa przechowująca wspólne metody pomocnicze
    /// </summary>
    public class Helpers
    {

        /// <summary>
        /// Metoda konwertująca obiekt bez formattingu
        /// </summary>
        /// <param name="obj">Wejściowy obiekt</param>
        /// <returns>Nullable string</returns>
        public static string ObjectToString(object obj)
        {
            // DBNull.Value is treated like null, so a database NULL yields null rather than an
            // empty string.
            if (obj == null || obj == DBNull.Value)
            {
                return null;
            }
            else
            {
                return obj.ToString();
            }
        }

        /// <summary>
        /// Metoda konwertująca obiekt z formattingiem
        /// </summary>
        /// <param name="obj">Wejściowy obiekt</param>
        /// <param name="format">Pattern formattingu</param>
        /// <returns>Nullable string</returns>
        public static string ObjectToString(object obj, string format)
        {
            if (obj == null || obj == DBNull.Value)
            {
                return null;
            }
            else if (string.IsNullOrWhiteSpace(format))
            {
                return obj.ToString();
            }

            // The format is spliced into a composite format item, e.g. format "0.00" with 3.5
            // gives "3.50" under the current culture; a format containing braces makes
            // string.Format throw.
            return string.Format("{0:" + format + "}", obj);
        }


        /// <summary>
        /// Metoda konwertująca obiekt do inta
        /// </summary>
        /// <param name="obj">warość wejściowa</param>
        /// <returns>Nullable int</returns>
        public static int? ObjectToInt(object obj)
        {
            if (obj == null || obj == DBNull.Value)
            {
                return null;
            }

            int out_int;
            // Parsing goes through ToString, so a boxed long within int range converts, but "3.5"
            // or an out-of-range value yields null instead of throwing.
            if (int.TryParse(obj.ToString(), out out_int))
            {
                return out_int;
            }

            return null;
        }
    }
}
