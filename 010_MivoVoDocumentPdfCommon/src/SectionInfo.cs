/*
 * Tree node for document sections; SubSections starts null until assigned.
 */
using System.Collections.Generic;

namespace MivoVo.Document.Pdf.Common
{
    public class SectionInfo
    {
        public List<SectionInfo> SubSections { get; set; }
    }
}
