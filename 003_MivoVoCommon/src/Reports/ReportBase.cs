/*
 * Forms the base of every CSV report. Subclasses supply the header and body lines, and GetReport
 * wraps GetReportBody, masking characters when the product is unlicensed. A static lazily built
 * list holds one instance of each registered report.
 */
using MivoVo.Common.Interfaces;
using MivoVo.Common.Reports.Krs;
using MivoVo.Common.Reports.Nkw;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Common.Reports
{
    public abstract class ReportBase
    {
        /// <summary>
        /// Stays null until Reports is first read, then keeps the same instances for the life of
        /// the process.
        /// </summary>
        private static List<ReportBase> _reports;
        /// <summary>
        /// In demo mode, every tenth character of a line is the one masked.
        /// </summary>
        private int demoModuloNumber = 10;

        protected ReportBase(string documentType, string id, string name, string fileName)
        {
            DocumentType = documentType;
            Id = id;
            Name = name;
            FileName = fileName;

            // Demo mode is on when either registry value is blank or the key does not equal the
            // one derived from the request, as in PdfReport.
            var productKeyRequest = MivoVo.Utils.Registry.GetParameterValue("ProductKeyRequest");
            var productKey = MivoVo.Utils.Registry.GetParameterValue("ProductKey");

            // Demo is computed once here from registry values. A change to the key takes effect
            // only for report objects created afterwards.
            Demo = string.IsNullOrWhiteSpace(productKeyRequest) || string.IsNullOrWhiteSpace(productKey)
                   || !productKey.Equals(MivoVo.Utils.Helpers.GetProductKey(productKeyRequest));
        }

        public abstract string GetHeader();

        protected abstract List<string> GetReportBody(IDocumentItemHelper helper = null, IReportHelper queryHelper = null);

        public string[] GetReport(IDocumentItemHelper helper = null, IReportHelper queryHelper = null)
        {
            // Only the body lines pass through here. GetHeader is called separately, so the header
            // is never masked.
            List<string> rawReport = GetReportBody(helper, queryHelper);
            if (rawReport == null)
            {
                return null;
            }

            if (Demo)
            {
                // Each body line is masked on its own, so the tenth-character count restarts at
                // the start of every line.
                return rawReport.Select(reportLine => GetDemoText(reportLine)).ToArray();
            }

            return rawReport.ToArray();
        }

        private string GetDemoText(string inputText)
        {
            if (string.IsNullOrWhiteSpace(inputText))
            {
                // Null, empty and whitespace-only lines come back unchanged.
                return inputText;
            }

            char[] chars = inputText.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                // Indices 9, 19, 29, and so on become '_' unless they hold ';', so the field count
                // stays intact. For example, "ABCDEFGHIJKL" gives "ABCDEFGHI_KL".
                if ((i % demoModuloNumber).Equals(demoModuloNumber - 1) && !chars[i].Equals(';'))
                    chars[i] = '_';
            }

            return new string(chars);
        }

        public string Id { get; }

        public string Name { get; }

        public string DocumentType { get; }

        public string FileName { get; }

        protected bool Demo { get; }

        public static List<ReportBase> Reports
        {
            get
            {
                // Constructing the list runs every report constructor, so each one reads the
                // registry at this point.
                if (_reports == null)
                {
                    _reports = new List<ReportBase>()
                    {
                        new NkwDocumentsReport(), new NkwEntitledsReport(), new NkwInfoReport(),
                        new NkwMortgagesReport(), new NkwOwnershipsReport(), new NkwPerpetualUsufructsReport(),
                        new NkwOwnershipExtendedReport(), new NkwRightsClaimsAndRestrictionsReport(), new NkwRelatedDocumentsReport(),
                        new KrsAuthorizedBodiesReport(), new KrsCompanyAddressesReport(), new KrsCompanyNamesReport(),
                        new KrsDocumentsReport(), new KrsInfoReport(), new KrsProxiesReport(),
                        new KrsStareholdersReport(), new KrsSupervisoryAuthoritiesReport(),
                        new LegalEntitiesReport(), new NotariesReport()
                    };
                }

                return _reports;
            }
        }
    }
}
