/*
 * Shared row writer for the reports that list relationships held by entities. Subclasses build the
 * relationship list and call GetRelationshipsReport, which turns each relationship into
 * semicolon-joined rows whose columns follow GetHeaderOfRelationshipsReport, or the subclass's own
 * header with the same layout.
 */
using MivoVo.Common.Interfaces;
using MivoVo.Common.Models.Nkw;
using MivoVo.Common.Reports.Nkw.Info;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MivoVo.Common.Reports.Nkw
{
    public abstract class NkwRelationshipsReportBase : NkwReportBase
    {
        protected NkwRelationshipsReportBase(string id, string name, string fileName) : base(id, name, fileName) { }
        /// <summary>
        /// Each relationship gives a Wpis row for each notarial deed among its registration
        /// documents. If none of them is a deed, the first document is used, and if it has no
        /// registration documents there is one row with empty document columns. Cancellation
        /// documents add Wykreślenie rows the same way. For example, two registration documents
        /// that are not deeds and one deed among the cancellations give one Wpis row with the first
        /// document and one Wykreślenie row. An empty list gives an empty result, and null gives
        /// null.
        /// </summary>
        protected List<string> GetRelationshipsReport(IDocumentItemHelper helper, List<NkwRelationshipInfo> relationships)
        {
            if (relationships == null) return null;
            var lines = new List<string>();
            foreach (var m in relationships)
            {
                if (m.RegistrationDocuments != null && m.RegistrationDocuments.Count > 0)
                {
                    var registationDocuments = helper.GetNkwDocuments(m.RegistrationDocuments);
                    var registationDocumentNotaryAct = registationDocuments.Where(d => d.DocumentType == NkwDocumentInfo.DOCUMENT_TYPE_AKT_NOTARIALNY).ToList();
                    // If no document is a notarial deed, the first document stands in. The list holds
                    // one entry per reference (null where it matches no document), so it is never empty.
                    if (registationDocumentNotaryAct.Count == 0 && registationDocuments.Count > 0) registationDocumentNotaryAct.Add(registationDocuments.First());
                    // The book type is read again for every row as the last value of the type
                    // attribute in table 0.1 of the OKW section, and a missing attribute leaves
                    // that column empty.
                    foreach (var rd in registationDocumentNotaryAct) lines.Add(string.Join(";", helper.DocumentItem.DocumentNumber, helper.GetNkwAttribute(NkwSectionTypeItem.SECTION_OKW, NkwTableTypeItem.TABLE_0_1, null, NkwAttributeTypeItem.ATTRIBUTE_TYP_KSIEGI)?.GetLastNkwAttributeValue()?.Value, m.Entity == null ? NkwEntityInfo.GetEmptyRaportLine() : m.Entity.GetRaportLine(), NkwRelationshipInfo.GetString(m.RelationshipType), "Wpis", m.PartNumber, m.PartValue, m.UnionType, NkwDocumentInfo.GetRaportLine(rd)));
                }
                else lines.Add(string.Join(";", helper.DocumentItem.DocumentNumber, helper.GetNkwAttribute(NkwSectionTypeItem.SECTION_OKW, NkwTableTypeItem.TABLE_0_1, null, NkwAttributeTypeItem.ATTRIBUTE_TYP_KSIEGI)?.GetLastNkwAttributeValue()?.Value, m.Entity == null ? NkwEntityInfo.GetEmptyRaportLine() : m.Entity.GetRaportLine(), NkwRelationshipInfo.GetString(m.RelationshipType), "Wpis", m.PartNumber, m.PartValue, m.UnionType, NkwDocumentInfo.GetEmptyRaportLine()));
                // No cancellation rows are written when the references are null or resolve to an
                // empty list, and unlike registration there is then no row with empty document
                // columns.
                if (m.CancelationDocuments == null) continue;
                var cancelationDocuments = helper.GetNkwDocuments(m.CancelationDocuments);
                if (cancelationDocuments.Count == 0) continue;
                var cancelationDocumentNotaryAct = cancelationDocuments.Where(d => d.DocumentType == NkwDocumentInfo.DOCUMENT_TYPE_AKT_NOTARIALNY).ToList();
                if (cancelationDocumentNotaryAct.Count == 0) cancelationDocumentNotaryAct.Add(cancelationDocuments.First());
                foreach (var cd in cancelationDocumentNotaryAct) lines.Add(string.Join(";", helper.DocumentItem.DocumentNumber, helper.GetNkwAttribute(NkwSectionTypeItem.SECTION_OKW, NkwTableTypeItem.TABLE_0_1, null, NkwAttributeTypeItem.ATTRIBUTE_TYP_KSIEGI)?.GetLastNkwAttributeValue()?.Value, m.Entity == null ? NkwEntityInfo.GetEmptyRaportLine() : m.Entity.GetRaportLine(), NkwRelationshipInfo.GetString(m.RelationshipType), "Wykreślenie", m.PartNumber, m.PartValue, m.UnionType, NkwDocumentInfo.GetRaportLine(cd)));
            }
            return lines;
        }
        protected static string GetHeaderOfRelationshipsReport() =>
            string.Join(";", "Numer księgi wieczystej", "Typ księgi", NkwEntityInfo.GetRaportHeader(), "Typ prawa", "Wpis w KW", "Numer udziału w prawie", "Wielkość udziału", "Rodzaj wspólności", NkwDocumentInfo.GetRaportHeader());
    }
}
