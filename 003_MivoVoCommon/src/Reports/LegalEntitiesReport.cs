/*
 * Builds the CSV report on legal entities. GetHeader supplies seven semicolon-separated column
 * titles. GetReportBody fetches a table through IReportHelper.DoReport, using the query named by
 * the first constructor argument, and turns each row into one line.
 */
using MivoVo.Common.Interfaces;
using System.Collections.Generic;
using System.Data;

namespace MivoVo.Common.Reports
{
    public class LegalEntitiesReport : SearchResultReportBase
    {
        /// <summary>
        /// The four-argument base constructor makes the first string ReportQueryName and the second
        /// Id, and sets DocumentType to "Repository".
        /// </summary>
        public LegalEntitiesReport() : base("Podmioty", "LegalEntitiesReport", "Repozytorium - Zestawienie podmiotów", "Repozytorium - Zestawienie podmiotów.csv")
        {
        }

        public override string GetHeader()
        {
            return string.Join(";", "Nazwa podmiotu", "Typ podmiotu", "KRS", "REGON", "NIP", "PESEL", "Dokumenty");
        }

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
                // A ';' inside any cell becomes ',', so each line keeps exactly seven fields that
                // line up with the header.
                reportContent.Add(string.Join(";"
                    , r[0].ToString().Replace(';', ',')
                    , r[1].ToString().Replace(';', ',')
                    , r[2].ToString().Replace(';', ',')
                    , r[3].ToString().Replace(';', ',')
                    , r[4].ToString().Replace(';', ',')
                    , r[5].ToString().Replace(';', ',')
                    , r[6].ToString().Replace(';', ',')
                    ));
            }

            return reportContent;
        }
    }
}
