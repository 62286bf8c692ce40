/*
 * Groups the rows by their number in column 0 and reads each group as a
 * DictionaryOfVersionedValues at column 1, cutting sub-lists.
 */
namespace MivoVo.Document.Krs.KrsInfoObjects
{
    public class KrsTable_5_1_Info : KrsTableInfoBase
    {
        public ListOfObjects<DictionaryOfVersionedValues> Items { get; }

        public KrsTable_5_1_Info(KrsTable krsTable)
            : base(krsTable)
        {
            Items = new ListOfObjects<DictionaryOfVersionedValues>(krsTable.RowInfos, 0, completeRows: true, skipSubLists: true);
        }
    }
}
