/*
 * Builds the five-column CSV report on related land-register books. GetReportBody turns every row
 * returned by IReportHelper.DoReport for this report's query into one semicolon-joined line, and
 * ReportBase.GetReport may mask it afterwards.
 */
using MivoVo.Common.Interfaces;
using System.Collections.Generic;
using System.Data;

namespace MivoVo.Common.Reports
{
    public class NkwRelatedDocumentsReport : SearchResultReportBase
    {
        /// <summary>
        /// The first argument is the query name passed to DoReport, and "NkwRelatedDocuments"
        /// becomes Id. DocumentType defaults to "Repository".
        /// </summary>
        public NkwRelatedDocumentsReport() : base("Raport z zestawieniem ksiąg wieczystych w relacji", "NkwRelatedDocuments", "KW - Raport z zestawieniem ksiąg wieczystych w relacji", "KW - Raport z zestawieniem ksiąg wieczystych w relacji.csv")
        {
        }

        public override string GetHeader()
        {
            return string.Join(";", "Numer księgi", "Numer księgi w relacji", "Dziedzina relacji", "Rodzaj relacji", "Inforamcja dodatkowa");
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
                // Semicolons inside cells turn into commas, so every line splits into exactly the
                // five header columns.
                reportContent.Add(string.Join(";"
                    , r[0].ToString().Replace(';', ',')
                    , r[1].ToString().Replace(';', ',')
                    , r[2].ToString().Replace(';', ',')
                    , r[3].ToString().Replace(';', ',')
                    , r[4].ToString().Replace(';', ',')
                    ));
            }

            return reportContent;
        }
    }
}
