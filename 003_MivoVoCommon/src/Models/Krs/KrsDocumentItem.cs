/*
 * Entity that describes one KRS document, linked to a DocumentItem through DocumentId, with an
 * index, a title, a signature, an author and a date held as text.
 */
namespace MivoVo.Common.Models.Krs
{
    #region KrsDocumentItem

    public class KrsDocumentItem
    {
        #region id

        public int Id { get; set; }

        #endregion id

        #region documentId

        public int DocumentId { get; set; }

        #endregion documentId

        #region index

        public int Index { get; set; }

        #endregion index

        #region title

        public string Title { get; set; }

        #endregion title

        #region date

        /// <summary>
        /// The date is a plain string and is neither parsed nor checked here.
        /// </summary>
        public string Date { get; set; }

        #endregion date

        #region signature

        public string Signature { get; set; }

        #endregion signature

        #region author

        public string Author { get; set; }

        #endregion author

        #region Document

        public virtual DocumentItem Document { get; set; }

        #endregion Document
    }

    #endregion KrsDocumentItem
}
