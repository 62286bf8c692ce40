/*
 * Wraps a parsed table and reads all of its rows, from column 0, into a list of
 * DictionaryOfVersionedValues objects.
 */
namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public class NkwTable_2_5_1_Info : NkwTableInfoBase
    {
        public ListOfObjects<DictionaryOfVersionedValues> Items { get; }

        public NkwTable_2_5_1_Info(NkwTable nkwTable) : base(nkwTable)
        {
            this.Items = new ListOfObjects<DictionaryOfVersionedValues>(nkwTable.RowInfos, 0, false);
        }
    }
}
