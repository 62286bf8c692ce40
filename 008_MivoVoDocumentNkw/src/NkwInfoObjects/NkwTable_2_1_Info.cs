/*
 * Parses the table into DictionaryOfValues entries keyed from column 0. Any parsing failure is
 * logged at debug level and leaves Items null.
 */
namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public class NkwTable_2_1_Info : NkwTableInfoBase
    {
        public ListOfObjects<DictionaryOfValues> Items { get; }

        public NkwTable_2_1_Info(NkwTable nkwTable) : base(nkwTable)
        {
            try
            {
                Items = new ListOfObjects<DictionaryOfValues>(nkwTable.RowInfos, 0);
            }
            catch (System.Exception e)
            {
                log.Debug(e.Message, e);
            }
        }

        /// <summary>
        /// One logger per class, named after the declaring type found by reflection.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
