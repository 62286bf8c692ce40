/*
 * Reads the whole table, starting at column 0, into one DictionaryOfVersionedValues exposed as
 * Items.
 */
using MivoVo.Document.Docx;

namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public class NkwTable_1_6_Info : NkwTableInfoBase
    {
        public DictionaryOfVersionedValues Items { get; }

        public NkwTable_1_6_Info(NkwTable nkwTable) : base(nkwTable)
        {
            Items = new DictionaryOfVersionedValues(nkwTable.RowInfos, 0);
        }
    }
}
