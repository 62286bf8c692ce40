using System;
using System.IO;
using System.IO.Compression;
using MivoVo.Utils;

namespace MivoVo.Document.Pdf
{
    /// <summary>
    /// Runs the bundled MivoVo.exe, unpacked from Resources/converter.bin, to turn a PDF into a
    /// .docx next to its input.
    /// </summary>
    public class Converter
    {
        private readonly string _appLocation = Path.Combine(Path.GetTempPath(), "Pdf", "bin", "MivoVo.exe");
        private readonly string _binaryPackageLocation = ApplicationLocationProvider.GetSubDirectoryPath("Resources", "converter.bin");

        public Converter()
        {
            if (!IsDeployed) Deploy();
        }

        public FileInfo Execute(FileInfo pdfFileInfo)
        {
            if (!CheckAvailability()) return null;

            ProcessController processController = new ProcessController(_appLocation);
            // The output path is worked out by swapping the extension. For example, "x.pdf" gives
            // "x.docx". Only the extension of the file name is swapped; folder names are kept.
            processController.Execute($"-t docx -p \"\" \"{pdfFileInfo.FullName}\"");

            while (!processController.Result.HasValue) System.Threading.Thread.Sleep(1000);
            if(!processController.Result.Value) return null;

            FileInfo convertedFileInfo = new FileInfo(Path.ChangeExtension(pdfFileInfo.FullName, ".docx"));
            if (!convertedFileInfo.Exists) return null;

            return convertedFileInfo;
        }

        public bool CheckAvailability()
        {
            if (!IsDeployed) Deploy();
            return IsDeployed;
        }

        public bool IsDeployed
        {
            get { return File.Exists(_appLocation); }
        }

        /// <summary>
        /// Wipes the whole temp "Pdf" folder, including its Temp and Cache subfolders, before
        /// unpacking the package again.
        /// </summary>
        public void Deploy()
        {
            string appBaseLocation = Path.Combine(Path.GetTempPath(), "Pdf");

            if(Directory.Exists(appBaseLocation)) Directory.Delete(appBaseLocation, true);

            ZipFile.ExtractToDirectory(_binaryPackageLocation, appBaseLocation);
        }
    }
}
