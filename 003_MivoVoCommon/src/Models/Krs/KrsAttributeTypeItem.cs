/*
 * Lookup entity for KRS attribute types, keyed by its Type string and carrying a name and
 * description. It also holds static strings for attribute type names, such as "Adres" or
 * "PESEL/REGON", written with Polish diacritics exactly as they appear in the text.
 */
using System.ComponentModel.DataAnnotations;

namespace MivoVo.Common.Models.Krs
{
    #region KrsAttributeTypeItem

    public class KrsAttributeTypeItem
    {
        #region type

        /// <summary>
        /// Type is the primary key through the Key attribute, so each type string can occur only
        /// once in this lookup.
        /// </summary>
        [Key]
        public string Type { get; set; }

        #endregion type

        #region name

        public string Name { get; set; }

        #endregion name

        #region description

        public string Description { get; set; }

        #endregion description

        #region KrsAttributeTypes

        /// <summary>
        /// Lookups such as KrsObjectItem.GetKrsAttribute compare types with case-sensitive string
        /// Equals, so a type name used from here must match the stored text exactly, diacritics and
        /// spaces included.
        /// </summary>
        public static string ATTRIBUTE_ADRES = "Adres";
        public static string ATTRIBUTE_DANE_OSOB_WCHODZACYCH_W_SKLAD_ORGANU = "Dane osób wchodzących w skład organu";
        public static string ATTRIBUTE_FIRMA_ODDZIALU = "Firma oddziału";
        public static string ATTRIBUTE_FUNKCJA = "Funkcja";
        public static string ATTRIBUTE_KRS = "KRS";
        public static string ATTRIBUTE_IMIONA = "Imiona";
        public static string ATTRIBUTE_NAZWA_ORGANU = "Nazwa organu";
        public static string ATTRIBUTE_NAZWA = "Nazwa";
        public static string ATTRIBUTE_NAZWA_PODMIOTU = "Nazwa podmiotu";
        public static string ATTRIBUTE_NAZWISKO = "Nazwisko";
        public static string ATTRIBUTE_NIP = "NIP";
        public static string ATTRIBUTE_OZNACZENIE_FORMY_PRAWNEJ = "Oznaczenie formy prawnej";
        public static string ATTRIBUTE_PESEL = "PESEL";
        /// <summary>
        /// Combined types like "PESEL/REGON" and "REGON/NIP" are values of their own, and exact
        /// matching never treats them as "PESEL", "REGON" or "NIP".
        /// </summary>
        public static string ATTRIBUTE_PESEL_REGON = "PESEL/REGON";
        public static string ATTRIBUTE_POSIADANE_PRZEZ_WSPOLNIKA_UDZIALY = "Posiadane przez wspólnika udziały";
        public static string ATTRIBUTE_REGON = "REGON";
        public static string ATTRIBUTE_REGON_NIP = "REGON/NIP";
        public static string ATTRIBUTE_RODZAJ_PROKURY = "Rodzaj prokury";
        public static string ATTRIBUTE_SIEDZIBA = "Siedziba";

        #endregion KrsAttributeTypes
    }

    #endregion KrsAttributeTypeItem
}
