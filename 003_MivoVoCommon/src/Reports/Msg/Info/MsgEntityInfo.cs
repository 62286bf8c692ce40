/*
 * Derives presentation data for one MSG object: a type label, the name with a trailing status
 * suffix removed, and a bankruptcy flag. The type is decided once, in the constructor, from
 * identifiers on the object or, when it has none, from the table number and words in the name. The
 * name, the simplified name and the flag are each computed on first access and cached in a field.
 */
using MivoVo.Common.Models.Msg;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Common.Reports.Msg.Info
{
    public class MsgEntityInfo
    {
        readonly MsgObjectItem _msgObjectItem;
        readonly MsgEntityInfoType? _msgEntityType;

        string _entityName = null;
        string _simplifiedEntityName = null;
        bool? _bankruptcy = null;

        /// <summary>
        /// Suffixes are matched against the upper-cased name. Because " W UPADŁOŚCI" must end the
        /// name, it does not match a name ending in " W UPADŁOŚCI LIKWIDACYJNEJ".
        /// </summary>
        static List<string> _entityNameSuffixes = new List<string> { " W UPADŁOŚCI", " W UPADŁOŚCI LIKWIDACYJNEJ", " W LIKWIDACJI" };
        /// <summary>
        /// The words are padded with spaces, so they match only as whole words inside the name, not
        /// at its very start or end.
        /// </summary>
        static List<string> _legalEntityWords = new List<string> { " spółka ", " spółki ", " działalność gospodarczą ", " działalność gospodarcza " };

        public MsgEntityInfo(MsgObjectItem msgObjectItem, MsgTableItem tableItem = null)
        {
            _msgObjectItem = msgObjectItem;
            _msgEntityType = CalculateEntityInfoType(_msgObjectItem, tableItem);
        }

        /// <summary>
        /// Identifiers are checked in priority order: KRS, PESEL, REGON, NIP. A PESEL makes the
        /// object a natural person unless a KRS is also present.
        /// </summary>
        private static MsgEntityInfoType CalculateEntityInfoType(MsgObjectItem item, MsgTableItem tableItem)
        {
            if (!String.IsNullOrWhiteSpace(item.KRS))
                return MsgEntityInfoType.LegalEntity;
            else if (!String.IsNullOrWhiteSpace(item.PESEL))
                return MsgEntityInfoType.NaturalPerson;
            else if (!String.IsNullOrWhiteSpace(item.REGON))
                return MsgEntityInfoType.LegalEntity;
            else if (!String.IsNullOrWhiteSpace(item.NIP))
                return MsgEntityInfoType.LegalEntity;
            else
            {
                // With no identifier, the prefix of the table number decides the type. Tables
                // outside the listed prefixes, or no table at all, give Unknown.
                if (tableItem != null)
                    if (tableItem.Number.StartsWith("I.") || tableItem.Number.StartsWith("II.") || tableItem.Number.StartsWith("IV.") || tableItem.Number.StartsWith("VIII.") || tableItem.Number.StartsWith("X.") || tableItem.Number.StartsWith("XV."))
                        return MsgEntityInfoType.LegalEntity;
                    else if (tableItem.Number.StartsWith("III.") || tableItem.Number.StartsWith("IX."))
                    {
                        // In the III. and IX. tables, a name containing one of the padded words
                        // counts as a legal entity, and any other name counts as a natural person.
                        if (_legalEntityWords.Any(w => item.EntityName.ToLower().Contains(w.ToLower())))
                            return MsgEntityInfoType.LegalEntity;
                        else
                            return MsgEntityInfoType.NaturalPerson;
                    }

                return MsgEntityInfoType.Unknown;
            }
        }

        /// <summary>
        /// Unknown maps to a null label, the same result as an unset type.
        /// </summary>
        public string GetEntityType() { if (!_msgEntityType.HasValue) return null; return GetString(_msgEntityType.Value); }

        public string EntityName => _entityName ?? (_entityName = _msgObjectItem.EntityName);

        public string SimplifiedEntityName => _simplifiedEntityName ?? (_simplifiedEntityName = GetSimplifiedEntityName());

        /// <summary>
        /// Computed once and cached. It is true only when a bankruptcy suffix was stripped; a name
        /// ending in " W LIKWIDACJI" does not count as bankrupt.
        /// </summary>
        public bool Bankruptcy => _bankruptcy ?? (_bankruptcy = !EntityName.Equals(SimplifiedEntityName) && !EntityName.ToUpper().EndsWith(" W LIKWIDACJI")).Value;

        public static string GetString(MsgEntityInfoType type)
        {
            switch (type)
            {
                case MsgEntityInfoType.NaturalPerson: return "Osoba fizyczna";
                case MsgEntityInfoType.LegalEntity: return "Osoba prawna lub jednostka organizacyjna niebędąca osobą prawną";
                case MsgEntityInfoType.Unknown: return null;
                default: return null;
            }
        }

        /// <summary>
        /// For example, "ABC W UPADŁOŚCI" becomes "ABC", and Bankruptcy is then true. "ABC W
        /// LIKWIDACJI" also becomes "ABC", but Bankruptcy stays false.
        /// </summary>
        private string GetSimplifiedEntityName()
        {
            var suffix = _entityNameSuffixes.FirstOrDefault(s => EntityName.ToUpper().EndsWith(s));
            if (suffix == null)
                return EntityName;
            else
                return EntityName.Substring(0, EntityName.Length - suffix.Length);
        }
    }
}
