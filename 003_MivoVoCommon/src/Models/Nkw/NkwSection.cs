/*
 * Holds two NKW types. The first is a lookup entity keyed by string Type, with static strings for
 * section codes. The second is the section entity itself: it is typed by NkwSectionType, ordered
 * by NumberInDocument and holds its tables. GetNkwTable returns the first of its tables that has a
 * given type.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace MivoVo.Common.Models.Nkw
{
    #region NkwSectionTypeItem

    public class NkwSectionTypeItem
    {
        #region type

        [Key]
        public string Type { get; set; }

        #endregion type

        #region name

        public string Name { get; set; }

        #endregion name

        #region NkwSectionTypes

        /// <summary>
        /// Codes contain spaces and Polish letters, e.g. "DZIAŁ I-O", so spelling, spacing and
        /// diacritics all count when they are compared with string Equals, which is ordinal.
        /// </summary>
        public static string SECTION_OKW = "OKW";
        public static string SECTION_DZIAL_I_O = "DZIAŁ I-O"; // 2._DZIAL_I-O_OZNACZENIE_NIERUCHOMOSCI
        public static string SECTION_DZIAL_I_SP = "DZIAŁ I-SP"; // 3._DZIAL_I-SP_SPIS_PRAW_ZWIAZANYCH_Z_WIE
        public static string SECTION_DZIAL_II = "DZIAŁ II"; // 4._DZIAL_II_WLASNOSC_I_PRAWO_UZYTKOWANIA_WIECZYSTEGO
        public static string SECTION_DZIAL_III = "DZIAŁ III"; // 5._DZIAL_III_PRAWA
        public static string SECTION_DZIAL_IV = "DZIAŁ IV";
        public static string SECTION_WZTKW = "WZTKW";
        public static string SECTION_WIPWWKW = "WiPWwKW";

        #endregion NkwSectionTypes
    }

    #endregion NkwSectionTypeItem


    #region NkwSectionItem

    public class NkwSectionItem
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

        #region numberInDocument

        public int NumberInDocument { get; set; }

        #endregion numberInDocument

        #region nkwSectionType

        public string NkwSectionType { get; set; }

        #endregion nkwSectionType

        #region NkwTables

        public virtual ICollection<NkwTableItem> NkwTables { get; set; }

        public NkwTableItem GetNkwTable(string nkwTableType)
        {
            // Ordinal, case-sensitive match on NkwTableType, e.g. "1.4.1" does not match "1.4";
            // untyped tables are skipped and null is returned when none matches.
            return NkwTables.FirstOrDefault(t => t.NkwTableType != null && t.NkwTableType.Equals(nkwTableType));
        }

        #endregion NkwTables

        #region Document

        public virtual DocumentItem Document { get; set; }

        #endregion Document
    }

    #endregion NkwSectionItem
}
