/*
 * Builds the semicolon-separated report of rights, claims and restrictions from section III (Dział
 * III) of a document. GetReportBody splits the section's tables into groups, each opened by a 3.2
 * table. It then makes entry numbers that repeat across groups distinct by adding a counter.
 * Finally it turns each group's 3.2, 3.3 and 3.4.x objects into relationships through
 * NkwRelationshipInfo and passes them all to the base class's GetRelationshipsReport. GetHeader
 * supplies the matching column line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MivoVo.Common.Interfaces;
using MivoVo.Common.Models.Nkw;
using MivoVo.Common.Reports.Nkw.Info;

namespace MivoVo.Common.Reports.Nkw
{
    public class NkwRightsClaimsAndRestrictionsReport : NkwRelationshipsReportBase
    {
        /// <summary>
        /// Passes the report's identifier, display title and CSV file name to the base report.
        /// </summary>
        public NkwRightsClaimsAndRestrictionsReport() : base(nameof(NkwRightsClaimsAndRestrictionsReport), "KW - Raport z zestawieniem praw, roszczeń i ograniczeń (Dział III)", "KW - Raport z zestawieniem praw, roszczeń i ograniczeń.csv")
        {
        }

        public override string GetHeader()
        {
            // The entity and document columns are header fragments from NkwEntityInfo and
            // NkwDocumentInfo. They sit after the book type and at the end of the line.
            var columns = new List<string>
            {
                "Numer księgi wieczystej",
                "Typ księgi", NkwEntityInfo.GetRaportHeader(),
                "Typ prawa",
                "Wpis w KW",
                "Numer wpisu",
                "Napis",
                "Rodzaj wpisu", NkwDocumentInfo.GetRaportHeader()
            };

            return string.Join(";", columns);
        }

        protected override List<string> GetReportBody(IDocumentItemHelper helper, IReportHelper queryHelper = null)
        {
            // A null helper, a null document, a null section list or an empty one all yield null,
            // meaning the report has no body.
            if (!(helper?.DocumentItem?.NkwSections?.Count > 0))
            {
                return null;
            }

            var nkwSectionItemDzialIII = helper.DocumentItem.NkwSections.FirstOrDefault(s => s.NkwSectionType.Equals(NkwSectionTypeItem.SECTION_DZIAL_III));

            if (nkwSectionItemDzialIII == null)
            {
                // Brak sekcji "Dział III"
                return null;
            }

            // W grupie jest tablica 3.2 i wszystkie kolejne tablice
            var nkwTableItemsGroups = new List<List<NkwTableItem>>();

            List<NkwTableItem> nkwTableItemGroup = null;

            // Tables are walked in NumberInSection order because grouping depends on position:
            // each 3.2 opens a new group, and later tables join it until the next 3.2.
            foreach (var nkwTableItem in nkwSectionItemDzialIII.NkwTables.OrderBy(t => t.NumberInSection))
            {
                switch (nkwTableItem.NkwTableType)
                {
                    // These table types never join any group.
                    case "3.1":
                    case "3.5":
                    case "3.6":
                    case "3.7":
                        continue;
                    
                    case "3.2":
                        nkwTableItemGroup = new List<NkwTableItem>();
                        nkwTableItemsGroups.Add(nkwTableItemGroup);
                        break;
                
                    default:
                        break;
                }

                // Tables before the first 3.2 have no group yet and are dropped. For example, the
                // order 3.3, 3.2, 3.3, 3.4.2, 3.2 gives the groups [3.2, 3.3, 3.4.2] and [3.2],
                // and the leading 3.3 is lost.
                if (nkwTableItemGroup != null)
                {
                    nkwTableItemGroup.Add(nkwTableItem);
                }
            }

            if (nkwTableItemsGroups.Count == 0)
            {
                // Brak elementów do analizy
                return null;
            }

            // Klucz to numer wpisu
            var NkwAttributeValueItemsLookup = new Dictionary<string, List<NkwAttributeValueItem>>();

            // W pierwszym obiegu chcemy pobrać zestaw numerów wpisów
            foreach (var nkwTableItems in nkwTableItemsGroups)
            {
                var nkwTableItemTable = nkwTableItems.FirstOrDefault(t => t.NkwTableType.Equals("3.2"));

                // Also skips a group whose 3.2 table has no objects, or whose first object has no
                // attributes. A null first object passes this test and is caught by the next
                // check.
                if (nkwTableItemTable == null ||
                    nkwTableItemTable.NkwObjects == null || nkwTableItemTable.NkwObjects.Count == 0 ||
                    nkwTableItemTable.NkwObjects.FirstOrDefault()?.NkwAttributes.Count == 0)
                {
                    // Nie powinno być takiego wpisu
                    continue;
                }

                var nkwAttributeItem = nkwTableItemTable.NkwObjects.FirstOrDefault()?.NkwAttributes.FirstOrDefault(a => a.NkwAttributeType != null && a.NkwAttributeType.Equals(NkwAttributeTypeItem.ATTRIBUTE_NUMER_WPISU));

                if (nkwAttributeItem?.NkwAttributeValues == null || nkwAttributeItem.NkwAttributeValues.Count == 0)
                {
                    // Nie powinno być takiego atrybutu
                    continue;
                }

                // Only the last value of the entry-number attribute is used as the lookup key.
                var nkwAttributeValueItem = nkwAttributeItem.GetLastNkwAttributeValue();

                if (nkwAttributeValueItem == null)
                {
                    continue;
                }

                // Unifikuj
                if (NkwAttributeValueItemsLookup.ContainsKey(nkwAttributeValueItem.Value))
                {
                    NkwAttributeValueItemsLookup[nkwAttributeValueItem.Value].Add(nkwAttributeValueItem);
                }
                else
                {
                    NkwAttributeValueItemsLookup.Add(nkwAttributeValueItem.Value, new List<NkwAttributeValueItem> {nkwAttributeValueItem});
                }
            }

            foreach (var keyValue in NkwAttributeValueItemsLookup)
            {
                if (keyValue.Value.Count == 1)
                {
                    continue;
                }
                
                // Keys found in more than one group get a counter in group order. For example, two
                // groups numbered "7" become "7(1)" and "7(2)", while a unique "8" stays
                // unchanged. The new text is written into the value items themselves.
                var cnt = 1;

                foreach (var nkwAttributeValueItem in keyValue.Value)
                {
                    nkwAttributeValueItem.Value = $"{nkwAttributeValueItem.Value}({cnt++})";
                }
            }

            // Chcemy zle relacje
            var nkwRelationshipInfos = new List<NkwRelationshipInfo>();
            
            foreach (var nkwTableItems in nkwTableItemsGroups)
            {
                var nkwTableItemTable2 = nkwTableItems.FirstOrDefault(t => t.NkwTableType.Equals("3.2"));
                var nkwObjectItem2 = nkwTableItemTable2?.NkwObjects.FirstOrDefault();

                var nkwTableItemTable3 = nkwTableItems.FirstOrDefault(m => m.NkwTableType.Equals("3.3"));
                var nkwObjectItem3 = nkwTableItemTable3?.NkwObjects.FirstOrDefault();

                var nkwTableItemTable4 = nkwTableItems.FirstOrDefault(m => m.NkwTableType.Equals("3.4.1"));
                var nkwObjectItem4 = nkwTableItemTable4?.NkwObjects.FirstOrDefault();
                
                var nkwTableItemTable5 = nkwTableItems.FirstOrDefault(m => m.NkwTableType.Equals("3.4.2"));
                // Objects of the 3.4.2 to 3.4.5 tables are passed as lists ordered by
                // NumberInParent. Only the first object is taken from tables 3.2, 3.3 and 3.4.1.
                var nkwObjectItems5 = nkwTableItemTable5?.NkwObjects.OrderBy(o => o.NumberInParent).ToList();
                
                var nkwTableItemTable6 = nkwTableItems.FirstOrDefault(m => m.NkwTableType.Equals("3.4.3"));
                var nkwObjectItems6 = nkwTableItemTable6?.NkwObjects.OrderBy(o => o.NumberInParent).ToList();
                
                var nkwTableItemTable7 = nkwTableItems.FirstOrDefault(m => m.NkwTableType.Equals("3.4.4"));
                var nkwObjectItems7 = nkwTableItemTable7?.NkwObjects.OrderBy(o => o.NumberInParent).ToList();
                
                var nkwTableItemTable8 = nkwTableItems.FirstOrDefault(m => m.NkwTableType.Equals("3.4.5"));
                var nkwObjectItems8 = nkwTableItemTable8?.NkwObjects.OrderBy(o => o.NumberInParent).ToList();

                // A group is skipped only when none of the 3.4.2 to 3.4.5 tables exists. A table
                // that exists but is empty still gives an empty list, so the group goes on.
                if (nkwObjectItems5 == null && nkwObjectItems6 == null && nkwObjectItems7 == null && nkwObjectItems8 == null)
                {
                    continue;
                }

                // The single objects from 3.2, 3.3 and 3.4.1 may be null here when those tables
                // are absent from the group.
                var nkwRelationshipInfoList = NkwRelationshipInfo.GetRelationshipsByRightClaimRestriction(NkwRelationshipInfoType.RightClaimRestriction, nkwObjectItem2, nkwObjectItem3, nkwObjectItem4, nkwObjectItems5, nkwObjectItems6, nkwObjectItems7, nkwObjectItems8);

                // A group that reaches this point must produce at least one relationship. If it
                // does not, the whole report stops with an exception.
                if (nkwRelationshipInfoList == null || nkwRelationshipInfoList.Count == 0)
                {
                    throw new Exception("Problem");
                }
                
                nkwRelationshipInfos.AddRange(nkwRelationshipInfoList);
            }
            
            // The base class builds the rows from the relationships of all groups together. If no
            // group produced any, it receives an empty list.
            return GetRelationshipsReport(helper, nkwRelationshipInfos);
        }
    }
}
