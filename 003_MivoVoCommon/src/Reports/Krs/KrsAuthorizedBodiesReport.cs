/*
 * Builds the CSV rows for the report on bodies authorized to represent an entity, taken from table
 * 2.1 of section D2. GetKrsLegalEntityItems walks three nested levels: body name values, member
 * objects and function values. At each level it combines the index ranges with those of the level
 * above, and skips a combination whose combined range fails the integrity check. It lazily yields
 * one KrsLegalEntityItemInfo per surviving combination. GetReportBody turns each item into a
 * semicolon-joined row, which it fills in with the registration and cancellation documents looked
 * up through the helper.
 */
using MivoVo.Common.Interfaces;
using MivoVo.Common.Models.Krs;
using MivoVo.Common.Reports.Krs.Info;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Common.Reports.Krs
{
    public class KrsAuthorizedBodiesReport : KrsReportBase
    {
        public KrsAuthorizedBodiesReport()
            : base("KrsAuthorizedBodiesReport", "KRS - Raport z zestawieniem organów uprawnionych do reprezentowania podmiotów (Dział 2 Rubryka 1)", "KRS - Raport z zestawieniem organów uprawnionych do reprezentowania podmiotów.csv")
        {
        }

        /// <summary>
        /// The 14 column titles must match, in order, the 14 fields that GetReportBody joins for
        /// each row, so adding or moving a column means changing both lists.
        /// </summary>
        public override String GetHeader()
        {
            return String.Join(";", new String[] {
                "Numer KRS",
                "Nazwa organu",
                "Funkcja w organie",
                "Nazwa podmiotu",
                "PESEL",
                "REGON",
                "NIP",
                "KRS",
                "Numer wpisu",
                "Data wpisu",
                "Sygnatura akt wpisu",
                "Numer wykreślenia",
                "Data wykreślenia",
                "Sygnatura akt wykreślenia" });
        }

        protected override List<String> GetReportBody(IDocumentItemHelper helper, IReportHelper queryHelper = null)
        {
            List<String> result = new List<String>();

            // GetKrsLegalEntityItems is a lazy iterator, so Count() below runs it once just to
            // test for emptiness, and the foreach then runs every index check again from the
            // start.
            var legalEntityItems = GetKrsLegalEntityItems(helper);

            // The method returns null rather than an empty list when there are no items.
            if (legalEntityItems == null || legalEntityItems.Count() == 0)
                return null;

            foreach(var legalEntityItem in legalEntityItems)
            {
                // FirstOrDefault gives the default value when a collection is empty, and that
                // value is still passed to GetKrsDocument. If the lookup yields null, the ?.
                // operators leave the three document columns null, and String.Join writes a null
                // as an empty field.
                var resgistrationDocument = helper.GetKrsDocument(legalEntityItem.RegistrationDocuments.FirstOrDefault());
                var cancelationDocument = helper.GetKrsDocument(legalEntityItem.CancelationDocuments.FirstOrDefault());

                result.Add(String.Join(";", new String[] {
                    helper.DocumentItem.DocumentNumber,
                    legalEntityItem.BodyName,
                    legalEntityItem.FunctionInBody,
                    legalEntityItem.Entity.EntityName,
                    legalEntityItem.Entity.PESEL,
                    legalEntityItem.Entity.REGON,
                    legalEntityItem.Entity.NIP,
                    legalEntityItem.Entity.KRS,
                    resgistrationDocument?.Index.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    resgistrationDocument?.Date,
                    resgistrationDocument?.Signature,
                    cancelationDocument?.Index.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    cancelationDocument?.Date,
                    cancelationDocument?.Signature
                }));
            }

            return result;
        }

        /// <summary>
        /// The method returns nothing, not an exception, when the helper, its document item or its
        /// sections are missing. Because it is an iterator, none of these checks run until the
        /// caller starts enumerating.
        /// </summary>
        public static IEnumerable<KrsLegalEntityItemInfo> GetKrsLegalEntityItems(IDocumentItemHelper helper)
        {
            if (helper == null || helper.DocumentItem == null || helper.DocumentItem.KrsSections == null || helper.DocumentItem.KrsSections.Count == 0)
                yield break;

            // Passing null as the attribute type fetches the table's objects without the
            // member-data filter used on the next query. Only the first of these objects is used,
            // as the source of the body name.
            var infoItemsObjects = helper.GetKrsObjects(KrsSectionTypeItem.SECTION_D2, KrsTableTypeItem.TABLE_2_1, null);

            if (infoItemsObjects == null || infoItemsObjects.Count == 0)
                yield break;

            var objects = helper.GetKrsObjects(KrsSectionTypeItem.SECTION_D2, KrsTableTypeItem.TABLE_2_1, KrsAttributeTypeItem.ATTRIBUTE_DANE_OSOB_WCHODZACYCH_W_SKLAD_ORGANU);

            if (objects == null || objects.Count == 0)
                yield break;

            var authorizedBodyName = infoItemsObjects.First().GetKrsAttribute(KrsAttributeTypeItem.ATTRIBUTE_NAZWA_ORGANU);

            if (authorizedBodyName == null || authorizedBodyName.KrsAttributeValues == null || authorizedBodyName.KrsAttributeValues.Count == 0)
                yield break;

            // Values are visited in NumberInAttribute order, so items come out grouped by body
            // name in attribute order. Blank body names produce no items at all.
            foreach (var authorizedBodyNameValue in authorizedBodyName.KrsAttributeValues.OrderBy(v => v.NumberInAttribute))
            {
                if (String.IsNullOrWhiteSpace(authorizedBodyNameValue.Value))
                    continue;

                var indexesFrom1 = GetFromIndexes(authorizedBodyNameValue.From);
                var indexesTo1 = GetToIndexes(authorizedBodyNameValue.To);

                var theSameIndexes = CheckTheSameIndexes(indexesFrom1, indexesTo1);

                // FixIndexes and the integrity test run only when the pair's indexes differ. A
                // pair whose indexes match is accepted without either step.
                if (!theSameIndexes)
                    FixIndexes(indexesFrom1, indexesTo1);

                if (!theSameIndexes && !CheckIndexIntegrity(indexesFrom1, indexesTo1))
                    continue;

                foreach (var krsObjectItem in objects)
                {
                    var krsEntityInfo = new KrsEntityInfo(krsObjectItem);

                    var indexes = krsEntityInfo.GetIndexes();

                    // The flag is shared with later levels, so once one level has matching
                    // indexes, every nested check below it is bypassed for that branch.
                    var memberSameIndexes = theSameIndexes | CheckTheSameIndexes(indexes.Item1, indexes.Item2);

                    if (!memberSameIndexes)
                        FixIndexes(indexes.Item1, indexes.Item2);

                    // The member's own range is combined with the body name's range. Later levels
                    // build on these combined lists, not on the member's raw ones.
                    var indexesFrom2 = CalculateIndexesFrom(indexesFrom1, indexes.Item1);
                    var indexesTo2 = CalculateIndexesTo(indexesTo1, indexes.Item2);

                    if (!memberSameIndexes && !CheckIndexIntegrity(indexesFrom2, indexesTo2))
                        continue;

                    var functionInBody = krsObjectItem.GetKrsAttribute(KrsAttributeTypeItem.ATTRIBUTE_FUNKCJA);

                    if (functionInBody == null || functionInBody.KrsAttributeValues == null || functionInBody.KrsAttributeValues.Count == 0)
                        continue;

                    // Each function value yields its own item, so the output is the product of the
                    // levels. For example, 1 body name, 2 members and 3 functions each give up to
                    // 6 items, fewer if some combinations fail the integrity check.
                    foreach (var functionInBodyValue in functionInBody.KrsAttributeValues.OrderBy(v => v.NumberInAttribute))
                    {
                        var tempFrom = GetFromIndexes(functionInBodyValue.From);
                        var tempTo = GetToIndexes(functionInBodyValue.To);

                        var functionSameIndexes = memberSameIndexes | CheckTheSameIndexes(tempFrom, tempTo);

                        if (!functionSameIndexes)
                            FixIndexes(tempFrom, tempTo);

                        var indexesFrom = CalculateIndexesFrom(indexesFrom2, tempFrom);
                        var indexesTo = CalculateIndexesTo(indexesTo2, tempTo);

                        if (!functionSameIndexes && !CheckIndexIntegrity(indexesFrom, indexesTo))
                            continue;

                        // Entries equal to -1000000 in the from list and 1000000 in the to list
                        // are dropped. Converting to a HashSet also removes duplicate indexes.
                        yield return new KrsLegalEntityItemInfo(
                            krsObjectItem, 
                            indexesFrom.Where(i => i != -1000000).ToHashSet(), 
                            indexesTo.Where(i => i != 1000000).ToHashSet(), 
                            authorizedBodyNameValue.Value, 
                            functionInBodyValue.Value);
                    }
                }
            }
        }
    }
}
