/*
 * Builds natural person entities from the entries of a parsed register table, keyed by each
 * entry's key. GetEntities reads each entry's latest string values and assigns ImiePierwsze,
 * ImieDrugie, Nazwisko, NazwiskoDrugiCzlon, ImieOjca, ImieMatki and Pesel by key prefix. Tables
 * 2.2.5, 2.4.6 and 2.5.5 place these under prefixes 2 to 8, after a required prefix "1" that holds
 * the part numbers. Tables 3.4.5 and 4.4.5 place them under 1 to 7 without part numbers, and other
 * table numbers throw. GetName composes a display name from the name fields, GetNumber returns
 * Pesel and GetLocation returns null.
 */
using MivoVo.Document.Nkw.NkwInfoObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Document.Nkw.NkwAdpters
{
    public class NkwNaturalPerson : NkwEntity
    {
        public NkwNaturalPerson() : base("Osoba fizyczna")
        {
        }

        public string ImiePierwsze { get; set; }
        public string ImieDrugie { get; set; }
        public string Nazwisko { get; set; }
        public string NazwiskoDrugiCzlon { get; set; }
        public string ImieOjca { get; set; }
        public string ImieMatki { get; set; }
        public string Pesel { get; set; }

        /// <summary>
        /// Joins Nazwisko, NazwiskoDrugiCzlon, ImiePierwsze and ImieDrugie in that order with
        /// single spaces, skipping null or whitespace parts; ImieOjca and ImieMatki are not used.
        /// Example: Nazwisko "X", ImiePierwsze "Y" and ImieDrugie "  " give "X Y", and all-blank
        /// parts give an empty string.
        /// </summary>
        protected override string GetName()
        {
            List<string> elements = new List<string>();

            if (!string.IsNullOrWhiteSpace(Nazwisko))
                elements.Add(Nazwisko);
            if (!string.IsNullOrWhiteSpace(NazwiskoDrugiCzlon))
                elements.Add(NazwiskoDrugiCzlon);
            if (!string.IsNullOrWhiteSpace(ImiePierwsze))
                elements.Add(ImiePierwsze);
            if (!string.IsNullOrWhiteSpace(ImieDrugie))
                elements.Add(ImieDrugie);

            return string.Join(" ", elements);
        }

        protected override string GetNumber()
        {
            return Pesel;
        }

        protected override string GetLocation()
        {
            return null;
        }

        /// <summary>
        /// Returns one entity per entry, so a repeated key makes res.Add throw ArgumentException.
        /// An exception for any entry aborts the whole call, and no partial dictionary is returned.
        /// </summary>
        public static Dictionary<string, NkwNaturalPerson> GetEntities(ListOfObjects<DictionaryOfVersionedValues> listOfObjects, string tableNumber)
        {
            Dictionary<string, NkwNaturalPerson> res = new Dictionary<string, NkwNaturalPerson>();

            foreach (KeyValuePair<string, DictionaryOfVersionedValues> dictionaryOfVersionedValues in listOfObjects.Value)
            {
                Dictionary<string, string> dictionaryOfValues = dictionaryOfVersionedValues.Value.GetLatestValues();

                NkwNaturalPerson item = new NkwNaturalPerson();

                switch (tableNumber)
                {
                    case "2.2.5":
                    case "2.4.6":
                    case "2.5.5":
                        // Prefix "1" must exist in the string view. The part numbers themselves
                        // are then read from the raw Items, cast to ListOfVersionedValues, taking
                        // each entry's Wartosc.
                        if (!AnyKeyStartsWith(dictionaryOfValues, "1"))
                            throw new Exception("Błąd pobrania informacji o osobie fizycznej [ERR1]");

                        item.PartNumbers = ((ListOfVersionedValues)GetValueForKeyStartsWith(dictionaryOfVersionedValues.Value.Items, "1")).Value.Select(v => v.Value.Wartosc).ToList();

                        // Each field stays null when its prefix is missing; the order matches the
                        // other layout, shifted up by one prefix.
                        if (AnyKeyStartsWith(dictionaryOfValues, "2"))
                            item.ImiePierwsze = GetValueForKeyStartsWith(dictionaryOfValues, "2");
                        if (AnyKeyStartsWith(dictionaryOfValues, "3"))
                            item.ImieDrugie = GetValueForKeyStartsWith(dictionaryOfValues, "3");
                        if (AnyKeyStartsWith(dictionaryOfValues, "4"))
                            item.Nazwisko = GetValueForKeyStartsWith(dictionaryOfValues, "4");
                        if (AnyKeyStartsWith(dictionaryOfValues, "5"))
                            item.NazwiskoDrugiCzlon = GetValueForKeyStartsWith(dictionaryOfValues, "5");
                        if (AnyKeyStartsWith(dictionaryOfValues, "6"))
                            item.ImieOjca = GetValueForKeyStartsWith(dictionaryOfValues, "6");
                        if (AnyKeyStartsWith(dictionaryOfValues, "7"))
                            item.ImieMatki = GetValueForKeyStartsWith(dictionaryOfValues, "7");
                        if (AnyKeyStartsWith(dictionaryOfValues, "8"))
                            item.Pesel = GetValueForKeyStartsWith(dictionaryOfValues, "8");
                        break;
                    case "3.4.5":
                    case "4.4.5":
                        // Without the part-number column, every field sits one prefix lower and
                        // PartNumbers is left unset.
                        if (AnyKeyStartsWith(dictionaryOfValues, "1"))
                            item.ImiePierwsze = GetValueForKeyStartsWith(dictionaryOfValues, "1");
                        if (AnyKeyStartsWith(dictionaryOfValues, "2"))
                            item.ImieDrugie = GetValueForKeyStartsWith(dictionaryOfValues, "2");
                        if (AnyKeyStartsWith(dictionaryOfValues, "3"))
                            item.Nazwisko = GetValueForKeyStartsWith(dictionaryOfValues, "3");
                        if (AnyKeyStartsWith(dictionaryOfValues, "4"))
                            item.NazwiskoDrugiCzlon = GetValueForKeyStartsWith(dictionaryOfValues, "4");
                        if (AnyKeyStartsWith(dictionaryOfValues, "5"))
                            item.ImieOjca = GetValueForKeyStartsWith(dictionaryOfValues, "5");
                        if (AnyKeyStartsWith(dictionaryOfValues, "6"))
                            item.ImieMatki = GetValueForKeyStartsWith(dictionaryOfValues, "6");
                        if (AnyKeyStartsWith(dictionaryOfValues, "7"))
                            item.Pesel = GetValueForKeyStartsWith(dictionaryOfValues, "7");
                        break;
                    default:
                        // An unknown table number throws only when the first entry is processed;
                        // an empty listOfObjects returns an empty dictionary instead.
                        throw new Exception($"Błąd pobrania informacji o osobie fizycznej [ERR2]");
                }

                res.Add(dictionaryOfVersionedValues.Key, item);
            }

            return res;
        }

        private static bool AnyKeyStartsWith(Dictionary<string, string> values, string value)
        {
            return values.Any(v => v.Key.StartsWith(value));
        }

        /// <summary>
        /// Matches by prefix, so "1" also matches keys like "10", and the first match in
        /// enumeration order wins. No match yields null, hence the AnyKeyStartsWith guards.
        /// </summary>
        private static string GetValueForKeyStartsWith(Dictionary<string, string> values, string value)
        {
            return values.FirstOrDefault(v => v.Key.StartsWith(value)).Value;
        }

        private static ListItemValueBase GetValueForKeyStartsWith(Dictionary<string, ListItemValueBase> values, string value)
        {
            return values.FirstOrDefault(v => v.Key.StartsWith(value)).Value;
        }
    }
}
