/*
 * Entity for one NKW table within a section, holding its objects. An object can be fetched by
 * zero-based position in NumberInParent order, or by its Number text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Common.Models.Nkw
{
    #region NkwTableItem

    public class NkwTableItem
    {
        #region id

        public int Id { get; set; }

        #endregion id

        #region nkwSectionId

        public int NkwSectionId { get; set; }

        #endregion nkwSectionId

        #region title

        public string Title { get; set; }

        #endregion title

        #region number

        public string Number { get; set; }

        #endregion number

        #region numberInSection

        public int NumberInSection { get; set; }

        #endregion numberInSection

        #region nkwTableType

        /// <summary>
        /// NkwSectionItem.GetNkwTable matches this value exactly, so it must hold the same code
        /// text as the caller passes.
        /// </summary>
        public string NkwTableType { get; set; }

        #endregion nkwTableType

        #region NkwObjects

        public virtual ICollection<NkwObjectItem> NkwObjects { get; set; }

        public NkwObjectItem GetNkwObject(int index)
        {
            // With objects numbered 1, 2 and null, the sort puts null first, so index 0 gives the
            // unnumbered object and index 3 gives null; a negative index also returns null.
            if (NkwObjects.Count > index)
                return NkwObjects.OrderBy(o => o.NumberInParent).ElementAtOrDefault(index);
            return null;
        }

        public NkwObjectItem GetNkwObject(string number)
        {
            // A null or empty number finds the first unnumbered object. Otherwise the match
            // ignores case, and an object whose Number is null does not match.
            if (string.IsNullOrEmpty(number))
                return NkwObjects.FirstOrDefault(o => string.IsNullOrEmpty(o.Number));
            else
                return NkwObjects.FirstOrDefault(o => string.Equals(o.Number, number, StringComparison.InvariantCultureIgnoreCase));
        }

        #endregion NkwObjects

        #region NkwSection

        public virtual NkwSectionItem NkwSection { get; set; }

        #endregion NkwSection
    }

    #endregion NkwTableItem
}
