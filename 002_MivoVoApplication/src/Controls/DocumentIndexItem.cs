/*
 * Wraps the date and index of either an Nkw or a Krs document item in one type, so that both kinds
 * of item can be listed and displayed the same way.
 */
using MivoVo.Common.Models.Krs;
using MivoVo.Common.Models.Nkw;

namespace MivoVo.Application.Controls
{
    internal sealed class DocumentIndexItem
    {
        #region Properties

        public string Date { get; }
        public int Index { get; }

        #endregion

        #region Constructor

        public DocumentIndexItem(NkwDocumentItem nkwDocumentItem)
        {
            Date = nkwDocumentItem.Date;
            Index = nkwDocumentItem.Index;
        }

        public DocumentIndexItem(KrsDocumentItem krsDocumentItem)
        {
            Date = krsDocumentItem.Date;
            Index = krsDocumentItem.Index;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Shows the index followed by the date in parentheses, with "?" for a null or blank date;
        /// for example, index 3 with no date gives "3 (?)".
        /// </summary>
        public override string ToString()
        {
            return $"{Index} ({(string.IsNullOrWhiteSpace(Date) ? "?" : Date)})";
        }

        #endregion
    }
}
