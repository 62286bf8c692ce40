/*
 * Entity for one object in an NKW table. It carries entity details (name, type, location, PESEL,
 * REGON, KRS), parcel and district data, disconnection and connection register numbers with areas,
 * and a related registration number with its info and domain name. Through two nullable keys it
 * can sit under a table or under an attribute, and it holds its own attributes. GetNkwAttribute
 * returns the first attribute of an exact type.
 */
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Common.Models.Nkw
{
    #region NkwObjectItem

    public class NkwObjectItem
    {
        #region id

        public int Id { get; set; }

        #endregion id

        #region nkwTableId

        /// <summary>
        /// This key is nullable, as NkwAttributeId is, so an object need not belong to a table.
        /// </summary>
        public int? NkwTableId { get; set; }

        #endregion nkwTableId

        #region nkwAttributeId

        public int? NkwAttributeId { get; set; }

        #endregion nkwAttributeId

        #region number

        /// <summary>
        /// NkwTableItem.GetNkwObject(string) matches this value ignoring case, and an empty value
        /// is what a null or empty lookup finds.
        /// </summary>
        public string Number { get; set; }

        #endregion number

        #region numberInParent

        /// <summary>
        /// NkwTableItem.GetNkwObject(int) sorts objects by this value, and null values sort first.
        /// </summary>
        public int? NumberInParent { get; set; }

        #endregion numberInParent

        #region infoType

        public string InfoType { get; set; }

        #endregion infoType

        #region entityName

        public string EntityName { get; set; }

        #endregion entityName

        #region entityType

        public string EntityType { get; set; }

        #endregion entityType

        #region entityLocation

        public string EntityLocation { get; set; }

        #endregion entityLocation

        #region pesel

        public string PESEL { get; set; }

        #endregion pesel

        #region regon

        public string REGON { get; set; }

        #endregion regon

        #region krs

        public string KRS { get; set; }

        #endregion krs

        #region parcelIdentifier

        public string ParcelIdentifier { get; set; }

        #endregion parcelIdentifier

        #region parcelNumber

        public string ParcelNumber { get; set; }

        #endregion parcelNumber

        #region districtNumber

        public string DistrictNumber { get; set; }

        #endregion districtNumber

        #region districtName

        public string DistrictName { get; set; }

        #endregion districtName

        #region disconnectionRegisterNumber

        public string DisconnectionRegisterNumber { get; set; }

        #endregion disconnectionRegisterNumber

        #region disconnectionArea

        /// <summary>
        /// Areas are kept as text, so no unit or number parsing happens here.
        /// </summary>
        public string DisconnectionArea { get; set; }

        #endregion disconnectionArea

        #region connectionRegisterNumber

        public string ConnectionRegisterNumber { get; set; }

        #endregion connectionRegisterNumber

        #region connectionArea

        public string ConnectionArea { get; set; }

        #endregion connectionArea

        #region relatedRegistrationNumber

        public string RelatedRegistrationNumber { get; set; }

        #endregion relatedRegistrationNumber

        #region relatedRegistrationNumberInfo

        public string RelatedRegistrationNumberInfo { get; set; }

        #endregion relatedRegistrationNumberInfo

        #region relatedRegistrationNumberDomainName

        public string RelatedRegistrationNumberDomainName { get; set; }

        #endregion relatedRegistrationNumberDomainName

        #region NkwAttributes

        public virtual ICollection<NkwAttributeItem> NkwAttributes { get; set; }

        public NkwAttributeItem GetNkwAttribute(string nkwAttributeType)
        {
            // Case-sensitive exact match; untyped attributes are skipped, none gives null, and a
            // null NkwAttributes collection throws.
            return NkwAttributes.FirstOrDefault(a => a.NkwAttributeType != null && a.NkwAttributeType.Equals(nkwAttributeType));
        }

        #endregion NkwAttributes

        #region NkwTable

        public virtual NkwTableItem NkwTable { get; set; }

        #endregion NkwTable

        #region NkwAttribute

        public virtual NkwAttributeItem NkwAttribute { get; set; }

        #endregion
    }

    #endregion NkwObjectItem
}
