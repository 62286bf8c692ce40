using MivoVo.Document.Nkw.NkwInfoObjects;
using System;
using System.Collections.Generic;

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
        /// Only checks that the section is section III and returns null; it produces no
        /// relationships.
        /// </summary>
        public static Dictionary<string, NkwRelationship> GetRelationships(NkwSection section)
        {
            if (section == null) throw new Exception("Błąd pobrania informacji o prawach, roszczeniach i ograniczeniach [ERR1]");
            if (!section.SectionName.Equals("DZIAŁ III - PRAWA, ROSZCZENIA I OGRANICZENIA", StringComparison.InvariantCultureIgnoreCase)) throw new Exception("Błąd pobrania informacji o prawach, roszczeniach i ograniczeniach [ERR2]");

            return null;
        }
        #endregion

        #endregion
    }
}
