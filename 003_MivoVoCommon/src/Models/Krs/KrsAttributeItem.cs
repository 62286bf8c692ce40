/*
 * Entity for one attribute of a KRS object, with a link back to its object and a collection of
 * values. GetLastKrsAttributeValue takes the value with the highest NumberInAttribute as the
 * latest one.
 */
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Common.Models.Krs
{
    #region KrsAttributeItem

    public class KrsAttributeItem
    {
        #region id

        public int Id { get; set; }

        #endregion id

        #region krsObjectId

        public int KrsObjectId { get; set; }

        #endregion krsObjectId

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

        #region krsAttributeType

        public string KrsAttributeType { get; set; }

        #endregion krsAttributeType

        #region KrsObjects

        public virtual ICollection<KrsObjectItem> KrsObjects { get; set; }

        #endregion KrsObjects

        #region KrsAttributeValues

        public virtual ICollection<KrsAttributeValueItem> KrsAttributeValues { get; set; }

        public KrsAttributeValueItem GetLastKrsAttributeValue()
        {
            // Returns null when there are no values, and on a tie the earlier item in the
            // collection wins, since OrderByDescending keeps the original order. A null
            // KrsAttributeValues collection throws.
            return KrsAttributeValues.OrderByDescending(v => v.NumberInAttribute).FirstOrDefault();
        }

        #endregion KrsAttributeValues

        #region KrsObject

        public virtual KrsObjectItem KrsObject { get; set; }

        #endregion KrsObject
    }

    #endregion KrsAttributeItem
}
