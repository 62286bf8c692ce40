/*
 * Classifies a Msg entity as a legal entity or a natural person, with Unknown as a third value.
 */
namespace MivoVo.Common.Reports.Msg.Info
{
    public enum MsgEntityInfoType
    {
        LegalEntity,
        NaturalPerson,
        Unknown
    }
}
