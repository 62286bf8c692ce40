/*
 * Adds the query name used by IReportHelper.DoReport to ReportBase. The shorter constructor chains
 * to the longer one with DocumentType "Repository".
 */
namespace MivoVo.Common.Reports
{
    public abstract class SearchResultReportBase : ReportBase
    {
        protected string ReportQueryName { get; }
        protected SearchResultReportBase(string reportQueryName, string id, string name, string fileName) : this("Repository", reportQueryName, id, name, fileName)
        {
        }

        protected SearchResultReportBase(string documentType, string reportQueryName, string id, string name, string fileName) : base(documentType, id, name, fileName)
        {
            ReportQueryName = reportQueryName;
        }
    }
}
