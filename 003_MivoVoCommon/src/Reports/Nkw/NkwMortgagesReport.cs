/*
 * Builds the CSV rows for mortgages in section IV of a document. The section's tables are read in
 * order and cut into groups, each opened by a number table 4.2. Repeated mortgage numbers are then
 * made unique. Each group's number, info and creditor tables go to
 * NkwRelationshipInfo.GetRelationshipsByMorgtage, and the base class's GetRelationshipsReport
 * writes the gathered relationships as rows.
 */
using MivoVo.Common.Interfaces;
using MivoVo.Common.Models.Nkw;
using MivoVo.Common.Reports.Nkw.Info;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Common.Reports.Nkw
{
    public class NkwMortgagesReport : NkwRelationshipsReportBase
    {
        public NkwMortgagesReport() : base("NkwMortgagesReport", "KW - Raport z zestawieniem hipotek (Dział IV)", "KW - Raport z zestawieniem hipotek.csv") { }
        /// <summary>
        /// The last three labelled columns take the places of PartNumber, PartValue and UnionType
        /// in the rows the base class writes, so any change here must keep that row layout.
        /// </summary>
        public override string GetHeader() =>
            string.Join(";", "Numer księgi wieczystej", "Typ księgi", NkwEntityInfo.GetRaportHeader(), "Typ prawa", "Wpis w KW", "Numer hipoteki", "Suma hipoteki", "Rodzaj hipoteki", NkwDocumentInfo.GetRaportHeader());
        protected override List<string> GetReportBody(IDocumentItemHelper helper, IReportHelper queryHelper = null)
        {
            // A missing helper, document or section list gives null, as do a missing section IV
            // and a section without any 4.2 table below.
            if (helper == null || helper.DocumentItem == null || helper.DocumentItem.NkwSections == null || helper.DocumentItem.NkwSections.Count == 0) return null;
            var section = helper.DocumentItem.NkwSections.FirstOrDefault(s => s.NkwSectionType.Equals(NkwSectionTypeItem.SECTION_DZIAL_IV));
            if (section == null) return null;

            // Each inner list is one mortgage: a 4.2 table plus the tables after it up to the next
            // 4.2. Tables 4.1, 4.5, 4.6 and 4.7 are left out, and tables before the first 4.2 are
            // dropped while currentSection is null. For example 4.4.1, 4.2, 4.4.1, 4.4.5, 4.2,
            // 4.4.2 gives [4.2, 4.4.1, 4.4.5] and [4.2, 4.4.2].
            var tablesSections = new List<List<NkwTableItem>>();
            List<NkwTableItem> currentSection = null;
            foreach (var m in section.NkwTables.OrderBy(t => t.NumberInSection))
            {
                switch (m.NkwTableType)
                {
                    case "4.1":
                    case "4.5":
                    case "4.6":
                    case "4.7":
                        continue;
                    case "4.2":
                        currentSection = new List<NkwTableItem>();
                        tablesSections.Add(currentSection);
                        break;
                }
                if (currentSection == null) continue;
                currentSection.Add(m);
            }
            if (tablesSections.Count == 0) return null;
            // Collects each group's last number value by its text; groups without the number
            // attribute or a value are skipped.
            var morgtages = new Dictionary<string, List<NkwAttributeValueItem>>();
            foreach (var m in tablesSections)
            {
                var numerIpoteki = m.FirstOrDefault(t => t.NkwTableType.Equals("4.2"));
                if (numerIpoteki == null || numerIpoteki.NkwObjects == null || numerIpoteki.NkwObjects.Count == 0 || numerIpoteki.NkwObjects.FirstOrDefault()?.NkwAttributes.Count == 0) continue;
                var numerAttribute = numerIpoteki.NkwObjects.FirstOrDefault()?.NkwAttributes.FirstOrDefault(a => a.NkwAttributeType.Equals(NkwAttributeTypeItem.ATTRIBUTE_NUMER_HIPOTEKI_ROSZCZENIA));
                if (numerAttribute == null || numerAttribute.NkwAttributeValues == null || numerAttribute.NkwAttributeValues.Count == 0) continue;
                var numer = numerAttribute.GetLastNkwAttributeValue();
                if (numer == null) continue;
                if (morgtages.ContainsKey(numer.Value)) morgtages[numer.Value].Add(numer);
                else morgtages.Add(numer.Value, new List<NkwAttributeValueItem>() { numer });
            }
            // Shared numbers get a running suffix written into the value items themselves, so two
            // mortgages numbered 5 become 5(1) and 5(2), while a unique number stays as it is.
            // This changes the document model, and the 4.2 object passed on below holds the
            // rewritten value.
            foreach (var m in morgtages)
            {
                if (m.Value.Count <= 1) continue;
                int i = 1;
                foreach (var k in m.Value) k.Value = $"{k.Value}({i++})";
            }
            var relationships = new List<NkwRelationshipInfo>();
            foreach (var m in tablesSections)
            {
                var mortgageNumberObject = m.FirstOrDefault(t => t.NkwTableType.Equals("4.2"))?.NkwObjects.FirstOrDefault();
                var mortgageInfoObject = m.FirstOrDefault(t => t.NkwTableType.Equals("4.4.1"))?.NkwObjects.FirstOrDefault();
                var treasuryObjects = m.FirstOrDefault(t => t.NkwTableType.Equals("4.4.2"))?.NkwObjects.OrderBy(o => o.NumberInParent)?.ToList();
                var localGovernmentUnitObjects = m.FirstOrDefault(t => t.NkwTableType.Equals("4.4.3"))?.NkwObjects.OrderBy(o => o.NumberInParent)?.ToList();
                var otherLegalEntityObjects = m.FirstOrDefault(t => t.NkwTableType.Equals("4.4.4"))?.NkwObjects.OrderBy(o => o.NumberInParent)?.ToList();
                var naturalPersonObjects = m.FirstOrDefault(t => t.NkwTableType.Equals("4.4.5"))?.NkwObjects.OrderBy(o => o.NumberInParent)?.ToList();
                // A group with none of the creditor tables 4.4.2 to 4.4.5 gives no rows, but once
                // one is present an empty result from the builder throws.
                if (treasuryObjects == null && localGovernmentUnitObjects == null && otherLegalEntityObjects == null && naturalPersonObjects == null) continue;
                var relations = NkwRelationshipInfo.GetRelationshipsByMorgtage(NkwRelationshipInfoType.Mortgage, mortgageNumberObject, mortgageInfoObject, treasuryObjects, localGovernmentUnitObjects, otherLegalEntityObjects, naturalPersonObjects);
                if (relations == null || relations.Count == 0) throw new Exception("Problem");
                relationships.AddRange(relations);
            }
            return GetRelationshipsReport(helper, relationships);
        }
    }
}
