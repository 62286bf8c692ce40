/*
 * Reads each numbered group of the table twice. Into InfoItems, its column-1 subgroups become
 * ListOfVersionedValues at column 2. Into Items, the whole group becomes a ListOfObjects that
 * keeps its sub-lists. Groups with a blank key are skipped in both.
 */
using MivoVo.Document.Docx;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Document.Krs.KrsInfoObjects
{
    public class KrsTable_6_1_Info : KrsTableInfoBase
    {
        /// <summary>
        /// Sposób reprezentacji: "Spółkę reprezentuje jednoosobowo Prezes Zarządu." -> osoba
        ///                        Spółkę reprezentuje każdy z członków Zarządu samodzielnie. -> inne osoby
        /// </summary>
        public Dictionary<string, Dictionary<string, ListOfVersionedValues>> InfoItems { get; }

        /// <summary>
        /// Prezes Zarządu -> lista osób
        /// </summary>
        public Dictionary<string, ListOfObjects<DictionaryOfVersionedValues>> Items { get; }

        public KrsTable_6_1_Info(KrsTable krsTable)
            : base(krsTable)
        {
            var mainGroups = Helpers.GetNumberWithoutDotGroupsWithListItems(krsTable.RowInfos, 0, completeRows: false);
            Items = new Dictionary<string, ListOfObjects<DictionaryOfVersionedValues>>();
            InfoItems = new Dictionary<string, Dictionary<string, ListOfVersionedValues>>();

            foreach (var mainGroup in mainGroups)
            {
                if (string.IsNullOrWhiteSpace(mainGroup.Key))
                    continue;

                var subGroups = Helpers.GetNumberGroupsWithListItems(mainGroup.Value, 1, completeRows: false);
                var values = new Dictionary<string, ListOfVersionedValues>();
                // InfoItems gets an entry even when a group yields no subgroups.
                InfoItems.Add(mainGroup.Key, values);

                foreach (var subGroup in subGroups)
                    values.Add(subGroup.Key, new ListOfVersionedValues(GetProperRowInfos(subGroup.Value), 2));

                Items.Add(mainGroup.Key, new ListOfObjects<DictionaryOfVersionedValues>(mainGroup.Value, 1, completeRows: true, skipSubLists: false));
            }
        }

        private List<RowInfo> GetProperRowInfos(List<RowInfo> rowInfos)
        {
            var returnValue = new List<RowInfo>();

            foreach (var rowInfo in rowInfos)
            {
                // Matches are case-sensitive substrings, and the first matching row and all rows
                // after it are dropped.
                if (rowInfo.Value.Contains("wprow.") || rowInfo.Value.Contains("wykr.") || rowInfo.Value.Contains("Podrubryka") || rowInfo.Value.Contains("Dane osób"))
                    return returnValue;

                returnValue.Add(rowInfo);
            }
            
            return returnValue;
        }
    }
}
