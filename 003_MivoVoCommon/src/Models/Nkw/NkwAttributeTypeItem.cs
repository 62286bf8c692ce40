/*
 * Describes the NKW attribute types: a keyed entity with Type, Name and Description. It also holds
 * a set of static strings, each a Polish attribute label. Other code can refer to these labels by
 * field name instead of repeating the literal text. The labels are plain static fields, not const
 * or readonly. They are shared process-wide, and an assignment to one changes it for every reader.
 */
using System.ComponentModel.DataAnnotations;

namespace MivoVo.Common.Models.Nkw
{
    public class NkwAttributeTypeItem
    {
        /// <summary>
        /// These values are read at run time and are compared as ordinary strings. Spelling,
        /// spacing, diacritics and case must therefore match stored text exactly: "Imię pierwsze"
        /// is not equal to "Imie pierwsze". Renaming a field is harmless, but editing its value
        /// changes what it matches.
        /// </summary>
        public static string ATTRIBUTE_DANE_ADRESOWE = "Dane adresowe";
        public static string ATTRIBUTE_DRUGI_CZLON_NAZWISKA_ZLOZONEGO = "Drugi człon nazwiska złożonego";
        public static string ATTRIBUTE_DZIELNICA = "Dzielnica";
        public static string ATTRIBUTE_GMINA = "Gmina";
        public static string ATTRIBUTE_IDENTYFIKATOR_BUDYNKU = "Identyfikator budynku";
        public static string ATTRIBUTE_IDENTYFIKATOR_DZIALKI = "Identyfikator działki";
        public static string ATTRIBUTE_IDENTYFIKATOR_LOKALU = "Identyfikator lokalu";
        public static string ATTRIBUTE_IMIE_DRUGIE = "Imię drugie";
        public static string ATTRIBUTE_IMIE_MATKI = "Imię matki";
        public static string ATTRIBUTE_IMIE_OJCA = "Imię ojca";
        public static string ATTRIBUTE_IMIE_PIERWSZE = "Imię pierwsze";
        public static string ATTRIBUTE_KRS = "KRS";
        public static string ATTRIBUTE_KSIEGA_POWIAZANA = "Księga powiązana";
        public static string ATTRIBUTE_KSIEGA_WSPOLOBCIAZONA = "Księga współobciążona";
        public static string ATTRIBUTE_LISTA_NIERUCHOMOSCI_WSPOLOBCIAZONYCH = "Lista nieruchomości współobciążonych";
        public static string ATTRIBUTE_LISTA_WSKAZAN_UDZIALOW_W_PRAWIE = "Lista wskazań udziałów w prawie";
        public static string ATTRIBUTE_MIEJSCOWOSC = "Miejscowość";
        public static string ATTRIBUTE_NAPIS = "Napis";
        public static string ATTRIBUTE_NAZWA_OBREBU = "Nazwa obrębu";
        public static string ATTRIBUTE_NAZWA_PODMIOTU = "Nazwa podmiotu";
        public static string ATTRIBUTE_NAZWA_SADU = "Nazwa sądu";
        public static string ATTRIBUTE_NAZWISKO_PIERWSZY_CZLON_NAZWISKA_ZLOZONEGO = "Nazwisko / pierwszy człon nazwiska złożonego";
        public static string ATTRIBUTE_NUMER_BUDYNKU = "Numer budynku";
        public static string ATTRIBUTE_NUMER_DZIALKI = "Numer działki";
        public static string ATTRIBUTE_NUMER_HIPOTEKI_ROSZCZENIA = "Numer hipoteki (roszczenia)";
        public static string ATTRIBUTE_NUMER_KSIEGI = "Numer księgi";
        public static string ATTRIBUTE_NUMER_LOKALU = "Numer lokalu";
        public static string ATTRIBUTE_NUMER_OBREBU = "Numer obrębu";
        public static string ATTRIBUTE_NUMER_PRAWA = "Numer prawa";
        public static string ATTRIBUTE_NUMER_UDZIALU_W_PRAWIE = "Numer udziału w prawie";
        public static string ATTRIBUTE_NUMER_WPISU = "Numer wpisu";
        /// <summary>
        /// This value and the three other Przyłączenie/Odłączenie values join a prefix and a
        /// sub-name with a period inside one string. Each is a single label; this class does not
        /// split or resolve it as a path.
        /// </summary>
        public static string ATTRIBUTE_ODLACZENIE_NUMER_KSIEGI = "Odłączenie.Numer księgi";
        public static string ATTRIBUTE_ODLACZENIE_OBSZAR = "Odłączenie.Obszar";
        public static string ATTRIBUTE_OZNACZENIE_WYDZALU = "Oznaczenie wydziału";
        public static string ATTRIBUTE_PESEL = "PESEL";
        public static string ATTRIBUTE_POWIAT = "Powiat";
        public static string ATTRIBUTE_PRZEZNACZENIE_BUDYNKU = "Przeznaczenie budynku";
        public static string ATTRIBUTE_PRZEZNACZENIE_LOKALU = "Przeznaczenie lokalu";
        public static string ATTRIBUTE_PRZYLACZENIE_NUMER_KSIEGI = "Przyłączenie.Numer księgi";
        public static string ATTRIBUTE_PRZYLACZENIE_OBSZAR = "Przyłączenie.Obszar";
        public static string ATTRIBUTE_REGON = "REGON";
        public static string ATTRIBUTE_RODZAJ_HIPOTEKI_ROSZCZENIA = "Rodzaj hipoteki (roszczenia)";
        public static string ATTRIBUTE_RODZAJ_PRAWA = "Rodzaj prawa";
        public static string ATTRIBUTE_RODZAJ_WPISU = "Rodzaj wpisu";
        public static string ATTRIBUTE_RODZAJ_WSPOLNOSCI = "Rodzaj wspólności";
        public static string ATTRIBUTE_SIEDZIBA_PODMIOTU = "Siedziba podmiotu";
        public static string ATTRIBUTE_SPOSOB_KORZYSTANIA = "Sposób korzystania";
        public static string ATTRIBUTE_SUMA = "Suma";
        public static string ATTRIBUTE_SUMA_SLOWNIE = "Suma słownie";
        public static string ATTRIBUTE_TRESC_PRAWA = "Treść prawa";
        public static string ATTRIBUTE_TRESC_WPISU = "Treść wpisu";
        public static string ATTRIBUTE_TYP_KSIEGI = "Typ księgi";
        public static string ATTRIBUTE_ULICA = "Ulica";
        public static string ATTRIBUTE_WALUTA_SUMY = "Waluta sumy";
        public static string ATTRIBUTE_WIELKOSC_UDZIALU = "Wielkość udziału";
        public static string ATTRIBUTE_WOJEWODZTWO = "Województwo";

        /// <summary>
        /// Type is the primary key, so each type string can be stored once. Nothing here links Name
        /// or Description to the static labels above.
        /// </summary>
        [Key]
        public string Type { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
