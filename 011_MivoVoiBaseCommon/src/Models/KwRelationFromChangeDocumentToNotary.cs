/*
 * Link model with no columns beyond BaseItem, whose templates are the fixed word notariusz.
 */
using MivoVo.iBase.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    [LinkMetadata("R07", "KW_rel_change_dokument_notariusz", "KWDZ <-> Notariusz",
                    "Dokument zmiany w KW", "Notariusz", "notariusz",
                    "notariusz")]
    public class KwRelationFromChangeDocumentToNotary : BaseItem
    {                
    }
}
