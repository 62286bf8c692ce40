/*
 * Builds the entitled-party relationships from the ownership section of an Nkw document. It first
 * checks that the section is the expected one, then picks subsection 2.5.1 as the list of
 * relationships and subsections 2.5.2 to 2.5.5 as the sources of the parties. Each party table
 * becomes a dictionary keyed by entity key. All four dictionaries go to the inherited
 * GetRelationshipsByPartNumber together with the 2.5.1 items.
 */
using log4net;
using MivoVo.Document.Nkw.NkwInfoObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Document.Nkw.NkwAdpters;

public class NkwEntitled : NkwRelationship
{
    /// <summary>
    /// Passes this relationship's fixed label to the base constructor.
    /// </summary>
    public NkwEntitled()
        : base("Uprawniony")
    { }

    /// <summary>
    /// Returns null when subsection 2.5.1 is absent. Throws when the section is null or is not the
    /// ownership section.
    /// </summary>
    public static Dictionary<string, NkwRelationship> GetRelationships(NkwSection section)
    {
        if (section == null)
            throw new Exception("Błąd pobrania informacji o własności [ERR1]");
        // The name must match exactly, apart from case under the invariant culture, so any other
        // section is rejected with ERR2 rather than parsed.
        if (!section.SectionName.Equals("DZIAŁ II - WŁASNOŚĆ", StringComparison.InvariantCultureIgnoreCase))
            throw new Exception("Błąd pobrania informacji o własności [ERR2]");

        // The `as` cast also yields null when a table numbered 2.5.1 has another info type, so
        // that case returns null as well.
        var section2P5P1Info = section.NkwTableInfos.FirstOrDefault(t => t.Number.Equals("Podrubryka 2.5.1", StringComparison.InvariantCultureIgnoreCase)) as NkwTable_2_5_1_Info;
        if (section2P5P1Info == null)
            return null;

        // Each party dictionary starts empty, so a missing subsection yields an empty map rather
        // than null. The short table number passed to GetEntities selects that method's column
        // layout.
        var treasuriesByPartNumber = new Dictionary<string, NkwTreasury>();
        var section2P5P2Info = section.NkwTableInfos.FirstOrDefault(t => t.Number.Equals("Podrubryka 2.5.2", StringComparison.InvariantCultureIgnoreCase)) as NkwTable_2_5_2_Info;
        if (section2P5P2Info != null)
            treasuriesByPartNumber = NkwTreasury.GetEntities(section2P5P2Info.Items, "2.5.2");

        var localGovernmentUnitsByPartNumber = new Dictionary<string, NkwLocalGovernmentUnit>();
        var section2P5P3Info = section.NkwTableInfos.FirstOrDefault(t => t.Number.Equals("Podrubryka 2.5.3", StringComparison.InvariantCultureIgnoreCase)) as NkwTable_2_5_3_Info;
        if (section2P5P3Info != null)
            localGovernmentUnitsByPartNumber = NkwLocalGovernmentUnit.GetEntities(section2P5P3Info.Items, "2.5.3");

        var otherLegalEntitiesByPartNumber = new Dictionary<string, NkwOtherLegalEntity>();
        var section2P5P4Info = section.NkwTableInfos.FirstOrDefault(t => t.Number.Equals("Podrubryka 2.5.4", StringComparison.InvariantCultureIgnoreCase)) as NkwTable_2_5_4_Info;
        if (section2P5P4Info != null)
            otherLegalEntitiesByPartNumber = NkwOtherLegalEntity.GetEntities(section2P5P4Info.Items, "2.5.4");

        var naturalPersonsByPartNumber = new Dictionary<string, NkwNaturalPerson>();
        var section2P5P5Info = section.NkwTableInfos.FirstOrDefault(t => t.Number.Equals("Podrubryka 2.5.5", StringComparison.InvariantCultureIgnoreCase)) as NkwTable_2_5_5_Info;
        if (section2P5P5Info != null)
            naturalPersonsByPartNumber = NkwNaturalPerson.GetEntities(section2P5P5Info.Items, "2.5.5");

        // The type argument makes the resulting relationships NkwEntitled instances.
        return GetRelationshipsByPartNumber<NkwEntitled>(section2P5P1Info.Items, treasuriesByPartNumber, localGovernmentUnitsByPartNumber,
            otherLegalEntitiesByPartNumber, naturalPersonsByPartNumber);
    }
}
