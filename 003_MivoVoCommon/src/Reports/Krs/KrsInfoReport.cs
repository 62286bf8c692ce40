/*
 * Builds a single CSV row summarising a KRS document: the entity's name, legal form, active and
 * bankruptcy flags from section 1 table 1.1, plus the document's date and file name. Returns null
 * when the document has no sections or that table has no objects.
 */
using MivoVo.Common.Interfaces;
using MivoVo.Common.Models.Krs;
using System;
using System.Collections.Generic;
using System.Linq;


namespace MivoVo.Common.Reports.Krs
{
    public class KrsInfoReport : KrsReportBase
    {
        public KrsInfoReport() : base("KrsInfoReport", "KRS - Raport z zestawieniem dokumentów", "KRS - Raport z zestawieniem dokumentów.csv") 
        {
        }

        /// <summary>
        /// Seven columns, in the order of the values joined in GetReportBody.
        /// </summary>
        public override string GetHeader() => string.Join(";", new[] {
            "Numer KRS",
            "Nazwa podmiotu",
            "Oznaczenie formy prawnej",
            "Czy podmiot aktywny?",
            "Czy podmiot w upadłości?",
            "Data odpisu",
            "Nazwa dokumentu"
        });

        protected override List<string> GetReportBody(IDocumentItemHelper helper, IReportHelper queryHelper = null)
        {
            if (helper == null ||
                helper.DocumentItem == null ||
                helper.DocumentItem.KrsSections == null ||
                helper.DocumentItem.KrsSections.Count == 0)
            {
                return null;
            }

            // Only the first object of table 1.1 is used below, so the report yields at most one
            // row per document.
            List<KrsObjectItem> krsObjects = helper.GetKrsObjects(KrsSectionTypeItem.SECTION_D1, KrsTableTypeItem.TABLE_1_1);

            if (krsObjects == null || krsObjects.Count == 0)
            {
                return null;
            }

            KrsObjectItem krsObjectItem = krsObjects.First();
            // The entity counts as active while the last value of the table 1.1 REGON/NIP attribute
            // (REGON where a document has only that) has "-" as its deletion reference, as in the
            // folder report. When the attribute is missing, the report prints "NIE".
            bool? isActive = (krsObjectItem.GetKrsAttribute(KrsAttributeTypeItem.ATTRIBUTE_REGON_NIP) ?? krsObjectItem.GetKrsAttribute(KrsAttributeTypeItem.ATTRIBUTE_REGON))?.GetLastKrsAttributeValue()?.To?.Equals("-");

            List<string> bodyList = new List<string>();
            // A null isActive, from a missing attribute or value, prints "NIE" just as false does.
            // A missing document date leaves its column empty.
            bodyList.Add(string.Join(";", new[] {
                    helper.DocumentItem.DocumentNumber,
                    krsObjectItem.EntityName,
                    krsObjectItem.LegalForm,
                    (isActive.HasValue && isActive.Value) ? "TAK" : "NIE",
                    krsObjectItem.Bankruptcy ? "TAK" : "NIE",
                    helper.DocumentItem.DocumentDate.HasValue ? helper.DocumentItem.DocumentDate.Value.ToString("yyyy-MM-dd HH:mm:ss") : "",
                    helper.DocumentItem.FileName
                }));

            return bodyList;
        }
    }
}
