/*
 * Parses the table into DictionaryOfVersionedValues entries keyed from column 0, with completeRows
 * set to true, unlike the other list tables.
 */
using MivoVo.Document.Docx;

namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public class NkwTable_1_3_Info : NkwTableInfoBase
    {
        public ListOfObjects<DictionaryOfVersionedValues> Items { get; }
        public NkwTable_1_3_Info(NkwTable nkwTable) : base(nkwTable)
        {
            Items = new ListOfObjects<DictionaryOfVersionedValues>(nkwTable.RowInfos, 0, true);
        }
    }
}
