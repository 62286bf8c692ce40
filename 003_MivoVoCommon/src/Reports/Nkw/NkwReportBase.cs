/*
 * Passes the fixed "KW" as the first ReportBase argument for every report derived from this class.
 */
using MivoVo.Common.Reports.Nkw.Info;

namespace MivoVo.Common.Reports.Nkw
{
    public abstract class NkwReportBase : ReportBase
    {
        protected NkwReportBase(string id, string name, string fileName) : base("KW", id, name, fileName)
        {
        }
    }
}
