/*
 * Builds the mortgage relationships from section IV. GroupTableInfosByEntry splits the section's
 * tables into one group per Rubryka 4.2 entry. A first pass makes repeated entry numbers unique by
 * adding a running suffix. A second pass reads each group's owner tables 4.4.2 to 4.4.5 and hands
 * them, with 4.2 and 4.4.1, to GetRelationshipsByMorgtage. The results of all groups are merged
 * into one dictionary.
 */
using MivoVo.Document.Nkw.NkwInfoObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Document.Nkw.NkwAdpters
{
    public class NkwMortgage : NkwRelationship
    {
        #region Konstruktor
        public NkwMortgage(string mortageType) : base(mortageType)
        {

        }
        #endregion

        #region Metody statyczne

        #region GetRelationships
        /// <summary>
        /// Throws on a null section or on one not named as section IV. Returns null when no 4.2
        /// groups exist, and otherwise a dictionary that may be empty.
        /// </summary>
        public static Dictionary<string, NkwRelationship> GetRelationships(NkwSection section)
        {
            if (section == null) throw new Exception("Błąd pobrania informacji o hipotece [ERR1]");
            // The section name is compared ignoring case, so a differently cased heading still
            // passes.
            if (!section.SectionName.Equals("DZIAŁ IV - HIPOTEKA", StringComparison.InvariantCultureIgnoreCase)) throw new Exception("Błąd pobrania informacji o hipotece [ERR2]");

            // Najpierw szukamy wszystkich rekordów dla hipoteki formatujemy poprzez tabelę opisującą hipotekę.
            // Do podrecordu (Rubryka 4.2) przypisujemy wszystkie inne wpisy, aż do następnej hipoteki

            #region Formatowanie danych z pdf'a
            List<List<NkwTableInfoBase>> morgtageTableInfos = GroupTableInfosByEntry(section, "Rubryka 4.2", "Rubryka 4.1", "Rubryka 4.5", "Rubryka 4.6", "Rubryka 4.7");
            // Callers get null rather than an empty dictionary here, so they must test for it.
            if (morgtageTableInfos.Count == 0) return null;
            #endregion

            Dictionary<string, NkwRelationship> retVal = new Dictionary<string, NkwRelationship>();

            #region Zebranie wszystkich zmian obciążenia
            // Maps each current entry number to the value objects of every group that carries that
            // number.
            Dictionary<string, List<VersionedValue>> mortgageLiabilities = new Dictionary<string, List<VersionedValue>>();
            foreach (var morgtageTableInfo in morgtageTableInfos)
            {
                NkwTable_4_2_Info nkwTable_4_2_Info
                       = morgtageTableInfo.FirstOrDefault(m => m.Number.Equals("Rubryka 4.2")) as NkwTable_4_2_Info;
                if (nkwTable_4_2_Info == null || nkwTable_4_2_Info.Items == null || nkwTable_4_2_Info.Items.Items == null || nkwTable_4_2_Info.Items.Items.Count == 0) continue;
                // Only the first item of the 4.2 table is read; its value must be a
                // ListOfVersionedValues, or the group is skipped in this pass.
                ListOfVersionedValues listOfVersionedValues = nkwTable_4_2_Info.Items.Items.FirstOrDefault().Value as ListOfVersionedValues;
                if (listOfVersionedValues == null || listOfVersionedValues.Value == null || listOfVersionedValues.Value.Count < 1)
                {
                    continue;
                }
                // The last element is taken as the current version of the entry number.
                var versionedValue = listOfVersionedValues.Value.Last().Value;
                if (mortgageLiabilities.ContainsKey(versionedValue.Wartosc))
                    mortgageLiabilities[versionedValue.Wartosc].Add(versionedValue);
                else
                    mortgageLiabilities.Add(versionedValue.Wartosc, new List<VersionedValue>() { versionedValue });
            }
            foreach (var mortgageLiability in mortgageLiabilities)
            {
                // Only numbers seen more than once are changed, in group order. For example, two
                // groups numbered "1" become "1(1)" and "1(2)", while a lone "2" stays "2". The
                // objects belong to the 4.2 tables themselves, so the second pass below sees the
                // suffixed values.
                if (mortgageLiability.Value.Count > 1)
                {
                    int i = 1;
                    foreach (var mortgageLiability2 in mortgageLiability.Value)
                        mortgageLiability2.Wartosc = $"{mortgageLiability2.Wartosc}({i++})";
                }
            }

            #endregion

            // This second pass reads the same groups again, now with the suffixed numbers in
            // place.
            foreach (var morgtageTableInfo in morgtageTableInfos)
            {
                NkwTable_4_2_Info nkwTable_4_2_Info
                    = morgtageTableInfo.FirstOrDefault(m => m.Number.Equals("Rubryka 4.2")) as NkwTable_4_2_Info;
                NkwTable_4_4_1_Info nkwTable_4_4_1_Info
                    = morgtageTableInfo.FirstOrDefault(m => m.Number.Equals("Podrubryka 4.4.1")) as NkwTable_4_4_1_Info;
                if (nkwTable_4_2_Info == null || nkwTable_4_2_Info.Items == null || nkwTable_4_2_Info.Items.Items == null || nkwTable_4_2_Info.Items.Items.Count == 0) continue;
                // A group lacking 4.4.1 yields no relationships, even when its 4.2 is usable.
                if (nkwTable_4_4_1_Info == null || nkwTable_4_4_1_Info.Items == null) continue;

                // Each missing owner table leaves an empty dictionary, so
                // GetRelationshipsByMorgtage never gets null from this method.
                Dictionary<string, NkwTreasury> Treasuries = new Dictionary<string, NkwTreasury>();
                NkwTable_4_4_2_Info nkwTable_4_4_2
                    = morgtageTableInfo.FirstOrDefault(m => m.Number.Equals("Podrubryka 4.4.2")) as NkwTable_4_4_2_Info;
                if (nkwTable_4_4_2 != null)
                    Treasuries = NkwTreasury.GetEntities(nkwTable_4_4_2.Items, "4.4.2");

                Dictionary<string, NkwLocalGovernmentUnit> localGovernmentUnits = new Dictionary<string, NkwLocalGovernmentUnit>();
                NkwTable_4_4_3_Info nkwTable_4_4_3_Info
                    = morgtageTableInfo.FirstOrDefault(m => m.Number.Equals("Podrubryka 4.4.3")) as NkwTable_4_4_3_Info;
                if (nkwTable_4_4_3_Info != null)
                    localGovernmentUnits = NkwLocalGovernmentUnit.GetEntities(nkwTable_4_4_3_Info.Items, "4.4.3");

                Dictionary<string, NkwOtherLegalEntity> otherLegalEntities = new Dictionary<string, NkwOtherLegalEntity>();
                NkwTable_4_4_4_Info nkwTable_4_4_4_Info
                    = morgtageTableInfo.FirstOrDefault(m => m.Number.Equals("Podrubryka 4.4.4")) as NkwTable_4_4_4_Info;
                if (nkwTable_4_4_4_Info != null)
                    otherLegalEntities = NkwOtherLegalEntity.GetEntities(nkwTable_4_4_4_Info.Items, "4.4.4");

                Dictionary<string, NkwNaturalPerson> naturalPersons = new Dictionary<string, NkwNaturalPerson>();
                NkwTable_4_4_5_Info nkwTable_4_4_5_Info
                    = morgtageTableInfo.FirstOrDefault(m => m.Number.Equals("Podrubryka 4.4.5")) as NkwTable_4_4_5_Info;
                if (nkwTable_4_4_5_Info != null)
                    naturalPersons = NkwNaturalPerson.GetEntities(nkwTable_4_4_5_Info.Items, "4.4.5");

                // A group without a usable 4.2 or 4.4.1 table has already been skipped above.
                Dictionary<string, NkwRelationship> nkwRelationships =
                    NkwRelationship.GetRelationshipsByMorgtage(
                        nkwTable_4_2_Info.Items, nkwTable_4_4_1_Info.Items,
                        Treasuries, localGovernmentUnits, otherLegalEntities, naturalPersons);
                // Dictionary.Add throws ArgumentException if two groups produce the same key.
                foreach (var nkwRelationship in nkwRelationships)
                    retVal.Add(nkwRelationship.Key, nkwRelationship.Value);
            }
            return retVal;
        }
        #endregion

        #endregion
    }
}
