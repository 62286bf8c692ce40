/*
 * Extracts street, house number and unit number from the address tables of an Nkw document. It
 * formats each address as one report line. GetPropertyAddresses reads a different column layout
 * for each table number and builds a flat list. Addresses with no non-blank field are dropped. The
 * table with a nested list can yield several addresses per row.
 */
using log4net;
using MivoVo.Document.Nkw.NkwInfoObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Document.Nkw.NkwAdpters;

public class NkwPropertyAddress
{
    public string Ulica { get; set; }

    public string NumerDomu { get; set; }

    public string NumerLokalu { get; set; }

    public NkwPropertyAddress()
    { }

    /// <summary>
    /// True when at least one of the three fields is non-blank. GetPropertyAddresses uses it to
    /// drop empty addresses.
    /// </summary>
    public bool HasValue
    {
        get
        {
            if (!string.IsNullOrWhiteSpace(Ulica)) return true;
            if (!string.IsNullOrWhiteSpace(NumerDomu)) return true;
            if (!string.IsNullOrWhiteSpace(NumerLokalu)) return true;
            return false;
        }
    }

    /// <summary>
    /// Joins the non-blank fields with spaces in the order street, house number, unit number.
    /// </summary>
    public string GetRaportLine()
    {
        List<string> values = [];

        if (!string.IsNullOrWhiteSpace(Ulica))
            values.Add(Ulica);
        if (!string.IsNullOrWhiteSpace(NumerDomu))
            values.Add(NumerDomu);
        if (!string.IsNullOrWhiteSpace(NumerLokalu))
        {
            // A purely numeric unit number gets the "m. " prefix; any other is used as is. For
            // example, Lipowa / 7 / 12 gives "Lipowa 7 m. 12", but with unit number 12A it gives
            // "Lipowa 7 12A".
            if (int.TryParse(NumerLokalu, out _))
                values.Add("m. " + NumerLokalu);
            else
                values.Add(NumerLokalu);
        }
        
        // Returns null rather than an empty string when nothing is filled.
        if (values.Count == 0) return null;

        return string.Join(" ", values);
    }

    /// <summary>
    /// The table number picks the layout. An empty list returns an empty list without checking the
    /// table number, because the switch is never reached.
    /// </summary>
    public static List<NkwPropertyAddress> GetPropertyAddresses(ListOfObjects<DictionaryOfVersionedValues> listOfObjects, string tableNumber)
    {
        var propertyAddresses = new List<NkwPropertyAddress>();

        foreach (var entity in listOfObjects.Value)
        {
            switch (tableNumber)
            {
                // These two tables share one layout and fill only the street, from column 5.
                case "1.4.1":
                case "1.4.3":
                    {
                        var values = entity.Value.GetLatestValues();

                        var propertyAddress = new NkwPropertyAddress();

                        if (AnyKeyStartsWith(values, "5"))
                            propertyAddress.Ulica = GetValueForKeyStartsWith(values, "5");

                        if (propertyAddress.HasValue)
                            propertyAddresses.Add(propertyAddress);

                        break;
                    }
                // Column 4 holds a nested list of objects. Each nested row gives its own address,
                // with the street from column A and the house number from column B, so one row can
                // add several addresses.
                case "1.4.2":
                    {
                        if (AnyKeyStartsWith(entity.Value.Items, "4"))
                        {
                            var listOfObjects2 = GetValueForKeyStartsWith(entity.Value.Items, "4") as ListOfObjects<DictionaryOfVersionedValues>;
                            foreach (var entity2 in listOfObjects2.Value)
                            {
                                var propertyAddress = new NkwPropertyAddress();

                                var values2 = entity2.Value.GetLatestValues();
                                if (AnyKeyStartsWith(values2, "A"))
                                    propertyAddress.Ulica = GetValueForKeyStartsWith(values2, "A");
                                if (AnyKeyStartsWith(values2, "B"))
                                    propertyAddress.NumerDomu = GetValueForKeyStartsWith(values2, "B");

                                if (propertyAddress.HasValue)
                                    propertyAddresses.Add(propertyAddress);
                            }
                        }

                        break;
                    }
                // This table has all three fields: street in column 2, house number in column 3
                // and unit number in column 4.
                case "1.4.4":
                    {
                        var values = entity.Value.GetLatestValues();

                        var propertyAddress = new NkwPropertyAddress();

                        if (AnyKeyStartsWith(values, "2"))
                            propertyAddress.Ulica = GetValueForKeyStartsWith(values, "2");
                        if (AnyKeyStartsWith(values, "3"))
                            propertyAddress.NumerDomu = GetValueForKeyStartsWith(values, "3");
                        if (AnyKeyStartsWith(values, "4"))
                            propertyAddress.NumerLokalu = GetValueForKeyStartsWith(values, "4");

                        if (propertyAddress.HasValue)
                            propertyAddresses.Add(propertyAddress);

                        break;
                    }
                // An unknown table number throws on the first row.
                default:
                    throw new Exception("Błąd pobrania informacji o adresie [ERR1]");
            }
        }

        return propertyAddresses;
    }

    /// <summary>
    /// Keys are matched by prefix, so a short prefix such as "4" also matches longer keys that
    /// begin with it.
    /// </summary>
    private static bool AnyKeyStartsWith(Dictionary<string, string> values, string value) =>
        values.Any(v => v.Key.StartsWith(value));

    private static bool AnyKeyStartsWith(Dictionary<string, ListItemValueBase> values, string value) =>
        values.Any(v => v.Key.StartsWith(value));

    /// <summary>
    /// Returns null when no key matches, because FirstOrDefault gives a default pair. If several
    /// keys match, the first in enumeration order wins.
    /// </summary>
    private static string GetValueForKeyStartsWith(Dictionary<string, string> values, string value) =>
        values.FirstOrDefault(v => v.Key.StartsWith(value)).Value;

    private static ListItemValueBase GetValueForKeyStartsWith(Dictionary<string, ListItemValueBase> values, string value) =>
        values.FirstOrDefault(v => v.Key.StartsWith(value)).Value;

    private static ListOfVersionedValues GetValueForKeyStartsWith(Dictionary<string, ListOfVersionedValues> values, string value) =>
        values.FirstOrDefault(v => v.Key.StartsWith(value)).Value;
}
