/*
 * Reads table 1.5 twice. The whole table goes into one DictionaryOfVersionedValues, and group 1 of
 * the column-0 grouping goes into a ListOfVersionedValues parsed from column 1 under the label
 * Obszar.
 */
using System;
using System.Collections.Generic;
using MivoVo.Document.Docx;

namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public class NkwTable_1_5_Info : NkwTableInfoBase
    {
        public DictionaryOfVersionedValues Items { get; }
        public Dictionary<string, ListItemValueBase> Items2 { get; }

        public NkwTable_1_5_Info(NkwTable nkwTable) : base(nkwTable)
        {
            Items = new DictionaryOfVersionedValues(nkwTable.RowInfos, 0);

            var groups = Helpers.GetNumberGroupsWithListItems(nkwTable.RowInfos, 0, false, true);

            Items2 = new Dictionary<string, ListItemValueBase>();

            foreach (var group in groups)
            {
                // Only key 1 is used; other groups are ignored.
                switch (group.Key)
                {
                    case "1":
                        Items2.Add("Obszar", new ListOfVersionedValues(group.Value, 1));
                        break;
                }
            }

            // Construction fails when no group has key 1.
            if(!Items2.ContainsKey("Obszar")) throw new Exception("Brakująca właściwość [Obszar] w tabeli 1.5 [err 1]");

        }
    }
}
