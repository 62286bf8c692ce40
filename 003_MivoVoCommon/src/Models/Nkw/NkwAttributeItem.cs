/*
 * Entity for one attribute of an NKW object, with a link back to its object and a list of values.
 * GetLastNkwAttributeValue takes the value with the highest NumberInAttribute as the latest one.
 */
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Common.Models.Nkw
{
    #region NkwAttributeItem

    public class NkwAttributeItem
    {
        #region id

        public int Id { get; set; }

        #endregion id

        #region nkwObjectId

        public int NkwObjectId { get; set; }

        #endregion nkwObjectId

        #region name

        public string Name { get; set; }

        #endregion name

        #region fullName

        public string FullName { get; set; }

        #endregion fullName

        #region number

        public int? Number { get; set; }

        #endregion number

        #region numberInObject

        public int NumberInObject { get; set; }

        #endregion numberInObject

        #region nkwAttributeType

        public string NkwAttributeType { get; set; }

        #endregion nkwAttributeType

        #region NkwObjects

        public virtual ICollection<NkwObjectItem> NkwObjects { get; set; }

        #endregion NkwObjects

        #region NkwAttributeValues

        /// <summary>
        /// Typed as a List here, while the KRS counterpart uses ICollection.
        /// </summary>
        public virtual List<NkwAttributeValueItem> NkwAttributeValues { get; set; }

        public NkwAttributeValueItem GetLastNkwAttributeValue()
        {
            // Returns null when there are no values, and on a tie the earlier item wins, since the
            // sort keeps the original order. A null NkwAttributeValues list throws.
            return NkwAttributeValues.OrderByDescending(v => v.NumberInAttribute).FirstOrDefault();
        }

        #endregion NkwAttributeValues

        #region NkwObject

        public virtual NkwObjectItem NkwObject { get; set; }

        #endregion NkwObject
    }

    #endregion NkwAttributeItem

    
}
