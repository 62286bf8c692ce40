/*
 * Entity model for an ownership share that stores share type, number and value, commonality type,
 * register number, registration and cancelation bases and validity dates on top of BaseItem. Its
 * third EntityMetadata argument, Udział w KW, is the same text the R08 to R11 link models name as
 * one of their ends.
 */
using MivoVo.iBase.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    /// <summary>
    /// Both templates join %Numer udziału% and %Rodzaj udziału% with a hyphen; these are the labels
    /// of ShareNumber and ShareType, both Required.
    /// </summary>
    [EntityMetadata("UD1", "KW_Udzial", "Udział w KW",
                    "Dokument", "%Numer udziału%-%Rodzaj udziału%",
                    "%Numer udziału%-%Rodzaj udziału%")]
    public class KwOwnershipShare : BaseItem
    {
        /// <summary>
        /// Required with its default settings rejects null, empty and whitespace-only strings, and
        /// MaxLength(255) rejects longer ones; this holds for ShareType, ShareNumber, ShareValue
        /// and DocumentNumber.
        /// </summary>
        [Column("Rodzaj_udzialu")]
        [FieldMetadata("Rodzaj_udzialu", "Rodzaj udziału", LogicalTypeEnum.Text, 255, false, null, null, true, null)]
        [MaxLength(255)]
        [Required]
        public string ShareType { get; set; }

        [Column("Numer_udzialu")]
        [FieldMetadata("Numer_udzialu", "Numer udziału", LogicalTypeEnum.Text, 255, false, null, null, true, null)]
        [MaxLength(255)]
        [Required]
        public string ShareNumber { get; set; }

        /// <summary>
        /// ShareValue is stored as text, so a share is kept in whatever written form it arrives in
        /// and is not checked as a number.
        /// </summary>
        [Column("Wielkosc_udzialu")]
        [FieldMetadata("Wielkosc_udzialu", "Wielkość udziału", LogicalTypeEnum.Text, 255, false, null, null, true, null)]
        [MaxLength(255)]
        [Required]
        public string ShareValue { get; set; }

        /// <summary>
        /// CommonalityType and the two document bases are the only text fields without Required and
        /// may be left null.
        /// </summary>
        [Column("Rodzaj_wspolnosci")]
        [FieldMetadata("Rodzaj_wspolnosci", "Rodzaj wspólności", LogicalTypeEnum.Text, 255, false, null, null, true, null)]
        [MaxLength(255)]
        public string CommonalityType { get; set; }

        [Column("Numer_ksiegi")]
        [FieldMetadata("Numer_ksiegi", "Numer księgi", LogicalTypeEnum.Text, 255, false, null, null, true, null)]
        [MaxLength(255)]
        [Required]
        public string DocumentNumber { get; set; }

        [Column("Podstawa_wpisu")]
        [FieldMetadata("Podstawa_wpisu", "Podstawa wpisu", LogicalTypeEnum.Text, 255, false, null, null, true, null)]
        [MaxLength(255)]
        public string RegistrationDocuments { get; set; }

        [Column("Podstawa_wykreslenia")]
        [FieldMetadata("Podstawa_wykreslenia", "Podstawa wykreślenia", LogicalTypeEnum.Text, 255, false, null, null, true, null)]
        [MaxLength(255)]
        public string CancelationDocuments { get; set; }

        /// <summary>
        /// DateFrom and DateTo are non-nullable, so a share with no cancelation still holds
        /// DateTime.MinValue in DateTo.
        /// </summary>
        [Column("Data_wpisu")]
        [FieldMetadata("Data_wpisu", "Data wpisu", LogicalTypeEnum.Date, 0, false, null, null, true, null)]
        public DateTime DateFrom { get; set; }

        [Column("Data_wykreslenia")]
        [FieldMetadata("Data_wykreslenia", "Data wykreślenia", LogicalTypeEnum.Date, 0, false, null, null, true, null)]
        public DateTime DateTo { get; set; }
    }
}
