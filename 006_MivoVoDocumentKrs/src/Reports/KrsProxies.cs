/*
 * Builds one semicolon-separated row per proxy entry of a parsed KRS document, joining the entry's
 * latest field values with the filed documents that registered and deleted it. For each entry,
 * GetLatestValues supplies the current fields, GetItemValues("1") supplies the history of field
 * "1", and the first and last history entries give the document ids that are resolved through
 * krsDoc.Documents. Placeholder values are blanked by IsEmptyValue, and semicolons in text are
 * turned into commas so rows keep the ten header columns.
 */
using MivoVo.Document.Krs.KrsInfoObjects;
using MivoVo.Document.Pdf.Common;
using System;
using System.Linq;
using System.Collections.Generic;

namespace MivoVo.Document.Krs.Reports
{
    public class KrsProxies : PdfReport
    {
        public KrsProxies() : base("KrsProxies", "Raport z zestawieniem prokurentów podmiotów (Dział 2 Rubryka 3)", @"_Raport_z_zestawieniem_prokurentów_podmiotów.csv", true)
        {
        }

        public override string GetHeader()
        {
            return string.Join(";", new List<string>
            {
                "Numer KRS",
                "Rodzaj prokury",
                "Nazwisko i imię / Nazwa",
                "Numer PESEL",
                "Numer wpisu",
                "Data wpisu",
                "Sygnatura akt wpisu",
                "Numer wykreślenia",
                "Data wykreślenia",
                "Sygnatura akt wykreślenia"
            });
        }

        /// <summary>
        /// Returns an empty list unless the input is a KrsDocument with at least one proxy item.
        /// </summary>
        protected override List<string> GetReportBody(PdfDocument pdfDocument)
        {
            var reportContent = new List<string>();

            if (!(pdfDocument is KrsDocument krsDoc) ||
                krsDoc.Proxies == null ||
                krsDoc.Proxies.Items == null ||
                krsDoc.Proxies.Items.Value.Count == 0)
                return reportContent;

            foreach (var proxie in krsDoc.Proxies.Items.Value)
            {
                // Latest values are read by keys "1" to "4": name, surname, PESEL and kind of
                // proxy, in that order of use below.
                Dictionary<string, string> latestValues = proxie.Value.GetLatestValues();

                // The history of field "1" holds one entry per change; with three entries, the
                // registration id comes from the first and the deletion id from the last, so
                // intermediate changes never appear in the row.
                var indices = proxie.Value.GetItemValues("1");
                string registerDocId = indices.Value.First().IndeksWpisu;
                string deleteDocId = indices.Value.Last().IndeksWykreslenia;


                // Both ids are looked up in the document list; a null result leaves the three
                // matching cells blank.
                var registerDoc = krsDoc.Documents.GetDocumentById(registerDocId);

                var deleteDoc = krsDoc.Documents.GetDocumentById(deleteDocId);

                // Name and surname are joined with a space, e.g. "X" and "Y" give "X Y", while a
                // surname of "******" leaves just "X".
                var name = latestValues["1"];
                var surname = latestValues["2"];
                if (!IsEmptyValue(surname))
                    name = name + " " + surname;

                var pesel = latestValues["3"];
                var kind = latestValues["4"];

                reportContent.Add(string.Join(";", new List<string>
                {
                    krsDoc.DocumentNumber,
                    IsEmptyValue(kind) ? "" : kind.Replace(';', ','),
                    name.Replace(';', ','),
                    IsEmptyValue(pesel) ? "" : pesel,
                    registerDoc == null ? "" : registerDoc.Index,
                    registerDoc == null ? "" : registerDoc.Date.HasValue ? registerDoc.Date.Value.ToString("yyyy-MM-dd") : "",
                    registerDoc == null ? "" : registerDoc.DocumentId.Replace(';', ','),
                    deleteDoc == null ? "" : deleteDoc.Index,
                    deleteDoc == null ? "" : deleteDoc.Date.HasValue ? deleteDoc.Date.Value.ToString("yyyy-MM-dd") : "",
                    deleteDoc == null ? "" : deleteDoc.DocumentId.Replace(';', ',')
                }));
            }

            return reportContent;
        }

        /// <summary>
        /// True for null, empty or whitespace text and for the two six-character placeholders of
        /// asterisks or dashes, which are treated as blank.
        /// </summary>
        private bool IsEmptyValue(string value)
        {
            if ((string.IsNullOrWhiteSpace(value) || value.Equals("******")) || value.Equals("------"))
                return true;

            return false;
        }
    }
}
