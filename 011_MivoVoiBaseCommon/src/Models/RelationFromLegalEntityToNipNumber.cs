/*
 * Link model with table code R03 between Podmiot and Numer NIP. It declares no properties, so only
 * its attribute and base type describe it.
 */
using MivoVo.iBase.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    [LinkMetadata("R03", "Rel_podmiot_numer_NIP", "Podmiot <-> Numer NIP", "Podmiot", "Numer NIP", "Numer NIP", "Numer NIP")]
    public class RelationFromLegalEntityToNipNumber : BaseItem
    {
    }
}
