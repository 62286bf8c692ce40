/*
 * Entity for one KRS section of a document. It is typed by KrsSectionType, ordered by
 * NumberInDocument and holds its tables, and GetKrsTable returns the first of those tables that
 * has a given type.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace MivoVo.Common.Models.Krs
{
    #region KrsSectionItem

    public class KrsSectionItem
    {
        #region id

        public int Id { get; set; }

        #endregion id

        #region documentId

        public int DocumentId { get; set; }

        #endregion documentId

        #region title

        public string Title { get; set; }

        #endregion title

        #region numberInDocument

        public int NumberInDocument { get; set; }

        #endregion numberInDocument

        #region krsSectionType

        public string KrsSectionType { get; set; }

        #endregion krsSectionType

        #region KrsTables

        public virtual ICollection<KrsTableItem> KrsTables { get; set; }

        public KrsTableItem GetKrsTable(string krsTableType)
        {
            // Exact, case-sensitive match; tables with no type never match, and null is returned
            // when none does.
            return KrsTables.FirstOrDefault(t => t.KrsTableType != null && t.KrsTableType.Equals(krsTableType));
        }

        #endregion KrsTables

        #region Document

        public virtual DocumentItem Document { get; set; }

        #endregion Document
    }

    #endregion KrsSectionItem
}
