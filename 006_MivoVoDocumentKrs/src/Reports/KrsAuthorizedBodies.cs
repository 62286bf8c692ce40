/*
 * Turns the representation bodies of a KRS document into semicolon-separated CSV rows, one per
 * member. The latest value under key "1" of each info item gives the body name. The member list
 * stored in Items under the same key supplies the rows. Entries with 4 or 7 fields carry name,
 * identifier, KRS number and an optional role. Entries with 6 fields carry name, identifier and
 * role, and entries of any other size give no row. Entry and removal columns come from looking up,
 * in doc.Documents, the first name version's entry index and the last name version's removal
 * index.
 */
using MivoVo.Document.Krs.KrsInfoObjects;
using MivoVo.Document.Pdf.Common;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Document.Krs.Reports
{
    public class KrsAuthorizedBodies : PdfReport
    {
        public KrsAuthorizedBodies()
            : base("KrsAuthorizedBodies", "Raport z zestawieniem organów uprawnionych do reprezentowania podmiotów (Dział 2 Rubryka 1)", "_Raport_z_zestawieniem_organów_uprawnionych_do_reprezentowania_podmiotów.csv", true)
        { }

        /// <summary>
        /// Gives the twelve column titles in the same order as the twelve values each row joins in
        /// GetReportBody, so the two must be changed together.
        /// </summary>
        public override string GetHeader()
        {
            return string.Join(";", new string[] {
                "Numer KRS",
                "Nazwa organu",
                "Funkcja w organie",
                "Nazwisko i imię / Nazwa",
                "Numer PESEL/REGON",
                "Numer KRS",
                "Numer wpisu",
                "Data wpisu",
                "Sygnatura akt wpisu",
                "Numer wykreślenia",
                "Data wykreślenia",
                "Sygnatura akt wykreślenia"
            });
        }

        /// <summary>
        /// Returns an empty list, not null, when there is nothing to report, and otherwise one row
        /// per member entry whose field count is 4, 6 or 7.
        /// </summary>
        protected override List<string> GetReportBody(PdfDocument pdfDocument)
        {
            var ret = new List<string>();

            var doc = pdfDocument as KrsDocument;
            // A document that is not a KrsDocument, or one with a missing or empty InfoItems or
            // Items collection, yields no rows instead of failing further down.
            if (doc == null ||
                doc.AuthorizedBodies == null ||
                doc.AuthorizedBodies.InfoItems == null ||
                doc.AuthorizedBodies.InfoItems.Count == 0 ||
                doc.AuthorizedBodies.Items == null ||
                doc.AuthorizedBodies.Items.Count == 0)
                return ret;

            foreach (var authorizedBodyInfo in doc.AuthorizedBodies.InfoItems)
            {
                // The body name is the newest value of field "1" of the info item; the same name
                // is repeated in every row of that body's members.
                var authorizedBodyName = authorizedBodyInfo.Value.GetLatestValues()["1"];
                // Items is indexed with the info item's key, which pairs each body with its own
                // member list.
                foreach (var authorizedBody in doc.AuthorizedBodies.Items[authorizedBodyInfo.Key])
                {
                    // The number of fields selects the layout: 4 or 7 go through this branch with
                    // a KRS number column, and 6 go through the next branch.
                    if (new int[] { 4, 7 }.Contains(authorizedBody.Items.Count))
                    {
                        var lastValues = authorizedBody.GetLatestValues();
                        var personNames = authorizedBody.GetItemValues("1");
                        var personIdentification = authorizedBody.GetItemValues("2");
                        var personKRSRegistration = authorizedBody.GetItemValues("3");
                        var personType = authorizedBody.GetItemValues("4");
                        bool isPhysicalTyoe;
                        // An entry passes the type check when field "2" has exactly one version
                        // with both entry and removal index "-", or failing that when field "4"
                        // does. Otherwise it throws with the entry's 1-based position in its
                        // body's list.
                        if (personIdentification.Value.Count == 1 && personIdentification.Value.Exists(vv => vv.IndeksWpisu.Equals("-") && vv.IndeksWykreslenia.Equals("-")))
                            isPhysicalTyoe = true;
                        else if (personType.Value.Count == 1 && personType.Value.Exists(vv => vv.IndeksWpisu.Equals("-") && vv.IndeksWykreslenia.Equals("-")))
                            isPhysicalTyoe = false;
                        else
                            throw new System.Exception($"Problem with person type identification for ID [{doc.AuthorizedBodies.Items[authorizedBodyInfo.Key].IndexOf(authorizedBody) + 1}]");

                        // The first name version's entry index and the last version's removal
                        // index span the whole history of the member. For example, versions
                        // ("2","5") and ("5","-") give "2" and "-". First() throws on an empty
                        // list.
                        var firstIdx = personNames.Value.First().IndeksWpisu;
                        var lastIdx = personNames.Value.Last().IndeksWykreslenia;

                        // A lookup that returns null leaves the three entry or removal columns of
                        // the row empty.
                        var firstDoc = doc.Documents.GetDocumentById(firstIdx);
                        var lastDoc = doc.Documents.GetDocumentById(lastIdx);

                        var firstName = lastValues["1"];
                        var lastName = lastValues["2"];
                        // Key "2" (first names) is appended to the name when it is not blank or a
                        // placeholder, so a legal entity keeps only key "1".
                        if (!IsEmptyValue(lastName))
                            firstName = firstName + " " + lastName;
                        var personIdent = lastValues["3"];
                        var personKRS = lastValues["4"];
                        // The role comes from field "5" when present, as in 7-field entries.
                        // Otherwise a body whose upper-cased name contains "WSPÓLNICY" gives every
                        // member "WSPÓLNIK". In any other case it stays null, and IsEmptyValue
                        // then writes it as an empty column.
                        string personRole = null;
                        if (lastValues.ContainsKey("5"))
                            personRole = lastValues["5"];
                        else if (authorizedBodyName.ToUpper().Contains("WSPÓLNICY"))
                            personRole = "WSPÓLNIK";

                        // Semicolons in free text are replaced with commas so they cannot split a
                        // column. Dates are written as yyyy-MM-dd, and a document without a date
                        // gives an empty date column.
                        ret.Add(string.Join(";", new string[] {
                            doc.DocumentNumber,
                            authorizedBodyName,
                            (IsEmptyValue(personRole) ? "" : personRole.Replace(';', ',')),
                            firstName.Replace(';', ','),
                            (IsEmptyValue(personIdent) ?   "" : personIdent),
                            (IsEmptyValue(personKRS) ?     "" : personKRS),
                            (firstDoc == null ?        "" : firstDoc.Index),
                            (firstDoc == null || !firstDoc.Date.HasValue) ?     "" : firstDoc.Date.Value.ToString("yyyy-MM-dd"),
                            (firstDoc == null ?        "" : firstDoc.DocumentId.Replace(';', ',')),
                            (lastDoc == null ?        "" : lastDoc.Index),
                            (lastDoc == null || !lastDoc.Date.HasValue) ?     "" : lastDoc.Date.Value.ToString("yyyy-MM-dd"),
                            (lastDoc == null ?        "" : lastDoc.DocumentId.Replace(';', ',')),
                        }));
                    }
                    else if (new int[] { 6 }.Contains(authorizedBody.Items.Count))
                    {
                        // In 6-field entries field "4" is the role and there is no KRS number, so
                        // that column is written empty. No person type check is made here.
                        var lastValues = authorizedBody.GetLatestValues();
                        var personNames = authorizedBody.GetItemValues("1");
                        // With this fixed at false, the condition below depends only on whether
                        // field "2" is empty.
                        bool isPhysicalTyoe = false;

                        var firstIdx = personNames.Value.First().IndeksWpisu;
                        var lastIdx = personNames.Value.Last().IndeksWykreslenia;

                        var firstDoc = doc.Documents.GetDocumentById(firstIdx);
                        var lastDoc = doc.Documents.GetDocumentById(lastIdx);

                        var firstName = lastValues["1"];
                        var lastName = lastValues["2"];
                        if (!isPhysicalTyoe && !IsEmptyValue(lastName))
                            firstName = firstName + " " + lastName;
                        var personIdent = lastValues["3"];
                        var personRole = lastValues["4"];

                        ret.Add(string.Join(";", new string[] {
                            doc.DocumentNumber,
                            authorizedBodyName,
                            (IsEmptyValue(personRole) ? "" : personRole.Replace(';', ',')),
                            firstName.Replace(';', ','),
                            (IsEmptyValue(personIdent) ?   "" : personIdent),
                            "",
                            (firstDoc == null ?        "" : firstDoc.Index),
                            (firstDoc == null || !firstDoc.Date.HasValue) ?     "" : firstDoc.Date.Value.ToString("yyyy-MM-dd"),
                            (firstDoc == null ?        "" : firstDoc.DocumentId.Replace(';', ',')),
                            (lastDoc == null ?        "" : lastDoc.Index),
                            (lastDoc == null || !lastDoc.Date.HasValue) ?     "" : lastDoc.Date.Value.ToString("yyyy-MM-dd"),
                            (lastDoc == null ?        "" : lastDoc.DocumentId.Replace(';', ',')),
                        }));
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Treats null, whitespace-only, "******" and "------" as empty. For example, "  " gives
        /// true and "-" gives false.
        /// </summary>
        private bool IsEmptyValue(string value)
        {
            if (string.IsNullOrWhiteSpace(value) || value.Equals("******") || value.Equals("------"))
                return true;
            return false;
        }
    }
}
