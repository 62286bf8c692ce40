/*
 * Parses a land-register extract into typed data. The constructor reads the file through
 * DataReader, splits its content into named sections, and requires exactly eight of them before
 * doing anything else. The header getters then read the date from the first section, and the
 * number, type and location from table "Rubryka 0.1" of the "OZNACZENIE KSIĘGI WIECZYSTEJ"
 * section. Property, document and relationship dictionaries are then built from sections looked up
 * by title. Finally every relationship is checked to reference only document ids present in
 * Documents, so a constructed instance is either consistent or an exception was thrown.
 */
using MivoVo.Document.Docx;
using MivoVo.Document.Nkw.NkwAdpters;
using MivoVo.Document.Nkw.NkwInfoObjects;
using MivoVo.Document.Nkw.Reports;
using MivoVo.Document.Pdf.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace MivoVo.Document.Nkw
{
    public class NkwDocument: PdfDocument
    {
        /// <summary>
        /// Matches a whole paragraph: the literal prefix, a yyyy-MM-dd date in group 1 and an
        /// HH:mm:ss time in group 2; the dot after "godz" is unescaped and matches any character.
        /// </summary>
        private static Regex _documentDateRegex = new Regex(@"^stan\ na\ dzień\ (\d{4}\-\d{2}\-\d{2})\ godz.\ (\d{2}:\d{2}:\d{2})$");
        /// <summary>
        /// Group 1 is four capitals or digits, group 2 eight digits and group 3 one digit, with
        /// optional spaces at both ends; for example "  1.Numer księgi AB1C / 00012345 / 6"
        /// matches.
        /// </summary>
        private static Regex _documentNumberRegex = new Regex(@"^\ *1.Numer księgi\ *([A-Z0-9]{4})\ \/\ (\d{8})\ \/\ (\d)\ *$");

        public readonly NkwProperty Property;

        public readonly string PdfDocumentName;

        /// <summary>
        /// Keyed by document id; CheckRelationshipsIntegrity resolves the registration and
        /// cancellation ids of every relationship against these keys.
        /// </summary>
        public readonly Dictionary<string, NkwInfoObjects.DocumentInfo> Documents;
        /// <summary>
        /// Ownerships, PerpetualUsufructs and Entitleds are all parsed from the same section II,
        /// each by its own parser.
        /// </summary>
        public readonly Dictionary<string, NkwRelationship> Ownerships;
        public readonly Dictionary<string, NkwRelationship> PerpetualUsufructs;
        public readonly Dictionary<string, NkwRelationship> Entitleds;
        public readonly Dictionary<string, NkwRelationship> RightsClaimsAndRestrictions;
        public readonly Dictionary<string, NkwRelationship> Mortages;

        public DateTime DocumentDate { get; }
        public string DocumentNumber { get; }
        public string DocumentType { get; }
        public string DocumentLocation { get; }
        public Dictionary<string, NkwSection> Sections { get; }

        public NkwDocument(CachedDocument cachedDocument) : base(cachedDocument)
        {
            using(DataReader dataReader = new DataReader(cachedDocument.FileInfo))
            {
                // Derives the PDF name from the file name, e.g. "extract.zip" becomes
                // "extract.pdf"; Replace affects every ".zip" occurrence, not only the extension.
                PdfDocumentName = cachedDocument.FileInfo.Name.Replace(".zip", ".pdf");

                Docx.DocumentInfo nkwDocumentInfo = dataReader.GetDocumentInfo(true);
                Sections = NkwSection.GetSections(nkwDocumentInfo);

                // The title lookups below rely on this fixed layout, so any other count aborts
                // construction.
                if(Sections.Count != 8)
                {
                    throw new Exception(string.Format("Incorrect number of sections [{0}]", Sections.Count));
                }

                // These getters must run after Sections is assigned, since each of them reads it.
                DocumentDate = GetDocumentDate();
                DocumentNumber = GetDocumentNumber();
                DocumentType = GetDocumentType();
                DocumentLocation = GetDocumentLocation();

                // Title lookups ignore case; a missing title yields a default pair whose null
                // Value is passed to the parser as is.
                Property = NkwProperty.GetNkwProperty(Sections.FirstOrDefault(s => s.Key.Equals("DZIAŁ I-O - OZNACZENIE NIERUCHOMOŚCI",
                    StringComparison.InvariantCultureIgnoreCase)).Value);
                Documents = NkwInfoObjects.DocumentInfo.GetDocuments(Sections.FirstOrDefault(s => s.Key.Equals("WNIOSKI I PODSTAWY WPISÓW W KSIĘDZE WIECZYSTEJ",
                    StringComparison.InvariantCultureIgnoreCase)).Value);
                Ownerships = NkwOwnership.GetRelationships(Sections.FirstOrDefault(s => s.Key.Equals("DZIAŁ II - WŁASNOŚĆ",
                    StringComparison.InvariantCultureIgnoreCase)).Value);
                PerpetualUsufructs = NkwPerpetualUsufruct.GetRelationships(Sections.FirstOrDefault(s => s.Key.Equals("DZIAŁ II - WŁASNOŚĆ",
                    StringComparison.InvariantCultureIgnoreCase)).Value);
                Entitleds = NkwEntitled.GetRelationships(Sections.FirstOrDefault(s => s.Key.Equals("DZIAŁ II - WŁASNOŚĆ",
                    StringComparison.InvariantCultureIgnoreCase)).Value);
                RightsClaimsAndRestrictions = NkwRightClaimOrRestriction.GetRelationships(Sections.FirstOrDefault(s => s.Key.Equals("DZIAŁ III - PRAWA, ROSZCZENIA I OGRANICZENIA",
                    StringComparison.InvariantCultureIgnoreCase)).Value);
                Mortages = NkwMortgage.GetRelationships(Sections.FirstOrDefault(s => s.Key.Equals("DZIAŁ IV - HIPOTEKA",
                       StringComparison.InvariantCultureIgnoreCase)).Value);
                // Runs only after Documents is filled, because the check resolves ids against it.
                CheckRelationshipsIntegrity(Ownerships);
                CheckRelationshipsIntegrity(PerpetualUsufructs);
                CheckRelationshipsIntegrity(Entitleds);
                CheckRelationshipsIntegrity(RightsClaimsAndRestrictions);
                CheckRelationshipsIntegrity(Mortages);
            }
        }

        /// <summary>
        /// Returns a fresh list of six report instances on each call.
        /// </summary>
        public static List<PdfReport> GetReports()
        {
            return new List<PdfReport>()
            {
                new NkwInfoReport(),
                new NkwOwnershipsReport(),
                new NkwPerpetualUsufructsReport(),
                new NkwEntitledsReport(),
                new NkwRightsClaimsAndRestrictionsReport(),
                new NkwMortgagesReport()
            };
        }

        /// <summary>
        /// Throws on the first relationship whose registration or cancellation list has ids absent
        /// from Documents, naming every missing id of that list joined by ", "; a null dictionary
        /// or null id list is skipped.
        /// </summary>
        private void CheckRelationshipsIntegrity(Dictionary<string, NkwRelationship> relationships)
        {
            if (relationships == null)
            {
                return;
            }

            foreach (KeyValuePair<string, NkwRelationship> relationship in relationships)
            {
                if (relationship.Value.RegistrationDocuments != null)
                {
                    string[] notFoundDocumentIds = relationship.Value.RegistrationDocuments.Where(d => Documents.ContainsKey(d) == false).ToArray();

                    if(notFoundDocumentIds.Length > 0)
                    {
                        throw new Exception(string.Format("Brak dokumentu o numerze [{0}]", string.Join(", ", notFoundDocumentIds)));
                    }
                }

                if (relationship.Value.CancelationDocuments != null)
                {
                    string[] notFoundDocumentIds = relationship.Value.CancelationDocuments.Where(d => Documents.ContainsKey(d) == false).ToArray();

                    if (notFoundDocumentIds.Length > 0)
                    {
                        throw new Exception(string.Format("Brak dokumentu o numerze [{0}]", string.Join(", ", notFoundDocumentIds)));
                    }
                }
            }
        }

        private DateTime GetDocumentDate()
        {
            // Takes the first entry the Sections dictionary enumerates and scans its paragraphs in
            // order; the first matching paragraph wins.
            List<ParagraphInfo> paragraphInfos = Sections.First().Value.Paragraphs;

            foreach (ParagraphInfo paragraphInfo in paragraphInfos)
            {
                if(string.IsNullOrWhiteSpace(paragraphInfo.Value))
                {
                    continue;
                }

                Match match = _documentDateRegex.Match(paragraphInfo.Value);

                if (match.Success)
                {
                    // The groups are joined with a space and parsed exactly with the invariant
                    // culture, so a matched but impossible date or time throws FormatException.
                    return DateTime.ParseExact(string.Format("{0} {1}", match.Groups[1].Value, match.Groups[2].Value),
                        "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                }
            }

            throw new Exception("Can't detect document date");
        }

        private string GetDocumentNumber()
        {
            // This title comparison is case-sensitive, unlike the constructor's lookups; the
            // section must exist, because its Value is dereferenced directly.
            NkwTable table = Sections.FirstOrDefault(s => s.Key.Equals("OZNACZENIE KSIĘGI WIECZYSTEJ"))
                .Value.Tables.FirstOrDefault(t => t.Number.Equals("Rubryka 0.1"));

            if(table == null)
            {
                throw new Exception("Can't detect document number [missing table 'Rubryka 0.1']");
            }

            foreach (RowInfo rowInfo in table.RowInfos)
            {
                string s = rowInfo.Value;

                if(string.IsNullOrWhiteSpace(s))
                {
                    continue;
                }

                Match match = _documentNumberRegex.Match(s);

                if (match.Success)
                {
                    // Joins the groups without the spaced slashes, e.g. "AB1C / 00012345 / 6"
                    // becomes "AB1C/00012345/6".
                    return string.Format("{0}/{1}/{2}", match.Groups[1].Value, match.Groups[2].Value, match.Groups[3].Value);
                }
            }

            throw new Exception("Can't detect document number [missing row]");
        }

        private string GetDocumentType()
        {
            NkwTable table = Sections.FirstOrDefault(s => s.Key.Equals("OZNACZENIE KSIĘGI WIECZYSTEJ"))
                .Value.Tables.FirstOrDefault(t => t.Number.Equals("Rubryka 0.1"));

            if (table == null)
            {
                throw new Exception("Can't detect document number [missing table 'Rubryka 0.1']");
            }

            // Called on all rows of the table before any Next links are followed below.
            NkwInfoObjects.Helpers.CollectNextProperty(table.RowInfos);

            // The last row starting with this label is used; if no row has the label, the type is
            // null instead of an exception.
            RowInfo row = table.RowInfos.LastOrDefault(ri => ri.Value.StartsWith("3.Typ księgi"));

            if (row == null)
            {
                return null;
            }

            List<RowInfo> rowInfos = new List<RowInfo>();

            // Collects that row and every row reachable through Next, in order, until Next is
            // null.
            while(row != null)
            {
                rowInfos.Add(row);
                row = row.Next;
            }

            // The versioned values are built from the collected rows with argument 1, and the
            // value of the last one is returned.
            ListOfSimpleVersionedValues listOfSimpleVersionedValues = new ListOfSimpleVersionedValues(rowInfos, 1);

            return listOfSimpleVersionedValues.Value.Last().Value.Wartosc;
        }

        private string GetDocumentLocation()
        {
            NkwTable table = Sections.FirstOrDefault(s => s.Key.Equals("OZNACZENIE KSIĘGI WIECZYSTEJ"))
                .Value.Tables.FirstOrDefault(t => t.Number.Equals("Rubryka 0.1"));

            if (table == null)
            {
                throw new Exception("Can't detect document number [missing table 'Rubryka 0.1']");
            }

            // Uses the last row containing the marker; if there is none, the location is null.
            RowInfo row = table.RowInfos.LastOrDefault(ri => ri.Value.Contains("B: siedziba sądu"));

            if (row == null)
            {
                return null;
            }

            // Splitting on the marker and taking the last part keeps only the text after its final
            // occurrence; Trim then removes surrounding whitespace only.
            string[] rowParts = row.Value.Split(new string[] { "B: siedziba sądu" }, StringSplitOptions.RemoveEmptyEntries);

            // Example cell value
            // B: siedziba sądu: Wydział I-Ks Sądu Rejonowego w Puławach [1001000096338]

            return rowParts.Last().Trim();
        }
    }
}
