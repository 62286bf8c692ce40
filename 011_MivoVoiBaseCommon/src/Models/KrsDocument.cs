/*
 * Entity model with table code KRS. Both label templates are %Nazwa podmiotu%, which is the
 * logical name given to EntityName. Every column except EntityName is Required.
 */
using MivoVo.iBase.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    [EntityMetadata("KRS", "KRS_Dokument", "Dokument KRS", "Raport", "%Nazwa podmiotu%", "%Nazwa podmiotu%")]
    public class KrsDocument : BaseItem
    {
        /// <summary>
        /// The positional arguments set size 15 and mandatory true. The chart attribute name comes
        /// from FieldMetadata.KrsNumberChartAttributeName.
        /// </summary>
        [FieldMetadata("Numer_KRS", "Numer KRS", LogicalTypeEnum.Text, 15, true, chartAttributeName: FieldMetadata.KrsNumberChartAttributeName)]
        [Column("Numer_KRS")]
        [MaxLength(15)]
        [Required]
        public string DocumentNumber { get; set; } = null!;

        /// <summary>
        /// The only optional column here: it has no Required attribute and a nullable type.
        /// </summary>
        [FieldMetadata("Nazwa_podmiotu", "Nazwa podmiotu", LogicalTypeEnum.Text, 255)]        
        [Column("Nazwa_podmiotu")]
        [MaxLength(255)]
        public string? EntityName { get; set; }


        [FieldMetadata("Data_wydania_dokumentu", "Data wydania dokumentu", LogicalTypeEnum.Date, format: "Long Date", mandatory: true)]        
        [Column("Data_wydania_dokumentu")]
        [Required]
        public DateTime DocumentDate { get; set; }

        [FieldMetadata("Nazwa_pliku", "Nazwa pliku", LogicalTypeEnum.Text, 255)]        
        [Column("Nazwa_pliku")]
        [MaxLength(255)]
        [Required]
        public string FileName { get; set; } = null!;

        /// <summary>
        /// Typed as Link with no size argument, so FieldSize stays 0.
        /// </summary>
        [FieldMetadata("Link", "Link", LogicalTypeEnum.Link)]        
        [Column("Link")]
        [Required]
        public string FilePath { get; set; } = null!;
    }
}
