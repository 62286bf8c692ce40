/*
 * Entity for one KRS table within a section, holding its objects. An object can be fetched by
 * zero-based position in NumberInParent order, or by its Number text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Common.Models.Krs
{
    #region KrsTableItem

    public class KrsTableItem
    {
        #region id

        public int Id { get; set; }

        #endregion id

        #region krsSectionId

        public int KrsSectionId { get; set; }

        #endregion krsSectionId

        #region title

        public string Title { get; set; }

        #endregion title

        #region number

        public string Number { get; set; }

        #endregion number

        #region numberInSection

        public int NumberInSection { get; set; }

        #endregion numberInSection

        #region krsTableType

        public string KrsTableType { get; set; }

        #endregion krsTableType

        #region KrsObjects

        public virtual ICollection<KrsObjectItem> KrsObjects { get; set; }

        public KrsObjectItem GetKrsObject(int index)
        {
            // With three objects, index 2 gives the last in sorted order and index 3 gives null; a
            // negative index also yields null through ElementAtOrDefault.
            if (KrsObjects.Count > index)
                return KrsObjects.OrderBy(o => o.NumberInParent).ElementAtOrDefault(index);
            return null;
        }

        public KrsObjectItem GetKrsObject(string number)
        {
            // An empty number selects the first object with no Number; otherwise the match ignores
            // case.
            if (string.IsNullOrEmpty(number))
                return KrsObjects.FirstOrDefault(o => string.IsNullOrEmpty(o.Number));
            else
                return KrsObjects.FirstOrDefault(o => o.Number.Equals(number, StringComparison.InvariantCultureIgnoreCase));
        }

        #endregion KrsObjects

        #region KrsSection

        public virtual KrsSectionItem KrsSection { get; set; }

        #endregion KrsSection
    }

    #endregion KrsTableItem
}
