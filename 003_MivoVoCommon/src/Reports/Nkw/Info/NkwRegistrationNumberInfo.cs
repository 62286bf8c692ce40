using MivoVo.Common.Models.Nkw;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MivoVo.Common.Reports.Nkw.Info
{
    /// <summary>
    /// Wraps one object and reports the index range covered by its register-number attribute
    /// values.
    /// </summary>
    public class NkwRegistrationNumberInfo
    {
        private readonly NkwObjectItem _nkwObjectItem;

        public NkwRegistrationNumberInfo(NkwObjectItem nkwObjectItem)
        {
            _nkwObjectItem = nkwObjectItem;
        }

        /// <summary>
        /// Default uses only the register-number attribute.
        /// </summary>
        public Tuple<HashSet<int>, HashSet<int>> GetIndexes()
        {
            return GetIndexes(new List<string> { NkwAttributeTypeItem.ATTRIBUTE_NUMER_KSIEGI });
        }

        /// <summary>
        /// Item1 holds the earliest From indexes and Item2 the latest To indexes over all the given
        /// attribute types that exist on the object. Both stay null if none of the types is
        /// present. Of each attribute, the first value by NumberInAttribute gives From and the last
        /// gives To; an attribute with no values gives the open bounds of a missing From and To.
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
        /// Keeps whichever set has the smaller minimum; ties keep the accumulated set. Null and
        /// empty sets are ignored.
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
        /// Keeps whichever set has the larger maximum; ties keep the accumulated set.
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
            // A blank From counts as open-ended at -1000000, so it wins every minimum comparison.
            return GetIndexes(indexes) ?? new HashSet<int> { -1000000 };
        }
        
        private static HashSet<int> GetToIndexes(string indexes)
        {
            // A blank To counts as open-ended at 1000000, so it wins every maximum comparison.
            return GetIndexes(indexes) ?? new HashSet<int> { 1000000 };
        }
        
        /// <summary>
        /// Parses a comma-separated list, e.g. "3, 7,7" gives {3, 7}. Any non-integer part throws
        /// FormatException.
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
