/*
 * Copies a parsed KRS excerpt into the DocumentItem held by the helper. Its entry list becomes
 * KrsDocuments, and its sections become a tree of sections, tables, objects and attributes with
 * versioned values, where an attribute can hold child objects of its own. AddKrs walks sections
 * and tables, and GetKrsObjects picks how a table's content turns into objects by the table's
 * runtime class. Each object is filled through AddKrsAttribute, and AddKrs then passes every
 * top-level object to SetKrsEntity, which derives name and register numbers for it and its
 * children. Every level is numbered from 1 by reading the list's count before adding, and changes
 * are saved only when the caller asks.
 */
using MivoVo.Common.Models.Krs;
using MivoVo.Document.Krs;
using MivoVo.Document.Krs.KrsInfoObjects;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace MivoVo.Database
{
    public partial class DatabaseContext
    {
        /// <summary>
        /// Maps a section name, matched exactly, to its section type; any other name leaves the
        /// section's type null.
        /// </summary>
        private static readonly Dictionary<string, string> KrsSectionTypes = new Dictionary<string, string>
        {
            { "KRAJOWY REJESTR SĄDOWY", KrsSectionTypeItem.SECTION_KRS },
            { "Dział 1", KrsSectionTypeItem.SECTION_D1 },
            { "Dział 2", KrsSectionTypeItem.SECTION_D2 },
            { "Dział 3", KrsSectionTypeItem.SECTION_D3 },
            { "Dział 4", KrsSectionTypeItem.SECTION_D4 },
            { "Dział 5", KrsSectionTypeItem.SECTION_D5 },
            { "Dział 6", KrsSectionTypeItem.SECTION_D6 }
        };

        /// <summary>
        /// Etykiety odpisu, które nie są równe typowi atrybutu, rozpoznawane po początku.
        /// </summary>
        private static readonly Dictionary<string, string> KrsAttributeTypePrefixes = new Dictionary<string, string>
        {
            { "Nazwa organu", KrsAttributeTypeItem.ATTRIBUTE_NAZWA_ORGANU },
            { "Nazwisko", KrsAttributeTypeItem.ATTRIBUTE_NAZWISKO },
            { "Funkcja", KrsAttributeTypeItem.ATTRIBUTE_FUNKCJA },
            { "Firma, pod którą", KrsAttributeTypeItem.ATTRIBUTE_NAZWA }
        };

        /// <summary>
        /// Values of the public fields of KrsAttributeTypeItem, read by reflection once.
        /// AddKrsAttribute checks a label's short name against this set to decide whether that name
        /// already is a type.
        /// </summary>
        private static readonly string[] KrsAttributeTypes = typeof(KrsAttributeTypeItem).GetFields().Select(f => f.GetValue(null) as string).ToArray();

        /// <summary>
        /// Rozdział dostaje typ według nazwy ("Dział 1" to D1), tabela typ "dział.rubryka"
        /// ("Dział 2", "Rubryka 1" to 2.1); wpisy z listy wpisów trafiają do dokumentów KRS.
        /// </summary>
        public void AddKrs(DocumentItemHelper helper, KrsDocument krsDocument, bool saveChanges)
        {
            // Both lists are replaced with new ones, so calling this again on the same item
            // rebuilds its KRS data instead of adding to the old lists.
            var documentItem = helper.DocumentItem;
            documentItem.KrsSections = new List<KrsSectionItem>();
            documentItem.KrsDocuments = new List<KrsDocumentItem>();

            foreach (var documentInfo in krsDocument.Documents.DocumentInfos.Values)
            {
                // int.Parse makes a non-numeric entry index throw. A missing description becomes
                // "Wpis nr" plus the index, and a missing date stays null; otherwise the date is
                // stored as yyyy-MM-dd text.
                documentItem.KrsDocuments.Add(new KrsDocumentItem
                {
                    Index = int.Parse(documentInfo.Index),
                    Title = documentInfo.Description ?? $"Wpis nr {documentInfo.Index}",
                    Date = documentInfo.Date?.ToString("yyyy-MM-dd"),
                    Signature = documentInfo.DocumentId,
                    Author = documentInfo.CourtInformation
                });
            }

            foreach (var section in krsDocument.Sections.Values)
            {
                // NumberInDocument is read before the Add below, so sections get 1, 2, 3 in the
                // order the parsed dictionary yields them.
                var sectionItem = new KrsSectionItem
                {
                    Title = section.SectionName,
                    NumberInDocument = documentItem.KrsSections.Count + 1,
                    KrsSectionType = KrsSectionTypes.ContainsKey(section.SectionName) ? KrsSectionTypes[section.SectionName] : null,
                    KrsTables = new List<KrsTableItem>()
                };
                documentItem.KrsSections.Add(sectionItem);

                // "Dział " is six characters, so "Dział 4" gives "4". Sections not named that way,
                // such as the register header, give "0".
                var sectionNumber = section.SectionName.StartsWith("Dział ") ? section.SectionName.Substring(6) : "0";
                // A section whose table list is null is treated as having no tables.
                foreach (var tableInfo in section.KrsTableInfos ?? new List<KrsTableInfoBase>())
                {
                    // Tables of class KrsTable_0_1_Info are skipped entirely and get no table
                    // item.
                    if (tableInfo is KrsTable_0_1_Info)
                        continue;
                    // Example: section "Dział 2" with table "Rubryka 3" gives type "2.3". A table
                    // number without "Rubryka " is appended unchanged.
                    var tableType = sectionNumber + "." + tableInfo.TableNumber.Replace("Rubryka ", "");
                    var tableItem = new KrsTableItem
                    {
                        Title = tableInfo.TableTitle,
                        Number = tableInfo.TableNumber,
                        NumberInSection = sectionItem.KrsTables.Count + 1,
                        KrsTableType = tableType,
                        KrsObjects = new List<KrsObjectItem>()
                    };
                    sectionItem.KrsTables.Add(tableItem);

                    foreach (var krsObject in GetKrsObjects(tableInfo))
                    {
                        // Objects are numbered 1, 2, 3 within the table in the order GetKrsObjects
                        // yields them.
                        krsObject.NumberInParent = tableItem.KrsObjects.Count + 1;
                        // Only objects in the table whose type equals TABLE_5_1 get the bankruptcy
                        // flag.
                        krsObject.Bankruptcy = tableType == KrsTableTypeItem.TABLE_5_1;
                        // SetKrsEntity runs first, so the document number below fills KRS only
                        // when no KRS attribute value gave one.
                        SetKrsEntity(krsObject);
                        // Podmiot z Działu 1 Rubryki 1 ma numer KRS odpisu.
                        if (tableType == KrsTableTypeItem.TABLE_1_1)
                            krsObject.KRS = krsObject.KRS ?? krsDocument.DocumentNumber;
                        tableItem.KrsObjects.Add(krsObject);
                    }
                }
            }

            // With saveChanges false, the built tree is left unsaved for the caller to persist.
            if (saveChanges)
                SaveChanges();
        }

        /// <summary>
        /// Chooses the object shape by the table's runtime class. Single-record tables give one
        /// object with a null number, and list tables give one object per keyed entry. Tables 2.1
        /// and 2.2 give organ objects with their members, and 6.1 gives both kinds. Any other class
        /// gives no objects, so its table stays empty.
        /// </summary>
        private static IEnumerable<KrsObjectItem> GetKrsObjects(KrsTableInfoBase tableInfo)
        {
            switch (tableInfo)
            {
                case KrsTable_1_1_Info t: return new[] { GetKrsObject(null, t.Items) };
                case KrsTable_1_2_Info t: return new[] { GetKrsObject(null, t.Items) };
                case KrsTable_1_8_Info t: return new[] { GetKrsObject(null, t.Items) };
                case KrsTable_6_2_Info t: return new[] { GetKrsObject(null, t.Items) };
                case KrsTable_1_3_Info t: return GetKrsObjects(t.Items);
                case KrsTable_1_7_Info t: return GetKrsObjects(t.Items);
                case KrsTable_2_3_Info t: return GetKrsObjects(t.Items);
                case KrsTable_4_1_Info t: return GetKrsObjects(t.Items);
                case KrsTable_5_1_Info t: return GetKrsObjects(t.Items);
                case KrsTable_1_4_Info t: return GetKrsObjects(t.Items);
                case KrsTable_3_1_Info t: return GetKrsObjects(t.Items);
                case KrsTable_2_1_Info t: return GetKrsBodies(t.InfoItems, t.Items);
                case KrsTable_2_2_Info t: return GetKrsBodies(t.InfoItems, t.Items);
                case KrsTable_6_1_Info t:
                    // Info items come first, each an object numbered by its key, followed by the
                    // objects from every Items entry. The sequence is lazy and is built while
                    // AddKrs enumerates it.
                    return t.InfoItems.Select(i => GetKrsObject(i.Key, i.Value.Select(a => (ListItemValueBase)a.Value)))
                        .Concat(t.Items.SelectMany(i => GetKrsObjects(i.Value)));
            }
            return new KrsObjectItem[0];
        }

        private static IEnumerable<KrsObjectItem> GetKrsObjects(ListOfObjects<DictionaryOfVersionedValues> items)
        {
            // Each entry's key becomes the object's Number, and its value supplies the attributes.
            return items.Value.Select(o => GetKrsObject(o.Key, o.Value));
        }

        private static IEnumerable<KrsObjectItem> GetKrsObjects(Dictionary<string, Dictionary<string, VersionedValue>> items)
        {
            // Each outer key gives one object, and each inner entry gives one attribute with
            // exactly one value, labelled by the inner key.
            foreach (var item in items)
            {
                var krsObject = NewKrsObject(item.Key);
                foreach (var value in item.Value)
                    AddKrsAttribute(krsObject, value.Key, new[] { value.Value });
                yield return krsObject;
            }
        }

        /// <summary>
        /// Organ (nazwa, sposób reprezentacji) z osobami jako obiektami podrzędnymi atrybutu
        /// "Dane osób wchodzących w skład organu".
        /// </summary>
        private static IEnumerable<KrsObjectItem> GetKrsBodies(Dictionary<string, DictionaryOfVersionedValues> infoItems, Dictionary<string, List<DictionaryOfVersionedValues>> items)
        {
            // Yields one object per info entry, and its members are looked up under the same key.
            // An organ with no members list has no members attribute at all.
            foreach (var info in infoItems)
            {
                var krsObject = GetKrsObject(info.Key, info.Value);
                if (items.ContainsKey(info.Key))
                {
                    // The members attribute carries no values, only child objects.
                    var attribute = AddKrsAttribute(krsObject, KrsAttributeTypeItem.ATTRIBUTE_DANE_OSOB_WCHODZACYCH_W_SKLAD_ORGANU, new VersionedValue[0]);
                    foreach (var person in items[info.Key])
                    {
                        // Count + 1 is read twice before the Add, so Number "1" pairs with
                        // NumberInParent 1 for the first member, and "2" with 2 for the second.
                        var subObject = GetKrsObject((attribute.KrsObjects.Count + 1).ToString(CultureInfo.InvariantCulture), person);
                        subObject.NumberInParent = attribute.KrsObjects.Count + 1;
                        attribute.KrsObjects.Add(subObject);
                    }
                }
                yield return krsObject;
            }
        }

        private static KrsObjectItem GetKrsObject(string number, DictionaryOfVersionedValues values)
        {
            return GetKrsObject(number, values.Items.Values);
        }

        /// <summary>
        /// A list of versioned values becomes an attribute labelled by its AttributeName. A nested
        /// list of objects becomes an attribute with a null label and no values, holding those
        /// objects as children. Values of any other kind are dropped.
        /// </summary>
        private static KrsObjectItem GetKrsObject(string number, IEnumerable<ListItemValueBase> values)
        {
            var krsObject = NewKrsObject(number);
            foreach (var value in values)
            {
                if (value is ListOfVersionedValues versionedValues)
                    AddKrsAttribute(krsObject, versionedValues.AttributeName, versionedValues.Value);
                else if (value is ListOfObjects<DictionaryOfVersionedValues> objects)
                {
                    var attribute = AddKrsAttribute(krsObject, null, new VersionedValue[0]);
                    foreach (var subObject in GetKrsObjects(objects))
                    {
                        subObject.NumberInParent = attribute.KrsObjects.Count + 1;
                        attribute.KrsObjects.Add(subObject);
                    }
                }
            }
            return krsObject;
        }

        /// <summary>
        /// Dane podmiotu z ostatnich wartości atrybutów: nazwa jak w KrsEntityInfo (nazwa, nazwisko,
        /// imiona), numery bez wypełniaczy "******" i "------"; "PESEL/REGON" rozdziela długość,
        /// "REGON/NIP" opisy w wartości.
        /// </summary>
        private static void SetKrsEntity(KrsObjectItem krsObject)
        {
            // Returns the trimmed last value of the attribute of the given type. A missing
            // attribute or value, empty text, or filler made only of '*' and '-' gives null, so
            // "******" is null while "123-45" is kept.
            string last(string type)
            {
                var value = krsObject.GetKrsAttribute(type)?.GetLastKrsAttributeValue()?.Value?.Trim();
                return string.IsNullOrEmpty(value) || value.Trim('*', '-').Length == 0 ? null : value;
            }
            string number(string text, string name)
            {
                // Captures the digits after the name, an optional colon and spaces. For "REGON:
                // 123456789, NIP: 1234567890", "REGON" gives 123456789 and "NIP" gives 1234567890;
                // null text or no match gives null.
                var match = Regex.Match(text ?? "", name + @":?\s*(\d+)");
                return match.Success ? match.Groups[1].Value : null;
            }

            // Non-null parts are joined with single spaces in this order, so an object with
            // surname S and given names G is named "S G". When all four are missing the join is
            // empty, and EntityName becomes null.
            var entityName = string.Join(" ", new[] { KrsAttributeTypeItem.ATTRIBUTE_NAZWA, KrsAttributeTypeItem.ATTRIBUTE_NAZWA_PODMIOTU, KrsAttributeTypeItem.ATTRIBUTE_NAZWISKO, KrsAttributeTypeItem.ATTRIBUTE_IMIONA }.Select(last).Where(v => v != null));
            var peselRegon = last(KrsAttributeTypeItem.ATTRIBUTE_PESEL_REGON);
            var regonNip = last(KrsAttributeTypeItem.ATTRIBUTE_REGON_NIP);
            krsObject.EntityName = entityName.Length == 0 ? null : entityName;
            krsObject.KRS = last(KrsAttributeTypeItem.ATTRIBUTE_KRS);
            // A PESEL/REGON value is told apart by length: 11 characters count as PESEL, any other
            // length as REGON. Dedicated PESEL and REGON attributes take precedence, and REGON
            // falls back last to the number found in REGON/NIP.
            krsObject.PESEL = last(KrsAttributeTypeItem.ATTRIBUTE_PESEL) ?? (peselRegon?.Length == 11 ? peselRegon : null);
            krsObject.REGON = last(KrsAttributeTypeItem.ATTRIBUTE_REGON) ?? (peselRegon?.Length != 11 ? peselRegon : null) ?? number(regonNip, "REGON");
            krsObject.NIP = last(KrsAttributeTypeItem.ATTRIBUTE_NIP) ?? number(regonNip, "NIP");
            krsObject.LegalForm = last(KrsAttributeTypeItem.ATTRIBUTE_OZNACZENIE_FORMY_PRAWNEJ);
            // Child objects held under any attribute get the same derivation, recursively down the
            // tree.
            foreach (var subObject in krsObject.KrsAttributes.SelectMany(a => a.KrsObjects))
                SetKrsEntity(subObject);
        }

        private static KrsObjectItem NewKrsObject(string number)
        {
            // NumberInParent is left for the caller to set.
            return new KrsObjectItem { Number = number, KrsAttributes = new List<KrsAttributeItem>() };
        }

        /// <summary>
        /// Etykieta "3.Numer PESEL/REGON" daje nazwę "Numer PESEL/REGON", numer 3 i typ "PESEL/REGON";
        /// etykieta bez znanego typu jest swoim typem.
        /// </summary>
        private static KrsAttributeItem AddKrsAttribute(KrsObjectItem krsObject, string label, IEnumerable<VersionedValue> values)
        {
            // Matches optional leading digits, an optional dot, then the rest. "3.Numer
            // PESEL/REGON" gives number 3 and name "Numer PESEL/REGON", and a null label gives an
            // empty name.
            var match = Regex.Match(label ?? "", @"^\s*(\d+)?\.?\s*(.*)$");
            var name = match.Groups[2].Value.Trim();
            // The "Numer " prefix is dropped only for the type lookup; Name keeps it.
            var shortName = name.StartsWith("Numer ") ? name.Substring(6) : name;
            // The type is the short name when it is a known type, otherwise the value of a
            // KrsAttributeTypePrefixes key that the name starts with, otherwise the name itself. A
            // digit run too large for int makes int.Parse throw.
            var attribute = new KrsAttributeItem
            {
                Name = name,
                FullName = label,
                Number = match.Groups[1].Success ? int.Parse(match.Groups[1].Value) : (int?)null,
                NumberInObject = krsObject.KrsAttributes.Count + 1,
                KrsAttributeType = KrsAttributeTypes.Contains(shortName) ? shortName : KrsAttributeTypePrefixes.Where(p => name.StartsWith(p.Key)).Select(p => p.Value).FirstOrDefault() ?? name,
                KrsObjects = new List<KrsObjectItem>(),
                KrsAttributeValues = new List<KrsAttributeValueItem>()
            };
            // Version and NumberInAttribute both read the count before the Add, so they are equal
            // and run 1, 2, 3. From and To keep the entry and deletion indexes as given.
            foreach (var value in values)
            {
                attribute.KrsAttributeValues.Add(new KrsAttributeValueItem
                {
                    Version = attribute.KrsAttributeValues.Count + 1,
                    From = value.IndeksWpisu,
                    To = value.IndeksWykreslenia,
                    Value = value.Wartosc,
                    NumberInAttribute = attribute.KrsAttributeValues.Count + 1
                });
            }
            // NumberInObject was read before this Add, so attributes run 1, 2, 3 in the order they
            // are added.
            krsObject.KrsAttributes.Add(attribute);
            return attribute;
        }
    }
}
