/*
 * Produces report lines for a document's Ownerships relationships. It shares the relationships
 * header and returns null when the input is not an NkwDocument. Otherwise it delegates to the base
 * helper, which writes one line per entity per document.
 */
using MivoVo.Document.Nkw.NkwInfoObjects;
using MivoVo.Document.Pdf.Common;
using System.Collections.Generic;

namespace MivoVo.Document.Nkw.Reports
{
    public class NkwOwnershipsReport : NkwRelationshipsReportBase
    {
        public NkwOwnershipsReport() : base(
            "NkwOwnershipsReport",
            "Raport z zestawieniem właścicieli (Dział II Rubryka 2.2)",
            "_Raport_z_zestawieniem_właścicieli.csv")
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
            return GetRelationshipsReport(nkwDocument, nkwDocument.Ownerships);
        }
    }
}
