/*
 * Stores nothing beyond what the base constructor keeps and reads no items.
 */
using MivoVo.Document.Docx;

namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public class NkwTable_1_9_Info : NkwTableInfoBase
    {

        public NkwTable_1_9_Info(NkwTable nkwTable) : base(nkwTable)
        {

        }
    }
}
