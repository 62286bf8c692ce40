/*
 * Link model with table code R05. Its side names match the logical names of KrsDocument and
 * KrsChangeDocument. It carries an integer index, which forms both labels, and a mandatory date
 * charted under FieldMetadata.DateChartAttributeName.
 */
using MivoVo.iBase.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    [LinkMetadata("R05", "KRS_rel_dokument_dokument_zmiany", "KRS <-> DZ", "Dokument KRS", "Dokument zmiany w KRS", "%Indeks%", "%Indeks%")]
    public class KrsRelationFromDocumentToChangeDocument : BaseItem
    {
        /// <summary>
        /// Has no Required attribute, but the field metadata marks it mandatory.
        /// </summary>
        [Column("Indeks")]
        [FieldMetadata("Indeks", "Indeks", LogicalTypeEnum.Integer, mandatory: true, search: false)]
        public int Index { get; set; }

        [Column("Data")]
        [FieldMetadata("Data", "Data", LogicalTypeEnum.Date, chartAttributeName: FieldMetadata.DateChartAttributeName, mandatory: true)]
        [Required]
        public DateTime Date { get; set; }
    }
}
