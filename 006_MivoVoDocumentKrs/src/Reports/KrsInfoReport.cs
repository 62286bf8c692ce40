/*
 * Produces a single summary row per KRS document: its number, the latest legal form and name,
 * "TAK" or "NIE" for the active flag, the PDF file name and the document date with time.
 */
using MivoVo.Document.Krs.KrsInfoObjects;
using MivoVo.Document.Pdf.Common;
using System;
using System.Collections.Generic;

namespace MivoVo.Document.Krs.Reports
{
    public class KrsInfoReport : PdfReport
    {
        public KrsInfoReport()
            : base("KrsInfoReport", "Raport z wykazem dokumentów KRS", "Raport_z_wykazem_dokumentów_KRS.csv", true)
        { }

        public override string GetHeader()
        {
            return string.Join(";", new string[] {
                "Numer KRS",
                "Oznaczenie formy prawnej",
                "Ostatnia nazwa podmiotu",
                "Czy podmiot aktywny?",
                "Nazwa dokumentu pdf",
                "Data dokumentu"
            });
        }

        /// <summary>
        /// Returns null for a non-KRS document and otherwise a list with exactly one row. The date
        /// uses 24-hour time down to seconds.
        /// </summary>
        protected override List<string> GetReportBody(PdfDocument pdfDocument)
        {
            var doc = pdfDocument as KrsDocument;
            if (doc == null)
                return null;

            var ret = new List<string>();

            ret.Add(string.Join(";", new string[] {
                doc.DocumentNumber,
                doc.CompanyInfo.LastLegalForm.Replace(';',','),
                doc.CompanyInfo.LastCompanyName.Replace(';',','),
                doc.CompanyInfo.IsActive ? "TAK" : "NIE",
                doc.PdfDocumentName,
                doc.DocumentDate.ToString("yyyy-MM-dd HH:mm:ss"),
            }));

            return ret;
        }
    }
}
