/*
 * Builds the rows of a semicolon-separated report that lists every right read from three groups of
 * SECTION_DZIAL_II tables in one document. Each row also carries document-level columns: number,
 * court name, date, type and location. GetHeader supplies the column names. GetReportBody walks a
 * fixed table of relationship kinds, has NkwRelationshipInfo.GetRelationshipsByPartNumber assemble
 * relationships from five tables per kind, and hands them to GetRelationshipsReport. That method
 * writes one "Wpis" row per resolved registration document, or one row with empty document columns
 * when the relation lists none. It then writes one "Wykreślenie" row per resolved cancellation
 * document.
 */
using MivoVo.Common.Interfaces;
using MivoVo.Common.Models.Nkw;
using MivoVo.Common.Reports.Nkw.Info;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MivoVo.Common.Reports.Nkw;

/// <summary>
/// Report class that turns the section II relationships of a single document item into CSV lines
/// matching GetHeader.
/// </summary>
public class NkwOwnershipExtendedReport : NkwReportBase
{
    /// <summary>
    /// Passes the class name, a display title and a .csv file name with the same wording to
    /// NkwReportBase.
    /// </summary>
    public NkwOwnershipExtendedReport() : base(nameof(NkwOwnershipExtendedReport), "KW - Raport z zestawieniem własności (rozszerzony)", "KW - Raport z zestawieniem własności (rozszerzony).csv")
    { }

    /// <summary>
    /// Column order here must match the argument order of the string.Join calls in
    /// GetRelationshipsReport. Each header block from NkwEntityInfo and NkwDocumentInfo must span
    /// as many columns as the matching GetRaportLine or GetEmptyRaportLine output, or every later
    /// column shifts.
    /// </summary>
    public override string GetHeader()
    {
        return string.Join(";", new string[] {
            "Numer księgi",
                "Nazwa sądu - prowadzącego rejestr KW",
                "Stan KW na dzień",
                "Typ KW",
                "Lokalizacja nieruchomości - województwo",
                "Lokalizacja nieruchomości - powiat",
                "Lokalizacja nieruchomości - gmina",
                "Lokalizacja nieruchomości - miejscowość",
                "Lokalizacja nieruchomości - dzielnica",

                NkwEntityInfo.GetRaportHeader(),

                "Rodzaj prawa własności",
                "Wpis/ Wykreślenie",
                "Numer udziału w prawie - Dział II - Własność",
                "Udział w prawie własności",
                "Wspólność",
                "Status wpisu",

                NkwDocumentInfo.GetRaportHeader()
            });
    }

