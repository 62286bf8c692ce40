/*
 * Wraps every row of the table in one DictionaryOfVersionedValues read from column 0 and exposes
 * it through Items.
 */
namespace MivoVo.Document.Krs.KrsInfoObjects
{
    public class KrsTable_1_2_Info : KrsTableInfoBase
    {
        /// <summary>
        /// Firma podmiotu
        /// Nazwa skrócona 
        /// </summary>
        public DictionaryOfVersionedValues Items { get; }

        public KrsTable_1_2_Info(KrsTable krsTable)
            : base(krsTable)
        {
            Items = new DictionaryOfVersionedValues(krsTable.RowInfos, 0);
        }
    }
}
