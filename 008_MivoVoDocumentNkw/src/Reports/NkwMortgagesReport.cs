/*
 * Produces the mortgage relationships report by passing an NkwDocument's Mortages to the shared
 * relationships-report builder in the base class.
 */
using System.Collections.Generic;

namespace MivoVo.Document.Nkw.Reports
{
    public class NkwMortgagesReport : NkwRelationshipsReportBase
    {
        public NkwMortgagesReport() : base("NkwMortgagesReport", "Raport z zestawieniem hipotek (Dział IV)", "_Raport_z_zestawieniem_hipotek.csv", true)
        { }
        public override string GetHeader()
        {
            return GetHeaderOfRelatoinshipsReport();
        }

        /// <summary>
        /// Returns null for any document that is not an NkwDocument, instead of building a body.
        /// </summary>
        protected override List<string> GetReportBody(Pdf.Common.PdfDocument pdfDocument)
        {
            NkwDocument nkwDocument = pdfDocument as NkwDocument;
            if (nkwDocument == null)
                return null;
            return GetRelationshipsReport(nkwDocument, 
                nkwDocument.Mortages);
        }
    }
}
