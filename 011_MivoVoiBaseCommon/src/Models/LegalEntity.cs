/*
 * Entity model with table code POD that holds a name, a type, a location and the KRS, NIP, PESEL
 * and REGON numbers as text columns. Only the name is Required. The four number columns use the
 * same physical names as the columns of the RV1 to RV4 number tables.
 */
using MivoVo.iBase.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    [EntityMetadata("POD", "Podmiot", "Podmiot", "Osoba", "%Nazwa podmiotu%", "%Nazwa podmiotu%")]
    public class LegalEntity : BaseItem
    {
        /// <summary>
        /// Its logical name forms both label templates.
        /// </summary>
        [FieldMetadata("Nazwa_podmiotu", "Nazwa podmiotu", LogicalTypeEnum.Text, 500)]        
        [Column("Nazwa_podmiotu")]
        [MaxLength(500)]
        [Required]
        public string? EntityName { get; set; }

        /// <summary>
        /// Optional descriptive fields; neither is mandatory in the metadata.
        /// </summary>
        [FieldMetadata("Rodzaj_podmiotu", "Rodzaj podmiotu", LogicalTypeEnum.Text, 255)]        
        [Column("Rodzaj_podmiotu")]
        [MaxLength(255)]
        public string? EntityType { get; set; }

        [FieldMetadata("Lokalizacja", "Lokalizacja", LogicalTypeEnum.Text, 255)]        
        [Column("Lokalizacja")]
        [MaxLength(100)]
        public string? EntityLocation { get; set; }

        /// <summary>
        /// Each number column allows 25 characters, the same limit as the standalone number
        /// entities.
        /// </summary>
        [FieldMetadata("Numer_KRS", "Numer KRS", LogicalTypeEnum.Text, 25)]        
        [Column("Numer_KRS")]
        [MaxLength(25)]
        public string? KRS { get; set; }

        [FieldMetadata("Numer_NIP", "Numer NIP", LogicalTypeEnum.Text, 25)]        
        [Column("Numer_NIP")]
        [MaxLength(25)]
        public string? NIP { get; set; }

        [FieldMetadata("Numer_PESEL", "Numer PESEL", LogicalTypeEnum.Text, 25)]        
        [Column("Numer_PESEL")]
        [MaxLength(25)]
        public string? PESEL { get; set; }

        [FieldMetadata("Numer_REGON", "Numer REGON", LogicalTypeEnum.Text, 25)]        
        [Column("Numer_REGON")]
        [MaxLength(25)]
        public string? REGON { get; set; }
    }
}
