/*
 * Lists the perpetual usufructuaries recorded in section II, box 2.4, of a document as CSV rows.
 * The objects of tables 2.4.2 to 2.4.6 of that section are fetched through the helper and passed
 * in that order to NkwRelationshipInfo.GetRelationshipsByPartNumber as perpetual usufruct
 * relationships. The base class then writes the rows under the shared relationships header.
 */
using MivoVo.Common.Interfaces;
using MivoVo.Common.Models.Nkw;
using MivoVo.Common.Reports.Nkw.Info;
using System.Collections.Generic;

namespace MivoVo.Common.Reports.Nkw
{
    public class NkwPerpetualUsufructsReport : NkwRelationshipsReportBase
    {
        public NkwPerpetualUsufructsReport() : base("NkwPerpetualUsufructsReport", "KW - Raport z zestawieniem użytkowników wieczystych (Dział II Rubryka 2.4)", "KW - Raport z zestawieniem użytkowników wieczystych.csv") { }
        public override string GetHeader() => GetHeaderOfRelationshipsReport();
        protected override List<string> GetReportBody(IDocumentItemHelper helper, IReportHelper queryHelper = null)
        {
            // Null comes back when the document has no sections, and a null list from the
            // relationship builder also ends as a null body.
            if (helper == null || helper.DocumentItem == null || helper.DocumentItem.NkwSections == null || helper.DocumentItem.NkwSections.Count == 0) return null;
            var relationships = NkwRelationshipInfo.GetRelationshipsByPartNumber(NkwRelationshipInfoType.PerpetualUsufruct,
                helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_4_2),
                helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_4_3),
                helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_4_4),
                helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_4_5),
                helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_4_6));
            return GetRelationshipsReport(helper, relationships);
        }
    }
}
