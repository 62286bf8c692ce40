/*
 * Models one stored document: its type, number, optional date, file name and path, and last update
 * time. Virtual navigation collections link it to its NKW, KRS and message sections, its NKW and
 * KRS document rows, and its reports. The two lookup methods search the loaded section collections
 * by type string and return the first match.
 */
using MivoVo.Common.Models.Krs;
using MivoVo.Common.Models.Nkw;
using MivoVo.Common.Models.Msg;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Common.Models
{
    public class DocumentItem
    {
        public int Id { get; set; }
        public string DocumentType { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string FileName { get; set; }
        public DateTime UpdateDate { get; set; }
        public string FilePath { get; set; }

        public virtual ICollection<NkwSectionItem> NkwSections { get; set; }
        public virtual ICollection<KrsSectionItem> KrsSections { get; set; }
        public virtual ICollection<MsgSectionItem> MsgSections { get; set; }
        public virtual ICollection<NkwDocumentItem> NkwDocuments { get; set; }
        public virtual ICollection<KrsDocumentItem> KrsDocuments { get; set; }

        public virtual ICollection<ReportItem> Reports { get; set; }

        public NkwSectionItem GetNkwSection(string nkwSectionType)
        {
            // Equals here is an ordinal, case-sensitive match, and a null argument matches no
            // section. With no match or an empty collection the result is null, so callers must
            // check it. NkwSections must be non-null when this is called.
            return NkwSections.FirstOrDefault(s => s.NkwSectionType != null && s.NkwSectionType.Equals(nkwSectionType));
        }

        public KrsSectionItem GetKrsSection(string krsSectionType)
        {
            return KrsSections.FirstOrDefault(s => s.KrsSectionType != null && s.KrsSectionType.Equals(krsSectionType));
        }
    }
}
