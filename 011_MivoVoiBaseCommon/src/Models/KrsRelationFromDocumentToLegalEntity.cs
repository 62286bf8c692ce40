/*
 * Link model adding nothing to BaseItem; its rows hold only the shared columns and both templates
 * are the fixed word podmiot.
 */
using MivoVo.iBase.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    [LinkMetadata("R20", "KRS_rel_dokument_podmiot", "KRS <-> Podmiot",
                    "Dokument KRS", "Podmiot", "podmiot",
                    "podmiot")]
    public class KrsRelationFromDocumentToLegalEntity : BaseItem
    {        
    }
}
