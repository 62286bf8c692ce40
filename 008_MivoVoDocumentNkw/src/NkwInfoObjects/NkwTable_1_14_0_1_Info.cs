/*
 * Keeps only what the base constructor takes from the table and parses no items.
 */
namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public class NkwTable_1_14_0_1_Info : NkwTableInfoBase
    {

        public NkwTable_1_14_0_1_Info(NkwTable nkwTable) : base(nkwTable)
        {
        }
    }
}
