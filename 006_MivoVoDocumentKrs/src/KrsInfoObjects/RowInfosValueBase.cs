/*
 * Base for values spanning several rows; its constructor keeps neither the row list nor the column
 * index.
 */
using MivoVo.Document.Docx;
using System.Collections.Generic;

namespace MivoVo.Document.Krs.KrsInfoObjects
{
    public class RowInfosValueBase : ListItemValueBase
    {

        public RowInfosValueBase(List<RowInfo> rowInfos, int columnIndex)
        {

        }
    }
}
