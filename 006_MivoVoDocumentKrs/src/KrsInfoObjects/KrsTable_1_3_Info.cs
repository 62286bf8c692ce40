namespace MivoVo.Document.Krs.KrsInfoObjects
{
    public class KrsTable_1_3_Info : KrsTableInfoBase
    {
        /// <summary>
        //Oznaczenie organu rejestrowego  - Okręg  Województwo i miejsce siedziby   - Data wpisu do rejestru                      - Data ostatniego wpisu    
        //0102-202157013                  42 WROCŁAW-FABRYCZNA DOLNOŚLĄSKIE                       29.10.2002 10:38:28                         11.12.2012 15:00:55
        /// </summary>
        public ListOfObjects<DictionaryOfVersionedValues> Items { get; }

        public KrsTable_1_3_Info(KrsTable krsTable)
            : base(krsTable)
        {
            // Each numbered group becomes one object, with fields read from the column after the
            // numbering.
            Items = new ListOfObjects<DictionaryOfVersionedValues>(krsTable.RowInfos, 0, completeRows: true, skipSubLists: true);
        }
    }
}
