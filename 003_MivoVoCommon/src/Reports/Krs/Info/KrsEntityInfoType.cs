/*
 * Classifies a KRS entity as either a legal entity or a natural person.
 */
namespace MivoVo.Common.Reports.Krs.Info
{
    public enum KrsEntityInfoType
    {
        LegalEntity,
        NaturalPerson
    }
}
