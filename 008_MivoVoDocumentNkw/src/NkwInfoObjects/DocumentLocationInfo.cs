/*
 * Splits location rows into number groups with Helpers.GetNumberGroupsWithListItems and wraps each
 * group's rows as one DocumentLocationInfo, one per group.
 */
using MivoVo.Document.Docx;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public class DocumentLocationInfo : RowInfosValueBase
    {
        public DocumentLocationInfo(List<RowInfo> rowInfos) : base(rowInfos, 0)
        {
        }

        public static List<DocumentLocationInfo> GetDocumentLocation(List<RowInfo> rowInfos)
        {
            Dictionary<string, List<RowInfo>> groups = Helpers.GetNumberGroupsWithListItems(rowInfos, 1, false, true, true, true, true);

            return groups.Select(g => new DocumentLocationInfo(g.Value)).ToList();
        }
    }
}
