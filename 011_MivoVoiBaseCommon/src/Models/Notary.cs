/*
 * Entity model with table code NOT that holds one required name column of up to 500 characters.
 * Its logical name forms both label templates.
 */
using MivoVo.iBase.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    [EntityMetadata("NOT", "Notariusz", "Notariusz", "Osoba", "%Nazwa%", "%Nazwa%")]
    public class Notary : BaseItem
    {
        [FieldMetadata("Nazwa", "Nazwa", LogicalTypeEnum.Text, 500)]        
        [Column("Nazwa")]
        [MaxLength(500)]
        [Required]
        public string? Name { get; set; }
    }
}
