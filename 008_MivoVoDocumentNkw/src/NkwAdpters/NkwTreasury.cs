/*
 * Converts the rows of an Nkw table about the State Treasury into NkwTreasury objects keyed by row
 * key. In the Section II tables, column 1 is a mandatory list of part numbers and the fields
 * follow in columns 2 to 6. In Sections III and IV they take columns 1 to 5. Columns are located
 * by key prefix through the private helpers. An unknown table number throws.
 */
using log4net;
using MivoVo.Document.Nkw.NkwInfoObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Document.Nkw.NkwAdpters;

public class NkwTreasury : NkwEntity
{
    public string Nazwa { get; set; }

    public string Siedziba { get; set; }

    public string Regon { get; set; }

    public string RolaInstytucji { get; set; }

    public string Krs { get; set; }

    public NkwTreasury()
        : base("Skarb Państwa")
    { }

    protected override string GetName() => Nazwa;

    /// <summary>
    /// Uses REGON when it is non-blank and otherwise KRS, which may itself be null.
    /// </summary>
    protected override string GetNumber() => string.IsNullOrWhiteSpace(Regon) ? Krs : Regon;

    protected override string GetLocation() => Siedziba;

    /// <summary>
    /// Returns an empty dictionary for an empty list, whatever the table number, since no row
    /// reaches the switch.
    /// </summary>
    public static Dictionary<string, NkwTreasury> GetEntities(ListOfObjects<DictionaryOfVersionedValues> listOfObjects, string tableNumber)
    {
        var entities = new Dictionary<string, NkwTreasury>();

        foreach (var entity in listOfObjects.Value)
        {
            // The string values serve the text fields. The part-number list is read from the raw
            // Items further down.
            var values = entity.Value.GetLatestValues();

            var treasury = new NkwTreasury();

            switch (tableNumber)
            {
                case "2.2.2":
                case "2.4.3":
                case "2.5.2":
                    {
                        // A Section II row without column 1 stops the whole call with ERR1. Rows
                        // already parsed are not returned.
                        if (!AnyKeyStartsWith(values, "1"))
                            throw new Exception("Błąd pobrania informacji o Skarbie Państwa [ERR1]");

                        // The direct cast throws if column 1 holds something other than a
                        // ListOfVersionedValues. Each element's Wartosc is added to PartNumbers in
                        // order.
                        treasury.PartNumbers = ((ListOfVersionedValues)GetValueForKeyStartsWith(entity.Value.Items, "1")).Value
                            .Select(v => v.Value.Wartosc).ToList();

                        // Every remaining column is optional. A missing one leaves its property
                        // null, and later rows still parse.
                        if (AnyKeyStartsWith(values, "2"))
                            treasury.Nazwa = GetValueForKeyStartsWith(values, "2");
                        if (AnyKeyStartsWith(values, "3"))
                            treasury.Siedziba = GetValueForKeyStartsWith(values, "3");
                        if (AnyKeyStartsWith(values, "4"))
                            treasury.Regon = GetValueForKeyStartsWith(values, "4");
                        if (AnyKeyStartsWith(values, "5"))
                            treasury.RolaInstytucji = GetValueForKeyStartsWith(values, "5");
                        if (AnyKeyStartsWith(values, "6"))
                            treasury.Krs = GetValueForKeyStartsWith(values, "6");
                        break;
                    }
                // Section III and IV tables lack the share column, so each field sits one column earlier,
                // KRS included.
                case "3.4.2":
                case "4.4.2":
                    {
                        if (AnyKeyStartsWith(values, "1"))
                            treasury.Nazwa = GetValueForKeyStartsWith(values, "1");
                        if (AnyKeyStartsWith(values, "2"))
                            treasury.Siedziba = GetValueForKeyStartsWith(values, "2");
                        if (AnyKeyStartsWith(values, "3"))
                            treasury.Regon = GetValueForKeyStartsWith(values, "3");
                        if (AnyKeyStartsWith(values, "4"))
                            treasury.RolaInstytucji = GetValueForKeyStartsWith(values, "4");
                        if (AnyKeyStartsWith(values, "5"))
                            treasury.Krs = GetValueForKeyStartsWith(values, "5");

                        break;
                    }
                // A table number outside both layouts fails on the first row with ERR2.
                default:
                    throw new Exception("Błąd pobrania informacji o Skarbie Państwa [ERR2]");
            }

            // Dictionary.Add throws ArgumentException when a row key repeats.
            entities.Add(entity.Key, treasury);
        }

        return entities;
    }

    /// <summary>
    /// StartsWith uses prefix matching, so "1" also accepts keys such as "10" or "1. ...".
    /// </summary>
    private static bool AnyKeyStartsWith(Dictionary<string, string> values, string value) =>
        values.Any(v => v.Key.StartsWith(value));

    private static bool AnyKeyStartsWith(Dictionary<string, ListItemValueBase> values, string value) =>
        values.Any(v => v.Key.StartsWith(value));

    /// <summary>
    /// If no key matches, the result is null, from the default pair. With several matches, the
    /// first in the dictionary's enumeration order is taken.
    /// </summary>
    private static string GetValueForKeyStartsWith(Dictionary<string, string> values, string value) =>
        values.FirstOrDefault(v => v.Key.StartsWith(value)).Value;

    private static ListItemValueBase GetValueForKeyStartsWith(Dictionary<string, ListItemValueBase> values, string value) =>
        values.FirstOrDefault(v => v.Key.StartsWith(value)).Value;

    private static ListOfVersionedValues GetValueForKeyStartsWith(Dictionary<string, ListOfVersionedValues> values, string value) =>
        values.FirstOrDefault(v => v.Key.StartsWith(value)).Value;
}
