/*
 * Entity model with table code RV2 that holds one required REGON number column of up to 25
 * characters. Its logical name forms both label templates.
 */
using MivoVo.iBase.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    [EntityMetadata("RV2", "Numer_REGON", "Numer REGON", "Początek", "%Numer REGON%", "%Numer REGON%")]
    public class RegonNumber : BaseItem
    {
        [FieldMetadata("Numer_REGON", "Numer REGON", LogicalTypeEnum.Text, 25)]        
        [Column("Numer_REGON")]
        [MaxLength(25)]
        [Required]
        public string Number { get; set; }
    }
}
