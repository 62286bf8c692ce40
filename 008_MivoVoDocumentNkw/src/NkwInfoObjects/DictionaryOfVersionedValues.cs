/*
 * Builds a string-keyed set of versioned values from table rows whose key column is columnIndex.
 * Rows are grouped by a number-grouping helper, with a letter-grouping helper as fallback, and
 * each group's key is widened to its trimmed cell text. A group whose first row matches the
 * reference cell count becomes a ListOfVersionedValues. Wider groups are split again into a nested
 * ListOfObjects or into composite keys, and narrower or empty-keyed groups add nothing.
 * GetLatestValues reads the last version of each flat item.
 */
using MivoVo.Document.Docx;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public class DictionaryOfVersionedValues : RowInfosValueBase
    {
        /// <summary>
        /// Entries go in through Dictionary.Add, so two groups that end up with the same key throw
        /// ArgumentException instead of overwriting.
        /// </summary>
        public Dictionary<string, ListItemValueBase> Items { get; }

        public DictionaryOfVersionedValues(List<RowInfo> rowInfos, int columnIndex) : base(rowInfos, columnIndex)
        {
            this.Items = new Dictionary<string, ListItemValueBase>();

            // Number grouping is tried first, and the letter grouping below runs only when it
            // yields null or no groups.
            Dictionary<string, List<RowInfo>> groups = Helpers.GetNumberGroupsWithListItems(
                rowInfos, columnIndex, false, true, true, true, true);

            if (groups == null || groups.Count == 0)
            {
                groups = Helpers.GetLetterGroupsWithListItems(rowInfos, columnIndex, false);
            }

            if (groups != null && groups.Count != 0)
            {
                // The first group's first row sets the reference cell count. Equal means a flat
                // list and greater means a further key level.
                int referenceColumnsCount = groups.First().Value.First().CellInfos.Count;

                foreach (KeyValuePair<string, List<RowInfo>> group in groups)
                {
                    // A key is widened when the cell text starts with it, e.g. key "2" with cell
                    // "2.1 abc " becomes "2.1 abc". Text with leading whitespace fails StartsWith
                    // and keeps the bare key.
                    string key = group.Key;

                    if (group.Value.Count > 0)
                    {
                        RowInfo firstRowInGroup = group.Value.First();
                        if (firstRowInGroup.CellInfos.Count > columnIndex)
                        {
                            string cellText = firstRowInGroup.CellInfos[columnIndex].Value;
                            if (cellText != null && cellText.StartsWith(key))
                                key = cellText.Trim();
                        }
                    }

                    // The test uses the original group key, not the widened one.
                    if (String.IsNullOrEmpty(group.Key))
                    {
                    }
                    else if (group.Value.First().CellInfos.Count == referenceColumnsCount)
                    {
                        // Records that the key equals the first row's trimmed text, with that
                        // row's current cell count.
                        bool fixKey = false;
                        int groupRow0ColumnsCount = -1;

                        if (group.Value.Count > 0)
                        {
                            RowInfo firstRowInGroup = group.Value.First();
                            if (firstRowInGroup.CellInfos.Count > columnIndex)
                            {
                                string cellText = firstRowInGroup.CellInfos[columnIndex].Value;
                                if (cellText != null && cellText.StartsWith(key) && key.Equals(cellText.Trim()))
                                {
                                    fixKey = true;
                                    groupRow0ColumnsCount = firstRowInGroup.CellInfos.Count;
                                }
                            }
                        }

                        ListOfVersionedValues value = new ListOfVersionedValues(group.Value, columnIndex + 1);
                        // The key is re-read from the trimmed cell at columnIndex only if the
                        // first row's cell count changed while the ListOfVersionedValues was
                        // built.
                        if (fixKey && groupRow0ColumnsCount != group.Value.First().CellInfos.Count)
                            key = group.Value.First().CellInfos[columnIndex].Value.Trim();
                        this.Items.Add(key, value);
                    }
                    else if (group.Value.First().CellInfos.Count > referenceColumnsCount)
                    {
                        Dictionary<string, List<RowInfo>> subGroups = Helpers.GetNumberGroupsWithListItems(
                        group.Value, columnIndex + 1, false, true, true, true, true);

                        // When number subgroups exist, the whole group nests as a ListOfObjects
                        // from columnIndex + 1; subGroups serves only as the test.
                        if (subGroups != null && subGroups.Count > 0)
                        {
                            this.Items.Add(key,
                                new ListOfObjects<DictionaryOfVersionedValues>(group.Value, columnIndex + 1, false));
                        }
                        else
                        {
                            // Letter subgroups are flattened under "key subKey", e.g. "3" and "a)"
                            // give "3 a)", with values two columns past the key.
                            subGroups = Helpers.GetLetterGroupsWithListItems(group.Value, columnIndex + 1, false);

                            if (subGroups != null && subGroups.Count > 0)
                            {
                                foreach (KeyValuePair<string, List<RowInfo>> subGroup in subGroups)
                                {
                                    string subKey = subGroup.Key;

                                    if (subGroup.Value.Count > 0)
                                    {
                                        RowInfo firstRowInGroup = subGroup.Value.First();
                                        if (firstRowInGroup.CellInfos.Count > columnIndex + 1)
                                        {
                                            string cellText = firstRowInGroup.CellInfos[columnIndex + 1].Value;
                                            if (cellText != null && cellText.StartsWith(subKey))
                                                subKey = cellText.Trim();
                                        }
                                    }

                                    this.Items.Add(
                                        $"{key} {subKey}",
                                        new ListOfVersionedValues(subGroup.Value, columnIndex + 2));
                                }
                            }
                            else
                            {
                                // Text subgroups are joined with a dot, e.g. "3" and "b" give
                                // "3.b". If this is also empty, the group adds nothing.
                                subGroups = Helpers.GetTextGroupsWithListItems(group.Value, columnIndex + 1, false);

                                if (subGroups != null && subGroups.Count > 0)
                                {
                                    foreach (KeyValuePair<string, List<RowInfo>> subGroup in subGroups)
                                    {
                                        string subKey = subGroup.Key;

                                        if (subGroup.Value.Count > 0)
                                        {
                                            RowInfo firstRowInGroup = subGroup.Value.First();
                                            if (firstRowInGroup.CellInfos.Count > columnIndex + 1)
                                            {
                                                string cellText = firstRowInGroup.CellInfos[columnIndex + 1].Value;
                                                if (cellText != null && cellText.StartsWith(subKey))
                                                    subKey = cellText.Trim();
                                            }
                                        }

                                        this.Items.Add(
                                            $"{key}.{subKey}", 
                                            new ListOfVersionedValues(subGroup.Value, columnIndex + 2));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps only ListOfVersionedValues items with a non-null Value and takes the Wartosc of
        /// their last entry. Nested ListOfObjects items are skipped.
        /// </summary>
        public Dictionary<string, string> GetLatestValues()
        {
            Dictionary<string, string> latestValues = new Dictionary<string, string>();

            foreach (KeyValuePair<string, ListItemValueBase> item in this.Items)
            {
                ListOfVersionedValues itemLOV = item.Value as ListOfVersionedValues;
                if (itemLOV != null && itemLOV.Value != null)
                    latestValues.Add(item.Key, itemLOV.Value.Last().Value.Wartosc);
            }

            return latestValues;
        }
    }
}
