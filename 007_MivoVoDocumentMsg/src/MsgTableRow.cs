/*
 * Splits plain text made of numbered "Poz. N." entries into row objects and parses each entry into
 * fields. GetRows walks the text from the first entry number it finds. It cuts each row where the
 * line for the next consecutive number begins, and falls back to TryToCorrectIdx when that line is
 * written with stray spaces. The text after the last cut becomes the final row. Each row's
 * constructor flattens line breaks and splits the entry into a name part, a bracketed reference
 * and a body; it then reads the entity name, KRS and court details from the name part and PESEL,
 * NIP and REGON from the body.
 */
using MivoVo.Document.Pdf.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace MivoVo.Document.Msg
{
    public class MsgTableRow
    {
        /// <summary>
        /// Keeps the flattened text when the entry does not fit the expected layout or has no ".
        /// SĄD" marker; it is set only in the constructor.
        /// </summary>
        private string _text;

        public int Position { get; }
        public string Title { get; }
        public string EntityName { get; }
        public string Krs { get; }
        public string Pesel { get; }
        public string Nip { get; }
        public string Regon { get; }
        public string CourtName { get; }
        public string CourtDepartmentName { get; }
        public string CourtSectionName { get; }
        public string ActSignature { get; }
        public string ReferenceNumber { get; }
        /// <summary>
        /// Text after the bracketed reference; the PESEL, NIP and REGON searches read only this.
        /// </summary>
        public string Body { get; }
        public DateTime? KrsRegistryDate { get; }

        /// <summary>
        /// When the text does not match the entry pattern, every property except Position and Title
        /// stays null.
        /// </summary>
        public MsgTableRow(int position, string title, string text)
        {
            Position = position;
            Title = title;

            // Rejoins words hyphenated across lines, turns the other line breaks into spaces and
            // replaces double spaces with single ones, so the patterns below can use single
            // literal spaces. Example: "Spół-\nka\nABC" becomes "Spółka ABC".
            text = text.Replace("-\n", "").Replace("\n", " ").Replace("  ", " ").Trim();

            // Accepts, inside square brackets, either "BMSiG-<digits>/<four digits>" or any text
            // ending in three slash-separated numbers.
            var referencePattern = @"\[((?:BMSiG-\d+\/\d{4})|(?:.+\/\d+\/\d+\/\d+))\]";
            // The entry must start with "Poz. " and this row's own number. Example for position
            // 12: "Poz. 12. ABC SP. Z O.O. [X/1/2/3] Treść" gives name part "ABC SP. Z O.O.",
            // reference "X/1/2/3" and body "Treść".
            var match = Regex.Match(text, "^Poz. " + position.ToString(CultureInfo.InvariantCulture) + @"(?:\ )?\.\ (.+)\ " + referencePattern + @"\ (.*)$");

            if (match.Success)
            {
                var namePart = match.Groups[1].Value;
                this.ReferenceNumber = match.Groups[2].Value;
                this.Body = match.Groups[3].Value;

                var companyPart = namePart;
                var courtPart = namePart;

                // Splits at the first ". SĄD" in any case: the company part keeps the dot, and the
                // court part starts after the dot and space. Without the marker, the name and KRS
                // are read from the whole name part and no court fields are set.
                var courtIndex = namePart.IndexOf(". SĄD", StringComparison.InvariantCultureIgnoreCase);

                if (courtIndex < 0)
                {
                    _text = text;
                    courtPart = null;
                }
                else
                {
                    companyPart = namePart.Substring(0, courtIndex + 1).Trim();
                    courtPart = namePart.Substring(courtIndex + 2).Trim();
                }

                // Assumes " KRS " followed by exactly 10 characters, so +5 skips the space, "KRS"
                // and the next space; a shorter tail is left in the name.
                courtIndex = companyPart.LastIndexOf(" KRS", StringComparison.InvariantCultureIgnoreCase);
                if (courtIndex > -1 && companyPart.Length >= courtIndex + 15)
                {
                    // KRS 10 znaków
                    Krs = companyPart.Substring(courtIndex + 5, 10);
                    companyPart = companyPart.Substring(0, courtIndex).Trim();
                }

                // Drops a trailing dot unless it closes "o.o." or "S.A.", so "ABC SP. Z O.O." is
                // kept while "ABC." becomes "ABC".
                if (companyPart.EndsWith(".") && !companyPart.EndsWith("o.o.", StringComparison.InvariantCultureIgnoreCase) && !companyPart.EndsWith("S.A.", StringComparison.InvariantCultureIgnoreCase))
                    companyPart = companyPart.Substring(0, companyPart.Length - 1).Trim();

                EntityName = companyPart;
                // Turns a leading quote mark followed by a space into the quote mark alone.
                if (EntityName?.StartsWith("\" ") == true)
                    EntityName = "\"" + EntityName.Substring(2);

                if (courtPart != null)
                {
                    // Sąd Rejonowy w Mońkach VII Wydział Gospodarczy Krajowego Rejestru Sądowego, sygn. akt RFWD.9162.001.2015, wpis do rejestru: 20.02.2014 r. Sąd Rejonowy w Mońkach VII Wydział Gospodarczy Krajowego

                    courtIndex = courtPart.IndexOf(", sygn. akt ");

                    // The signature runs from after the 12-character marker to the end of the
                    // court part, and the court part is then cut before the marker. The
                    // register-date search below therefore sees only the text ahead of it.
                    if (courtIndex > -1)
                    {
                        this.ActSignature = courtPart.Substring(courtIndex + 12);
                        if (this.ActSignature.EndsWith("."))
                            this.ActSignature = this.ActSignature.Substring(0, this.ActSignature.Length - 1);

                        courtPart = courtPart.Substring(0, courtIndex);
                    }

                    courtIndex = courtPart.IndexOf(", wpis do rejestru");

                    if (courtIndex > -1)
                    {
                        // Adding 20 skips the 18-character marker plus the following ": "; the
                        // remainder goes to Helpers.GetDate.
                        this.KrsRegistryDate = Helpers.GetDate(courtPart.Substring(courtIndex + 20));
                        courtPart = courtPart.Substring(0, courtIndex);
                    }

                    // ", wpis do rejestru: 20.02.2014 r "

                    var courtParts = courtPart.Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries);

                    // Comma-separated pieces fill the court name, department and section in that
                    // order; missing pieces leave those properties null.
                    if (courtParts.Length > 0)
                        CourtName = courtParts[0];
                    if (courtParts.Length > 1)
                        CourtDepartmentName = courtParts[1];
                    if (courtParts.Length > 2)
                        CourtSectionName = courtParts[2];

                    // With four or more parts every part after the department name is joined into
                    // the section name, while the department name holds only the second part.
                    if (courtParts.Length > 3)
                        CourtSectionName = String.Join(", ", courtParts.Skip(2));
                }

                // A value is taken only when exactly one "PESEL" plus 11 digits occurs, followed
                // by a space, semicolon, comma, closing parenthesis or dot. A number at the very
                // end of the body has no such follower and does not match. With no match or
                // several matches, the spaced variant is tried.
                var peselMatche = Regex.Matches(Body, @"PESEL\ (\d{11})(?:\ |;|,|\ |\)|\.)");
                if (peselMatche.Count == 1)
                    Pesel = peselMatche[0].Groups[1].Value;
                else
                {
                    // Allows one space between letters and between digits, which are removed from
                    // the result; if this also gives no single match, Pesel stays null.
                    peselMatche = Regex.Matches(Body, @"P\ ?E\ ?S\ ?E\ ?L\ (\d\ ?\d\ ?\d\ ?\d\ ?\d\ ?\d\ ?\d\ ?\d\ ?\d\ ?\d\ ?\d)(?:\ |;|,|\ |\)|\.)");
                    if (peselMatche.Count == 1)
                        Pesel = peselMatche[0].Groups[1].Value.Replace(" ", "");
                }

                // Same two-step search as for PESEL, here for a 10-digit NIP.
                var nipMatch = Regex.Matches(Body, @"NIP\ (\d{10})(?:\ |;|,|\ |\)|\.)");
                if (nipMatch.Count == 1)
                    Nip = nipMatch[0].Groups[1].Value;
                else
                {
                    nipMatch = Regex.Matches(Body, @"N\ ?I\ ?P\ (\d\ ?\d\ ?\d\ ?\d\ ?\d\ ?\d\ ?\d\ ?\d\ ?\d\ ?\d)(?:\ |;|,|\ |\)|\.)");
                    if (nipMatch.Count == 1)
                        Nip = nipMatch[0].Groups[1].Value.Replace(" ", "");
                }

                // Same two-step search, here for a 9-digit REGON.
                var regonMatch = Regex.Matches(Body, @"REGON\ (\d{9})(?:\ |;|,|\ |\)|\.)");
                if (regonMatch.Count == 1)
                    Regon = regonMatch[0].Groups[1].Value;
                else
                {
                    regonMatch = Regex.Matches(Body, @"R\ ?E\ ?G\ ?O\ ?N\ (\d\ ?\d\ ?\d\ ?\d\ ?\d\ ?\d\ ?\d\ ?\d\ ?\d)(?:\ |;|,|\ |\)|\.)");
                    if (regonMatch.Count == 1)
                        Regon = regonMatch[0].Groups[1].Value.Replace(" ", "");
                }
            }
            else
            {
                _text = text;
            }
        }

        /// <summary>
        /// Returns null when no "Poz. &lt;number&gt;." appears; otherwise it returns at least one
        /// row. Numbering continues from the first number found. Example: "Poz. 5. A\nPoz. 6.
        /// B\nPoz. 8. C" yields rows 5 and 6, and row 6 holds "\nPoz. 6. B\nPoz. 8. C" because 7 is
        /// never found.
        /// </summary>
        public static List<MsgTableRow> GetRows(string text)
        {
            var textRows = text;

            var rows = new List<MsgTableRow>();

            var matchFirst = Regex.Match(textRows, @"Poz\.\ (\d+)\ ?\.\ (.+)", RegexOptions.Singleline);

            if (!matchFirst.Success)
                return null;

            var firstRowNumber = Int32.Parse(matchFirst.Groups[1].Value);

            var pos = firstRowNumber + 1;

            // The next row must begin on a new line in the exact form "Poz. N. "; after entry 5
            // this is "\nPoz. 6. ".
            var preffix = "\nPoz. " + (pos).ToString(CultureInfo.InvariantCulture) + ". ";

            var idx = textRows.IndexOf(preffix);

            if (idx < 0)
            {
                var idxModified = TryToCorrectIdx(firstRowNumber, textRows, preffix);
                if (idxModified != null)
                {
                    idx = idxModified.Item1;
                    textRows = idxModified.Item2;
                }
            }

            while (idx > -1)
            {
                // Row text runs up to the newline before the next entry; the remainder keeps that
                // newline, which the constructor trims.
                var row = new MsgTableRow(firstRowNumber, "Poz. " + firstRowNumber.ToString(CultureInfo.InvariantCulture), textRows.Substring(0, idx));
                rows.Add(row);

                firstRowNumber++;
                textRows = textRows.Substring(idx);

                pos = firstRowNumber + 1;

                preffix = "\nPoz. " + (pos).ToString(CultureInfo.InvariantCulture) + ". ";

                idx = textRows.IndexOf(preffix);

                if (idx < 0)
                {
                    var idxModified = TryToCorrectIdx(firstRowNumber, textRows, preffix);
                    if (idxModified != null)
                    {
                        idx = idxModified.Item1;
                        textRows = idxModified.Item2;
                    }
                }
            }

            var lastRow = new MsgTableRow(firstRowNumber, "Poz. " + firstRowNumber.ToString(CultureInfo.InvariantCulture), textRows);
            rows.Add(lastRow);

            return rows;

        }

        /// <summary>
        /// Finds the next header written with single optional spaces inside "Poz." and the number,
        /// and rewrites it to the canonical prefix. It returns that prefix's index with the
        /// rewritten text, or null. Example: for pos 11, "\nPo z. 1 2. " becomes "\nPoz. 12. ".
        /// </summary>
        private static Tuple<int, string> TryToCorrectIdx(int pos, string currentText, string nextRowPreffix)
        {
            var rowNextNumber = (pos + 1).ToString(CultureInfo.InvariantCulture) + ".";
            rowNextNumber = @"\nP\ ?o\ ?z\ ?\. " + String.Join(@"\ ?", rowNextNumber.ToCharArray()) + @"\ ";
            var matchPosition = Regex.Match(currentText, rowNextNumber, RegexOptions.Singleline);

            if (matchPosition.Success)
            {
                // Text before the match stays unchanged; from the match onward, every copy of the
                // matched header text is replaced.
                currentText = currentText.Substring(0, matchPosition.Index) + currentText.Substring(matchPosition.Index).Replace(matchPosition.Groups[0].Value, nextRowPreffix);
                return Tuple.Create(currentText.IndexOf(nextRowPreffix), currentText);
            }

            return null;
        }
    }
}
