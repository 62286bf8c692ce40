/*
 * Holds the id, date and size of one PDF file and extracts its text, either whole or for one page,
 * through Helpers.GetTextFromPdfDocument with Windows-1250 encoding and the FragmentsToReplace
 * pairs. CreateMsgDocumentInfo builds an instance by reading page one and parsing its header line
 * into the id and date. It returns null instead of an instance whenever that fails.
 */
using MivoVo.Document.Pdf.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace MivoVo.Document.Msg
{
  public class MsgDocumentInfo : PdfDocumentInfo
  {
    public override string DocumentId => _documentId;
    public override DateTime? DocumentDate => _documentDate;
    public override long DocumentSize => _documentSize;

    private readonly string _documentId;
    private readonly DateTime _documentDate;
    private readonly long _documentSize;

    public MsgDocumentInfo(FileInfo pdfFileInfo, string documentId, DateTime documentDate, long documentSize) : base(DocumentType.MSiG, pdfFileInfo)
    {
      _documentId = documentId;
      _documentDate = documentDate;
      _documentSize = documentSize;
    }

    public string GetText()
    {
      return GetText(FileInfo);
    }

    public string GetText(int pageNumber)
    {
      return GetText(FileInfo, pageNumber);
    }

    /// <summary>
    /// Page-one lines are joined with spaces so the header pattern can span them. Groups 2, 3 and 4
    /// give day, month text and year, and groups 5 and 6 give the two numbers. For "... dnia 5 X
    /// 2020 r. Nr 45 (123) ..." the id becomes "MSIG (123) 45/2020". Returns null on blank text, on
    /// no match, or when Helpers.GetDate gives no date.
    /// </summary>
    public static MsgDocumentInfo CreateMsgDocumentInfo(FileInfo pdfFileInfo)
    {
      var msgHeaderPageRegex = new Regex(@"^MONITOR\ SĄDOWY\ i GOSPODARCZY\ (.+),\ dnia\ (\d+)\ (.+)\ (\d{4})\ r\ ?\.\ Nr\ (\d+)\ \((\d+)\)\ .*$");

      var text = GetText(pdfFileInfo, 1);
      if (string.IsNullOrWhiteSpace(text)) return null;

      text = text.Replace("\n", " ");

      var match = msgHeaderPageRegex.Match(text);

      if (!match.Success) return null;

      var documentId = $"MSIG ({match.Groups[6].Value}) {match.Groups[5].Value}/{match.Groups[4].Value}";

      var documentDate = MivoVo.Document.Pdf.Common.Helpers.GetDate(match.Groups[4].Value, match.Groups[3].Value, match.Groups[2].Value);

      if (!documentDate.HasValue) return null;

      // The size is the file length in bytes from FileInfo.Length.
      return new MsgDocumentInfo(pdfFileInfo, documentId, documentDate.Value, pdfFileInfo.Length);
    }

    /// <summary>
    /// Passed to the text helper as fragment-to-replacement pairs. The one entry maps the ligature
    /// followed by a space to plain "fi".
    /// </summary>
    private static Dictionary<string, string> FragmentsToReplace = new Dictionary<string, string>
    {
      {"ﬁ ", "fi" },
    };

    private static string GetText(FileInfo pdfFileInfo, int pageNumber)
    {
      return Helpers.GetTextFromPdfDocument(pdfFileInfo, Encoding.GetEncoding("Windows-1250"), pageNumber, FragmentsToReplace);
    }

    private static string GetText(FileInfo pdfFileInfo)
    {
      return Helpers.GetTextFromPdfDocument(pdfFileInfo, Encoding.GetEncoding("Windows-1250"), FragmentsToReplace);
    }
  }
}
