/*
 * Base for the KRS reports, with helpers for pairs of entry index sets: one set holds the entries
 * that registered something, the other those that cancelled it. GetFromIndexes and GetToIndexes
 * parse a comma list, putting in -1000000 or 1000000 when there is none. The check and fix helpers
 * decide whether a pair is usable. CalculateIndexesFrom and CalculateIndexesTo merge a pair with
 * another pair's window.
 */
using MivoVo.Common.Interfaces;
using MivoVo.Common.Models.Krs;
using MivoVo.Common.Reports.Krs.Info;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MivoVo.Common.Reports.Krs
{
    public abstract class KrsReportBase : ReportBase
    {
        protected KrsReportBase(string id, string name, string fileName) : base("KRS", id, name, fileName)
        {
        }

        /// <summary>
        /// Compares only count, minimum and maximum, so {1,3,5} and {1,4,5} count as the same. An
        /// empty or null set gives false.
        /// </summary>
        protected static bool CheckTheSameIndexes(HashSet<int> idxs1, HashSet<int> idxs2)
        {
            if (idxs1 == null || idxs1.Count == 0 || idxs2 == null || idxs2.Count == 0)
            {
                return false;
            }

            return idxs1.Count == idxs2.Count && idxs1.Min() == idxs2.Min() && idxs1.Max() == idxs2.Max();
        }

        protected static void FixIndexes(HashSet<int> idxs1, HashSet<int> idxs2)
        {
            if (idxs1 == null || idxs1.Count == 0 || idxs2 == null || idxs2.Count == 0)
            {
                return;
            }

            if (idxs1.Max() < idxs2.Min())
            {
                return;
            }

            int max = idxs1.Max();
            // Drops cancellation indexes not after the last registration index, keeping at least
            // one. From {2,5} with to {3,7} leaves to {7}. A lone to {4} stays {4}, which
            // CheckIndexIntegrity then rejects. Only idxs2 is changed.
            int[] toRemove = idxs2.Where(i => i <= max).ToArray();
            
            foreach (int i in toRemove)
            {
                if (idxs2.Count > 1)
                {
                    idxs2.Remove(i);
                }
                else
                {
                    break;
                }
            }
        }

        protected static bool CheckIndexIntegrity(HashSet<int> idxs1, HashSet<int> idxs2)
        {
            if (idxs1 == null || idxs1.Count == 0 || idxs2 == null || idxs2.Count == 0)
            {
                return false;
            }

            // A pair is usable only when every registration index precedes every cancellation
            // index.
            return idxs1.Max() < idxs2.Min();
        }

        protected static HashSet<int> CalculateIndexesFrom(HashSet<int> idxs1, HashSet<int> idxs2)
        {
            // The window starts at the later minimum and ends at the larger maximum: {1,4} and
            // {3,6} give 3..6 and keep {3,4,6}. Both sets must be non-null and non-empty, since
            // Min and Max throw otherwise.
            int min = new[] { idxs1.Min(), idxs2.Min() }.Max();
            int max = new[] { idxs1.Max(), idxs2.Max() }.Max();

            HashSet<int> idxs = new HashSet<int>();

            foreach(var i in idxs1)
            {
                if (i < min) continue;
                if (i <= max) idxs.Add(i);
            }

            foreach (var i in idxs2)
            {
                if (i < min) continue;
                if (i <= max) idxs.Add(i);
            }

            return idxs.Count > 0 ? idxs : null;
        }

        protected static HashSet<int> CalculateIndexesTo(HashSet<int> idxs1, HashSet<int> idxs2)
        {
            // The window runs from the smaller minimum to the earlier maximum: {8} and {5,10} give
            // 5..8 and keep {5,8}. Null comes back when nothing falls inside.
            int min = new[] { idxs1.Min(), idxs2.Min() }.Min();
            int max = new[] { idxs1.Max(), idxs2.Max() }.Min();

            HashSet<int> idxs = new HashSet<int>();

            foreach (var i in idxs1)
            {
                if (i < min) continue;
                if (i <= max) idxs.Add(i);
            }

            foreach (var i in idxs2)
            {
                if (i < min) continue;
                if (i <= max) idxs.Add(i);
            }

            return idxs.Count > 0 ? idxs : null;
        }

        protected static HashSet<int> GetFromIndexes(string indexes)
        {
            return GetIndexes(indexes) ?? new HashSet<int>() { -1000000 };
        }

        protected static HashSet<int> GetToIndexes(string indexes)
        {
            return GetIndexes(indexes) ?? new HashSet<int>() { 1000000 };
        }

        private static HashSet<int> GetIndexes(string indexes)
        {
            if (string.IsNullOrWhiteSpace(indexes) || indexes.Equals("-"))
            {
                return null;
            }

            // Splits on commas and trims each part, so "2, 5" gives {2,5}. Repeats collapse, and a
            // non-numeric part makes int.Parse throw.
            var idxs = indexes.Split(new[] { ",", }, StringSplitOptions.RemoveEmptyEntries).Select(i => int.Parse(i.Trim(), CultureInfo.InvariantCulture)).ToHashSet();

            if (idxs.Count == 0)
            {
                return null;
            }

            return idxs;
        }

    }
}
