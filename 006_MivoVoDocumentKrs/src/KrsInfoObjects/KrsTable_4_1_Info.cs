/*
 * Reads the table as numbered objects, each a DictionaryOfVersionedValues from column 1, dropping
 * rows from any "Podrubryka 1" row onward.
 */
namespace MivoVo.Document.Krs.KrsInfoObjects
{
    public class KrsTable_4_1_Info : KrsTableInfoBase
    {
        /// <summary>
        /// Wpisy podmiotu w rejestrze
        /// </summary>
        public ListOfObjects<DictionaryOfVersionedValues> Items { get; }

        public KrsTable_4_1_Info(KrsTable krsTable)
            : base(krsTable)
        {
            Items = new ListOfObjects<DictionaryOfVersionedValues>(krsTable.RowInfos, 0, completeRows: true, skipSubLists: true);
        }
    }
}
