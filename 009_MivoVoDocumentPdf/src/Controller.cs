/*
 * Turns a PDF on disk into a typed document object. GetDocument builds the matching document info.
 * For Nkw and Krs types it reuses a cached conversion when that is still current; otherwise it
 * copies the PDF to the temp folder, runs the converter, and moves the result into the cache. Msg
 * documents skip conversion and are built straight from their info. GetPdfDocumentInfo detects the
 * type instead of being told it.
 */
using System;
using System.IO;
using MivoVo.Document.Krs;
using MivoVo.Document.Msg;
using MivoVo.Document.Nkw;
using MivoVo.Document.Pdf.Common;

namespace MivoVo.Document.Pdf
{
    public class Controller
    {
        private readonly Converter _converter = null;
        private readonly Cache _cache = null;
        private readonly Temp _temp = null;

        private readonly string _repositoryLocation = Path.Combine(Path.GetTempPath(), "Pdf");

        public Controller()
        {
            if (!Directory.Exists(_repositoryLocation)) Directory.CreateDirectory(_repositoryLocation);

            _cache = new Cache();
            _converter = new Converter();
            _temp = new Temp();
        }

        public PdfDocumentInfo GetPdfDocumentInfo(FileInfo pdfFileInfo)
        {
            if(!pdfFileInfo.Exists || !(pdfFileInfo.Extension.Equals(".pdf", StringComparison.InvariantCultureIgnoreCase))) return null;

            // Factories are tried in the order Nkw, Krs, Msg, and the first non-null result wins,
            // so a file that two factories accept is reported as the earlier one.
            PdfDocumentInfo pdfDocumentInfo = NkwDocumentInfo.CreateNkwDocumentInfo(pdfFileInfo);
            if (pdfDocumentInfo != null) return pdfDocumentInfo;

            pdfDocumentInfo = KrsDocumentInfo.CreateKrsDocumentInfo(pdfFileInfo);
            if (pdfDocumentInfo != null) return pdfDocumentInfo;

            pdfDocumentInfo = MsgDocumentInfo.CreateMsgDocumentInfo(pdfFileInfo);
            if (pdfDocumentInfo != null) return pdfDocumentInfo;

            return null;
        }

        public PdfDocument GetDocument(FileInfo pdfFileInfo, PdfDocumentType documentType)
        {
            if (!pdfFileInfo.Exists) throw new Exception(string.Format("Brak dokumentu we wskazanej lokalizacji [{0}]", pdfFileInfo.FullName));

            PdfDocumentInfo pdfInfo = null;
            bool requireScanning = false;

            switch (documentType)
            {
                case PdfDocumentType.NkwDocument:
                    pdfInfo = NkwDocumentInfo.CreateNkwDocumentInfo(pdfFileInfo);
                    requireScanning = true;
                    break;
                case PdfDocumentType.KrsDocument:
                    pdfInfo = KrsDocumentInfo.CreateKrsDocumentInfo(pdfFileInfo);
                    requireScanning = true;
                    break;
                case PdfDocumentType.MsgDocument:
                    pdfInfo = MsgDocumentInfo.CreateMsgDocumentInfo(pdfFileInfo);
                    requireScanning = false;
                    break;
            }

            // UnknownDocumentType matches no case, leaves pdfInfo null and ends here with null.
            if (pdfInfo == null) return null;

            CachedDocument cachedDocument = null;

            if(requireScanning)
            {
                cachedDocument = _cache.GetCachedDocument(pdfInfo);

                bool processWithConverter = true;
                if (cachedDocument != null)
                {
                    string[] newMetaInfo = pdfInfo.GetMetaInfoTab();
                    if (cachedDocument.MetaInfo[3].Equals(newMetaInfo[3]))
                    {
                        long documentSize = long.Parse(cachedDocument.MetaInfo[2]);
                        if (documentSize >= pdfInfo.DocumentSize) processWithConverter = false;
                    }
                }

                if (processWithConverter)
                {
                    FileInfo fileInfoToProcess = _temp.PushFile(pdfInfo);
                    FileInfo convertedFile = _converter.Execute(fileInfoToProcess);
                    if (convertedFile == null)
                    {
                        // Deploy deletes and re-extracts the whole temp Pdf folder, including the
                        // temp copy, so the PDF is pushed again before the single retry.
                        _converter.Deploy();
                        fileInfoToProcess = _temp.PushFile(pdfInfo);
                        convertedFile = _converter.Execute(fileInfoToProcess);
                    }
                    if (convertedFile == null) throw new Exception("Wystąpił problem z przetworzeniem dokumentu " + pdfInfo.FileInfo.Name);
                    // The converted file is moved, not copied, into the cache, and only then is
                    // the temp PDF removed; if either step throws, the temp copy is left behind.
                    cachedDocument = _cache.StoreInCache(pdfInfo, convertedFile, false);

                    fileInfoToProcess.Delete();
                }
            }

            if (pdfInfo is NkwDocumentInfo) return new NkwDocument(cachedDocument);
            if (pdfInfo is KrsDocumentInfo) return new KrsDocument(cachedDocument);
            if (pdfInfo is MsgDocumentInfo) return new MsgDocument(pdfInfo as MsgDocumentInfo);

            return null;
        }
    }
}
