/*
 * Link model whose two ends are both Księga wieczysta, adding domain, relation type and extra
 * information columns to BaseItem.
 */
using MivoVo.iBase.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    /// <summary>
    /// Both templates are %Rodzaj relacji%, the label of RelationType, so only that field is
    /// referenced.
    /// </summary>
    [LinkMetadata("R14", "KW_rel_dokument_dokument", "KW <-> KW",
                    "Księga wieczysta", "Księga wieczysta", "%Rodzaj relacji%",
                    "%Rodzaj relacji%")]
    public class KwRelationFromDocumentToDocument : BaseItem
    {
        [FieldMetadata("Dziedzina_relacji", "Dziedzina relacji", LogicalTypeEnum.Text, 255, false, null, null, true, null)]
        [Column("Dziedzina_relacji")]
        [MaxLength(255)]
        public string DomainName { get; set; }

        [FieldMetadata("Rodzaj_relacji", "Rodzaj relacji", LogicalTypeEnum.Text, 255, false, null, null, true, null)]
        [Column("Rodzaj_relacji")]
        [MaxLength(255)]
        public string RelationType { get; set; }

        /// <summary>
        /// AdditionalInformation has no MaxLength and passes 0 as its FieldMetadata length, unlike
        /// the 255 used by the other text fields.
        /// </summary>
        [FieldMetadata("Informacje_dodatkowe", "Informacje dodatkowe", LogicalTypeEnum.Text, 0, false, null, null, true, null)]
        [Column("Informacje_dodatkowe")]
        public string AdditionalInformation { get; set; }
    }
}
