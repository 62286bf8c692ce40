/*
 * Two base types whose constructors ignore their arguments. Derived values pass a row or a row
 * list and a column index through them, and null is accepted.
 */
using System.Collections.Generic;
using MivoVo.Document.Docx;

namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public class RowInfoValueBase : ListItemValueBase
    {
        public RowInfoValueBase(RowInfo rowInfo, int columnIndex)
        {

        }
    }

    public class RowInfosValueBase : ListItemValueBase
    {
        public RowInfosValueBase(List<RowInfo> rowInfos, int columnIndex)
        {

        }
    }
}
