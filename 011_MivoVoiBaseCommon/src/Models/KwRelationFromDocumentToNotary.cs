/*
 * Link model adding nothing to BaseItem; both templates are the fixed word notariusz.
 */
using MivoVo.iBase.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    [LinkMetadata("R13", "KW_rel_ksiega_wieczysta_notariusz", "KW <-> Notariusz",
                    "Księga wieczysta", "Notariusz", "notariusz",
                    "notariusz")]
    public class KwRelationFromDocumentToNotary : BaseItem
    {                
    }
}
