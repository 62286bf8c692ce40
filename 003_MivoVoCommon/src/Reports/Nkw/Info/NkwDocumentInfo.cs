/*
 * Builds the semicolon-separated rows that describe one document in a report: a header of seven
 * column titles, one data row per document item, and a blank placeholder row. The header and both
 * kinds of row have the same seven columns, in the same order.
 */
using MivoVo.Common.Models.Nkw;
using System;
using System.Globalization;
using System.Linq;

namespace MivoVo.Common.Reports.Nkw.Info
{
    public class NkwDocumentInfo
    {
        public static string DOCUMENT_TYPE_AKT_NOTARIALNY = "Akt notarialny";

        /// <summary>
        /// Columns come out in header order: index, type, author, date, number (Signature),
        /// location, title. A null field becomes an empty column, because string.Join writes null
        /// as an empty string. The index is formatted with the invariant culture, so it looks the
        /// same on any machine.
        /// </summary>
        public static string GetRaportLine(NkwDocumentItem nkwDocumentItem)
        {
            // Semicolons inside free-text fields become commas, so the document keeps its seven
            // columns, as in NkwDocumentsReport.
            return string.Join(";",
                    nkwDocumentItem.Index.ToString(CultureInfo.InvariantCulture),
                    nkwDocumentItem.DocumentType?.Replace(';', ','),
                    nkwDocumentItem.Author?.Replace(';', ','),
                    nkwDocumentItem.Date,
                    nkwDocumentItem.Signature?.Replace(';', ','),
                    nkwDocumentItem.Location?.Replace(';', ','),
                    nkwDocumentItem.Title?.Replace(';', ','));
        }

        public static string GetEmptyRaportLine()
        {
            // Six semicolons give seven columns that hold only spaces. This keeps the row the same
            // width as the header.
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
