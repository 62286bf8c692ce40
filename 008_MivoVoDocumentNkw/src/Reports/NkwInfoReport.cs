/*
 * Produces a one-line summary per document: book number, type, property columns, PDF name and
 * date. The body is null for inputs that are not an NkwDocument.
 */
using MivoVo.Document.Nkw.NkwAdpters;
using MivoVo.Document.Nkw.NkwInfoObjects;
using MivoVo.Document.Pdf.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Document.Nkw.Reports
{
    public class NkwInfoReport : PdfReport
    {
        public NkwInfoReport() : base(
            "NkwInfoReport",
            "Raport z wykazem ksiąg wieczystych",
            "_Raport_z_wykazem_ksiąg_wieczystych.csv")
        {
        }

        public override string GetHeader()
        {
            // The first literal already holds two columns, so the header lines up with
            // DocumentNumber and DocumentType in the body.
            return String.Join(";", new string[]
            {
                "Numer księgi wieczystej;Typ księgi",
                NkwProperty.GetRaportHeader(),
                "Nazwa dokumentu pdf;Data dokumentu"
            });
        }

        protected override List<string> GetReportBody(PdfDocument pdfDocument)
        {
            NkwDocument nkwDocument = pdfDocument as NkwDocument;
            if (nkwDocument == null) return null;

            string line = String.Join(";", new string[]
            {
                nkwDocument.DocumentNumber,
                nkwDocument.DocumentType,
                nkwDocument.Property.GetRaportLine(),
                nkwDocument.PdfDocumentName,
                nkwDocument.DocumentDate.ToString("yyyy-MM-dd HH:mm:ss")
            });

            return new List<string>() { line };
        }
    }
}
