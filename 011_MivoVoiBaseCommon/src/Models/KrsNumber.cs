/*
 * Entity model with table code RV1 that holds one required number column of up to 25 characters.
 * Its logical name also forms both label templates.
 */
using MivoVo.iBase.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    [EntityMetadata("RV1", "Numer_KRS", "Numer KRS", "Początek", "%Numer KRS%", "%Numer KRS%")]
    public class KrsNumber : BaseItem
    {
        [FieldMetadata("Numer_KRS", "Numer KRS", LogicalTypeEnum.Text, 25)]        
        [Column("Numer_KRS")]
        [MaxLength(25)]
        [Required]
        public string Number { get; set; }
    }
}
