/*
 * Entity model with table code RV4 that holds one required PESEL number column of up to 25
 * characters. The null! initializer only silences the nullable warning, so the property starts as
 * null.
 */
using MivoVo.iBase.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    [EntityMetadata("RV4", "Numer_PESEL", "Numer PESEL", "Początek", "%Numer PESEL%", "%Numer PESEL%")]

    public class PeselNumber : BaseItem
    {
        [FieldMetadata("Numer_PESEL", "Numer PESEL", LogicalTypeEnum.Text, 25)]        
        [Column("Numer_PESEL")]
        [MaxLength(25)]
        [Required]
        public string Number { get; set; } = null!;
    }
}
