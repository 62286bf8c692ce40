/*
 * Builds a semicolon-separated CSV report of the change documents of one land-register book. It
 * writes one row for each entry in the item's document collection, and each row starts with the
 * book number. GetHeader and GetReportBody must keep the same eight columns in the same order.
 */
using MivoVo.Common.Interfaces;
using MivoVo.Common.Models.Nkw;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MivoVo.Common.Reports.Nkw
{
    public class NkwDocumentsReport : NkwReportBase
    {
        public NkwDocumentsReport() : base("NkwDocumentsReport", "KW - Raport z zestawieniem dokumentów zmian", "KW - Raport z zestawieniem dokumentów zmian.csv")
        {
        }

        public override string GetHeader()
        {
            return String.Join(";", 
                "Numer księgi",
                "Numer dokumentu", 
                "Typ dokumentu",
                "Sygnatura akt",
                "Data dokumentu",
                "Autor dokumentu",
                "Siedziba",
                "Tytuł dokumentu");
        }

        protected override List<string> GetReportBody(IDocumentItemHelper helper, IReportHelper queryHelper = null)
        {
            // When the item has no sections, the method returns null rather than an empty list, so
            // such an item adds no body rows.
            if (helper == null || helper.DocumentItem == null || helper.DocumentItem.NkwSections == null ||
                helper.DocumentItem.NkwSections.Count == 0)
                return null;

            var reportBody = new List<string>();

            foreach (var nkwDocument in helper.DocumentItem.NkwDocuments)
            {
                // Semicolons inside the text fields become commas, so a value like "A;B" cannot
                // split into extra columns. The index is formatted with the invariant culture, and
                // the date is written unchanged.
                reportBody.Add(String.Join(";", 
                    helper.DocumentItem.DocumentNumber,
                    nkwDocument.Index.ToString(CultureInfo.InvariantCulture),
                    nkwDocument.DocumentType?.Replace(';', ','), 
                    nkwDocument.Signature?.Replace(';', ','), 
                    nkwDocument.Date,
                    nkwDocument.Author?.Replace(';', ','),
                    nkwDocument.Location?.Replace(';', ','),
                    nkwDocument.Title?.Replace(';', ',')));
            }
            
            return reportBody;
        }
    }
}
