/*
 * Produces report lines for a document's Entitleds relationships, using the shared relationships
 * header. The body is null when the input is not an NkwDocument. Otherwise the base helper emits
 * one line per entity per registration or cancellation document.
 */
using MivoVo.Document.Nkw.NkwInfoObjects;
using MivoVo.Document.Pdf.Common;
using System.Collections.Generic;

namespace MivoVo.Document.Nkw.Reports
{
    public class NkwEntitledsReport : NkwRelationshipsReportBase
    {
        public NkwEntitledsReport() : base(
            "NkwEntitledsReport",
            "Raport z zestawieniem uprawnionych (Dział II Rubryka 2.5)",
            "_Raport_z_zestawieniem_uprawnionych.csv")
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
            return GetRelationshipsReport(nkwDocument, nkwDocument.Entitleds);
        }
    }
}
