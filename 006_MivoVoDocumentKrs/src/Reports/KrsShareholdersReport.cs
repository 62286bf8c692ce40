/*
 * Writes one CSV row per shareholder. Field "1" and "2" give the name, "3" the identifier and "4"
 * the KRS number. The number of latest values decides which keys supply the shares and role
 * columns. Each entry must pass the same person type check as the authorized-bodies report or the
 * whole report throws. Entry and removal documents come from the first name version's entry index
 * and the last version's removal index.
 */
using MivoVo.Document.Krs.KrsInfoObjects;
using MivoVo.Document.Pdf.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Document.Krs.Reports
{
    public class KrsShareholdersReport : PdfReport
    {
        public KrsShareholdersReport()
            : base("KrsShareholdersReport", "Raport z zestawieniem wspólników/akcjonariuszy podmiotów (Dział 1 Rubryka 7)", "_Raport_z_zestawieniem_wspólników_akcjonariuszy_podmiotów.csv", true)
        { }

        /// <summary>
        /// Twelve column titles, in the order each row's values are joined in GetReportBody.
        /// </summary>
        public override string GetHeader()
        {
            return string.Join(";", new string[] {
                "Numer KRS",
                "Nazwisko i imię / Nazwa",
                "Numer PESEL/REGON",
                "Numer KRS",
                "Numer wpisu",
                "Data wpisu",
                "Sygnatura akt wpisu",
                "Numer wykreślenia",
                "Data wykreślenia",
                "Sygnatura akt wykreślenia",
                "Czy całość udziałów",
                "Udział"
            });
        }

        protected override List<string> GetReportBody(PdfDocument pdfDocument)
        {
            var ret = new List<string>();

            var doc = pdfDocument as KrsDocument;
            // A non-KRS document, a missing Shareholders section or an empty shareholder list
            // gives an empty list.
            if (doc == null ||
                doc.Shareholders == null ||
                doc.Shareholders.Items.Value.Count == 0)
                return ret;

            foreach (var shareholder in doc.Shareholders.Items.Value)
            {
                var lastValues = shareholder.Value.GetLatestValues();
                var personNames = shareholder.Value.GetItemValues("1");
                var personIdentification = shareholder.Value.GetItemValues("2");
                var personKRSRegistration = shareholder.Value.GetItemValues("3");
                var personType = shareholder.Value.GetItemValues("4");
                bool isPhysicalTyoe;
                // A shareholder passes when field "2", or failing that field "4", has exactly one
                // version indexed "-" to "-"; otherwise it throws with the shareholder's key.
                if (personIdentification.Value.Count == 1 && personIdentification.Value.Exists(vv => vv.IndeksWpisu.Equals("-") && vv.IndeksWykreslenia.Equals("-")))
                    isPhysicalTyoe = true;
                else if (personType.Value.Count == 1 && personType.Value.Exists(vv => vv.IndeksWpisu.Equals("-") && vv.IndeksWykreslenia.Equals("-")))
                    isPhysicalTyoe = false;
                else
                    throw new System.Exception($"Problem with person type identification for ID [{shareholder.Key}]");

                // First() and Last() throw when field "1" has no versions.
                var firstIdx = personNames.Value.First().IndeksWpisu;
                var lastIdx = personNames.Value.Last().IndeksWykreslenia;

                var firstDoc = doc.Documents.GetDocumentById(firstIdx);
                var lastDoc = doc.Documents.GetDocumentById(lastIdx);

                var firstName = lastValues["1"];
                var lastName = lastValues["2"];
                if (!IsEmptyValue(lastName))
                    firstName = firstName + " " + lastName;
                var personIdent = lastValues["3"];
                var personKRS = lastValues["4"];
                var personRole = "";
                var personShares = "";

                // With 5 latest values only shares come from "6". With 6, role comes from "5" and
                // shares from "6". With 11 or 12, role comes from "11" and shares stay empty, and
                // any other count leaves both empty. For example, keys 1 to 4 plus 6 give a count
                // of 5 and a shares value.
                switch (lastValues.Count)
                {
                    case 5:
                        if (lastValues.ContainsKey("6"))
                            personShares = lastValues["6"];
                        break;
                    case 6:
                        if (lastValues.ContainsKey("5"))
                            personRole = lastValues["5"];
                        if (lastValues.ContainsKey("6"))
                            personShares = lastValues["6"];
                        break;
                    case 11:
                    case 12:
                        if (lastValues.ContainsKey("11"))
                            personRole = lastValues["11"];
                        break;
                }

                // Shares and role are the last two columns and are written as read, without the
                // empty check or semicolon replacement used for the other text.
                ret.Add(string.Join(";", new string[] {
                    doc.DocumentNumber,
                    firstName.Replace(';', ','),
                    (IsEmptyValue(personIdent) ?   "" : personIdent),
                    (IsEmptyValue(personKRS) ?     "" : personKRS),
                    (firstDoc == null ?        "" : firstDoc.Index),
                    (firstDoc == null || !firstDoc.Date.HasValue) ?     "" : firstDoc.Date.Value.ToString("yyyy-MM-dd"),
                    (firstDoc == null ?        "" : firstDoc.DocumentId.Replace(';', ',')),
                    (lastDoc == null ?        "" : lastDoc.Index),
                    (lastDoc == null || !lastDoc.Date.HasValue) ?     "" : lastDoc.Date.Value.ToString("yyyy-MM-dd"),
                    (lastDoc == null ?        "" : lastDoc.DocumentId.Replace(';', ',')),
                    personShares,
                    personRole
                }));
            }

            return ret;
        }

        /// <summary>
        /// Same rule as in the authorized-bodies report: null, whitespace-only, "******" and
        /// "------" count as empty.
        /// </summary>
        private bool IsEmptyValue(string value)
        {
            if (string.IsNullOrWhiteSpace(value) || value.Equals("******") || value.Equals("------"))
                return true;
            return false;
        }
    }
}
