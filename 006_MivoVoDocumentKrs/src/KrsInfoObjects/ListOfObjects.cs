/*
 * Groups rows by number and turns each group into a T keyed by that number. When T is
 * DictionaryOfVersionedValues, a row that closes one group but belongs to the next is moved first.
 * After that, sub-lists are optionally cut and blank-keyed groups are dropped.
 */
using MivoVo.Document.Docx;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Document.Krs.KrsInfoObjects
{
    public class ListOfObjects<T> : ListItemValueBase
    {
        public Dictionary<string, T> Value { get; }

        public ListOfObjects(List<RowInfo> rowInfos, int columnIndex, bool completeRows = false, bool skipSubLists = false)
        {
            Value = new Dictionary<string, T>();
            // The seventh argument is true only when T is DictionaryOfVersionedValues, the same
            // case that triggers the row fix below.
            var groups = Helpers.GetNumberWithoutDotGroupsWithListItems(rowInfos, columnIndex, completeRows, true, 1, true, typeof(T) == typeof(DictionaryOfVersionedValues), true);

            if (typeof(T) == typeof(DictionaryOfVersionedValues))
            {
                FixLocationOfFirstRowInfoInSubGroups(groups, columnIndex + 1);
            }

            foreach (var group in groups)
            {
                var value = group.Value;

                if (skipSubLists)
                {
                    // Everything from the first "Podrubryka 1" row onward is left out of the
                    // group.
                    int idxSubList = value.FindIndex(r => r.Value.Contains("Podrubryka 1"));
                    if (idxSubList > -1)
                        value = value.Take(idxSubList).ToList();
                }

                // Other keys need T to have a public constructor taking a List<RowInfo> and an
                // int, which receives the next column; otherwise Activator throws
                // MissingMethodException.
                if (string.IsNullOrWhiteSpace(group.Key)) // ok
                {
                }
                else Value.Add(group.Key, (T)Activator.CreateInstance(typeof(T), value, columnIndex + 1));
            }
        }

        // Naprawa położenia pierwszego wiersza w podgrupach
        private void FixLocationOfFirstRowInfoInSubGroups(Dictionary<string, List<RowInfo>> groups, int matchIndex)
        {
            if (groups == null)
                return;

            KeyValuePair<string, List<RowInfo>>? prevGroup = null;

            foreach (var currGroup in groups)
            {
                if (prevGroup != null)
                {
                    var prevGroupFirstRow = prevGroup.Value.Value.First();
                    var prevGroupLastRow = prevGroup.Value.Value.Last();
                    var currGroupFirstRow = currGroup.Value.First();

                    // Nothing moves when any of the three rows lacks a cell at matchIndex.
                    if (prevGroupFirstRow.CellInfos.Count > matchIndex)
                    {
                        if (prevGroupLastRow.CellInfos.Count > matchIndex)
                        {
                            if (currGroupFirstRow.CellInfos.Count > matchIndex)
                            {
                                if (!prevGroupFirstRow.CellInfos[matchIndex].Value.Equals(currGroupFirstRow.CellInfos[matchIndex].Value))
                                {
                                    // For example, at matchIndex 1 a previous group reading "A",
                                    // "x", "A" followed by a group starting "B" loses its last "A"
                                    // row. That row is moved to the front of the next group.
                                    if (prevGroup.Value.Value.Count > 1 && prevGroupLastRow.CellInfos[matchIndex].Value.Equals(prevGroupFirstRow.CellInfos[matchIndex].Value))
                                    {
                                        // Reversing, adding and reversing back inserts the row at
                                        // the front of the list.
                                        currGroup.Value.Reverse();
                                        currGroup.Value.Add(prevGroupLastRow);
                                        currGroup.Value.Reverse();
                                        prevGroup.Value.Value.Remove(prevGroupLastRow);
                                    }
                                }
                            }
                        }
                    }
                }

                prevGroup = currGroup;
            }
        }
    }
}
