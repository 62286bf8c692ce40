using System;
using DocumentFormat.OpenXml.Wordprocessing;
using MivoVo.Document.Docx;

namespace MivoVo.Document.Krs.KrsInfoObjects
{
    /// <summary>
    /// Informacje o dokumencie
    /// </summary>
    public class DocumentInfo
    {
        public DocumentInfo(string index)
        {
            Index = index;
        }

        /// <summary>
        /// Indeks ze zbiorów
        /// </summary>
        public string Index { get; }

        /// <summary>
        /// Data dokumentu
        /// </summary>
        public DateTime? Date { get; set; }

        /// <summary>
        /// Opis dokumentu
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// identyfikator z sądu
        /// </summary>
        public string DocumentId { get; set; }

        /// <summary>
        /// informacje z sądu
        /// </summary>
        public string CourtInformation { get; set; }
    }
}
