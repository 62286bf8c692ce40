/*
 * Reads the whole table, starting at column 0, into a single DictionaryOfVersionedValues.
 */
namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public class NkwTable_4_4_1_Info : NkwTableInfoBase
    {
        public DictionaryOfVersionedValues Items { get; }

        public NkwTable_4_4_1_Info(NkwTable nkwTable) : base(nkwTable)
        {
            Items = new DictionaryOfVersionedValues(nkwTable.RowInfos, 0);
        }
    }
}
