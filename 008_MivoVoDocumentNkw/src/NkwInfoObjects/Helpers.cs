/*
 * Splits a flat list of parsed table rows into groups, each keyed by a label read from one column:
 * a number before a dot, capital letters before a colon, a bare number, or the whole text. The
 * public entry points differ only in the regex, the sequence check and the flags they pass to one
 * shared grouping routine. That routine first links each row to its successor, then walks the rows
 * once and changes their cells in place. It merges split cells, pads short rows with leading empty
 * cells, and folds continuation rows into the previous member of the group. Rows too narrow for
 * their group are collected under the empty-string key.
 */
using MivoVo.Document.Docx;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    /// <summary>
    /// Holds only static members, so each call keeps its grouping state in locals and shares only
    /// the regexes and label lists below.
    /// </summary>
    public class Helpers
    {
        /// <summary>
        /// Group 1 is the leading digits of a value such as "12. text", giving "12" without the
        /// dot.
        /// </summary>
        private static Regex numberRegex = new Regex(@"^(\d+)\..*$");
        /// <summary>
        /// Matches values made only of digits; group 1 is the whole value.
        /// </summary>
        private static Regex numberWithoutDotRegex = new Regex(@"^(\d+)$");
        /// <summary>
        /// Group 1 is one or more ASCII capitals before a colon that is followed by at most one
        /// space, e.g. "AB: x" gives "AB"; lowercase letters do not match.
        /// </summary>
        private static Regex letterRegex = new Regex(@"^([A-Z]+)\:\ {0,1}.*$");
        /// <summary>
        /// Matches any value without an inner line break, so each distinct text becomes its own
        /// key.
        /// </summary>
        private static Regex textRegex = new Regex(@"^(.*)$");
        /// <summary>
        /// Recognises change-index lists such as "1", "1, 2" or "3,4 ,": numbers are separated by
        /// commas with at most one space after each comma, and one trailing comma is allowed.
        /// </summary>
        private static Regex changeIndexRegex = new Regex(@"^\d+(,(\ )?\d+)*((\ )?,)?$");
        /// <summary>
        /// When a row's trimmed text contains one of these labels, its cells 1 and 2 are rejoined
        /// and every cell past the third is folded into the third.
        /// </summary>
        private static List<string> FieldNamesForCheckObjectListWithDictionary = new List<string>()
        {
            "1 A. Numer wzmianki",
            "1 B. Opis wzmianki",
            "2. Chwila zamieszczenia",
            "3. Chwila wykreślenia",
            "4. Omówienie wykreślenia wzmianki"
        };
        /// <summary>
        /// When the grouping cell and the next cell, joined by a space, equal one of these exactly,
        /// the two cells are merged, e.g. "1." and "Rodzaj wpisu".
        /// </summary>
        private static string[] ListOfFieldNames = new string[]
        {
            "1. Rodzaj wpisu",
            "2. Treść wpisu"
        };
        /// <summary>
        /// Groups rows by capital-letter prefixes with every normalisation flag on.
        /// </summary>
        public static Dictionary<string, List<RowInfo>> GetLetterGroupsWithListItems(List<RowInfo> rowInfos, int columnNumber, bool completeRows = false)
        {
            return GetGroupsWithListItems(rowInfos, columnNumber, letterRegex, completeRows, CheckLetterWithPreviousValues,
                checkProperStart: true, checkDifferences: true, checkLast2CellValues: true, trackVersionedValues: true);
        }
        /// <summary>
        /// Returns true for any arguments, so with letter grouping every regex match opens or
        /// reuses a group.
        /// </summary>
        private static bool CheckLetterWithPreviousValues(string previousGroupValue, string currentGroupValue, string previousValue, string currentValue,
            bool checkProperStart = true, bool checkDifferences = true)
        {
            return true;
        }
        /// <summary>
        /// Groups rows by numbers followed by a dot, checked by CheckNumberWithPreviousValues; the
        /// flags are passed through unchanged.
        /// </summary>
        public static Dictionary<string, List<RowInfo>> GetNumberGroupsWithListItems(List<RowInfo> rowInfos, int columnNumber, 
            bool completeRows = false, bool checkProperStart = true, bool checkDifferences = true, bool checkLast2CellValues = true, bool trackVersionedValues = true)
        {
            return GetGroupsWithListItems(rowInfos, columnNumber, numberRegex, completeRows, CheckNumberWithPreviousValues,
                checkProperStart, checkDifferences, checkLast2CellValues, trackVersionedValues);
        }
        /// <summary>
        /// Groups rows by digit-only values and passes no sequence check, so each match opens or
        /// reuses its group whatever its order; checkProperStart and checkDifferences only reach
        /// that check.
        /// </summary>
        public static Dictionary<string, List<RowInfo>> GetNumberWithoutDotGroupsWithListItems(List<RowInfo> rowInfos, int columnNumber,
            bool completeRows = false, bool checkProperStart = true, bool checkDifferences = true, bool checkLast2CellValues = true, bool trackVersionedValues = true)
        {
            return GetGroupsWithListItems(rowInfos, columnNumber, numberWithoutDotRegex, completeRows, null,
                checkProperStart, checkDifferences, checkLast2CellValues, trackVersionedValues);
        }
        /// <summary>
        /// Accepts a numbered label only if it continues the sequence: the first group must be 1
        /// and each later one the previous plus 1, e.g. after "3" the label "4" passes and "5"
        /// fails. With checkDifferences the text after the number must also look alike.
        /// </summary>
        private static bool CheckNumberWithPreviousValues(string previousGroupValue, string currentGroupValue, string previousValue, string currentValue,
            bool checkProperStart = true, bool checkDifferences = true)
        {
            // A label that is not numeric is rejected even when checkProperStart is off.
            if (!int.TryParse(currentGroupValue, out int currentNumber)) return false;
            if (!checkProperStart) return true;
            // With no previous group, only 1 may start the sequence.
            if (string.IsNullOrWhiteSpace(previousGroupValue) && currentNumber != 1) return false;
            if (string.IsNullOrWhiteSpace(previousGroupValue) && currentNumber == 1) return true;
            if (!int.TryParse(previousGroupValue, out int previousNumber)) return false;
            if (previousNumber + 1 != currentNumber) return false;
            if (!checkDifferences) return true;
            // A diff counts the characters after the number, dot included. previousValue is
            // non-null here because the caller sets it together with previousGroupValue.
            int previousDiff = previousValue.Length - previousGroupValue.Length;
            int currentDiff = currentValue.Length - currentGroupValue.Length;
            // Diffs of 0 to 2 (bare number, dot, dot and space) must repeat exactly. A larger diff
            // means a label carrying text, so the next label only needs a diff above 2, e.g. "3.
            // Foo" (diff 5) followed by "4. Bar" (diff 5) passes, while "4." (diff 1) fails.
            switch (previousDiff)
            {
                case 0:
                case 1:
                case 2:
                    if (currentDiff.Equals(previousDiff)) return true;
                    else return false;
                default:
                    if (currentDiff > 2) return true;
                    else return false;
            }
        }
        /// <summary>
        /// Groups rows by their whole text, so each distinct non-blank value becomes a key; no
        /// order check is applied.
        /// </summary>
        public static Dictionary<string, List<RowInfo>> GetTextGroupsWithListItems(List<RowInfo> rowInfos, int columnNumber, bool completeRows = false)
        {
            return GetGroupsWithListItems(rowInfos, columnNumber, textRegex, completeRows, null,
                checkProperStart: true, checkDifferences: true, checkLast2CellValues: true, trackVersionedValues: true);
        }
        /// <summary>
        /// Simpler single-pass grouping. It takes keys from regex group 1 and skips labelled rows
        /// shorter than the last grouped row. Unmatched rows as wide as the group's first row are
        /// appended into its last member, and rows narrower than that first row end up under the
        /// empty key.
        /// </summary>
        private static Dictionary<string, List<RowInfo>> GetGroupsWithListItems2(List<RowInfo> rowInfos, int columnIndex, Regex regex,
            bool completeRows = false, Func<string, string, bool> CheckWithPreviousValues = null)
        {
            List<RowInfo> restRows = new List<RowInfo>();
            Dictionary<string, List<RowInfo>> groupsWithListItems = new Dictionary<string, List<RowInfo>>();
            List<RowInfo> currentGroup = null;
            string currentGroupValue = null;
            RowInfo currentGroupRowInfo = null;
            foreach (RowInfo rowInfo in rowInfos)
            {
                // Rows are compared with the last grouped row only once a group exists, and only
                // when the row's Value is non-null, since the label checks read it.
                if (currentGroup != null && rowInfo.Value != null)
                {
                    if (rowInfo.CellInfos.Count < currentGroupRowInfo.CellInfos.Count)
                    {
                        if (rowInfo.Value.Contains("Numer i nazwa pola") || rowInfo.Value.Contains("Indeks zmiany") || rowInfo.Value.Contains("Treść pola"))
                        {
                            continue;
                        }
                    }
                    if (completeRows)
                    {
                        // Left padding is tried only when the row is narrower than both the last
                        // grouped row and the group's first row.
                        if (rowInfo.CellInfos.Count < currentGroupRowInfo.CellInfos.Count && rowInfo.CellInfos.Count < currentGroup.First().CellInfos.Count)
                        {
                            TryToCorrectRowInfo(rowInfo, currentGroup);
                        }
                    }
                }
                // Rows that have no cell at the grouping column are left out of every group.
                if (rowInfo.CellInfos.Count <= columnIndex) continue;
                if (rowInfo.CellInfos[columnIndex].Value != null)
                {
                    var match = regex.Match(rowInfo.CellInfos[columnIndex].Value);
                    if (match.Success)
                    {
                        var value = match.Groups[1].Value;
                        if (CheckWithPreviousValues == null || CheckWithPreviousValues(currentGroupValue, value))
                        {
                            currentGroupValue = value;
                            // A blank key updates currentGroupValue but keeps the current group,
                            // so the row joins the previous group.
                            if (!String.IsNullOrWhiteSpace(value))
                            {
                                if (groupsWithListItems.ContainsKey(value)) currentGroup = groupsWithListItems[value];
                                else
                                {
                                    currentGroup = new List<RowInfo>();
                                    groupsWithListItems.Add(value, currentGroup);
                                }
                            }
                        }
                    }
                    else
                    {
                        // An unmatched, non-blank row as wide as the group's first row is a
                        // continuation. Its cells from the grouping column on are appended,
                        // space-separated, to the last member, and the row itself is not added.
                        if (currentGroup != null && !string.IsNullOrWhiteSpace(rowInfo.CellInfos[columnIndex].Value) && currentGroup.First().CellInfos.Count == rowInfo.CellInfos.Count)
                        {
                            var lastRowInfo = currentGroup.Last();
                            for (int i = columnIndex; i < lastRowInfo.CellInfos.Count; i++)
                                lastRowInfo.CellInfos[i].AddTexts(rowInfo.CellInfos[i].Texts, " ");
                            continue;
                        }
                    }
                }
                if (currentGroup != null)
                {
                    // Narrower rows are set aside for the empty key. Other rows join the group and
                    // become the reference for the next width check.
                    if (currentGroup.Count > 0 && currentGroup.First().CellInfos.Count > rowInfo.CellInfos.Count)
                    {
                        restRows.Add(rowInfo);
                    }
                    else
                    {
                        currentGroup.Add(rowInfo);
                        currentGroupRowInfo = rowInfo;
                    }
                }
            }
            // Rows set aside as too narrow are returned under the empty-string key.
            if (restRows.Count > 0) groupsWithListItems.Add("", restRows);
            return groupsWithListItems;
        }
        /// <summary>
        /// Single pass that normalises each row's cells and then assigns the row to a group keyed
        /// by regex group 1 of the cell at columnIndex. A label opens or reuses its group when
        /// CheckWithPreviousValues accepts it. An unmatched row of the same width is merged into
        /// the last member. rowInfoLengths records the widths of label rows so that later short
        /// rows can be padded on the left. Input rows and their cell lists are changed in place.
        /// </summary>
        private static Dictionary<string, List<RowInfo>> GetGroupsWithListItems(List<RowInfo> rowInfos, int columnIndex, Regex regex,
            bool completeRows = false, Func<string, string, string, string, bool, bool, bool> CheckWithPreviousValues = null,
            bool checkProperStart = true, bool checkDifferences = true, bool checkLast2CellValues = true, bool trackVersionedValues = true,
            bool checkIndexFieldWithNextField = true, bool checkObjectListWithDictionary = true)
        {
            Dictionary<string, List<RowInfo>> groupsWithListItems = new Dictionary<string, List<RowInfo>>();
            List<RowInfo> restRows = new List<RowInfo>();
            List<RowInfo> currentGroup = null;
            string currentGroupValue = null;
            string currentValue = null;
            List<int> rowInfoLengths = new List<int>();
            RowInfo lastRowInfo = null;
            // Next links must exist before the loop, because a row may absorb or clear the
            // grouping cell of its successor.
            CollectNextProperty(rowInfos);
            foreach (RowInfo rowInfo in rowInfos)
            {
                // Rows without the grouping column are skipped before the label tests below.
                if (rowInfo.CellInfos.Count <= columnIndex) continue;
                // A row whose text contains or starts with any of these labels is skipped and
                // never joins a group.
                if (rowInfo.Value.Contains("Numer i nazwa pola") || rowInfo.Value.Contains("Indeks zmiany") || rowInfo.Value.Contains("Treść pola")
                    || rowInfo.Value.Contains("Wpisu Wykr.") || rowInfo.Value.StartsWith("Rubryka", StringComparison.InvariantCultureIgnoreCase)
                    || rowInfo.Value.StartsWith("Podrubryka", StringComparison.InvariantCultureIgnoreCase) || rowInfo.Value.StartsWith("Wierzyciel", StringComparison.InvariantCultureIgnoreCase)
                    || rowInfo.Value.Trim().StartsWith("Brak wpisu", StringComparison.InvariantCultureIgnoreCase)
                        || rowInfo.Value.Trim().StartsWith("Informacje znajdują się w zestawieniu rubryk", StringComparison.InvariantCultureIgnoreCase)
                    )
                {
                    continue;
                }
                if (checkObjectListWithDictionary)
                {
                    // Only the first listed label found in the trimmed row text is applied.
                    var selectedFieldCheck = FieldNamesForCheckObjectListWithDictionary.FirstOrDefault(f => rowInfo.Value.Trim().Contains(f));
                    if (selectedFieldCheck != null)
                    {
                        if (rowInfo.CellInfos.Count > 3)
                        {
                            // Cells 1 and 2 are merged while their space-joined text is still a
                            // prefix of the label, e.g. "1 A." and "Numer" give "1 A. Numer", a
                            // prefix of "1 A. Numer wzmianki". The loop then moves on to the next
                            // cell, which stops it once only two cells remain.
                            var previousValue = rowInfo.CellInfos[1].Value.Trim();
                            var nextValue = rowInfo.CellInfos[2].Value.Trim();
                            var joinedValues = previousValue + " " + nextValue;
                            while(!string.IsNullOrWhiteSpace(nextValue) && selectedFieldCheck.StartsWith(joinedValues, StringComparison.InvariantCultureIgnoreCase))
                            {
                                rowInfo.CellInfos[1].AddTexts(rowInfo.CellInfos[2].Texts, " ");
                                rowInfo.CellInfos.Remove(rowInfo.CellInfos[2]);
                                previousValue = rowInfo.CellInfos[1].Value.Trim();
                                if(rowInfo.CellInfos.Count > 2) nextValue = rowInfo.CellInfos[2].Value.Trim();
                                else nextValue = null;
                                joinedValues = previousValue + " " + nextValue;
                            }
                            // Every cell after the third is then appended to the third, leaving at
                            // most three cells.
                            while (rowInfo.CellInfos.Count > 3)
                            {
                                rowInfo.CellInfos[2].AddTexts(rowInfo.CellInfos[3].Texts, " ");
                                rowInfo.CellInfos.RemoveAt(3);
                            }

                        }
                    }
                }
                // Rows of fewer than two cells are left as they are. Trailing non-empty cells are
                // folded leftwards until the before-last cell looks like a change index or only two
                // cells remain, so text split into extra cells rejoins its value.
                if (checkLast2CellValues && rowInfo.CellInfos.Count > 1)
                {
                    var lastValue = rowInfo.CellInfos[rowInfo.CellInfos.Count - 1].Value;
                    var beforeLastValue = rowInfo.CellInfos[rowInfo.CellInfos.Count - 2].Value;
                    while (!String.IsNullOrEmpty(lastValue) && !string.IsNullOrEmpty(beforeLastValue) && !changeIndexRegex.IsMatch(beforeLastValue) & rowInfo.CellInfos.Count > 2)
                    {
                        rowInfo.CellInfos[rowInfo.CellInfos.Count - 2].AddTexts(rowInfo.CellInfos[rowInfo.CellInfos.Count - 1].Texts, " ");
                        rowInfo.CellInfos.Remove(rowInfo.CellInfos[rowInfo.CellInfos.Count - 1]);
                        lastValue = rowInfo.CellInfos[rowInfo.CellInfos.Count - 1].Value;
                        beforeLastValue = rowInfo.CellInfos[rowInfo.CellInfos.Count - 2].Value;
                    }
                }
                var columnValue = rowInfo.CellInfos[columnIndex].Value;
                // A field label split between the grouping cell and its neighbour is rejoined into
                // the grouping cell, and columnValue is re-read.
                if (checkIndexFieldWithNextField && rowInfo.CellInfos.Count > columnIndex + 1)
                {
                    var nextValue = rowInfo.CellInfos[columnIndex+1].Value;
                    if (!string.IsNullOrWhiteSpace(nextValue))
                    {
                        nextValue = columnValue + " " + nextValue;
                        if(ListOfFieldNames.Contains(nextValue))
                        {
                            rowInfo.CellInfos[columnIndex].AddTexts(rowInfo.CellInfos[columnIndex + 1].Texts, " ");
                            rowInfo.CellInfos.Remove(rowInfo.CellInfos[columnIndex + 1]);
                            columnValue = rowInfo.CellInfos[columnIndex].Value;
                        }
                    }
                }

                // A row narrower than the narrowest label row seen so far gets empty cells
                // inserted at the front until it reaches that width, e.g. with a minimum of 5 a
                // 3-cell row gets two, moving its cells to indexes 2 to 4. Rows starting with an
                // excluded label keep their width.
                if (String.IsNullOrWhiteSpace(columnValue))
                {
                    // Until a label row has been recorded there is no reference width, so nothing
                    // is padded.
                    if (rowInfoLengths.Count > 0)
                    {
                        var minLength = rowInfoLengths.Min();
                        if (rowInfo.CellInfos.Count < minLength)
                        {
                            var excludedFieldsForReverse = new List<string> { "2.Chwila zapisania księgi", "6. Udział związany", "Położenie dokumentu", "Rubryka", "Podrubryka" };
                            if (!excludedFieldsForReverse.Exists(e => rowInfo.Value.Trim().StartsWith(e, StringComparison.InvariantCultureIgnoreCase)))
                            {
                                while (rowInfo.CellInfos.Count < minLength)
                                {
                                    rowInfo.CellInfos.Reverse();
                                    rowInfo.CellInfos.Add(new CellInfo(null));
                                    rowInfo.CellInfos.Reverse();
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (rowInfoLengths.Count > 0)
                    {
                        var minLength = rowInfoLengths.Min();
                        if (rowInfo.CellInfos.Count < minLength)
                        {
                            // A non-blank row excludes fewer labels from padding than a blank row
                            // does above.
                            var excludedFieldsForReverse = new List<string> { "2.Chwila zapisania księgi", "6. Udział związany" };
                            if (!excludedFieldsForReverse.Exists(e => rowInfo.Value.Trim().StartsWith(e, StringComparison.InvariantCultureIgnoreCase)))
                            {
                                while (rowInfo.CellInfos.Count < minLength)
                                {
                                    rowInfo.CellInfos.Reverse();
                                    rowInfo.CellInfos.Add(new CellInfo(null));
                                    rowInfo.CellInfos.Reverse();
                                    // Re-read after each insertion because the content shifts one
                                    // cell right each time, so the grouping cell may now hold
                                    // different text.
                                    columnValue = rowInfo.CellInfos[columnIndex].Value;
                                }
                            }
                        }
                    }
                }

                if (!string.IsNullOrWhiteSpace(columnValue))
                {
                    var match = regex.Match(columnValue);
                    // A value that fails the regex may become a label once the successor's cell in
                    // the same column is appended with no separator, e.g. "12" and ". Foo" give
                    // "12. Foo". The text is then moved into this row and cleared from the
                    // successor.
                    if(!match.Success && rowInfo.Next != null && rowInfo.Next.CellInfos.Count > columnIndex && !string.IsNullOrWhiteSpace(rowInfo.Next.CellInfos[columnIndex].Value))
                    {
                        if(regex.IsMatch(columnValue + rowInfo.Next.CellInfos[columnIndex].Value))
                        {
                            rowInfo.CellInfos[columnIndex].AddTexts(rowInfo.Next.CellInfos[columnIndex].Texts);
                            rowInfo.Next.CellInfos[columnIndex].ClearTexts();
                            columnValue = rowInfo.CellInfos[columnIndex].Value;
                            match = regex.Match(columnValue);
                        }
                    }
                    else if(match.Success && rowInfo.Next != null && rowInfo.Next.CellInfos.Count > columnIndex && !string.IsNullOrWhiteSpace(rowInfo.Next.CellInfos[columnIndex].Value)
                        && regex.IsMatch(columnValue + rowInfo.Next.CellInfos[columnIndex].Value))
                    {
                        // Reached only when the value already matches and still matches with the
                        // successor's cell appended. These two words are just cleared from the
                        // successor and never appended.
                        var matchingValue = rowInfo.Next.CellInfos[columnIndex].Value.Trim();
                        if (matchingValue == "przynależnych" || matchingValue == "prawnego")
                        {
                            rowInfo.Next.CellInfos[columnIndex].ClearTexts();
                        }
                        else
                        {
                            // The merge happens only if the number read from the space-joined text
                            // passes the sequence check, the current number already has a group,
                            // and the joined number does not. The cell is then appended with no
                            // separator and the match is redone.
                            var currentNumber = match.Groups[1].Value;
                            var concatenatedValue = columnValue + " " + rowInfo.Next.CellInfos[columnIndex].Value;
                            var concatenatedNumber = regex.Match(concatenatedValue).Groups[1].Value;
                            if ((CheckWithPreviousValues == null || CheckWithPreviousValues(currentGroupValue, concatenatedNumber, currentValue, concatenatedValue, checkProperStart, checkDifferences))
                                    && groupsWithListItems.ContainsKey(currentNumber) && !groupsWithListItems.ContainsKey(concatenatedNumber))
                            {
                                rowInfo.CellInfos[columnIndex].AddTexts(rowInfo.Next.CellInfos[columnIndex].Texts);
                                rowInfo.Next.CellInfos[columnIndex].ClearTexts();
                                columnValue = rowInfo.CellInfos[columnIndex].Value;
                                match = regex.Match(columnValue);
                            }
                        }
                        
                    }
                    if (match.Success)
                    {
                        var value = match.Groups[1].Value;
                        // An accepted label becomes the current group, and its text and row width
                        // are kept for the next check and for padding.
                        if (CheckWithPreviousValues == null || CheckWithPreviousValues(currentGroupValue, value, currentValue, columnValue, checkProperStart, checkDifferences))
                        {
                            currentGroupValue = value;
                            currentValue = columnValue;
                            rowInfoLengths.Add(rowInfo.CellInfos.Count);

                            if (groupsWithListItems.ContainsKey(value)) currentGroup = groupsWithListItems[value];
                            else
                            {
                                currentGroup = new List<RowInfo>();
                                groupsWithListItems.Add(value, currentGroup);
                            }
                        }
                        else if (CheckWithPreviousValues != null && currentValue != null && columnValue.StartsWith(currentValue))
                        {
                            // A rejected label that starts with the current label's text is
                            // grouped under its full text, e.g. after "2." the value "2.1" reads
                            // as 2, fails the plus-one rule and so becomes the key "2.1".
                            rowInfoLengths.Add(rowInfo.CellInfos.Count);
                            if (groupsWithListItems.ContainsKey(columnValue)) currentGroup = groupsWithListItems[columnValue];
                            else
                            {
                                currentGroup = new List<RowInfo>();
                                groupsWithListItems.Add(columnValue, currentGroup);
                            }
                        }
                        else if (CheckWithPreviousValues != null)
                        {
                            // Any other rejected label is shifted one cell right by a leading
                            // empty cell, then falls through to the width check under the current
                            // group.
                            rowInfo.CellInfos.Reverse();
                            rowInfo.CellInfos.Add(new CellInfo(null));
                            rowInfo.CellInfos.Reverse();
                        }
                    }
                    else
                    {
                        if(currentGroup != null)
                        {
                            // An unmatched row as wide as the group's first row continues the last
                            // member rather than starting a new one.
                            if (!string.IsNullOrWhiteSpace(rowInfo.CellInfos[columnIndex].Value) && currentGroup.First().CellInfos.Count == rowInfo.CellInfos.Count)
                            {
                                var lastRowInfo_ = currentGroup.Last();
                                // With versioned tracking and exactly five cells from the grouping
                                // column on, a blank next cell means the whole row is appended and
                                // dropped. Otherwise only the grouping text moves up, and the row
                                // stays as a member with that cell cleared.
                                if(trackVersionedValues && rowInfo.CellInfos.Count - columnIndex == 5)
                                {
                                    if (string.IsNullOrWhiteSpace(rowInfo.CellInfos[columnIndex + 1].Value))
                                    {
                                        for (int i = columnIndex; i < lastRowInfo_.CellInfos.Count; i++)
                                            lastRowInfo_.CellInfos[i].AddTexts(rowInfo.CellInfos[i].Texts, " ");
                                        continue;
                                    }
                                    else
                                    {
                                        lastRowInfo_.CellInfos[columnIndex].AddTexts(rowInfo.CellInfos[columnIndex].Texts, " ");
                                        rowInfo.CellInfos[columnIndex].ClearTexts();
                                    }
                                }
                                else
                                {
                                    // In every other case the whole row is appended to the last
                                    // member and not kept.
                                    for (int i = columnIndex; i < lastRowInfo_.CellInfos.Count; i++)
                                        lastRowInfo_.CellInfos[i].AddTexts(rowInfo.CellInfos[i].Texts, " ");
                                    continue;
                                }
                            }
                        }
                    }
                }
                // A row joins the current group unless it is at least two cells narrower than the
                // group's first row, e.g. with a 6-cell first row a 5-cell row joins and a 4-cell
                // row goes to the leftovers. Without a current group the row is dropped.
                if (currentGroup != null)
                {
                    if (currentGroup.Count > 0 && currentGroup.First().CellInfos.Count > rowInfo.CellInfos.Count)
                    {
                        if (currentGroup.First().CellInfos.Count > rowInfo.CellInfos.Count + 1)
                        {
                            restRows.Add(rowInfo);
                        }
                        else
                        {
                            currentGroup.Add(rowInfo);
                            lastRowInfo = rowInfo;
                        }
                    }
                    else
                    {
                        currentGroup.Add(rowInfo);
                        lastRowInfo = rowInfo;
                    }
                }
            }
            // Leftover rows are returned under the empty-string key.
            if (restRows.Count > 0) groupsWithListItems.Add("", restRows);
            return groupsWithListItems;
        }

        /// <summary>
        /// Links each row to the one after it through Next, in list order, and resets the last
        /// row's Next to null even if it was set before.
        /// </summary>
        public static void CollectNextProperty(List<RowInfo> rowInfos)
        {
            RowInfo prevRow = null;
            foreach(RowInfo rowInfo in rowInfos)
            {
                if (prevRow != null) prevRow.Next = rowInfo;
                prevRow = rowInfo;
            }
            if (rowInfos.Count > 0) rowInfos.Last().Next = null;
        }
        /// <summary>
        /// Used with completeRows. It takes the row's first non-blank cell and, if that is a
        /// numbered or lettered label, aligns the row with the earlier label it expects: the
        /// previous number for numbers (e.g. "5. x" looks for "4") and the same letters for letter
        /// labels.
        /// </summary>
        private static void TryToCorrectRowInfo(RowInfo rowInfo, List<RowInfo> rowInfos)
        {
            var notEmptyCell = rowInfo.CellInfos.FirstOrDefault(ci => !string.IsNullOrWhiteSpace(ci.Value));
            if(notEmptyCell != null)
            {
                if(numberRegex.IsMatch(notEmptyCell.Value))
                {
                    var match = numberRegex.Match(notEmptyCell.Value);
                    var number = Int32.Parse(match.Groups[1].Value);
                    TryToCorrectRowInfo(rowInfo, notEmptyCell, rowInfos, (number-1).ToString(), numberRegex);
                }
                else if(letterRegex.IsMatch(notEmptyCell.Value))
                {
                    var match = letterRegex.Match(notEmptyCell.Value);
                    var letter = match.Groups[1].Value;
                    TryToCorrectRowInfo(rowInfo, notEmptyCell, rowInfos, letter, letterRegex);
                }
            }
        }
        /// <summary>
        /// Scans the group backwards from its last row, never looking at index 0, for a row whose
        /// first non-blank cell carries expectedGroupValue, compared case-insensitively. It then
        /// inserts empty cells at the front of rowInfo until cellInfo reaches that row's label
        /// position, e.g. from index 0 to 2 with two insertions. Nothing changes if no such row is
        /// found.
        /// </summary>
        private static void TryToCorrectRowInfo(RowInfo rowInfo, CellInfo cellInfo, List<RowInfo> rowInfos, string expectedGroupValue, Regex regex)
        {
            for (int i = rowInfos.Count - 1; i >= 0; i--)
            {
                if(i > 0)
                {
                    var candidateRow = rowInfos[i];
                    var candidateCell = candidateRow.CellInfos.FirstOrDefault(ci => !string.IsNullOrWhiteSpace(ci.Value));
                    var candidateMatch = regex.Match(candidateCell.Value);
                    if(candidateMatch.Success)
                    {
                        if(expectedGroupValue.Equals(candidateMatch.Groups[1].Value, StringComparison.InvariantCultureIgnoreCase))
                        {
                            var index = candidateRow.CellInfos.IndexOf(candidateCell);
                            while (rowInfo.CellInfos.IndexOf(cellInfo) < index)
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
