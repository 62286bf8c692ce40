/*
 * Turns a parsed KRS document's list of filed documents into semicolon-separated rows, one per
 * entry, whose six columns line up with the header from GetHeader. GetReportBody returns an empty
 * list when the input is not a KrsDocument or holds no document entries. Text fields have
 * semicolons replaced with commas so every row keeps the same column count.
 */
using MivoVo.Document.Krs.KrsInfoObjects;
using MivoVo.Document.Pdf.Common;
using System;
using System.Linq;
using System.Collections.Generic;

namespace MivoVo.Document.Krs.Reports
{
    public class KrsDocuments : PdfReport
    {
        public KrsDocuments() : base("KrsDocuments", "Raport z wykazem dokumentów zmian w KRS", @"Raport_z_wykazem_dokumentów_zmian_w_KRS.csv", true)
        {
        }

        /// <summary>
        /// Column order here must match the order of values built per row in GetReportBody.
        /// </summary>
        public override string GetHeader()
        {
            return string.Join(";", new List<string>
            {
                "Numer KRS",
                "Numer wpisu",
                "Data wpisu",
                "Sygnatura akt wpisu",
                "Oznaczenie sądu",
                "Opis"
            });
        }

        protected override List<string> GetReportBody(PdfDocument pdfDocument)
        {
            var reportContent = new List<string>();

            // The pattern match binds krsDoc and guards every null or empty level, so unsuitable
            // input yields no rows instead of an exception.
            if (!(pdfDocument is KrsDocument krsDoc) || krsDoc.Documents == null ||
                    krsDoc.Documents.DocumentInfos == null ||
                    krsDoc.Documents.DocumentInfos.Count == 0)
                return reportContent;

            // Entries are key/value pairs; only the value is read, and rows follow the
            // collection's enumeration order.
            foreach (var document in krsDoc.Documents.DocumentInfos)
            {
                reportContent.Add(string.Join(";", new List<string>
                {
                    krsDoc.DocumentNumber,
                    document.Value.Index,
                    !document.Value.Date.HasValue ? "" : document.Value.Date.Value.ToString("yyyy-MM-dd"),
                    document.Value.DocumentId == null ? "" : document.Value.DocumentId.Replace(';', ','),
                    document.Value.CourtInformation == null ? "" : document.Value.CourtInformation.Replace(';', ','),
                    document.Value.Description == null ? "" : document.Value.Description.Replace(';', ',')
                }));
            }


            return reportContent;
        }

        private bool IsEmptyValue(string value)
        {
            if ((string.IsNullOrWhiteSpace(value) || value.Equals("******")) || value.Equals("------"))
                return true;

            return false;
        }

    }
}
