/*
 * Entity for one value of a KRS attribute. It carries an optional version, a From and To pair kept
 * as strings, the value text, and NumberInAttribute, which gives its position among the
 * attribute's values.
 */
namespace MivoVo.Common.Models.Krs
{
    #region KrsAttributeValueItem

    public class KrsAttributeValueItem
    {
        #region id

        public int Id { get; set; }

        #endregion id

        #region krsAttributeId

        public int KrsAttributeId { get; set; }

        #endregion krsAttributeId

        #region version

        public int? Version { get; set; }

        #endregion version

        #region from

        public string From { get; set; }

        #endregion from

        #region to

        public string To { get; set; }

        #endregion to

        #region value

        public string Value { get; set; }

        #endregion value

        #region numberInAttribute

        /// <summary>
        /// GetLastKrsAttributeValue treats the value with the highest number as the latest one.
        /// </summary>
        public int NumberInAttribute { get; set; }

        #endregion numberInAttribute

        #region KrsAttribute

        public virtual KrsAttributeItem KrsAttribute { get; set; }

        #endregion KrsAttribute
    }

    #endregion KrsAttributeValueItem
}
