/*
 * Classifies an NKW party as the Treasury, a local government unit, another legal entity or a
 * natural person.
 */
namespace MivoVo.Common.Reports.Nkw.Info
{
    public enum NkwEntityInfoType
    {
        Treasury,
        LocalGovernmentUnit,
        OtherLegalEntity,
        NaturalPerson
    }
}
