/*
 * Base for reports that turn a PdfDocument into lines of text, with subclasses supplying the
 * header and body. GetReport fetches the body and, in demo mode, masks characters in every line.
 * Demo mode is decided once in the constructor from two registry parameters and stays fixed
 * afterwards.
 */
using MivoVo.Utils;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Document.Pdf.Common
{
    public abstract class PdfReport
    {
        private int demoModuloNumber = 10;

        protected PdfReport(string id, string name, string fileName, bool enabled = true)
        {
            this.Id = id;
            this.Name = name;
            this.FileName = fileName;
            this.Enabled = enabled;

            var productKeyRequest = Registry.GetParameterValue("ProductKeyRequest");
            var productKey = Registry.GetParameterValue("ProductKey");

            // Demo stays on unless both registry values are present and the stored key equals the
            // key computed from the request value.
            this.Demo = string.IsNullOrWhiteSpace(productKeyRequest) || string.IsNullOrWhiteSpace(productKey)
                            || !productKey.Equals(MivoVo.Utils.Helpers.GetProductKey(productKeyRequest));
        }

        public abstract string GetHeader();
        public string Id { get; }
        public string Name { get; }
        public string FileName { get; }
        public bool Enabled { get; }
        protected bool Demo { get; }

        public List<string> GetReport(PdfDocument pdfDocument)
        {
            var reportBody = GetReportBody(pdfDocument);

            return !Demo ? reportBody : reportBody.Select(reportLine => GetDemoText(reportLine)).ToList();
        }

        protected abstract List<string> GetReportBody(PdfDocument pdfDocument);

        private string GetDemoText(string inputText)
        {
            // Null or blank lines come back unchanged.
            if (string.IsNullOrWhiteSpace(inputText)) return inputText;

            var forDemo = inputText.ToCharArray();

            for (var i = 0; i < forDemo.Length; i++)
            {
                // Every tenth character (indices 9, 19, ...) becomes '_' unless it is ';', so
                // ';'-separated fields keep their boundaries; 'abcdefghijKLM' becomes
                // 'abcdefghi_KLM'.
                if ((i % demoModuloNumber).Equals(demoModuloNumber - 1) && !forDemo[i].Equals(';'))
                    forDemo[i] = '_';
            }

            return new string(forDemo);
        }
    }
}
