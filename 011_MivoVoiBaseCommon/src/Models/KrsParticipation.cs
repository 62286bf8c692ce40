/*
 * Entity model for a participation entry, storing body name, function, entity name, share value,
 * registration and cancelation bases and the two dates on top of BaseItem. Its third
 * EntityMetadata argument, Udział w KRS, is the same text the R16 to R19 link models name as one
 * of their ends.
 */
using MivoVo.iBase.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    /// <summary>
    /// Both templates reference only %Nazwa podmiotu%, the label of EntityName, so no other field
    /// appears in them.
    /// </summary>
    [EntityMetadata("UD2", "Krs_Udzial", "Udział w KRS",
                    "Dokument", "%Nazwa podmiotu%",
                    "%Nazwa podmiotu%")]
    public class KrsParticipation : BaseItem
    {
        /// <summary>
        /// Each column name is also the first FieldMetadata argument, and the second argument is
        /// that name with spaces and Polish letters.
        /// </summary>
        [Column("Nazwa_organu")]
        [FieldMetadata("Nazwa_organu", "Nazwa organu", LogicalTypeEnum.Text, 255, false, null, null, true, null)]
        [MaxLength(255)]
        public string BodyName { get; set; }

        [Column("Funkcja")]
        [FieldMetadata("Funkcja", "Funkcja", LogicalTypeEnum.Text, 255, false, null, null, true, null)]
        [MaxLength(255)]
        public string FunctionInBody { get; set; }

        [Column("Nazwa_podmiotu")]
        [FieldMetadata("Nazwa_podmiotu", "Nazwa podmiotu", LogicalTypeEnum.Text, 255, false, null, null, true, null)]
        [MaxLength(255)]
        public string EntityName { get; set; }

        /// <summary>
        /// ShareValue is free text capped at 255 characters, not a number, so whatever form the
        /// share is written in is kept as is.
        /// </summary>
        [Column("Wielkosc_udzialu")]
        [FieldMetadata("Wielkosc_udzialu", "Wielkość udziału", LogicalTypeEnum.Text, 255, false, null, null, true, null)]
        [MaxLength(255)]
        public string ShareValue { get; set; }

        [Column("Podstawa_wpisu")]
        [FieldMetadata("Podstawa_wpisu", "Podstawa wpisu", LogicalTypeEnum.Text, 255, false, null, null, true, null)]
        [MaxLength(255)]
        public string RegistrationDocuments { get; set; }

        [Column("Podstawa_wykreslenia")]
        [FieldMetadata("Podstawa_wykreslenia", "Podstawa wykreślenia", LogicalTypeEnum.Text, 255, false, null, null, true, null)]
        [MaxLength(255)]
        public string CancelationDocuments { get; set; }

        /// <summary>
        /// DateFrom and DateTo are non-nullable; an entry that was never cancelled still holds a
        /// DateTo, DateTime.MinValue when unset.
        /// </summary>
        [Column("Data_wpisu")]
        [FieldMetadata("Data_wpisu", "Data wpisu", LogicalTypeEnum.Date, 0, false, null, null, true, null)]
        public DateTime DateFrom { get; set; }

        [Column("Data_wykreslenia")]
        [FieldMetadata("Data_wykreslenia", "Data wykreślenia", LogicalTypeEnum.Date, 0, false, null, null, true, null)]
        public DateTime DateTo { get; set; } 
    }
}
