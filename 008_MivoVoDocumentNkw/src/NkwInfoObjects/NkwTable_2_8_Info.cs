/*
 * Keeps only what the base constructor takes from the table and parses no items.
 */
namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public class NkwTable_2_8_Info : NkwTableInfoBase
    {

        public NkwTable_2_8_Info(NkwTable nkwTable) : base(nkwTable)
        {
        }
    }
}
