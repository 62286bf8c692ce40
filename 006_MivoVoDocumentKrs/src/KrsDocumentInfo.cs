/*
 * Builds metadata for a KRS PDF from the PDF's own text rather than from parsed sections.
 * CreateKrsDocumentInfo extracts the text using the Windows-1250 code page and scans its lines for
 * the KRS number and the "Stan na dzień" stamp. It wraps both, together with the file size, in a
 * KrsDocumentInfo whose overrides return the values fixed at construction.
 */
using MivoVo.Document.Pdf.Common;
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace MivoVo.Document.Krs
{
    public class KrsDocumentInfo : PdfDocumentInfo
    {
        private readonly string _documentId;
        private readonly DateTime _documentDate;
        private readonly long _documentSize;

        public KrsDocumentInfo(FileInfo pdfFileInfo, string documentId, DateTime documentDate, long documentSize)
            : base(DocumentType.KRS, pdfFileInfo)
        {
            _documentId = documentId;
            _documentDate = documentDate;
            _documentSize = documentSize;
        }

        public override string DocumentId
        {
            get { return _documentId; }
        }
        public override DateTime? DocumentDate
        {
            get { return _documentDate; }
        }
        public override long DocumentSize
        {
            get { return _documentSize; }
        }

        /// <summary>
        /// Each line must match a pattern as a whole. The first match for each value is kept and
        /// later lines are not tested for it, and null is returned unless both values were found.
        /// </summary>
        public static KrsDocumentInfo CreateKrsDocumentInfo(FileInfo pdfFileInfo)
        {
            var krsNumberRegex = new Regex(@"^Numer KRS:\ (\d+)(?:\ )?$");
            var documentDateRegex = new Regex(@"^Stan\ na\ dzień\ (\d{2}\.\d{2}\.\d{4})\ godz\.\ (\d{2}:\d{2}:\d{2})$");
            String krsNr = null;
            DateTime? searchedDocumentDt = null;

            String textRead = Helpers.GetTextFromPdfDocument(pdfFileInfo, Encoding.GetEncoding("Windows-1250"), 1, null);
            // Splits only on "\n" and drops empty pieces.
            String[] lines = textRead.Split(new String[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var line in lines)
            {
                if (String.IsNullOrEmpty(krsNr))
                {
                    Match krsMatch = krsNumberRegex.Match(line);

                    if (krsMatch.Success)
                        krsNr = krsMatch.Groups[1].Value;
                }

                if (!searchedDocumentDt.HasValue)
                {
                    Match docDtMatch = documentDateRegex.Match(line);

                    if (docDtMatch.Success)
                        searchedDocumentDt = DateTime.ParseExact(
                            String.Format("{0} {1}", docDtMatch.Groups[1].Value, docDtMatch.Groups[2].Value),
                            "dd.MM.yyyy HH:mm:ss",
                            CultureInfo.InvariantCulture
                        );
                }
            }

            if (String.IsNullOrEmpty(krsNr) || !searchedDocumentDt.HasValue)
                return null;

            // The size is the PDF file's length in bytes.
            return new KrsDocumentInfo(pdfFileInfo, krsNr, searchedDocumentDt.Value, pdfFileInfo.Length);
        }
    }
}
