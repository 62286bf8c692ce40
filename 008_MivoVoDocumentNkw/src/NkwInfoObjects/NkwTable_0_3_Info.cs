/*
 * Reads table 0.3 by grouping its rows from column 0 and keeping only keys 1 and 2. Each is parsed
 * from column 1 as a list of single-row versioned values and stored under a descriptive label.
 */
using System;
using System.Collections.Generic;
using MivoVo.Document.Docx;

namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public class NkwTable_0_3_Info : NkwTableInfoBase
    {
        public Dictionary<string, ListItemValueBase> Items { get; }

        public NkwTable_0_3_Info(NkwTable nkwTable) : base(nkwTable)
        {


            var groups = Helpers.GetNumberGroupsWithListItems(nkwTable.RowInfos, 0, false, true);

            Items = new Dictionary<string, ListItemValueBase>();

            foreach (var group in groups)
            {
                // Keys other than 1 and 2 are ignored; a second group with either key would make
                // Add throw.
                switch (group.Key)
                {
                    case "1":
                        Items.Add("1. Chwila zamknięcia księgi", new ListOfSimpleVersionedValues(group.Value, 1));
                        break;
                    case "2":
                        Items.Add("2. Podstawa zamknięcia księgi", new ListOfSimpleVersionedValues(group.Value, 1));
                        break;
                }
            }

            // Both entries are required, and a missing one aborts construction.
            if(!Items.ContainsKey("1. Chwila zamknięcia księgi")) throw new Exception("Brakująca właściwość [Chwila zamknięcia księgi] w tabeli 0.3 [err 1]");
            if(!Items.ContainsKey("2. Podstawa zamknięcia księgi")) throw new Exception("Brakująca właściwość [Podstawa zamknięcia księgi] w tabeli 0.2 [err 2]");
        }
    }
}
