/*
 * Entity model with table code RV3 that holds one required NIP number column of up to 25
 * characters. Its logical name forms both label templates.
 */
using MivoVo.iBase.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    [EntityMetadata("RV3", "Numer_NIP", "Numer NIP", "Początek", "%Numer NIP%", "%Numer NIP%")]
    public class NipNumber : BaseItem
    {
        [FieldMetadata("Numer_NIP", "Numer NIP", LogicalTypeEnum.Text, 25)]        
        [Column("Numer_NIP")]
        [MaxLength(25)]
        [Required]
        public string Number { get; set; }
    }
}
