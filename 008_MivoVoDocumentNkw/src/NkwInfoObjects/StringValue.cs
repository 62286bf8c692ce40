/*
 * Holds the text of the single cell at columnIndex, so the row needs more than columnIndex cells.
 */
using MivoVo.Document.Docx;

namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public class StringValue : RowInfoValueBase
    {
        public string Wartosc { get; }

        public StringValue(RowInfo rowInfo, int columnIndex) : base(rowInfo, columnIndex)
        {
            Wartosc = rowInfo.CellInfos[columnIndex].Value;
        }
    }
}
