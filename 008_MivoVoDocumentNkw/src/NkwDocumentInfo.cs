/*
 * Describes a KW document by id, date and size, gathered by scanning the text of a PDF.
 * CreateNkwDocumentInfo extracts the text and looks line by line for an id line and a date line.
 * It builds an instance only when both are found and returns null otherwise. The constructor just
 * stores the values that the overridden properties return.
 */
using MivoVo.Document.Pdf.Common;
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace MivoVo.Document.Nkw
{
    public class NkwDocumentInfo : PdfDocumentInfo
    {
        private readonly string _documentId;
        private readonly DateTime _documentDate;
        private readonly long _documentSize;

        public NkwDocumentInfo(FileInfo pdfFileInfo, string documentId, DateTime documentDate, long documentSize) : base(DocumentType.KW, pdfFileInfo)
        {
            _documentId = documentId;
            _documentDate = documentDate;
            _documentSize = documentSize;
        }

        public override string DocumentId
        {
            get => _documentId;
        }

        public override DateTime? DocumentDate
        {
            get => _documentDate;
        }

        public override long DocumentSize
        {
            get => _documentSize;
        }

        public static NkwDocumentInfo CreateNkwDocumentInfo(FileInfo pdfFileInfo)
        {
            // Accepts an id line with or without the "1. Numer księgi " prefix; \w also admits
            // lowercase letters and underscores in the four-character code.
            Regex _documentIdAndDateRegex1 = new Regex(@"^(?:1. Numer księgi )?(\w{4})\ \/\ (\d{8})\ \/\ (\d{1})$");
            Regex _documentIdAndDateRegex2 = new Regex(@"^stan\ na\ dzień\ (\d{4}-\d{2}-\d{2})\ godz.\ (\d{2}:\d{2}:\d{2})$");

            string documentId = null; DateTime? documentDate = null;
            // The PDF text is decoded as Windows-1250 before the patterns are matched against its
            // lines.
            string pdfDocumentText = Helpers.GetTextFromPdfDocument(pdfFileInfo, Encoding.GetEncoding("Windows-1250"), 1, null);
            string[] lines = pdfDocumentText.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);

            foreach(string line in lines)
            {
                // Each pattern is tried only until it first matches, so the earliest id line and
                // the earliest date line are kept.
                if(string.IsNullOrEmpty(documentId))
                {
                    Match match = _documentIdAndDateRegex1.Match(line);

                    if (match.Success)
                    {
                        documentId = string.Format("{0}/{1}/{2}", match.Groups[1].Value, match.Groups[2].Value, match.Groups[3].Value);
                    }
                }

                if (documentDate == null)
                {
                    Match match = _documentIdAndDateRegex2.Match(line);

                    if (match.Success)
                    {
                        documentDate = DateTime.ParseExact(string.Format("{0} {1}", match.Groups[1].Value, match.Groups[2].Value),
                            "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    }
                }
            }

            // The stored size is the PDF file's length in bytes.
            return string.IsNullOrEmpty(documentId) || documentDate == null
                ? null
                : new NkwDocumentInfo(pdfFileInfo, documentId, documentDate.Value, pdfFileInfo.Length);
        }
    }
}
