/*
 * Wraps a Word table cell as a list of ParagraphInfo objects, one for each paragraph directly
 * inside the cell, and reads their text back in document order. Texts flattens every paragraph's
 * texts into one list, and Value concatenates that list. Create builds a cell that holds a single
 * given paragraph and has no underlying TableCell.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Document.Docx
{
    public class CellInfo : ElementInfoBase
    {
        readonly List<ParagraphInfo> _paragraphs = new List<ParagraphInfo>();

        public CellInfo(TableCell cell) : base(cell, ElementInfoType.Cell)
        {
            // A null cell gives an empty cell, so Texts and Value then return null.
            if (cell == null) return;
            foreach (var item in cell)
            {
                // Only direct children are examined, and nested tables are skipped, so paragraphs
                // inside a nested table add no text.
                switch (item.GetType().ToString())
                {
                    case "DocumentFormat.OpenXml.Wordprocessing.Paragraph":
                        _paragraphs.Add(new ParagraphInfo(item));
                        break;
                    case "DocumentFormat.OpenXml.Wordprocessing.Table":
                        break;
                }
            }
        }

        CellInfo(ParagraphInfo paragraphInfo) : base(null, ElementInfoType.Cell)
        {
            _paragraphs = new List<ParagraphInfo>();
            _paragraphs.Add(paragraphInfo);
        }

        public static CellInfo Create(ParagraphInfo paragraphInfo)
        {
            return new CellInfo(paragraphInfo);
        }

        public List<string> Texts
        {
            get
            {
                // Returns null only when there are no paragraphs, as after ClearTexts; paragraphs
                // that hold no text give an empty list instead.
                if (_paragraphs.Count == 0) return null;

                List<string> strs = new List<string>();
                foreach (var item in _paragraphs)
                {
                    strs.AddRange(item.Texts);
                }
                return strs;
            }
        }

        public void AddTexts(List<string> texts, string separator = null)
        {
            if ((texts == null) || (texts.Count == 0)) return;
            if ((_paragraphs == null) || (_paragraphs.Count == 0)) return;
            // All new texts go into the last paragraph; a cell with no paragraphs ignores the
            // call.
            _paragraphs.Last().AddTexts(texts, separator);
        }

        public void ClearTexts()
        {
            _paragraphs.Clear();
        }

        public string Value
        {
            get
            {
                if (Texts == null) return null;
                // Joins with no separator, so paragraphs with texts ["a","b"] and ["c"] give
                // "abc".
                return string.Join("", Texts);
            }
        }
    }
}
