/*
 * Splits each numbered group at its "Podrubryka 1" row. The rows before it go into InfoItems as a
 * DictionaryOfVersionedValues at column 1. The rows after it are grouped into persons and stored
 * as a list in Items under the same key. Unlike KrsTable_2_1_Info, only this one marker splits a
 * group, and persons must have 3 or 4 items.
 */
using MivoVo.Document.Docx;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Document.Krs.KrsInfoObjects
{
    public class KrsTable_2_2_Info : KrsTableInfoBase
    {
        public Dictionary<string, DictionaryOfVersionedValues> InfoItems { get; }

        /// <summary>
        /// Item 1, List 1 w komisji -> List of Persons
        /// </summary>
        public Dictionary<string, List<DictionaryOfVersionedValues>> Items { get; }

        public KrsTable_2_2_Info(KrsTable krsTable)
            : base(krsTable)
        {
            // Groups are keyed by the all-digit labels in the first column.
            var groups = Helpers.GetNumberWithoutDotGroupsWithListItems(krsTable.RowInfos, 0, completeRows: false);
            InfoItems = new Dictionary<string, DictionaryOfVersionedValues>();
            Items = new Dictionary<string, List<DictionaryOfVersionedValues>>();

            foreach (var group in groups)
            {
                var part1 = new List<RowInfo>();
                // Null until the marker row; a group without one passes null to
                // GetGroupsByCellValueRev.
                List<RowInfo> part2 = null;
                foreach (var r in group.Value)
                {
                    if (r.Value.Contains("Podrubryka 1"))
                    {
                        part2 = new List<RowInfo>();
                    }
                    else
                    {
                        if (part2 == null)
                            part1.Add(r);
                        else
                            part2.Add(r);
                    }
                }

                InfoItems.Add(group.Key, new DictionaryOfVersionedValues(part1, 1));
                // The marker row itself is dropped, so part2 starts with the first row after it.
                var newGroups = Helpers.GetGroupsByCellValueRev(part2, new[] { "1.Nazwisko", "1.Nazwisko / Nazwa lub firma" }, 4);
                var listOfPersons = new List<DictionaryOfVersionedValues>();
                Items.Add(group.Key, listOfPersons);

                var idx = 0;
                foreach (var subGroup in newGroups)
                {
                    // The column is the widest row's cell count minus 4, so rows of 5 cells put
                    // the values in column 1.
                    var headFieldsLength = subGroup.Max(sg => sg.CellInfos.Count);
                    var person = new DictionaryOfVersionedValues(subGroup, headFieldsLength - 4);

                    // A person with any other item count stops parsing with ERR1, which reports
                    // its position within the group.
                    if (new[] { 3, 4 }.Contains(person.Items.Count))
                        listOfPersons.Add(person);
                    else
                        throw new Exception($@"KrsTable row parse problem [ERR1]: idx={idx}, length={person.Items.Count}");
                    idx++;
                }
            }
        }
    }
}