    protected override List<string> GetReportBody(IDocumentItemHelper helper, IReportHelper? queryHelper = null)
    {
        // Returns null rather than an empty list when the helper, its DocumentItem or NkwSections
        // is null, or when there are no sections, so callers must handle null.
        if (helper?.DocumentItem?.NkwSections == null || helper?.DocumentItem?.NkwSections.Count <= 0)
            return null;

        var result = new List<string>();

        // Each tuple holds a relationship kind followed by five SECTION_DZIAL_II table
        // identifiers, which are passed to GetRelationshipsByPartNumber by position, so their
        // order matters. Perpetual usufruct starts at TABLE_2_4_2 while the other two kinds start
        // at their x_1 table. List order also fixes row order: all Ownership rows come before
        // PerpetualUsufruct rows, which come before Entitled rows.
        var relationshipsAttributesTable = new List<Tuple<NkwRelationshipInfoType, string?, string?, string?, string?, string?>>
        {
                Tuple.Create(NkwRelationshipInfoType.Ownership,
                     NkwTableTypeItem.TABLE_2_2_1,
                     NkwTableTypeItem.TABLE_2_2_2,
                     NkwTableTypeItem.TABLE_2_2_3,
                     NkwTableTypeItem.TABLE_2_2_4,
                     NkwTableTypeItem.TABLE_2_2_5
                ),
                Tuple.Create(NkwRelationshipInfoType.PerpetualUsufruct,
                     NkwTableTypeItem.TABLE_2_4_2,
                     NkwTableTypeItem.TABLE_2_4_3,
                     NkwTableTypeItem.TABLE_2_4_4,
                     NkwTableTypeItem.TABLE_2_4_5,
                     NkwTableTypeItem.TABLE_2_4_6
                ),
                Tuple.Create(NkwRelationshipInfoType.Entitled,
                     NkwTableTypeItem.TABLE_2_5_1,
                     NkwTableTypeItem.TABLE_2_5_2,
                     NkwTableTypeItem.TABLE_2_5_3,
                     NkwTableTypeItem.TABLE_2_5_4,
                     NkwTableTypeItem.TABLE_2_5_5
                ),
            };

        foreach (var relationshipAttributesItem in relationshipsAttributesTable)
        {
            // Fetches the objects of each of the five tables separately and combines them into
            // relationship records for this kind.
            var relationships = NkwRelationshipInfo.GetRelationshipsByPartNumber(relationshipAttributesItem.Item1,
                helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, relationshipAttributesItem.Item2),
                helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, relationshipAttributesItem.Item3),
                helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, relationshipAttributesItem.Item4),
                helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, relationshipAttributesItem.Item5),
                helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_II, relationshipAttributesItem.Item6)
            );

            var report = GetRelationshipsReport(helper, relationships);
            // A kind that yields no relationships gives null or an empty list and adds nothing.
            if (report != null && report.Count > 0)
                result.AddRange(report);
        }

        // An empty result is turned into null, the same as the early return above.
        return result.Count == 0 ? null : result;
    }

    /// <summary>
    /// Expands each relationship into one or more CSV lines. The number of rows depends on how many
    /// registration and cancellation documents the helper resolves. For example, a relation with
    /// two resolved registration documents and one resolved cancellation document gives three rows:
    /// two "Wpis" rows and then one "Wykreślenie" row.
    /// </summary>
    protected List<string> GetRelationshipsReport(IDocumentItemHelper helper, List<NkwRelationshipInfo>? relationships)
    {
        // GetReportBody treats this null the same as an empty report.
        if (relationships == null)
            return null;

        var result = new List<string>();

        foreach (var relation in relationships)
        {
            // Registration documents are resolved through the helper. If the relation lists IDs
            // but none resolve, the loop below runs zero times and this relation gets no entry row
            // at all, because the else branch is not taken.
            if (relation.RegistrationDocuments != null && relation.RegistrationDocuments.Count > 0)
            {
                var registrationDocuments = helper.GetNkwDocuments(relation.RegistrationDocuments);
                foreach (var registrationDocument in registrationDocuments)
                {
                    // The court name comes from the object with the highest NumberInParent under
                    // the OZNACZENIE_WYDZALU attribute. Each location column is looked up again
                    // from the TABLE_1_3 object with the highest NumberInParent. The date uses a
                    // fixed yyyy-MM-dd HH:mm:ss format, or empty when there is no date. Null
                    // values become empty fields in string.Join. The status is "Historyczny"
                    // whenever the relation lists any cancellation document IDs, even if none
                    // resolve; otherwise it is "Aktualny".
                    result.Add(string.Join(";",
                        helper.DocumentItem.DocumentNumber,
                        helper.GetNkwAttribute(NkwSectionTypeItem.SECTION_OKW, NkwTableTypeItem.TABLE_0_1, null, NkwAttributeTypeItem.ATTRIBUTE_OZNACZENIE_WYDZALU)?.NkwObjects?.OrderByDescending(o => o.NumberInParent).FirstOrDefault()?.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_NAZWA_SADU).GetLastNkwAttributeValue()?.Value,
                        helper.DocumentItem.DocumentDate.HasValue ? helper.DocumentItem.DocumentDate.Value.ToString("yyyy-MM-dd HH:mm:ss") : "",
                        helper.GetNkwAttribute(NkwSectionTypeItem.SECTION_OKW, NkwTableTypeItem.TABLE_0_1, null, NkwAttributeTypeItem.ATTRIBUTE_TYP_KSIEGI)?.GetLastNkwAttributeValue()?.Value,

                        helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_I_O, NkwTableTypeItem.TABLE_1_3)?.OrderByDescending(o => o.NumberInParent).FirstOrDefault()?.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_WOJEWODZTWO)?.GetLastNkwAttributeValue()?.Value,
                        helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_I_O, NkwTableTypeItem.TABLE_1_3)?.OrderByDescending(o => o.NumberInParent).FirstOrDefault()?.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_POWIAT)?.GetLastNkwAttributeValue()?.Value,
                        helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_I_O, NkwTableTypeItem.TABLE_1_3)?.OrderByDescending(o => o.NumberInParent).FirstOrDefault()?.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_GMINA)?.GetLastNkwAttributeValue()?.Value,
                        helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_I_O, NkwTableTypeItem.TABLE_1_3)?.OrderByDescending(o => o.NumberInParent).FirstOrDefault()?.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_MIEJSCOWOSC)?.GetLastNkwAttributeValue()?.Value,
                        helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_I_O, NkwTableTypeItem.TABLE_1_3)?.OrderByDescending(o => o.NumberInParent).FirstOrDefault()?.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_DZIELNICA)?.GetLastNkwAttributeValue()?.Value,

                        relation.Entity == null ? NkwEntityInfo.GetEmptyRaportLine() : relation.Entity.GetRaportLine(),
                        NkwRelationshipInfo.GetString(relation.RelationshipType),
                        "Wpis",
                        relation.PartNumber,
                        relation.PartValue,
                        relation.UnionType,
                        relation.CancelationDocuments != null && relation.CancelationDocuments.Count > 0 ? "Historyczny" : "Aktualny",

                        NkwDocumentInfo.GetRaportLine(registrationDocument)
                ));
                }
            }
            else
            {
                // A relation with no registration documents still gets one entry row, so the right
                // is listed even without source documents. NkwDocumentInfo.GetEmptyRaportLine
                // fills the document columns to keep the column count the same.
                result.Add(string.Join(";",
                        helper.DocumentItem.DocumentNumber,
                        helper.GetNkwAttribute(NkwSectionTypeItem.SECTION_OKW, NkwTableTypeItem.TABLE_0_1, null, NkwAttributeTypeItem.ATTRIBUTE_OZNACZENIE_WYDZALU)?.NkwObjects?.OrderByDescending(o => o.NumberInParent).FirstOrDefault()?.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_NAZWA_SADU).GetLastNkwAttributeValue()?.Value,
                        helper.DocumentItem.DocumentDate.HasValue ? helper.DocumentItem.DocumentDate.Value.ToString("yyyy-MM-dd HH:mm:ss") : "",
                        helper.GetNkwAttribute(NkwSectionTypeItem.SECTION_OKW, NkwTableTypeItem.TABLE_0_1, null, NkwAttributeTypeItem.ATTRIBUTE_TYP_KSIEGI)?.GetLastNkwAttributeValue()?.Value,

                        helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_I_O, NkwTableTypeItem.TABLE_1_3)?.OrderByDescending(o => o.NumberInParent).FirstOrDefault()?.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_WOJEWODZTWO)?.GetLastNkwAttributeValue()?.Value,
                        helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_I_O, NkwTableTypeItem.TABLE_1_3)?.OrderByDescending(o => o.NumberInParent).FirstOrDefault()?.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_POWIAT)?.GetLastNkwAttributeValue()?.Value,
                        helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_I_O, NkwTableTypeItem.TABLE_1_3)?.OrderByDescending(o => o.NumberInParent).FirstOrDefault()?.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_GMINA)?.GetLastNkwAttributeValue()?.Value,
                        helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_I_O, NkwTableTypeItem.TABLE_1_3)?.OrderByDescending(o => o.NumberInParent).FirstOrDefault()?.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_MIEJSCOWOSC)?.GetLastNkwAttributeValue()?.Value,
                        helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_I_O, NkwTableTypeItem.TABLE_1_3)?.OrderByDescending(o => o.NumberInParent).FirstOrDefault()?.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_DZIELNICA)?.GetLastNkwAttributeValue()?.Value,

                        relation.Entity == null ? NkwEntityInfo.GetEmptyRaportLine() : relation.Entity.GetRaportLine(),
                        NkwRelationshipInfo.GetString(relation.RelationshipType),
                        "Wpis",
                        relation.PartNumber,
                        relation.PartValue,
                        relation.UnionType,
                        relation.CancelationDocuments != null && relation.CancelationDocuments.Count > 0 ? "Historyczny" : "Aktualny",

                        NkwDocumentInfo.GetEmptyRaportLine()
                ));

            }

            // Only a null check is made here. An empty ID list reaches GetNkwDocuments, and the
            // Count test below then skips it.
            if (relation.CancelationDocuments != null)
            {
                var cancelationDocuments = helper.GetNkwDocuments(relation.CancelationDocuments);
                // The count is checked on the resolved documents, not on the IDs, so unresolved
                // IDs produce no removal rows.
                if (cancelationDocuments.Count > 0)
                {
                    foreach (var cancelationDocument in cancelationDocuments)
                    {
                        // Uses the same leading columns as the entry rows. Only the action
                        // ("Wykreślenie"), the status, which is always "Historyczny" here, and the
                        // document columns, taken from the cancellation document, differ.
                        result.Add(string.Join(";",
                            helper.DocumentItem.DocumentNumber,
                            helper.GetNkwAttribute(NkwSectionTypeItem.SECTION_OKW, NkwTableTypeItem.TABLE_0_1, null, NkwAttributeTypeItem.ATTRIBUTE_OZNACZENIE_WYDZALU)?.NkwObjects?.OrderByDescending(o => o.NumberInParent).FirstOrDefault()?.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_NAZWA_SADU).GetLastNkwAttributeValue()?.Value,
                            helper.DocumentItem.DocumentDate.HasValue ? helper.DocumentItem.DocumentDate.Value.ToString("yyyy-MM-dd HH:mm:ss") : "",
                            helper.GetNkwAttribute(NkwSectionTypeItem.SECTION_OKW, NkwTableTypeItem.TABLE_0_1, null, NkwAttributeTypeItem.ATTRIBUTE_TYP_KSIEGI)?.GetLastNkwAttributeValue()?.Value,

                            helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_I_O, NkwTableTypeItem.TABLE_1_3)?.OrderByDescending(o => o.NumberInParent).FirstOrDefault()?.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_WOJEWODZTWO)?.GetLastNkwAttributeValue()?.Value,
                            helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_I_O, NkwTableTypeItem.TABLE_1_3)?.OrderByDescending(o => o.NumberInParent).FirstOrDefault()?.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_POWIAT)?.GetLastNkwAttributeValue()?.Value,
                            helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_I_O, NkwTableTypeItem.TABLE_1_3)?.OrderByDescending(o => o.NumberInParent).FirstOrDefault()?.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_GMINA)?.GetLastNkwAttributeValue()?.Value,
                            helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_I_O, NkwTableTypeItem.TABLE_1_3)?.OrderByDescending(o => o.NumberInParent).FirstOrDefault()?.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_MIEJSCOWOSC)?.GetLastNkwAttributeValue()?.Value,
                            helper.GetNkwObjects(NkwSectionTypeItem.SECTION_DZIAL_I_O, NkwTableTypeItem.TABLE_1_3)?.OrderByDescending(o => o.NumberInParent).FirstOrDefault()?.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_DZIELNICA)?.GetLastNkwAttributeValue()?.Value,

                            relation.Entity == null ? NkwEntityInfo.GetEmptyRaportLine() : relation.Entity.GetRaportLine(),
                            NkwRelationshipInfo.GetString(relation.RelationshipType),
                            "Wykreślenie",
                            relation.PartNumber,
                            relation.PartValue,
                            relation.UnionType,
                            "Historyczny",

                            NkwDocumentInfo.GetRaportLine(cancelationDocument)
                    ));
                    }
                }

            }

        }


        // Unlike the null input case, an empty relationships list returns an empty list.
        // GetReportBody's Count check then skips it.
        return result;
    }

}
