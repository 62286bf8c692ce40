/*
 * Wraps one object item and its entity type so they can be written as a six-column report row and
 * placed within a range of indexes. GetIndexes looks up the first attribute of each wanted type.
 * From each one it takes the From list of its lowest-numbered value and the To list of its
 * highest-numbered value, and turns each list into a set of integers. The set with the smallest
 * minimum and the set with the largest maximum survive as the result. Report fields are read from
 * the last value of each attribute through GetNkwAttribute.
 */
using MivoVo.Common.Models.Nkw;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MivoVo.Common.Reports.Nkw.Info
{
    public class NkwEntityInfo
    {
        private readonly NkwObjectItem _nkwObjectItem;

        private readonly NkwEntityInfoType _nkwEntityType;

        public NkwEntityInfo(NkwObjectItem nkwObjectItem, NkwEntityInfoType nkwEntityType)
        {
            _nkwObjectItem = nkwObjectItem;
            _nkwEntityType = nkwEntityType;
        }

        /// <summary>
        /// The default types cover name parts, PESEL, entity name, KRS, REGON and seat, so the
        /// range spans every attribute that appears in the report row.
        /// </summary>
        public Tuple<HashSet<int>, HashSet<int>> GetIndexes()
        {
            return GetIndexes(new List<string>()
                {
                    NkwAttributeTypeItem.ATTRIBUTE_IMIE_PIERWSZE,
                    NkwAttributeTypeItem.ATTRIBUTE_IMIE_DRUGIE,
                    NkwAttributeTypeItem.ATTRIBUTE_NAZWISKO_PIERWSZY_CZLON_NAZWISKA_ZLOZONEGO,
                    NkwAttributeTypeItem.ATTRIBUTE_DRUGI_CZLON_NAZWISKA_ZLOZONEGO,
                    NkwAttributeTypeItem.ATTRIBUTE_PESEL,
                    NkwAttributeTypeItem.ATTRIBUTE_NAZWA_PODMIOTU,
                    NkwAttributeTypeItem.ATTRIBUTE_KRS,
                    NkwAttributeTypeItem.ATTRIBUTE_REGON,
                    NkwAttributeTypeItem.ATTRIBUTE_SIEDZIBA_PODMIOTU
                });
        }

        public Tuple<HashSet<int>, HashSet<int>> GetIndexes(List<string> attributeTypes)
        {
            HashSet<int> fromIdxs = null;
            HashSet<int> toIdxs = null;

            // Only the first attribute that matches each type is used. A type with no match is
            // skipped. If no type matches, the result is a pair of nulls.
            foreach (NkwAttributeItem attribute in attributeTypes.Select(at => _nkwObjectItem.NkwAttributes.FirstOrDefault(a => a.NkwAttributeType != null && a.NkwAttributeType.Equals(at))))
            {
                if (attribute == null)
                {
                    continue;
                }

                // If an attribute has no values or no From, the set becomes {-1000000}, which wins
                // every minimum comparison. Example: an accumulated {3,5} and a new {2} keep {2},
                // since 2 < 3.
                fromIdxs = CalculateFromIndexes(fromIdxs, GetFromIndexes(attribute.NkwAttributeValues.OrderBy(v => v.NumberInAttribute).FirstOrDefault()?.From));
                // If the last value has no To, the set becomes {1000000}, which wins every maximum
                // comparison. Whole sets are kept; they are never merged.
                toIdxs = CalculateToIndexes(toIdxs, GetToIndexes(attribute.NkwAttributeValues.OrderBy(v => v.NumberInAttribute).LastOrDefault()?.To));
            }

            return Tuple.Create(fromIdxs, toIdxs);
        }

        public NkwAttributeItem GetPartItemNumberAttribute()
        {
            return _nkwObjectItem.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_LISTA_WSKAZAN_UDZIALOW_W_PRAWIE);
        }

        public static string GetEmptyRaportLine()
        {
            // The result is "nieokreślony;nieznany;;;;". The four nulls become empty columns,
            // which matches the six columns of GetRaportHeader.
            return string.Join(";", "nieokreślony", "nieznany", null, null, null, null);
        }

        public string GetRaportLine()
        {
            // Columns follow GetRaportHeader: type, name, PESEL, REGON, KRS, seat. A missing
            // attribute or value gives an empty column.
            return string.Join(";",
                GetString(_nkwEntityType),
                GetEntityName(),
                _nkwObjectItem.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_PESEL)?.GetLastNkwAttributeValue()?.Value,
                _nkwObjectItem.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_REGON)?.GetLastNkwAttributeValue()?.Value,
                _nkwObjectItem.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_KRS)?.GetLastNkwAttributeValue()?.Value,
                _nkwObjectItem.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_SIEDZIBA_PODMIOTU)?.GetLastNkwAttributeValue()?.Value);
        }

        public string GetEntityName()
        {
            List<string> nameValues = new List<string>()
            {
                _nkwObjectItem.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_NAZWA_PODMIOTU)?.GetLastNkwAttributeValue()?.Value,
                _nkwObjectItem.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_NAZWISKO_PIERWSZY_CZLON_NAZWISKA_ZLOZONEGO)?.GetLastNkwAttributeValue()?.Value,
                _nkwObjectItem.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_DRUGI_CZLON_NAZWISKA_ZLOZONEGO)?.GetLastNkwAttributeValue()?.Value,
                _nkwObjectItem.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_IMIE_PIERWSZE)?.GetLastNkwAttributeValue()?.Value,
                _nkwObjectItem.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_IMIE_DRUGIE)?.GetLastNkwAttributeValue()?.Value,
            };

            // The entity name comes first, then both surname parts, then the first and second
            // given names. Blank parts are dropped. If every part is blank, the result is an empty
            // string.
            return string.Join(" ", nameValues.Where(e => !string.IsNullOrWhiteSpace(e)));
        }

        public string GetLatestAttributeValue(string nkwAttributeType)
        {
            return _nkwObjectItem.GetNkwAttribute(nkwAttributeType)?.GetLastNkwAttributeValue()?.Value;
        }

        public static string GetRaportHeader()
        {
            return string.Join(";",
                "Typ osoby",
                "Nazwa osoby prawnej/ jednostki organizacyjnej nieposiadającej osobowości prawnej/ nazwisko i imiona osoby fizycznej dysponującej udziałem w nieruchomości",
                "PESEL",
                "REGON",
                "KRS",
                "Siedziba osoby prawnej/ jednostki organizacyjnej nieposiadającej osobowości prawnej");
        }

        /// <summary>
        /// An unlisted enum value returns null, which string.Join writes as an empty column.
        /// </summary>
        public static string GetString(NkwEntityInfoType type)
        {
            switch (type)
            {
                case NkwEntityInfoType.Treasury:
                    return "Skarb Państwa";
                case NkwEntityInfoType.LocalGovernmentUnit:
                    return "Jednostka samorządu terytorialnego";
                case NkwEntityInfoType.OtherLegalEntity:
                    return "Inna osoba prawna lub jednostka organizacyjna niebędąca osobą prawną";
                case NkwEntityInfoType.NaturalPerson:
                    return "Osoba fizyczna";
                default:
                    return null;
            }
        }

        /// <summary>
        /// A null or empty set counts as absent. If both are absent the result is null. When the
        /// minimums are equal, idxs1 (the accumulated set) is kept.
        /// </summary>
        private static HashSet<int> CalculateFromIndexes(HashSet<int> idxs1, HashSet<int> idxs2)
        {
            if ((idxs1 == null || idxs1.Count == 0) && (idxs2 == null || idxs2.Count == 0))
            {
                return null;
            }
            else if (idxs1 == null || idxs1.Count == 0) 
            {
                return idxs2;
            }
            else if (idxs2 == null || idxs2.Count == 0) 
            { 
                return idxs1; 
            }
            else if (idxs1.Min() <= idxs2.Min())
            {
                return idxs1; 
            }
            else 
            { 
                return idxs2; 
            }
        }

        /// <summary>
        /// This mirrors CalculateFromIndexes but keeps the set with the larger maximum. On equal
        /// maximums idxs1 wins.
        /// </summary>
        private static HashSet<int> CalculateToIndexes(HashSet<int> idxs1, HashSet<int> idxs2)
        {
            if ((idxs1 == null || idxs1.Count == 0) && (idxs2 == null || idxs2.Count == 0))
            {
                return null;
            }
            else if (idxs1 == null || idxs1.Count == 0)
            {
                return idxs2;
            }
            else if (idxs2 == null || idxs2.Count == 0)
            {
                return idxs1;
            }
            else if (idxs1.Max() >= idxs2.Max())
            {
                return idxs1; 
            }
            else 
            { 
                return idxs2; 
            }
        }

        private static HashSet<int> GetFromIndexes(string indexes)
        {
            return GetIndexes(indexes) ?? new HashSet<int>() { -1000000 };
        }

        private static HashSet<int> GetToIndexes(string indexes)
        {
            return GetIndexes(indexes) ?? new HashSet<int>() { 1000000 };
        }

        /// <summary>
        /// The input is a comma list such as "4, 7,7" → {4,7}; duplicates collapse. Empty pieces
        /// are skipped, but a piece that is not an integer after trimming (for example a lone
        /// space) makes int.Parse throw FormatException.
        /// </summary>
        private static HashSet<int> GetIndexes(string indexes)
        {
            if (string.IsNullOrWhiteSpace(indexes))
            {
                return null;
            }

            HashSet<int> idxs = indexes.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries)
                .Select(i => int.Parse(i.Trim(), CultureInfo.InvariantCulture)).ToHashSet();

            // A string of commas only, such as ",,", yields no numbers. It returns null, so the
            // callers put their sentinel value in its place.
            return idxs.Count == 0 ? null : idxs;
        }
    }
}
