/*
 * Caches navigation through one DocumentItem. Each getter looks a section, table, object,
 * attribute or document up in the wrapped item once, stores the result in a per-level dictionary
 * and answers repeated requests from there. Misses are stored too, so an absent item is not
 * searched for again. Composite keys join the type strings with dots. GetNkwAttribute and
 * GetNkwAttributes fill and reuse the same section, table and object caches. Nothing is evicted,
 * so results reflect the DocumentItem as it was when first queried.
 */
using MivoVo.Common.Interfaces;
using MivoVo.Common.Models;
using MivoVo.Common.Models.Krs;
using MivoVo.Common.Models.Nkw;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Database
{
    public class DocumentItemHelper : IDisposable, IDocumentItemHelper
    {
        private readonly DocumentItem _documentItem;
        /// <summary>
        /// Keyed by section type, with a null type stored under the empty string; shared by
        /// GetNkwObjects, GetNkwAttribute and GetNkwAttributes.
        /// </summary>
        private readonly Dictionary<string, NkwSectionItem> _nkwSections = new Dictionary<string, NkwSectionItem>();
        /// <summary>
        /// Used only by GetKrsObjects, with the same null-to-empty key rule.
        /// </summary>
        private readonly Dictionary<string, KrsSectionItem> _krsSections = new Dictionary<string, KrsSectionItem>();
        /// <summary>
        /// Keys are "section.table"; concatenation turns null into an empty string, so a null
        /// section type gives ".table".
        /// </summary>
        private readonly Dictionary<string, NkwTableItem> _nkwTables = new Dictionary<string, NkwTableItem>();
        /// <summary>
        /// Keys extend the table key with the object number; the attribute cache below adds the
        /// attribute type as a fourth part.
        /// </summary>
        private readonly Dictionary<string, NkwObjectItem> _nkwObjects = new Dictionary<string, NkwObjectItem>();
        private readonly Dictionary<string, NkwAttributeItem> _nkwAttributes = new Dictionary<string, NkwAttributeItem>();
        /// <summary>
        /// Both document caches are keyed by Index and may hold the FirstOrDefault default for an
        /// index with no document.
        /// </summary>
        private readonly Dictionary<int, NkwDocumentItem> _nkwDocuments = new Dictionary<int, NkwDocumentItem>();
        private readonly Dictionary<int, KrsDocumentItem> _krsDocuments = new Dictionary<int, KrsDocumentItem>();

        public DocumentItemHelper(DocumentItem documentItem)
        {
            this._documentItem = documentItem;
        }

        public DocumentItem DocumentItem => _documentItem;

        /// <summary>
        /// Returns one entry per requested index, in the set's enumeration order. An index without
        /// a document contributes the FirstOrDefault default, which is cached and added to the
        /// result. An empty set yields an empty list, not null.
        /// </summary>
        public List<NkwDocumentItem> GetNkwDocuments(HashSet<int> documentIndexes)
        {
            var nkwDocuments = new List<NkwDocumentItem>();
            NkwDocumentItem doc;
            foreach (var documentIndex in documentIndexes)
            {
                if(_nkwDocuments.ContainsKey(documentIndex))
                    nkwDocuments.Add(_nkwDocuments[documentIndex]);
                else
                {
                    doc = DocumentItem.NkwDocuments.FirstOrDefault(d => d.Index.Equals(documentIndex));
                    _nkwDocuments.Add(documentIndex, doc);
                    nkwDocuments.Add(doc);
                }
            }

            return nkwDocuments;
        }

        /// <summary>
        /// Single-document counterpart of GetNkwDocuments with its own cache; a miss is cached and
        /// returned as the FirstOrDefault default.
        /// </summary>
        public KrsDocumentItem GetKrsDocument(int documentIndex)
        {
            if (_krsDocuments.ContainsKey(documentIndex))
                return _krsDocuments[documentIndex];
            var krsDocument = DocumentItem.KrsDocuments.FirstOrDefault(d => d.Index.Equals(documentIndex));
            _krsDocuments.Add(documentIndex, krsDocument);
            return krsDocument;
        }

        /// <summary>
        /// Merges the objects of every table in the section whose type equals nkwTableType; for
        /// example, two matching tables with 2 and 3 objects give a list of 5. Only the section is
        /// cached, and the list is rebuilt on each call.
        /// </summary>
        public List<NkwObjectItem> GetNkwObjects(string nkwSectionType, string nkwTableType)
        {
            var key = nkwSectionType ?? "";
            NkwSectionItem section = null;
            if (_nkwSections.ContainsKey(key))
                section = _nkwSections[key];
            else
            {
                section = _documentItem.GetNkwSection(nkwSectionType);
                _nkwSections.Add(key, section);
            }
            if (section is not null)
            {
                var nkwObjects = new List<NkwObjectItem>();
                foreach (var table in section.NkwTables.Where(t => t.NkwTableType.Equals(nkwTableType)))
                {
                    if (table is null || table.NkwObjects is null || table.NkwObjects.Count == 0) continue;
                    nkwObjects.AddRange(table.NkwObjects);
                }

                // A missing section, no matching table or only empty tables all give null rather
                // than an empty list.
                return nkwObjects.Count == 0 ? null : nkwObjects;
            }

            return null;
        }

        /// <summary>
        /// Does the same table merge as GetNkwObjects for the KRS side. When krsAttributeType is
        /// given, each merged object is replaced by the child objects of its attribute of that
        /// type.
        /// </summary>
        public List<KrsObjectItem> GetKrsObjects(string krsSectionType, string krsTableType, string krsAttributeType = null)
        {
            var key = krsSectionType ?? "";
            KrsSectionItem section = null;
            if (_krsSections.ContainsKey(key))
                section = _krsSections[key];
            else
            {
                section = _documentItem.GetKrsSection(krsSectionType);
                _krsSections.Add(key, section);
            }
            if (section is not null)
            {
                var krsObjects = new List<KrsObjectItem>();
                foreach (var table in section.KrsTables.Where(t => t.KrsTableType.Equals(krsTableType)))
                {
                    if (table is null || table.KrsObjects is null || table.KrsObjects.Count == 0) continue;
                    krsObjects.AddRange(table.KrsObjects);
                }

                if (krsObjects.Count == 0) return null;

                // A null, empty or whitespace attribute type returns the merged objects
                // themselves.
                if (string.IsNullOrWhiteSpace(krsAttributeType)) return krsObjects;

                // Three merged objects, two carrying the attribute with 1 and 2 children, give a
                // list of 3 children; the parents are not included.
                var resultObjects = new List<KrsObjectItem>();
                foreach(var krsObject in krsObjects)
                {
                    var attribute = krsObject.GetKrsAttribute(krsAttributeType);
                    if (attribute is null || attribute.KrsObjects is null || attribute.KrsObjects.Count == 0) continue;
                    resultObjects.AddRange(attribute.KrsObjects);
                }

                return resultObjects.Count == 0 ? null : resultObjects;

            }

            return null;
        }

        /// <summary>
        /// Checks the caches from the most specific key down: attribute, object, table, section,
        /// and only then the DocumentItem. Each level fetched on the way is cached, so a later call
        /// sharing a prefix, such as another attribute of the same object, starts from that level.
        /// A null at any level returns null, and that level stays cached as a miss.
        /// </summary>
        public NkwAttributeItem GetNkwAttribute(string nkwSectionType, string nkwTableType, string nkwObjectNumber, string nkwAttributeType)
        {
            var key = nkwSectionType + "." + nkwTableType + "." + nkwObjectNumber + "." + nkwAttributeType;
            if (_nkwAttributes.ContainsKey(key))
                return _nkwAttributes[key];

            var objKey = nkwSectionType + "." + nkwTableType + "." + nkwObjectNumber;
            if (_nkwObjects.ContainsKey(objKey))
            {
                var obj = _nkwObjects[objKey];
                // A cached object miss ends the walk without storing the attribute key, so the
                // next call repeats only this cheap check.
                if (obj is null) return null;
                var nkwAttribute = obj.GetNkwAttribute(nkwAttributeType);
                _nkwAttributes.Add(key, nkwAttribute);
                return nkwAttribute;
            }
            else
            {
                string tableKey = nkwSectionType + "." + nkwTableType;
                if (_nkwTables.ContainsKey(tableKey))
                {
                    var table = _nkwTables[tableKey];
                    if (table is null) return null;
                    var obj = table.GetNkwObject(nkwObjectNumber);
                    _nkwObjects.Add(objKey, obj);
                    if (obj is null) return null;
                    var nkwAttribute = obj.GetNkwAttribute(nkwAttributeType);
                    _nkwAttributes.Add(key, nkwAttribute);
                    return nkwAttribute;
                }
                else
                {
                    string sectionKey = nkwSectionType ?? "";
                    if (_nkwSections.ContainsKey(sectionKey))
                    {
                        var section = _nkwSections[sectionKey];
                        if (section is null) return null;
                        var table = section.GetNkwTable(nkwTableType);
                        _nkwTables.Add(tableKey, table);
                        if (table is null) return null;
                        var obj = table.GetNkwObject(nkwObjectNumber);
                        _nkwObjects.Add(objKey, obj);
                        if (obj is null) return null;
                        var nkwAttribute = obj.GetNkwAttribute(nkwAttributeType);
                        _nkwAttributes.Add(key, nkwAttribute);
                        return nkwAttribute;
                    }
                    else
                    {
                        var section = _documentItem.GetNkwSection(nkwSectionType);
                        _nkwSections.Add(sectionKey, section);
                        if (section is null) return null;
                        var table = section.GetNkwTable(nkwTableType);
                        _nkwTables.Add(tableKey, table);
                        if (table is null) return null;
                        var obj = table.GetNkwObject(nkwObjectNumber);
                        _nkwObjects.Add(objKey, obj);
                        if (obj is null) return null;
                        var nkwAttribute = obj.GetNkwAttribute(nkwAttributeType);
                        _nkwAttributes.Add(key, nkwAttribute);
                        return nkwAttribute;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the table through the shared table and section caches, then collects the named
        /// attribute from every object in it, skipping objects that lack it. The resulting list is
        /// not cached.
        /// </summary>
        public List<NkwAttributeItem> GetNkwAttributes(string nkwSectionType, string nkwTableType, string nkwAttributeType)
        {
            string tableKey = nkwSectionType + "." + nkwTableType;
            NkwTableItem table = null;
            if (_nkwTables.ContainsKey(tableKey))
                table = _nkwTables[tableKey];
            else
            {
                string sectionKey = nkwSectionType ?? "";
                NkwSectionItem section = null;
                if (_nkwSections.ContainsKey(sectionKey))
                    section = _nkwSections[sectionKey];
                else
                {
                    section = _documentItem.GetNkwSection(nkwSectionType);
                    _nkwSections.Add(sectionKey, section);
                }
                if (section is null) return null;
                table = section.GetNkwTable(nkwTableType);
                _nkwTables.Add(tableKey, table);
            }
            if (table is null) return null;

            var nkwAttributes = new List<NkwAttributeItem>();
            foreach (var obj in table.NkwObjects)
            {
                var nkwAttribute = obj.GetNkwAttribute(nkwAttributeType);
                if (nkwAttribute is not null)
                    nkwAttributes.Add(nkwAttribute);
            }

            return nkwAttributes.Count == 0 ? null : nkwAttributes;
        }

        /// <summary>
        /// Joins the last value of each attribute with commas. A missing last value or a null Value
        /// becomes an empty field, so "A", null, "B" give "A,,B". A null list gives null; an empty
        /// list gives an empty string.
        /// </summary>
        public string GetLastAttributeValues(List<NkwAttributeItem> nkwAttributes)
        {
            if (nkwAttributes == null) return null;
            var values = nkwAttributes.Select(a => a.GetLastNkwAttributeValue()?.Value);
            return string.Join(",", values);
        }

        /// <summary>
        /// Nothing is released; the caches live as long as the helper does.
        /// </summary>
        public void Dispose() { }
    }
}
