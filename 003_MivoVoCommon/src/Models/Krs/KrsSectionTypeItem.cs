/*
 * Lookup entity for KRS section types, keyed by a string Type, plus static strings for the section
 * codes "KRS", "Docs" and "D1" through "D6".
 */
using System.ComponentModel.DataAnnotations;

namespace MivoVo.Common.Models.Krs
{
    #region KrsSectionTypeItem

    public class KrsSectionTypeItem
    {
        #region type

        [Key]
        public string Type { get; set; }

        #endregion type

        #region name

        public string Name { get; set; }

        #endregion name

        #region KrsSectionTypes

        /// <summary>
        /// Codes are short tags matched as written, and each trailing comment names the section
        /// heading for its code.
        /// </summary>
        public static string SECTION_KRS = "KRS"; //1._Dane_podmiotu_z_KRS
        public static string SECTION_DOCS = "Docs"; //Podstawa_wpisu
        public static string SECTION_D1 = "D1"; //2._Dzial_1
        public static string SECTION_D2 = "D2"; //3._Dzial_2
        public static string SECTION_D3 = "D3"; //4._Dzial_3
        public static string SECTION_D4 = "D4"; //5._Dzial_4
        public static string SECTION_D5 = "D5"; //6._Dzial_5
        public static string SECTION_D6 = "D6"; //7._Dzial_6

        #endregion KrsSectionTypes
    }

    #endregion KrsSectionTypeItem
}
