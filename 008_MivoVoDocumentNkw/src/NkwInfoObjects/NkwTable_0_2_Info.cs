/*
 * Parses table 0.2 into Items keyed by numbered labels. Rows are grouped by leading number: groups
 * 1 and 4 become ListOfSimpleVersionedValues, groups 2 and 3 must each be a single row and become
 * a StringValue, and any other group is skipped. After the loop all four entries must exist or the
 * constructor throws, so a built instance always holds exactly these four keys.
 */
using MivoVo.Document.Docx;
using MivoVo.Document.Nkw.NkwInfoObjects;
using System;
using System.Collections.Generic;

namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public class NkwTable_0_2_Info : NkwTableInfoBase
    {
        public Dictionary<string, ListItemValueBase> Items { get; }

        public NkwTable_0_2_Info(NkwTable nkwTable) : base(nkwTable)
        {
            // Uses the same grouping helper as table 0.1 but with different flag arguments; the
            // resulting group keys are still the bare numbers switched on below.
            Dictionary<string, List<RowInfo>> groups = Helpers.GetNumberGroupsWithListItems(nkwTable.RowInfos, 0, false, true, true, true, true);

            Items = new Dictionary<string, ListItemValueBase>();

            foreach (KeyValuePair<string, List<RowInfo>> group in groups)
            {
                switch (group.Key)
                {
                    case "1":
                        Items.Add("1. Stan w czasie założenia", new ListOfSimpleVersionedValues(group.Value, 1));
                        break;
                    case "2":
                        if (!(group.Value.Count == 1))
                            throw new Exception("Problem parsowania Chwili zapisania księgi w tabeli 0.2 [err 1]");
                        // Unlike table 0.1, the row's cell count is not checked here, and
                        // StringValue receives 2 rather than 1.
                        Items.Add("2. Chwila zapisania księgi", new StringValue(group.Value[0], 2));
                        break;
                    case "3":
                        if (!(group.Value.Count == 1))
                            throw new Exception("Problem parsowania Chwili ujawnienia księgi w tabeli 0.2 [err 2]");
                        Items.Add("3. Chwila ujawnienia księgi", new StringValue(group.Value[0], 2));
                        break;
                    case "4":
                        Items.Add("4. Data założenia dotychczasowej księgi wieczystej", new ListOfSimpleVersionedValues(group.Value, 1));
                        break;
                    default:
                        break;
                }                
            }

            // Each missing entry raises its own error, err 1 to err 4, naming the missing
            // property.
            if (!Items.ContainsKey("1. Stan w czasie założenia"))
                throw new Exception("Brakująca właściwość [Stan w czasie założenia] w tabeli 0.2 [err 1]");
            if (!Items.ContainsKey("2. Chwila zapisania księgi"))
                throw new Exception("Brakująca właściwość [Chwila zapisania księgi] w tabeli 0.2 [err 2]");
            if (!Items.ContainsKey("3. Chwila ujawnienia księgi"))
                throw new Exception("Brakująca właściwość [Chwila ujawnienia księgi] w tabeli 0.2 [err 3]");
            if (!Items.ContainsKey("4. Data założenia dotychczasowej księgi wieczystej"))
                throw new Exception("Brakująca właściwość [Data założenia dotychczasowej księgi wieczystej] w tabeli 0.2 [err 4]");
        }
    }
}
