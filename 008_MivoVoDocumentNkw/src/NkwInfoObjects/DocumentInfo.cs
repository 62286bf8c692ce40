/*
 * Parses the row block of one application entry into its index, number, document type, metadata
 * entries and location entries, and renders them as semicolon-separated report lines. The
 * constructor validates the first row and reads the type from the second. It then splits the
 * remaining rows at the first row containing "Położenie dokumentu": rows before it go to
 * DocumentMetadataInfo and rows after it go to DocumentLocationInfo. GetDocuments fetches already
 * parsed entries from a section's summary table.
 */
using log4net.Repository.Hierarchy;
using MivoVo.Document.Docx;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public class DocumentInfo : RowInfosValueBase
    {
        public readonly string Index;
        public readonly string Number;
        public readonly string DocumentType;

        public readonly List<DocumentMetadataInfo> DocumentMetadata;

        public readonly List<DocumentLocationInfo> DocumentLocation;

        /// <summary>
        /// Matches an optional single leading character, then "Rubryka" or "Podrubryka" and " - ",
        /// and captures the rest as the type; "Rubryka - abc" yields "abc".
        /// </summary>
        private readonly Regex typDokumentuRegex = new Regex("^(?:.)?(?:Rubryka|Podrubryka) - (.*)$");

        public DocumentInfo(List<RowInfo> rowInfos) : base(rowInfos, 0)
        {
            // Requires at least eight rows and a first row of at least three cells. The middle
            // cell of the first row must hold "Dane o wniosku", compared case-insensitively; cells
            // 0 and 2 give Index and Number.
            if (rowInfos.Count < 8)
                throw new Exception($"Błąd parsowania wniosku ERR1 [{rowInfos.First().Value}]");

            if (rowInfos[0].CellInfos.Count < 3)
                throw new Exception($"Błąd parsowania wniosku ERR2 [{rowInfos.First().Value}]");

            if (!rowInfos[0].CellInfos[1].Value.Equals("Dane o wniosku", StringComparison.InvariantCultureIgnoreCase))
                throw new Exception($"Błąd parsowania wniosku ERR3 [{rowInfos.First().Value}]");

            Index = rowInfos[0].CellInfos[0].Value;
            Number = rowInfos[0].CellInfos[2].Value;

            Match typDokumentuMatch = typDokumentuRegex.Match(rowInfos[1].Value);

            if (!typDokumentuMatch.Success)
                throw new Exception($"Błąd parsowania wniosku ERR4 [{rowInfos.First().Value}]");

            DocumentType = typDokumentuMatch.Groups[1].Value;

            RowInfo destRowInfo = rowInfos.FirstOrDefault(ri => ri.Value.Contains("Położenie dokumentu"));

            if (destRowInfo == null)
                throw new Exception($"Błąd parsowania wniosku ERR5 [{rowInfos.First().Value}]");

            int dest = rowInfos.IndexOf(destRowInfo);

            // Takes rows from index 2 up to the marker row, exclusive: a marker at index 6 gives
            // rows 2 to 5. The marker row itself goes to neither list, and a marker below index 2
            // gives a non-positive Take count and so no metadata rows.
            DocumentMetadata = DocumentMetadataInfo.GetDocumentMetadataInfo(rowInfos.Skip(2).Take(dest - 2).ToList(), DocumentType);

            DocumentLocation = DocumentLocationInfo.GetDocumentLocation(rowInfos.Skip(dest + 1).ToList());
        }

        public static string GetRaportHeader()
        {
            return $"Id dokumentu;Typ dokumentu;Podstawa wpisu w KW;Data dokumentu;Numer dokumentu;Wystawca dokumentu;Lokalizacja wystawcy dokumentu";
        }

        public static string GetEmptyRaportLine()
        {
            // Seven blank columns, the same width as the header.
            return $" ; ; ; ; ; ; ";
        }

        /// <summary>
        /// Only the last metadata entry fills the last five columns, matching the seven header
        /// columns.
        /// </summary>
        public string GetRaportLine()
        {
            DocumentMetadataInfo lastMetaData = DocumentMetadata.Last();

            // Fields are joined with ';', and semicolons inside the free-text fields become commas,
            // so the document keeps its seven columns.
            return $"{Index};{DocumentType?.Replace(';', ',')};{lastMetaData.Title?.Replace(';', ',')};{lastMetaData.Date};{lastMetaData.Signature?.Replace(';', ',')};{lastMetaData.Author?.Replace(';', ',')};{lastMetaData.Location?.Replace(';', ',')}";
        }

        /// <summary>
        /// Throws if the section is null or is not the applications section by name. It also throws
        /// if the section has no table whose Number equals the summary label, or if that table is
        /// not a NkwTable_ZRPW_Info, because the as-cast then returns null.
        /// </summary>
        public static Dictionary<string,DocumentInfo> GetDocuments(NkwSection section)
        {
            if (section == null)
                throw new Exception("Błąd pobrania dokumentów [ERR1]");

            if (!section.SectionName.Equals("WNIOSKI I PODSTAWY WPISÓW W KSIĘDZE WIECZYSTEJ", StringComparison.InvariantCultureIgnoreCase))
                throw new Exception("Błąd pobrania dokumentów [ERR2]");

            NkwTable_ZRPW_Info zestawienieWpisowIPodstaw = section.NkwTableInfos.FirstOrDefault(t => t.Number.Equals("Zestawienie rubryk - podstaw wpisów", StringComparison.InvariantCultureIgnoreCase)) as NkwTable_ZRPW_Info;

            if (zestawienieWpisowIPodstaw == null)
                throw new Exception("Błąd pobrania dokumentów [ERR3]");

            return zestawienieWpisowIPodstaw.Items;
        }
    }
}
