/*
 * Maps each column-0 group, named by the first cell of its first row, to its column-1 subgroups.
 * Each subgroup becomes one VersionedValue read from column 2.
 */
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Document.Krs.KrsInfoObjects
{
    public class KrsTable_3_1_Info : KrsTableInfoBase
    {
        /// <summary>
        /// 7.59Z–11.10.Z–pozostała wielkość wielkość sprzedaży
        /// </summary>
        public Dictionary<string, Dictionary<string, VersionedValue>> Items { get; }

        public KrsTable_3_1_Info(KrsTable krsTable)
            : base(krsTable)
        {
            var groups = Helpers.GetNumberGroupsWithListItems(krsTable.RowInfos, 0, completeRows: false);
            Items = new Dictionary<string, Dictionary<string, VersionedValue>>();

            foreach (var group in groups)
            {
                var subgroups = Helpers.GetNumberWithoutDotGroupsWithListItems(group.Value, 1, completeRows: false);

                // Every stored group therefore has at least one value; a group without subgroups
                // aborts the whole table.
                if (subgroups.Count < 1)
                    throw new System.Exception($@"Brak listy wartości dla klucza 1 w tabeli 3.1 [err 2]");

                var values = new Dictionary<string, VersionedValue>();

                foreach (var subgroup in subgroups)
                {
                    var firstRow = subgroup.Value.First();

                    // Rows after the first add their last-cell text to the first row's last cell
                    // with a space, so a multi-row subgroup becomes a single value.
                    for (int i = 1; i < subgroup.Value.Count; i++)
                        firstRow.CellInfos.Last().AddTexts(subgroup.Value[i].CellInfos.Last().Texts, " ");

                    values.Add(subgroup.Key, new VersionedValue(firstRow, 2));
                }


                if (values.Count > 0)
                {
                    var name = group.Value.First().CellInfos.First().Value;
                    // Add throws if two groups carry the same name.
                    Items.Add(name, values);
                }
            }
        }
    }
}
