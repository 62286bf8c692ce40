/*
 * Entity model with table code D1K. Its properties map to columns through Column attributes and
 * describe themselves through FieldMetadata. All five properties are Required, and the string
 * properties are capped at 255 or 500 characters.
 */
using MivoVo.iBase.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    [EntityMetadata("D1K", "KRS_dokument_zmiany", "Dokument zmiany w KRS", "Dokument")]
    public class KrsChangeDocument : BaseItem
    {
        /// <summary>
        /// Mandatory in the field metadata but excluded from search, unlike the other fields, which
        /// keep the default search value of true.
        /// </summary>
        [Column("Indeks")]
        [Required]
        [FieldMetadata("Indeks", "Indeks", LogicalTypeEnum.Integer, mandatory: true, search: false)]
        public int Index { get; set; }

        [Column("Tytul_dokumentu")]
        [MaxLength(255)]
        [Required]
        [FieldMetadata("Tytul_dokumentu", "Tytuł dokumentu", LogicalTypeEnum.Text, 255)]
        public string Title { get; set; } = null!;

        [Column("Data")]
        [Required]
        [FieldMetadata("Data", "Data", LogicalTypeEnum.Date)]
        public DateTime Date { get; set; }

        [Column("Sygnatura")]
        [MaxLength(255)]
        [Required]
        [FieldMetadata("Sygnatura", "Sygnatura", LogicalTypeEnum.Text, 255)]
        public string Sinature { get; set; } = null!;

        [Column("Autor")]
        [MaxLength(500)]
        [Required]
        [FieldMetadata("Autor", "Autor", LogicalTypeEnum.Text, 500)]
        public string Author { get; set; } = null!;
    }
}
