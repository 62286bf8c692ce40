/*
 * Copies a parsed land-register print into the DocumentItem held by the helper, using the same
 * tree of sections, tables, objects and attributes as the KRS import. Applications and bases of
 * entries become NkwDocuments. Table classes differ, so AddNkw reads each table's content from its
 * Items property by reflection, and GetNkwObjects dispatches on the runtime type of that value,
 * recursing through GetNkwObject for nested lists. Every value kind is reduced to a triple of
 * entry index, deletion index and text before AddNkwAttribute stores it. Numbering is 1-based in
 * insertion order, and changes are saved only on request.
 */
using MivoVo.Common.Models.Nkw;
using MivoVo.Document.Nkw;
using MivoVo.Document.Nkw.NkwInfoObjects;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace MivoVo.Database
{
    public partial class DatabaseContext
    {
        /// <summary>
        /// Section headings must match exactly; any other heading gives a null section type.
        /// </summary>
        private static readonly Dictionary<string, string> NkwSectionTypes = new Dictionary<string, string>
        {
            { "WYDRUK ZUPEŁNY TREŚCI KSIĘGI WIECZYSTEJ", NkwSectionTypeItem.SECTION_WZTKW },
            { "OZNACZENIE KSIĘGI WIECZYSTEJ", NkwSectionTypeItem.SECTION_OKW },
            { "DZIAŁ I-O - OZNACZENIE NIERUCHOMOŚCI", NkwSectionTypeItem.SECTION_DZIAL_I_O },
            { "DZIAŁ I-SP - SPIS PRAW ZWIĄZANYCH Z WŁASNOŚCIĄ", NkwSectionTypeItem.SECTION_DZIAL_I_SP },
            { "DZIAŁ II - WŁASNOŚĆ", NkwSectionTypeItem.SECTION_DZIAL_II },
            { "DZIAŁ III - PRAWA, ROSZCZENIA I OGRANICZENIA", NkwSectionTypeItem.SECTION_DZIAL_III },
            { "DZIAŁ IV - HIPOTEKA", NkwSectionTypeItem.SECTION_DZIAL_IV },
            { "WNIOSKI I PODSTAWY WPISÓW W KSIĘDZE WIECZYSTEJ", NkwSectionTypeItem.SECTION_WIPWWKW }
        };

        /// <summary>
        /// Typ atrybutu to jego etykieta; te krótsze etykiety wydruku dostają pełniejszy typ.
        /// </summary>
        private static readonly Dictionary<string, string> NkwAttributeTypeLabels = new Dictionary<string, string>
        {
            { "Nazwa", NkwAttributeTypeItem.ATTRIBUTE_NAZWA_PODMIOTU },
            { "Siedziba", NkwAttributeTypeItem.ATTRIBUTE_SIEDZIBA_PODMIOTU },
            { "Nazwisko", NkwAttributeTypeItem.ATTRIBUTE_NAZWISKO_PIERWSZY_CZLON_NAZWISKA_ZLOZONEGO },
            { "Drugi człon nazwiska", NkwAttributeTypeItem.ATTRIBUTE_DRUGI_CZLON_NAZWISKA_ZLOZONEGO },
            { "Numer KRS", NkwAttributeTypeItem.ATTRIBUTE_KRS },
            { "Waluta", NkwAttributeTypeItem.ATTRIBUTE_WALUTA_SUMY },
            { "Numer hipoteki", NkwAttributeTypeItem.ATTRIBUTE_NUMER_HIPOTEKI_ROSZCZENIA },
            { "Rodzaj hipoteki", NkwAttributeTypeItem.ATTRIBUTE_RODZAJ_HIPOTEKI_ROSZCZENIA }
        };

        /// <summary>
        /// Rozdział dostaje typ według nagłówka, tabela numer rubryki ("Podrubryka 2.2.1" to 2.2.1,
        /// zestawienia to ZRPW i ZRDW); wnioski i podstawy wpisów trafiają do dokumentów KW.
        /// </summary>
        public void AddNkw(DocumentItemHelper helper, NkwDocument nkwDocument, bool saveChanges)
        {
            // Both lists are replaced, so a repeated call rebuilds the land-register data for the
            // item.
            var documentItem = helper.DocumentItem;
            documentItem.NkwSections = new List<NkwSectionItem>();
            documentItem.NkwDocuments = new List<NkwDocumentItem>();

            foreach (var documentInfo in nkwDocument.Documents.Values)
            {
                // Only the first metadata entry is used. With none, the title, date, location,
                // signature and author stay null.
                var metadata = documentInfo.DocumentMetadata?.FirstOrDefault();
                // An index such as " 12." is trimmed and stripped of trailing dots to give 12.
                // Anything still non-numeric makes int.Parse throw.
                documentItem.NkwDocuments.Add(new NkwDocumentItem
                {
                    Index = int.Parse(documentInfo.Index.Trim().TrimEnd('.')),
                    NumberWniosku = documentInfo.Number,
                    DocumentType = documentInfo.DocumentType,
                    Title = metadata?.Title,
                    Date = metadata?.Date,
                    Location = metadata?.Location,
                    Signature = metadata?.Signature,
                    Author = metadata?.Author
                });
            }

            foreach (var section in nkwDocument.Sections.Values)
            {
                // Sections are numbered from 1 in the order the parsed dictionary yields them.
                var sectionItem = new NkwSectionItem
                {
                    Title = section.SectionName,
                    NumberInDocument = documentItem.NkwSections.Count + 1,
                    NkwSectionType = NkwSectionTypes.ContainsKey(section.SectionName) ? NkwSectionTypes[section.SectionName] : null,
                    NkwTables = new List<NkwTableItem>()
                };
                documentItem.NkwSections.Add(sectionItem);

                foreach (var tableInfo in section.NkwTableInfos)
                {
                    // Summary tables are typed by their class. Other tables are typed by their
                    // number with a leading "Rubryka " or "Podrubryka " removed, so "Podrubryka
                    // 2.2.1" gives "2.2.1"; a number in another form is kept whole.
                    var tableItem = new NkwTableItem
                    {
                        Title = tableInfo.Title,
                        Number = tableInfo.Number,
                        NumberInSection = sectionItem.NkwTables.Count + 1,
                        NkwTableType = tableInfo is NkwTable_ZRPW_Info ? NkwTableTypeItem.TABLE_ZRPW : tableInfo is NkwTable_ZRDW_Info ? NkwTableTypeItem.TABLE_ZRDW : Regex.Replace(tableInfo.Number, @"^(Pod)?[Rr]ubryka\s+", ""),
                        NkwObjects = new List<NkwObjectItem>()
                    };
                    sectionItem.NkwTables.Add(tableItem);

                    // Każda klasa rubryki trzyma treść we właściwości Items.
                    var items = tableInfo.GetType().GetProperty("Items")?.GetValue(tableInfo);
                    // A table class without Items, or whose Items is of a kind GetNkwObjects does
                    // not handle, yields no objects, and the table stays empty.
                    foreach (var nkwObject in GetNkwObjects(items))
                    {
                        nkwObject.NumberInParent = tableItem.NkwObjects.Count + 1;
                        tableItem.NkwObjects.Add(nkwObject);
                    }
                }
            }

            if (saveChanges)
                SaveChanges();
        }

        /// <summary>
        /// A single value dictionary gives one object with a null number, and a list of objects
        /// gives one object per key. For lists of plain value dictionaries, each dictionary is
        /// wrapped under an empty key. That sends it to the DictionaryOfValues branch of
        /// GetNkwObject, where the key is not used.
        /// </summary>
        private static IEnumerable<NkwObjectItem> GetNkwObjects(object items)
        {
            switch (items)
            {
                case DictionaryOfVersionedValues values: return new[] { GetNkwObject(null, values.Items) };
                case Dictionary<string, ListItemValueBase> values: return new[] { GetNkwObject(null, values) };
                case ListOfObjects<DictionaryOfVersionedValues> objects: return objects.Value.Select(o => GetNkwObject(o.Key, o.Value.Items));
                case ListOfObjects<DictionaryOfValues> objects: return objects.Value.Select(o => GetNkwObject(o.Key, new Dictionary<string, ListItemValueBase> { { "", o.Value } }));
            }
            return new NkwObjectItem[0];
        }

        private static NkwObjectItem GetNkwObject(string number, Dictionary<string, ListItemValueBase> values)
        {
            var nkwObject = new NkwObjectItem { Number = number, NkwAttributes = new List<NkwAttributeItem>() };
            // Value kinds not listed below are skipped and produce no attribute.
            foreach (var value in values)
            {
                switch (value.Value)
                {
                    case ListOfVersionedValues versionedValues:
                        AddNkwAttribute(nkwObject, value.Key, versionedValues.Value.Values.Select(v => new[] { v.IndeksWpisu, v.IndeksWykreslenia, v.Wartosc }));
                        break;
                    case ListOfSimpleVersionedValues simpleValues:
                        // Simple versioned values carry only a change index, which is stored as
                        // the entry index with no deletion index.
                        AddNkwAttribute(nkwObject, value.Key, simpleValues.Value.Values.Select(v => new[] { v.IndeksZmiany, null, v.Wartosc }));
                        break;
                    case StringValue stringValue:
                        AddNkwAttribute(nkwObject, value.Key, new[] { new[] { null, null, stringValue.Wartosc } });
                        break;
                    // A dictionary of plain values is flattened: each inner key becomes its own
                    // attribute on this object, and the outer key is dropped.
                    case DictionaryOfValues stringValues:
                        foreach (var stringValue in stringValues.Value)
                            AddNkwAttribute(nkwObject, stringValue.Key, new[] { new[] { null, null, stringValue.Value.Wartosc } });
                        break;
                    case ListOfObjects<DictionaryOfVersionedValues> _:
                    case ListOfObjects<DictionaryOfValues> _:
                        // Nested lists get an attribute with no values, whose child objects are
                        // numbered 1, 2, 3 from the Count read before each Add.
                        var attribute = AddNkwAttribute(nkwObject, value.Key, new string[0][]);
                        foreach (var subObject in GetNkwObjects(value.Value))
                        {
                            subObject.NumberInParent = attribute.NkwObjects.Count + 1;
                            attribute.NkwObjects.Add(subObject);
                        }
                        break;
                }
            }
            return nkwObject;
        }

        /// <summary>
        /// Etykieta "1. Numer księgi" daje nazwę i typ "Numer księgi" oraz numer 1; wartość to
        /// trójka (indeks wpisu, indeks wykreślenia, treść).
        /// </summary>
        private static NkwAttributeItem AddNkwAttribute(NkwObjectItem nkwObject, string label, IEnumerable<string[]> values)
        {
            // Matches an optional number, an optional dot, an optional single capital letter with
            // a colon, then the name. "1. Numer księgi" gives number 1 and name "Numer księgi",
            // and a letter prefix is captured in group 2 and left out of the name.
            var match = Regex.Match(label ?? "", @"^\s*(\d+)?\.?\s*([A-Z]:\s*)?(.*)$");
            var name = match.Groups[3].Value.Trim();
            // Pole podrzędne "B: nazwa sądu" ma nazwę "Nazwa sądu".
            if (match.Groups[2].Success && name.Length > 0)
                name = char.ToUpper(name[0]) + name.Substring(1);
            // Labels with a letter prefix keep their name as the type. Other names are mapped
            // through NkwAttributeTypeLabels on an exact match, so "2. Nazwa" gets
            // ATTRIBUTE_NAZWA_PODMIOTU. A digit run too large for int makes int.Parse throw.
            var attribute = new NkwAttributeItem
            {
                Name = name,
                FullName = label,
                Number = match.Groups[1].Success ? int.Parse(match.Groups[1].Value) : (int?)null,
                NumberInObject = nkwObject.NkwAttributes.Count + 1,
                NkwAttributeType = !match.Groups[2].Success && NkwAttributeTypeLabels.ContainsKey(name) ? NkwAttributeTypeLabels[name] : name,
                NkwObjects = new List<NkwObjectItem>(),
                NkwAttributeValues = new List<NkwAttributeValueItem>()
            };
            // Positions 0, 1 and 2 of each triple are the entry index, deletion index and text.
            // Version and NumberInAttribute are equal and run from 1.
            foreach (var value in values)
            {
                attribute.NkwAttributeValues.Add(new NkwAttributeValueItem
                {
                    Version = attribute.NkwAttributeValues.Count + 1,
                    From = value[0],
                    To = value[1],
                    Value = value[2],
                    NumberInAttribute = attribute.NkwAttributeValues.Count + 1
                });
            }
            // NumberInObject was read before this Add, so attributes are numbered in the order
            // they are added.
            nkwObject.NkwAttributes.Add(attribute);
            return attribute;
        }
    }
}
