/*
 * Builds a keyed map of versioned values from a table section's rows. Rows are grouped by labels
 * in column columnIndex, trying numbered labels first and capital-letter labels second, and each
 * group becomes a list of versioned values read one column to the right. Groups whose rows are
 * wider than the first group's rows are split once more. They become nested dictionaries, or
 * entries keyed "parent.sub" (for example "3.A") built from letter or text sub-labels.
 * GetLatestValues and GetItemValues read the finished map.
 */
using System.Collections.Generic;
using System.Linq;
using MivoVo.Document.Docx;

namespace MivoVo.Document.Krs.KrsInfoObjects
{
    public class DictionaryOfVersionedValues:RowInfosValueBase
    {
        public Dictionary<string, ListItemValueBase> Items { get; }

        public DictionaryOfVersionedValues(List<RowInfo> rowInfos, int columnIndex) : base(rowInfos, columnIndex)
        {
            Items = new Dictionary<string, ListItemValueBase>();
            // delta 2 lets the numbering skip one number, so labels 1, 2, 4 still form one
            // sequence; 1, 2, 5 does not.
            var itemRowInfos = Helpers.GetNumberGroupsWithListItems(rowInfos, columnIndex, delta: 2);
            if(itemRowInfos==null || itemRowInfos.Count==0)
                itemRowInfos = Helpers.GetLetterGroupsWithListItems(rowInfos, columnIndex);

            if (itemRowInfos != null && itemRowInfos.Count > 0)
            {
                // The width of the first group's first row is the reference: groups of that width
                // are plain value lists, and wider ones hold sub-labels in the next column.
                var columns = itemRowInfos.First().Value.First().CellInfos.Count;
                foreach (var keyValuePair in itemRowInfos)
                {
                    // The empty key collects rows much narrower than their group, and those rows
                    // are dropped here.
                    if(string.IsNullOrEmpty(keyValuePair.Key))
                        continue;
                    if(keyValuePair.Value.First().CellInfos.Count == columns)
                        Items.Add(keyValuePair.Key, new ListOfVersionedValues(keyValuePair.Value, columnIndex+1));
                    else if (keyValuePair.Value.First().CellInfos.Count > columns)
                    {
                        // If the next column holds numbered labels, the group becomes a list of
                        // nested dictionaries; otherwise letter labels, then any text, are tried,
                        // with values read two columns right of the label.
                        var subItemRowInfos = Helpers.GetNumberGroupsWithListItems(keyValuePair.Value, columnIndex + 1);
                        if(subItemRowInfos!=null && subItemRowInfos.Count > 0)
                        {
                            Items.Add(keyValuePair.Key, new ListOfObjects<DictionaryOfVersionedValues>(keyValuePair.Value, columnIndex+1));
                        }
                        else
                        {
                            subItemRowInfos = Helpers.GetLetterGroupsWithListItems(keyValuePair.Value, columnIndex + 1);
                            if(subItemRowInfos!=null && subItemRowInfos.Count>0)
                            {
                                foreach (var subKeyValuePair in subItemRowInfos)
                                    Items.Add($"{keyValuePair.Key}.{subKeyValuePair.Key}", new ListOfVersionedValues(subKeyValuePair.Value, columnIndex + 2));
                            }
                            else
                            {
                                subItemRowInfos = Helpers.GetTextGroupsWithListItems(keyValuePair.Value, columnIndex + 1);
                                if(subItemRowInfos!=null && subItemRowInfos.Count>0)
                                {
                                    foreach (var subKeyValuePair in subItemRowInfos)
                                        Items.Add($"{keyValuePair.Key}.{subKeyValuePair.Key}", new ListOfVersionedValues(subKeyValuePair.Value, columnIndex + 2));

                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only plain list entries are reported, each by its last element's Wartosc; nested entries
        /// are left out.
        /// </summary>
        public Dictionary<string, string> GetLatestValues()
        {
            var result = new Dictionary<string, string>();
            foreach (var itemKeyValuePair in Items)
            {
                if (itemKeyValuePair.Value is ListOfVersionedValues lvv)
                    result.Add(itemKeyValuePair.Key, lvv.Value.Last().Wartosc);
            }
            return result;
        }

        /// <summary>
        /// Returns null both when the key is absent and when the entry is a nested list rather than
        /// a plain one.
        /// </summary>
        public ListOfVersionedValues GetItemValues(string key)
        {
            if (!Items.ContainsKey(key))
                return null;
            return Items[key] as ListOfVersionedValues;
        }
    }
}
