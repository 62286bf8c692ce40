using MivoVo.Common.Models.Nkw;
using System;
using System.Globalization;
using System.Linq;

namespace MivoVo.Common.Reports.Nkw.Info
{
    public class NkwDocumentInfo
    {
        public static string DOCUMENT_TYPE_AKT_NOTARIALNY = "Akt notarialny";

        public static string GetRaportLine(NkwDocumentItem nkwDocumentItem)
        {
            // Fields are joined as they are, so a value that itself contains a semicolon shifts
            // every later column of the row.
            return string.Join(";",
                    nkwDocumentItem.Index.ToString(CultureInfo.InvariantCulture),
                    nkwDocumentItem.DocumentType,
                    nkwDocumentItem.Author,
                    nkwDocumentItem.Date,
                    nkwDocumentItem.Signature,
                    nkwDocumentItem.Location,
                    nkwDocumentItem.Title);
        }

        public static string GetEmptyRaportLine()
        {
            // Seven blank fields matching the seven columns of the header, so rows without a
            // document keep the columns aligned.
            return " ; ; ; ; ; ; ";
        }

        public static string GetRaportHeader()
        {
            return string.Join(";",
                    "Indeks dokumentu",
                    "Rodzaj dokumentu",
                    "Nazwa podmiotu wydającego dokument",
                    "Data wydania",
                    "Numer dokumentu",
                    "Siedziba podmiotu / notariusza",
                    "Podstawa wpisu w KW");
        }
    }
}
