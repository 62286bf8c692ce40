/*
 * Link model with table code R02 between Podmiot and Numer REGON, with no columns of its own.
 */
using MivoVo.iBase.Common.Attributes;

namespace MivoVo.iBase.Common.Models
{
    [LinkMetadata("R02", "Rel_podmiot_numer_REGON", "Podmiot <-> Numer REGON", "Podmiot", "Numer REGON", "Numer REGON", "Numer REGON")]
    public class RelationFromLegalEntityToRegonNumber : BaseItem
    {
    }
}
