/*
 * Splits each numbered group of the table into general rows and person rows. General rows come
 * before a "Podrubryka 1" row or a person-section heading, and they become a
 * DictionaryOfVersionedValues at column 1 in InfoItems. Later rows are grouped into persons and
 * stored as a list in Items under the same key. The marker rows themselves go into neither part.
 */
using MivoVo.Document.Docx;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Document.Krs.KrsInfoObjects
{
    public class KrsTable_2_1_Info : KrsTableInfoBase
    {
        public Dictionary<string, DictionaryOfVersionedValues> InfoItems { get; }

        /// <summary>
        /// Item 1, List 1 w zarządzie -> List of Persons
        /// </summary>
        public Dictionary<string, List<DictionaryOfVersionedValues>> Items { get; }

        public KrsTable_2_1_Info(KrsTable krsTable)
            : base(krsTable)
        {
            #region Metoda 1

            // Groups are keyed by the all-digit labels in the first column, as in table 2.2.
            var mainGroups = Helpers.GetNumberWithoutDotGroupsWithListItems(krsTable.RowInfos, 0, completeRows: false);
            InfoItems = new Dictionary<string, DictionaryOfVersionedValues>();
            Items = new Dictionary<string, List<DictionaryOfVersionedValues>>();

            foreach (var mainGroup in mainGroups)
            {
                var part1 = new List<RowInfo>();
                // Stays null until a marker row is seen; if none appears, null is what gets passed
                // to GetGroupsByCellValueRev.
                List<RowInfo> part2 = null;
                foreach (var r in mainGroup.Value)
                {
                    // Each "Podrubryka 1" row starts a fresh list, while a heading row only opens
                    // one if none exists yet.
                    if (r.Value.Contains("Podrubryka 1"))
                    {
                        part2 = new List<RowInfo>();
                    }
                    else if (r.Value.Contains("Dane osób wchodzących w skład organu") || r.Value.Contains("Dane wspólników reprezentujących spółkę"))
                    {
                        if (part2 == null)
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

                InfoItems.Add(mainGroup.Key, new DictionaryOfVersionedValues(part1, 1));

                var newGroups = Helpers.GetGroupsByCellValueRev(part2, new[] { "1.Nazwisko / Nazwa lub firma", "1.Nazwisko" }, 4);
                var listOfPersons = new List<DictionaryOfVersionedValues>();
                Items.Add(mainGroup.Key, listOfPersons);

                var idx = 0;
                foreach (var subGroup in newGroups)
                {
                    // The value column is the widest row's cell count minus 4; for example, a
                    // person whose longest row has 6 cells is read from column 2.
                    var headFieldsLength = subGroup.Max(sg => sg.CellInfos.Count);
                    var person = new DictionaryOfVersionedValues(subGroup, headFieldsLength - 4);

                    // Only persons with 4 to 7 items are accepted; idx in the message counts
                    // persons within the current group only.
                    if (new[] { 4, 5, 6, 7 }.Contains(person.Items.Count))
                        listOfPersons.Add(person);
                    else
                        throw new Exception($@"KrsTable row parse problem [ERR1]: idx={idx}, length={person.Items.Count}");
                    idx++;
                }
            }

            #endregion
        }
    }
}
