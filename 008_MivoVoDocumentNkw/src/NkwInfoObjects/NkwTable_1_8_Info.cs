/*
 * Construction always throws after the base constructor runs, so no instance can be created.
 */
namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public class NkwTable_1_8_Info : NkwTableInfoBase
    {
        public NkwTable_1_8_Info(NkwTable nkwTable) : base(nkwTable)
        {
            throw new System.Exception("Brak implementacji tabeli 1.8");

        }
    }
}
