/*
 * Splits a flat sequence of parsed document elements into titled tables, where a title is a cell
 * or paragraph text such as "Rubryka 2.1 - Name" matched by the shared regex list. GetTables first
 * links the elements through Next, then walks them: table elements are cut at each title row,
 * title paragraphs open tables with no rows, and runs of plain paragraphs are appended as one row
 * to the latest table when their count matches that table's last row width. Each KrsTable parses
 * its number and title once, in its constructor.
 */
using MivoVo.Document.Docx;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace MivoVo.Document.Krs
{
    public class KrsTable
    {
        private readonly List<RowInfo> _rowInfos;
        /// <summary>
        /// Number and title stay null when no title pattern or fallback matches.
        /// </summary>
        private readonly string _number = null;
        private readonly string _title = null;

        /// <summary>
        /// Takes the first cell of the first row that matches a title pattern, so a row ["Rubryka 3
        /// - Name"] gives Number "Rubryka 3" and Title "Name".
        /// </summary>
        public KrsTable(List<RowInfo> rowInfos)
        {
            _rowInfos = rowInfos;
            if (_rowInfos != null && _rowInfos.Count > 0)
            {
                var nt = GetTableNumberAndTitle(_rowInfos.First());
                if (nt != null && nt.Length == 2)
                {
                    _number = nt[0];
                    _title = nt[1];
                }
                else
                {
                    // Rows that open with "Nr wpisu 1 " and carry no title get a fixed number and
                    // title.
                    var text = _rowInfos.First().Value;
                    if (text.StartsWith("Nr wpisu 1 "))
                    {
                        _number = "Rubryka 1";
                        _title = "Lista wpisów";
                    }
                }
            }
        }
        /// <summary>
        /// Used for title paragraphs, so the table starts with no rows and the row-less checks in
        /// GetTables apply to it.
        /// </summary>
        public KrsTable(string text)
        {
            string[] nt = GetTableNumberAndTitle(text);
            if (nt != null && nt.Length == 2)
            {
                _number = nt[0];
                _title = nt[1];
            }
            _rowInfos = new List<RowInfo>();
        }

        public string Number { get { return _number; } }

        public string Title { get { return _title; } }

        public List<RowInfo> RowInfos { get { return _rowInfos; } }


        /// <summary>
        /// Tried in order, so the form with a title after the separator wins; the two shorter forms
        /// have no second group, so Title receives no text after the number.
        /// </summary>
        static List<Regex> _titleRegexes = new List<Regex>() {
            new Regex(@"^((?:Rubryka|XPodrubryka)\ (?:\d|\.)+)\ (?:-|\W)\ (.+)$"),
            new Regex(@"^((?:Rubryka|XPodrubryka)\ (?:\d|\.)+)\ (?:-|\W)$"),
            new Regex(@"^((?:Rubryka|XPodrubryka)\ (?:\d|\.)+)$")
        };

        public static List<KrsTable> GetTables(List<ElementInfoBase> elementInfos, bool hasTables = true)
        {
            // StartFrom reads Next on the following element, so every element must be linked
            // before the main loop.
            ElementInfoBase last = null;
            foreach (var ei in elementInfos)
            {
                if (last != null)
                    last.Next = ei;
                last = ei;
            }
            var tables = new List<KrsTable>();
            for (var i = 0; i < elementInfos.Count; i++)
            {
                var ei = elementInfos[i];
                var te = ei as TableInfo;
                if (te == null)
                {
                    var pe = ei as ParagraphInfo;
                    if (pe != null)
                    {
                        List<KrsTable> ts = null;
                        // With hasTables false no paragraph is treated as a title, and paragraphs
                        // can only add rows to tables split from table elements.
                        if (hasTables)
                            ts = ParagraphInfoToTables(pe);
                        if (ts != null && ts.Count > 0)
                        {
                            var table = ts.Last();
                            // A title paragraph directly followed by "Brak wpisów" marks a section
                            // with no entries, so its row-less table is dropped.
                            if (table.RowInfos.Count < 1 && pe.Next != null)
                            {
                                if (StartFrom(pe.Next, "Brak wpisów"))
                                    ts.Remove(table);
                            }
                            tables.AddRange(ts);
                        }
                        else
                        {
                            // Collects the paragraph run starting at i; the loop further down
                            // moves i past it.
                            var pis = GetParagraphInfos(elementInfos, i);
                            // Several paragraphs make a row only if their count equals the cell
                            // count of the last row of the latest table; a table with no rows
                            // never receives one.
                            if (pis.Count > 1 && tables != null && tables.Count > 0)
                            {
                                var table = tables.Last();
                                if (table != null && table.RowInfos.Count > 0
                                    && pis.Count.Equals(table.RowInfos.Last().CellInfos.Count))
                                    table.RowInfos.Add(RowInfo.Create(pis));
                            }
                            else if (pis.Count > 0 && tables != null && tables.Count > 0)
                            {
                                var table = tables.Last();
                                // With a single paragraph, the number of its Texts is compared
                                // with the cell count instead.
                                if (table != null && table.RowInfos.Count > 0
                                    && pis.First().Texts.Count.Equals(table.RowInfos.Last().CellInfos.Count))
                                    table.RowInfos.Add(RowInfo.Create(pis));
                            }
                            // Move past the collected paragraphs, stopping before any title paragraph.
                            while (i + 1 < elementInfos.Count)
                            {
                                var np = elementInfos[i + 1] as ParagraphInfo;
                                if (np == null || (hasTables && ParagraphInfoToTables(np).Count > 0))
                                    break;
                                i++;
                            }
                        }
                    }
                }
                else
                {
                    // The last table is dropped only if it is row-less and the next element starts
                    // with "Brak wpisów".
                    var ts = TableInfoToTables(te);
                    if (ts != null && ts.Count > 0)
                    {
                        var table = ts.Last();
                        if (table.RowInfos.Count < 1 && te.Next != null)
                        {
                            if (StartFrom(te.Next, "Brak wpisów"))
                                ts.Remove(table);
                        }
                        tables.AddRange(ts);
                    }
                }
            }
            // Callers get null rather than an empty list when nothing was found.
            if (tables.Count == 0)
                return null;
            return tables;
        }

        /// <summary>
        /// Returns the consecutive ParagraphInfos from startIndex up to the first non-paragraph
        /// element or the end of the list, minus marker paragraphs.
        /// </summary>
        private static List<ParagraphInfo> GetParagraphInfos(List<ElementInfoBase> elementInfos, int startIndex)
        {
            var pis = new List<ParagraphInfo>();
            // The element is read before the bound is checked, so when the run reaches the end the
            // last paragraph leaves the loop still held in current, and the check after the loop
            // adds it.
            var current = elementInfos[startIndex++] as ParagraphInfo;
            for (; current != null && startIndex < elementInfos.Count; current = elementInfos[startIndex++] as ParagraphInfo)
            {
                pis.Add(current);
            }
            if (current != null)
                pis.Add(current);
            // pis1 drops paragraphs whose Value contains a marker anywhere; pis2 drops only those
            // whose Value equals a marker, ignoring case.
            var ommitItems = new[] { "Brak wpisów", "Rubryka" };
            var pis1 = pis.Where(pi => !ommitItems.Any(i => pi.Value.Contains(i))).ToList();
            var pis2 = pis.Where(pi => !ommitItems.Any(i => pi.Value.Equals(i, System.StringComparison.InvariantCultureIgnoreCase))).ToList();
            // A count difference means some paragraph holds a marker alongside other text.
            if (pis1.Count != pis2.Count)
            {
                var pis3 = pis2.Where(pi => pi.Texts.Contains(ommitItems[0]));
                if (pis3.Count() > 0)
                {
                    foreach (var pi in pis3)
                    {
                        // Clears the text on the shared ParagraphInfo, which later reads of Texts
                        // by any caller will also see; only its first "Brak wpisów" entry is
                        // cleared.
                        pi.Texts[pi.Texts.IndexOf(ommitItems[0])] = null;
                    }
                    pis1 = pis.Where(pi => !ommitItems.Any(i => pi.Value.Contains(i))).ToList();
                }
            }
            return pis1;
        }

        /// <summary>
        /// Compares the first non-blank text of a paragraph with text ordinally and exactly; any
        /// non-paragraph element gives false.
        /// </summary>
        private static bool StartFrom(ElementInfoBase elementInfo, string text)
        {
            var pe = elementInfo as ParagraphInfo;
            if (pe != null)
            {
                if (string.Equals(pe.Texts.Where(t => !string.IsNullOrWhiteSpace(t)).FirstOrDefault(), text))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Each title row starts a new table as its first row; rows before the first title form a
        /// table of their own.
        /// </summary>
        private static List<KrsTable> TableInfoToTables(TableInfo tableInfo)
        {
            var tables = new List<KrsTable>();
            var rowInfos = new List<RowInfo>();
            foreach (var row in tableInfo.RowInfos)
            {
                if (IsTitleRow(row))
                {
                    if (rowInfos.Count > 0)
                        tables.Add(new KrsTable(rowInfos));
                    rowInfos = new List<RowInfo>();
                }
                rowInfos.Add(row);
            }
            if (rowInfos.Count > 0)
                tables.Add(new KrsTable(rowInfos));
            return tables;
        }
        /// <summary>
        /// Each text of the paragraph that matches a title pattern gives its own table; the joined
        /// Value is tried only when no single text matches.
        /// </summary>
        private static List<KrsTable> ParagraphInfoToTables(ParagraphInfo paragraphInfo)
        {
            var tables = new List<KrsTable>();
            foreach (var text in paragraphInfo.Texts)
            {
                string[] nt = GetTableNumberAndTitle(text);
                if (nt != null && nt.Length == 2)
                    tables.Add(new KrsTable(text));
            }
            if (tables.Count == 0)
            {
                string[] nt = GetTableNumberAndTitle(paragraphInfo.Value);
                if (nt != null && nt.Length == 2)
                    tables.Add(new KrsTable(paragraphInfo.Value));
            }
            return tables;
        }

        /// <summary>
        /// True when any non-null cell matches any title pattern.
        /// </summary>
        static bool IsTitleRow(RowInfo rowInfo)
        {
            foreach (var cellInfo in rowInfo.CellInfos)
            {
                if (cellInfo.Value == null)
                    continue;
                if (_titleRegexes.Exists(tr => tr.Match(cellInfo.Value).Success))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Returns the number and title from the first cell that parses, or null.
        /// </summary>
        static string[] GetTableNumberAndTitle(RowInfo rowInfo)
        {
            foreach (var cellInfo in rowInfo.CellInfos)
            {
                var ss = GetTableNumberAndTitle(cellInfo.Value);
                if (ss != null)
                    return ss;
            }
            return null;
        }
        /// <summary>
        /// Returns null for blank input or no match, otherwise a two-element array of number and
        /// title.
        /// </summary>
        static string[] GetTableNumberAndTitle(string title)
        {
            if (string.IsNullOrWhiteSpace(title))
                return null;
            foreach (var trx in _titleRegexes)
            {
                Match m = trx.Match(title);
                if (m.Success)
                    return new string[] { m.Groups[1].Value, m.Groups[2].Value };
            }
            return null;
        }
    }
}
