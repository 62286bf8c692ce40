/*
 * Builds perpetual usufruct relationships from section II, in the same way as ownership but from
 * other tables. Podrubryka 2.4.2 gives the shares. Tables 2.4.3 to 2.4.6 give the holders as
 * treasury, local government, other legal entity and natural person dictionaries.
 * GetRelationshipsByPartNumber joins them into NkwPerpetualUsufruct objects.
 */
using MivoVo.Document.Nkw.NkwInfoObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Document.Nkw.NkwAdpters
{
    /// <summary>
    /// Reprezentuje użytkowanie wieczyste
    /// </summary>
    public class NkwPerpetualUsufruct : NkwRelationship
    {
        #region Konstruktor
        public NkwPerpetualUsufruct() : base("Użytkowanie wieczyste")
        {
        }
        #endregion

        #region Metody

        #region Metody statyczne

        #region GetRelationships
        /// <summary>
        /// Throws on a null section or a wrong section name. Returns null when 2.4.2 is missing or
        /// is not an NkwTable_2_4_2_Info.
        /// </summary>
        public static Dictionary<string, NkwRelationship> GetRelationships(NkwSection section)
        {
            if (section == null) throw new Exception("Błąd pobrania informacji o własności [ERR1]");
            // Usufruct lives in the ownership section, so this check and its error texts match
            // those in NkwOwnership.GetRelationships.
            if (!section.SectionName.Equals("DZIAŁ II - WŁASNOŚĆ", StringComparison.InvariantCultureIgnoreCase)) throw new Exception("Błąd pobrania informacji o własności [ERR2]");

            NkwTable_2_4_2_Info nkwTable_2_4_2 = section.NkwTableInfos
                .FirstOrDefault(t => t.Number.Equals("Podrubryka 2.4.2", StringComparison.InvariantCultureIgnoreCase)) as NkwTable_2_4_2_Info;
            // Without the share table there is nothing to link holders to, so the holder tables
            // are not read.
            if (nkwTable_2_4_2 == null) return null;

            // Missing holder tables become empty dictionaries, so the call at the end never gets
            // null from here.
            Dictionary<string, NkwTreasury> Treasuries = new Dictionary<string, NkwTreasury>();
            NkwTable_2_4_3_Info nkwTable_2_4_3_Info = section.NkwTableInfos
                .FirstOrDefault(t => t.Number.Equals("Podrubryka 2.4.3", StringComparison.InvariantCultureIgnoreCase)) as NkwTable_2_4_3_Info;
            if (nkwTable_2_4_3_Info != null)
                Treasuries = NkwTreasury.GetEntities(nkwTable_2_4_3_Info.Items, "2.4.3");

            Dictionary<string, NkwLocalGovernmentUnit> localGovernmentUnits = new Dictionary<string, NkwLocalGovernmentUnit>();
            NkwTable_2_4_4_Info nkwTable_2_4_4_Info = section.NkwTableInfos
                .FirstOrDefault(t => t.Number.Equals("Podrubryka 2.4.4", StringComparison.InvariantCultureIgnoreCase)) as NkwTable_2_4_4_Info;
            if (nkwTable_2_4_4_Info != null)
                localGovernmentUnits = NkwLocalGovernmentUnit.GetEntities(nkwTable_2_4_4_Info.Items, "2.4.4");

            Dictionary<string, NkwOtherLegalEntity> otherLegalEntities = new Dictionary<string, NkwOtherLegalEntity>();
            NkwTable_2_4_5_Info nkwTable_2_4_5_Info = section.NkwTableInfos
                .FirstOrDefault(t => t.Number.Equals("Podrubryka 2.4.5", StringComparison.InvariantCultureIgnoreCase)) as NkwTable_2_4_5_Info;
            if (nkwTable_2_4_5_Info != null)
                otherLegalEntities = NkwOtherLegalEntity.GetEntities(nkwTable_2_4_5_Info.Items, "2.4.5");

            Dictionary<string, NkwNaturalPerson> naturalPersons = new Dictionary<string, NkwNaturalPerson>();
            NkwTable_2_4_6_Info nkwTable_2_4_6_Info = section.NkwTableInfos
                .FirstOrDefault(t => t.Number.Equals("Podrubryka 2.4.6", StringComparison.InvariantCultureIgnoreCase)) as NkwTable_2_4_6_Info;
            if (nkwTable_2_4_6_Info != null)
                naturalPersons = NkwNaturalPerson.GetEntities(nkwTable_2_4_6_Info.Items, "2.4.6");

            // NkwPerpetualUsufruct as the type argument makes each share produce a usufruct
            // relationship rather than an ownership.
            return
                NkwRelationship.GetRelationshipsByPartNumber<NkwPerpetualUsufruct>(
                    nkwTable_2_4_2.Items, Treasuries, localGovernmentUnits, otherLegalEntities, naturalPersons);

        }
        #endregion

        #endregion 

        #endregion     

    }
}
