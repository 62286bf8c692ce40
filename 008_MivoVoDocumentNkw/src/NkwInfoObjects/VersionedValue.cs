/*
 * Holds three strings, either read from consecutive cells of a row or given directly, and can copy
 * itself.
 */
using MivoVo.Document.Docx;

namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public class VersionedValue : RowInfoValueBase
    {
        public string IndeksWpisu { get; set; }
        public string IndeksWykreslenia { get; set; }
        public string Wartosc { get; set; }

        /// <summary>
        /// With columnIndex 2, cells 2, 3 and 4 fill IndeksWpisu, IndeksWykreslenia and Wartosc in
        /// that order.
        /// </summary>
        public VersionedValue(RowInfo rowInfo, int columnIndex) : base(rowInfo, columnIndex)
        {
            IndeksWpisu = rowInfo.CellInfos[columnIndex].Value;
            IndeksWykreslenia = rowInfo.CellInfos[columnIndex + 1].Value;
            Wartosc = rowInfo.CellInfos[columnIndex + 2].Value;
        }

        /// <summary>
        /// The base constructor ignores its arguments, so null and 0 are passed.
        /// </summary>
        public VersionedValue(string indeksWpisu, string indeksWykreslenia, string wartosc) : base(null, 0)
        {
            IndeksWpisu = indeksWpisu;
            IndeksWykreslenia = indeksWykreslenia;
            Wartosc = wartosc;
        }

        private VersionedValue() : base(null, 0)
        {
        }

        /// <summary>
        /// Copies the three strings into a new instance created through the private parameterless
        /// constructor.
        /// </summary>
        public VersionedValue Clone()
        {
            return new VersionedValue
            {
                IndeksWpisu = IndeksWpisu,
                IndeksWykreslenia = IndeksWykreslenia,
                Wartosc = Wartosc
            };
        }
    }
}
