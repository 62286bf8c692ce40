/*
 * Builds the CSV report on natural persons with four columns. The rows come from the query that
 * IReportHelper.DoReport runs under this report's ReportQueryName, and each row becomes one line.
 */
using MivoVo.Common.Interfaces;
using System.Collections.Generic;
using System.Data;

namespace MivoVo.Common.Reports
{
    public class NaturalPersonsReport : SearchResultReportBase
    {
        public NaturalPersonsReport() : base("Osoby fizyczne", "NaturalPersonsReport", "Repozytorium - Zestawienie osób fizycznych", "Repozytorium - Zestawienie osób fizycznych.csv")
        {
        }

        public override string GetHeader()
        {
            return string.Join(";", "Nazwisko i imiona", "PESEL", "NIP", "Dokumenty");
        }

        protected override List<string> GetReportBody(IDocumentItemHelper helper, IReportHelper queryHelper)
        {
            DataTable dataTable = queryHelper.DoReport(ReportQueryName);
            // A missing or empty table yields null rather than an empty list, and
            // ReportBase.GetReport then returns null as well.
            if (dataTable == null || dataTable.Rows.Count == 0)
            {
                return null;
            }

            var reportContent = new List<string>();
            foreach (DataRow r in dataTable.Rows)
            {
                // Each cell's ';' is replaced by ',' so the delimiter only ever separates the four
                // fields.
                reportContent.Add(string.Join(";"
                    , r[0].ToString().Replace(';', ',')
                    , r[1].ToString().Replace(';', ',')
                    , r[2].ToString().Replace(';', ',')
                    , r[3].ToString().Replace(';', ',')
                    ));
            }

            return reportContent;
        }
    }
}
