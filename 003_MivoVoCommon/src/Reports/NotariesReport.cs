/*
 * Builds the two-column CSV report on notaries, with one line per row that DoReport returns for
 * this report's query, or null when there are no rows.
 */
using MivoVo.Common.Interfaces;
using System.Collections.Generic;
using System.Data;

namespace MivoVo.Common.Reports
{
    public class NotariesReport : SearchResultReportBase
    {
        public NotariesReport() : base("Notariusze", "NotariesReport", "Repozytorium - Zestawienie notariuszy", "Repozytorium - Zestawienie notariuszy.csv")
        {
        }

        public override string GetHeader()
        {
            return string.Join(";", "Nazwisko i imiona", "Dokumenty");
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
                // Only the first two columns of each row are read. Their ';' characters become ','
                // so each line has one separator.
                reportContent.Add(string.Join(";"
                    , r[0].ToString().Replace(';', ',')
                    , r[1].ToString().Replace(';', ',')
                    ));
            }

            return reportContent;
        }
    }
}
