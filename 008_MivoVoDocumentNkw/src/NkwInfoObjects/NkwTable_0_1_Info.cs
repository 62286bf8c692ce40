/*
 * Parses table 0.1 into Items keyed by numbered labels. Rows are grouped by their leading number.
 * Group 1 must be one row of exactly two cells and becomes a StringValue, group 2 becomes a
 * ListOfObjects of DictionaryOfValues, group 3 becomes a ListOfSimpleVersionedValues, and other
 * groups are ignored. All three entries are required, otherwise the constructor throws.
 */
using MivoVo.Document.Docx;
using MivoVo.Document.Nkw.NkwInfoObjects;
using System;
using System.Collections.Generic;

namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public class NkwTable_0_1_Info : NkwTableInfoBase
    {
        public Dictionary<string, ListItemValueBase> Items { get; }

        public NkwTable_0_1_Info(NkwTable nkwTable) : base(nkwTable)
        {
            Dictionary<string, List<RowInfo>> groups = Helpers.GetNumberGroupsWithListItems(nkwTable.RowInfos, 0, false, true, false, false, true);

            Items = new Dictionary<string, ListItemValueBase>();

            foreach (KeyValuePair<string, List<RowInfo>> group in groups)
            {
                // Group keys are bare numbers, while Items keys add the label; for example, group
                // "2" is stored under "2. Oznaczenie wydziału".
                switch (group.Key)
                {
                    case "1":
                        if (!(group.Value.Count == 1))
                            throw new Exception("Problem parsowania Numeru księgi w tabeli 0.1 [err 1]");
                        if (!(group.Value[0].CellInfos.Count == 2))
                            throw new Exception("Problem parsowania Numeru księgi w tabeli 0.1 [err 2]");

                        Items.Add("1. Numer księgi", new StringValue(group.Value[0], 1));
                        break;
                    case "2":
                        Items.Add("2. Oznaczenie wydziału", new ListOfObjects<DictionaryOfValues>(group.Value, 1, false));
                        break;
                    case "3":
                        Items.Add("3. Typ księgi", new ListOfSimpleVersionedValues(group.Value, 1));
                        break;
                    default:
                        break;
                }
            }

            // Presence is checked after the loop, so groups may arrive in any order, but a missing
            // one fails the whole table.
            if (!Items.ContainsKey("1. Numer księgi"))
                throw new Exception("Brakująca właściwość [Numer księgi] w tabeli 0.1 [err 1]");
            if (!Items.ContainsKey("2. Oznaczenie wydziału"))
                throw new Exception("Brakująca właściwość [Oznaczenie wydziału] w tabeli 0.1 [err 3]");
            if (!Items.ContainsKey("3. Typ księgi"))
                throw new Exception("Brakująca właściwość [Typ księgi] w tabeli 0.1 [err 3]");
        }
    }
}
