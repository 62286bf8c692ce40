/*
 * Wraps all of the table's rows in one DictionaryOfVersionedValues read from column 0.
 */
using System.Collections.Generic;

namespace MivoVo.Document.Krs.KrsInfoObjects
{
    public class KrsTable_6_2_Info : KrsTableInfoBase
    {
        public DictionaryOfVersionedValues Items { get; }

        private Dictionary<string, string> _latestValues = null;

        public KrsTable_6_2_Info(KrsTable krsTable)
            : base(krsTable)
        {
            Items = new DictionaryOfVersionedValues(krsTable.RowInfos, 0);
        }
    }
}
