/*
 * Pairs a file on disk with a string array of metadata, stores both exactly as given and exposes
 * them through read-only properties.
 */
using System.IO;

namespace MivoVo.Document.Pdf.Common
{
    public class CachedDocument
    {
        private readonly FileInfo _cachedFileInfo;
        private readonly string[] _metaInfo;

        public CachedDocument(FileInfo cachedFileInfo, string[] metaInfo)
        {
            _cachedFileInfo = cachedFileInfo;
            _metaInfo = metaInfo;
        }

        public FileInfo FileInfo => _cachedFileInfo;
        public string[] MetaInfo => _metaInfo;
    }
}
