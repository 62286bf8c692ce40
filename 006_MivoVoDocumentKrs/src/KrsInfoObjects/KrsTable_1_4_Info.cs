/*
 * Builds a two-level map of versioned values. Outer groups come from column 0 and are keyed by the
 * first cell of their first row. Inner groups come from column 1, and each holds one
 * VersionedValue read from column 2.
 */
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Document.Krs.KrsInfoObjects
{
    public class KrsTable_1_4_Info : KrsTableInfoBase
    {
        /// <summary>
        /// 7.59Z–11.10.Z–pozostała wielkość wielkość sprzedaży
        /// </summary>
        public Dictionary<string, Dictionary<string, VersionedValue>> Items { get; }

        public KrsTable_1_4_Info(KrsTable krsTable)
            : base(krsTable)
        {
            var groups = Helpers.GetNumberGroupsWithListItems(krsTable.RowInfos, 0, completeRows: false);
            Items = new Dictionary<string, Dictionary<string, VersionedValue>>();

            foreach (var group in groups)
            {
                var subgroups = Helpers.GetNumberWithoutDotGroupsWithListItems(group.Value, 1, completeRows: false);

                // A group with no inner groups throws, so every stored group has at least one
                // value.
                if (subgroups.Count < 1)
                    throw new System.Exception($@"Brak listy wartości dla klucza 1 w tabeli 3.1 [err 2]");

                var values = new Dictionary<string, VersionedValue>();

                foreach (var subgroup in subgroups)
                {
                    var firstRow = subgroup.Value.First();

                    // Continuation rows are folded into the first row's last cell, joined by a
                    // space, so three rows yield one value.
                    for (int i = 1; i < subgroup.Value.Count; i++)
                        firstRow.CellInfos.Last().AddTexts(subgroup.Value[i].CellInfos.Last().Texts, " ");

                    values.Add(subgroup.Key, new VersionedValue(firstRow, 2));
                }


                if (values.Count > 0)
                {
                    var name = group.Value.First().CellInfos.First().Value;
                    // Two groups whose first cells hold the same text make Add throw.
                    Items.Add(name, values);
                }
            }
        }
    }
}
