/*
 * Builds flat report rows that link a share, mortgage or register record to the entities holding
 * it, from register objects whose attribute values carry comma-separated From and To document
 * index lists. Each of the three public factories walks the cartesian product of several
 * attributes' values, then of entities, and narrows the From and To index sets at every level:
 * CalculateIndexesFrom keeps the later starts, CalculateIndexesTo the earlier ends, and
 * CheckIndexIntegrity drops a combination unless every kept From index is below every kept To
 * index. FixIndexes first trims each value's own To set in place, and CheckTheSameIndexes flags
 * pairs that bypass these checks. Blank index strings become -1000000 or 1000000, and those values
 * are stripped when a row is emitted. GetString maps a relationship type to its display label.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MivoVo.Common.Models.Nkw;

namespace MivoVo.Common.Reports.Nkw.Info
{
    /// <summary>
    /// One report row: which entity holds which numbered item, with its size or value and its kind,
    /// plus the documents that register and cancel it. Because the constructor is protected, rows
    /// can only be created by this class or by derived classes.
    /// </summary>
    public class NkwRelationshipInfo
    {
        /// <summary>
        /// Set once from the factory's type argument; GetString turns it into the label.
        /// </summary>
        public readonly NkwRelationshipInfoType RelationshipType;

        /// <summary>
        /// Share number, mortgage number or record number, depending on which factory built the
        /// row.
        /// </summary>
        public string PartNumber { get; set; }
        /// <summary>
        /// Share size, mortgage sum joined with its currency, or record title.
        /// </summary>
        public string PartValue { get; set; }
        /// <summary>
        /// Ownership type, mortgage type or record type.
        /// </summary>
        public string UnionType { get; set; }
        /// <summary>
        /// Null only for rows from GetRelationshipsByPartNumber whose share number no entity lists.
        /// </summary>
        public NkwEntityInfo Entity { get; set; }
        /// <summary>
        /// Combined From indexes of the whole combination with -1000000 removed, so a combination
        /// whose From sets all came from blank strings ends with an empty set here.
        /// </summary>
        public HashSet<int> RegistrationDocuments { get; set; }
        /// <summary>
        /// Combined To indexes with 1000000 removed, so a combination whose To sets all came from
        /// blank strings ends with an empty set here.
        /// </summary>
        public HashSet<int> CancelationDocuments { get; set; }

        /// <summary>
        /// Only the type is fixed here; the factories fill every other property through object
        /// initializers.
        /// </summary>
        protected NkwRelationshipInfo(NkwRelationshipInfoType type)
        {
            RelationshipType = type;
        }

        /// <summary>
        /// For each part, every share-number value is combined with every share-size and
        /// ownership-type value; a combination that survives the index checks yields one row with
        /// no entity, or one row per matching entity value. Returns null for a null or empty
        /// partItems, but an empty list when parts exist and nothing survives.
        /// </summary>
        public static List<NkwRelationshipInfo> GetRelationshipsByPartNumber(NkwRelationshipInfoType type, List<NkwObjectItem> partItems, List<NkwObjectItem> treasuries, List<NkwObjectItem> localGovernmentUnits, List<NkwObjectItem> otherLegalEntities, List<NkwObjectItem> naturalPersons)
        {
            if (partItems == null || partItems.Count == 0)
                return null;

            // Built once per call, mapping each share number to every entity that lists it, so the
            // inner loops look entities up instead of scanning the four lists.
            Dictionary<string, List<NkwEntityInfo>> partNumbersDictionary = GetNkwEntityInfoByPartNumber(treasuries, localGovernmentUnits, otherLegalEntities, naturalPersons);
            
            List<NkwRelationshipInfo> result = new List<NkwRelationshipInfo>();
            foreach (NkwObjectItem part in partItems)
            {
                NkwAttributeItem attrWholeShare = part.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_NUMER_UDZIALU_W_PRAWIE);
                // If a part has no share-number, share-size or ownership-type attribute, the
                // matching list is null, and the part is skipped.
                List<NkwAttributeValueItem> partNumberValues = attrWholeShare?.NkwAttributeValues.OrderBy(v => v.NumberInAttribute).ToList();

                NkwAttributeItem attrPartsSize = part.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_WIELKOSC_UDZIALU);
                List<NkwAttributeValueItem> partSizeValues = attrPartsSize?.NkwAttributeValues.OrderBy(v => v.NumberInAttribute).ToList();

                NkwAttributeItem attrCommonType = part.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_RODZAJ_WSPOLNOSCI);
                List<NkwAttributeValueItem> commonTypeValues = attrCommonType?.NkwAttributeValues.OrderBy(v => v.NumberInAttribute).ToList();
                if (partNumberValues == null || partSizeValues == null || commonTypeValues == null)
                    continue;

                // Set when a share-number value still fails its own order check after FixIndexes.
                // It is reset only per part, so once set it stays true for later share-number
                // values of the same part. While true, a deeper level that fails is still kept
                // when its combined sets match the current share-number value's own sets by count,
                // minimum and maximum.
                bool lastIdxsFail = false;
                foreach (NkwAttributeValueItem svPN in partNumberValues.OrderBy(v => v.NumberInAttribute))
                {
                    string partNumber = svPN.Value;
                    List<NkwEntityInfo> entities = null;
                    // A share number absent from the dictionary leaves entities null, which later
                    // produces entity-less rows instead of skipping the combination.
                    if (partNumbersDictionary.ContainsKey(partNumber))
                        entities = partNumbersDictionary[partNumber];

                    // Example: From "3,7" gives {3,7}; a blank To gives {1000000}, and a blank
                    // From would give {-1000000}.
                    HashSet<int> indexes1_1_proc = GetFromIndexes(svPN.From);
                    HashSet<int> indexes1_2_proc = GetToIndexes(svPN.To);
                    // Each level's flag is this one or'ed with its own value's, so a value
                    // registered and cancelled by the same document skips FixIndexes and the
                    // integrity checks for the combinations under it, not for its siblings.
                    bool sameLevelIdxs_1_proc = CheckTheSameIndexes(indexes1_1_proc, indexes1_2_proc);
                    // FixIndexes trims indexes1_2_proc in place, and that trimmed set is what the
                    // nested loops narrow: From {3,7} with To {2,5,9} leaves To {9}.
                    if (!sameLevelIdxs_1_proc)
                        FixIndexes(indexes1_1_proc, indexes1_2_proc);
                    
                    // Failing here does not skip the value, unlike in
                    // GetRelationshipsByRightClaimRestriction; it only sets lastIdxsFail.
                    if (!sameLevelIdxs_1_proc
                        && !CheckIndexIntegrity(indexes1_1_proc, indexes1_2_proc))
                        lastIdxsFail = true;

                    foreach (NkwAttributeValueItem svPS in partSizeValues.OrderBy(v => v.NumberInAttribute))
                    {
                        string partSize = svPS.Value;

                        HashSet<int> indexes2_1_proc = GetFromIndexes(svPS.From);
                        HashSet<int> indexes2_2_proc = GetToIndexes(svPS.To);
                        bool sameLevelIdxs_2_proc = sameLevelIdxs_1_proc || CheckTheSameIndexes(indexes2_1_proc, indexes2_2_proc);
                        if (!sameLevelIdxs_2_proc)
                            FixIndexes(indexes2_1_proc, indexes2_2_proc);
                        
                        // CalculateIndexesFrom keeps the later start and CalculateIndexesTo the
                        // earlier end: a number with {3}/{1000000} and a size with {5}/{8} narrow
                        // to {5}/{8}, and 5 < 8 passes the check below.
                        HashSet<int> newIndexes1_1_proc = CalculateIndexesFrom(indexes1_1_proc, indexes2_1_proc);
                        HashSet<int> newIndexes1_2_proc = CalculateIndexesTo(indexes1_2_proc, indexes2_2_proc);
                        // The size value adds no rows for this share number when its flag is
                        // false, the narrowed pair is out of order, and the lastIdxsFail exception
                        // does not apply.
                        if (!sameLevelIdxs_2_proc
                            && !CheckIndexIntegrity(newIndexes1_1_proc, newIndexes1_2_proc)
                            && !(lastIdxsFail && CheckTheSameIndexes(indexes1_1_proc, newIndexes1_1_proc) && CheckTheSameIndexes(indexes1_2_proc, newIndexes1_2_proc)))
                            continue;
                        
                        foreach (NkwAttributeValueItem svCT in commonTypeValues.OrderBy(v => v.NumberInAttribute))
                        {
                            string commonType = svCT.Value;

                            HashSet<int> indexes3_1_proc = GetFromIndexes(svCT.From);
                            HashSet<int> indexes3_2_proc = GetToIndexes(svCT.To);
                            bool sameLevelIdxs_3_proc = sameLevelIdxs_2_proc || CheckTheSameIndexes(indexes3_1_proc, indexes3_2_proc);
                            if (!sameLevelIdxs_3_proc)
                                FixIndexes(indexes3_1_proc, indexes3_2_proc);
                            
                            // Narrowing starts from the number-and-size result, so the lowest From
                            // index can only rise and the highest To index can only fall as levels
                            // are added.
                            HashSet<int> newIndexes2_1_proc = CalculateIndexesFrom(newIndexes1_1_proc, indexes3_1_proc);
                            HashSet<int> newIndexes2_2_proc = CalculateIndexesTo(newIndexes1_2_proc, indexes3_2_proc);
                            if (!sameLevelIdxs_3_proc
                                && !CheckIndexIntegrity(newIndexes2_1_proc, newIndexes2_2_proc)
                                && !(lastIdxsFail && CheckTheSameIndexes(indexes1_1_proc, newIndexes2_1_proc) && CheckTheSameIndexes(indexes1_2_proc, newIndexes2_2_proc)))
                                continue;
                            
                            // With no entity for this share number, one row is emitted per number,
                            // size and type combination, with Entity null.
                            if (entities == null)
                            {
                                result.Add(new NkwRelationshipInfo(type)
                                {
                                    PartNumber = partNumber,
                                    PartValue = partSize,
                                    UnionType = commonType,
                                    Entity = null,
                                    RegistrationDocuments = newIndexes2_1_proc.Where(i => i != -1000000).ToHashSet(),
                                    CancelationDocuments = newIndexes2_2_proc.Where(i => i != 1000000).ToHashSet()
                                });
                                continue;
                            }

                            // When entities exist but none passes the checks below, the
                            // combination emits no row at all, not even an entity-less one.
                            foreach (NkwEntityInfo entity in entities)
                            {
                                // An entity without this attribute is skipped even though the
                                // dictionary listed it under this share number.
                                NkwAttributeItem partNumberAttributeObject = entity.GetPartItemNumberAttribute();
                                if (partNumberAttributeObject == null)
                                    continue;

                                List<NkwAttributeValueItem> partNumberAttributeValues = partNumberAttributeObject.NkwAttributeValues;
                                foreach (NkwAttributeValueItem val in partNumberAttributeValues.OrderBy(v => v.NumberInAttribute))
                                {
                                    // string.Equals is an ordinal, case-sensitive comparison, so
                                    // "1" and "01" do not match; several equal values in one
                                    // entity give one row each.
                                    if (!partNumber.Equals(val.Value))
                                        continue;

                                    // The entity's own From/To for this share number form a fourth
                                    // level, parsed anew on each pass.
                                    HashSet<int> indexes1_1 = GetFromIndexes(val.From);
                                    HashSet<int> indexes1_2 = GetToIndexes(val.To);
                                    bool sameLevelIdxs_4_proc = sameLevelIdxs_3_proc || CheckTheSameIndexes(indexes1_1, indexes1_2);
                                    if (!sameLevelIdxs_4_proc)
                                        FixIndexes(indexes1_1, indexes1_2);
                                    
                                    HashSet<int> newIndexes3_1_proc = CalculateIndexesFrom(newIndexes2_1_proc, indexes1_1);
                                    HashSet<int> newIndexes3_2_proc = CalculateIndexesTo(newIndexes2_2_proc, indexes1_2);
                                    if (!sameLevelIdxs_4_proc
                                        && !CheckIndexIntegrity(newIndexes3_1_proc, newIndexes3_2_proc)
                                        && !(lastIdxsFail && CheckTheSameIndexes(indexes1_1_proc, newIndexes3_1_proc) && CheckTheSameIndexes(indexes1_2_proc, newIndexes3_2_proc)))
                                        continue;

                                    // The entity's own index pair is the fifth level; when
                                    // FixIndexes runs, it trims the second set of that pair in
                                    // place.
                                    var (indexes2_1, indexes2_2) = entity.GetIndexes();
                                    bool sameLevelIdxs_5_proc = sameLevelIdxs_4_proc || CheckTheSameIndexes(indexes2_1, indexes2_2);
                                    if (!sameLevelIdxs_5_proc)
                                        FixIndexes(indexes2_1, indexes2_2);

                                    HashSet<int> newIndexes4_1_proc = CalculateIndexesFrom(newIndexes3_1_proc, indexes2_1);
                                    HashSet<int> newIndexes4_2_proc = CalculateIndexesTo(newIndexes3_2_proc, indexes2_2);
                                    if (!sameLevelIdxs_5_proc
                                        && !CheckIndexIntegrity(newIndexes4_1_proc, newIndexes4_2_proc)
                                        && !(lastIdxsFail && CheckTheSameIndexes(indexes1_1_proc, newIndexes4_1_proc) && CheckTheSameIndexes(indexes1_2_proc, newIndexes4_2_proc)))
                                        continue;
                                    
                                    // Values equal to -1000000 and 1000000 are removed here, so a
                                    // bound that no level supplied shows as an empty set.
                                    result.Add(new NkwRelationshipInfo(type)
                                    {
                                        PartNumber = partNumber,
                                        PartValue = partSize,
                                        UnionType = commonType,
                                        Entity = entity,
                                        RegistrationDocuments = newIndexes4_1_proc.Where(i => i != -1000000).ToHashSet(),
                                        CancelationDocuments = newIndexes4_2_proc.Where(i => i != 1000000).ToHashSet()
                                    });
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Applies the same narrowing and the same lastIdxsFail exception as
        /// GetRelationshipsByPartNumber, over mortgage number, mortgage type, sum and currency
        /// values. Every entity from the four lists is paired with every surviving combination;
        /// there is no share-number matching here.
        /// </summary>
        public static List<NkwRelationshipInfo> GetRelationshipsByMorgtage(NkwRelationshipInfoType type, NkwObjectItem mortgageNumberObject, NkwObjectItem mortgageInfoObject, List<NkwObjectItem> treasuryObjects, List<NkwObjectItem> localGovernmentUnitObjects, List<NkwObjectItem> otherLegalEntityObjects, List<NkwObjectItem> naturalPersonObjects)
        {
            // Each attribute is the first one of its type on its object; a null object argument
            // throws NullReferenceException here, before the explicit checks.
            NkwAttributeItem attrMortgageNumber = mortgageNumberObject.NkwAttributes.FirstOrDefault(a => a.NkwAttributeType != null && a.NkwAttributeType.Equals(NkwAttributeTypeItem.ATTRIBUTE_NUMER_HIPOTEKI_ROSZCZENIA));
            NkwAttributeItem attrMortgageType = mortgageInfoObject.NkwAttributes.FirstOrDefault(a => a.NkwAttributeType != null && a.NkwAttributeType.Equals(NkwAttributeTypeItem.ATTRIBUTE_RODZAJ_HIPOTEKI_ROSZCZENIA));
            NkwAttributeItem attrSum = mortgageInfoObject.NkwAttributes.FirstOrDefault(a => a.NkwAttributeType != null && a.NkwAttributeType.Equals(NkwAttributeTypeItem.ATTRIBUTE_SUMA));
            NkwAttributeItem attrCurrency = mortgageInfoObject.NkwAttributes.FirstOrDefault(a => a.NkwAttributeType != null && a.NkwAttributeType.Equals(NkwAttributeTypeItem.ATTRIBUTE_WALUTA_SUMY));
            
            // All four missing-attribute cases throw Exception with the same message "!", before
            // any row is built.
            if(attrMortgageNumber == null)
                throw new Exception("!");

            if (attrMortgageType == null)
                throw new Exception("!");

            if (attrSum == null)
                throw new Exception("!");

            if (attrCurrency == null)
                throw new Exception("!");

            List<NkwRelationshipInfo> result = new List<NkwRelationshipInfo>();

            List<NkwAttributeValueItem> mortgageNumberAttrValues = attrMortgageNumber.NkwAttributeValues;
            List<NkwAttributeValueItem> mortgageTypeAttrValues = attrMortgageType.NkwAttributeValues;
            List<NkwAttributeValueItem> sumAttrValues = attrSum.NkwAttributeValues;
            List<NkwAttributeValueItem> currencyAttrValues = attrCurrency.NkwAttributeValues;

            // Declared outside every loop, so once one mortgage-number value fails its own check,
            // the exception stays in force for every later value in this call.
            bool lastIdxsFail = false;
            foreach (NkwAttributeValueItem nv in mortgageNumberAttrValues.OrderBy(v => v.NumberInAttribute))
            {
                string mortgageNumber = nv.Value;

                HashSet<int> indexes1_1_proc = GetFromIndexes(nv.From);
                HashSet<int> indexes1_2_proc = GetToIndexes(nv.To);
                bool sameLevelIdxs_1_proc = CheckTheSameIndexes(indexes1_1_proc, indexes1_2_proc);
                if (!sameLevelIdxs_1_proc)
                    FixIndexes(indexes1_1_proc, indexes1_2_proc);
                
                // As in the part-number path, failing here sets lastIdxsFail rather than skipping
                // the value.
                if (!sameLevelIdxs_1_proc
                    && !CheckIndexIntegrity(indexes1_1_proc, indexes1_2_proc))
                    lastIdxsFail = true;

                foreach (NkwAttributeValueItem tv in mortgageTypeAttrValues.OrderBy(v => v.NumberInAttribute))
                {
                    string mortgateType = tv.Value;

                    HashSet<int> indexes2_1_proc = GetFromIndexes(tv.From);
                    HashSet<int> indexes2_2_proc = GetToIndexes(tv.To);
                    bool sameLevelIdxs_2_proc = sameLevelIdxs_1_proc || CheckTheSameIndexes(indexes2_1_proc, indexes2_2_proc);
                    if (!sameLevelIdxs_2_proc)
                        FixIndexes(indexes2_1_proc, indexes2_2_proc);

                    // A type value with blank From and To gives {-1000000}/{1000000}, which leaves
                    // the number's pair unchanged: {3} with {-1000000} stays {3}, and {8} with
                    // {1000000} stays {8}.
                    HashSet<int> newIndexes1_1_proc = CalculateIndexesFrom(indexes1_1_proc, indexes2_1_proc);
                    HashSet<int> newIndexes1_2_proc = CalculateIndexesTo(indexes1_2_proc, indexes2_2_proc);
                    if (!sameLevelIdxs_2_proc
                        && !CheckIndexIntegrity(newIndexes1_1_proc, newIndexes1_2_proc)
                        && !(lastIdxsFail && CheckTheSameIndexes(indexes1_1_proc, newIndexes1_1_proc) && CheckTheSameIndexes(indexes1_2_proc, newIndexes1_2_proc)))
                        continue;

                    foreach (NkwAttributeValueItem pv in sumAttrValues.OrderBy(v => v.NumberInAttribute))
                    {
                        string sum = pv.Value;

                        HashSet<int> indexes3_1_proc = GetFromIndexes(pv.From);
                        HashSet<int> indexes3_2_proc = GetToIndexes(pv.To);
                        bool sameLevelIdxs_3_proc = sameLevelIdxs_2_proc || CheckTheSameIndexes(indexes3_1_proc, indexes3_2_proc);
                        if (!sameLevelIdxs_3_proc)
                            FixIndexes(indexes3_1_proc, indexes3_2_proc);

                        HashSet<int> newIndexes2_1_proc = CalculateIndexesFrom(newIndexes1_1_proc, indexes3_1_proc);
                        HashSet<int> newIndexes2_2_proc = CalculateIndexesTo(newIndexes1_2_proc, indexes3_2_proc);
                        if (!sameLevelIdxs_3_proc
                            && !CheckIndexIntegrity(newIndexes2_1_proc, newIndexes2_2_proc)
                            && !(lastIdxsFail && CheckTheSameIndexes(indexes1_1_proc, newIndexes2_1_proc) && CheckTheSameIndexes(indexes1_2_proc, newIndexes2_2_proc)))
                            continue;

                        foreach (NkwAttributeValueItem cv in currencyAttrValues.OrderBy(v => v.NumberInAttribute))
                        {
                            string currency = cv.Value;

                            HashSet<int> indexes4_1_proc = GetFromIndexes(cv.From);
                            HashSet<int> indexes4_2_proc = GetToIndexes(cv.To);
                            bool sameLevelIdxs_4_proc = sameLevelIdxs_3_proc || CheckTheSameIndexes(indexes4_1_proc, indexes4_2_proc);
                            if (!sameLevelIdxs_4_proc)
                                FixIndexes(indexes4_1_proc, indexes4_2_proc);

                            HashSet<int> newIndexes3_1_proc = CalculateIndexesFrom(newIndexes2_1_proc, indexes4_1_proc);
                            HashSet<int> newIndexes3_2_proc = CalculateIndexesTo(newIndexes2_2_proc, indexes4_2_proc);
                            if (!sameLevelIdxs_4_proc
                                && !CheckIndexIntegrity(newIndexes3_1_proc, newIndexes3_2_proc)
                                && !(lastIdxsFail && CheckTheSameIndexes(indexes1_1_proc, newIndexes3_1_proc) && CheckTheSameIndexes(indexes1_2_proc, newIndexes3_2_proc)))
                                continue;

                            // The entity list is rebuilt on each pass. GetEntityInfos returns null
                            // when all four entity lists are empty, and the foreach then
                            // iterates an empty list instead.
                            List<NkwEntityInfo> entities = GetEntityInfos(treasuryObjects, localGovernmentUnitObjects, otherLegalEntityObjects, naturalPersonObjects);
                            foreach (NkwEntityInfo entity in entities ?? new List<NkwEntityInfo>())
                            {
                                // Entity indexes form the last level, as in the part-number path.
                                var (indexes5_1, indexes5_2) = entity.GetIndexes();
                                bool sameLevelIdxs_5_proc = sameLevelIdxs_4_proc || CheckTheSameIndexes(indexes5_1, indexes5_2);
                                if (!sameLevelIdxs_5_proc)
                                    FixIndexes(indexes5_1, indexes5_2);

                                HashSet<int> newIndexes4_1_proc = CalculateIndexesFrom(newIndexes3_1_proc, indexes5_1);
                                HashSet<int> newIndexes4_2_proc = CalculateIndexesTo(newIndexes3_2_proc, indexes5_2);
                                if (!sameLevelIdxs_5_proc
                                    && !CheckIndexIntegrity(newIndexes4_1_proc, newIndexes4_2_proc)
                                    && !(lastIdxsFail && CheckTheSameIndexes(indexes1_1_proc, newIndexes4_1_proc) && CheckTheSameIndexes(indexes1_2_proc, newIndexes4_2_proc)))
                                    continue;

                                // Sum "1000" with currency "EUR" gives "1000 EUR", while an empty
                                // currency gives "1000" because Trim drops the trailing space.
                                result.Add(new NkwRelationshipInfo(type)
                                {
                                    PartNumber = mortgageNumber,
                                    PartValue = (sum + " " + currency).Trim(),
                                    UnionType = mortgateType,
                                    Entity = entity,
                                    RegistrationDocuments = newIndexes4_1_proc.Where(i => i != -1000000).ToHashSet(),
                                    CancelationDocuments = newIndexes4_2_proc.Where(i => i != 1000000).ToHashSet()
                                });
                            }
                        }
                    }
                }
            }

            // Empty when any of the four attributes has no values or no entity list has items.
            return result;
        }
        
        /// <summary>
        /// Combines record-number, title and record-type values with every entity from the four
        /// lists. Unlike the other factories, it has no lastIdxsFail exception: unless a same-index
        /// flag is set, any level whose narrowed pair is out of order is skipped.
        /// </summary>
        public static List<NkwRelationshipInfo> GetRelationshipsByRightClaimRestriction(NkwRelationshipInfoType type, NkwObjectItem rightClaimRestrictionNumberObject, NkwObjectItem rightClaimRestrictionTitleObject, NkwObjectItem rightClaimRestrictionInfoObject, List<NkwObjectItem> treasuryObjects, List<NkwObjectItem> localGovernmentUnitObjects, List<NkwObjectItem> otherLegalEntityObjects, List<NkwObjectItem> naturalPersonObjects)
        {
            // Each attribute is the first one of its type on its object; a null object argument
            // throws on the NkwAttributes access.
            NkwAttributeItem attrClaimRestrictionNumber = rightClaimRestrictionNumberObject.NkwAttributes.FirstOrDefault(a => a.NkwAttributeType != null && a.NkwAttributeType.Equals(NkwAttributeTypeItem.ATTRIBUTE_NUMER_WPISU));
            NkwAttributeItem attrClaimRestrictionTitle = rightClaimRestrictionTitleObject.NkwAttributes.FirstOrDefault(a => a.NkwAttributeType != null && a.NkwAttributeType.Equals(NkwAttributeTypeItem.ATTRIBUTE_NAPIS));
            NkwAttributeItem attrClaimRestrictionType = rightClaimRestrictionInfoObject.NkwAttributes.FirstOrDefault(a => a.NkwAttributeType != null && a.NkwAttributeType.Equals(NkwAttributeTypeItem.ATTRIBUTE_RODZAJ_WPISU));
            
            if (attrClaimRestrictionNumber == null)
                throw new Exception("!");

            if (attrClaimRestrictionTitle == null)
                throw new Exception("!");

            // Any missing attribute throws Exception("!") before any row is built.
            if(attrClaimRestrictionType == null)
            throw new Exception("!");

            List<NkwRelationshipInfo> result = new List<NkwRelationshipInfo>();
            
            List<NkwAttributeValueItem> claimRestrictionNumberAttrValues = attrClaimRestrictionNumber.NkwAttributeValues;
            List<NkwAttributeValueItem> claimRestrictionTitleAttrValues = attrClaimRestrictionTitle.NkwAttributeValues;
            List<NkwAttributeValueItem> claimRestrictionTypeAttrValues = attrClaimRestrictionType.NkwAttributeValues;
            foreach (NkwAttributeValueItem nv in claimRestrictionNumberAttrValues.OrderBy(v => v.NumberInAttribute))
            {
                string recordNumber = nv.Value;

                HashSet<int> indexes1_1_proc = GetFromIndexes(nv.From);
                HashSet<int> indexes1_2_proc = GetToIndexes(nv.To);
                bool sameLevelIdxs_1_proc = CheckTheSameIndexes(indexes1_1_proc, indexes1_2_proc);
                if (!sameLevelIdxs_1_proc)
                    FixIndexes(indexes1_1_proc, indexes1_2_proc);
                
                // A record-number value that still fails its own check after FixIndexes is dropped
                // together with every combination under it.
                if (!sameLevelIdxs_1_proc
                    && !CheckIndexIntegrity(indexes1_1_proc, indexes1_2_proc))
                    continue;

                foreach (NkwAttributeValueItem tv in claimRestrictionTitleAttrValues.OrderBy(v => v.NumberInAttribute))
                {
                    string recordTitle = tv.Value;

                    HashSet<int> indexes2_1_proc = GetFromIndexes(tv.From);
                    HashSet<int> indexes2_2_proc = GetToIndexes(tv.To);
                    bool sameLevelIdxs_2_proc = sameLevelIdxs_1_proc || CheckTheSameIndexes(indexes2_1_proc, indexes2_2_proc);
                    if (!sameLevelIdxs_2_proc)
                        FixIndexes(indexes2_1_proc, indexes2_2_proc);
                    
                    HashSet<int> newIndexes1_1_proc = CalculateIndexesFrom(indexes1_1_proc, indexes2_1_proc);
                    HashSet<int> newIndexes1_2_proc = CalculateIndexesTo(indexes1_2_proc, indexes2_2_proc);
                    // An out-of-order pair drops this title for the current number unless a
                    // same-index flag is set.
                    if (!sameLevelIdxs_2_proc
                        && !CheckIndexIntegrity(newIndexes1_1_proc, newIndexes1_2_proc))
                        continue;
                    
                    foreach (NkwAttributeValueItem rv in claimRestrictionTypeAttrValues.OrderBy(v => v.NumberInAttribute))
                    {
                        string recordType = rv.Value;

                        HashSet<int> indexes3_1_proc = GetFromIndexes(rv.From);
                        HashSet<int> indexes3_2_proc = GetToIndexes(rv.To);
                        bool sameLevelIdxs_3_proc = sameLevelIdxs_2_proc || CheckTheSameIndexes(indexes3_1_proc, indexes3_2_proc);
                        if (!sameLevelIdxs_3_proc)
                            FixIndexes(indexes3_1_proc, indexes3_2_proc);
                        
                        HashSet<int> newIndexes2_1_proc = CalculateIndexesFrom(newIndexes1_1_proc, indexes3_1_proc);
                        HashSet<int> newIndexes2_2_proc = CalculateIndexesTo(newIndexes1_2_proc, indexes3_2_proc);
                        if (!sameLevelIdxs_3_proc
                            && !CheckIndexIntegrity(newIndexes2_1_proc, newIndexes2_2_proc))
                            continue;

                        // Entity infos are rebuilt for every surviving number, title and type
                        // combination.
                        List<NkwEntityInfo> entities = GetEntityInfos(treasuryObjects, localGovernmentUnitObjects, otherLegalEntityObjects, naturalPersonObjects);
                        foreach (NkwEntityInfo entity in entities ?? new List<NkwEntityInfo>())
                        {
                            var (indexes4_1, indexes4_2) = entity.GetIndexes();
                            bool sameLevelIdxs_4_proc = sameLevelIdxs_3_proc || CheckTheSameIndexes(indexes4_1, indexes4_2);
                            if (!sameLevelIdxs_4_proc)
                                FixIndexes(indexes4_1, indexes4_2);

                            HashSet<int> newIndexes3_1_proc = CalculateIndexesFrom(newIndexes2_1_proc, indexes4_1);
                            HashSet<int> newIndexes3_2_proc = CalculateIndexesTo(newIndexes2_2_proc, indexes4_2);
                            if (!sameLevelIdxs_4_proc
                                && !CheckIndexIntegrity(newIndexes3_1_proc, newIndexes3_2_proc))
                                continue;
                            
                            // The title is stored as PartValue and the record type as UnionType.
                            result.Add(new NkwRelationshipInfo(type)
                            {
                                PartNumber = recordNumber,
                                PartValue = recordTitle,
                                UnionType = recordType,
                                Entity = entity,
                                RegistrationDocuments = newIndexes3_1_proc.Where(i => i != -1000000).ToHashSet(),
                                CancelationDocuments = newIndexes3_2_proc.Where(i => i != 1000000).ToHashSet()
                            });
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Wraps each object in a new NkwEntityInfo tagged with its list's type, in the order
        /// treasury, local government unit, other legal entity, natural person; null or empty lists
        /// add nothing. Returns null rather than an empty list when nothing was added.
        /// </summary>
        private static List<NkwEntityInfo> GetEntityInfos(List<NkwObjectItem> treasuryObjects, List<NkwObjectItem> localGovernmentUnitObjects, List<NkwObjectItem> otherLegalEntityObjects, List<NkwObjectItem> naturalPersonObjects)
        {
            List<NkwEntityInfo> result = new List<NkwEntityInfo>();
            if (treasuryObjects != null && treasuryObjects.Count > 0)
            {
                foreach (NkwObjectItem o in treasuryObjects)
                    result.Add(new NkwEntityInfo(o, NkwEntityInfoType.Treasury));
            }

            if (localGovernmentUnitObjects != null && localGovernmentUnitObjects.Count > 0)
            {
                foreach (NkwObjectItem o in localGovernmentUnitObjects)
                    result.Add(new NkwEntityInfo(o, NkwEntityInfoType.LocalGovernmentUnit));
            }

            if (otherLegalEntityObjects != null && otherLegalEntityObjects.Count > 0)
            {
                foreach (NkwObjectItem o in otherLegalEntityObjects)
                    result.Add(new NkwEntityInfo(o, NkwEntityInfoType.OtherLegalEntity));
            }

            if (naturalPersonObjects != null && naturalPersonObjects.Count > 0)
            {
                foreach (NkwObjectItem o in naturalPersonObjects)
                    result.Add(new NkwEntityInfo(o, NkwEntityInfoType.NaturalPerson));
            }

            return result.Count == 0 ? null : result;
        }

        /// <summary>
        /// Two non-empty sets match when their count, minimum and maximum agree; inner members are
        /// not compared, so {1,2,5} and {1,4,5} match. A null or empty set never matches. Also used
        /// for lastIdxsFail, to see whether narrowing left a value's own sets unchanged.
        /// </summary>
        private static bool CheckTheSameIndexes(HashSet<int> idxs1, HashSet<int> idxs2)
        {
            if (idxs1 == null || idxs1.Count == 0 || idxs2 == null || idxs2.Count == 0)
                return false;

            return idxs1.Count == idxs2.Count
                    && idxs1.Min() == idxs2.Min()
                    && idxs1.Max() == idxs2.Max();
        }

        /// <summary>
        /// Changes idxs2 in place and leaves idxs1 untouched: To indexes not above the highest From
        /// index are removed, but never the last one. From {3,7}, To {2,5,9} leaves {9}; From {8},
        /// To {2,5} removes one of 2 and 5 and keeps the other, so the pair still fails
        /// CheckIndexIntegrity.
        /// </summary>
        private static void FixIndexes(HashSet<int> idxs1, HashSet<int> idxs2)
        {
            if (idxs1 == null || idxs1.Count == 0 || idxs2 == null || idxs2.Count == 0)
                return;

            // Pairs already in order are left as they are.
            if (idxs1.Max() < idxs2.Min())
                return;

            int max = idxs1.Max();
            // The candidates are copied to an array first, so idxs2 can be modified inside the
            // loop.
            int[] idxs2_proc = idxs2.Where(i => i <= max)
                                    .ToArray();
            foreach (int i in idxs2_proc)
            {
                // Stops once a single index is left, so idxs2 is never emptied and later Min and
                // Max calls on it do not throw.
                if(idxs2.Count > 1)
                        idxs2.Remove(i);
                else
                    break;
            }
        }

        /// <summary>
        /// True only when every index in idxs1 is below every index in idxs2; equal values fail, so
        /// {5}/{5} is not ordered. A null or empty set also fails.
        /// </summary>
        private static bool CheckIndexIntegrity(HashSet<int> idxs1, HashSet<int> idxs2)
        {
            if (idxs1 == null || idxs1.Count == 0 || idxs2 == null || idxs2.Count == 0)
                return false;

            return idxs1.Max() < idxs2.Min();
        }

        /// <summary>
        /// The range runs from the larger of the two minima to the larger of the two maxima, and
        /// members of either set inside it are kept. {2,6} and {4} give 4..6 and {4,6}; {-1000000}
        /// and {4} give {4}. A null or empty input throws from Min.
        /// </summary>
        private static HashSet<int> CalculateIndexesFrom(HashSet<int> idxs1, HashSet<int> idxs2)
        {
            int min = new int[] { idxs1.Min(), idxs2.Min() }.Max();
            int max = new int[] { idxs1.Max(), idxs2.Max() }.Max();

            HashSet<int> result = new HashSet<int>();
            foreach (int i in idxs1)
                if (i >= min && i <= max)
                    result.Add(i);
            foreach (int i in idxs2)
                if (i >= min && i <= max)
                    result.Add(i);

            if (result.Count > 0)
                return result;
            return null;
        }
        
        /// <summary>
        /// The range runs from the smaller of the two minima to the smaller of the two maxima.
        /// {5,12} and {9} give 5..9 and {5,9}; {1000000} and {9} give {9}. A null or empty input
        /// throws from Min.
        /// </summary>
        private static HashSet<int> CalculateIndexesTo(HashSet<int> idxs1, HashSet<int> idxs2)
        {
            int min = new int[] { idxs1.Min(), idxs2.Min() }.Min();
            int max = new int[] { idxs1.Max(), idxs2.Max() }.Min();

            HashSet<int> result = new HashSet<int>();
            foreach (int i in idxs1)
                if (i >= min && i <= max)
                    result.Add(i);
            foreach (int i in idxs2)
                if (i >= min && i <= max)
                    result.Add(i);

            if (result.Count > 0)
                return result;
            return null;
        }

        /// <summary>
        /// A blank or comma-only From string becomes {-1000000}, which lies below any larger index,
        /// so CalculateIndexesFrom drops it as soon as another level brings a larger start.
        /// </summary>
        private static HashSet<int> GetFromIndexes(string indexes)
        {
            return GetIndexes(indexes) ?? new HashSet<int>() { -1000000 };
        }
        
        /// <summary>
        /// A blank or comma-only To string becomes {1000000}, which lies above any smaller index,
        /// so CalculateIndexesTo drops it as soon as another level brings a smaller end.
        /// </summary>
        private static HashSet<int> GetToIndexes(string indexes)
        {
            return GetIndexes(indexes) ?? new HashSet<int>() { 1000000 };
        }

        /// <summary>
        /// Splits on commas, drops empty pieces and parses each trimmed piece as an
        /// invariant-culture int; duplicates collapse. "4, 9,4" gives {4,9}, and ",," gives null. A
        /// piece of only spaces, or one that is not an integer, makes int.Parse throw
        /// FormatException; a value out of int range throws OverflowException.
        /// </summary>
        private static HashSet<int> GetIndexes(string indexes)
        {
            if (string.IsNullOrWhiteSpace(indexes))
                return null;
            
            var result = indexes.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries)
                                .Select(i => int.Parse(i.Trim(), System.Globalization.CultureInfo.InvariantCulture))
                                .ToHashSet();
            if (result.Count == 0)
                return null;

            return result;
        }

        /// <summary>
        /// Fills the map from the four lists in a fixed order, so each key's entity list holds
        /// treasury entries first, then local government unit, other legal entity and natural
        /// person.
        /// </summary>
        private static Dictionary<string, List<NkwEntityInfo>> GetNkwEntityInfoByPartNumber(List<NkwObjectItem> treasuries, List<NkwObjectItem> localGovernmentUnits, List<NkwObjectItem> otherLegalEntities, List<NkwObjectItem> naturalPersons)
        {
            Dictionary<string, List<NkwEntityInfo>> dictionary = new Dictionary<string, List<NkwEntityInfo>>();
            AddEntityInfos(dictionary, treasuries, NkwEntityInfoType.Treasury);
            AddEntityInfos(dictionary, localGovernmentUnits, NkwEntityInfoType.LocalGovernmentUnit);
            AddEntityInfos(dictionary, otherLegalEntities, NkwEntityInfoType.OtherLegalEntity);
            AddEntityInfos(dictionary, naturalPersons, NkwEntityInfoType.NaturalPerson);
            return dictionary;
        }

        /// <summary>
        /// Creates one NkwEntityInfo per object and adds that same instance under each distinct
        /// share number in its list attribute; repeated values add it only once.
        /// </summary>
        private static void AddEntityInfos(Dictionary<string, List<NkwEntityInfo>> dictionary, List<NkwObjectItem> nkwObjects, NkwEntityInfoType type)
        {
            if (nkwObjects == null || nkwObjects.Count == 0)
                return;

            foreach (NkwObjectItem o in nkwObjects)
            {
                // Every object is expected to carry the part-number-list attribute; if it does
                // not, the attribute is null and the object is skipped.
                NkwAttributeItem attrPartNumberList = o.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_LISTA_WSKAZAN_UDZIALOW_W_PRAWIE);
                if (attrPartNumberList == null)
                    continue;
                NkwEntityInfo info = new NkwEntityInfo(o, type);

                HashSet<string> partNumbers = attrPartNumberList.NkwAttributeValues.Select(v => v.Value).ToHashSet();
                foreach( string partNumber in partNumbers)
                {
                    if (dictionary.ContainsKey(partNumber))
                        dictionary[partNumber].Add(info);
                    else
                        dictionary.Add(partNumber, new List<NkwEntityInfo>() { info });
                }
            }

        }

        /// <summary>
        /// Returns a fixed Polish display label for each of the five handled types, and null for
        /// any other value, including an undefined enum number.
        /// </summary>
        public static string GetString(NkwRelationshipInfoType type)
        {
            switch(type)
            {
                case NkwRelationshipInfoType.Ownership:
                    return "Własność";
                case NkwRelationshipInfoType.PerpetualUsufruct:
                    return "Użytkowanie wieczyste";
                case NkwRelationshipInfoType.Entitled:
                    return "Uprawnienie";
                case NkwRelationshipInfoType.RightClaimRestriction:
                    return "Prawo, roszczenie i ograniczenie";
                case NkwRelationshipInfoType.Mortgage:
                    return "Hipoteka";
            }

            return null;
        }
    }
}
