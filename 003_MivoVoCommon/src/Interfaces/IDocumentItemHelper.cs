/*
 * Declares lookups into one DocumentItem's NKW and KRS structures: NKW documents by a set of
 * indexes, a KRS document by index, objects by section and table type, and attributes by section,
 * table, object number and attribute type. GetLastAttributeValues turns a list of NKW attributes
 * into one string.
 */
using System.Collections.Generic;

using MivoVo.Common.Models;
using MivoVo.Common.Models.Nkw;
using MivoVo.Common.Models.Krs;

namespace MivoVo.Common.Interfaces
{
    public interface IDocumentItemHelper
    {
        DocumentItem DocumentItem { get; }

        #region NkwObject and NkwAttribute helpers

        List<NkwDocumentItem> GetNkwDocuments(HashSet<int> documentIndexes);

        KrsDocumentItem GetKrsDocument(int documentIndex);

        List<NkwObjectItem> GetNkwObjects(string nkwSectionType, string nkwTableType);

        List<KrsObjectItem> GetKrsObjects(string krsSectionType, string krsTableType, string krsAttributeType = null);

        NkwAttributeItem GetNkwAttribute(string nkwSectionType, string nkwTableType, string nkwObjectNumber, string nkwAttributeType);

        List<NkwAttributeItem> GetNkwAttributes(string nkwSectionType, string nkwTableType, string nkwAttributeType);

        string GetLastAttributeValues(List<NkwAttributeItem> nkwAttributes);

        #endregion
    }
}
