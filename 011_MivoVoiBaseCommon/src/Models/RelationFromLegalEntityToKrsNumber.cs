/*
 * Link model with table code R01 between Podmiot and Numer KRS, with no columns of its own.
 */
using MivoVo.iBase.Common.Attributes;

namespace MivoVo.iBase.Common.Models
{
    [LinkMetadata("R01", "Rel_podmiot_numer_KRS", "Podmiot <-> Numer KRS", "Podmiot", "Numer KRS", "Numer KRS", "Numer KRS")]
    public class RelationFromLegalEntityToKrsNumber : BaseItem
    {
    }
}
