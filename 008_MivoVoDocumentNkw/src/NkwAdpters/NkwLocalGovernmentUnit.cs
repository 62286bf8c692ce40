/*
 * Builds local government unit entities from the entries of a parsed register table, keyed by each
 * entry's key. GetEntities takes each entry's latest string values and fills the fields by key
 * prefix, with a layout chosen by table number. In tables 2.2.3, 2.4.4 and 2.5.3, prefix "1" is
 * required and carries the part numbers, and prefixes 2, 3 and 4 give Nazwa, Siedziba and Regon.
 * In tables 3.4.3 and 4.4.3 those fields sit under 1, 2 and 3, and PartNumbers is not set. The
 * three overrides hand Nazwa, Regon and Siedziba to the NkwEntity base as name, number and
 * location.
 */
using MivoVo.Document.Nkw.NkwInfoObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Document.Nkw.NkwAdpters
{
    public class NkwLocalGovernmentUnit : NkwEntity
    {
        public NkwLocalGovernmentUnit() : base("Jednostka samorządu terytorialnego")
        {
        }

        public string Nazwa { get; set; }
        public string Siedziba { get; set; }
        public string Regon { get; set; }

        protected override string GetName()
        {
            return Nazwa;
        }

        protected override string GetNumber()
        {
            return Regon;
        }

        protected override string GetLocation()
        {
            return Siedziba;
        }

        /// <summary>
        /// Returns one entity per entry, so a repeated key makes res.Add throw ArgumentException.
        /// Any exception inside the loop aborts the whole call. An unknown table number throws only
        /// once an entry is processed; with no entries, the method returns an empty dictionary.
        /// </summary>
        public static Dictionary<string, NkwLocalGovernmentUnit> GetEntities(ListOfObjects<DictionaryOfVersionedValues> listOfObjects, string tableNumber)
        {
            Dictionary<string, NkwLocalGovernmentUnit> res = new Dictionary<string, NkwLocalGovernmentUnit>();

            foreach (KeyValuePair<string, DictionaryOfVersionedValues> dictionaryOfVersionedValues in listOfObjects.Value)
            {
                // Field lookups below use this string view; only the part numbers are read from
                // the raw Items.
                Dictionary<string, string> dictionaryOfValues = dictionaryOfVersionedValues.Value.GetLatestValues();

                NkwLocalGovernmentUnit item = new NkwLocalGovernmentUnit();

                switch (tableNumber)
                {
                    case "2.2.3":
                    case "2.4.4":
                    case "2.5.3":
                        if (!AnyKeyStartsWith(dictionaryOfValues, "1"))
                            throw new Exception("Błąd pobrania informacji o jednostce samorządu terytorialnego [ERR1]");

                        // The value under prefix "1" is cast to ListOfVersionedValues, so an item
                        // of another type there throws InvalidCastException. Each list entry's
                        // Wartosc becomes one part number.
                        item.PartNumbers = ((ListOfVersionedValues)GetValueForKeyStartsWith(dictionaryOfVersionedValues.Value.Items, "1")).Value.Select(v => v.Value.Wartosc).ToList();

                        // A missing prefix leaves its field null instead of failing the entry.
                        if (AnyKeyStartsWith(dictionaryOfValues, "2"))
                            item.Nazwa = GetValueForKeyStartsWith(dictionaryOfValues, "2");
                        if (AnyKeyStartsWith(dictionaryOfValues, "3"))
                            item.Siedziba = GetValueForKeyStartsWith(dictionaryOfValues, "3");
                        if (AnyKeyStartsWith(dictionaryOfValues, "4"))
                            item.Regon = GetValueForKeyStartsWith(dictionaryOfValues, "4");
                        break;
                    case "3.4.3":
                    case "4.4.3":
                        if (AnyKeyStartsWith(dictionaryOfValues, "1"))
                            item.Nazwa = GetValueForKeyStartsWith(dictionaryOfValues, "1");
                        if (AnyKeyStartsWith(dictionaryOfValues, "2"))
                            item.Siedziba = GetValueForKeyStartsWith(dictionaryOfValues, "2");
                        if (AnyKeyStartsWith(dictionaryOfValues, "3"))
                            item.Regon = GetValueForKeyStartsWith(dictionaryOfValues, "3");
                        break;
                    default:
                        throw new Exception($"Błąd pobrania informacji o jednostce samorządu terytorialnego [ERR2]");
                }

                res.Add(dictionaryOfVersionedValues.Key, item);
            }

            return res;
        }

        private static bool AnyKeyStartsWith(Dictionary<string, string> values, string value)
        {
            return values.Any(v => v.Key.StartsWith(value));
        }

        private static bool AnyKeyStartsWith(Dictionary<string, ListItemValueBase> values, string value)
        {
            return values.Any(v => v.Key.StartsWith(value));
        }

        /// <summary>
        /// Matches by prefix, so "1" also matches keys such as "10", and the first match in
        /// enumeration order wins. With no match, FirstOrDefault yields a default pair whose Value
        /// is null, which is why callers test AnyKeyStartsWith first.
        /// </summary>
        private static string GetValueForKeyStartsWith(Dictionary<string, string> values, string value)
        {
            return values.FirstOrDefault(v => v.Key.StartsWith(value)).Value;
        }

        private static ListItemValueBase GetValueForKeyStartsWith(Dictionary<string, ListItemValueBase> values, string value)
        {
            return values.FirstOrDefault(v => v.Key.StartsWith(value)).Value;
        }

        private static ListOfVersionedValues GetValueForKeyStartsWith(Dictionary<string, ListOfVersionedValues> values, string value)
        {
            return values.FirstOrDefault(v => v.Key.StartsWith(value)).Value;
        }
    }
}
