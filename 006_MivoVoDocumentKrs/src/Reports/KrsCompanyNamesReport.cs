/*
 * Writes one CSV row per version of the company name (key "3" of CompanyInfo). Each row holds the
 * KRS number, the name, and the number, date and file reference of the documents found for that
 * version's entry and removal indexes.
 */
using MivoVo.Document.Krs.KrsInfoObjects;
using MivoVo.Document.Pdf.Common;
using System;
using System.Collections.Generic;

namespace MivoVo.Document.Krs.Reports
{
    public class KrsCompanyNamesReport : PdfReport
    {
        public KrsCompanyNamesReport()
            : base("KrsComapanyNamesReport", "Raport z zestawieniem nazw podmiotów (Dział 1 Rubryka 1)", "_Raport_z_zestawieniem_nazw_podmiotów.csv", true)
        { }

        /// <summary>
        /// Eight columns: KRS number, name, three entry columns and three removal columns, matching
        /// the row order below.
        /// </summary>
        public override string GetHeader()
        {
            return string.Join(";", new string[] {
                "Numer KRS",
                "Nazwa podmiotu",
                //{ Wpis
                "Numer wpisu",
                "Data wpisu",
                "Sygnatura akt wpisu",
                //} Wpis

                //{ Wykreślenie
                "Numer wykreślenia",
                "Data wykreślenia",
                "Sygnatura akt wykreślenia",
                //} Wykreślenie
            });
        }

        /// <summary>
        /// Returns null for a non-KRS document. It throws when there is no name history, so a KRS
        /// document yields at least one row.
        /// </summary>
        protected override List<string> GetReportBody(PdfDocument pdfDocument)
        {
            var doc = pdfDocument as KrsDocument;
            if (doc == null)
                return null;

            var companyNames = doc.CompanyInfo.Items.GetItemValues("3");
            if (companyNames?.Value == null || companyNames.Value.Count == 0)
                throw new Exception("Missing key 3 in Dział 1 Rubryka 1");

            var ret = new List<string>();

            foreach (var companyName in companyNames.Value)
            {
                // The raw index strings are passed straight to the lookup. When it returns null,
                // the three columns for that side are written empty.
                var startDocInfo = doc.Documents.GetDocumentById(companyName.IndeksWpisu);
                var endDocInfo = doc.Documents.GetDocumentById(companyName.IndeksWykreslenia);

                ret.Add(string.Join(";", new string[] {
                    doc.DocumentNumber,
                    companyName.Wartosc.Replace(';',','),
                    //{ Wpis
                    (startDocInfo == null ? "" : startDocInfo.Index),
                    (startDocInfo == null || !startDocInfo.Date.HasValue) ? "" : startDocInfo.Date.Value.ToString("yyyy-MM-dd"),
                    (startDocInfo == null ? "" : startDocInfo.DocumentId.Replace(';',',')),
                    //} Wpis
                    
                    //{ Wykreślenie
                    (endDocInfo == null ? "" : endDocInfo.Index),
                    (endDocInfo == null || !endDocInfo.Date.HasValue) ? "" : endDocInfo.Date.Value.ToString("yyyy-MM-dd"),
                    (endDocInfo == null ? "" : endDocInfo.DocumentId.Replace(';',',')),
                    //} Wykreślenie
                }));
            }

            return ret;
        }
    }
}
