/*
 * Builds the entitled-persons report for part II, field 2.5, of a land-register book. It collects
 * objects from the five sub-tables 2.5.1 to 2.5.5 and hands them to shared relationship code,
 * which groups them and formats the rows.
 */
using MivoVo.Common.Interfaces;
using MivoVo.Common.Models.Nkw;
using MivoVo.Common.Reports.Nkw.Info;
using System.Collections.Generic;

namespace MivoVo.Common.Reports.Nkw
{
    public class NkwEntitledsReport : NkwRelationshipsReportBase
    {
        public NkwEntitledsReport() : base("NkwEntitledsReport", "KW - Raport z zestawieniem uprawnionych (Dział II Rubryka 2.5)", "KW - Raport z zestawieniem uprawnionych.csv")
        {
        }

        public override string GetHeader()
        {
            // The header comes from the shared relationships base, so it matches the rows that
            // GetRelationshipsReport produces.
            return GetHeaderOfRelationshipsReport();
        }

        protected override List<string> GetReportBody(IDocumentItemHelper helper, IReportHelper queryHelper = null)
        {
            // An item without sections gives null, so no relationship lookup is done.
            if (helper == null || helper.DocumentItem == null || helper.DocumentItem.NkwSections == null ||
                helper.DocumentItem.NkwSections.Count == 0)
                return null;

            // All five tables go in together with the Entitled kind, and
            // GetRelationshipsByPartNumber builds the records from them.
            var records = NkwRelationshipInfo.GetRelationshipsByPartNumber(NkwRelationshipInfoType.Entitled,
                helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_5_1),
                helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_5_2),
                helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_5_3),
                helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_5_4),
                helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, NkwTableTypeItem.TABLE_2_5_5));
            return GetRelationshipsReport(helper, records);
        }
    }
}
