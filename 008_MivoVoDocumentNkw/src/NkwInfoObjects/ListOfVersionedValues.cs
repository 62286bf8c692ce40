/*
 * Parses a numbered list whose rows carry an entry index, a removal index and a value into
 * VersionedValue entries, keyed by list number. If the first grouping finds nothing and rows are
 * wider than expected, the cells between the key column and a detected number cell are folded
 * leftwards, and grouping is retried on the edited rows. Groups that span several rows are then
 * merged into their first row before it is read. Both the folding and the merging change the
 * passed-in row objects in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using log4net;
using MivoVo.Common;
using MivoVo.Document.Docx;

namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public class ListOfVersionedValues : RowInfosValueBase
    {
        public Dictionary<string, VersionedValue> Value { get; }

        public ListOfVersionedValues(List<RowInfo> rowInfos, int columnIndex)
            : base(rowInfos, columnIndex)
        {


            var groups = Helpers.GetNumberGroupsWithListItems(rowInfos, columnIndex, false, true);

            // Repair is tried only when nothing grouped and the first row has more than
            // columnIndex + 4 cells. That is more cells than the key column plus the three cells
            // VersionedValue reads.
            if (groups.Count == 0)
            {
                if (rowInfos.Count > 0 && rowInfos.First().CellInfos.Count - columnIndex > 4)
                {
                    foreach (var rowInfo in rowInfos)
                    {
                        if (rowInfo.CellInfos.Count - columnIndex > 4)
                        {
                            var versionNumberIdx = CalculateVersionNumberIdx(rowInfo, columnIndex);
                            // A null result, or a number cell at or before columnIndex, leaves the
                            // row untouched.
                            if (versionNumberIdx.HasValue && (versionNumberIdx - columnIndex) > 0)
                            {
                                // Column 0 has no left neighbour to absorb text, so rows keyed in
                                // the first column are not folded.
                                if (columnIndex > 0)
                                {
                                    // Each pass folds the cell at columnIndex into its left
                                    // neighbour and removes it, which shifts the next cell down.
                                    // With columnIndex 1 and versionNumberIdx 3, two cells are folded into
                                    // cell 0 and the number cell lands at index 1.
                                    for (var k = columnIndex; k < versionNumberIdx; k++)
                                    {
                                        rowInfo.CellInfos[columnIndex - 1].AddTexts(rowInfo.CellInfos[columnIndex].Texts, " ");
                                        rowInfo.CellInfos.Remove(rowInfo.CellInfos[columnIndex]);
                                    }
                                }

                            }


                        }
                    }

                    // Grouping is rerun because folding has moved each number cell into the key
                    // column.
                    groups = Helpers.GetNumberGroupsWithListItems(rowInfos, columnIndex, false, true);
                }
            }
            
            // If both passes find no groups, Value stays null.
            if (groups.Count > 0)
            {
                Value = new Dictionary<string, VersionedValue>();
                foreach (var group in groups)
                {
                    RowInfo rowInfo;
                    // A group with zero rows, or with several rows that cannot be merged, ends in
                    // the exception below.
                    if (group.Value.Count != 1)
                    {
                        var isProblem = true;
                        if (group.Value.Count > 1)
                        {
                            var minCellInfoCount = group.Value.Min(v => v.CellInfos.Count);
                            var maxCellInfoCount = group.Value.Max(v => v.CellInfos.Count);
                            // When all rows are equally wide, each later row's cells after the key
                            // column are appended to the first row, separated by spaces. For two
                            // 5-cell rows and columnIndex 1, cells 2 to 4 of the second row join
                            // cells 2 to 4 of the first.
                            if (minCellInfoCount == maxCellInfoCount)
                            {
                                for (int j = 1; j < group.Value.Count; j++)
                                {
                                    for (int i = columnIndex + 1; i < group.Value[0].CellInfos.Count; i++)
                                        group.Value[0].CellInfos[i].AddTexts(group.Value[j].CellInfos[i].Texts, " ");
                                }

                                isProblem = false;
                            }
                            else if(columnIndex >1)
                            {
                                // Rows of uneven width are merged only when columnIndex is above 1
                                // and the first row is at least as wide as every later row.
                                if (!(group.Value.First().CellInfos.Count <
                                      group.Value.Skip(1).Max(v => v.CellInfos.Count)))
                                {
                                    var firstRowInfo = group.Value.First();
                                    foreach (var laterRowInfo in group.Value.Skip(1))
                                    {
                                        // Each later row's last three cells are appended, with no
                                        // separator, to the first row's last three cells. For a
                                        // 9-cell first row and a 7-cell later row, cells 6, 5 and
                                        // 4 join cells 8, 7 and 6.
                                        for(int i = 1;i<4; i++) 
                                            firstRowInfo.CellInfos[firstRowInfo.CellInfos.Count - i].AddTexts(laterRowInfo.CellInfos[laterRowInfo.CellInfos.Count - i].Texts, null);
                                    }

                                    isProblem = false;
                                }
                            }
                        }
                        

                        if (isProblem) throw new Exception($"Problem parsowania wersjonowanej listy wartości [err 1] dla klucza [{group.Key}]");
                    }

                    // The first row, now holding any merged text, supplies the three cells after
                    // the key column.
                    rowInfo = group.Value.First();

                    Value.Add(group.Key, new VersionedValue(rowInfo, columnIndex + 1));
                }
            }

        }

        /// <summary>
        /// Finds a cell whose whole text is digits followed by a dot, such as 12. It checks the
        /// cell four from the end, then scans leftward down to minIndexNumber, then scans the last
        /// three cells left to right, and returns null when none match.
        /// </summary>
        private static int? CalculateVersionNumberIdx(RowInfo rowInfo, int minIndexNumber)
        {
            var index = rowInfo.CellInfos.Count - 4;
            if (index >= minIndexNumber && Regex.IsMatch(rowInfo.CellInfos[index].Value, @"^\d+\.$"))
            {
                return index;
            }

            // For a 7-cell row and minIndexNumber 1, the order is cell 3, then 2 and 1, then 4, 5
            // and 6.
            index--;
            while (!((index - minIndexNumber) < 0))
            {
                if (Regex.IsMatch(rowInfo.CellInfos[index].Value, @"^\d+\.$"))
                {
                    return index;
                }

                index--;
            }

            // The last three cells are searched only after everything to their left has failed, so
            // a number cell nearer the key column wins.
            index = rowInfo.CellInfos.Count - 3;
            while (index < rowInfo.CellInfos.Count)
            {
                if (Regex.IsMatch(rowInfo.CellInfos[index].Value, @"^\d+\.$"))
                {
                    return index;
                }

                index++;
            }


            return null;
        }
    }
}
