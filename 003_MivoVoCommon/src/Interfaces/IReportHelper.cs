/*
 * Runs a report chosen by its name and returns the results as a DataTable.
 */
using System.Data;

namespace MivoVo.Common.Interfaces
{
    public interface IReportHelper
    {
        DataTable DoReport(string reportName);
    }
}
