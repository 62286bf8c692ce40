/*
 * Link model from a participation to a change document carrying an Index and a Date, the same pair
 * used by the wykreślenie link.
 */
using MivoVo.iBase.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    [LinkMetadata("R18", "KRS_rel_udzial_wpis", "Udział <-> Wpis (KRS)",
                    "Udział w KRS", "Dokument zmiany w KRS", "wpis",
                    "wpis")]
    public class KrsRelationFromParticipationToRegistrationDocument : BaseItem
    {
        [Column("Indeks")]
        [FieldMetadata("Indeks", "Indeks", LogicalTypeEnum.Integer, 0, true, null, null, false, null)]
        public int Index { get; set; }

        /// <summary>
        /// Date is non-nullable and holds DateTime.MinValue when it is never set.
        /// </summary>
        [Column("Data")]
        [FieldMetadata("Data", "Data", LogicalTypeEnum.Date, 0, true, null, null, true, "Data na diagramie")]
        public DateTime Date { get; set; }
    }
}
