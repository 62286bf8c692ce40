/*
 * Base for parsed PDF documents: keeps the cached file it was built from and starts an empty,
 * string-keyed section map that derived classes can fill.
 */
using System.Collections.Generic;

namespace MivoVo.Document.Pdf.Common
{
    public abstract class PdfDocument
    {
        protected readonly CachedDocument _cachedDocument;
        protected readonly Dictionary<string, SectionInfo> _sections;

        public PdfDocument(CachedDocument cachedDocument)
        {
            _cachedDocument = cachedDocument;
            _sections = new Dictionary<string, SectionInfo>();
        }

        public CachedDocument CachedDocument => _cachedDocument;
    }
}
