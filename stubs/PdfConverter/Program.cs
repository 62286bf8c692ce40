// Stand-in for the outside PDF-to-Word converter that MivoVo.Document.Pdf.Converter unpacks from
// Resources/converter.bin and runs as bin/MivoVo.exe -t docx -p "" "<file.pdf>". It reads the PDF
// with PdfPig and writes <file>.docx beside the input with DocumentFormat.OpenXml: each text line
// becomes a paragraph, and each run of lines whose words stand in the same columns a table with one
// cell per column (a cell spans the next columns its text reaches; the empty columns after the last
// text of a row form one cell). Exit code 0 on success, 1 otherwise.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using UglyToad.PdfPig;

namespace MivoVo.PdfConverter
{
    public static class Program
    {
        private const double Tolerance = 2.0;

        public static int Main(string[] args)
        {
            try
            {
                if (args.Length != 5 || args[0] != "-t" || args[1] != "docx" || args[2] != "-p" || !File.Exists(args[4]))
                {
                    Console.Error.WriteLine("Użycie: MivoVo.exe -t docx -p \"\" \"<plik.pdf>\"");
                    return 1;
                }

                var lines = ReadLines(args[4]);
                var docxPath = Path.ChangeExtension(args[4], ".docx");
                using (var document = WordprocessingDocument.Create(docxPath, WordprocessingDocumentType.Document))
                {
                    var body = new Body();
                    for (var i = 0; i < lines.Count;)
                    {
                        var columns = lines[i].Select(c => c.Left).ToList();
                        var end = i + 1;
                        while (lines[i].Count > 1 && end < lines.Count && IsInColumns(lines[end], columns))
                        {
                            columns.AddRange(lines[end].Select(c => c.Left).Where(x => !columns.Any(y => Math.Abs(x - y) <= Tolerance)));
                            end++;
                        }

                        if (lines[i].Count > 1) body.Append(MakeTable(lines.GetRange(i, end - i), columns.OrderBy(x => x).ToList()));
                        else body.Append(MakeParagraph(lines[i][0].Text));
                        i = end;
                    }

                    document.AddMainDocumentPart().Document = new Document(body);
                }

                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
        }

        private class Chunk
        {
            public double Left;
            public double Right;
            public string Text;
        }

        /// <summary>
        /// A line with several chunks belongs to the table when two of them start at its columns; a
        /// single chunk when it starts at one of its columns other than the first.
        /// </summary>
        private static bool IsInColumns(List<Chunk> line, List<double> columns)
        {
            var matched = line.Count(c => columns.Any(x => Math.Abs(x - c.Left) <= Tolerance));
            if (line.Count > 1) return matched >= 2;
            return matched == 1 && line[0].Left - columns.Min() > Tolerance;
        }

        /// <summary>
        /// Lines top to bottom, page after page; a gap wider than the font size separates two chunks.
        /// </summary>
        private static List<List<Chunk>> ReadLines(string pdfPath)
        {
            var result = new List<List<Chunk>>();
            using (var pdf = PdfDocument.Open(pdfPath))
            {
                foreach (var page in pdf.GetPages())
                {
                    var words = page.GetWords().Where(w => w.Letters.Count > 0).ToList();
                    foreach (var line in words.GroupBy(w => Math.Round(w.Letters[0].StartBaseLine.Y)).OrderByDescending(g => g.Key))
                    {
                        var chunks = new List<Chunk>();
                        foreach (var word in line.OrderBy(w => w.BoundingBox.Left))
                        {
                            var last = chunks.LastOrDefault();
                            if (last != null && word.BoundingBox.Left - last.Right <= word.Letters[0].PointSize) last.Text += " " + word.Text;
                            else chunks.Add(last = new Chunk { Left = word.BoundingBox.Left, Text = word.Text });
                            last.Right = word.BoundingBox.Right;
                        }
                        result.Add(chunks);
                    }
                }
            }
            return result;
        }

        private static Paragraph MakeParagraph(string text)
        {
            return new Paragraph(new Run(new Text(text) { Space = SpaceProcessingModeValues.Preserve }));
        }

        private static TableCell MakeCell(string text, int span)
        {
            var cell = new TableCell(MakeParagraph(text));
            if (span > 1) cell.PrependChild(new TableCellProperties(new GridSpan { Val = span }));
            return cell;
        }

        private static Table MakeTable(List<List<Chunk>> rows, List<double> columns)
        {
            var table = new Table(new TableGrid(columns.Select(c => new GridColumn())));
            foreach (var row in rows)
            {
                var starts = row.Select(c => columns.FindIndex(x => Math.Abs(x - c.Left) <= Tolerance)).ToList();
                var tableRow = new TableRow();
                var col = 0;
                for (var i = 0; i < row.Count; i++)
                {
                    for (; col < starts[i]; col++) tableRow.Append(MakeCell("", 1));
                    var next = i + 1 < row.Count ? starts[i + 1] : columns.Count;
                    while (col + 1 < next && columns[col + 1] < row[i].Right) col++;
                    tableRow.Append(MakeCell(row[i].Text, col - starts[i] + 1));
                    col++;
                }
                if (col < columns.Count) tableRow.Append(MakeCell("", columns.Count - col));
                table.Append(tableRow);
            }
            return table;
        }
    }
}
