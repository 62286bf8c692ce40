/*
 * Kinds of NKW relationship: ownership, perpetual usufruct, entitlement, right or claim
 * restriction, and mortgage.
 */
namespace MivoVo.Common.Reports.Nkw.Info
{
    public enum NkwRelationshipInfoType
    {
        Ownership,
        PerpetualUsufruct,
        Entitled,
        RightClaimRestriction,
        Mortgage
    }
}
