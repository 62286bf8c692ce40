/*
 * Base for values read from one row; its constructor keeps neither argument.
 */
using MivoVo.Document.Docx;

namespace MivoVo.Document.Krs.KrsInfoObjects
{
    public class RowInfoValueBase : ListItemValueBase
    {
        public RowInfoValueBase(RowInfo rowInfo, int columnIndex)
        {

        }
    }
}
