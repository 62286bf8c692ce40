/*
 * Reads text from PDF files with iTextSharp and parses date strings into DateTime values. Both
 * text readers return null when the file is missing, apply caller-supplied string replacements,
 * then pass the text through the given encoding. GetDate handles a written month name by splitting
 * the input into day, month and year and delegating to the three-argument overload. Numeric forms
 * are tried pattern by pattern, and input that fits no pattern yields null.
 */
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.parser;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace MivoVo.Document.Pdf.Common
{
    public static class Helpers
    {
        /// <summary>
        /// Lowercase month-name stems keyed by two-digit month number; a stem matches any inflected
        /// form that contains it, and its key becomes the MM part of the parsed date.
        /// </summary>
        private static Dictionary<string, string> monthTemplates = new Dictionary<string, string>
                     { {"01", "stycz"}, {"02", "lut"}, {"03", "mar"}, {"04", "kwie"}, {"05", "maj"}, {"06", "czerw"}
                     , {"07", "lip"}, {"08", "sierp"}, {"09", "wrze"}, {"10", "październ"}, {"11", "listop"}, {"12", "grud"}
                     };

        /// <summary>
        /// Returns the text of one 1-based page, or null when the file is missing or the page
        /// number exceeds the page count; the reader is closed before either later return.
        /// </summary>
        public static string GetTextFromPdfDocument(FileInfo pdfFileInfo, Encoding encoding, int pageNumber, Dictionary<string, string> correctTexts = null)
        {
            if (!pdfFileInfo.Exists) return null;

            var sb = new StringBuilder();
            var pdfReader = new global::iTextSharp.text.pdf.PdfReader(pdfFileInfo.FullName);
            var strategy = new SimpleTextExtractionStrategy();
            if (pageNumber > pdfReader.NumberOfPages)
            {
                pdfReader.Close();
                return null;
            }

            var currentPageText = PdfTextExtractor.GetTextFromPage(pdfReader, pageNumber, strategy);

            // Replacements run on the page text in the dictionary's enumeration order, so a later
            // key can match text produced by an earlier value.
            if (correctTexts != null && correctTexts.Count > 0)
            {
                foreach (var item in correctTexts)
                    currentPageText = currentPageText.Replace(item.Key, item.Value);
            }

            // Encodes the text with the given encoding and decodes it back through UTF-8, so
            // characters that encoding cannot represent are replaced by its fallback; for UTF-8
            // the step is skipped.
            if (!encoding.Equals(Encoding.UTF8))
                currentPageText = Encoding.UTF8.GetString(Encoding.Convert(encoding, Encoding.UTF8, encoding.GetBytes(currentPageText)));

            sb.Append(currentPageText);

            pdfReader.Close();

            return sb.ToString();
        }

        /// <summary>
        /// One strategy is shared by all pages and gathers their text, so the call for the last
        /// page returns the text of the whole document.
        /// </summary>
        public static string GetTextFromPdfDocument(FileInfo pdfFileInfo, Encoding encoding, Dictionary<string, string> correctTexts = null)
        {
            if (!pdfFileInfo.Exists) return null;

            // Unlike the single-page overload, the reader here is released by the using block,
            // including on the early return from inside the loop.
            using (var pdfReader = new global::iTextSharp.text.pdf.PdfReader(pdfFileInfo.FullName))
            {
                var strategy = new SimpleTextExtractionStrategy();

                for (int i = 1; i <= pdfReader.NumberOfPages; i++)
                {
                    var currentPageText = PdfTextExtractor.GetTextFromPage(pdfReader, i, strategy);

                    // Only the last iteration post-processes and returns; the earlier calls only
                    // feed their pages into the shared strategy.
                    if (i == pdfReader.NumberOfPages)
                    {
                        if (correctTexts != null && correctTexts.Count > 0)
                        {
                            foreach (var item in correctTexts)
                                currentPageText = currentPageText.Replace(item.Key, item.Value);
                        }

                        if (!encoding.Equals(Encoding.UTF8))
                            currentPageText = Encoding.UTF8.GetString(Encoding.Convert(encoding, Encoding.UTF8, encoding.GetBytes(currentPageText)));

                        return currentPageText;
                    }
                }
            }

            // Reached only when the loop never runs, that is, when the reader reports no pages.
            return null;
        }

        public static DateTime? GetDate(string strDate)
        {
            if (string.IsNullOrWhiteSpace(strDate)) return null;

            // The stem test is case-insensitive and matches anywhere in the string, so the word
            // form is chosen whenever any stem appears.
            if (monthTemplates.Any(t => strDate.ToLower().IndexOf(t.Value.ToLower()) > -1))
            {
                // The word form must have at least three single-space-separated tokens in day,
                // month, year order; '5 stycznia 2020' becomes day 5, month 'stycznia', year 2020.
                var date = strDate.Split(' ');
                return GetDate(date[2], date[1], date[0]);
            }
            else
            {
                // Strips the year suffix ' r.' or 'r.' and every dot, so '12.03.2020 r.' becomes
                // '12032020' and falls to the eight-digit case, while '12-03-2020' keeps its
                // hyphens.
                strDate = strDate.Trim().Replace(" r.", "").Trim().Replace("r.", "").Trim().Replace(".", "").Trim();
                // Each captured separator is inserted into the format string, so '12-03-2020' is
                // parsed with 'dd-MM-yyyy'.
                var matchResult = Regex.Match(strDate, @"^\d{2}(\W|\s)\d{2}(\W|\s)\d{4}$");
                if (matchResult.Success)
                {
                    if (DateTime.TryParseExact(strDate, "dd" + matchResult.Groups[1].Value + "MM" + matchResult.Groups[2].Value + "yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedDate))
                        return parsedDate;
                }

                // Year-first variant: '2020-03-12' is parsed with 'yyyy-MM-dd'.
                matchResult = Regex.Match(strDate, @"^\d{4}(\W|\s)\d{2}(\W|\s)\d{2}$");
                if (matchResult.Success)
                {
                    if (DateTime.TryParseExact(strDate, "yyyy" + matchResult.Groups[1].Value + "MM" + matchResult.Groups[2].Value + "dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedDate))
                        return parsedDate;
                }

                // Day-first is tried before year-first, so '01022020' reads as 1 February 2020,
                // while '20200312' fails as ddMMyyyy (month 20) and succeeds as 12 March 2020.
                matchResult = Regex.Match(strDate, @"^\d{8}$");
                if (matchResult.Success)
                {
                    if (DateTime.TryParseExact(strDate, "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedDate))
                        return parsedDate;

                    if (DateTime.TryParseExact(strDate, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedDate))
                        return parsedDate;
                }

                // Covers a separator after the day only, as when '12. 03.2020' has lost its dots
                // and reads '12 032020'.
                matchResult = Regex.Match(strDate, @"^\d{2}(\W|\s)\d{6}$");
                if (matchResult.Success)
                {
                    if (DateTime.TryParseExact(strDate, "dd" + matchResult.Groups[1].Value + "MMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedDate))
                        return parsedDate;
                }

                // A middle separator is read first as ddMM then yyyy, then as yyyy then MMdd, e.g.
                // '1203 2020' or '2020 0312'.
                matchResult = Regex.Match(strDate, @"^\d{4}(\W|\s)\d{4}$");
                if (matchResult.Success)
                {
                    if (DateTime.TryParseExact(strDate, "ddMM" + matchResult.Groups[1].Value + "yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedDate))
                        return parsedDate;

                    if (DateTime.TryParseExact(strDate, "yyyy" + matchResult.Groups[1].Value + "MMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedDate))
                        return parsedDate;
                }

                // Separator before the day only, e.g. '202003 12' parsed with 'yyyyMM dd'.
                matchResult = Regex.Match(strDate, @"^\d{6}(\W|\s)\d{2}$");
                if (matchResult.Success)
                {
                    if (DateTime.TryParseExact(strDate, "yyyyMM" + matchResult.Groups[1].Value + "dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedDate))
                        return parsedDate;
                }

                // Last resort: all spaces are removed so scattered digits such as '12 03 20 20'
                // become '12032020' and get the eight-digit attempts again.
                strDate = strDate.Replace(" ", "");

                if (strDate.Length == 8)
                {
                    matchResult = Regex.Match(strDate, @"^\d{8}$");
                    if (matchResult.Success)
                    {
                        if (DateTime.TryParseExact(strDate, "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedDate))
                            return parsedDate;

                        if (DateTime.TryParseExact(strDate, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedDate))
                            return parsedDate;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null if any part is blank; otherwise builds a 'yyyy-MM-dd' string, padding a
        /// one-digit day with a zero and turning the month word into its number.
        /// </summary>
        public static DateTime? GetDate(string year, string month, string day)
        {
            if (string.IsNullOrWhiteSpace(year) || string.IsNullOrWhiteSpace(month) || string.IsNullOrWhiteSpace(day))
                return null;

            if (day.Length == 1) day = "0" + day;
            // With no stem as a prefix of the lowercased month, the key is null, the assembled
            // string cannot parse and null is returned.
            month = monthTemplates.FirstOrDefault(t => month.ToLower().StartsWith(t.Value)).Key;

            // For '2020', 'stycznia', '5' this parses '2020-01-05'; the year must be four digits.
            if (DateTime.TryParseExact(year + "-" + month + "-" + day, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedDate))
                return parsedDate;
            else
                return null;
        }
    }
}
