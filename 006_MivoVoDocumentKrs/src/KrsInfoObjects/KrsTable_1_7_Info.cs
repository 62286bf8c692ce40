/*
 * Wraps a KRS table and exposes its rows as a list of dictionaries of versioned values, built once
 * from the table's row infos.
 */
using MivoVo.Document.Docx;

namespace MivoVo.Document.Krs.KrsInfoObjects
{
    public class KrsTable_1_7_Info : KrsTableInfoBase
    {
        public ListOfObjects<DictionaryOfVersionedValues> Items { get; }
        public KrsTable_1_7_Info(KrsTable krsTable) : base(krsTable)
        {
            Items = new ListOfObjects<DictionaryOfVersionedValues>(krsTable.RowInfos, 0, true, true);
        }

    }
}
