/*
 * Lookup entity for KRS table types, keyed by a string Type, plus static strings for table codes
 * such as "1.1" or "5.1", grouped by section in comments.
 */
using System.ComponentModel.DataAnnotations;

namespace MivoVo.Common.Models.Krs
{
    #region KrsTableTypeItem

    public class KrsTableTypeItem
    {
        #region type

        [Key]
        public string Type { get; set; }

        #endregion type

        #region name

        public string Name { get; set; }

        #endregion name

        #region KrsTableTypes

        //1._Dane_podmiotu_z_KRS
        public static string TABLE_1_1 = "1.1"; //0._DANE_CZYNNE
        /// <summary>
        /// Codes are plain text, so KrsSectionItem.GetKrsTable matches them against KrsTableType
        /// with exact, case-sensitive Equals and never compares them as numbers.
        /// </summary>
        public static string TABLE_1_2 = "1.2"; //0.1._DANE_POWOLANEGO_ORGANU
        public static string TABLE_1_3 = "1.3"; //_0.2._ORGANIZACJA_JEDNOSTKI_TERYTORIALNEJ
        public static string TABLE_1_4 = "1.4"; //41._DANE_FUNDATORA
        public static string TABLE_1_7 = "1.7"; //Ewidencja

        //2._Dzial_1
        public static string TABLE_2_1 = "2.1"; //1._WYKAZ_WSPOLNIKOW
        public static string TABLE_2_2 = "2.2"; //2._ZMIENIONA_LISTA_UDZIALOWCOW
        public static string TABLE_2_3 = "2.3"; //Lista_udzialow

        //Bankruptcy
        public static string TABLE_5_1 = "5.1"; //5_UPADLOSC_I_UORN

        //3._Dzial_2
        public static string TABLE_6_1 = "6.1"; //1_BEZ_LIKWIDATOROW

        #endregion KrsTableTypes
    }

    #endregion KrsTableTypeItem
}
