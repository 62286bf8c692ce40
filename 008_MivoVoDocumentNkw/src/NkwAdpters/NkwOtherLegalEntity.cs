/*
 * Turns the rows of an Nkw table about other legal entities into NkwOtherLegalEntity objects keyed
 * by row key. The table number picks one of two column layouts: the Section II layout, with a
 * mandatory list column 1, or the Section III/IV layout, where every field sits one column
 * earlier. Columns are found by key prefix through the private helpers. An unknown table number
 * throws. The name, location and number overrides expose the parsed fields to the NkwEntity base.
 */
using log4net;
using MivoVo.Document.Nkw.NkwInfoObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Document.Nkw.NkwAdpters;

public class NkwOtherLegalEntity : NkwEntity
{
    public string Nazwa { get; set; }

    public string Siedziba { get; set; }

    public string Regon { get; set; }

    public string StanPrzejsciowy { get; set; }

    public string Krs { get; set; }

    public NkwOtherLegalEntity()
        : base("Inna osoba prawna lub jednostka organizacyjna niebędaca osobą prawną")
    { }

    protected override string GetName() => Nazwa;

    /// <summary>
    /// Prefers REGON and falls back to KRS when REGON is null or whitespace. It can return null
    /// when both are missing.
    /// </summary>
    protected override string GetNumber() => string.IsNullOrWhiteSpace(Regon) ? Krs : Regon;

    protected override string GetLocation() => Siedziba;

    /// <summary>
    /// With an empty list, the switch is never reached, so even an unknown table number returns an
    /// empty dictionary instead of throwing.
    /// </summary>
    public static Dictionary<string, NkwOtherLegalEntity> GetEntities(ListOfObjects<DictionaryOfVersionedValues> listOfObjects, string tableNumber)
    {
        var entities = new Dictionary<string, NkwOtherLegalEntity>();

        foreach (var entity in listOfObjects.Value)
        {
            // `values` holds the string form of each column and serves the plain text fields.
            // Column 1 of the Section II layout is read from the raw Items instead, because it
            // holds a list.
            var values = entity.Value.GetLatestValues();

            var otherLegalEntity = new NkwOtherLegalEntity();

            switch (tableNumber)
            {
                case "2.2.4":
                case "2.4.5":
                case "2.5.4":
                    {
                        // In the Section II layout, a row without column 1 is treated as malformed
                        // and aborts the whole call with ERR1.
                        if (!AnyKeyStartsWith(values, "1"))
                            throw new Exception("Błąd pobrania informacji o innej osobie prawnej [ERR1]");

                        // The direct cast throws if column 1 is not a ListOfVersionedValues. Each
                        // element's Wartosc becomes one entry of PartNumbers, in list order.
                        otherLegalEntity.PartNumbers = ((ListOfVersionedValues)GetValueForKeyStartsWith(entity.Value.Items, "1")).Value
                            .Select(v => v.Value.Wartosc).ToList();

                        // Every other column is optional; a missing one leaves its property null.
                        if (AnyKeyStartsWith(values, "2"))
                            otherLegalEntity.Nazwa = GetValueForKeyStartsWith(values, "2");
                        if (AnyKeyStartsWith(values, "3"))
                            otherLegalEntity.Siedziba = GetValueForKeyStartsWith(values, "3");
                        if (AnyKeyStartsWith(values, "4"))
                            otherLegalEntity.Regon = GetValueForKeyStartsWith(values, "4");
                        if (AnyKeyStartsWith(values, "5"))
                            otherLegalEntity.StanPrzejsciowy = GetValueForKeyStartsWith(values, "5");
                        if (AnyKeyStartsWith(values, "6"))
                            otherLegalEntity.Krs = GetValueForKeyStartsWith(values, "6");
                        break;
                    }
                // Sections III and IV have no share column, so fields shift one left and PartNumbers stays
                // unset.
                case "3.4.4":
                case "4.4.4":
                    {
                        if (AnyKeyStartsWith(values, "1"))
                            otherLegalEntity.Nazwa = GetValueForKeyStartsWith(values, "1");
                        if (AnyKeyStartsWith(values, "2"))
                            otherLegalEntity.Siedziba = GetValueForKeyStartsWith(values, "2");
                        if (AnyKeyStartsWith(values, "3"))
                            otherLegalEntity.Regon = GetValueForKeyStartsWith(values, "3");
                        if (AnyKeyStartsWith(values, "4"))
                            otherLegalEntity.StanPrzejsciowy = GetValueForKeyStartsWith(values, "4");
                        if (AnyKeyStartsWith(values, "5"))
                            otherLegalEntity.Krs = GetValueForKeyStartsWith(values, "5");
                        break;
                    }
                // Throws ERR2 on the first row when the table number matches neither layout.
                default:
                    throw new Exception("Błąd pobrania informacji o innej osobie prawnej [ERR2]");
            }

            // Dictionary.Add throws ArgumentException if the same key comes twice.
            entities.Add(entity.Key, otherLegalEntity);
        }

        return entities;
    }

    /// <summary>
    /// A prefix match, so "1" also matches a key such as "10" or "1. ...".
    /// </summary>
    private static bool AnyKeyStartsWith(Dictionary<string, string> values, string value) =>
        values.Any(v => v.Key.StartsWith(value));

    private static bool AnyKeyStartsWith(Dictionary<string, ListItemValueBase> values, string value) =>
        values.Any(v => v.Key.StartsWith(value));

    /// <summary>
    /// If no key matches, FirstOrDefault gives a default pair whose Value is null. Callers avoid
    /// this by testing AnyKeyStartsWith first. If several keys match, the first one in enumeration
    /// order wins.
    /// </summary>
    private static string GetValueForKeyStartsWith(Dictionary<string, string> values, string value) =>
        values.FirstOrDefault(v => v.Key.StartsWith(value)).Value;

    private static ListItemValueBase GetValueForKeyStartsWith(Dictionary<string, ListItemValueBase> values, string value) =>
        values.FirstOrDefault(v => v.Key.StartsWith(value)).Value;

    private static ListOfVersionedValues GetValueForKeyStartsWith(Dictionary<string, ListOfVersionedValues> values, string value) =>
        values.FirstOrDefault(v => v.Key.StartsWith(value)).Value;
}
