/*
 * Link model whose rows add an event title, type, basis and date to the BaseItem columns; the
 * %...% tokens in its LinkMetadata are the labels given as the second FieldMetadata argument of
 * these fields.
 */
using MivoVo.iBase.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    /// <summary>
    /// The two templates differ only in that the first also includes %Data zdarzenia%, the label of
    /// EventDate.
    /// </summary>
    [LinkMetadata("R21", "KRS_event_dokument_podmiot", "KRS <-> Zdarzenie",
                    "Dokument KRS", "Podmiot", "%Tytuł zdarzenia% (%Rodzaj zdarzenia% dn.%Data zdarzenia%)",
                    "%Tytuł zdarzenia% (%Rodzaj zdarzenia%)")]
    public class KrsEventFromDocumentToLegalEntity : BaseItem
    {
        /// <summary>
        /// Each text field pairs a FieldMetadata length of 255 with MaxLength(255), so both limits
        /// agree.
        /// </summary>
        [Column("Tytul_zdarzenia")]
        [FieldMetadata("Tytul_zdarzenia", "Tytuł zdarzenia", LogicalTypeEnum.Text, 255, false, null, null, true, null)]
        [MaxLength(255)]
        public string EventTitle { get; set; }

        [Column("Rodzaj_zdarzenia")]
        [FieldMetadata("Rodzaj_zdarzenia", "Rodzaj zdarzenia", LogicalTypeEnum.Text, 255, false, null, null, true, null)]
        [MaxLength(255)]
        public string EventType { get; set; }

        [Column("Podstawa_zdarzenia")]
        [FieldMetadata("Podstawa_zdarzenia", "Podstawa zdarzenia", LogicalTypeEnum.Text, 255, false, null, null, true, null)]
        [MaxLength(255)]
        public string EventDocuments { get; set; }

        /// <summary>
        /// EventDate is the only field here passing true as the fifth FieldMetadata argument with a
        /// trailing label; as a non-nullable DateTime it holds DateTime.MinValue when never set.
        /// </summary>
        [Column("Data_zdarzenia")]
        [FieldMetadata("Data_zdarzenia", "Data zdarzenia", LogicalTypeEnum.Date, 0, true, null, null, true, "Data na diagramie")]
        public DateTime EventDate { get; set; }
    }
}
