/*
 * Parses the whole table into a list keyed from column 0, with each entry built as a
 * DictionaryOfValues.
 */
namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public class NkwTable_1_10_Info : NkwTableInfoBase
    {
        public ListOfObjects<DictionaryOfValues> Items { get; }
        public NkwTable_1_10_Info(NkwTable nkwTable) : base(nkwTable)
        {
            Items = new ListOfObjects<DictionaryOfValues>(nkwTable.RowInfos, 0);
        }
    }
}
