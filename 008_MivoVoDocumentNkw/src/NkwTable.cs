/*
 * Splits document elements into numbered, titled tables by matching cell or paragraph text against
 * a fixed, ordered list of heading patterns. GetTables walks the elements in order. Table elements
 * are cut into pieces at each row whose cell matches a heading. Paragraphs yield empty tables from
 * heading text alone. Each table's number and title come from the first matching cell of its first
 * row, or from the paragraph text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MivoVo.Document.Docx;

namespace MivoVo.Document.Nkw
{
    public class NkwTable
    {
        #region Constructor

        /// <summary>
        /// Keeps the given list itself. A null or empty list, or a first row with no heading cell,
        /// leaves Number and Title null.
        /// </summary>
        public NkwTable(List<RowInfo> rowInfos)
        {
            _rowInfos = rowInfos;
            if (_rowInfos != null && _rowInfos.Count > 0)
            {
                string[] titles = GetTableNumberAndTitle(_rowInfos.First());
                if (titles != null && titles.Length == 2)
                {
                    _number = titles[0];
                    _title = titles[1];
                }
            }
        }

        /// <summary>
        /// Builds a table with no rows, used for headings found in paragraph text.
        /// </summary>
        public NkwTable(string text)
        {
            string[] titles = GetTableNumberAndTitle(text);
            if (titles != null && titles.Length == 2)
            {
                _number = titles[0];
                _title = titles[1];
            }

            _rowInfos = new List<RowInfo>();
        }

        #endregion

        #region Properties

        public string Number => _number;

        public string Title => _title;

        public List<RowInfo> RowInfos => _rowInfos;

        #endregion

        #region Static methods

        /// <summary>
        /// Elements that are neither tables nor paragraphs are skipped. The result is null, not an
        /// empty list, when nothing is found.
        /// </summary>
        public static List<NkwTable> GetTables(List<ElementInfoBase> elementInfos)
        {
            List<NkwTable> tables = new List<NkwTable>();
            foreach (ElementInfoBase elementInfo in elementInfos)
            {
                TableInfo tableInfo = elementInfo as TableInfo;
                if (tableInfo == null)
                {
                    ParagraphInfo paragraphInfo = elementInfo as ParagraphInfo;
                    if (paragraphInfo != null)
                    {
                        List<NkwTable> paragraphInfoTables = ParagraphInfoToTables(paragraphInfo);
                        if (paragraphInfoTables != null && paragraphInfoTables.Count > 0) tables.AddRange(paragraphInfoTables);
                    }
                }
                else
                {
                    List<NkwTable> tableInfoTables = TableInfoToTables(tableInfo);
                    if (tableInfoTables != null && tableInfoTables.Count > 0) tables.AddRange(tableInfoTables);
                }
            }

            if (tables.Count == 0) return null;
            return tables;
        }

        /// <summary>
        /// Each heading row opens a new table and becomes its first row. Rows before the first
        /// heading row form a table whose Number and Title stay null. For example, rows [A, H1, B,
        /// H2] give [A], [H1, B], [H2].
        /// </summary>
        static List<NkwTable> TableInfoToTables(TableInfo tableInfo)
        {
            List<NkwTable> tables = new List<NkwTable>();
            List<RowInfo> rowInfos = new List<RowInfo>();
            foreach (RowInfo rowInfo in tableInfo.RowInfos)
            {
                if (IsTitleRow(rowInfo))
                {
                    if (rowInfos.Count > 0) tables.Add(new NkwTable(rowInfos));
                    rowInfos = new List<RowInfo>();
                }

                rowInfos.Add(rowInfo);
            }

            if (rowInfos.Count > 0) tables.Add(new NkwTable(rowInfos));
            return tables;
        }

        /// <summary>
        /// Each matching text fragment gives its own table. The whole paragraph Value is tried only
        /// when no fragment matched.
        /// </summary>
        static List<NkwTable> ParagraphInfoToTables(ParagraphInfo paragraphInfo)
        {
            List<NkwTable> tables = new List<NkwTable>();
            foreach (string text in paragraphInfo.Texts)
            {
                string[] titles = GetTableNumberAndTitle(text);
                if (titles != null && titles.Length == 2) tables.Add(new NkwTable(text));
            }

            if (tables.Count == 0)
            {
                string[] titles = GetTableNumberAndTitle(paragraphInfo.Value);
                if (titles != null && titles.Length == 2) tables.Add(new NkwTable(paragraphInfo.Value));
            }

            return tables;
        }

        static bool IsTitleRow(RowInfo rowInfo)
        {
            foreach (CellInfo cellInfo in rowInfo.CellInfos)
            {
                // Empty cells are skipped because they can never be headings.
                if (cellInfo.Value == null) continue;
                if (_titleRegexes.Exists((Regex tr) => tr.Match(cellInfo.Value).Success)) return true;
            }

            return false;
        }

        private static string[] GetTableNumberAndTitle(RowInfo rowInfo)
        {
            foreach (CellInfo cellInfo in rowInfo.CellInfos)
            {
                string[] titles = GetTableNumberAndTitle(cellInfo.Value);
                if (titles != null) return titles;
            }

            return null;
        }

        /// <summary>
        /// Patterns are tried in list order and the first match wins. Group 1 becomes the number
        /// and group 2 the title. Patterns with one group give an empty title, since a missing
        /// group's Value is empty. For example, "Rubryka 2.1 - Dane" gives "Rubryka 2.1" and
        /// "Dane".
        /// </summary>
        private static string[] GetTableNumberAndTitle(string title)
        {
            if (string.IsNullOrWhiteSpace(title)) return null;
            foreach (Regex regex in _titleRegexes)
            {
                Match match = regex.Match(title);
                if (match.Success) return new string[] { match.Groups[1].Value, match.Groups[2].Value };
            }

            return null;
        }

        /// <summary>
        /// Every pattern is anchored at both ends, so a cell must consist entirely of the heading
        /// text to match.
        /// </summary>
        static List<Regex> _titleRegexes = new List<Regex>()
        {
            new Regex(@"^((?:Rubryka|Podrubryka)\ (?:\d|\.)+)\ -\ (.+)$"),
            new Regex(@"^(?:Nr )?(Zestawienie rubryk - podstaw wpisów)(.*)$"),
            new Regex(@"^(?:Nr )?(Zestawienie rubryk - danych o wnioskach i chwil wpisów)(.*)$"),
            new Regex(@"^((?:Rubryka|Podrubryka)\ (?:\d|\.)+)\ -$"),
            new Regex(@"^((?:Rubryka|Podrubryka)\ (?:\d|\.)+)$"),
        };

        #endregion

        #region Fields

        private readonly string _number = null;
        private readonly string _title = null;
        private readonly List<RowInfo> _rowInfos;

        #endregion
    }
}
