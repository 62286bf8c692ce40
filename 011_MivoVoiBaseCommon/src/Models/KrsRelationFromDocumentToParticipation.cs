/*
 * Link model between a KRS document and a participation that declares its own Funkcja,
 * Podstawa_wpisu, Podstawa_wykreslenia, Data_wpisu and Data_wykreslenia columns, the same column
 * names KrsParticipation uses, so each link row holds its own values for them.
 */
using MivoVo.iBase.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    /// <summary>
    /// The templates combine %Funkcja%, %Data wpisu% and %Data wykreślenia%, the labels of
    /// Function, DateFrom and DateTo, with the dates separated by a hyphen.
    /// </summary>
    [LinkMetadata("R16", "KRS_rel_dokument_udzial", "KRS <-> Udział",
                    "Dokument KRS", "Udział w KRS", "%Funkcja% (%Data wpisu%-%Data wykreślenia%)",
                    "%Funkcja% (%Data wpisu%-%Data wykreślenia%)")]
    public class KrsRelationFromDocumentToParticipation : BaseItem
    {
        /// <summary>
        /// Function maps to the same Funkcja column name as KrsParticipation.FunctionInBody despite
        /// the different property name.
        /// </summary>
        [Column("Funkcja")]
        [FieldMetadata("Funkcja", "Funkcja", LogicalTypeEnum.Text, 255, false, null, null, true, null)]
        [MaxLength(255)]
        public string Function { get; set; }

        [Column("Podstawa_wpisu")]
        [FieldMetadata("Podstawa_wpisu", "Podstawa wpisu", LogicalTypeEnum.Text, 255, false, null, null, true, null)]
        [MaxLength(255)]
        public string RegistrationDocuments { get; set; }

        [Column("Podstawa_wykreslenia")]
        [FieldMetadata("Podstawa_wykreslenia", "Podstawa wykreślenia", LogicalTypeEnum.Text, 255, false, null, null, true, null)]
        [MaxLength(255)]
        public string CancelationDocuments { get; set; }

        /// <summary>
        /// Both dates are non-nullable, so an unset DateTo holds DateTime.MinValue rather than
        /// null.
        /// </summary>
        [Column("Data_wpisu")]
        [FieldMetadata("Data_wpisu", "Data wpisu", LogicalTypeEnum.Date, 0, false, null, null, true, null)]
        public DateTime DateFrom { get; set; }

        [Column("Data_wykreslenia")]
        [FieldMetadata("Data_wykreslenia", "Data wykreślenia", LogicalTypeEnum.Date, 0, false, null, null, true, null)]
        public DateTime DateTo { get; set; }
    }
}
