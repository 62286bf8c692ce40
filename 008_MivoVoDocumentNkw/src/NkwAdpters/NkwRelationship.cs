/*
 * Builds relationship objects that link register entities to numbered parts or to entries, from
 * versioned key/value data whose items carry comma-separated registration and cancellation
 * document ids. GetRelationshipsByPartNumber reads two versioned lists per part item, the part
 * numbers and the part values. It cleans each list's ids, walks a timeline of ids to pair the
 * number and value in force together, merges repeated pairs, and creates one relationship per pair
 * with the entities that list that part number. GetRelationshipsByEntry reads one type and one
 * text and creates one relationship per entry number, attaching every supplied entity. Both key
 * their results by a source key or number plus a 1-based counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MivoVo.Common;
using MivoVo.Document.Nkw.NkwInfoObjects;

namespace MivoVo.Document.Nkw.NkwAdpters
{
    /// <summary>
    /// Subclasses are created either through Activator.CreateInstance, which needs a public
    /// parameterless constructor on T, or through the factory passed to GetRelationshipsByEntry.
    /// </summary>
    public abstract class NkwRelationship
    {
        /// <summary>
        /// The reference is readonly, but the list is filled after construction by the static
        /// builders.
        /// </summary>
        public readonly List<NkwEntity> Entities;
        public readonly string RelationshipType;

        public string PartNumber { get; set; }

        public string PartValue { get; set; }

        public string UnionType { get; set; }

        public string PartValueNumber { get; set; }

        /// <summary>
        /// Starts as an empty list, but the builders replace it with the parsed document numbers of
        /// the source value, which is null when that value had no ids.
        /// </summary>
        public List<string> RegistrationDocuments { get; set; }

        public List<string> CancelationDocuments { get; set; }

        protected NkwRelationship(string relationshipType)
        {
            RelationshipType = relationshipType;
            Entities = new List<NkwEntity>();
            RegistrationDocuments = new List<string>();
            CancelationDocuments = new List<string>();
        }

        #region Metody statyczne

        /// <summary>
        ///     Zwraca w słowniku relacje w postaci: [numer relacji, obiekt relacji]
        /// </summary>
        public static Dictionary<string, NkwRelationship> GetRelationshipsByPartNumber<T>(
            ListOfObjects<DictionaryOfVersionedValues> partItems, Dictionary<string, NkwTreasury> treasuries,
            Dictionary<string, NkwLocalGovernmentUnit> localGovernmentUnits,
            Dictionary<string, NkwOtherLegalEntity> otherLegalEntities, Dictionary<string, NkwNaturalPerson> naturalPersons)
        {
            var result = new Dictionary<string, NkwRelationship>();

            foreach (var partItem in partItems.Value)
            {
                // Keys are matched by prefix, so "1" also matches a key such as "10", and the
                // first match in enumeration order is used; a missing key and a value of the wrong
                // type raise different error codes.
                if (!AnyKeyStartsWith(partItem.Value.Items, "1")) throw new Exception("Błąd pobrania informacji o własności [ERR1]");
                if (!(GetValueForKeyStartsWith(partItem.Value.Items, "1") is ListOfVersionedValues partNumbersList))
                    throw new Exception("Błąd pobrania informacji o własności [ERR2]");

                if (!AnyKeyStartsWith(partItem.Value.Items, "2")) throw new Exception("Błąd pobrania informacji o własności [ERR3]");
                if (!(GetValueForKeyStartsWith(partItem.Value.Items, "2") is ListOfVersionedValues partValuesList))
                    throw new Exception("Błąd pobrania informacji o własności [ERR4]");

                // Each row is [combined ids, number version, value version]; simplifying merges
                // adjacent rows whose number and value both repeat, so unchanged restatements
                // yield one relationship.
                var partInfos = GetPartInfos(partNumbersList.Value, partValuesList.Value);
                partInfos = SimplifyPartInfos(partInfos);

                var partIndex = 0;
                // UnionType comes from these latest values, so every relationship built from the
                // same part item gets the same one.
                var latestValues = partItem.Value.GetLatestValues();

                foreach (var partInfo in partInfos)
                {
                    partIndex++;
                    // T has no constraint; if it does not derive from NkwRelationship, "as" yields
                    // null and the next line throws NullReferenceException.
                    var relationship = Activator.CreateInstance(typeof(T)) as NkwRelationship;

                    relationship.PartNumber = partInfo[1].Wartosc;
                    relationship.PartValue = partInfo[2].Wartosc;
                    if (AnyKeyStartsWith(latestValues, "3"))
                        relationship.UnionType = GetValueForKeyStartsWith(latestValues, "3");

                    // An entity is attached when its PartNumbers contains this exact part-number
                    // text; the four dictionaries are searched in turn.
                    relationship.Entities.AddRange(
                        treasuries.Where(t => t.Value.PartNumbers.Contains(relationship.PartNumber)).Select(t => t.Value));
                    relationship.Entities.AddRange(localGovernmentUnits
                        .Where(t => t.Value.PartNumbers.Contains(relationship.PartNumber)).Select(t => t.Value));
                    relationship.Entities.AddRange(otherLegalEntities
                        .Where(t => t.Value.PartNumbers.Contains(relationship.PartNumber)).Select(t => t.Value));
                    relationship.Entities.AddRange(naturalPersons
                        .Where(t => t.Value.PartNumbers.Contains(relationship.PartNumber)).Select(t => t.Value));


                    relationship.RegistrationDocuments = GetListOfDocumentNumbers(partInfo[0].IndeksWpisu);
                    relationship.CancelationDocuments = GetListOfDocumentNumbers(partInfo[0].IndeksWykreslenia);


                    // A part with no matching entity is still returned; only a warning is raised.
                    if (relationship.Entities.Count < 1)
                    {
                        Warnings.Instance.Notify(new Warning($"Nie zidentyfikowano podmiotu określonego numerem udziału w prawie '{relationship.PartNumber}'"));
                    }

                    // Key is the part item's key plus the 1-based row position after
                    // simplification, e.g. item "2" with two rows gives "2.1" and "2.2"; Add
                    // throws on a repeated key.
                    result.Add($"{partItem.Key}.{partIndex}", relationship);
                }
            }

            return result;
        }


        public static Dictionary<string, NkwRelationship> GetRelationshipsByMorgtage(DictionaryOfVersionedValues mortgageNumber,
            DictionaryOfVersionedValues mortgageInfo, Dictionary<string, NkwTreasury> treasuries,
            Dictionary<string, NkwLocalGovernmentUnit> localGovernmentUnits,
            Dictionary<string, NkwOtherLegalEntity> otherLegalEntities, Dictionary<string, NkwNaturalPerson> naturalPersons)
        {
            // Creates an NkwMortgage for each entry number, passing the entry's type string to its
            // constructor.
            return GetRelationshipsByEntry(mortgageNumber, mortgageInfo, treasuries, localGovernmentUnits, otherLegalEntities, naturalPersons,
                type => new NkwMortgage(type), "Błąd pobrania informacji o hipotece");
        }

        /// <summary>
        ///     Wspólne dla hipotek (Rubryka 4.2) i praw, roszczeń i ograniczeń (Rubryka 3.2): każda tabela wpisu
        ///     otwiera nową grupę, a kolejne tabele dołączają do niej aż do następnego wpisu; tabele z skippedNumbers
        ///     są pomijane, a tabele przed pierwszym wpisem odrzucane.
        /// </summary>
        protected static List<List<NkwTableInfoBase>> GroupTableInfosByEntry(NkwSection section, string entryNumber, params string[] skippedNumbers)
        {
            List<List<NkwTableInfoBase>> entryTableInfos = new List<List<NkwTableInfoBase>>();
            // Buffer stays null until the first entry table, so earlier tables are dropped; e.g.
            // numbers A, E, B, E, C with entryNumber E give [[E, B], [E, C]].
            List<NkwTableInfoBase> buffer = null;
            foreach (var nkwTableInfo in section.NkwTableInfos)
            {
                if (skippedNumbers.Contains(nkwTableInfo.Number))
                    continue;
                if (nkwTableInfo.Number == entryNumber)
                {
                    buffer = new List<NkwTableInfoBase>();
                    entryTableInfos.Add(buffer);
                }
                buffer?.Add(nkwTableInfo);
            }
            return entryTableInfos;
        }

        /// <summary>
        ///     Wspólne dla hipotek (4.2 i 4.4.1) i praw, roszczeń i ograniczeń (3.2 i 3.4.1): numery wpisu z pierwszej
        ///     tabeli, rodzaj i treść z drugiej; relację tworzy createRelationship z rodzaju wpisu.
        /// </summary>
        protected static Dictionary<string, NkwRelationship> GetRelationshipsByEntry(DictionaryOfVersionedValues mortgageNumber,
            DictionaryOfVersionedValues mortgageInfo, Dictionary<string, NkwTreasury> treasuries,
            Dictionary<string, NkwLocalGovernmentUnit> localGovernmentUnits,
            Dictionary<string, NkwOtherLegalEntity> otherLegalEntities, Dictionary<string, NkwNaturalPerson> naturalPersons,
            Func<string, NkwRelationship> createRelationship, string errorMessage)
        {
            var result = new Dictionary<string, NkwRelationship>();

            // A null Items dictionary is reported as ERR1 instead of failing in the key search.
            if (mortgageNumber.Items == null || !AnyKeyStartsWith(mortgageNumber.Items, "1"))
                throw new Exception($"{errorMessage} [ERR1]");
            if (!(GetValueForKeyStartsWith(mortgageNumber.Items, "1") is ListOfVersionedValues mortgageNumbersList))
                throw new Exception($"{errorMessage} [ERR2]");

            // A null info object and info without a "1" key both report ERR3.
            if (mortgageInfo == null)
                throw new Exception($"{errorMessage} [ERR3]");
            var latestValues = mortgageInfo.GetLatestValues();
            if (!AnyKeyStartsWith(latestValues, "1"))
                throw new Exception($"{errorMessage} [ERR3]");
            var type = GetValueForKeyStartsWith(latestValues, "1");


            // Texts under keys "2" and "4" are joined with one space and blank ones dropped, e.g.
            // "A" and " " give "A"; with neither, PartValue is the empty string.
            var textsList = new List<string>();
            if (AnyKeyStartsWith(latestValues, "2")) textsList.Add(GetValueForKeyStartsWith(latestValues, "2"));
            if (AnyKeyStartsWith(latestValues, "4")) textsList.Add(GetValueForKeyStartsWith(latestValues, "4"));

            var partValue = string.Join(" ", textsList.Where(m => !string.IsNullOrWhiteSpace(m)));


            var index = 0;
            foreach (var partNumbersItem in mortgageNumbersList.Value)
            {
                index++;
                // Every entry number gets its own object with the same type and text.
                var relationship = createRelationship(type);
                relationship.PartValue = partValue;
                relationship.PartNumber = partNumbersItem.Value.Wartosc;

                // Entities are not filtered by number: every supplied entity is attached to every
                // relationship.
                relationship.Entities.AddRange(treasuries.Select(t => t.Value));
                relationship.Entities.AddRange(localGovernmentUnits.Select(t => t.Value));
                relationship.Entities.AddRange(otherLegalEntities.Select(t => t.Value));
                relationship.Entities.AddRange(naturalPersons.Select(t => t.Value));


                relationship.RegistrationDocuments = GetListOfDocumentNumbers(partNumbersItem.Value.IndeksWpisu);
                relationship.CancelationDocuments = GetListOfDocumentNumbers(partNumbersItem.Value.IndeksWykreslenia);


                // Key is the number's text plus a 1-based counter, e.g. numbers "X" and "Y" give
                // "X.1" and "Y.2".
                result.Add($"{partNumbersItem.Value.Wartosc}.{index}", relationship);
            }

            return result;
        }

        /// <summary>
        /// StartsWith(string) compares using the current culture.
        /// </summary>
        private static bool AnyKeyStartsWith(Dictionary<string, string> values, string value)
        {
            return values.Any(v => v.Key.StartsWith(value));
        }

        private static bool AnyKeyStartsWith(Dictionary<string, ListItemValueBase> values, string value)
        {
            return values.Any(v => v.Key.StartsWith(value));
        }

        /// <summary>
        /// With no matching key, FirstOrDefault returns a default pair, so the result is null;
        /// callers test AnyKeyStartsWith first.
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

        /// <summary>
        /// Each row is compared only with the last kept row, so only adjacent repeats merge. The
        /// kept row's ids element takes the later row's cancellation ids in place, e.g. (reg "1",
        /// cancel "3", N, V) then (reg "3", cancel "", N, V) become (reg "1", cancel "", N, V).
        /// </summary>
        private static List<List<VersionedValue>> SimplifyPartInfos(List<List<VersionedValue>> partInfos)
        {
            var newPartInfos = new List<List<VersionedValue>>();
            foreach (var currentPartInfo in partInfos)
            {
                if (newPartInfos.Count > 0)
                {
                    var lastAddedPartInfo = newPartInfos.Last();
                    if (lastAddedPartInfo[1].Wartosc.Equals(currentPartInfo[1].Wartosc) && lastAddedPartInfo[2].Wartosc.Equals(currentPartInfo[2].Wartosc))
                    {
                        lastAddedPartInfo[0].IndeksWykreslenia = currentPartInfo[0].IndeksWykreslenia;
                        continue;
                    }
                }

                newPartInfos.Add(currentPartInfo);
            }


            return newPartInfos;
        }

        private static List<string> GetListOfDocumentNumbers(string documentNumbers)
        {
            // Blank input gives null, not an empty list; pieces are split on commas and trimmed
            // with empty pieces kept, so "3, 5" gives ["3","5"] and "3,,5" gives ["3","","5"].
            if (string.IsNullOrWhiteSpace(documentNumbers)) return null;
            var t = documentNumbers.Split(new[] { "," }, StringSplitOptions.None);
            return t.Select(t1 => t1.Trim()).ToList();
        }


        /// <summary>
        /// Splits the joint history of the number list and the value list into consecutive spans in
        /// which one number version and one value version are both in force.
        /// </summary>
        private static List<List<VersionedValue>> GetPartInfos(
            Dictionary<string, VersionedValue> partNumbers, Dictionary<string, VersionedValue> partValues)
        {
            // Correction must come before merging: merging writes cancellation ids into the
            // entries of the corrected dictionaries.
            partNumbers = CorrectDocumentIds(partNumbers);
            partValues = CorrectDocumentIds(partValues);

            partNumbers = SimplifyDictionaryOfVersionedValues(partNumbers);
            partValues = SimplifyDictionaryOfVersionedValues(partValues);

            var result = new List<List<VersionedValue>>();

            // The walk starts at the smallest registration id over both lists, with 0 for a blank
            // registration; Min throws InvalidOperationException if a list is empty after
            // correction.
            var partNumbersMinId = GetDocumentIds(partNumbers, true, false).Min();
            var partValuesMinId = GetDocumentIds(partValues, true, false).Min();

            int rangeMin = partNumbersMinId; if (partValuesMinId < rangeMin) rangeMin = partValuesMinId;

            var partNumbersMaxId = GetDocumentIds(partNumbers, false, true).Max();
            var partValuesMaxId = GetDocumentIds(partValues, false, true).Max();

            int rangeMax = partNumbersMaxId; if (partNumbersMaxId > rangeMax) rangeMax = partNumbersMaxId;

            // Example: numbers N1 (reg "1", no cancel) and values V1 (reg "1", cancel "4"), V2
            // (reg "4", no cancel). At 1 the versions are N1 and V1, the span ends at 4 and gives
            // ("1", "4", N1, V1). At 4 they are N1 and V2, only V2 starts there, giving ("4", "",
            // N1, V2); currentId becomes 1000000 and the loop ends.
            var currentId = rangeMin;
            // The walk runs while currentId is below the largest cancellation id of the number
            // list, where a blank cancellation counts as 1000000.
            while (currentId < rangeMax)
            {
                // Each list yields the first version whose span covers currentId, or null.
                var versionedValueNumber = GetVersionedValueByDocId(partNumbers, currentId);
                var versionedValuePart = GetVersionedValueByDocId(partValues, currentId);

                var versionedValueNumberMaxId = GetDocumentIds(versionedValueNumber, false, true).Max();
                var versionedValuePartMaxId = GetDocumentIds(versionedValuePart, false, true).Max();

                // The span ends at the earlier of the two versions' largest cancellation ids.
                var currentMaxId = versionedValueNumberMaxId;
                if (versionedValuePartMaxId < currentMaxId) currentMaxId = versionedValuePartMaxId;

                var registrationDocumentsIds = "";
                // At 0 no registration ids are recorded; otherwise a version's registration ids
                // are included only when one equals currentId, i.e. that version starts here.
                if (currentId != 0)
                {
                    var registrationIds = new List<int>();


                    var partNumberIds = GetDocumentIds(versionedValueNumber, true, false);
                    if (partNumberIds.Contains(currentId)) registrationIds.AddRange(partNumberIds);

                    var partValueIds = GetDocumentIds(versionedValuePart, true, false);
                    if (partValueIds.Contains(currentId))
                    {
                        registrationIds.AddRange(partValueIds);
                        registrationIds = registrationIds.Distinct().ToList();
                    }

                    registrationIds.Sort();
                    registrationDocumentsIds = string.Join(", ", registrationIds);
                }

                var currentValueCancelationDocumentIds = "";
                // When neither version has a cancellation, the cancellation string stays empty.
                // Otherwise the ids of whichever version ends at currentMaxId are taken, and
                // currentMaxId moves to their largest, where the next span starts.
                if (currentMaxId != 1000000)
                {
                    var cancelationIds = new List<int>();
                    var currentValueCancelationIds = GetDocumentIds(versionedValueNumber, false, true);
                    if (currentValueCancelationIds.Contains(currentMaxId))
                        cancelationIds.AddRange(currentValueCancelationIds);

                    var nextValueCancelationIds = GetDocumentIds(versionedValuePart, false, true);
                    if (nextValueCancelationIds.Contains(currentMaxId))
                    {
                        cancelationIds.AddRange(nextValueCancelationIds);
                        cancelationIds = cancelationIds.Distinct().ToList();
                    }

                    cancelationIds.Sort();
                    currentValueCancelationDocumentIds = string.Join(", ", cancelationIds);
                    currentMaxId = cancelationIds.Max();
                }

                // Callers read IndeksWpisu and IndeksWykreslenia of the first element; the second
                // and third elements are the versions themselves, null when no version covered
                // currentId.
                result.Add(new List<VersionedValue>
                {
                    new VersionedValue(registrationDocumentsIds, currentValueCancelationDocumentIds, null),
                    versionedValueNumber, versionedValuePart
                });
                currentId = currentMaxId;
            }
            return result;
        }

        /// <summary>
        /// Merges runs of adjacent versions with equal Wartosc into the first of the run, which
        /// takes the last one's cancellation ids; e.g. "A" (1 to 3) then "A" (3 to 7) become one
        /// "A" (1 to 7). The merged object is the one already stored, so it is changed in place.
        /// </summary>
        private static Dictionary<string, VersionedValue> SimplifyDictionaryOfVersionedValues(Dictionary<string, VersionedValue> dictionaryOfVersionedValues)
        {
            var newDictionaryOfVersionedValues = new Dictionary<string, VersionedValue>();

            foreach (var dictionaryOfVersionedValue in dictionaryOfVersionedValues)
            {
                if (newDictionaryOfVersionedValues.Count > 0)
                {
                    var lastAddedValue = newDictionaryOfVersionedValues.Last();
                    if (lastAddedValue.Value.Wartosc.Equals(dictionaryOfVersionedValue.Value.Wartosc))
                    {
                        lastAddedValue.Value.IndeksWykreslenia = dictionaryOfVersionedValue.Value.IndeksWykreslenia;
                        continue;
                    }
                }

                newDictionaryOfVersionedValues.Add(dictionaryOfVersionedValue.Key, dictionaryOfVersionedValue.Value);
            }

            return newDictionaryOfVersionedValues;
        }

        /// <summary>
        /// Drops versions registered and cancelled by exactly the same ids, cuts registration ids
        /// that come before the previous kept version's earliest cancellation, and cuts
        /// cancellation ids that are not after the version's latest registration.
        /// </summary>
        private static Dictionary<string, VersionedValue> CorrectDocumentIds(Dictionary<string, VersionedValue> dictionaryOfVersionedValues)
        {
            var correctedDictionaryOfVersionedValues = new Dictionary<string, VersionedValue>();

            foreach (var dictionaryOfVersionedValue in dictionaryOfVersionedValues)
            {
                if (!string.IsNullOrWhiteSpace(dictionaryOfVersionedValue.Value.IndeksWpisu) &&
                    !string.IsNullOrWhiteSpace(dictionaryOfVersionedValue.Value.IndeksWykreslenia))
                {
                    var registrationIds = GetDocumentIds(dictionaryOfVersionedValue.Value, true, false);
                    var cancelationIds = GetDocumentIds(dictionaryOfVersionedValue.Value, false);
                    // E.g. reg "5", cancel "5" is dropped; reg "5", cancel "5, 6" is kept.
                    if (registrationIds.Count == cancelationIds.Count)
                    {
                        var duplicates = registrationIds.Intersect(cancelationIds).ToList();
                        if (duplicates.Count == registrationIds.Count)
                        {
                            continue;
                        }
                    }
                }

                // Changes go to the clone, while ids below are still read from the source value.
                var version = dictionaryOfVersionedValue.Value.Clone();

                var registrationIds1 = GetDocumentIds(dictionaryOfVersionedValue.Value, true, false);
                if (correctedDictionaryOfVersionedValues.Count > 0)
                {
                    var cancelationIds2 = GetDocumentIds(correctedDictionaryOfVersionedValues.Last().Value, false);
                    var previousMinCancelationDocId = cancelationIds2.Min();
                    // E.g. a previous cancellation "4" and a registration "2, 4" give registration
                    // "4".
                    if (registrationIds1.Min() < previousMinCancelationDocId)
                    {
                        registrationIds1 = registrationIds1.Where(id => id >= previousMinCancelationDocId).ToList();
                        var registrationDocumentsIds = "";
                        if (!registrationIds1.Contains(0))
                        {
                            registrationIds1.Sort();
                            registrationDocumentsIds = string.Join(", ", registrationIds1);
                            version.IndeksWpisu = registrationDocumentsIds;
                        }

                    }
                }


                // Uses the registration ids after the cut above; e.g. reg "3", cancel "2, 6" gives
                // cancel "6". A blank cancellation counts as 1000000 and is never rewritten.
                var cancelationIds1 = GetDocumentIds(dictionaryOfVersionedValue.Value, false);
                var maxRegistationDocId = registrationIds1.Max();
                if (cancelationIds1.Min() <= maxRegistationDocId)
                {
                    cancelationIds1 = cancelationIds1.Where(id => id > maxRegistationDocId).ToList();


                    var newCancelationIds = "";
                    if (!cancelationIds1.Contains(1000000))
                    {
                        cancelationIds1.Sort();

                        newCancelationIds = string.Join(", ", cancelationIds1);
                        version.IndeksWykreslenia = newCancelationIds;
                    }
                }


                correctedDictionaryOfVersionedValues.Add(dictionaryOfVersionedValue.Key, version);
            }
            return correctedDictionaryOfVersionedValues;
        }


        /// <summary>
        /// The span is [smallest id, largest id) over registration and cancellation ids together,
        /// so a version registered by 1 with no cancellation covers 1 through 999999; the first
        /// matching version in enumeration order wins.
        /// </summary>
        private static VersionedValue GetVersionedValueByDocId(Dictionary<string, VersionedValue> dictionaryOfVersionedValues, int docId)
        {
            foreach (var versionedValue in dictionaryOfVersionedValues)
            {
                var ids = GetDocumentIds(versionedValue.Value);
                if (docId >= ids.Min() && docId < ids.Max()) return versionedValue.Value;
            }
            return null;
        }

        /// <summary>
        /// Collects the ids of every version and removes duplicates across versions.
        /// </summary>
        private static List<int> GetDocumentIds(Dictionary<string, VersionedValue> versionedValues, bool includeRegistrationDocuments = true, bool includeCancelationDocuments = true)
        {
            var documentIds = new List<int>();
            foreach (var versionedValue in versionedValues)
                documentIds.AddRange(GetDocumentIds(versionedValue.Value, includeRegistrationDocuments, includeCancelationDocuments));

            return documentIds.Distinct().ToList();
        }


        private static List<int> GetDocumentIds(VersionedValue versionedValue,
            bool includeRegistrationDocuments = true, bool includeCancelationDocuments = true)
        {
            var documentIds = new List<int>();
            if (includeRegistrationDocuments)
            {
                // A blank registration contributes 0 and a blank cancellation 1000000, so each
                // requested group yields at least one id and the callers' Min and Max do not see
                // an empty list.
                if (string.IsNullOrWhiteSpace(versionedValue.IndeksWpisu)) documentIds.Add(0);
                else documentIds.AddRange(GetDocumentIds(versionedValue.IndeksWpisu));
            }

            if (includeCancelationDocuments)
            {

                if (string.IsNullOrWhiteSpace(versionedValue.IndeksWykreslenia)) documentIds.Add(1000000);
                else documentIds.AddRange(GetDocumentIds(versionedValue.IndeksWykreslenia));
            }

            return documentIds.Distinct().ToList();
        }

        /// <summary>
        /// Called only with non-blank strings, since blank ones give null from
        /// GetListOfDocumentNumbers; each piece goes through int.Parse, so an empty or non-numeric
        /// piece throws FormatException.
        /// </summary>
        private static List<int> GetDocumentIds(string documentIds)
        {
            var idList = new List<int>();

            var listOfDocumentNumbers = GetListOfDocumentNumbers(documentIds);
            foreach (var id in listOfDocumentNumbers)
                idList.Add(int.Parse(id));

            return idList;

        }
        #endregion
    }
}
