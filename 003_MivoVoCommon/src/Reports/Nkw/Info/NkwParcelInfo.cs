using MivoVo.Common.Models.Nkw;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MivoVo.Common.Reports.Nkw.Info
{
    /// <summary>
    /// Wraps one parcel object and reports the index range covered by its parcel attributes.
    /// </summary>
    public class NkwParcelInfo
    {
        private readonly NkwObjectItem _nkwObjectItem;

        public NkwParcelInfo(NkwObjectItem nkwObjectItem)
        {
            _nkwObjectItem = nkwObjectItem;
        }

        /// <summary>
        /// The range spans identifier, number, precinct number and name, and detachment and
        /// attachment register numbers and areas, so any of them can widen it.
        /// </summary>
        public Tuple<HashSet<int>, HashSet<int>> GetIndexes()
        {
            return GetIndexes(new List<string> { NkwAttributeTypeItem.ATTRIBUTE_IDENTYFIKATOR_DZIALKI, NkwAttributeTypeItem.ATTRIBUTE_NUMER_DZIALKI, NkwAttributeTypeItem.ATTRIBUTE_NUMER_OBREBU, NkwAttributeTypeItem.ATTRIBUTE_NAZWA_OBREBU, NkwAttributeTypeItem.ATTRIBUTE_ODLACZENIE_NUMER_KSIEGI, NkwAttributeTypeItem.ATTRIBUTE_ODLACZENIE_OBSZAR, NkwAttributeTypeItem.ATTRIBUTE_PRZYLACZENIE_NUMER_KSIEGI, NkwAttributeTypeItem.ATTRIBUTE_PRZYLACZENIE_OBSZAR});
        }

        /// <summary>
        /// Item1 holds the earliest From indexes and Item2 the latest To indexes over the listed
        /// attribute types present on the parcel; both are null if none is present. Of each
        /// attribute, the first value by NumberInAttribute gives From and the last gives To, and an
        /// attribute with no values gives the open bounds of a missing From and To.
        /// </summary>
        public Tuple<HashSet<int>, HashSet<int>> GetIndexes(List<string> attributeTypes)
        {
            HashSet<int> fromIndexes = null;
            HashSet<int> toIndexes = null;

            foreach (var nkwAttributeItem in attributeTypes.Select(at => _nkwObjectItem.NkwAttributes.FirstOrDefault(a => a.NkwAttributeType != null && a.NkwAttributeType.Equals(at))))
            {
                if (nkwAttributeItem == null)
                {
                    continue;
                }
                
                fromIndexes = CalculateFromIndexes(fromIndexes, GetFromIndexes(nkwAttributeItem.NkwAttributeValues.OrderBy(v => v.NumberInAttribute).FirstOrDefault()?.From));
                toIndexes = CalculateToIndexes(toIndexes, GetToIndexes(nkwAttributeItem.NkwAttributeValues.OrderBy(v => v.NumberInAttribute).LastOrDefault()?.To));
            }

            return Tuple.Create(fromIndexes, toIndexes);
        }
        
                
        public string GetLatestAttributeValue(string nkwAttributeType)
        {
            return _nkwObjectItem.GetNkwAttribute(nkwAttributeType)?.GetLastNkwAttributeValue()?.Value;
        }

        /// <summary>
        /// Keeps whichever set has the smaller minimum, with the accumulated set winning ties. Null
        /// or empty input counts as absent.
        /// </summary>
        private static HashSet<int> CalculateFromIndexes(HashSet<int> idxs1, HashSet<int> idxs2)
        {
            // Obsługa przypadku gdy w ogóle nie ma indeksów
            if ((idxs1 == null || idxs1.Count == 0) && (idxs2 == null || idxs2.Count == 0))
                return null;

            if (idxs1 == null || idxs1.Count == 0)
                return idxs2;

            if (idxs2 == null || idxs2.Count == 0)
                return idxs1;

            // Obsługa przypadków gdy indeksy nie są nullami, zakładając to że dostarczane indeksy po docinku są poprawne
            // Zwracamy mniejszy indeks
            return idxs1.Min() <= idxs2.Min() ? idxs1 : idxs2;
        }
        
        /// <summary>
        /// Keeps whichever set has the larger maximum, with the accumulated set winning ties. Null
        /// or empty input counts as absent.
        /// </summary>
        private static HashSet<int> CalculateToIndexes(HashSet<int> idxs1, HashSet<int> idxs2)
        {
            // Obsługa przypadku gdy w ogóle nie ma indeksów
            if ((idxs1 == null || idxs1.Count == 0) && (idxs2 == null || idxs2.Count == 0))
                return null;
        
            if (idxs1 == null || idxs1.Count == 0)
                return idxs2;
        
            if (idxs2 == null || idxs2.Count == 0)
                return idxs1;
        
            // Obsługa przypadków gdy indeksy nie są nullami, zakładając to że dostarczane indeksy po docinku są poprawne
            // Zwracamy większy indeks
            return idxs1.Max() >= idxs2.Max() ? idxs1 : idxs2;
        }
        
        private static HashSet<int> GetFromIndexes(string indexes)
        {
            // A missing From is treated as unbounded below at -1000000.
            return GetIndexes(indexes) ?? new HashSet<int> { -1000000 };
        }
        
        private static HashSet<int> GetToIndexes(string indexes)
        {
            // A missing To is treated as unbounded above at 1000000.
            return GetIndexes(indexes) ?? new HashSet<int> { 1000000 };
        }
        
        /// <summary>
        /// Splits on commas, trims and parses invariantly, e.g. "2,5" gives {2, 5}. A list of only
        /// commas gives null; a non-numeric part throws.
        /// </summary>
        private static HashSet<int> GetIndexes(string indexes)
        {
            if (string.IsNullOrWhiteSpace(indexes))
                return null;

            var ret = indexes
                .Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries)
                .Select(i => int.Parse(i.Trim(), CultureInfo.InvariantCulture))
                .ToHashSet();

            if (ret.Count == 0)
                return null;

            return ret;
        }
    }
}
