/*
 * Splits table rows into groups keyed by a label in one column: a number with a dot, a bare
 * number, capital letters with a colon, or the whole cell text. Each public wrapper picks a regex
 * and an optional sequence checker and calls GetGroupsWithListItems. That method links rows
 * through Next and walks them once. On the way it drops header rows, pads short rows with leading
 * empty cells, rejoins labels split over two rows, folds continuation rows into the previous row
 * and puts much narrower rows under an empty-string key. Rows and cells are changed in place.
 * GetGroupsByCellValueRev groups rows by marker values counted from each row's end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MivoVo.Document.Docx;

namespace MivoVo.Document.Krs.KrsInfoObjects
{
    public class Helpers
    {
        /// <summary>
        /// Captures the digits before the first dot, so "3.Nazwa" and "3. Nazwa" give "3", while "3
        /// Nazwa" does not match.
        /// </summary>
        private static Regex numberRegex = new Regex(@"^(\d+)\..*$");
        /// <summary>
        /// The whole value must be digits: "12" gives "12", and "12." does not match.
        /// </summary>
        private static Regex numberWithoutDotRegex = new Regex(@"^(\d+)$");
        /// <summary>
        /// One or more capital letters, a colon and at most one space before the rest, so "B:
        /// Adres" gives "B"; "b: Adres" and "B : Adres" do not match.
        /// </summary>
        private static Regex letterRegex = new Regex(@"^([A-Z]+)\:\ {0,1}.*$");
        /// <summary>
        /// Captures the whole value, so text grouping keys each group by the full cell text.
        /// </summary>
        private static Regex textRegex = new Regex(@"^(.*)$");
        private static Regex changeIndexRegex = new Regex(@"^\d+(,(\ )?\d+)*((\ )?,)?$");

        /// <summary>
        /// Uses the letter regex with a checker that accepts every match, so each "X:" label opens
        /// or re-enters its group in document order without sequence checks.
        /// </summary>
        public static Dictionary<string, List<RowInfo>> GetLetterGroupsWithListItems(List<RowInfo> rowInfos, int columnNumber, bool completeRows = false)
        {
            return GetGroupsWithListItems(rowInfos, columnNumber, letterRegex, completeRows, CheckLetterWithPreviousValues);
        }

        private static bool CheckLetterWithPreviousValues(string previousGroupValue, string currentGroupValue, string previousValue, string currentValue, bool checkProperStart = true, int delta = 1, bool checkDifferences = true)
        {
            return true;
        }

        /// <summary>
        /// The checker requires the labels to form an ascending numeric sequence as tuned by
        /// checkProperStart, delta and checkDifferences; the other options pass through to the
        /// shared engine unchanged.
        /// </summary>
        public static Dictionary<string, List<RowInfo>> GetNumberGroupsWithListItems(List<RowInfo> rowInfos, int columnNumber, bool completeRows = false, bool checkProperStart = true, int delta = 1, bool checkDifferences = true, bool checkLast2CellValues = true, bool trackVersionedValues = true, string subCellValueStartWith = null)
        {
            return GetGroupsWithListItems(rowInfos, columnNumber, numberRegex, completeRows, CheckNumberWithPreviousValues, checkProperStart, delta, checkDifferences, checkLast2CellValues, trackVersionedValues, subCellValueStartWith);
        }

        /// <summary>
        /// No checker is passed, so every all-digit cell opens or re-enters a group. This is the
        /// only wrapper that lets callers keep "Podrubryka" rows.
        /// </summary>
        public static Dictionary<string, List<RowInfo>> GetNumberWithoutDotGroupsWithListItems(List<RowInfo> rowInfos, int columnNumber, bool completeRows = false, bool checkProperStart = true, int delta = 1, bool checkDifferences = true, bool checkLast2CellValues = true, bool trackVersionedValues = true, string subCellValueStartWith = null, bool excludePodrubryka = true)
        {
            return GetGroupsWithListItems(rowInfos, columnNumber, numberWithoutDotRegex, completeRows, CheckWithPreviousValues: null, checkProperStart, delta, checkDifferences, checkLast2CellValues, trackVersionedValues, subCellValueStartWith, excludePodrubryka);
        }

        /// <summary>
        /// Decides whether currentGroupValue may follow previousGroupValue; a non-numeric label is
        /// rejected, and with checkProperStart false any number is accepted.
        /// </summary>
        private static bool CheckNumberWithPreviousValues(string previousGroupValue, string currentGroupValue, string previousValue, string currentValue, bool checkProperStart = true, int delta = 1, bool checkDifferences = true)
        {
            if(!int.TryParse(currentGroupValue, out var currentNumber))
                return false;
            if(!checkProperStart)
                return true;
            // The first label of a table must be 1; a first label of 2 is rejected.
            if (string.IsNullOrWhiteSpace(previousGroupValue) && currentNumber != 1)
                return false;
            if (string.IsNullOrWhiteSpace(previousGroupValue) && currentNumber == 1)
                return true;
            if (!int.TryParse(previousGroupValue, out var previousNumber)) 
                return false;
            // Gap rule: with previous 3 and current 5, 5-3=2 is rejected when delta is 1 and
            // accepted when delta is 2. A repeat or a step back, such as previous 5 and current 2,
            // passes this step.
            if (previousNumber + 1 != currentNumber)
            {
                if (currentNumber - previousNumber > delta)
                    return false;
            }

            // Compares how many characters follow the number in the full cell. "3." has difference
            // 1 and "3. Firma" has difference 7.
            if (!checkDifferences)
                return true;
            var previousDifference = previousValue.Length - previousGroupValue.Length;
            var currentDifference = currentValue.Length - currentGroupValue.Length;
            // A small previous difference (0 to 2) demands the same difference, so "3." followed
            // by "4. Firma" is rejected. A larger one demands more than 2, so "3. Firma" then "4.
            // Siedziba" passes but "4." is rejected.
            switch (previousDifference)
            {
                case 0:
                case 1:
                case 2:
                    if (currentDifference.Equals(previousDifference))
                        return true;
                    return false;
                default:
                    if (currentDifference > 2)
                        return true;
                    return false;
            }
        }

        /// <summary>
        /// No checker is passed, so every non-empty cell in the column becomes or re-enters a group
        /// keyed by its full text.
        /// </summary>
        public static Dictionary<string, List<RowInfo>> GetTextGroupsWithListItems(List<RowInfo> rowInfos, int columnNumber, bool completeRows = false)
        {
            return GetGroupsWithListItems(rowInfos, columnNumber, textRegex, completeRows, CheckWithPreviousValues:null);
        }

        

        private static Dictionary<string, List<RowInfo>> GetGroupsWithListItems2(List<RowInfo> rowInfos, int columnIndex, Regex regex, bool completeRows = false, Func<string, string, bool> CheckWithPreviousValues = null)
        {
            var narrowerRowInfos = new List<RowInfo>();
            var result = new Dictionary<string, List<RowInfo>>();
            List<RowInfo> rowInfosByGroupValue = null;
            string previousGroupValue = null;
            RowInfo lastRowInfo = null;
            foreach (var rowInfo in rowInfos)
            {
                if (rowInfosByGroupValue != null && rowInfo.Value != null)
                {
                    if (rowInfo.CellInfos.Count < lastRowInfo.CellInfos.Count && (rowInfo.Value.Contains("Numer i nazwa pola") || 
                                                                                  rowInfo.Value.Contains("Indeks zmiany") || rowInfo.Value.Contains("Treść pola"))) 
                    {
                        continue;
                    }
                    if (completeRows)
                    {
                        if (rowInfo.CellInfos.Count < lastRowInfo.CellInfos.Count && rowInfo.CellInfos.Count < rowInfosByGroupValue.First().CellInfos.Count)
                        {
                            TryToCorrectRowInfo(rowInfo, rowInfosByGroupValue);
                        }
                    }
                }
                if (rowInfo.CellInfos.Count < columnIndex)
                    continue;
                if (rowInfo.CellInfos[columnIndex].Value != null)
                {
                    var match = regex.Match(rowInfo.CellInfos[columnIndex].Value);
                    if (match.Success)
                    {
                        var currentGroupValue = match.Groups[1].Value;
                        if (CheckWithPreviousValues == null || CheckWithPreviousValues(previousGroupValue, currentGroupValue))
                        {
                            previousGroupValue = currentGroupValue;
                            if(!string.IsNullOrWhiteSpace(currentGroupValue))
                            {
                                if (result.ContainsKey(currentGroupValue))
                                    rowInfosByGroupValue = result[currentGroupValue];
                                else
                                {
                                    rowInfosByGroupValue = new List<RowInfo>();
                                    result.Add(currentGroupValue, rowInfosByGroupValue);
                                }
                            }
                        }
                    }
                    else
                    {
                        if(rowInfosByGroupValue!=null && 
                           !string.IsNullOrWhiteSpace(rowInfo.CellInfos[columnIndex].Value) &&
                           rowInfosByGroupValue.First().CellInfos.Count == rowInfo.CellInfos.Count)
                        {
                            var lastRowInfosByGroupValue = rowInfosByGroupValue.Last();
                            for (var col = columnIndex; col < lastRowInfosByGroupValue.CellInfos.Count; col++)
                                lastRowInfosByGroupValue.CellInfos[col].AddTexts(rowInfo.CellInfos[col].Texts, " ");
                            continue;
                        }
                    }
                }

                if (rowInfosByGroupValue != null)
                {
                    if (rowInfosByGroupValue.Count > 0 && rowInfosByGroupValue.First().CellInfos.Count > rowInfo.CellInfos.Count)
                    {
                        narrowerRowInfos.Add(rowInfo);

                    }
                    else
                    {
                        rowInfosByGroupValue.Add(rowInfo);
                        lastRowInfo = rowInfo;
                    }
                }
            }

            if (narrowerRowInfos.Count > 0)
                result.Add("", narrowerRowInfos);

            return result;
        }

        /// <summary>
        /// columnNumberRev counts from the row end, with 1 meaning the last cell, and must lie
        /// between 1 and each row's cell count. A row whose cell equals any marker, ignoring case,
        /// starts a new group, and the following rows join it until the next marker.
        /// </summary>
        public static List<List<RowInfo>> GetGroupsByCellValueRev(List<RowInfo> rowInfos, string[] cellValue, int columnNumberRev)
        {
            var result = new List<List<RowInfo>>();
            List<RowInfo> rowInfosByGroupValue=null;
            foreach (var rowInfo in rowInfos)
            {
                var currentCellValue = rowInfo.CellInfos[rowInfo.CellInfos.Count - columnNumberRev].Value;
                if (currentCellValue != null && cellValue.Any(v => v.Equals(currentCellValue, StringComparison.InvariantCultureIgnoreCase)))
                {
                    rowInfosByGroupValue = new List<RowInfo>();
                    result.Add(rowInfosByGroupValue);
                }
                // Precondition: the first row must be a marker row, because rows join the current
                // group and none exists before the first marker.
                rowInfosByGroupValue.Add(rowInfo);
            }
            return result;
        }

        /// <summary>
        /// The checker receives the previous label, the new label, the previous full cell value,
        /// the new full cell value and the three tuning flags. Every row that reaches the end of
        /// the loop joins the group that is current at that point.
        /// </summary>
        private static Dictionary<string, List<RowInfo>> GetGroupsWithListItems(List<RowInfo> rowInfos, int columnIndex, Regex regex, bool completeRows = false, 
            Func<string, string, string,string, bool, int, bool, bool> CheckWithPreviousValues = null,
            bool checkProperStart = true, int delta=1, bool checkDifferences = true,
            bool checkLast2CellValues = true, bool trackVersionedValues = true, string subCellValueStartWith = null,
            bool excludePodrubryka = true)
        {
            var result = new Dictionary<string, List<RowInfo>>();
            var narrowerRowInfos = new List<RowInfo>();
            List<RowInfo> rowInfosByGroupValue = null;
            string previousGroupValue = null;
            string lastValue = null;
            // Cell counts of rows that opened or re-entered a group; their minimum is the width
            // that later short rows are padded up to.
            List<int> collPerGroup = new List<int>();
            RowInfo lastRowInfo = null;
            // Links must be set before the walk, because label rejoining looks one row ahead
            // through Next.
            CollectNextProperty(rowInfos);
            // Set when the preceding row was dropped; a following row without a label is then
            // shifted one cell right instead of being folded into the previous row.
            var previousRowSkipped = false;
            foreach (var rowInfo in rowInfos)
            {
                // A row without a cell at columnIndex cannot carry a label.
                if (rowInfo.CellInfos.Count <= columnIndex)
                {
                    previousRowSkipped = true;
                    continue;
                }
                // Header and placeholder rows are skipped (the organ-member heading row is kept) and
                // mark the next row as following a header.
                if (!rowInfo.Value.Contains("Dane osób wchodzących w skład organu") && 
                   (rowInfo.Value.Contains("Numer i nazwa pola") ||
                    rowInfo.Value.Contains("Indeks zmiany") || 
                    rowInfo.Value.Contains("Treść pola") || 
                    rowInfo.Value.Contains("Wpisu Wykr.") || 
                    rowInfo.Value.Contains("wprow. wykr.") ||
                    rowInfo.Value.StartsWith("Rubryka", StringComparison.InvariantCultureIgnoreCase) ||
                    rowInfo.Value.StartsWith("Wierzyciel", StringComparison.InvariantCultureIgnoreCase) ||
                    rowInfo.Value.Trim().StartsWith("Brak wpisu", StringComparison.InvariantCultureIgnoreCase))  
                    || rowInfo.Value.Trim().StartsWith("Informacje znajdują się w zestawieniu rubryk", StringComparison.InvariantCultureIgnoreCase))
                {
                    previousRowSkipped = true;
                    continue;
                }

                // "Podrubryka" rows are dropped only when excludePodrubryka is set; otherwise they
                // go through normal grouping.
                if (excludePodrubryka && rowInfo.Value.StartsWith("Podrubryka", StringComparison.InvariantCultureIgnoreCase))
                {
                    previousRowSkipped = true;
                    continue;
                }

                var currentCellValue = rowInfo.CellInfos[columnIndex].Value;
                // An empty label cell pads the row at the front while it is narrower than the
                // expected width. For example, expected 5 and cells [a, b, c] become [null, null,
                // a, b, c], so columns line up from the right.
                if (string.IsNullOrWhiteSpace(currentCellValue))
                {
                    if (collPerGroup.Count > 0)
                    {
                        var expected = collPerGroup.Min();
                        if (rowInfo.CellInfos.Count < expected)
                        {
                            // Rows starting with these texts keep their width.
                            var doNotCorrect = new List<string>()
                            {
                                "2.Chwila zapisania księgi",
                                "6. Udział związany",
                                "Położenie dokumentu",
                                "Rubryka",
                                "Podrubryka",

                            };
                            if (!doNotCorrect.Exists(e => rowInfo.Value.Trim().StartsWith(e, StringComparison.InvariantCultureIgnoreCase)))
                            {
                                var reverse = true;
                                while (rowInfo.CellInfos.Count < expected)
                                {
                                    if (reverse)
                                    {
                                        rowInfo.CellInfos.Reverse();
                                        rowInfo.CellInfos.Add(new CellInfo(null));
                                        rowInfo.CellInfos.Reverse();
                                    }
                                    else
                                        rowInfo.CellInfos.Add(new CellInfo(null));
                                }
                            }
                        }
                    }
                }
                else
                {
                    // The same front padding applies to labelled rows, with a shorter exemption
                    // list.
                    if (collPerGroup.Count > 0)
                    {
                        var expected = collPerGroup.Min();
                        if (rowInfo.CellInfos.Count < expected)
                        {
                            var doNotCorrect = new List<string>(){"2.Chwila zapisania księgi", "6. Udział związany"};
                            if (!doNotCorrect.Exists(e => rowInfo.Value.Trim().StartsWith(e, StringComparison.InvariantCultureIgnoreCase)))
                            {
                                while (rowInfo.CellInfos.Count < expected)
                                {
                                    rowInfo.CellInfos.Reverse();
                                    rowInfo.CellInfos.Add(new CellInfo(null));
                                    rowInfo.CellInfos.Reverse();
                                }
                                // Padding moved the cells, so the label is read again; it may now
                                // be empty, in which case the row skips label handling.
                                currentCellValue = rowInfo.CellInfos[columnIndex].Value;
                            }
                        }
                    }
                }

                // Rows whose label cell is empty skip all label handling and are appended to the
                // current group below.
                if (!string.IsNullOrWhiteSpace(currentCellValue))
                {
                    var match = regex.Match(currentCellValue);
                    // A label split over two rows is rejoined: if the cell alone fails the regex
                    // but this cell plus the next row's cell matches, the next text is moved up
                    // and cleared. For example, "1" and ". Firma" become "1. Firma".
                    if (!match.Success && !currentCellValue.Equals("---") && rowInfo.Next!=null && 
                        !string.IsNullOrWhiteSpace(rowInfo.Next.CellInfos[columnIndex].Value) &&
                        regex.IsMatch(currentCellValue + rowInfo.Next.CellInfos[columnIndex].Value))
                    {
                        rowInfo.CellInfos[columnIndex].AddTexts(rowInfo.Next.CellInfos[columnIndex].Texts);
                        rowInfo.Next.CellInfos[columnIndex].ClearTexts();
                        currentCellValue = rowInfo.CellInfos[columnIndex].Value;
                        match = regex.Match(currentCellValue);
                    } else if((match.Success || currentCellValue.Equals("---")) && rowInfo.Next != null &&
                      !string.IsNullOrWhiteSpace(rowInfo.Next.CellInfos[columnIndex].Value) &&
                      !rowInfo.Next.CellInfos[columnIndex].Value.Equals("---") &&
                      regex.IsMatch(currentCellValue + rowInfo.Next.CellInfos[columnIndex].Value))
                    {
                        // A cell that already matches is extended with the next row's cell only if
                        // the joined label passes the checker, the current label is already a key
                        // and the joined one is not. With bare numbers, "1" and "0" become "10"
                        // once group "1" exists.
                        var previousCurrentGroupValue = match.Groups[1].Value;
                        var newCurrentCellValue = currentCellValue + rowInfo.Next.CellInfos[columnIndex].Value;
                        var newGroupValue = regex.Match(newCurrentCellValue).Groups[1].Value;
                        if ((CheckWithPreviousValues == null ||
                             CheckWithPreviousValues(previousGroupValue, newGroupValue, lastValue, newCurrentCellValue,
                                 checkProperStart, delta, checkDifferences)) &&
                            result.ContainsKey(previousCurrentGroupValue) && !result.ContainsKey(newGroupValue)
                            )
                        {
                            rowInfo.CellInfos[columnIndex].AddTexts(rowInfo.Next.CellInfos[columnIndex].Texts);
                            rowInfo.Next.CellInfos[columnIndex].ClearTexts();
                            currentCellValue = rowInfo.CellInfos[columnIndex].Value;
                            match = regex.Match(currentCellValue);
                        }
                    }

                    // skipRow true means the row may act as a label row. Given
                    // subCellValueStartWith, it may do so only when the cell right of the label
                    // starts with that prefix, so that cell must exist.
                    var skipRow = true;
                    if (!string.IsNullOrWhiteSpace(subCellValueStartWith))
                    {
                        if (string.IsNullOrWhiteSpace(rowInfo.CellInfos[columnIndex + 1].Value) ||
                            !rowInfo.CellInfos[columnIndex + 1].Value.StartsWith(subCellValueStartWith)) skipRow = false;
                    }

                    // "---" counts as a label on its own and bypasses the checker.
                    if ((match.Success || currentCellValue.Equals("---")) && skipRow)
                    {
                        var currentGroupValue = match.Success ? match.Groups[1].Value : currentCellValue;
                        if (CheckWithPreviousValues == null || CheckWithPreviousValues(previousGroupValue, currentGroupValue, lastValue, currentCellValue,
                                checkProperStart, delta, checkDifferences) || currentCellValue.Equals("---"))
                        {
                            // Accepting a label records it, its full value and the row width, then
                            // opens a new group or re-enters an existing one; later rows append to
                            // that group.
                            previousGroupValue = currentGroupValue;
                            lastValue = currentCellValue;
                            collPerGroup.Add(rowInfo.CellInfos.Count);
                            if (result.ContainsKey(currentGroupValue))
                                rowInfosByGroupValue = result[currentGroupValue];
                            else
                            {
                                rowInfosByGroupValue = new List<RowInfo>();
                                result.Add(currentGroupValue, rowInfosByGroupValue);
                            }
                        }
                        else if (CheckWithPreviousValues != null && currentCellValue.StartsWith(lastValue))
                        {
                            // A rejected label whose full value extends the last accepted one gets
                            // its own group keyed by the whole cell. For example, after "3.", the
                            // cell "3.1" fails the difference check and is keyed "3.1".
                            collPerGroup.Add(rowInfo.CellInfos.Count);
                            if (result.ContainsKey(currentCellValue))
                                rowInfosByGroupValue = result[currentCellValue];
                            else
                            {
                                rowInfosByGroupValue = new List<RowInfo>();
                                result.Add(currentCellValue, rowInfosByGroupValue);
                            }
                        }
                        else if (CheckWithPreviousValues != null)
                        {
                            // Any other rejected label is shifted one cell right, so the label
                            // leaves columnIndex, and the row joins the current group unchanged.
                            rowInfo.CellInfos.Reverse();
                            rowInfo.CellInfos.Add(new CellInfo(null));
                            rowInfo.CellInfos.Reverse();
                        }

                    }
                    else
                    {
                        // An unlabelled row right after a dropped row is shifted right by one.
                        if (previousRowSkipped)
                        {
                            rowInfo.CellInfos.Reverse();
                            rowInfo.CellInfos.Add(new CellInfo(null));
                            rowInfo.CellInfos.Reverse();
                        }
                        else 
                        {
                            if (rowInfosByGroupValue != null)
                            {
                                // An unlabelled row as wide as the group's first row continues the
                                // group's last row.
                                if(
                                   !string.IsNullOrWhiteSpace(rowInfo.CellInfos[columnIndex].Value) &&
                                   rowInfosByGroupValue.First().CellInfos.Count == rowInfo.CellInfos.Count)
                                {
                                    var lastRowInfosByGroupValue = rowInfosByGroupValue.Last();
                                    // With versioned tracking and exactly five cells from
                                    // columnIndex: an empty second cell means the whole row is
                                    // merged into the previous row cell by cell and dropped.
                                    // Otherwise only the label-column text moves up, and the row
                                    // is kept with an emptied label cell.
                                    if (trackVersionedValues && rowInfo.CellInfos.Count-columnIndex==5)
                                    {
                                        if (string.IsNullOrWhiteSpace(rowInfo.CellInfos[columnIndex + 1].Value))
                                        {
                                            for (var col = columnIndex; col < lastRowInfosByGroupValue.CellInfos.Count; col++)
                                                lastRowInfosByGroupValue.CellInfos[col].AddTexts(rowInfo.CellInfos[col].Texts, " ");
                                            continue;
                                        }
                                        lastRowInfosByGroupValue.CellInfos[columnIndex].AddTexts(rowInfo.CellInfos[columnIndex].Texts, " ");
                                        rowInfo.CellInfos[columnIndex].ClearTexts();
                                    }
                                    else
                                    {
                                        // At any other width the whole row is merged cell by cell
                                        // with a space separator and dropped.
                                        for (var col = columnIndex; col < lastRowInfosByGroupValue.CellInfos.Count; col++)
                                            lastRowInfosByGroupValue.CellInfos[col].AddTexts(rowInfo.CellInfos[col].Texts, " ");
                                        continue;
                                    }
                                }
                            }

                        }
                    }
                }

                // Reaching this point means the row was kept, so the dropped-row flag is reset.
                previousRowSkipped = false;
                if (rowInfosByGroupValue != null)
                { 
                    // A row two or more cells narrower than the group's first row goes to the
                    // narrow list unless it contains "Podrubryka". For example, with a first row
                    // of 6 cells, a 4-cell row is set aside and a 5-cell row joins the group.
                    if (rowInfosByGroupValue.Count > 0 && rowInfosByGroupValue.First().CellInfos.Count >  rowInfo.CellInfos.Count)
                    {
                        if (rowInfosByGroupValue.First().CellInfos.Count > rowInfo.CellInfos.Count + 1)
                        {
                            if (!rowInfo.Value.Contains("Podrubryka"))
                            {
                                narrowerRowInfos.Add(rowInfo);
                                continue;
                            }
                        }
                    }

                    rowInfosByGroupValue.Add(rowInfo);
                    lastRowInfo = rowInfo;
                }

            }

            // Narrow rows are reported under the empty-string key, which callers such as
            // DictionaryOfVersionedValues skip.
            if (narrowerRowInfos.Count > 0)
                result.Add("", narrowerRowInfos);

            return result;
        }

        private static bool CheckFirstTwoCellInfos(RowInfo lastRowInfo, RowInfo rowInfo)
        {
            foreach (var ixCell in new[] { 0, 1 })
            {
                if(string.IsNullOrWhiteSpace(lastRowInfo.CellInfos[ixCell].Value) && !string.IsNullOrWhiteSpace(rowInfo.CellInfos[ixCell].Value))
                    return false;
            }
            return true;
        }

        private static bool IsIndexCellInfo(CellInfo cellInfo)
        {
            if (cellInfo == null || cellInfo.Value == null)
                return false;
            if (string.IsNullOrWhiteSpace(cellInfo.Value))
                return false;
            if (Regex.IsMatch(cellInfo.Value, @"^(-|\d+)$"))
                return true;
            return false;
        }

        /// <summary>
        /// Links each row to the next in this list's order and gives the last row a null Next.
        /// Earlier links are overwritten, which matters when sub-lists of grouped rows are
        /// processed again.
        /// </summary>
        public static void CollectNextProperty(List<RowInfo> rowInfos)
        {
            RowInfo previousRowInfo = null;
            foreach (var rowInfo in rowInfos)
            {
                if (previousRowInfo!=null)
                {
                    previousRowInfo.Next = rowInfo;
                }

                previousRowInfo = rowInfo;
            }
            if (rowInfos.Count > 0)
                rowInfos.Last().Next = null;
        }

        private static void TryToCorrectRowInfo(RowInfo rowInfo, List<RowInfo> rowInfos)
        {
            var firstNoneEmptyCellInfo = rowInfo.CellInfos.FirstOrDefault(ci=>!string.IsNullOrWhiteSpace(ci.Value));
            if(firstNoneEmptyCellInfo!=null)
            {
                if (numberRegex.IsMatch(firstNoneEmptyCellInfo.Value))
                {
                    var match = numberRegex.Match(firstNoneEmptyCellInfo.Value);
                    var number = int.Parse(match.Groups[1].Value);
                    TryToCorrectRowInfo(rowInfo, firstNoneEmptyCellInfo, rowInfos, (number-1).ToString(), numberRegex);
                }
                else if (letterRegex.IsMatch(firstNoneEmptyCellInfo.Value))
                {
                    var match = letterRegex.Match(firstNoneEmptyCellInfo.Value);
                    var group = match.Groups[1].Value;
                    TryToCorrectRowInfo(rowInfo, firstNoneEmptyCellInfo, rowInfos, group, letterRegex);
                }
            }
        }

        private static void TryToCorrectRowInfo(RowInfo rowInfo, CellInfo cellInfo, List<RowInfo> rowInfos, string expectedGroupValue, Regex regex)
        {
            for (var ix = rowInfos.Count - 1; ix>=0 ; ix--)
            {
                if (ix > 0)
                {
                    var collectedRowInfo = rowInfos[ix];
                    var firstNoneEmptyCellInfo = collectedRowInfo.CellInfos.FirstOrDefault(ci => !string.IsNullOrWhiteSpace(ci.Value));
                    var match = regex.Match(firstNoneEmptyCellInfo.Value);
                    if (match.Success)
                    {
                        if (expectedGroupValue.Equals(match.Groups[1].Value, StringComparison.InvariantCultureIgnoreCase))
                        {
                            var myColumnIndex = collectedRowInfo.CellInfos.IndexOf(firstNoneEmptyCellInfo);
                            while (rowInfo.CellInfos.IndexOf(cellInfo) < myColumnIndex)
                            {
                                rowInfo.CellInfos.Reverse();
                                rowInfo.CellInfos.Add(new CellInfo(null));
                                rowInfo.CellInfos.Reverse();
                            }

                            return;
                        }
                    }
                }
            }

        }
    }
}
