/*
 * Link model carrying share type and number, registration and cancelation bases and dates, using
 * the same column names KwOwnershipShare declares, so each link row holds its own values for them.
 */
using MivoVo.iBase.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    /// <summary>
    /// The templates combine %Rodzaj udziału% with %Data wpisu% and %Data wykreślenia% separated by
    /// a hyphen; these are the labels of ShareType, DateFrom and DateTo.
    /// </summary>
    [LinkMetadata("R08", "KW_rel_dokument_udzial", "KW <-> Udział",
                    "Księga wieczysta", "Udział w KW", "%Rodzaj udziału% (%Data wpisu%-%Data wykreślenia%)",
                    "%Rodzaj udziału% (%Data wpisu%-%Data wykreślenia%)")]
    public class KwRelationFromDocumentToOwnershipShare : BaseItem
    {
        /// <summary>
        /// As in KwOwnershipShare, ShareType and ShareNumber are Required, so null, empty or
        /// whitespace-only values fail validation.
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
        /// The two document bases are optional text capped at 255 characters.
        /// </summary>
        [Column("Podstawa_wpisu")]
        [FieldMetadata("Podstawa_wpisu", "Podstawa wpisu", LogicalTypeEnum.Text, 255, false, null, null, true, null)]
        [MaxLength(255)]
        public string RegistrationDocuments { get; set; }

        [Column("Podstawa_wykreslenia")]
        [FieldMetadata("Podstawa_wykreslenia", "Podstawa wykreślenia", LogicalTypeEnum.Text, 255, false, null, null, true, null)]
        [MaxLength(255)]
        public string CancelationDocuments { get; set; }

        /// <summary>
        /// Both dates are non-nullable, so an unset DateTo holds DateTime.MinValue instead of null.
        /// </summary>
        [Column("Data_wpisu")]
        [FieldMetadata("Data_wpisu", "Data wpisu", LogicalTypeEnum.Date, 0, false, null, null, true, null)]
        public DateTime DateFrom { get; set; }

        [Column("Data_wykreslenia")]
        [FieldMetadata("Data_wykreslenia", "Data wykreślenia", LogicalTypeEnum.Date, 0, false, null, null, true, null)]
        public DateTime DateTo { get; set; }
    }
}
