/*
 * Base for objects built from one KrsTable, exposing that table's title and number.
 */
namespace MivoVo.Document.Krs.KrsInfoObjects
{
    public abstract class KrsTableInfoBase
    {
        protected readonly KrsTable KrsTable;

        protected KrsTableInfoBase(KrsTable krsTable)
        {
            KrsTable = krsTable;
        }
        public string TableTitle => KrsTable.Title;
        public string TableNumber => KrsTable.Number;
    }
}
