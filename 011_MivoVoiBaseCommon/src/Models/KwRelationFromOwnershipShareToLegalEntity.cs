/*
 * Link model with no columns beyond BaseItem; both templates are the fixed word podmiot, with no
 * field tokens.
 */
using MivoVo.iBase.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    [LinkMetadata("R11", "KW_rel_udzial_podmiot", "Udział <-> Podmiot (KW)",
                    "Udział w KW", "Podmiot", "podmiot",
                    "podmiot")]
    public class KwRelationFromOwnershipShareToLegalEntity : BaseItem
    {                
    }
}
