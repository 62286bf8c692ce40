/*
 * Lists shareholders from section 1 table 1.7 of a KRS document as CSV rows: one row per holder
 * or, when the holder has share values, one per share value. GetKrsLegalEntityItems lazily yields
 * the row data. For each holder, in NumberInParent order, it reads the registration and
 * cancellation index sets and trims and checks them with the base helpers. It then narrows them to
 * each share value's own window. GetReportBody resolves the first index of each set to a change
 * document and writes that document's number, date and signature next to the holder's identifiers
 * and share value.
 */
using MivoVo.Common.Interfaces;
using MivoVo.Common.Models.Krs;
using MivoVo.Common.Reports.Krs.Info;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MivoVo.Common.Reports.Krs
{
    public class KrsStareholdersReport : KrsReportBase
    {
        
        public KrsStareholdersReport() : base("KrsShareholdersReport","KRS - Raport z zestawieniem wspólników/akcjonariuszy podmiotów (Dział 1 Rubryka 7)", "KRS - Raport z zestawieniem wspólników i akcjonariuszy podmiotów.csv") 
        {
        }


        /// <summary>
        /// Twelve columns, in the order GetReportBody joins them.
        /// </summary>
        public override string GetHeader() => string.Join(";", new[] {
            "Numer KRS",
            "Nazwa podmiotu",
            "PESEL",
            "REGON",
            "KRS",
            "Posiadane udziały",
            "Numer wpisu",
            "Data wpisu",
            "Sygnatura akt wpisu",
            "Numer wykreślenia",
            "Data wykreślenia",
            "Sygnatura akt wykreślenia"
        });

        protected override List<string> GetReportBody(IDocumentItemHelper helper, IReportHelper queryHelper = null)
        {
            List<string> bodyList = new List<string>();

            IEnumerable<KrsLegalEntityItemInfo> krsLegalEntityItems = GetKrsLegalEntityItems(helper);

            // Count() consumes the iterator and foreach restarts it, so all the index work runs
            // twice per report.
            if(krsLegalEntityItems == null || krsLegalEntityItems.Count() == 0)
                return null;

            foreach (KrsLegalEntityItemInfo item in krsLegalEntityItems) 
            {
                KrsDocumentItem registrationDocument = helper.GetKrsDocument(item.RegistrationDocuments.FirstOrDefault());
                KrsDocumentItem cancelationDocument = helper.GetKrsDocument(item.CancelationDocuments.FirstOrDefault());

                // Only the share value has semicolons turned into commas; the other fields are
                // joined as they are.
                bodyList.Add(string.Join(";", new[] { 
                    helper.DocumentItem.DocumentNumber,
                    item.Entity.EntityName, 
                    item.Entity.PESEL,
                    item.Entity.REGON,
                    item.Entity.KRS,
                    item.ParticipationValue?.Replace(";", ","),
                    registrationDocument?.Index.ToString(CultureInfo.InvariantCulture),
                    registrationDocument?.Date,
                    registrationDocument?.Signature,
                    cancelationDocument?.Index.ToString(CultureInfo.InvariantCulture),
                    cancelationDocument?.Date,
                    cancelationDocument?.Signature
                }));
            }

            return bodyList;
        }


        public static IEnumerable<KrsLegalEntityItemInfo> GetKrsLegalEntityItems(IDocumentItemHelper helper) 
        {
            if (helper == null || 
                helper.DocumentItem == null || 
                helper.DocumentItem.KrsSections == null ||
                helper.DocumentItem.KrsSections.Count == 0)
            {
                yield break;
            }

            #region Section 1G (Table 1_7 - Wspólnicy kapitałowi)

            KrsSectionItem sectionD1 = helper.DocumentItem.GetKrsSection(KrsSectionTypeItem.SECTION_D1);

            if (sectionD1 == null || sectionD1.KrsTables.Count == 0)
            {
                yield break;
            }

            KrsTableItem table_1_7 = sectionD1.GetKrsTable(KrsTableTypeItem.TABLE_1_7);

            if (table_1_7 != null && table_1_7.KrsObjects.Count > 0)
            {
                // The lowercased title gives the function label. A title containing "wspólni"
                // yields "wspólnik"; otherwise one containing "akcjonariusz" yields
                // "akcjonariusz"; otherwise the lowercased title itself is used. A title with both
                // yields "wspólnik", since the replacement no longer contains "akcjonariusz".
                string functionInBody = table_1_7.Title?.ToLower();

                if (functionInBody != null)
                {
                    if (functionInBody.Contains("wspólni"))
                        functionInBody = "wspólnik";

                    if (functionInBody.Contains("akcjonariusz"))
                        functionInBody = "akcjonariusz";
                }

                foreach (KrsObjectItem table_1_7_Object in table_1_7.KrsObjects.OrderBy(o => o.NumberInParent))
                {
                    KrsEntityInfo krsEntityInfo = new KrsEntityInfo(table_1_7_Object);

                    Tuple<HashSet<int>, HashSet<int>> indexes = krsEntityInfo.GetIndexes();

                    // Equal sets (by count, min and max) skip trimming and the order check. So a
                    // holder registered and cancelled in the same entry, from {2} to {2}, is kept.
                    bool theSameIndexes = CheckTheSameIndexes(indexes.Item1, indexes.Item2);

                    // FixIndexes trims indexes.Item2 in place, and the share values below are
                    // narrowed against that trimmed set.
                    if(!theSameIndexes)
                        FixIndexes(indexes.Item1, indexes.Item2);

                    // The holder is dropped when the order still fails. From {3} with to {2} keeps
                    // to {2} after FixIndexes, and 3 < 2 is false.
                    if(!theSameIndexes && !CheckIndexIntegrity(indexes.Item1, indexes.Item2))
                        continue; 

                    KrsAttributeItem udzialy = table_1_7_Object.GetKrsAttribute(KrsAttributeTypeItem.ATTRIBUTE_POSIADANE_PRZEZ_WSPOLNIKA_UDZIALY);

                    #region single value

                    // Without share values, the holder's own window is emitted with a null
                    // participation value.
                    if (udzialy == null || udzialy.KrsAttributeValues == null || udzialy.KrsAttributeValues.Count == 0)
                    {
                        yield return new KrsLegalEntityItemInfo(
                                        table_1_7_Object,
                                        indexes.Item1.Where(i => i != -1000000).ToHashSet(),
                                        indexes.Item2.Where(i => i != 1000000).ToHashSet(),
                                        null,
                                        functionInBody,
                                        null
                                    );
                    }
                    #endregion
                    #region multiple values
                    else
                    {
                        // Worked case: the holder has from {1} and to {1000000}; a value's From
                        // "4" and To "-" give {4} and {1000000}. The narrowed window is {4} to
                        // {1000000}, which passes the check and, once the fallbacks are dropped,
                        // yields entry 4 with an empty cancellation set.
                        foreach (KrsAttributeValueItem udzialyValue in udzialy.KrsAttributeValues.OrderBy(v=>v.NumberInAttribute))
                        {
                            var tempFrom = GetFromIndexes(udzialyValue.From);
                            // A value whose To is empty or "-" gets {1000000}, so the holder's own
                            // end bounds its window.
                            var tempTo = GetToIndexes(udzialyValue.To);

                            // Each value combines the holder's result with its own, so one value's
                            // result does not carry into the remaining values.
                            bool valueSameIndexes = theSameIndexes | CheckTheSameIndexes(tempFrom, tempTo);

                            if (!valueSameIndexes)
                                FixIndexes(tempFrom, tempTo);

                            // These can return null when the sets do not overlap. When
                            // valueSameIndexes is true, the check is skipped and .Where below would
                            // throw.
                            var indexesFrom = CalculateIndexesFrom(indexes.Item1, tempFrom);
                            var indexesTo = CalculateIndexesTo(indexes.Item2, tempTo);

                            // A value window whose start is not before its end is skipped, while
                            // the holder's other values still produce rows.
                            if (!valueSameIndexes && !CheckIndexIntegrity(indexesFrom, indexesTo))
                                continue;

                            yield return new KrsLegalEntityItemInfo(
                                            table_1_7_Object,
                                            indexesFrom.Where(i => i != -1000000).ToHashSet(),
                                            indexesTo.Where(i => i != 1000000).ToHashSet(),
                                            null,
                                            functionInBody,
                                            udzialyValue.Value
                                        );


                        }
                    }
                    #endregion

                }
            }
            #endregion
        }
    }
}
