/*
 * Produces report lines for a document's PerpetualUsufructs relationships with the shared
 * relationships header. Inputs that are not an NkwDocument yield null rather than an empty list.
 * Otherwise the base helper emits one line per entity per registration or cancellation document.
 */
using MivoVo.Document.Nkw.NkwInfoObjects;
using MivoVo.Document.Pdf.Common;
using System.Collections.Generic;

namespace MivoVo.Document.Nkw.Reports
{
    public class NkwPerpetualUsufructsReport : NkwRelationshipsReportBase
    {
        public NkwPerpetualUsufructsReport() : base(
            "NkwPerpetualUsufructsReport",
            "Raport z zestawieniem użytkowników wieczystych (Dział II Rubryka 2.4)",
            "_Raport_z_zestawieniem_użytkowników_wieczystych.csv")
        {
        }

        public override string GetHeader()
        {
            return GetHeaderOfRelatoinshipsReport();
        }

        protected override List<string> GetReportBody(PdfDocument pdfDocument)
        {
            NkwDocument nkwDocument = pdfDocument as NkwDocument;
            if (nkwDocument == null) return null;
            return GetRelationshipsReport(nkwDocument, nkwDocument.PerpetualUsufructs);
        }
    }
}
