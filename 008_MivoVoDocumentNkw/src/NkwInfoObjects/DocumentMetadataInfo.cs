/*
 * Turns the rows of a parsed table into document metadata records. GetDocumentMetadataInfo splits
 * the rows at the first numbering level and builds one DocumentMetadataInfo for each group. The
 * constructor splits that group again at the second level and merges continuation rows into the
 * first row. It then reads the fields by position for the given document type, using
 * GetAttributeValue for most of them. Unknown document types, or groups and cells of the wrong
 * shape, throw an exception. The passed-in row lists and cell texts are changed in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MivoVo.Document.Docx;
using MivoVo.Document.Nkw;

namespace MivoVo.Document.Nkw.NkwInfoObjects;

public class DocumentMetadataInfo : RowInfosValueBase
{
    /// <summary>
    /// Fields a document type does not assign stay null: Signature for "Podstawa oznaczenia
    /// (sprostowania)", and Location for "Inna podstawa".
    /// </summary>
    public readonly string Title;
    public readonly string Date;
    public readonly string Location;
    public readonly string Signature;
    public readonly string Author;

    public DocumentMetadataInfo(List<RowInfo> rowInfos, string documentType) : base(rowInfos, 0)
    {
        // The groups are keyed by number strings such as "1" and "2", which the switch below looks
        // up directly.
        var groups = Helpers.GetNumberGroupsWithListItems(rowInfos, 2);
        foreach (var group in groups)
            if (group.Value.Count > 1)
                if (group.Value.Min(v => v.CellInfos.Count) == group.Value.Max(v => v.CellInfos.Count))
                {
                    var row1 = group.Value.First();
                    foreach(var row2 in group.Value.Skip(1))
                    for(var i=2; i<row1.CellInfos.Count; i++) row1.CellInfos[i].AddTexts(row2.CellInfos[i].Texts);
                    while (group.Value.Count > 1) group.Value.RemoveAt(1);
                }
        switch (documentType)
        {
            // Each guarded case must come before the unguarded case with the same label, or the
            // count check would never run.
            case "Podstawa oznaczenia (sprostowania)" when groups.Count != 4:
                throw new Exception($"Błąd parsowania dokumentu podstawy oznaczenia (sprostowania) ERR1");
            case "Podstawa oznaczenia (sprostowania)":
                Title = GetAttributeValue(groups["1"]);
                Date = GetAttributeValue(groups["2"]);
                Author = GetAttributeValue(groups["3"]);
                Location = GetAttributeValue(groups["4"]);
                break;
            case "Akt notarialny":
                // The rows after the first one in group "3" are split at the third numbering
                // level. The later checks expect these subgroups to supply keys "4" to "8".
                // groups.Add throws if a subgroup key already exists.
                var subgroups = Helpers.GetNumberGroupsWithListItems(groups["3"].Skip(1).ToList(), 3);
                groups["3"] = groups["3"].Take(1).ToList();
                foreach (var subgroup in subgroups)
                {
                    // This merge has no Count > 1 guard, but a single-row subgroup passes through
                    // unchanged.
                    if (subgroup.Value.Min(v => v.CellInfos.Count) == subgroup.Value.Max(v => v.CellInfos.Count))
                    {
                        var row1 = subgroup.Value.First();
                        foreach(var row2 in subgroup.Value.Skip(1))
                        for(var i=2; i<row1.CellInfos.Count; i++) row1.CellInfos[i].AddTexts(row2.CellInfos[i].Texts);
                        while (subgroup.Value.Count > 1) subgroup.Value.RemoveAt(1);
                    }
                    groups.Add(subgroup.Key, subgroup.Value);
                }
                if (groups.Count != 8)
                    throw new Exception($"Błąd parsowania aktu notarialnego ERR1");

                // Groups "1" to "3" must be one 6-cell row with the value at index 5. Groups "4"
                // to "8" must be one 7-cell row with the value at index 6.
                if (groups["1"].Count != 1 || groups["1"].First().CellInfos.Count!=6)
                    throw new Exception($"Błąd parsowania aktu notarialnego ERR2");
                if (groups["2"].Count != 1 || groups["2"].First().CellInfos.Count!=6)
                    throw new Exception($"Błąd parsowania aktu notarialnego ERR3");
                if (groups["3"].Count != 1 || groups["3"].First().CellInfos.Count!=6)
                    throw new Exception($"Błąd parsowania aktu notarialnego ERR4");
                if (groups["4"].Count != 1 || groups["4"].First().CellInfos.Count!=7)
                    throw new Exception($"Błąd parsowania aktu notarialnego ERR5");
                if (groups["5"].Count != 1 || groups["5"].First().CellInfos.Count!=7)
                    throw new Exception($"Błąd parsowania aktu notarialnego ERR6");
                if (groups["6"].Count != 1 || groups["6"].First().CellInfos.Count!=7)
                    throw new Exception($"Błąd parsowania aktu notarialnego ERR7");
                if (groups["7"].Count != 1 || groups["7"].First().CellInfos.Count!=7)
                    throw new Exception($"Błąd parsowania aktu notarialnego ERR8");
                if (groups["8"].Count != 1 || groups["8"].First().CellInfos.Count!=7)
                    throw new Exception($"Błąd parsowania aktu notarialnego ERR9");
                Title = groups["1"].First().CellInfos[5].Value;
                Signature = groups["2"].First().CellInfos[5].Value;
                Date = groups["3"].First().CellInfos[5].Value;
                Location = groups["8"].First().CellInfos[6].Value;
                // Author parts are taken in the order 6, 7, 4, 5. Blank parts are dropped before
                // joining with spaces.
                List<string> authors = new List<string> {groups["6"].First().CellInfos[6].Value, groups["7"].First().CellInfos[6].Value, groups["4"].First().CellInfos[6].Value, groups["5"].First().CellInfos[6].Value };
                Author = String.Join(" ", authors.Where(e => !String.IsNullOrWhiteSpace(e)));
                break;
            // Both guarded labels share one throw, so a court ruling with the wrong count also
            // reports the administrative-decision message.
            case "Orzeczenie sądu" when groups.Count != 5:
            case "Decyzja administracyjna" when groups.Count != 5:
                throw new Exception($"Błąd parsowania decyzji administracyjnej ERR1");
            case "Orzeczenie sądu":
            case "Decyzja administracyjna":
                Title = GetAttributeValue(groups["1"]);
                Signature = GetAttributeValue(groups["2"]);
                Date = GetAttributeValue(groups["3"]);
                Author = GetAttributeValue(groups["4"]);
                Location = GetAttributeValue(groups["5"]);
                break;
            case "Inna podstawa" when groups.Count != 4:
                throw new Exception($"Błąd parsowania innej podstawy ERR1");
            case "Inna podstawa":
                Title = GetAttributeValue(groups["1"]);
                Signature = GetAttributeValue(groups["2"]);
                Date = GetAttributeValue(groups["3"]);
                Author = GetAttributeValue(groups["4"]);
                break;
            default:
                throw new Exception($"Nieobsługiwany typ dokumentu [{documentType}]");
        }
    }

    /// <summary>
    /// A single row with exactly cellsCount cells returns cell cellsCount-1, and a longer single
    /// row returns its last cell. Anything else takes the first row's trimmed last cell plus the
    /// trimmed, non-empty Values of the later rows. A single 4-cell row therefore gives its last
    /// cell followed by a trailing space. An empty group throws from First().
    /// </summary>
    private static string GetAttributeValue(List<RowInfo> group, int cellsCount = 6)
    {
        if (group.Count == 1 && group.First().CellInfos.Count == cellsCount) return group.First().CellInfos[cellsCount-1].Value;
        else if (group.Count == 1 && group.First().CellInfos.Count > cellsCount) return group.First().CellInfos[group.First().CellInfos.Count-1].Value;
        else
        {
            return group.First().CellInfos[group.First().CellInfos.Count - 1].Value.Trim() + " " + String.Join(" ", group.Skip(1).Where(i => !String.IsNullOrEmpty(i.Value)).Select(i => i.Value.Trim()));
        }
    }

    public static List<DocumentMetadataInfo> GetDocumentMetadataInfo(List<RowInfo> rowInfos, string documentType)
    {
        // Level 1 produces one metadata record for each top-level numbered entry.
        var groups = Helpers.GetNumberGroupsWithListItems(rowInfos, 1);
        return groups.Select(g => new DocumentMetadataInfo(g.Value, documentType)).ToList();
    }
}
