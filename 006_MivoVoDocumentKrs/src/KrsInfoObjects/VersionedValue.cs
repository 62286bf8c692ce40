/*
 * Holds one versioned value as three strings, read from three adjacent cells of a row or passed in
 * directly, and can copy itself.
 */
using MivoVo.Document.Docx;

namespace MivoVo.Document.Krs.KrsInfoObjects
{
    public class VersionedValue : RowInfoValueBase
    {
        public string IndeksWpisu { get; set; }
        public string IndeksWykreslenia { get; set; }
        public string Wartosc { get; set; }

        public VersionedValue(RowInfo rowInfo, int columnIndex) : base(rowInfo, columnIndex)
        {
            // Reads cells columnIndex to columnIndex+2 in order, so the row needs at least
            // columnIndex+3 cells. For example, column 3 takes IndeksWpisu from cell 3,
            // IndeksWykreslenia from 4 and Wartosc from 5.
            IndeksWpisu = rowInfo.CellInfos[columnIndex].Value;
            IndeksWykreslenia = rowInfo.CellInfos[columnIndex + 1].Value;
            Wartosc = rowInfo.CellInfos[columnIndex + 2].Value;
        }

        public VersionedValue(string indeksWpisu, string indeksWykreslenia, string wartosc)
            : base(null, 0)
        {
            IndeksWpisu = indeksWpisu;
            IndeksWykreslenia = indeksWykreslenia;
            Wartosc = wartosc;
        }

        private VersionedValue()
            : base(null, 0)
        {

        }

        /// <summary>
        /// Returns a new instance holding the same three strings, created through the private
        /// parameterless constructor.
        /// </summary>
        public VersionedValue Clone()
        {
            return new VersionedValue()
            {
                IndeksWpisu = IndeksWpisu,
                IndeksWykreslenia = IndeksWykreslenia,
                Wartosc = Wartosc
            };
        }
    }
}
