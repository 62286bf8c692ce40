/*
 * Link model from a participation to a change document that adds an Index and a Date to BaseItem,
 * with fixed wykreślenie templates.
 */
using MivoVo.iBase.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    [LinkMetadata("R19", "KRS_rel_udzial_wykreslenie", "Udział <-> Wykreślenie (KRS)",
                    "Udział w KRS", "Dokument zmiany w KRS", "wykreślenie",
                    "wykreślenie")]
    public class KrsRelationFromParticipationToCancelationDocument : BaseItem
    {
        /// <summary>
        /// Index passes false as the eighth FieldMetadata argument where every other field here
        /// passes true.
        /// </summary>
        [Column("Indeks")]
        [FieldMetadata("Indeks", "Indeks", LogicalTypeEnum.Integer, 0, true, null, null, false, null)]
        public int Index { get; set; }

        [Column("Data")]
        [FieldMetadata("Data", "Data", LogicalTypeEnum.Date, 0, true, null, null, true, "Data na diagramie")]
        public DateTime Date { get; set; }
    }
}
