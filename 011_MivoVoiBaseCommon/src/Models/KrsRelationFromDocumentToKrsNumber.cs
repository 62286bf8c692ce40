/*
 * Link model with no columns of its own: its rows carry only the BaseItem fields, and both
 * LinkMetadata templates are fixed text without %...% tokens.
 */
using MivoVo.iBase.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    [LinkMetadata("R15", "KRS_rel_dokument_numer_KRS", "KRS <-> Numer KRS",
                    "Dokument KRS", "Numer KRS", "Numer KRS",
                    "Numer KRS")]
    public class KrsRelationFromDocumentToKrsNumber : BaseItem
    {                
    }
}
