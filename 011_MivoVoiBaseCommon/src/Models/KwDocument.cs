/*
 * Entity model with table code NKW. Both label templates use the logical name of DocumentNumber.
 * DocumentNumber is the only Required property. DocumentDate is flagged mandatory only in its
 * field metadata and is formatted as Long Date.
 */
using MivoVo.iBase.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    [EntityMetadata("NKW", "KW_Ksiega_wieczysta", "Księga wieczysta", "Raport", "%Numer księgi%", "%Numer księgi%")]
    public class KwDocument : BaseItem
    {
        [FieldMetadata("Numer_ksiegi", "Numer księgi", LogicalTypeEnum.Text, 255)]        
        [Column("Numer_ksiegi")]
        [MaxLength(15)]
        [Required]
        public string DocumentNumber { get; set; }

        [FieldMetadata("Data_wydania_dokumentu", "Data wydania dokumentu", LogicalTypeEnum.Date, format: "Long Date", mandatory: true)]        
        [Column("Data_wydania_dokumentu")]
        public DateTime DocumentDate { get; set; }

        [FieldMetadata("Nazwa_pliku", "Nazwa pliku", LogicalTypeEnum.Text, 255)]        
        [Column("Nazwa_pliku")]
        [MaxLength(255)]
        public string? FileName { get; set; }

        /// <summary>
        /// Link-typed path with no size argument, so FieldSize is 0. It is nullable and optional.
        /// </summary>
        [FieldMetadata("Link", "Link", LogicalTypeEnum.Link)]        
        [Column("Link")]
        public string? FilePath { get; set; }
    }
}
