/*
 * Entity model with table code D2K. Its label templates join the Indeks and Tytuł dokumentu
 * logical names with a hyphen. Date is the only Required property, and every string column is
 * nullable.
 */
using MivoVo.iBase.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    [EntityMetadata("D2K", "KW_dokument_zmiany", "Dokument zmiany w KW", "Dokument", "%Indeks%-%Tytuł dokumentu%", "%Indeks%-%Tytuł dokumentu%")]
    public class KwChangeDocument : BaseItem
    {
        /// <summary>
        /// Integer index that is excluded from search and marked mandatory in the metadata, without
        /// a Required attribute.
        /// </summary>
        [Column("Indeks")]
        [FieldMetadata("Indeks", "Indeks", LogicalTypeEnum.Integer, mandatory: true, search: false)]
        public int Index { get; set; }

        [Column("Numer_wniosku")]
        [FieldMetadata("Numer_wniosku", "Numer wniosku", LogicalTypeEnum.Text, 255)]
        [MaxLength(255)]
        public string? RequestNumber { get; set; }

        [Column("Typ_dokumentu")]
        [FieldMetadata("Typ_dokumentu", "Typ dokumentu", LogicalTypeEnum.Text, 255)]
        [MaxLength(100)]
        public string? DocumentType { get; set; }

        /// <summary>
        /// Its logical name matches the second placeholder of the label templates.
        /// </summary>
        [Column("Tytul_dokumentu")]
        [FieldMetadata("Tytul_dokumentu", "Tytuł dokumentu", LogicalTypeEnum.Text, 500)]
        [MaxLength(500)]
        public string? Title { get; set; }

        [Column("Data")]
        [FieldMetadata("Data", "Data", LogicalTypeEnum.Date)]
        [Required]
        public DateTime Date { get; set; }

        /// <summary>
        /// Location, signature and author are optional text fields. Their Mandatory flag stays
        /// false because that argument is omitted.
        /// </summary>
        [Column("Lokalizacja")]
        [FieldMetadata("Lokalizacja", "Lokalizacja", LogicalTypeEnum.Text, 255)]
        [MaxLength(255)]
        public string? Location { get; set; }

        [Column("Sygnatura")]
        [FieldMetadata("Sygnatura", "Sygnatura", LogicalTypeEnum.Text, 255)]
        [MaxLength(255)]
        public string? Signature { get; set; }

        [Column("Autor")]
        [FieldMetadata("Autor", "Autor", LogicalTypeEnum.Text, 500)]
        [MaxLength(500)]
        public string? Author { get; set; }
    }
}
