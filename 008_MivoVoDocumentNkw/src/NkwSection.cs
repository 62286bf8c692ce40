/*
 * Splits a parsed document's element stream into named sections and, within each section, rebuilds
 * the tables and turns the recognized ones into typed info objects. GetSections walks the elements
 * in order, files each one under the heading paragraph that precedes it, and builds one NkwSection
 * per heading. The constructor asks NkwTable.GetTables for the section's tables and attaches each
 * unnumbered fragment to an earlier numbered table. It then maps each numbered table of at least
 * three rows to the info class chosen by its number. The element list passed in is kept and read
 * again by Paragraphs.
 */
using MivoVo.Document.Docx;
using MivoVo.Document.Nkw.NkwInfoObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Document.Nkw
{
    /// <summary>
    /// Holds one section's elements; within this class only the constructor fills Tables and
    /// NkwTableInfos.
    /// </summary>
    public class NkwSection
    {
        /// <summary>
        /// The section's elements in document order; Paragraphs filters this list again on each
        /// access.
        /// </summary>
        private readonly List<ElementInfoBase> _elementInfos;

        /// <summary>
        /// Numbered tables in the order met, each possibly extended with the rows of later
        /// unnumbered fragments; stays null when the section yields no tables.
        /// </summary>
        public List<NkwTable> Tables { get; }
        /// <summary>
        /// Typed views of Tables; always created, and left empty when no table qualifies.
        /// </summary>
        public List<NkwTableInfoBase> NkwTableInfos { get; }

        public string SectionName { get; }

        /// <summary>
        /// Throws when the first table found has a blank number, because such a fragment has no
        /// earlier table to join.
        /// </summary>
        public NkwSection(string sectionName, List<ElementInfoBase> elementInfos)
        {
            SectionName = sectionName;
            _elementInfos = elementInfos;
            var tables = NkwTable.GetTables(elementInfos);

            if (tables != null)
            {
                foreach (NkwTable table in tables)
                {
                    // Tables is created on the first table, so it remains null if GetTables
                    // returns null or an empty result.
                    if (Tables == null)
                    {
                        if (string.IsNullOrWhiteSpace(table.Number))
                            throw new Exception("first table error");
                        Tables = new List<NkwTable>();
                    }

                    // A blank number marks a fragment that continues an earlier table; a fragment
                    // with no rows is dropped.
                    if (string.IsNullOrWhiteSpace(table.Number))
                    {
                        if (table.RowInfos.Count > 0)
                        {
                            // The owner is the latest table whose number is outside this list, so
                            // tables with these numbers never receive a fragment at this step.
                            // Example: with Rubryka 1.6 (5 rows) then Rubryka 1.7 (1 row)
                            // collected, the owner is Rubryka 1.6.
                            var lastTable = Tables.Last(t => !(new string[] { "Rubryka 1.7", "Rubryka 1.8", "Rubryka 2.2", "Rubryka 2.4", "Rubryka 2.5", "Rubryka 2.6", "Rubryka 2.7", "Rubryka 3.5", "Rubryka 3.6", "Rubryka 4.5", "Rubryka 4.6" }.Contains(t.Number)));
                            // An owner with more than two rows takes the whole fragment; in the
                            // example, Rubryka 1.6 gains all the fragment's rows.
                            if (lastTable.RowInfos.Count > 2)
                                lastTable.RowInfos.AddRange(table.RowInfos);
                            else
                            {
                                // The fragment has at least one row here, so First finds its
                                // opening row.
                                var rowInfo = table.RowInfos.First();
                                var cellInfo = rowInfo.CellInfos.First();
                                // With a short owner, the fragment joins it when its first cell
                                // starts a numbered list or equals Lp., or when its first row
                                // contains one of the listed phrases, also with their words found
                                // apart. Example: an owner with 2 rows and a fragment whose first
                                // cell is "1." end up as one table.
                                if (cellInfo.Value == "1." || cellInfo.Value == "1" || cellInfo.Value.StartsWith("1. ") || cellInfo.Value == "Lp." || rowInfo.Value.Contains("Numer i nazwa pola") || rowInfo.Value.Contains("Wpisu Wykr.") || (rowInfo.Value.Contains("Wpisu") && rowInfo.Value.Contains("Wykr.")) || rowInfo.Value.Contains("Brak wpisu") || (rowInfo.Value.Contains("Brak") && rowInfo.Value.Contains("wpisu")) || (rowInfo.Value.Contains("Numer") && rowInfo.Value.Contains("nazwa") && rowInfo.Value.Contains("pola")) || rowInfo.Value.Contains("Komentarz do migracji") || (rowInfo.Value.Contains("Komentarz") && rowInfo.Value.Contains("do") && rowInfo.Value.Contains("migracji")))
                                    lastTable.RowInfos.AddRange(table.RowInfos);
                                else
                                {
                                    // The fragment goes to the last table of any number that has
                                    // more than two rows. If none has, the owner found above takes
                                    // it.
                                    lastTable = Tables.FindLast(t => t.RowInfos.Count > 2) ?? lastTable;
                                    lastTable.RowInfos.AddRange(table.RowInfos);
                                }
                            }
                        }
                    }
                    else
                        Tables.Add(table);
                }
            }

            NkwTableInfos = new List<NkwTableInfoBase>();

            if (Tables != null)
            {
                foreach (NkwTable table in Tables)
                {
                    // Tables with fewer than three rows produce no info; only those with three or
                    // more reach the switch.
                    if (table.RowInfos.Count < 2)
                    { }
                    else
                    {
                        if (table.RowInfos.Count < 3)
                        {
                            continue;
                        }
                        else
                        {
                            // A number without a case adds nothing, and each table with a matching
                            // number adds its own info, so a repeated number gives several infos.
                            switch (table.Number)
                            {
                                case "Rubryka 0.1": NkwTableInfos.Add(new NkwTable_0_1_Info(table)); break;
                                case "Rubryka 0.2": NkwTableInfos.Add(new NkwTable_0_2_Info(table)); break;
                                case "Rubryka 0.3": NkwTableInfos.Add(new NkwTable_0_3_Info(table)); break;
                                case "Rubryka 0.4": NkwTableInfos.Add(new NkwTable_0_4_Info(table)); break;
                                case "Rubryka 1.1": NkwTableInfos.Add(new NkwTable_1_1_Info(table)); break;
                                case "Rubryka 1.2": NkwTableInfos.Add(new NkwTable_1_2_Info(table)); break;
                                case "Rubryka 1.3": NkwTableInfos.Add(new NkwTable_1_3_Info(table)); break;
                                case "Podrubryka 1.4.1": NkwTableInfos.Add(new NkwTable_1_4_1_Info(table)); break;
                                case "Podrubryka 1.4.2": NkwTableInfos.Add(new NkwTable_1_4_2_Info(table)); break;
                                case "Podrubryka 1.4.3": NkwTableInfos.Add(new NkwTable_1_4_3_Info(table)); break;
                                case "Podrubryka 1.4.4": NkwTableInfos.Add(new NkwTable_1_4_4_Info(table)); break;
                                case "Rubryka 1.5": NkwTableInfos.Add(new NkwTable_1_5_Info(table)); break;
                                case "Rubryka 1.6": NkwTableInfos.Add(new NkwTable_1_6_Info(table)); break;
                                case "Rubryka 1.7": NkwTableInfos.Add(new NkwTable_1_7_Info(table)); break;
                                case "Rubryka 1.8": NkwTableInfos.Add(new NkwTable_1_8_Info(table)); break;
                                case "Rubryka 1.9": NkwTableInfos.Add(new NkwTable_1_9_Info(table)); break;
                                case "Rubryka 1.10": NkwTableInfos.Add(new NkwTable_1_10_Info(table)); break;
                                case "Podrubryka 1.11.1": NkwTableInfos.Add(new NkwTable_1_11_1_Info(table)); break;
                                case "Podrubryka 1.11.2": NkwTableInfos.Add(new NkwTable_1_11_2_Info(table)); break;
                                case "Podrubryka 1.11.3": NkwTableInfos.Add(new NkwTable_1_11_3_Info(table)); break;
                                case "Rubryka 2.1": NkwTableInfos.Add(new NkwTable_2_1_Info(table)); break;
                                case "Podrubryka 2.2.1": NkwTableInfos.Add(new NkwTable_2_2_1_Info(table)); break;
                                case "Podrubryka 2.2.2": NkwTableInfos.Add(new NkwTable_2_2_2_Info(table)); break;
                                case "Podrubryka 2.2.3": NkwTableInfos.Add(new NkwTable_2_2_3_Info(table)); break;
                                case "Podrubryka 2.2.4": NkwTableInfos.Add(new NkwTable_2_2_4_Info(table)); break;
                                case "Podrubryka 2.2.5": NkwTableInfos.Add(new NkwTable_2_2_5_Info(table)); break;
                                case "Rubryka 2.3": NkwTableInfos.Add(new NkwTable_2_3_Info(table)); break;
                                case "Podrubryka 2.4.1": NkwTableInfos.Add(new NkwTable_2_4_1_Info(table)); break;
                                case "Podrubryka 2.4.2": NkwTableInfos.Add(new NkwTable_2_4_2_Info(table)); break;
                                case "Podrubryka 2.4.3": NkwTableInfos.Add(new NkwTable_2_4_3_Info(table)); break;
                                case "Podrubryka 2.4.4": NkwTableInfos.Add(new NkwTable_2_4_4_Info(table)); break;
                                case "Podrubryka 2.4.5": NkwTableInfos.Add(new NkwTable_2_4_5_Info(table)); break;
                                case "Podrubryka 2.4.6": NkwTableInfos.Add(new NkwTable_2_4_6_Info(table)); break;
                                case "Podrubryka 2.5.1": NkwTableInfos.Add(new NkwTable_2_5_1_Info(table)); break;
                                case "Podrubryka 2.5.2": NkwTableInfos.Add(new NkwTable_2_5_2_Info(table)); break;
                                case "Podrubryka 2.5.3": NkwTableInfos.Add(new NkwTable_2_5_3_Info(table)); break;
                                case "Podrubryka 2.5.4": NkwTableInfos.Add(new NkwTable_2_5_4_Info(table)); break;
                                case "Podrubryka 2.5.5": NkwTableInfos.Add(new NkwTable_2_5_5_Info(table)); break;
                                case "Rubryka 3.1": NkwTableInfos.Add(new NkwTable_3_1_Info(table)); break;
                                case "Rubryka 3.2": NkwTableInfos.Add(new NkwTable_3_2_Info(table)); break;
                                case "Rubryka 3.3": NkwTableInfos.Add(new NkwTable_3_3_Info(table)); break;
                                case "Podrubryka 3.4.1": NkwTableInfos.Add(new NkwTable_3_4_1_Info(table)); break;
                                case "Podrubryka 3.4.2": NkwTableInfos.Add(new NkwTable_3_4_2_Info(table)); break;
                                case "Podrubryka 3.4.3": NkwTableInfos.Add(new NkwTable_3_4_3_Info(table)); break;
                                case "Podrubryka 3.4.4": NkwTableInfos.Add(new NkwTable_3_4_4_Info(table)); break;
                                case "Podrubryka 3.4.5": NkwTableInfos.Add(new NkwTable_3_4_5_Info(table)); break;
                                case "Rubryka 4.1": NkwTableInfos.Add(new NkwTable_4_1_Info(table)); break;
                                case "Rubryka 4.2": NkwTableInfos.Add(new NkwTable_4_2_Info(table)); break;
                                case "Rubryka 4.3": NkwTableInfos.Add(new NkwTable_4_3_Info(table)); break;
                                case "Podrubryka 4.4.1": NkwTableInfos.Add(new NkwTable_4_4_1_Info(table)); break;
                                case "Podrubryka 4.4.2": NkwTableInfos.Add(new NkwTable_4_4_2_Info(table)); break;
                                case "Podrubryka 4.4.3": NkwTableInfos.Add(new NkwTable_4_4_3_Info(table)); break;
                                case "Podrubryka 4.4.4": NkwTableInfos.Add(new NkwTable_4_4_4_Info(table)); break;
                                case "Podrubryka 4.4.5": NkwTableInfos.Add(new NkwTable_4_4_5_Info(table)); break;
                                case "Zestawienie rubryk - podstaw wpisów": NkwTableInfos.Add(new NkwTable_ZRPW_Info(table)); break;
                                case "Zestawienie rubryk - danych o wnioskach i chwil wpisów": NkwTableInfos.Add(new NkwTable_ZRDW_Info(table)); break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new list on every access by filtering the stored elements to paragraphs; for
        /// sections built by GetSections this starts with the heading paragraph.
        /// </summary>
        public List<ParagraphInfo> Paragraphs => _elementInfos
                .Where(ei => ei.ElementInfoType == ElementInfoType.Paragraph)
                .Select(ei => ei as ParagraphInfo)
                .ToList();

        /// <summary>
        /// Elements before the first recognized heading are discarded, and a heading seen again
        /// resumes its earlier section, so one key can collect non-adjacent runs. Example: headings
        /// A, B, A give two sections, with A holding both of its runs in document order.
        /// </summary>
        public static Dictionary<string, NkwSection> GetSections(Docx.DocumentInfo documentInfo)
        {
            var elementInfos = documentInfo.ElementInfos;
            Dictionary<string, List<ElementInfoBase>> sections = new Dictionary<string, List<ElementInfoBase>>();
            string lastSectionName = null;
            List<ElementInfoBase> currentSection = null;

            foreach (ElementInfoBase elementInfo in elementInfos)
            {
                // Non-paragraph elements become null in the cast and so never start a section.
                var section = GetSectionNameFromParagraphInfo(elementInfo as ParagraphInfo);
                if (!string.IsNullOrEmpty(section))
                {
                    lastSectionName = section;
                    if (sections.ContainsKey(lastSectionName))
                        currentSection = sections[lastSectionName];
                    else
                    {
                        currentSection = new List<ElementInfoBase>();
                        sections.Add(lastSectionName, currentSection);
                    }
                }

                // The heading paragraph itself is added, since currentSection has just been set
                // for it.
                if (currentSection != null)
                    currentSection.Add(elementInfo);
            }

            // Each section's tables are built here, so a blank first table in any section makes
            // the whole call throw.
            return sections.ToDictionary(s => s.Key, s => new NkwSection(s.Key, s.Value));
        }

        /// <summary>
        /// Returns the first listed heading that the paragraph's text contains, so array order
        /// decides when several match; the comparison is case-sensitive.
        /// </summary>
        private static string GetSectionNameFromParagraphInfo(ParagraphInfo paragraphInfo)
        {
            if (paragraphInfo == null)
                return null;

            if (paragraphInfo.Texts.Count == 0)
                return null;

            // Texts are joined with single spaces, then one Replace pass turns each group of three
            // spaces into one; six spaces, for example, become two.
            var elText = string.Join(" ", paragraphInfo.Texts).Replace("   ", " ");

            foreach (string s in new string[] { "WYDRUK ZUPEŁNY TREŚCI KSIĘGI WIECZYSTEJ", "OZNACZENIE KSIĘGI WIECZYSTEJ", "DZIAŁ I-O - OZNACZENIE NIERUCHOMOŚCI", "DZIAŁ I-SP - SPIS PRAW ZWIĄZANYCH Z WŁASNOŚCIĄ", "DZIAŁ II - WŁASNOŚĆ", "DZIAŁ III - PRAWA, ROSZCZENIA I OGRANICZENIA", "DZIAŁ IV - HIPOTEKA", "WNIOSKI I PODSTAWY WPISÓW W KSIĘDZE WIECZYSTEJ" })
                if (elText.Contains(s))
                    return s;

            return null;
        }
    }
}
