/*
 * Describes a source PDF by its kind and file; derived classes supply the id, date and size, and
 * the base flattens all four into a string array.
 */
using System;
using System.Globalization;
using System.IO;

namespace MivoVo.Document.Pdf.Common
{
    public enum DocumentType
    {
        KW,
        KRS,
        MSiG,
        Other
    }

    public abstract class PdfDocumentInfo
    {
        private readonly DocumentType _documentType;
        private readonly FileInfo _documentFileInfo;

        protected PdfDocumentInfo(DocumentType documentType, FileInfo documentFileInfo)
        {
            _documentType = documentType;
            _documentFileInfo = documentFileInfo;
        }

        public DocumentType DocumentType => _documentType;
        public FileInfo FileInfo => _documentFileInfo;
        public abstract string DocumentId { get; }
        public abstract DateTime? DocumentDate { get; }
        public abstract long DocumentSize { get; }

        /// <summary>
        /// The array order is fixed: id, then the date as 'yyyy-MM-dd HH:mm:ss' or null, then the
        /// size in invariant digits, then the enum name such as 'KRS'.
        /// </summary>
        public string[] GetMetaInfoTab()
        {
            return new string[]
            {
                DocumentId,
                DocumentDate != null ? DocumentDate.Value.ToString("yyyy-MM-dd HH:mm:ss") : null,
                DocumentSize.ToString(CultureInfo.InvariantCulture),
                _documentType.ToString()
            };
        }
    }
}
