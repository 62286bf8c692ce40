/*
 * Choices for Controller.GetDocument; UnknownDocumentType makes it return null.
 */
namespace MivoVo.Document.Pdf
{
    public enum PdfDocumentType
    {
        NkwDocument,
        KrsDocument,
        MsgDocument,
        UnknownDocumentType
    }
}
