/*
 * Entity for one Msg table inside a section, ordered by NumberInSection and holding the objects
 * whose TableTitle reads this table's Title.
 */
using System.Collections.Generic;

namespace MivoVo.Common.Models.Msg
{
    #region MsgTableItem

    public class MsgTableItem
    {
        #region id

        public int Id { get; set; }

        #endregion id

        #region MsgSectionId

        public int MsgSectionId { get; set; }

        #endregion MsgSectionId

        #region Title

        public string Title { get; set; }

        #endregion Title

        #region Number

        /// <summary>
        /// Number is free text, separate from the integer NumberInSection that gives order.
        /// </summary>
        public string Number { get; set; }

        #endregion Number

        #region NumberInSection

        public int NumberInSection { get; set; }

        #endregion NumberInSection

        #region MsgObjects

        public virtual ICollection<MsgObjectItem> MsgObjects { get; set; }

        #endregion MsgObjects

        #region MsgSection

        public virtual MsgSectionItem MsgSection { get; set; }

        #endregion MsgSection
    }

    #endregion MsgTableItem
}
