/*
 * Builds one semicolon-separated row per member of each supervisory body in a parsed KRS document.
 * InfoItems describes the bodies and supplies each body's name from its latest field "1"; Items,
 * indexed by the same key, lists that body's members. For each member, the latest fields give
 * name, surname and PESEL, and the first and last entries of its field "1" history give the ids of
 * the registering and deleting documents, resolved through krsDoc.Documents. Placeholder values
 * are blanked by IsEmptyValue, and semicolons in text become commas so each row matches the ten
 * header columns.
 */
using MivoVo.Document.Krs.KrsInfoObjects;
using MivoVo.Document.Pdf.Common;
using System;
using System.Linq;
using System.Collections.Generic;

namespace MivoVo.Document.Krs.Reports
{
    public class KrsSupervisoryAuthorities : PdfReport
    {
        public KrsSupervisoryAuthorities() : base("KrsSupervisoryAuthorities", "Raport z zestawieniem organów nadozru podmiotów (Dział 2 Rubryka 2)", @"_Raport_z_zestawieniem_organów_nadzoru_podmiotów.csv", true)
        {
        }

        public override string GetHeader()
        {
            return string.Join(";", new List<string>
            {
                "Numer KRS",
                "Nazwa organu",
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
        /// Rows are produced only when both the body descriptions and the member lists are present
        /// and non-empty; otherwise the result is an empty list.
        /// </summary>
        protected override List<string> GetReportBody(PdfDocument pdfDocument)
        {
            var reportContent = new List<string>();

            if (!(pdfDocument is KrsDocument krsDoc) ||
                krsDoc.SupervisoryAuthorities == null ||
                krsDoc.SupervisoryAuthorities.InfoItems == null ||
                krsDoc.SupervisoryAuthorities.InfoItems.Count == 0 ||
                krsDoc.SupervisoryAuthorities.Items == null ||
                krsDoc.SupervisoryAuthorities.Items.Count == 0)
                return reportContent;

            // Outer loop over bodies; the body's key selects its member list, so a body with three
            // members yields three rows sharing the same body name.
            foreach (var supervisoryAuthoritie in krsDoc.SupervisoryAuthorities.InfoItems)
            {
                Dictionary<string, string> supervisoryAuthorieInfo = supervisoryAuthoritie.Value.GetLatestValues();

                // The body name is taken from the latest value of field "1" and written as it
                // stands into the second column.
                var name = supervisoryAuthorieInfo["1"];

                foreach (var items in krsDoc.SupervisoryAuthorities.Items[supervisoryAuthoritie.Key])
                {
                    // Member fields are read by keys "1", "2" and "3" for name, surname and PESEL.
                    Dictionary<string, string> latestValues = items.GetLatestValues();
                    
                    // Registration comes from the first history entry of field "1" and deletion
                    // from the last, so only the member's start and end documents are reported.
                    var indices = items.GetItemValues("1");
                    string registerDocId = indices.Value.First().IndeksWpisu;
                    string deleteDocId = indices.Value.Last().IndeksWykreslenia;


                    // A null lookup result leaves the entry number, date and case reference cells
                    // for that side blank.
                    var registerDoc = krsDoc.Documents.GetDocumentById(registerDocId);

                    var deleteDoc = krsDoc.Documents.GetDocumentById(deleteDocId);

                    var fullName = latestValues["1"];
                    var surname = latestValues["2"];
                    // Surname is appended after a space only when it is not blank or a
                    // placeholder, e.g. "X" and "Y" give "X Y".
                    if (!IsEmptyValue(surname))
                        fullName = fullName + " " + surname;

                    var pesel = latestValues["3"];

                    reportContent.Add(string.Join(";", new List<string>
                    {
                        krsDoc.DocumentNumber,
                        name,
                        fullName.Replace(';', ','),
                        IsEmptyValue(pesel) ? "" : pesel,
                        registerDoc == null ? "" : registerDoc.Index,
                        registerDoc == null ? "" : registerDoc.Date.HasValue ? registerDoc.Date.Value.ToString("yyyy-MM-dd") : "",
                        registerDoc == null ? "" : registerDoc.DocumentId.Replace(';', ','),
                        deleteDoc == null ? "" : deleteDoc.Index,
                        deleteDoc == null ? "" : deleteDoc.Date.HasValue ? deleteDoc.Date.Value.ToString("yyyy-MM-dd") : "",
                        deleteDoc == null ? "" : deleteDoc.DocumentId.Replace(';', ',')
                    }));
                }
            }

            return reportContent;
        }

        /// <summary>
        /// True for null, empty or whitespace text and for six asterisks or six dashes, the
        /// placeholders treated as blank fields.
        /// </summary>
        private bool IsEmptyValue(string value)
        {
            if ((string.IsNullOrWhiteSpace(value) || value.Equals("******")) || value.Equals("------"))
                return true;

            return false;
        }
    }
}
