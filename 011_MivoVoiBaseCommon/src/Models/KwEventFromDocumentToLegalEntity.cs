/*
 * Link model with the same four event columns as the KRS event model, namely title, type, basis
 * and date, added to BaseItem.
 */
using MivoVo.iBase.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    /// <summary>
    /// Unlike the KRS event link, both templates here are identical and leave out %Data zdarzenia%,
    /// so EventDate is not part of either.
    /// </summary>
    [LinkMetadata("R22", "KW_event_dokument_podmiot", "KW <-> Zdarzenie",
                    "Księga wieczysta", "Podmiot", "%Tytuł zdarzenia% (%Rodzaj zdarzenia%)",
                    "%Tytuł zdarzenia% (%Rodzaj zdarzenia%)")]
    public class KwEventFromDocumentToLegalEntity : BaseItem
    {
        /// <summary>
        /// Text fields are limited to 255 characters by both FieldMetadata length and MaxLength.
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
        /// EventDate passes true as the fifth FieldMetadata argument and a trailing label, and as a
        /// non-nullable DateTime it defaults to DateTime.MinValue.
        /// </summary>
        [Column("Data_zdarzenia")]
        [FieldMetadata("Data_zdarzenia", "Data zdarzenia", LogicalTypeEnum.Date, 0, true, null, null, true, "Data na diagramie")]
        public DateTime EventDate { get; set; }
    }
}
