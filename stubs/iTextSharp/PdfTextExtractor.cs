// Stand-in for iTextSharp 5's text extraction (iTextSharp.text.pdf.parser), with only the members
// that MivoVo.Document.Pdf.Common uses; the letters of a page come from PdfPig.
using System;
using System.Text;
using UglyToad.PdfPig.Content;

namespace iTextSharp.text.pdf.parser
{
    public static class PdfTextExtractor
    {
        /// <summary>
        /// Feeds the letters of a 1-based page to the strategy in content order and returns all the
        /// text the strategy has gathered so far, as iTextSharp does.
        /// </summary>
        public static string GetTextFromPage(PdfReader reader, int pageNumber, SimpleTextExtractionStrategy strategy)
        {
            foreach (var letter in reader.Document.GetPage(pageNumber).Letters)
                strategy.RenderLetter(letter);

            return strategy.GetResultantText();
        }
    }

    /// <summary>
    /// Text in content order: a line break where the baseline changes, a space where a gap wider than
    /// a fraction of the font size separates two letters on one line.
    /// </summary>
    public class SimpleTextExtractionStrategy
    {
        private readonly StringBuilder _result = new StringBuilder();
        private Letter _last;

        internal void RenderLetter(Letter letter)
        {
            if (_last != null)
            {
                if (Math.Abs(letter.StartBaseLine.Y - _last.EndBaseLine.Y) > 1)
                    _result.Append('\n');
                else if (letter.StartBaseLine.X - _last.EndBaseLine.X > letter.PointSize * 0.125
                         && !letter.Value.StartsWith(" ") && !_last.Value.EndsWith(" "))
                    _result.Append(' ');
            }

            _result.Append(letter.Value);
            _last = letter;
        }

        public string GetResultantText()
        {
            return _result.ToString();
        }
    }
}
