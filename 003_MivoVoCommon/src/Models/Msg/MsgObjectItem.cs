/*
 * Entity for one object in a Msg table. It holds entity identifiers (KRS, PESEL, NIP, REGON), a
 * reference number, court, department and section names, an act signature, a KRS registry date and
 * a body text. ActionInfo.GetActionInfos turns the name and identifiers into action entries, and
 * TableTitle reads the title of the parent table.
 */
using System;

namespace MivoVo.Common.Models.Msg
{
    #region MsgObjectItem

    public class MsgObjectItem
    {
        #region id

        public int Id { get; set; }

        #endregion id

        #region MsgTableId

        /// <summary>
        /// This key is nullable, so an object may have no parent table.
        /// </summary>
        public int? MsgTableId { get; set; }

        #endregion MsgTableId

        #region Position

        public int Position { get; set; }

        #endregion Position

        #region Title

        public string Title { get; set; }

        #endregion Title

        #region NumberInParent

        public int? NumberInParent { get; set; }

        #endregion NumberInParent

        #region EntityName

        /// <summary>
        /// ActionInfo always adds an Entity entry from this name, even when it is blank, while the
        /// identifiers below are added only when non-blank.
        /// </summary>
        public string EntityName { get; set; }

        #endregion EntityName

        #region EntityType

        public string EntityType { get; set; }

        #endregion EntityType

        #region KRS

        public string KRS { get; set; }

        #endregion KRS

        #region PESEL

        public string PESEL { get; set; }

        #endregion PESEL

        #region NIP

        public string NIP { get; set; }

        #endregion NIP

        #region REGON

        public string REGON { get; set; }

        #endregion REGON

        #region ReferenceNumber

        public string ReferenceNumber { get; set; }

        #endregion ReferenceNumber

        #region CourtName

        public string CourtName { get; set; }

        #endregion CourtName

        #region CourtDepartmentName

        public string CourtDepartmentName { get; set; }

        #endregion CourtDepartmentName

        #region CourtSectionName

        public string CourtSectionName { get; set; }

        #endregion CourtSectionName

        #region ActSignature

        public string ActSignature { get; set; }

        #endregion ActSignature

        #region KrsRegistryDate

        public DateTime? KrsRegistryDate { get; set; }

        #endregion KrsRegistryDate

        #region Body

        public string Body { get; set; }

        #endregion Body

        #region MsgTable

        public virtual MsgTableItem MsgTable { get; set; }

        public string TableTitle
        {
            get
            {
                // Throws NullReferenceException whenever MsgTable is null, so the parent table
                // must be loaded and present before TableTitle is read.
                return MsgTable.Title;
            }
        }

        #endregion MsgTable
    }

    #endregion MsgObjectItem
}
