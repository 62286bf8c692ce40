/*
 * Keeps a document's report as JSON text in ReportBody, with ReportRows exposing that text as a
 * string array.
 */
using Newtonsoft.Json;

namespace MivoVo.Common.Models
{
    public class ReportItem
    {
        public int Id { get; set; }
        public int DocumentId { get; set; }
        public string ReportType { get; set; }

        public string ReportBody { get; set; }
        public virtual DocumentItem Document { get; set; }

        /// <summary>
        /// Every get deserializes a new array, so editing its elements leaves ReportBody unchanged;
        /// assign the whole array back to save it. Setting null stores the text "null", which reads
        /// back as null.
        /// </summary>
        public string[] ReportRows
        {
            get
            {
                if (ReportBody == null)
                    return null;

                return JsonConvert.DeserializeObject<string[]>(ReportBody);
            }

            set
            {
                ReportBody = JsonConvert.SerializeObject(value);
            }
        }
    }
}
