using MivoVo.Common.Interfaces;
using System.Collections.Generic;
using System.Data;

namespace MivoVo.Common.Reports
{
    public class LegalEntitiesReportOld : SearchResultReportBase
    {
        /// <summary>
        /// Uses the same query name as LegalEntitiesReport but expects one column fewer, so the
        /// query must return six columns in this order.
        /// </summary>
        public LegalEntitiesReportOld() : base("Osoby prawne lub jednostki organizacyjne niebędące osobami prawnymi", "LegalEntitiesReport", "Repozytorium - Zestawienie osób prawnych i jednostek organizacyjnych niebędących osobami prawnymi", "Repozytorium - Zestawienie osób prawnych i jednostek organizacyjnych niebędących osobami prawnymi.csv")
        {
        }
        public override string GetHeader()
        {
            return string.Join(";", "Nazwa podmiotu", "KRS", "REGON", "NIP", "PESEL", "Dokumenty");
        }

        /// <summary>
        /// Column order must match the six header fields, without the entity type column.
        /// </summary>
        protected override List<string> GetReportBody(IDocumentItemHelper helper, IReportHelper queryHelper)
        {
            DataTable dataTable = queryHelper.DoReport(ReportQueryName);
            if (dataTable == null || dataTable.Rows.Count == 0)
            {
                return null;
            }

            var reportContent = new List<string>();
            foreach (DataRow r in dataTable.Rows)
            {
                // Semicolons inside values become commas so every row keeps six fields matching
                // the header.
                reportContent.Add(string.Join(";"
                    , r[0].ToString().Replace(';', ',')
                    , r[1].ToString().Replace(';', ',')
                    , r[2].ToString().Replace(';', ',')
                    , r[3].ToString().Replace(';', ',')
                    , r[4].ToString().Replace(';', ',')
                    , r[5].ToString().Replace(';', ',')
                    ));
            }

            return reportContent;
        }
    }
}
