using System;
using MivoVo.Common.Models;
using MivoVo.Common.Models.Krs;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MivoVo.Common.Reports.Krs.Info
{
    /// <summary>
    /// Reads an entity's type, name, bankruptcy flag and validity range from the attributes of one
    /// KRS object item.
    /// </summary>
    public class KrsEntityInfo
    {
        private readonly KrsObjectItem _krsObjectItem;
        private readonly KrsEntityInfoType? _krsEntityType;

        public KrsEntityInfo(KrsObjectItem krsObjectItem)
        {
            _krsObjectItem = krsObjectItem;

            // An entity counts as a natural person only when its latest first-names value is
            // non-blank and not the "******" placeholder; everything else is treated as a legal
            // entity.
            var name = GetLatestAttributeValue(KrsAttributeTypeItem.ATTRIBUTE_IMIONA);

            _krsEntityType = !string.IsNullOrWhiteSpace(name) && !name.Equals("******") ? 
                KrsEntityInfoType.NaturalPerson : 
                KrsEntityInfoType.LegalEntity;
        }

        /// <summary>
        /// Attribute values equal to any of these are treated as absent when working out from and
        /// to indexes.
        /// </summary>
        private static List<string> _nullValues = new List<string> { "******", "------", "---", "", null };
        
        /// <summary>
        /// Obliczenie od i do zakresu indeksów, w ktrórym dany podmiot(e) KRS istnieje. Wartość -1000000 oznacza, że podmiot istnieje od samego początku pliku, 1000000 do samego końca.
        /// </summary>
        /// <returns>Pierwsza wartość sumy zbiorów to numery w plikach dokumentów, od których podmiot(y) KRS określone w parametrach istnieją, druga to numery plików, w których przestają istnieć.</returns>
        public Tuple<HashSet<int>, HashSet<int>> GetIndexes()
        {
            return GetIndexes(new List<string>
            {
                KrsAttributeTypeItem.ATTRIBUTE_FUNKCJA,
                KrsAttributeTypeItem.ATTRIBUTE_IMIONA,
                KrsAttributeTypeItem.ATTRIBUTE_KRS,
                KrsAttributeTypeItem.ATTRIBUTE_NAZWA,
                KrsAttributeTypeItem.ATTRIBUTE_NAZWISKO,
                KrsAttributeTypeItem.ATTRIBUTE_PESEL,
                KrsAttributeTypeItem.ATTRIBUTE_PESEL_REGON,
                KrsAttributeTypeItem.ATTRIBUTE_NIP,
                KrsAttributeTypeItem.ATTRIBUTE_REGON,
                KrsAttributeTypeItem.ATTRIBUTE_REGON_NIP,
                KrsAttributeTypeItem.ATTRIBUTE_SIEDZIBA
            });
        }

        /// <summary>
        /// Obliczenie od i do zakresu indeksów, w ktrórym dany podmiot(e) KRS istnieje na podstawie określonych pól. Wartość -1000000 oznacza, że podmiot istnieje od samego początku pliku, 1000000 do samego końca.
        /// </summary>
        /// <param name="attributeTypes">Nazwy pól</param>
        /// <returns>Pierwsza wartość sumy zbiorów to numery w plikach dokumentów, od których podmiot(y) KRS określone w parametrach istnieją, druga to numery plików, w których przestają istnieć.</returns>
        public Tuple<HashSet<int>, HashSet<int>> GetIndexes(List<string> attributeTypes)
        {
            // Both sets stay null when none of the listed attributes exist or none has a usable
            // value.
            HashSet<int> fromIdxs = null, toIdxs = null;

            // Only the first attribute of each listed type is used; types the object lacks yield
            // null and are skipped.
            foreach (var attribute in attributeTypes.Select(at => _krsObjectItem.KrsAttributes.FirstOrDefault(a => a.KrsAttributeType != null && a.KrsAttributeType.Equals(at))))
            {
                if (attribute == null)
                    continue;

                // The earliest start and the latest end win across attributes: from sets {3} and
                // {1,5} keep {1,5}, since 1 is less than 3.
                fromIdxs = CalculateFromIndexes(fromIdxs, GetFromIndexes(attribute));
                toIdxs = CalculateToIndexes(toIdxs, GetToIndexes(attribute));
            }

            return Tuple.Create(fromIdxs, toIdxs);
        }

        /// <summary>
        /// Zwraca koleność argumentów, gdzie mniejsza wartość stanowi preferowany wynik działania.
        /// </summary>
        /// <param name="idxs1">Numery dokumentów pierwszego zestawu poczatkowych pozycji atrybutów.</param>
        /// <param name="idxs2">Numery dokumentów drugiego zestawu poczatkowych pozycji atrybutów.</param>
        /// <returns>Mniejsza wartość.</returns>
        private static HashSet<int> CalculateFromIndexes(HashSet<int> idxs1, HashSet<int> idxs2)
        {
            // Null and empty sets count as absent; if both are absent the result is null rather
            // than an empty set.
            if ((idxs1 == null || idxs1.Count == 0) && (idxs2 == null || idxs2.Count == 0))
                return null;
            if (idxs1 == null || idxs1.Count == 0)
                return idxs2;
            if (idxs2 == null || idxs2.Count == 0)
                return idxs1;
            // On a tie of minimums the first argument is kept.
            if (idxs1.Min() <= idxs2.Min())
                return idxs1;
            return idxs2;
        }

        /// <summary>
        /// Zwraca koleność argumentów, gdzie większa wartość stanowi preferowany wynik działania.
        /// </summary>
        /// <param name="idxs1">Numery dokumentów pierwszego zestawu końcowych pozycji atrybutów.</param>
        /// <param name="idxs2">Numery dokumentów drugiego zestawu końcowych pozycji atrybutów.</param>
        /// <returns>Większa wartość.</returns>
        private static HashSet<int> CalculateToIndexes(HashSet<int> idxs1, HashSet<int> idxs2)
        {
            if ((idxs1 == null || idxs1.Count == 0) && (idxs2 == null || idxs2.Count == 0))
                return null;
            if (idxs1 == null || idxs1.Count == 0)
                return idxs2;
            if (idxs2 == null || idxs2.Count == 0)
                return idxs1;
            // On a tie of maximums the first argument is kept.
            if (idxs1.Max() >= idxs2.Max())
                return idxs1;
            return idxs2;
        }

        private static HashSet<int> GetFromIndexes(KrsAttributeItem krsAttributeItem)
        {
            // Placeholder values are dropped before choosing the first value, so a leading "---"
            // entry does not set the start.
            var values = krsAttributeItem.KrsAttributeValues.Where(v => !_nullValues.Contains(v.Value));

            if (values == null || values.Count() == 0)
                return null;

            // The value with the lowest NumberInAttribute gives the start index text.
            var first = values.OrderBy(v => v.NumberInAttribute).FirstOrDefault().From;

            return GetFromIndexes(first);
        }

        private static HashSet<int> GetToIndexes(KrsAttributeItem krsAttributeItem)
        {
            var values = krsAttributeItem.KrsAttributeValues.Where(v => !_nullValues.Contains(v.Value));

            if (values == null || values.Count() == 0)
                return null;

            // The value with the highest NumberInAttribute gives the end index text.
            var last = values.OrderByDescending(v => v.NumberInAttribute).FirstOrDefault().To;

            return GetToIndexes(last);
        }

        private static HashSet<int> GetFromIndexes(string indexes)
        {
            // A missing start index maps to -1000000, meaning the entity exists from the beginning
            // of the file.
            return GetIndexes(indexes) ?? new HashSet<int> { -1000000 };
        }

        private static HashSet<int> GetToIndexes(string indexes)
        {
            // A missing end index maps to 1000000, meaning the entity exists to the end of the
            // file.
            return GetIndexes(indexes) ?? new HashSet<int> { 1000000 };
        }
        private static HashSet<int> GetIndexes(string indexes)
        {
            // Blank text or a lone "-" means no index; the callers then use the open-ended
            // sentinels.
            if (string.IsNullOrWhiteSpace(indexes) || indexes.Equals("-"))
                return null;

            // Comma-separated document numbers, e.g. "2, 5" gives {2,5}; any non-numeric part
            // makes int.Parse throw.
            var result = indexes.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries).Select(i => int.Parse(i.Trim(), CultureInfo.InvariantCulture)).ToHashSet();

            if (result.Count == 0)
                return null;

            return result;
        }

        /// <summary>
        /// Zwraca podmiot w typie wyliczeniowym określający czy jest osobą fizyczną czy prawną.
        /// </summary>
        /// <returns>Typ encji jako string.</returns>
        public string GetEntityType()
        {
            // The constructor always sets a value, so null is returned here only if that
            // assignment changes.
            if (!_krsEntityType.HasValue)
                return null;
            return GetString(_krsEntityType.Value);
        }

        /// <summary>
        /// Returns the Polish display label for the type, or null for a value not handled below.
        /// </summary>
        public static string GetString(KrsEntityInfoType type)
        {
            switch (type)
            {
                case KrsEntityInfoType.NaturalPerson:
                    return "Osoba fizyczna";
                case KrsEntityInfoType.LegalEntity:
                    return "Osoba prawna lub jednostka organizacyjna niebędąca osobą prawną";
            }
            return null;
        }

        private string _entityName = null;

        /// <summary>
        /// Checked in list order with EndsWith, so " W UPADŁOŚCI LIKWIDACYJNEJ" is never matched as
        /// the shorter " W UPADŁOŚCI"; the full suffix stays in the simplified name.
        /// </summary>
        private static List<string> _entityNameSuffixes = new List<string> { " W UPADŁOŚCI", " W UPADŁOŚCI LIKWIDACYJNEJ", " W LIKWIDACJI" };
        
        /// <summary>
        /// Zwraca nazwę encji
        /// </summary>
        public string EntityName
        {
            get
            {
                // Computed once and cached; a later change to the object's attributes is not
                // reflected.
                if (_entityName == null)
                {
                    // Parts are joined in the order name, entity name, surname, first names; blank
                    // and "******" parts are left out.
                    var values = new List<string>
                    {
                        _krsObjectItem.GetKrsAttribute(KrsAttributeTypeItem.ATTRIBUTE_NAZWA)?.GetLastKrsAttributeValue()?.Value,
                        _krsObjectItem.GetKrsAttribute(KrsAttributeTypeItem.ATTRIBUTE_NAZWA_PODMIOTU)?.GetLastKrsAttributeValue()?.Value,
                        _krsObjectItem.GetKrsAttribute(KrsAttributeTypeItem.ATTRIBUTE_NAZWISKO)?.GetLastKrsAttributeValue()?.Value,
                        _krsObjectItem.GetKrsAttribute(KrsAttributeTypeItem.ATTRIBUTE_IMIONA)?.GetLastKrsAttributeValue()?.Value
                    };


                    // With no usable parts the result is an empty string, which still counts as
                    // cached because it is not null.
                    _entityName = string.Join(" ", values.Where(e => !string.IsNullOrWhiteSpace(e) && !e.Equals("******")));
                }

                return _entityName;
            }
        }

        private string _simplifiedEntityName = null;

        /// <summary>
        /// Zwraca uproszczoną nazwę encji
        /// </summary>
        public string SimplifiedEntityName
        {
            get
            {
                if (_simplifiedEntityName == null)
                {
                    // The suffix check is made on the upper-cased name, but the cut is made on the
                    // original name by suffix length.
                    var suffix = _entityNameSuffixes.FirstOrDefault(s => EntityName.ToUpper().EndsWith(s));

                    if (suffix == null)
                        _simplifiedEntityName = EntityName;
                    else
                        _simplifiedEntityName = EntityName.Substring(0, EntityName.Length - suffix.Length);
                }

                return _simplifiedEntityName;
            }
        }

        private bool? _bankruptcy = null;

        /// <summary>
        /// Zwraca informację czy dana encja jest w upadłości
        /// </summary>
        public bool Bankruptcy
        {
            get
            {
                // True whenever a bankruptcy suffix was stripped; a name ending in " W
                // LIKWIDACJI" does not count as bankrupt.
                if (_bankruptcy == null)
                    _bankruptcy = !EntityName.Equals(SimplifiedEntityName) && !EntityName.ToUpper().EndsWith(" W LIKWIDACJI");

                return _bankruptcy.Value;
            }
        }

        /// <summary>
        /// Caches latest values per attribute type, including nulls, so a missing attribute is
        /// looked up only once.
        /// </summary>
        private Dictionary<string, string> lastAttributeValues = new Dictionary<string, string>();

        /// <summary>
        /// Zwraca ostatnią wartość danego atrybutu
        /// </summary>
        /// <param name="krsAttributeType"></param>
        /// <returns></returns>
        public string GetLatestAttributeValue(string krsAttributeType)
        {
            // A null type makes Dictionary throw, so callers must pass a non-null type.
            if (lastAttributeValues.ContainsKey(krsAttributeType))
                return lastAttributeValues[krsAttributeType];

            var value = _krsObjectItem.GetKrsAttribute(krsAttributeType)?.GetLastKrsAttributeValue()?.Value;

            lastAttributeValues.Add(krsAttributeType, value);

            return value;
        }
    }
}
