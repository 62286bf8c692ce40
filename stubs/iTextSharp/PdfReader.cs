// Stand-in for iTextSharp 5's PdfReader (iTextSharp.text.pdf), with only the members that
// MivoVo.Document.Pdf.Common uses; the PDF is read by PdfPig.
using System;
using UglyToad.PdfPig;

namespace iTextSharp.text.pdf
{
    public class PdfReader : IDisposable
    {
        internal PdfDocument Document { get; private set; }

        public PdfReader(string filename)
        {
            Document = PdfDocument.Open(filename);
        }

        public int NumberOfPages => Document.NumberOfPages;

        public void Close()
        {
            Document?.Dispose();
            Document = null;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
