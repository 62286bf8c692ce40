/*
 * Shared base for the relationship reports. Each subclass passes one relationships dictionary of
 * an NkwDocument to GetRelationshipsReport, which flattens it into semicolon-joined lines. A line
 * repeats the book number, type and property columns, then adds the entity, the relationship
 * fields and either "Wpis" or "Wykreślenie" with the document columns.
 * GetHeaderOfRelatoinshipsReport lists the same columns in the same order. Changing one without
 * the other shifts every column.
 */
using MivoVo.Document.Nkw.NkwAdpters;
using MivoVo.Document.Nkw.NkwInfoObjects;
using MivoVo.Document.Pdf.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Document.Nkw.Reports
{
    public abstract class NkwRelationshipsReportBase : PdfReport
    {
        protected NkwRelationshipsReportBase(string id, string name, string fileName, bool enabled = true) : base(id, name, fileName, enabled)
        {
        }

        /// <summary>
        /// A null dictionary yields an empty list, so callers get no lines rather than null.
        /// </summary>
        protected List<string> GetRelationshipsReport(NkwDocument nkwDocument, Dictionary<string, NkwRelationship> relationships)
        {
            List<string> output = new List<string>();

            if (relationships == null) return output;

            foreach (KeyValuePair<string, NkwRelationship> item in relationships)
            {
                // Each registration document is crossed with each entity, grouped by document. For
                // example, two documents and three entities give six "Wpis" lines.
                if (item.Value.RegistrationDocuments != null)
                {
                    // Each document id is looked up in nkwDocument.Documents.
                    List<DocumentInfo> documents = item.Value.RegistrationDocuments.Select(d => nkwDocument.Documents[d]).ToList();

                    foreach (DocumentInfo document in documents)
                    {
                        string docLine = document.GetRaportLine();

                        foreach (NkwEntity entity in item.Value.Entities)
                        {
                            output.Add(String.Join(";", new string[]
                            {
                                nkwDocument.DocumentNumber,
                                nkwDocument.DocumentType,
                                nkwDocument.Property.GetRaportLine(),
                                entity.GetRaportLine(),
                                item.Value.RelationshipType,
                                "Wpis",
                                item.Value.PartNumber,
                                item.Value.PartValue,
                                item.Value.UnionType,
                                docLine
                            }));
                        }
                    }
                }
                else
                {
                    // Without registration documents, every entity still gets one "Wpis" line,
                    // with empty document columns.
                    foreach (NkwEntity entity in item.Value.Entities)
                    {
                        output.Add(String.Join(";", new string[]
                        {
                            nkwDocument.DocumentNumber,
                            nkwDocument.DocumentType,
                            nkwDocument.Property.GetRaportLine(),
                            entity.GetRaportLine(),
                            item.Value.RelationshipType,
                            "Wpis",
                            item.Value.PartNumber,
                            item.Value.PartValue,
                            item.Value.UnionType,
                            DocumentInfo.GetEmptyRaportLine()
                        }));
                    }
                }

                // Cancellation lines are added in addition to the entry lines, again one per
                // document per entity, and marked "Wykreślenie".
                if (item.Value.CancelationDocuments != null)
                {
                    List<DocumentInfo> documents = item.Value.CancelationDocuments.Select(d => nkwDocument.Documents[d]).ToList();

                    foreach (DocumentInfo document in documents)
                    {
                        string docLine = document.GetRaportLine();

                        foreach (NkwEntity entity in item.Value.Entities)
                        {
                            output.Add(String.Join(";", new string[]
                            {
                                nkwDocument.DocumentNumber,
                                nkwDocument.DocumentType,
                                nkwDocument.Property.GetRaportLine(),
                                entity.GetRaportLine(),
                                item.Value.RelationshipType,
                                "Wykreślenie",
                                item.Value.PartNumber,
                                item.Value.PartValue,
                                item.Value.UnionType,
                                docLine
                            }));
                        }
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// The first literal holds two columns, and the order must match the row fields built
        /// above.
        /// </summary>
        protected static string GetHeaderOfRelatoinshipsReport()
        {
            return String.Join(";", new string[]
            {
                "Numer księgi wieczystej;Typ księgi",
                NkwProperty.GetRaportHeader(),
                NkwEntity.GetRaportHeader(),
                "Typ prawa",
                "Wpis w KW",
                "Numer udziału w prawie",
                "Wielkość udziału (licznik/mianownik)",
                "Rodzaj wspólności",
                DocumentInfo.GetRaportHeader()
            });
        }
    }
}
