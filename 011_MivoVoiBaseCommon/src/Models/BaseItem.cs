/*
 * Abstract base that gives every model the same eleven leading columns, Unique_ID through
 * IconColour at Order 0 to 10; derived models add their own columns without an Order.
 */
using MivoVo.iBase.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MivoVo.iBase.Common.Models
{
    public abstract class BaseItem
    {
        /// <summary>
        /// Id is a string key mapped to Unique_ID; Id and SourceId are the only members here that
        /// carry FieldMetadata, so the remaining audit and status columns have none.
        /// </summary>
        [Key]
        [Column("Unique_ID", Order = 0)]
        [FieldMetadata("Unique_ID", "ID", LogicalTypeEnum.Key, 50, false, null, null, true, null)]
        public string Id { get; set; }

        [Column("SourceId", Order = 1)]
        [FieldMetadata("SourceId", "SourceId", LogicalTypeEnum.Integer, 0, false, null, null, true, null)]
        public int SourceId { get; set; }

        /// <summary>
        /// CreateUser and CreateDate are Required, while the last-update user and date are optional
        /// and LastUpdateDate is nullable.
        /// </summary>
        [Column("Create_User", Order = 2)]
        [Required]
        [MaxLength(255)]
        public string CreateUser { get; set; }

        [Column("Create_Date", Order = 3)]
        [Required]
        public DateTime CreateDate { get; set; }

        [Column("Last_Upd_User", Order = 4)]
        [MaxLength(255)]
        public string LastUpdateUser { get; set; }

        [Column("Last_Upd_Date", Order = 5)]
        public DateTime? LastUpdateDate { get; set; }

        [Column("SCC", Order = 6)]
        [MaxLength(255)]
        public string Scc { get; set; }

        /// <summary>
        /// RecordStatus and IconColour are nullable, so a row may leave them empty rather than
        /// storing zero.
        /// </summary>
        [Column("Record_Status", Order = 7)]
        public byte? RecordStatus { get; set; }

        [Column("Status_Binding", Order = 8)]
        [MaxLength(50)]
        public string StatusBinding { get; set; }

        [Column("AltEntity", Order = 9)]
        [MaxLength(50)]
        public string AltEntity { get; set; }

        [Column("IconColour", Order = 10)]
        public int? IconColour { get; set; }
    }
}
