/*
 * Link model with table code R04 between Podmiot and Numer PESEL, with no columns of its own.
 */
using MivoVo.iBase.Common.Attributes;

namespace MivoVo.iBase.Common.Models
{
    [LinkMetadata("R04", "Rel_podmiot_numer_PESEL", "Podmiot <-> Numer PESEL", "Podmiot", "Numer PESEL", "Numer PESEL", "Numer PESEL")]
    public class RelationFromLegalEntityToPeselNumber : BaseItem
    {
    }
}
