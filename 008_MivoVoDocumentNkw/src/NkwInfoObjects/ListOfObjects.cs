/*
 * Groups the rows with Helpers.GetNumberGroupsWithListItems from columnIndex and builds one T for
 * each key that is not blank, using reflection. Each T receives its group's rows and columnIndex +
 * 1.
 */
using System;
using System.Collections.Generic;
using MivoVo.Document.Docx;
using MivoVo.Document.Nkw.NkwInfoObjects;

namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public class ListOfObjects<T> : ListItemValueBase
    {
        public Dictionary<string, T> Value { get; }

        public ListOfObjects(List<RowInfo> rowInfos, int columnIndex, bool completeRows = false)
        {
            Value = new Dictionary<string, T>();

            // The last argument is true only when T is DictionaryOfVersionedValues.
            var groups = Helpers.GetNumberGroupsWithListItems(rowInfos, columnIndex, completeRows, true, true, typeof(T) == typeof(DictionaryOfVersionedValues));

            foreach (var group in groups)
            {
                if (string.IsNullOrWhiteSpace(group.Key)) continue;
                // T needs a public constructor that accepts the group's row list and an int, or
                // CreateInstance throws.
                Value.Add(group.Key, (T)Activator.CreateInstance(typeof(T), new object[] { group.Value, columnIndex + 1 }));
            }
        }
    }
}
