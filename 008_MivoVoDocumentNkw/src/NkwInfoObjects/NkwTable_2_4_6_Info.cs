/*
 * Parses the whole table into a list keyed from column 0, with each entry built as a
 * DictionaryOfVersionedValues.
 */
namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public class NkwTable_2_4_6_Info : NkwTableInfoBase
    {
        public ListOfObjects<DictionaryOfVersionedValues> Items { get; }
        
        public NkwTable_2_4_6_Info(NkwTable nkwTable) : base(nkwTable)
        {

            Items = new ListOfObjects<DictionaryOfVersionedValues>(nkwTable.RowInfos, 0);
        }
    }
}
