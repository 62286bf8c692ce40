/*
 * Names the kinds of element a wrapper reports through ElementInfoType.
 */
namespace MivoVo.Document.Docx;

public enum ElementInfoType
{
    Document,
    Paragraph,
    Table,
    Row,
    Cell
}
