using MivoVo.Document.Nkw.NkwInfoObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Document.Nkw.NkwAdpters
{
    /// <summary>
    /// A right, claim or restriction from section III; every instance carries the same fixed type
    /// label.
    /// </summary>
    public class NkwRightClaimOrRestriction : NkwRelationship
    {
        #region Konstruktor
        public NkwRightClaimOrRestriction() : base("Prawo, roszczenie lub ograniczenie")
        {

        }
        #endregion

        #region Metody statyczne

        #region GetRelationships
        /// <summary>
        /// Throws if the section is null or is not section III; returns null when it holds no
        /// Rubryka 3.2.
        /// </summary>
        public static Dictionary<string, NkwRelationship> GetRelationships(NkwSection section)
        {
            if (section == null) throw new Exception("Błąd pobrania informacji o prawach, roszczeniach i ograniczeniach [ERR1]");
            if (!section.SectionName.Equals("DZIAŁ III - PRAWA, ROSZCZENIA I OGRANICZENIA", StringComparison.InvariantCultureIgnoreCase)) throw new Exception("Błąd pobrania informacji o prawach, roszczeniach i ograniczeniach [ERR2]");

            // Do wpisu (Rubryka 3.2) przypisujemy wszystkie kolejne tabele, aż do następnego wpisu;
            // rubryki 3.1, 3.5, 3.6 i 3.7 pomijamy, a tabele przed pierwszym wpisem odrzucamy.
            List<List<NkwTableInfoBase>> entryTableInfos = GroupTableInfosByEntry(section, "Rubryka 3.2", "Rubryka 3.1", "Rubryka 3.5", "Rubryka 3.6", "Rubryka 3.7");
            if (entryTableInfos.Count == 0) return null;

            Dictionary<string, NkwRelationship> retVal = new Dictionary<string, NkwRelationship>();

            // Repeated entry numbers get a running suffix in group order, e.g. "1(1)" and "1(2)", as
            // mortgage numbers do; it is written back before the relationships are built.
            foreach (var entryNumbers in entryTableInfos
                .Select(t => ((t[0] as NkwTable_3_2_Info)?.Items?.Items?.FirstOrDefault().Value as ListOfVersionedValues)?.Value?.LastOrDefault().Value)
                .Where(v => v != null).GroupBy(v => v.Wartosc).Where(g => g.Count() > 1).ToList())
            {
                int i = 1;
                foreach (var entryNumber in entryNumbers)
                    entryNumber.Wartosc = $"{entryNumber.Wartosc}({i++})";
            }

            foreach (var entryTableInfo in entryTableInfos)
            {
                NkwTable_3_2_Info nkwTable_3_2_Info = entryTableInfo.FirstOrDefault(m => m.Number.Equals("Rubryka 3.2")) as NkwTable_3_2_Info;
                NkwTable_3_4_1_Info nkwTable_3_4_1_Info = entryTableInfo.FirstOrDefault(m => m.Number.Equals("Podrubryka 3.4.1")) as NkwTable_3_4_1_Info;
                NkwTable_3_4_2_Info nkwTable_3_4_2_Info = entryTableInfo.FirstOrDefault(m => m.Number.Equals("Podrubryka 3.4.2")) as NkwTable_3_4_2_Info;
                NkwTable_3_4_3_Info nkwTable_3_4_3_Info = entryTableInfo.FirstOrDefault(m => m.Number.Equals("Podrubryka 3.4.3")) as NkwTable_3_4_3_Info;
                NkwTable_3_4_4_Info nkwTable_3_4_4_Info = entryTableInfo.FirstOrDefault(m => m.Number.Equals("Podrubryka 3.4.4")) as NkwTable_3_4_4_Info;
                NkwTable_3_4_5_Info nkwTable_3_4_5_Info = entryTableInfo.FirstOrDefault(m => m.Number.Equals("Podrubryka 3.4.5")) as NkwTable_3_4_5_Info;
                if (nkwTable_3_2_Info?.Items?.Items == null || nkwTable_3_2_Info.Items.Items.Count == 0 || nkwTable_3_4_1_Info?.Items == null) continue;

                // The number comes from 3.2 and the kind and content from 3.4.1, as a mortgage's from
                // 4.2 and 4.4.1; the kind is kept as UnionType, since the type label is fixed. A
                // group without a usable 3.2 or 3.4.1 is skipped above, as a mortgage's is.
                Dictionary<string, NkwRelationship> nkwRelationships = GetRelationshipsByEntry(
                    nkwTable_3_2_Info.Items, nkwTable_3_4_1_Info.Items,
                    nkwTable_3_4_2_Info != null ? NkwTreasury.GetEntities(nkwTable_3_4_2_Info.Items, "3.4.2") : new Dictionary<string, NkwTreasury>(),
                    nkwTable_3_4_3_Info != null ? NkwLocalGovernmentUnit.GetEntities(nkwTable_3_4_3_Info.Items, "3.4.3") : new Dictionary<string, NkwLocalGovernmentUnit>(),
                    nkwTable_3_4_4_Info != null ? NkwOtherLegalEntity.GetEntities(nkwTable_3_4_4_Info.Items, "3.4.4") : new Dictionary<string, NkwOtherLegalEntity>(),
                    nkwTable_3_4_5_Info != null ? NkwNaturalPerson.GetEntities(nkwTable_3_4_5_Info.Items, "3.4.5") : new Dictionary<string, NkwNaturalPerson>(),
                    type => new NkwRightClaimOrRestriction() { UnionType = type },
                    "Błąd pobrania informacji o prawach, roszczeniach i ograniczeniach");
                foreach (var nkwRelationship in nkwRelationships)
                    retVal.Add(nkwRelationship.Key, nkwRelationship.Value);
            }
            return retVal;
        }
        #endregion

        #endregion
    }
}
