/*
 * Checks how Controller recognises register PDFs, how MSiG announcements are parsed into rows, and
 * how report output is masked while the licence check refuses the stored key. GetPdfDocumentInfo
 * must report the type, number and timestamp of each sample and return null for any other file.
 * MsgTableRow is also built directly from announcement text to test how names and courts are
 * split. LinesReport supplies a fixed body line so the masked output can be compared character by
 * character.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MivoVo.Document.Msg;
using MivoVo.Document.Pdf;
using MivoVo.Document.Pdf.Common;
using MivoVo.Utils;
using Xunit;

namespace MivoVo.Tests.Pdf
{
    public class ControllerTests
    {
        /// <summary>
        /// This lookup matches the database tests: it walks up from the binary folder to the one
        /// holding MivoVo.sln, then into tests/Data.
        /// </summary>
        private static FileInfo Sample(string name)
        {
            var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "MivoVo.sln")))
                root = root.Parent;
            return new FileInfo(Path.Combine(root.FullName, "tests", "Data", name));
        }

        [Theory]
        [InlineData("krs.pdf", DocumentType.KRS, "0000654321", "2024-03-12 10:15:42")]
        [InlineData("nkw.pdf", DocumentType.KW, "WR1K/00123456/7", "2024-03-12 09:41:05")]
        [InlineData("msig.pdf", DocumentType.MSiG, "MSIG (7012) 52/2024", "2024-03-15 00:00:00")]
        public void RecognisesRegisterPdf(string file, DocumentType type, string id, string date)
        {
            var info = new Controller().GetPdfDocumentInfo(Sample(file));

            Assert.Equal(type, info.DocumentType);
            Assert.Equal(id, info.DocumentId);
            // The date is compared as formatted text down to the second. The MSiG case expects
            // midnight.
            Assert.Equal(date, info.DocumentDate.Value.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        [Fact]
        public void OtherPdfAndNonPdfAreNotRecognised()
        {
            var controller = new Controller();

            // other.pdf is a PDF from no known register and other.txt is not a PDF at all. Both
            // must give null rather than throw.
            Assert.Null(controller.GetPdfDocumentInfo(Sample("other.pdf")));
            Assert.Null(controller.GetPdfDocumentInfo(Sample("other.txt")));
        }

        [Fact]
        public void MsgDocumentHoldsAnnouncements()
        {
            var document = new Controller().GetDocument(Sample("msig.pdf"), PdfDocumentType.MsgDocument) as MsgDocument;

            Assert.Equal("MSIG (7012) 52/2024", document.DocumentNumber);
            // Sections without tables have Tables set to null and are filtered out before the rows
            // are flattened.
            var rows = document.Sections.Where(s => s.Tables != null).SelectMany(s => s.Tables).SelectMany(t => t.Rows).ToList();
            // Positions 1, 2 and 3 show that the rows keep the order of the announcements.
            Assert.Equal(new[] { 1, 2, 3 }, rows.Select(r => r.Position));
            Assert.Equal(new[] { "0000123456", "0000234567", "0000345678" }, rows.Select(r => r.Krs));
            Assert.Equal(new[] { "5251234567", "7251234568", "7791234560" }, rows.Select(r => r.Nip));
            Assert.Equal(new[] { "141234567", "101234568", "301234569" }, rows.Select(r => r.Regon));
            Assert.All(rows, r => Assert.False(string.IsNullOrWhiteSpace(r.EntityName)));
            // A name ending in " KRS" with no number after it stays in the name.
            Assert.Equal("AUTO KRS", new MsgTableRow(4, "Ogłoszenie", "Poz. 4. AUTO KRS. SĄD REJONOWY W ŁODZI [BMSiG-10104/2024] Treść.").EntityName);
            // A court of four parts: the department, then the section from the third part on.
            var court = new MsgTableRow(5, "Ogłoszenie", "Poz. 5. DELTA SPÓŁKA AKCYJNA w Gdańsku. KRS 0000456789. SĄD REJONOWY GDAŃSK-PÓŁNOC W GDAŃSKU, VII WYDZIAŁ GOSPODARCZY, SEKCJA REJESTROWA, ODDZIAŁ B, wpis do rejestru: 01.02.2010 r. [BMSiG-10105/2024] Treść.");
            // Worked example: the court text splits on commas into the district court, "VII
            // WYDZIAŁ GOSPODARCZY", "SEKCJA REJESTROWA" and " ODDZIAŁ B". The section joins the
            // last two again, keeping their comma.
            Assert.Equal(new[] { "VII WYDZIAŁ GOSPODARCZY", "SEKCJA REJESTROWA, ODDZIAŁ B" }, new[] { court.CourtDepartmentName, court.CourtSectionName });

            var section = document.Sections.Single(s => s.SectionType == MsgSectionType.III_OGLOSZENIA_WYMAGANE_PRZEZ_PRAWO_UPADLOSCIOWE);
            Assert.Equal("Postanowienie o ogłoszeniu upadłości", section.Tables.Single().TableName);
        }

        private class LinesReport : PdfReport
        {
            public LinesReport() : base("Test", "Test", "test.csv") { }
            public override string GetHeader() => "";
            /// <summary>
            /// The body ignores the document it is given, so GetReport can be called with null.
            /// </summary>
            protected override List<string> GetReportBody(PdfDocument pdfDocument) => new List<string> { "abcdefghijk;abcdefgh;j" };
        }

        [Fact]
        public void ReportIsMaskedWhileLicenceRefusesKey()
        {
            // A request and key that the licence check does not accept switch report output to its
            // masked form.
            Registry.SetParameterValue("ProductKeyRequest", "REQ-1");
            Registry.SetParameterValue("ProductKey", "KEY-1");
            try
            {
                // In the expected line, the tenth letter of the first field and the last letter of
                // the second field become underscores. The one-letter field is left unchanged.
                Assert.Equal("abcdefghi_k;abcdefg_;j", new LinesReport().GetReport(null).Single());
            }
            finally
            {
                // Removing the values in finally keeps a failed assertion from leaving later tests
                // under the refused key.
                Registry.DeleteParameterValue("ProductKeyRequest");
                Registry.DeleteParameterValue("ProductKey");
            }
        }
    }
}
