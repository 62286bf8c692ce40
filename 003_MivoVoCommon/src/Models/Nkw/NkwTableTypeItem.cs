using System.ComponentModel.DataAnnotations;

namespace MivoVo.Common.Models.Nkw
{
    #region NkwTableTypeItem

    /// <summary>
    /// Table type record keyed by its code; the static fields list the codes that lookups by
    /// NkwTableType compare against.
    /// </summary>
    public class NkwTableTypeItem
    {
        #region type

        [Key]
        public string Type { get; set; }

        #endregion type

        #region name

        public string Name { get; set; }

        #endregion name

        #region NkwTableTypes

        //1._OZNACZENIE_EGZEMPLARZA_DZIALY_OKW
        public static string TABLE_0_1 = "0.1"; //Identyfikator
        public static string TABLE_0_2 = "0.2"; //Informacja o operacie kartograficznym, na którym została założona księga wieczysta
        public static string TABLE_0_3 = "0.3"; //Numer ewidencyjny projektu budowlanego
        public static string TABLE_0_4 = "0.4"; //Informacja o metadanych

        //2._DZIAL_I-O_OZNACZENIE_NIERUCHOMOSCI
        public static string TABLE_1_1 = "1.1"; //Oznaczenie nieruchomości
        public static string TABLE_1_2 = "1.2"; //Oznaczenie nieruchomości (zmiany)
        public static string TABLE_1_3 = "1.3"; //Oznaczenie nieruchomości (zamknięcia)
        public static string TABLE_1_4_1 = "1.4.1"; //Lokal samodzielny
        public static string TABLE_1_4_2 = "1.4.2"; //Budynek
        public static string TABLE_1_4_3 = "1.4.3"; //Garaż
        public static string TABLE_1_4_4 = "1.4.4"; //Inny samodzielny przedmiot własności
        public static string TABLE_1_5 = "1.5"; //Rejestry VI - VII
        public static string TABLE_1_6 = "1.6"; //Wykaz zmian
        public static string TABLE_1_9 = "1.9"; //Numery poprzedniej księgi wieczystej
        public static string TABLE_1_10 = "1.10"; //Sposób korzystania
        public static string TABLE_1_11_1 = "1.11.1"; //Rodzaj odwzorowania
        public static string TABLE_1_11_2 = "1.11.2"; //Przeznaczenie w studium lub planie
        public static string TABLE_1_11_3 = "1.11.3"; //Wartość nieruchomości ogółem

        //3._DZIAL_I-SP_SPIS_PRAW_ZWIAZANYCH_Z_WIE
        public static string TABLE_2_1 = "2.1"; //Praw związane z własnością
        public static string TABLE_2_2_1 = "2.2.1"; //Prawo użytkowania wieczystego, trwałego zarządu
        public static string TABLE_2_2_2 = "2.2.2"; //Zmiany prawa użytkowania wieczystego
        public static string TABLE_2_2_3 = "2.2.3"; //Wygaśnięcie prawa użytkowania wieczystego
        public static string TABLE_2_2_4 = "2.2.4"; //Współużytkownik wieczysty
        public static string TABLE_2_2_5 = "2.2.5"; //Sposób korzystania z gruntów rolnych i leśnych
        public static string TABLE_2_3 = "2.3"; //Wykaz udziałów
        public static string TABLE_2_4_1 = "2.4.1"; //Hipoteka umowna kaucyjna
        public static string TABLE_2_4_2 = "2.4.2"; //Hipoteka umowna zwykła albo umowna łączna
        public static string TABLE_2_4_3 = "2.4.3"; //Hipoteka przymusowa sądowa zwykła
        public static string TABLE_2_4_4 = "2.4.4"; //Hipoteka przymusowa łączna
        public static string TABLE_2_4_5 = "2.4.5"; //Hipoteka przymusowa z art. 92 ust. 3 u.k.w.h.
        public static string TABLE_2_4_6 = "2.4.6"; //Hipoteka akcesoryjna
        public static string TABLE_2_5_1 = "2.5.1"; //Wierzytelności z zastrzeżeniem sądu polubownego
        public static string TABLE_2_5_2 = "2.5.2"; //Ugoda
        public static string TABLE_2_5_3 = "2.5.3"; //Europejski Tytuł Egzekucyjny
        public static string TABLE_2_5_4 = "2.5.4"; //Hipoteka przeniesiona z dotychczasowej ksiąg wieczystych
        public static string TABLE_2_5_5 = "2.5.5"; //Wykaz wierzytelności przeniesionych z dotychczasowej ksiąg wieczystych

        //4._DZIAL_II_WLASNOSC_I_PRAWO_UZYTKOWANIA_WIECZYSTEGO
        public static string TABLE_3_1 = "3.1"; //Właściciel
        public static string TABLE_3_2 = "3.2"; //Użytkownik wieczysty
        public static string TABLE_3_3 = "3.3"; //Wykaz wspólników pracowniczego ogrodu działkowego
        public static string TABLE_3_4_1 = "3.4.1"; //Prawo użytkowania wieczystego przyszłej nieruchomości
        public static string TABLE_3_4_2 = "3.4.2"; //Właściciel przyszłej nieruchomości
        public static string TABLE_3_4_3 = "3.4.3"; //Użytkownik wieczysty (współużytkownik wieczysty)
        public static string TABLE_3_4_4 = "3.4.4"; //Pracowniczy Ogród Działkowy
        public static string TABLE_3_4_5 = "3.4.5"; //Wspólnik pracowniczego ogrodu działkowego

        //5._DZIAL_III_PRAWA
        public static string TABLE_4_1 = "4.1"; //Ograniczenie w rozporządzaniu nieruchomością
        public static string TABLE_4_2 = "4.2"; //Roszczenia
        public static string TABLE_4_3 = "4.3"; //Użytkownik lub pracowniczy ogród działkowy
        public static string TABLE_4_4_1 = "4.4.1"; //Prawo do nabycia nieruchomości
        public static string TABLE_4_4_2 = "4.4.2"; //Prawo realne przesyłu
        public static string TABLE_4_4_3 = "4.4.3"; //Prawo realne zabudowy
        public static string TABLE_4_4_4 = "4.4.4"; //Służebność gruntowa
        public static string TABLE_4_4_5 = "4.4.5"; //Inne prawo

        //6._SEKCJA_DZIAL_III_SPECJALNY
        public static string TABLE_ZRDW = "ZRDW"; //Zamienione roszczenia o dostarczenie (wydanie) określonych rzeczy (działka gruntu z budynkami) na roszczenia o zapłatę sumy pieniężnej (odszkodowania)
        public static string TABLE_ZRPW = "ZRPW"; //Zamienione roszczenia o przeniesienie własności określonych rzeczy (działka gruntu z budynkami) na roszczenia o zapłatę sumy pieniężnej (odszkodowania)

        #endregion NkwTableTypes
    }

    #endregion NkwTableTypeItem
}
