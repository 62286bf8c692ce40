/*
 * Entity for one object in a KRS table. It carries entity details such as name, type, location,
 * KRS, NIP, PESEL, REGON, legal form and a bankruptcy flag. Through two nullable keys it can sit
 * under a table or under an attribute, and it holds its own attributes. GetKrsAttribute finds one
 * of them by exact type.
 */
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Common.Models.Krs
{
    #region KrsObjectItem

    public class KrsObjectItem
    {
        #region id

        public int Id { get; set; }

        #endregion id

        #region krsTableId

        /// <summary>
        /// This key is nullable, as KrsAttributeId is, so an object need not have a parent table.
        /// </summary>
        public int? KrsTableId { get; set; }

        #endregion krsTableId

        #region krsAttributeId

        public int? KrsAttributeId { get; set; }

        #endregion krsAttributeId

        #region number

        public string Number { get; set; }

        #endregion number

        #region numberInParent

        /// <summary>
        /// KrsTableItem.GetKrsObject(int) sorts objects by this value, and null values sort first.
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

        #region krs

        public string KRS { get; set; }

        #endregion krs

        #region nip

        public string NIP { get; set; }

        #endregion nip

        #region pesel

        public string PESEL { get; set; }

        #endregion pesel

        #region regon

        public string REGON { get; set; }

        #endregion regon

        #region legalForm

        public string LegalForm { get; set; }

        #endregion legalForm

        #region bankruptcy

        public bool Bankruptcy { get; set; }

        #endregion bankruptcy

        #region KrsAttributes

        public virtual ICollection<KrsAttributeItem> KrsAttributes { get; set; }

        public KrsAttributeItem GetKrsAttribute(string krsAttributeType)
        {
            // Returns the first attribute whose type equals the argument, case-sensitive; untyped
            // attributes are skipped, none gives null, and a null KrsAttributes collection throws.
            return KrsAttributes.FirstOrDefault(a => a.KrsAttributeType != null && a.KrsAttributeType.Equals(krsAttributeType));
        }

        #endregion KrsAttributes

        #region KrsTable

        public virtual KrsTableItem KrsTable { get; set; }

        #endregion KrsTable

        #region KrsAttribute

        public virtual KrsAttributeItem KrsAttribute { get; set; }

        #endregion
    }

    #endregion KrsObjectItem
}
