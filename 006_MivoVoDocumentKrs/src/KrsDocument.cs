/*
 * Builds a KRS register extract from a cached document. A Docx.DataReader supplies document info
 * that KrsSection splits into named sections; tables that overflow a section become further
 * sections, and the set is checked against the required section names. The date and the KRS number
 * are then read from the first section's paragraphs. Typed tables are picked by their "Rubryka"
 * number from the second section and from the sections keyed "Dział 1" and "Dział 2". A missing
 * date, number, documents table, or company name or address table raises an exception, while the
 * other tables may stay null.
 */
using MivoVo.Document.Krs.KrsInfoObjects;
using MivoVo.Document.Krs.Reports;
using MivoVo.Document.Pdf.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace MivoVo.Document.Krs
{
    public class KrsDocument : PdfDocument
    {
        /// <summary>
        /// Derived from the source file name, so "extract.zip" becomes "extract.pdf"; Replace swaps
        /// every ".zip" in the name, not only the extension.
        /// </summary>
        public readonly string PdfDocumentName;

        public DateTime DocumentDate { get; }
        public string DocumentNumber { get; }
        public KrsTable_0_1_Info Documents { get; }
        public KrsTable_1_1_Info CompanyInfo { get; }
        public KrsTable_1_2_Info CompanyAddress { get; }
        public KrsTable_1_3_Info CompanyBranches { get; }
        public KrsTable_1_7_Info Shareholders { get; }
        public KrsTable_2_1_Info AuthorizedBodies { get; }
        public KrsTable_2_2_Info SupervisoryAuthorities { get; }
        public KrsTable_2_3_Info Proxies { get; }
        /// <summary>
        /// Keyed by section name, and it also holds the sections generated from overflow tables.
        /// </summary>
        public Dictionary<string, KrsSection> Sections { get; }

        public KrsDocument(CachedDocument cachedDocument)
            : base(cachedDocument)
        {
            // The reader is disposed at the end of this block, so everything that needs it must
            // happen here; the table lookups below use only Sections.
            using (Docx.DataReader krsReader = new Docx.DataReader(cachedDocument.FileInfo))
            {
                PdfDocumentName = cachedDocument.FileInfo.Name.Replace(".zip", ".pdf");
                Docx.DocumentInfo documentInfo = krsReader.GetDocumentInfo(true);
                Sections = KrsSection.GetSections(documentInfo);

                // Overflow sections are gathered in a separate list because adding to Sections
                // while it is being enumerated would make the enumerator throw
                // InvalidOperationException.
                List<KrsSection> additionalSections = new List<KrsSection>();

                foreach (KeyValuePair<string, KrsSection> keyValue in Sections)
                {
                    List<KrsSection> additionalSection = GetAdditionalSections(keyValue.Value);

                    if (additionalSection != null && additionalSection.Count > 0)
                        additionalSections.AddRange(additionalSection);
                }

                foreach (KrsSection additionalSection in additionalSections)
                {
                    // A generated name that collides with an existing section stops construction
                    // instead of overwriting that section.
                    if (Sections.ContainsKey(additionalSection.SectionName))
                        throw new Exception(String.Format("Section exists [{0}]", additionalSection.SectionName));

                    Sections.Add(additionalSection.SectionName, additionalSection);
                }

                // Required names are tested as substrings of the keys, and only when the section
                // count differs from 8; with exactly 8 sections no name check is made.
                if (
                    Sections.Count != 8 &&
                    KrsSection.RequiredKrsSections.Any(s => !Sections.Any(k => k.Key.Contains(s)))
                )
                    throw new Exception("Missing some from required sections [KRAJOWY REJESTR SĄDOWY, Z REJESTRU, Dział 1, Dział 2]");

            }

            // Both values are read from Sections.First(), so they must come after all sections
            // have been added.
            DocumentDate = GetDocumentDate();
            DocumentNumber = GetDocumentNumber();

            // Takes the second entry in the dictionary's enumeration order and its "Rubryka 1"
            // table; the as cast yields null for a missing or differently typed table, which the
            // next check turns into an exception.
            Documents = Sections
                            .Skip(1)
                            .FirstOrDefault()
                            .Value
                            .KrsTableInfos
                            .FirstOrDefault(t => t.TableNumber.Equals("Rubryka 1", StringComparison.InvariantCultureIgnoreCase))
                            as KrsTable_0_1_Info;

            if (Documents == null)
                throw new Exception("Missing table with documents");

            // Unlike the required-name test, section keys here must equal "Dział 1" exactly,
            // ignoring case.
            CompanyInfo = Sections
                            .FirstOrDefault(s => s.Key.Equals("Dział 1", StringComparison.InvariantCultureIgnoreCase))
                            .Value
                            .KrsTableInfos
                            .FirstOrDefault(t => t.TableNumber.Equals("Rubryka 1", StringComparison.InvariantCultureIgnoreCase))
                            as KrsTable_1_1_Info;

            if (CompanyInfo == null)
                throw new Exception("Missing table [Rubryka 1] in section [Dział 1]");

            CompanyAddress = Sections
                                .FirstOrDefault(s => s.Key.Equals("Dział 1", StringComparison.InvariantCultureIgnoreCase))
                                .Value
                                .KrsTableInfos
                                .FirstOrDefault(t => t.TableNumber.Equals("Rubryka 2", StringComparison.InvariantCultureIgnoreCase))
                                as KrsTable_1_2_Info;

            if (CompanyAddress == null)
                throw new Exception("Missing table [Rubryka 2] in section [Dział 1]");

            // From here on there is no null check, so an absent or differently typed table leaves
            // its property null.
            CompanyBranches = Sections
                                .FirstOrDefault(s => s.Key.Equals("Dział 1", StringComparison.InvariantCultureIgnoreCase))
                                .Value
                                .KrsTableInfos
                                .FirstOrDefault(t => t.TableNumber.Equals("Rubryka 3", StringComparison.InvariantCultureIgnoreCase))
                                as KrsTable_1_3_Info;

            Shareholders = Sections
                                .FirstOrDefault(s => s.Key.Equals("Dział 1", StringComparison.InvariantCultureIgnoreCase))
                                .Value
                                .KrsTableInfos
                                .FirstOrDefault(t => t.TableNumber.Equals("Rubryka 7", StringComparison.InvariantCultureIgnoreCase))
                                as KrsTable_1_7_Info;

            AuthorizedBodies = Sections
                                .FirstOrDefault(s => s.Key.Equals("Dział 2", StringComparison.InvariantCultureIgnoreCase))
                                .Value
                                .KrsTableInfos
                                .FirstOrDefault(t => t.TableNumber.Equals("Rubryka 1", StringComparison.InvariantCultureIgnoreCase))
                                as KrsTable_2_1_Info;

            SupervisoryAuthorities = Sections
                                        .FirstOrDefault(s => s.Key.Equals("Dział 2", StringComparison.InvariantCultureIgnoreCase))
                                        .Value
                                        .KrsTableInfos
                                        .FirstOrDefault(t => t.TableNumber.Equals("Rubryka 2", StringComparison.InvariantCultureIgnoreCase))
                                        as KrsTable_2_2_Info;

            Proxies = Sections
                                .FirstOrDefault(s => s.Key.Equals("Dział 2", StringComparison.InvariantCultureIgnoreCase))
                                .Value
                                .KrsTableInfos
                                .FirstOrDefault(t => t.TableNumber.Equals("Rubryka 3", StringComparison.InvariantCultureIgnoreCase))
                                as KrsTable_2_3_Info;
        }

        /// <summary>
        /// Each call builds new report instances in a fixed order.
        /// </summary>
        public static List<PdfReport> GetReports()
        {
            return new List<PdfReport>
            {
                new KrsInfoReport(),
                new KrsDocuments(),
                new KrsCompanyNamesReport(),
                new KrsCompanyAddressesReport(),
                new KrsShareholdersReport(),
                new KrsAuthorizedBodies(),
                new KrsSupervisoryAuthorities(),
                new KrsProxies()
            };
        }

        /// <summary>
        /// Scans the first section's paragraphs and uses the first match. The date and time groups
        /// are joined with a space and parsed against "dd.MM.yyyy HH:mm:ss", so impossible digits
        /// such as month 13 make ParseExact throw FormatException.
        /// </summary>
        private DateTime GetDocumentDate()
        {
            List<Docx.ParagraphInfo> paragraphs = Sections.First().Value.Paragraphs;
            
            foreach (Docx.ParagraphInfo paragraphInfo in paragraphs)
            {
                if (String.IsNullOrWhiteSpace(paragraphInfo.Value))
                    continue;

                Match dataMatch = _documentDateRegex.Match(paragraphInfo.Value);
                
                if (dataMatch.Success)
                    return DateTime.ParseExact(
                        String.Format("{0} {1}", dataMatch.Groups[1].Value, dataMatch.Groups[2].Value),
                        "dd.MM.yyyy HH:mm:ss",
                        CultureInfo.InvariantCulture
                    );
            }

            throw new Exception("Can't detect document date");
        }
        /// <summary>
        /// Returns the digits as text, so leading zeros survive: "Numer KRS: 00042" yields "00042",
        /// not 42.
        /// </summary>
        private string GetDocumentNumber()
        {
            List<Docx.ParagraphInfo> paragraphs = Sections.First().Value.Paragraphs;

            foreach (Docx.ParagraphInfo paragraphInfo in paragraphs)
            {
                if (String.IsNullOrWhiteSpace(paragraphInfo.Value))
                    continue;

                Match dataMatch = _documentNumberRegex.Match(paragraphInfo.Value);

                if (dataMatch.Success)
                    return dataMatch.Groups[1].Value;
            }

            throw new Exception("Can't detect document number");
        }

        /// <summary>
        /// Returns null when the section has no overflow tables. Otherwise it wraps those tables in
        /// a section named by GetNextSectionName and recurses into that new section.
        /// </summary>
        private List<KrsSection> GetAdditionalSections(KrsSection krsSection)
        {
            if (krsSection.AdditionalKrsTables == null || krsSection.AdditionalKrsTables.Count < 1)
                return null;

            string nextSectionName = krsSection.GetNextSectionName();

            // A name is required because it becomes the dictionary key for the new section.
            if (nextSectionName == null)
                throw new Exception(String.Format(
                    "Problem z ustaleniem nazwy kolejnej sekcji dla sekcji [{0}] i table nadmiarowych [{1}]",
                    krsSection.SectionName, krsSection.AdditionalKrsTables.Count
                ));

            List<KrsSection> additionalSections = new List<KrsSection>();

            KrsSection additionalSection =
                new KrsSection(nextSectionName, krsSection.AdditionalKrsTables);
            additionalSections.Add(additionalSection);

            // The result lists the parent's overflow first and then deeper levels: if A overflows
            // into B and B overflows into C, the call for A returns [B, C].
            List<KrsSection> subAdditionalSections =
                GetAdditionalSections(additionalSection);

            if (subAdditionalSections != null && subAdditionalSections.Count > 0)
                additionalSections.AddRange(subAdditionalSections);

            return additionalSections;
        }

        /// <summary>
        /// Matches the stamp as a phrase bounded by spaces or the paragraph ends; group 1 holds the
        /// date and group 2 the time.
        /// </summary>
        private static Regex _documentDateRegex =
            new Regex(@"(?:^|\ )Stan\ na\ dzień\ (\d{2}\.\d{2}\.\d{4})\ godz.\ (\d{2}:\d{2}:\d{2})(?:$|\ )");
        /// <summary>
        /// Group 1 captures the digits after "Numer KRS: ", bounded by a space or the end of the
        /// paragraph.
        /// </summary>
        private static Regex _documentNumberRegex =
            new Regex(@"(?:^|\ )Numer\ KRS:\ (\d+)(?:$|\ )");

    }
}
