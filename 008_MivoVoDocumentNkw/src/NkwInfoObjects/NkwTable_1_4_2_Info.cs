/*
 * Parses the table's rows once, at construction, into Items: a ListOfObjects of
 * DictionaryOfVersionedValues built with arguments 0 and true.
 */
using MivoVo.Document.Nkw.NkwInfoObjects;

namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public class NkwTable_1_4_2_Info : NkwTableInfoBase
    {
        public ListOfObjects<DictionaryOfVersionedValues> Items { get; }

        public NkwTable_1_4_2_Info(NkwTable nkwTable) : base(nkwTable)
        {
            Items = new ListOfObjects<DictionaryOfVersionedValues>(nkwTable.RowInfos, 0, true);
        }
    }
}
