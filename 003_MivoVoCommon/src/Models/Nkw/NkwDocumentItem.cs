/*
 * Holds one NKW document entry belonging to a DocumentItem through DocumentId and Document. Its
 * descriptive fields, Date included, are kept as plain strings, so no date parsing happens here.
 */
namespace MivoVo.Common.Models.Nkw
{
    public class NkwDocumentItem
    {
        public int Id { get; set; }
        public int DocumentId { get; set; }

        public int Index { get; set; }
        public string NumberWniosku { get; set; }
        public string DocumentType { get; set; }
        public string Title { get; set; }
        public string Date { get; set; }
        public string Location { get; set; }
        public string Signature { get; set; }
        public string Author { get; set; }

        public virtual DocumentItem Document { get; set; }
    }
}
