/*
 * Builds a document object from a MsgDocumentInfo by copying its id and date, reading the whole
 * PDF text, removing the lines around each page-number line, and passing the cleaned text to
 * MsgSection.GetSections. CorrectText works on the text line by line. The page-number pattern
 * finds each page break, the four correctRegex patterns and the section names decide which lines
 * next to it are dropped, and the remaining lines are joined back with "\n".
 */
using MivoVo.Document.Pdf.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace MivoVo.Document.Msg
{
  public class MsgDocument : PdfDocument
  {
    public readonly string PdfDocumentName;
    public DateTime DocumentDate { get; }
    public string DocumentNumber { get; }
    public List<MsgSection> Sections { get; }
    
    public MsgDocument(MsgDocumentInfo msgDocumentInfo) : base(null)
    {
      DocumentNumber = msgDocumentInfo.DocumentId;
      DocumentDate = msgDocumentInfo.DocumentDate.Value;

      var text = msgDocumentInfo.GetText();
      text = CorrectText(text);

      Sections = MsgSection.GetSections(text);
    }

    /// <summary>
    /// Lines are worked in place. For each page-number line it removes that line, then the matching
    /// header lines below it, then those above it. It then removes one section-name line above
    /// those and more header lines above that, and searches again from the current position.
    /// </summary>
    private static string CorrectText(string inputText)
    {
      var list = inputText.Split('\n').ToList();

      var idx = DetectPageNumberIdx(list, 0);
      while (idx > -1)
      {
        list.RemoveAt(idx);

        while (IsMatchCorrectRegexIdx(list, idx)) list.RemoveAt(idx);

        // Steps up to the line above the removed block. idx may reach -1, and the helpers treat
        // that as no match.
        idx--;
        while (IsMatchCorrectRegexIdx(list, idx))
        {
          list.RemoveAt(idx);
          idx--;
        }

        // At most one line containing a section name is dropped per page break, and only when it
        // sits directly above the page-number block.
        if (IsMatchSectionTemplateKey(list, idx))
        {
          list.RemoveAt(idx);
          idx--;
        }

        while (IsMatchCorrectRegexIdx(list, idx))
        {
          list.RemoveAt(idx);
          idx--;
        }

        // Searching again from here is enough because the lines before this point were already
        // scanned. Each pass removes at least the page-number line, so the loop ends.
        idx = DetectPageNumberIdx(list, idx);
      }

      return string.Join("\n", list);
    }

    /// <summary>
    /// Returns the index of the first line at or after startIdx that matches pageNumberRegex, or -1
    /// if none does. A negative startIdx is clamped to 0.
    /// </summary>
    private static int DetectPageNumberIdx(List<string> list, int startIdx = 0)
    {
      for (var listIdx = Math.Max(startIdx, 0); listIdx < list.Count; listIdx++)
      {
        if (pageNumberRegex.IsMatch(list[listIdx])) return listIdx;
      }

      return -1;
    }

    /// <summary>
    /// Out-of-range indices give false, so callers can step past either end of the list without
    /// their own checks.
    /// </summary>
    private static bool IsMatchCorrectRegexIdx(List<string> list, int idx)
    {
      if (idx < 0 || idx >= list.Count) return false;

      var elem = list[idx];

      return correctRegex1.IsMatch(elem) || correctRegex2.IsMatch(elem) || correctRegex3.IsMatch(elem) || correctRegex4.IsMatch(elem);
    }

    private static bool IsMatchSectionTemplateKey(List<string> list, int idx)
    {
      if (idx < 0 || idx >= list.Count) return false;

      var elem = list[idx];

      return MsgSection.SectionNames.Any(st => elem.Contains(st.Value));
    }

    /// <summary>
    /// Matches a line with digits between two en dashes, each separated by one space, e.g. "– 12
    /// –".
    /// </summary>
    private static Regex pageNumberRegex = new Regex(@"^.*–\ \d+\ –.*$");

    /// <summary>
    /// correctRegex1 and correctRegex3 match a reference of the form number/four-digit-year
    /// (number), and correctRegex3 also needs "poz." before it. correctRegex2 matches the
    /// upper-case title. correctRegex4 matches digits, non-digits, four digits and "R.".
    /// </summary>
    private static Regex correctRegex1 = new Regex(@"^.*MS(I|i)G\ \d+\/\d{4}\ \(\d+\)(\ .+)?.*$");
    private static Regex correctRegex2 = new Regex(@"^.*MONITOR\ SĄDOWY\ I\ GOSPODARCZY.*$");
    private static Regex correctRegex3 = new Regex(@"^.*poz\..* MS(I|i)G\ \d+\/\d{4}\ \(\d+\)(\ .+)?.*$");
    private static Regex correctRegex4 = new Regex(@"^.*\d+\ \D+\ \d{4}\ R\..*$");
  }
}
