/*
 * Builds CSV rows listing the head office and address of the entity from table 1.2 of section D1,
 * and those of each branch from table 1.3. Every row pairs one value of each attribute involved.
 * It takes its registration and cancellation documents from the first element of the index range
 * combined across those values. Combinations are dropped when the integrity check fails, unless a
 * level's indexes match, and that pass is carried down to the nested loops. Rows for the main
 * entity come first, then branch rows. The method returns null when no row was produced.
 */
using MivoVo.Common.Interfaces;
using MivoVo.Common.Models.Krs;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Common.Reports.Krs
{
    public class KrsCompanyAddressesReport : KrsReportBase
    {
        public KrsCompanyAddressesReport()
            : base("KrsCompanyAddressesReport", "KRS - Raport z zestawieniem siedzib i adresów podmiotów (Dział 1 Rubryka 2 i 3)", "KRS - Raport z zestawieniem siedzib i adresów podmiotów.csv")
        {
        }

        /// <summary>
        /// The header has 10 columns. The branch-name column stays empty in main-entity rows,
        /// because a null field joins as an empty string.
        /// </summary>
        public override String GetHeader()
        {
            return String.Join(";", new String[] {
                "Numer KRS",
                "Siedziba",
                "Adres",
                "Nazwa oddziału",
                "Numer wpisu",
                "Data wpisu",
                "Sygnatura akt wpisu",
                "Numer wykreślenia",
                "Data wykreślenia",
                "Sygnatura akt wykreślenia"
            });
        }

        protected override List<String> GetReportBody(IDocumentItemHelper helper, IReportHelper queryHelper = null)
        {
            // Missing or empty document data gives null, the same result as a document with no
            // rows at all.
            if (helper == null || helper.DocumentItem == null || helper.DocumentItem.KrsSections == null || helper.DocumentItem.KrsSections.Count == 0)
                return null;

            var result = new List<String>();

            var mainSection = helper.DocumentItem.GetKrsSection(KrsSectionTypeItem.SECTION_D1);

            // Without a D1 section that has tables, neither the main entity nor any branch is
            // reported.
            if (mainSection == null || mainSection.KrsTables.Count == 0)
                return null;

            var entityAddTable = mainSection.GetKrsTable(KrsTableTypeItem.TABLE_1_2);

            if (entityAddTable != null && entityAddTable.KrsObjects.Count > 0)
            {
                // Only the object with the lowest NumberInParent is read from table 1.2. Any
                // further objects in that table are ignored.
                var mainEntityAddTableItem = entityAddTable.KrsObjects.OrderBy(o => o.NumberInParent).FirstOrDefault();

                if (mainEntityAddTableItem != null && entityAddTable.KrsObjects.Count > 0)
                {
                    var headOfficeAttribute = mainEntityAddTableItem.GetKrsAttribute(KrsAttributeTypeItem.ATTRIBUTE_SIEDZIBA);
                    var addresEntityAttribute = mainEntityAddTableItem.GetKrsAttribute(KrsAttributeTypeItem.ATTRIBUTE_ADRES);

                    // Both the head office and the address attribute must have values. If either
                    // is missing, no main-entity rows are written, but the branch part below still
                    // runs.
                    if (headOfficeAttribute != null && headOfficeAttribute.KrsAttributeValues != null && headOfficeAttribute.KrsAttributeValues.Count > 0 
                        && addresEntityAttribute != null && addresEntityAttribute.KrsAttributeValues != null && addresEntityAttribute.KrsAttributeValues.Count > 0)
                    {
                        // The loops form the cross product: 2 head office values and 3 address
                        // values give up to 6 rows.
                        foreach (var headOfficeValue in headOfficeAttribute.KrsAttributeValues.OrderBy(v => v.NumberInAttribute))
                        {
                            var indexesFrom = GetFromIndexes(headOfficeValue.From);
                            var indexesTo = GetToIndexes(headOfficeValue.To);

                            // Each address combines the head office's result with its own, so one
                            // address's result does not carry into the remaining addresses.
                            var theSameIndexes = CheckTheSameIndexes(indexesFrom, indexesTo);

                            if (!theSameIndexes)
                                FixIndexes(indexesFrom, indexesTo);

                            // A head office value whose own indexes differ and fail the integrity
                            // check is skipped along with all its addresses.
                            if (!theSameIndexes && !CheckIndexIntegrity(indexesFrom, indexesTo))
                                continue;

                            foreach (var addresAttribute in addresEntityAttribute.KrsAttributeValues.OrderBy(v => v.NumberInAttribute))
                            {
                                var tempFrom = GetFromIndexes(addresAttribute.From);
                                var tempTo = GetToIndexes(addresAttribute.To);

                                var addressSameIndexes = theSameIndexes | CheckTheSameIndexes(tempFrom, tempTo);

                                if (!addressSameIndexes)
                                    FixIndexes(tempFrom, tempTo);

                                // The address range is combined with the head office range, so a
                                // row's dates reflect both values.
                                var indexesFrom1 = CalculateIndexesFrom(indexesFrom, tempFrom);
                                var indexesTo1 = CalculateIndexesTo(indexesTo, tempTo);

                                if (!addressSameIndexes && !CheckIndexIntegrity(indexesFrom1, indexesTo1))
                                    continue;

                                // Only the first element of each combined list picks the document.
                                // An empty list passes its default value to GetKrsDocument, and a
                                // null lookup result leaves the document columns empty.
                                var from = helper.GetKrsDocument(indexesFrom1.FirstOrDefault());
                                var to = helper.GetKrsDocument(indexesTo1.FirstOrDefault());

                                // Semicolons inside values become commas, so a value cannot split
                                // into extra columns. The branch-name field is deliberately null
                                // here.
                                result.Add(String.Join(";", new string[] {
                                    helper.DocumentItem.DocumentNumber,
                                    headOfficeValue.Value?.Replace(';', ','),
                                    addresAttribute.Value?.Replace(';', ','),
                                    null,
                                    from?.Index.ToString(System.Globalization.CultureInfo.InvariantCulture),
                                    from?.Date,
                                    from?.Signature,
                                    to?.Index.ToString(System.Globalization.CultureInfo.InvariantCulture),
                                    to?.Date,
                                    to?.Signature
                                }));
                            }
                        }
                    }
                }
            }

            // The branch table is processed even when the main entity produced no rows.
            var branchAddTable = mainSection.GetKrsTable(KrsTableTypeItem.TABLE_1_3);

            if (branchAddTable != null && branchAddTable.KrsObjects.Count > 0)
            {
                // Every branch object is visited, ordered by NumberInParent, so branch rows follow
                // table order.
                foreach (var branchAddTableItem in branchAddTable.KrsObjects.OrderBy(o => o.NumberInParent))
                {
                    if (branchAddTableItem != null && branchAddTable.KrsObjects.Count > 0)
                    {
                        var branchNameAttribute = branchAddTableItem.GetKrsAttribute(KrsAttributeTypeItem.ATTRIBUTE_FIRMA_ODDZIALU);
                        var headOfficeAttribute = branchAddTableItem.GetKrsAttribute(KrsAttributeTypeItem.ATTRIBUTE_SIEDZIBA);
                        var addresEntityAttribute = branchAddTableItem.GetKrsAttribute(KrsAttributeTypeItem.ATTRIBUTE_ADRES);

                        // All three attributes are required. A branch missing its name, head
                        // office or address contributes no rows.
                        if (branchNameAttribute != null && branchNameAttribute.KrsAttributeValues != null && branchNameAttribute.KrsAttributeValues.Count > 0
                            && headOfficeAttribute != null && headOfficeAttribute.KrsAttributeValues != null && headOfficeAttribute.KrsAttributeValues.Count > 0
                            && addresEntityAttribute != null && addresEntityAttribute.KrsAttributeValues != null && addresEntityAttribute.KrsAttributeValues.Count > 0)
                        {
                            // Nesting runs from branch name to head office to address, so a branch
                            // with 1 name, 2 head offices and 2 addresses yields up to 4 rows.
                            foreach (var branchNameValue in branchNameAttribute.KrsAttributeValues.OrderBy(v => v.NumberInAttribute))
                            {
                                var indexesFrom = GetFromIndexes(branchNameValue.From);
                                var indexesTo = GetToIndexes(branchNameValue.To);

                                var theSameIndexes = CheckTheSameIndexes(indexesFrom, indexesTo);

                                if (!theSameIndexes)
                                    FixIndexes(indexesFrom, indexesTo);
                                
                                if (!theSameIndexes && !CheckIndexIntegrity(indexesFrom, indexesTo))
                                    continue;

                                foreach (var headOfficeValue in headOfficeAttribute.KrsAttributeValues.OrderBy(v => v.NumberInAttribute))
                                {
                                    var tempFrom1 = GetFromIndexes(headOfficeValue.From);
                                    var tempTo1 = GetToIndexes(headOfficeValue.To);

                                    // The branch name's match flag is ORed in, so a matching
                                    // branch name bypasses every check for its head offices and
                                    // addresses.
                                    var headOfficeSameIndexes = theSameIndexes | CheckTheSameIndexes(tempFrom1, tempTo1);

                                    if (!headOfficeSameIndexes)
                                        FixIndexes(tempFrom1, tempTo1);
                                    
                                    // Head office is checked alone here, and the combined range
                                    // below uses branch name, head office and address.
                                    if (!headOfficeSameIndexes && !CheckIndexIntegrity(tempFrom1, tempTo1))
                                        continue;

                                    foreach (var addresAttribute in addresEntityAttribute.KrsAttributeValues.OrderBy(v => v.NumberInAttribute))
                                    {
                                        var tempFrom = GetFromIndexes(addresAttribute.From);
                                        var tempTo = GetToIndexes(addresAttribute.To);

                                        // The flag is inherited from the head office level, which
                                        // already includes the branch name's flag.
                                        var addressSameIndexes = headOfficeSameIndexes | CheckTheSameIndexes(tempFrom, tempTo);

                                        if (!addressSameIndexes)
                                            FixIndexes(tempFrom, tempTo);

                                        // Dates come from the branch name and head office combined
                                        // with the address range.
                                        var indexesFrom1 = CalculateIndexesFrom(CalculateIndexesFrom(indexesFrom, tempFrom1), tempFrom);
                                        var indexesTo1 = CalculateIndexesTo(CalculateIndexesTo(indexesTo, tempTo1), tempTo);

                                        // The combined three-way range can still fail here, even
                                        // though each value passed its own check above.
                                        if (!addressSameIndexes && !CheckIndexIntegrity(indexesFrom1, indexesTo1))
                                            continue;

                                        var from = helper.GetKrsDocument(indexesFrom1.FirstOrDefault());
                                        var to = helper.GetKrsDocument(indexesTo1.FirstOrDefault());

                                        // The columns follow the header order: KRS number, head
                                        // office, address, branch name, then the registration and
                                        // cancellation documents.
                                        result.Add(String.Join(";", new string[] {
                                            helper.DocumentItem.DocumentNumber,
                                            headOfficeValue.Value?.Replace(';', ','),
                                            addresAttribute.Value?.Replace(';', ','),
                                            branchNameValue.Value?.Replace(';', ','),
                                            from?.Index.ToString(System.Globalization.CultureInfo.InvariantCulture),
                                            from?.Date,
                                            from?.Signature,
                                            to?.Index.ToString(System.Globalization.CultureInfo.InvariantCulture),
                                            to?.Date,
                                            to?.Signature
                                        }));
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // An empty result becomes null, so a document with tables but no usable values looks
            // the same as one without data.
            return result.Count == 0 ? null : result;
        }
    }
}
