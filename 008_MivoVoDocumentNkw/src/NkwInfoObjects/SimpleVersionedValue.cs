/*
 * Reads two adjacent cells of one row: the cell at columnIndex gives IndeksZmiany and the next
 * cell gives Wartosc. The row therefore needs at least columnIndex + 2 cells.
 */
using MivoVo.Document.Docx;

namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public class SimpleVersionedValue : RowInfoValueBase
    {
        public string IndeksZmiany { get; }
        public string Wartosc { get; }

        public SimpleVersionedValue(RowInfo rowInfo, int columnIndex) : base(rowInfo, columnIndex)
        {
            IndeksZmiany = rowInfo.CellInfos[columnIndex].Value;
            Wartosc = rowInfo.CellInfos[columnIndex + 1].Value;
        }
    }
}
