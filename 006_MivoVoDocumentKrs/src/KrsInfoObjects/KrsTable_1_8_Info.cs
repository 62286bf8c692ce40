/*
 * Builds versioned values from column 0 using only the rows before the first one whose text
 * contains "Podrubryka".
 */
using MivoVo.Document.Docx;
using System.Collections.Generic;

namespace MivoVo.Document.Krs.KrsInfoObjects
{
    public class KrsTable_1_8_Info : KrsTableInfoBase
    {
        public DictionaryOfVersionedValues Items { get; }

        public KrsTable_1_8_Info(KrsTable krsTable)
            : base(krsTable)
        {
            Items = new DictionaryOfVersionedValues(GetRowInfosUntilIncludeText(krsTable.RowInfos, "Podrubryka"), 0);
        }

        /// <summary>
        /// Returns the rows up to but not including the first match; with no match every row is
        /// kept, and with a match in the first row none are.
        /// </summary>
        private static List<RowInfo> GetRowInfosUntilIncludeText(List<RowInfo> inputRowInfos, string text)
        {
            var outputRowInfos = new List<RowInfo>();

            foreach (var rowInfo in inputRowInfos)
            {
                if (rowInfo.Value.IndexOf(text) > -1)
                    return outputRowInfos;

                outputRowInfos.Add(rowInfo);
            }

            return outputRowInfos;
        }
    }
}
