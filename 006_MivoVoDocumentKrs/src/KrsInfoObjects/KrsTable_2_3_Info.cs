namespace MivoVo.Document.Krs.KrsInfoObjects
{
    public class KrsTable_2_3_Info : KrsTableInfoBase
    {
        /// <summary>
        /// Prawo wykonywania praw związanych z akcjami imiennymi uprzywilejowanymi co do dywidendy (art. 334 § 2 KSH):
        /// </summary>
        public ListOfObjects<DictionaryOfVersionedValues> Items { get; }

        public KrsTable_2_3_Info(KrsTable krsTable)
            : base(krsTable)
        {
            // Subsections are kept, so nested lists stay within each numbered object.
            Items = new ListOfObjects<DictionaryOfVersionedValues>(krsTable.RowInfos, 0, completeRows: true, skipSubLists: false);
        }
    }
}
