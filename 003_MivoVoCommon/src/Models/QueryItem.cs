/*
 * Pairs a DataRow with typed column values and turns the Wartosc text into ActionInfo entries for
 * PESEL, REGON, NIP or KRS identifiers. GetActions splits Wartosc on commas and semicolons. Each
 * piece that names an identifier label is parsed by regex for the matching digit count. Pieces
 * with no label fall back to GetAction, which judges by the hidden attribute name and the value's
 * length alone. The static helpers do the case-insensitive label search, regex extraction and
 * length checks.
 */
using MivoVo.Common.Infos;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace MivoVo.Common.Models
{
    public class QueryItem
    {
        public DataRow DataRow;

        public int Lp { get; set; }
        public string Akcja { get; set; }
        public string Grupa { get; set; }
        public string Lp1 { get; set; }
        public int? Lp2 { get; set; }
        public string Podgrupa { get; set; }
        public string Atrybut { get; set; }
        public string UkrytyAtrybut { get; set; }
        public string Podobiekt { get; set; }
        public string Podatrybut { get; set; }
        public int? Wersja { get; set; }
        public string Wartosc { get; set; }
        public string IndeksWpisu { get; set; }
        public string IndeksWykreslenia { get; set; }

        public QueryItem()
        {
            // Every new item starts with Akcja set to "..." rather than null.
            Akcja = "...";
        }

        /// <summary>
        /// Returns null only for a blank Wartosc. Otherwise it returns a list, which is empty when
        /// no piece yields an identifier.
        /// </summary>
        public List<ActionInfo> GetActions()
        {
            if (string.IsNullOrWhiteSpace(Wartosc))
                return null;

            var actions = new List<ActionInfo>();

            // Each piece is trimmed and empty pieces are dropped. For example, "PESEL 12345678901;
            // REGON: 123456789" yields two pieces that are handled separately.
            var values = Wartosc.Split(new char[] { ',', ';' }, System.StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim());

            foreach (var value in values)
            {
                // Labels are tested in a fixed order: PESEL, REGON, NIP, KRS. A piece that
                // mentions both PESEL and REGON is handled only as PESEL. A labelled piece whose
                // digits do not fit adds nothing; it does not reach the fallback.
                if(HasInText(value, "PESEL"))
                {
                    // The pattern accepts an optional colon and then at most one space before 11
                    // digits. For "PESEL: 12345678901" the Id is "12345678901". Only the first 11
                    // digits of a longer run are taken.
                    var idValue = GetFirstGroupValueByRegex(value, "PESEL:?\\ ?(\\d{11})");

                    if (idValue != null)
                        actions.Add(new ActionInfo
                        {
                            Id = idValue,
                            ObjectName = "PESEL",
                            Title = $"Numer PESEL {idValue}"
                        });
                }
                else if (HasInText(value, "REGON"))
                {
                    // The 14-digit pattern is tried first. A 9-digit pattern would also match the
                    // first nine digits of a 14-digit REGON and cut it short.
                    var idValue = GetFirstGroupValueByRegex(value, "REGON:?\\ ?(\\d{14})");

                    if (string.IsNullOrEmpty(idValue))
                        idValue = GetFirstGroupValueByRegex(value, "REGON:?\\ ?(\\d{9})");

                    if (idValue != null)
                        actions.Add(new ActionInfo
                        {
                            Id = idValue,
                            ObjectName = "REGON",
                            Title = $"Numer REGON {idValue}"
                        });
                }
                else if (HasInText(value, "NIP"))
                {
                    var idValue = GetFirstGroupValueByRegex(value, "NIP:?\\ ?(\\d{10})");

                    if (idValue != null)
                        actions.Add(new ActionInfo
                        {
                            Id = idValue,
                            ObjectName = "NIP",
                            Title = $"Numer NIP {idValue}"
                        });
                }
                else if (HasInText(value, "KRS"))
                {
                    var idValue = GetFirstGroupValueByRegex(value, "KRS:?\\ ?(\\d{10})");

                    if (idValue != null)
                        actions.Add(new ActionInfo
                        {
                            Id = idValue,
                            ObjectName = "KRS",
                            Title = $"Numer KRS {idValue}"
                        });
                }
                else
                {
                    // The fallback classifies using UkrytyAtrybut and the whole Wartosc string,
                    // not the current piece.
                    var action = GetAction(UkrytyAtrybut, Wartosc);

                    if (action != null)
                        actions.Add(action);
                }
            }

            return actions;
        }

        /// <summary>
        /// The regex passed in must contain a capture group, because group 1 is returned. The
        /// result is null when nothing matches.
        /// </summary>
        private static string GetFirstGroupValueByRegex(string text, string regex)
        {
            var match = Regex.Match(text, regex);

            if (!match.Success)
                return null;

            return match.Groups[1].Value;
        }

        private static ActionInfo GetAction(string attributeName, string attributeValue)
        {
            // When the attribute name mentions both PESEL and REGON, the value's length decides. A
            // value of 11 characters gives PESEL, 9 or 14 gives REGON, and any other length
            // returns null.
            if(HasInText(attributeName, "PESEL") && HasInText(attributeName, "REGON"))
            {
                if (IsPeselValue(attributeValue))
                    return new ActionInfo
                    {
                        Id = attributeValue,
                        ObjectName = "PESEL",
                        Title = $"Numer PESEL {attributeValue}"
                    };
                else if (IsRegonValue(attributeValue))
                    return new ActionInfo
                    {
                        Id = attributeValue,
                        ObjectName = "REGON",
                        Title = $"Numer REGON {attributeValue}"
                    };
            }
            else
            {
                // The checks run in order, and the first one whose label is in the name and whose
                // value length fits wins. NIP and KRS both need 10 characters, so only the name
                // separates them: "Numer KRS" with "0000123456" gives KRS.
                if (HasInText(attributeName, "PESEL") && IsPeselValue(attributeValue))
                {
                    return new ActionInfo
                    {
                        Id = attributeValue,
                        ObjectName = "PESEL",
                        Title = $"Numer PESEL {attributeValue}"
                    };
                }
                if (HasInText(attributeName, "REGON") && IsRegonValue(attributeValue))
                {
                    return new ActionInfo
                    {
                        Id = attributeValue,
                        ObjectName = "REGON",
                        Title = $"Numer REGON {attributeValue}"
                    };
                }
                if (HasInText(attributeName, "NIP") && IsNipValue(attributeValue))
                {
                    return new ActionInfo
                    {
                        Id = attributeValue,
                        ObjectName = "NIP",
                        Title = $"Numer NIP {attributeValue}"
                    };
                }
                if (HasInText(attributeName, "KRS") && IsKrsValue(attributeValue))
                {
                    return new ActionInfo
                    {
                        Id = attributeValue,
                        ObjectName = "KRS",
                        Title = $"Numer KRS {attributeValue}"
                    };
                }
            }

            return null;
        }

        /// <summary>
        /// The search is case-insensitive under the invariant culture. A null or empty text or
        /// search value gives false.
        /// </summary>
        private static bool HasInText(string text, string searchValue)
        {
            if (string.IsNullOrEmpty(text))
                return false;
            if (string.IsNullOrEmpty(searchValue))
                return false;

            return text.IndexOf(searchValue, System.StringComparison.InvariantCultureIgnoreCase) > -1;
        }

        /// <summary>
        /// Only the trimmed length is checked, not that the characters are digits. The returned Id
        /// keeps the untrimmed value.
        /// </summary>
        private static bool IsPeselValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return false;

            return value.Trim().Length.Equals(11);
        }

        private static bool IsRegonValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return false;

            // Both REGON lengths are accepted: 9 or 14 characters after trimming.
            return value.Trim().Length.Equals(9) || value.Trim().Length.Equals(14);
        }

        private static bool IsNipValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return false;

            return value.Trim().Length.Equals(10);
        }

        private static bool IsKrsValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return false;

            return value.Trim().Length.Equals(10);
        }
    }
}
