using MivoVo.iBase.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    /// <summary>
    /// Link model carrying an Index and a Date; both templates are %Indeks%, the label of Index.
    /// </summary>
    [LinkMetadata("R06", "KW_rel_dokument_dokument_zmiany", "KW <-> DZ",
                    "Księga wieczysta", "Dokument zmiany w KW", "%Indeks%",
                    "%Indeks%")]
    public class KwRelationFromDocumentToChangeDocument : BaseItem
    {
        [Column("Indeks")]
        [FieldMetadata("Indeks", "Indeks", LogicalTypeEnum.Integer, 0, true, null, null, false, null)]
        public int Index { get; set; }

        /// <summary>
        /// Date is non-nullable and defaults to DateTime.MinValue when unset.
        /// </summary>
        [Column("Data")]
        [FieldMetadata("Data", "Data", LogicalTypeEnum.Date, 0, true, null, null, true, "Data na diagramie")]
        public DateTime Date { get; set; }
    }
}
