/*
 * Produces report lines for a document's RightsClaimsAndRestrictions relationships using the
 * shared relationships header. The body is null when the input is not an NkwDocument. Otherwise
 * the base helper writes one line per entity for each registration or cancellation document.
 */
using MivoVo.Document.Nkw.NkwInfoObjects;
using MivoVo.Document.Pdf.Common;
using System.Collections.Generic;

namespace MivoVo.Document.Nkw.Reports
{
    public class NkwRightsClaimsAndRestrictionsReport : NkwRelationshipsReportBase
    {
        public NkwRightsClaimsAndRestrictionsReport() : base(
            "NkwRightsClaimsAndRestrictionsReport",
            "Raport z zestawieniem praw, roszczeń i ograniczeń (Dział III)",
            "_Raport_z_zestawieniem_praw_roszczeń_ograniczeń.csv")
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
            return GetRelationshipsReport(nkwDocument, nkwDocument.RightsClaimsAndRestrictions);
        }
    }
}
