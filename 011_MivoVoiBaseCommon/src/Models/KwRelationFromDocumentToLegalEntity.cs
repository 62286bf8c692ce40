/*
 * Link model with no columns of its own; its rows carry only the BaseItem fields and fixed podmiot
 * templates.
 */
using MivoVo.iBase.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    [LinkMetadata("R12", "KW_rel_ksiega_wieczysta_podmiot", "KW <-> Podmiot",
                    "Księga wieczysta", "Podmiot", "podmiot",
                    "podmiot")]
    public class KwRelationFromDocumentToLegalEntity : BaseItem
    {                
    }
}
