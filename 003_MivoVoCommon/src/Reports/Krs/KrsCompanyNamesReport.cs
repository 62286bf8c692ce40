/*
 * Builds CSV rows listing each recorded name of the entity from table 1.1 of section D1. Each name
 * value becomes one row, with its registration and cancellation documents picked from the first
 * element of its from and to index lists. A value whose indexes differ and fail the integrity
 * check produces no row.
 */
using MivoVo.Common.Interfaces;
using MivoVo.Common.Models.Krs;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Common.Reports.Krs
{
    public class KrsCompanyNamesReport : KrsReportBase
    {
        public KrsCompanyNamesReport()
            : base("KrsComapanyNamesReport", "KRS - Raport z zestawieniem nazw podmiotów (Dział 1 Rubryka 1)", "KRS - Raport z zestawieniem nazw podmiotów.csv")
        {
        }

        /// <summary>
        /// The header has 8 columns, matching the order of the fields joined in each row below.
        /// </summary>
        public override String GetHeader()
        {
            return String.Join(";", new String[] {
                "Numer KRS",
                "Nazwa podmiotu",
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
            // Missing document data gives null. A document whose table has no usable names gives
            // an empty list instead, because the final return does not convert an empty list.
            if (helper == null || helper.DocumentItem == null || helper.DocumentItem.KrsSections == null || helper.DocumentItem.KrsSections.Count == 0)
                return null;

            var result = new List<String>();

            var mainSection = helper.DocumentItem.GetKrsSection(KrsSectionTypeItem.SECTION_D1);

            if (mainSection == null || mainSection.KrsTables.Count == 0)
                return null;


            var entityTable = mainSection.GetKrsTable(KrsTableTypeItem.TABLE_1_1);

            if (entityTable != null && entityTable.KrsObjects.Count > 0)
            {
                // Only the object with the lowest NumberInParent is read. Any other objects in
                // table 1.1 are ignored.
                var mainEntityTableItem = entityTable.KrsObjects.OrderBy(o => o.NumberInParent).FirstOrDefault();

                if (mainEntityTableItem != null && entityTable.KrsObjects.Count > 0)
                {
                    var entityNameAttribute = mainEntityTableItem.GetKrsAttribute(KrsAttributeTypeItem.ATTRIBUTE_NAZWA_PODMIOTU);

                    // The fallback attribute is used only when the first one is absent. A first
                    // attribute that is present but has no values is not replaced.
                    if (entityNameAttribute == null)
                        entityNameAttribute = mainEntityTableItem.GetKrsAttribute(KrsAttributeTypeItem.ATTRIBUTE_NAZWA);

                    if (entityNameAttribute != null && entityNameAttribute.KrsAttributeValues != null && entityNameAttribute.KrsAttributeValues.Count > 0)
                    {
                        // Name values are visited in NumberInAttribute order, so the rows list
                        // names in attribute order.
                        foreach (var nameValue in entityNameAttribute.KrsAttributeValues.OrderBy(v => v.NumberInAttribute))
                        {
                            var indexesFrom = GetFromIndexes(nameValue.From);
                            var indexesTo = GetToIndexes(nameValue.To);

                            var theSameIndexes = CheckTheSameIndexes(indexesFrom, indexesTo);

                            if (!theSameIndexes)
                                FixIndexes(indexesFrom, indexesTo);

                            if (!theSameIndexes && !CheckIndexIntegrity(indexesFrom, indexesTo))
                                continue;

                            // An empty index list passes its default value to GetKrsDocument. When
                            // the lookup gives null, the document columns are left empty.
                            var from = helper.GetKrsDocument(indexesFrom.FirstOrDefault());
                            var to = helper.GetKrsDocument(indexesTo.FirstOrDefault());

                            // Semicolons in the name are replaced with commas to keep the column
                            // count fixed.
                            result.Add(String.Join(";", new string[] {
                                helper.DocumentItem.DocumentNumber,
                                nameValue.Value?.Replace(';', ','),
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

            return result;
        }
    }
}
