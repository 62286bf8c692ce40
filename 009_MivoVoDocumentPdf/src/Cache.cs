/*
 * Keeps converted output for a PDF beside the source file, in a "__cache" subfolder of the PDF's
 * own folder, as two files named after the PDF without its extension: a ".info" file holding the
 * document's meta lines and a ".zip" file holding the converted file. An entry counts as present
 * only when both files exist. StoreInCache replaces both files, and GetCachedDocument reads them
 * back in the same line order, so callers can index the meta lines by position.
 */
using System.IO;
using MivoVo.Document.Pdf.Common;

namespace MivoVo.Document.Pdf
{
    public class Cache
    {
        private readonly string _cacheLocation = Path.Combine(Path.GetTempPath(), "Pdf", "Cache");

        public Cache()
        {
            if (!Directory.Exists(_cacheLocation)) Directory.CreateDirectory(_cacheLocation);
        }

        public bool IsStoredInCache(PdfDocumentInfo pdfDocumentInfo)
        {
            FileInfo fileMetaInfo = GetMetaFileInfo(pdfDocumentInfo);
            if (!fileMetaInfo.Exists) return false;

            FileInfo fileInfo = GetCachedFileInfo(pdfDocumentInfo);
            return fileInfo.Exists;
        }

        public CachedDocument StoreInCache(PdfDocumentInfo pdfDocumentInfo, FileInfo convertedFileInfo, bool makeCopy = true)
        {
            FileInfo fileMetaInfo = GetMetaFileInfo(pdfDocumentInfo);
            FileInfo fileInfo = GetCachedFileInfo(pdfDocumentInfo);

            if (fileMetaInfo.Exists) fileMetaInfo.Delete();
            if (fileInfo.Exists) fileInfo.Delete();

            File.WriteAllText(fileMetaInfo.FullName, string.Join("\n", pdfDocumentInfo.GetMetaInfoTab()));
            // With makeCopy false the converted file is moved, so the caller's path no longer
            // exists afterwards.
            if(makeCopy) File.Copy(convertedFileInfo.FullName, fileInfo.FullName);
            else File.Move(convertedFileInfo.FullName, fileInfo.FullName);

            return new CachedDocument(fileInfo, pdfDocumentInfo.GetMetaInfoTab());
        }

        public CachedDocument GetCachedDocument(PdfDocumentInfo pdfDocumentInfo)
        {
            if (!IsStoredInCache(pdfDocumentInfo)) return null;

            FileInfo fileInfo = GetCachedFileInfo(pdfDocumentInfo);
            FileInfo fileMetaInfo = GetMetaFileInfo(pdfDocumentInfo);

            // StringSplitOptions.None keeps empty lines, so each meta value stays at the index it
            // had in GetMetaInfoTab; Controller reads indexes 2 and 3.
            string[] fileMetaInfoContentTab = File.ReadAllText(fileMetaInfo.FullName).Split(new string[]{"\n"}, System.StringSplitOptions.None);

            return new CachedDocument(fileInfo, fileMetaInfoContentTab);
        }

        private FileInfo GetMetaFileInfo(PdfDocumentInfo pdfDocumentInfo)
        {
            DirectoryInfo cacheDirectory = GetCacheDirectoryInfo(pdfDocumentInfo);
            // For example "C:\docs\report.pdf" gives "C:\docs\__cache\report.info", and
            // GetCachedFileInfo gives "report.zip" in the same folder.
            return new FileInfo(Path.Combine(cacheDirectory.FullName, Path.GetFileNameWithoutExtension(pdfDocumentInfo.FileInfo.FullName) + ".info"));
        }

        private FileInfo GetCachedFileInfo(PdfDocumentInfo pdfDocumentInfo)
        {
            DirectoryInfo cacheDirectory = GetCacheDirectoryInfo(pdfDocumentInfo);
            return new FileInfo(Path.Combine(cacheDirectory.FullName, Path.GetFileNameWithoutExtension(pdfDocumentInfo.FileInfo.FullName) + ".zip"));
        }

        private DirectoryInfo GetCacheDirectoryInfo(PdfDocumentInfo pdfDocumentInfo)
        {
            DirectoryInfo cacheDirectory = new DirectoryInfo(Path.Combine(pdfDocumentInfo.FileInfo.DirectoryName, "__cache"));
            if (!cacheDirectory.Exists) cacheDirectory.Create();
            return cacheDirectory;
        }
    }
}
