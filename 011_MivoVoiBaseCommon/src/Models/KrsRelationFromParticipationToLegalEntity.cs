/*
 * Link model with no columns beyond BaseItem; both templates are the fixed word podmiot, with no
 * field tokens.
 */
using MivoVo.iBase.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    [LinkMetadata("R17", "KRS_rel_udzial_podmiot", "Udział <-> Podmiot (KRS)",
                    "Udział w KRS", "Podmiot", "podmiot",
                    "podmiot")]
    public class KrsRelationFromParticipationToLegalEntity : BaseItem
    {                
    }
}
