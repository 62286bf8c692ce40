/*
 * Two row categories: natural person and legal entity.
 */
namespace MivoVo.Document.Msg
{
    public enum MsgTableRowType
    {
        NaturalPerson,
        LegalEntity
    }
}
