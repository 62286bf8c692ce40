/*
 * Link model from an ownership share to a change document that adds an Index and a Date to
 * BaseItem, with fixed wykreślenie templates.
 */
using MivoVo.iBase.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    [LinkMetadata("R10", "KW_rel_udzial_wykreslenie", "Udział <-> Wykreślenie (KW)",
                    "Udział w KW", "Dokument zmiany w KW", "wykreślenie",
                    "wykreślenie")]
    public class KwRelationFromOwnershipShareToCancelationDocument : BaseItem
    {
        /// <summary>
        /// Index passes false as the eighth FieldMetadata argument where Date passes true.
        /// </summary>
        [Column("Indeks")]
        [FieldMetadata("Indeks", "Indeks", LogicalTypeEnum.Integer, 0, true, null, null, false, null)]
        public int Index { get; set; }

        [Column("Data")]
        [FieldMetadata("Data", "Data", LogicalTypeEnum.Date, 0, true, null, null, true, "Data na diagramie")]
        public DateTime Date { get; set; }
    }
}
