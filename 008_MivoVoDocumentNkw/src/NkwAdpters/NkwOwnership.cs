/*
 * Builds ownership relationships from section II. Podrubryka 2.2.1 gives the ownership shares.
 * Tables 2.2.2 to 2.2.5 give the owners, split into treasury, local government units, other legal
 * entities and natural persons. Each of those four tables is turned into a dictionary of entities,
 * and GetRelationshipsByPartNumber ties the shares to them as NkwOwnership objects.
 */
using MivoVo.Document.Nkw.NkwInfoObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Document.Nkw.NkwAdpters
{
    /// <summary>
    /// Reprezentuje własność
    /// </summary>
    public class NkwOwnership : NkwRelationship
    {
        #region Konstruktor
        public NkwOwnership() : base("Własność")
        {
        }
        #endregion

        #region Metody

        #region Metody statyczne

        #region GetRelationships
        /// <summary>
        /// Throws on a null section or on one not named as section II. Returns null when 2.2.1 is
        /// absent.
        /// </summary>
        public static Dictionary<string, NkwRelationship> GetRelationships(NkwSection section)
        {
            if (section == null) throw new Exception("Błąd pobrania informacji o własności [ERR1]");
            if (!section.SectionName.Equals("DZIAŁ II - WŁASNOŚĆ", StringComparison.InvariantCultureIgnoreCase)) throw new Exception("Błąd pobrania informacji o własności [ERR2]");

            // Only the first table with this number is used. If it is not an NkwTable_2_2_1_Info,
            // the cast gives null and the method returns null.
            NkwTable_2_2_1_Info nkwTable_2_2_1 = section.NkwTableInfos
                .FirstOrDefault(t => t.Number.Equals("Podrubryka 2.2.1", StringComparison.InvariantCultureIgnoreCase)) as NkwTable_2_2_1_Info;
            if (nkwTable_2_2_1 == null) return null;

            // An absent owner table leaves an empty dictionary rather than null, so the final call
            // always gets four dictionaries.
            Dictionary<string, NkwTreasury> Treasuries = new Dictionary<string, NkwTreasury>();
            NkwTable_2_2_2_Info nkwTable_2_2_2_Info = section.NkwTableInfos
                .FirstOrDefault(t => t.Number.Equals("Podrubryka 2.2.2", StringComparison.InvariantCultureIgnoreCase)) as NkwTable_2_2_2_Info;
            if (nkwTable_2_2_2_Info != null)
                Treasuries = NkwTreasury.GetEntities(nkwTable_2_2_2_Info.Items, "2.2.2");

            Dictionary<string, NkwLocalGovernmentUnit> localGovernmentUnits = new Dictionary<string, NkwLocalGovernmentUnit>();
            NkwTable_2_2_3_Info nkwTable_2_2_3_Info = section.NkwTableInfos
                .FirstOrDefault(t => t.Number.Equals("Podrubryka 2.2.3", StringComparison.InvariantCultureIgnoreCase)) as NkwTable_2_2_3_Info;
            if (nkwTable_2_2_3_Info != null)
                localGovernmentUnits = NkwLocalGovernmentUnit.GetEntities(nkwTable_2_2_3_Info.Items, "2.2.3");

            Dictionary<string, NkwOtherLegalEntity> otherLegalEntities = new Dictionary<string, NkwOtherLegalEntity>();
            NkwTable_2_2_4_Info nkwTable_2_2_4 = section.NkwTableInfos
                .FirstOrDefault(t => t.Number.Equals("Podrubryka 2.2.4", StringComparison.InvariantCultureIgnoreCase)) as NkwTable_2_2_4_Info;
            if (nkwTable_2_2_4 != null)
                otherLegalEntities = NkwOtherLegalEntity.GetEntities(nkwTable_2_2_4.Items, "2.2.4");

            Dictionary<string, NkwNaturalPerson> naturalPersons = new Dictionary<string, NkwNaturalPerson>();
            NkwTable_2_2_5_Info nkwTable_2_2_5 = section.NkwTableInfos
                .FirstOrDefault(t => t.Number.Equals("Podrubryka 2.2.5", StringComparison.InvariantCultureIgnoreCase)) as NkwTable_2_2_5_Info;
            if (nkwTable_2_2_5 != null)
                naturalPersons = NkwNaturalPerson.GetEntities(nkwTable_2_2_5.Items, "2.2.5");

            // The type argument decides which relationship class GetRelationshipsByPartNumber
            // creates for each share.
            return
                NkwRelationship.GetRelationshipsByPartNumber<NkwOwnership>(
                    nkwTable_2_2_1.Items, Treasuries, localGovernmentUnits, otherLegalEntities, naturalPersons);

        }
        #endregion

        #endregion 

        #endregion     

    }
}
