/*
 * Holds a working copy of a PDF under the system temp folder in Pdf\Temp, named after the original
 * with spaces turned into underscores, so "my doc.pdf" becomes "my_doc.pdf". Any existing copy
 * with that name is replaced.
 */
using System.IO;
using MivoVo.Document.Pdf.Common;

namespace MivoVo.Document.Pdf
{
    public class Temp
    {
        private readonly string _tempLocation = Path.Combine(Path.GetTempPath(), "Pdf", "Temp");

        public Temp()
        {
            if (!Directory.Exists(_tempLocation)) Directory.CreateDirectory(_tempLocation);
        }

        public FileInfo PushFile(PdfDocumentInfo pdfDocumentInfo)
        {
            FileInfo tempFielInfo = GetTempFileInfo(pdfDocumentInfo);
            if(tempFielInfo.Exists) tempFielInfo.Delete();

            // Converter.Deploy deletes the whole Pdf folder, Temp included, so the folder is
            // recreated before copying.
            if(!Directory.Exists(_tempLocation)) Directory.CreateDirectory(_tempLocation);
            File.Copy(pdfDocumentInfo.FileInfo.FullName, tempFielInfo.FullName);

            return tempFielInfo;
        }

        public FileInfo GetTempFileInfo(PdfDocumentInfo pdfDocumentInfo)
        {
            return new FileInfo(Path.Combine(_tempLocation, pdfDocumentInfo.FileInfo.Name.Replace(" ", "_")));
        }

        public FileInfo GetTempFileInfo(string fileName)
        {
            return new FileInfo(Path.Combine(_tempLocation, fileName.Replace(" ", "_")));
        }
    }
}
