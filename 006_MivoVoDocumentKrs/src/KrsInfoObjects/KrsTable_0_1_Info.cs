/*
 * Turns the rows of a register-entries table into DocumentInfo objects keyed by entry number, and
 * looks them up by that number. The constructor walks the rows in order while holding one current
 * entry. A row starting "Nr wpisu" opens a new entry, and the labelled rows after it fill that
 * entry, so they must follow their "Nr wpisu" row.
 */
using MivoVo.Document.Docx;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace MivoVo.Document.Krs.KrsInfoObjects
{
    public class KrsTable_0_1_Info : KrsTableInfoBase
    {
        /// <summary>
        /// Keys are the digits captured from the "Nr wpisu" row; a repeated entry number makes Add
        /// throw.
        /// </summary>
        public Dictionary<string, DocumentInfo> DocumentInfos = new Dictionary<string, DocumentInfo>();

        public KrsTable_0_1_Info(KrsTable krsTable)
            : base(krsTable)
        {
            // Tables with fewer than 4 rows are rejected before any row is read.
            if (krsTable.RowInfos.Count < 4)
                throw new Exception($@"KrsTable rows count < 4");

            // Stays null until the first "Nr wpisu" row, so a labelled row before it throws ERR2,
            // ERR4 or ERR6.
            DocumentInfo documentInfo = null;

            foreach (var r in krsTable.RowInfos)
            {
                if (string.IsNullOrWhiteSpace(r.Value))
                    continue;

                if (r.Value.StartsWith("Nr wpisu"))
                {
                    // Nr wpisu 1 Data dokonania wpisu 01.06.2017
                    var m = Regex.Match(r.Value, @"^Nr\ wpisu\ (\d+)\ Data\ dokonania\ wpisu\ (\d{2}\.\d{2}.\d{4})$");

                    if (!m.Success)
                        throw new Exception($@"KrsTable row parse problem [ERR1]: {r.Value}");

                    documentInfo = new DocumentInfo(m.Groups[1].Value);
                    DocumentInfos.Add(m.Groups[1].Value, documentInfo);
                    // For the sample row above, group 1 is "1" and group 2 is "01.06.2017", giving
                    // key "1" and Date 1 June 2017; ParseExact throws FormatException on any other
                    // layout.
                    documentInfo.Date = DateTime.ParseExact(m.Groups[2].Value, "dd.MM.yyyy", CultureInfo.InvariantCulture);
                }
                else if (r.Value.StartsWith("Opis"))
                {
                    // Opis wpisu o ogloszeniu Monitora S dnia 31 stycznia 2017 r. poz. 52982-2017.
                    if (documentInfo == null)
                        throw new Exception($@"KrsTable row parse problem [ERR2]: {r.Value}");

                    // A row that only starts with the label, such as "Opis" with nothing after a
                    // space, fails the pattern and throws; a repeated label overwrites the earlier
                    // value.
                    var m = Regex.Match(r.Value, @"^Opis\ (.+)$");

                    if (!m.Success)
                        throw new Exception($@"KrsTable row parse problem [ERR3]: {r.Value}");

                    documentInfo.Description = m.Groups[1].Value;
                }
                else if (r.Value.StartsWith("Sygnatura akt"))
                {
                    // Sygnatura akt WA.XIV NS-REJ.KRS/21513/17/873
                    if (documentInfo == null)
                        throw new Exception($@"KrsTable row parse problem [ERR4]: {r.Value}");

                    var m = Regex.Match(r.Value, @"^Sygnatura\ akt\ (.+)$");

                    if (!m.Success)
                        throw new Exception($@"KrsTable row parse problem [ERR5]: {r.Value}");

                    documentInfo.DocumentId = m.Groups[1].Value;
                }
                else if (r.Value.StartsWith("Oznaczenie sądu"))
                {
                    // Oznaczenie sądu VIII Wydział Gospodarczy KRS
                    if (documentInfo == null)
                        throw new Exception($@"KrsTable row parse problem [ERR6]: {r.Value}");

                    var m = Regex.Match(r.Value, @"^Oznaczenie\ sądu\ (.+)$");

                    if (!m.Success)
                        throw new Exception($@"KrsTable row parse problem [ERR7]: {r.Value}");

                    documentInfo.CourtInformation = m.Groups[1].Value;
                }
                else
                {
                    // An unlabelled row becomes the court name only while the entry has date,
                    // signature and description but no court yet, so only the first such row is
                    // taken and rows before any entry are ignored.
                    if (documentInfo != null && string.IsNullOrWhiteSpace(documentInfo.CourtInformation) && !string.IsNullOrWhiteSpace(documentInfo.DocumentId) && !string.IsNullOrWhiteSpace(documentInfo.Description) && documentInfo.Date.HasValue)
                    {
                        documentInfo.CourtInformation = r.Value;
                    }
                }
            }
        }

        public DocumentInfo GetDocumentById(string documentId)
        {
            // Blank or "-" means no document and returns null instead of throwing; any other ID
            // must match a key exactly, with no trimming.
            if (string.IsNullOrWhiteSpace(documentId) || documentId.Trim().Equals("-"))
                return null;

            if (!DocumentInfos.ContainsKey(documentId))
                throw new Exception($@"Document ID [{documentId}] not exists on list of documents");

            return DocumentInfos[documentId];
        }
    }
}
