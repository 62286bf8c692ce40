/*
 * Turns a numbered list in which each key owns exactly one row into SimpleVersionedValue entries.
 * Each entry is read from the columns to the right of the key column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MivoVo.Common;
using MivoVo.Document.Docx;

namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public class ListOfSimpleVersionedValues : ListItemValueBase
    {
        public Dictionary<string, SimpleVersionedValue> Value { get; }

        public ListOfSimpleVersionedValues(List<RowInfo> rowInfos, int columnNumber)
        {

            var groups = Helpers.GetNumberGroupsWithListItems(rowInfos, columnNumber, false, true);
            // A key with zero rows or several rows aborts the whole parse.
            if (groups.Any(sg => sg.Value.Count != 1))
                throw new Exception($"Problem parsowania wersjonowanej listy wartości [err 1]");


            // With no groups, Value stays null rather than empty.
            if (groups.Count > 0)
            {
                Value = new Dictionary<string, SimpleVersionedValue>();
                foreach (var group in groups)
                {
                    var rowInfo = group.Value.First();

                    Value.Add(group.Key, new SimpleVersionedValue(rowInfo, columnNumber + 1));
                }
            }

        }
    }
}
