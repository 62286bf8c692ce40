/*
 * Lists the owners recorded in section II, box 2.2, of a document as CSV rows. The objects of
 * tables 2.2.1 to 2.2.5 of that section are fetched through the helper and passed in that order to
 * NkwRelationshipInfo.GetRelationshipsByPartNumber as ownership relationships. The base class then
 * writes the rows under the shared relationships header.
 */
using MivoVo.Common.Interfaces;
using MivoVo.Common.Models.Nkw;
using MivoVo.Common.Reports.Nkw.Info;
using System.Collections.Generic;

namespace MivoVo.Common.Reports.Nkw
{
    public class NkwOwnershipsReport : NkwRelationshipsReportBase
    {
        public NkwOwnershipsReport() : base("NkwOwnershipsReport", "KW - Raport z zestawieniem właścicieli (Dział II Rubryka 2.2)", "KW - Raport z zestawieniem właścicieli.csv") { }
        public override string GetHeader() => GetHeaderOfRelationshipsReport();
        protected override List<string> GetReportBody(IDocumentItemHelper helper, IReportHelper queryHelper = null)
        {
            // Null comes back when the document has no sections, and a null list from the
            // relationship builder also ends as a null body.
            if (helper == null || helper.DocumentItem == null || helper.DocumentItem.NkwSections == null || helper.DocumentItem.NkwSections.Count == 0) return null;
            var relationships = NkwRelationshipInfo.GetRelationshipsByPartNumber(NkwRelationshipInfoType.Ownership,
                helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_2_1),
                helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_2_2),
                helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_2_3),
                helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_2_4),
                helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_2_5));
            return GetRelationshipsReport(helper, relationships);
        }
    }
}
