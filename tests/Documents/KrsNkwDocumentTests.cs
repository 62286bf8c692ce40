/*
 * Reads sample KRS and NKW PDFs through Controller.GetDocument, which converts each PDF, keeps the
 * result in a cache beside it, and parses it into a typed document. The tests check the parsed
 * sections and the cache reuse, then the cache rebuild once the PDF's length changes. They also
 * check the masked rows the reports build from these documents and the error for a KRS without its
 * required sections. One check builds Word table rows by hand to show how ListOfVersionedValues
 * joins an attribute name split across rows. Samples are copied into a per-test temp folder, which
 * Dispose deletes with the caches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Wordprocessing;
using MivoVo.Document.Docx;
using MivoVo.Document.Krs;
using MivoVo.Document.Krs.KrsInfoObjects;
using MivoVo.Document.Nkw;
using MivoVo.Document.Pdf;
using Xunit;

namespace MivoVo.Tests.Documents
{
    public class KrsNkwDocumentTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance per test, so each test has its own folder for samples and
        /// their cache folders.
        /// </summary>
        private readonly DirectoryInfo _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "MivoVoDocumentsTests", Guid.NewGuid().ToString("N")));

        public void Dispose()
        {
            _folder.Delete(true);
        }

        /// <summary>
        /// Copies a sample from tests/Data, because the cache writes a "__cache" folder beside the PDF.
        /// </summary>
        private FileInfo Sample(string name)
        {
            // Climbs from the test binary folder to the one holding MivoVo.sln, the root of
            // tests/Data. If none is found, Parent becomes null and the loop throws.
            var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "MivoVo.sln")))
                root = root.Parent;
            var copy = new FileInfo(Path.Combine(_folder.FullName, name));
            File.Copy(Path.Combine(root.FullName, "tests", "Data", name), copy.FullName);
            return copy;
        }

        [Fact]
        public void KrsDocumentIsReadThroughConverterAndCache()
        {
            var pdf = Sample("krs.pdf");
            // One controller serves all three reads, so the second and third reads find the cache
            // the first one wrote.
            var controller = new Controller();

            var document = (KrsDocument)controller.GetDocument(pdf, PdfDocumentType.KrsDocument);

            Assert.Equal("0000654321", document.DocumentNumber);
            Assert.Equal(new DateTime(2024, 3, 12, 10, 15, 42), document.DocumentDate);
            Assert.Equal("ZIELONY MOST SPÓŁKA Z OGRANICZONĄ ODPOWIEDZIALNOŚCIĄ", document.CompanyInfo.LastCompanyName);
            Assert.True(document.CompanyInfo.IsActive);
            // Address field 2 holds two versioned values.
            Assert.Equal(2, document.CompanyAddress.Items.GetItemValues("2").Value.Count);
            Assert.Equal(new[] { "1", "2" }, document.Documents.DocumentInfos.Keys);
            Assert.Equal("WR.VI NS-REJ.KRS/012345/19/101", document.Documents.GetDocumentById("1").DocumentId);
            Assert.Equal(new[] { "KOWALSKA", "BETA INWESTYCJE SPÓŁKA AKCYJNA" }, document.Shareholders.Items.Value.Values.Select(s => s.GetLatestValues()["1"]));
            Assert.Equal(new[] { "WIŚNIEWSKI", "ZIELIŃSKA" }, document.AuthorizedBodies.Items["1"].Select(p => p.GetLatestValues()["1"]));
            Assert.Equal(new[] { "DĄBROWSKI", "LEWANDOWSKA" }, document.SupervisoryAuthorities.Items["1"].Select(p => p.GetLatestValues()["1"]));
            Assert.Equal(new[] { "MAZUR", "GÓRSKA" }, document.Proxies.Items.Value.Values.Select(p => p.GetLatestValues()["1"]));

            var cached = document.CachedDocument.FileInfo;
            // The cache file's write time is the evidence: reading an unchanged PDF again must
            // leave it untouched.
            var convertedAt = new FileInfo(cached.FullName).LastWriteTimeUtc;
            var again = (KrsDocument)controller.GetDocument(pdf, PdfDocumentType.KrsDocument);
            Assert.Equal(convertedAt, new FileInfo(again.CachedDocument.FileInfo.FullName).LastWriteTimeUtc);

            // Appending bytes changes the PDF's length. A new FileInfo is passed so that its
            // attributes describe the grown file.
            File.AppendAllText(pdf.FullName, "\n% dopisane\n");
            var grown = (KrsDocument)controller.GetDocument(new FileInfo(pdf.FullName), PdfDocumentType.KrsDocument);
            Assert.NotEqual(convertedAt, new FileInfo(grown.CachedDocument.FileInfo.FullName).LastWriteTimeUtc);
            // MetaInfo entry 2 holds the PDF length the cache was built from, which is now the
            // grown length. The parse still yields the same KRS number.
            Assert.Equal(new FileInfo(pdf.FullName).Length.ToString(), grown.CachedDocument.MetaInfo[2]);
            Assert.Equal("0000654321", grown.DocumentNumber);
        }

        [Fact]
        public void NkwDocumentHoldsSectionsAndTables()
        {
            var document = (NkwDocument)new Controller().GetDocument(Sample("nkw.pdf"), PdfDocumentType.NkwDocument);

            Assert.Equal("WR1K/00123456/7", document.DocumentNumber);
            Assert.Equal(new DateTime(2024, 3, 12, 9, 41, 5), document.DocumentDate);
            Assert.Equal("NIERUCHOMOŚĆ GRUNTOWA", document.DocumentType);
            Assert.Equal("WROCŁAW", document.DocumentLocation);
            Assert.Equal(8, document.Sections.Count);
            Assert.Equal("KRZYKI", document.Property.PropertyLocations.Single().Dzielnica);
            Assert.Equal(new[] { "1", "2", "3", "4" }, document.Documents.Keys);
            // The sample holds three ownership entries, each with a share of 1/2.
            Assert.Equal(new[] { "1/2", "1/2", "1/2" }, document.Ownerships.Values.Select(o => o.PartValue));
            Assert.Equal(new[] { "Osoba fizyczna", "Inna osoba prawna lub jednostka organizacyjna niebędaca osobą prawną", "Osoba fizyczna" },
                document.Ownerships.Values.Select(o => o.Entities.Single().EntityType));
            Assert.Equal("1/1", document.PerpetualUsufructs.Values.Single().PartValue);
            Assert.Equal(new[] { "1", "2" }, document.Mortages.Values.Select(m => m.PartNumber));
            Assert.Equal(new[] { "2" }, document.Mortages.Values.First().RegistrationDocuments);
            // Dział IV has no share column: the creditor's KRS is field 5.
            Assert.Equal("0000012345", ((MivoVo.Document.Nkw.NkwAdpters.NkwOtherLegalEntity)document.Mortages.Values.First().Entities.Single()).Krs);
            // Dział III: the entry's number from 3.2, its kind and content from 3.4.1, its party from 3.4.5.
            var right = document.RightsClaimsAndRestrictions.Values.Single();
            Assert.Equal(new[] { "1", "SŁUŻEBNOŚĆ", "PRAWO PRZEJAZDU PRZEZ DZIAŁKĘ 45/3", "3" },
                new[] { right.PartNumber, right.UnionType, right.PartValue, right.RegistrationDocuments.Single() });
            Assert.Equal("ZIELIŃSKI", ((MivoVo.Document.Nkw.NkwAdpters.NkwNaturalPerson)right.Entities.Single()).Nazwisko);
        }

        [Fact]
        public void KrsAttributeNameBrokenByPageKeepsItsContinuation()
        {
            // Builds a Word table row with one text paragraph per cell, as the converted documents
            // hold them.
            RowInfo Row(params string[] cells) => new RowInfo(new TableRow(cells.Select(c => new TableCell(new Paragraph(new Run(new Text(c)))))));

            // The second row carries only "prawnej" in its third cell. Its text is joined to the
            // name in the first row's first cell, while the value comes from the first row's
            // fourth cell.
            var values = new ListOfVersionedValues(new List<RowInfo> { Row("1.Oznaczenie formy", "1", "-", "SPÓŁKA AKCYJNA"), Row("", "", "prawnej", "") }, 1);

            Assert.Equal("1.Oznaczenie formy prawnej", values.AttributeName);
            Assert.Equal("SPÓŁKA AKCYJNA", values.Value.Single().Wartosc);
        }

        [Fact]
        public void ReportsAreMaskedWhileLicenceRefusesKey()
        {
            var controller = new Controller();
            var krs = controller.GetDocument(Sample("krs.pdf"), PdfDocumentType.KrsDocument);
            var nkw = controller.GetDocument(Sample("nkw.pdf"), PdfDocumentType.NkwDocument);

            var krsReports = KrsDocument.GetReports();
            Assert.Equal("Numer KRS;Oznaczenie formy prawnej;Ostatnia nazwa podmiotu;Czy podmiot aktywny?;Nazwa dokumentu pdf;Data dokumentu", krsReports[0].GetHeader());
            // Every tenth character is masked, including those in the file name and the date.
            Assert.Equal("000065432_;SPÓŁKA Z_OGRANICZO_Ą ODPOWIE_ZIALNOŚCI_;ZIELONY _OST SPÓŁK_ Z OGRANI_ZONĄ ODPO_IEDZIALNO_CIĄ;TAK;k_s.pdf;202_-03-12 10_15:42",
                krsReports[0].GetReport(krs).Single());
            // The first report has one row, and each other KRS report has two, matching the two
            // entries per list in this sample.
            Assert.Equal(new[] { 1, 2, 2, 2, 2, 2, 2, 2 }, krsReports.Select(r => r.GetReport(krs).Count));

            var nkwReports = NkwDocument.GetReports();
            Assert.StartsWith("Numer księgi wieczystej;Typ księgi;Numer działki;", nkwReports[0].GetHeader());
            Assert.StartsWith("WR1K/0012_456/7;NIE_UCHOMOŚĆ _RUNTOWA;", nkwReports[0].GetReport(nkw).Single());
            // A report with nothing to show returns an empty list, as the fourth NKW report does.
            Assert.Equal(new[] { 1, 4, 1, 0, 1, 2 }, nkwReports.Select(r => r.GetReport(nkw).Count));
        }

        [Fact]
        public void KrsWithoutRequiredSectionEndsInPartsException()
        {
            // Assert.Throws needs the exact type Exception; a subclass would fail the test.
            var error = Assert.Throws<Exception>(() => new Controller().GetDocument(Sample("krs-missing.pdf"), PdfDocumentType.KrsDocument));

            Assert.StartsWith("Missing some from required sections", error.Message);
        }
    }
}
