/*
 * Entity for one Msg section of a document, holding its tables. Unlike the KRS and NKW sections it
 * has no type field, so GetMsgTable finds a table by its Title.
 */
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Common.Models.Msg
{
    #region MsgSectionItem

    public class MsgSectionItem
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

        #region number

        public string Number { get; set; }

        #endregion number

        #region numberInDocument

        public int NumberInDocument { get; set; }

        #endregion numberInDocument

        #region MsgTables

        public virtual ICollection<MsgTableItem> MsgTables { get; set; }

        public MsgTableItem GetMsgTable(string msgTableName)
        {
            // Exact, case-sensitive match on Title; untitled tables are skipped and null is
            // returned when none matches.
            return MsgTables.FirstOrDefault(t => t.Title != null && t.Title.Equals(msgTableName));
        }

        #endregion MsgTables

        #region Document

        public virtual DocumentItem Document { get; set; }

        #endregion Document
    }

    #endregion MsgSectionItem
}
