/*
 * Holds the versioned values of one attribute, either given directly or parsed from rows. Parsing
 * first cleans the rows by merging continuation rows into the previous kept row. Each kept row
 * then becomes a VersionedValue at the given column, and the attribute name comes from the column
 * before it.
 */
using MivoVo.Document.Docx;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace MivoVo.Document.Krs.KrsInfoObjects
{
    public class ListOfVersionedValues : RowInfosValueBase
    {
        public List<VersionedValue> Value { get; }
        public string AttributeName { get; }

        /// <summary>
        /// Passes null rows and column -1 to the base and takes the list as it is, without any
        /// checks.
        /// </summary>
        public ListOfVersionedValues(string attributeName, List<VersionedValue> items)
           : base(null, -1)
        {
            Value = items;
            AttributeName = attributeName;
        }

        public ListOfVersionedValues(List<RowInfo> rowInfos, int columnIndex)
            : base(rowInfos, columnIndex)
        {
            Value = new List<VersionedValue>();

            foreach (var rowInfo in CheckNewPageBreakLine(rowInfos, columnIndex))
                Value.Add(new VersionedValue(rowInfo, columnIndex));

            // Read after the merge, so a name broken by a page keeps its continuation.
            if (columnIndex > 0)
                AttributeName = rowInfos.First().CellInfos[columnIndex - 1].Value;
        }

        /// <summary>
        /// Matches "-" or digits only; for example "-" and "12" match, but "1a" and an empty cell
        /// do not.
        /// </summary>
        private readonly static Regex regexIndex = new Regex(@"^(-|\d+)$");

        private List<RowInfo> CheckNewPageBreakLine(List<RowInfo> rowInfos, int columnIndex)
        {
            var retVal = new List<RowInfo>();

            foreach (var rowInfo in rowInfos)
            {
                // Every row needs exactly three cells from columnIndex on, so 5 cells when
                // columnIndex is 2.
                if (!(columnIndex + 3 == rowInfo.CellInfos.Count))
                    throw new Exception($@"Problem parsowania wersjonowanej listy wartości [err 1] [{rowInfo.Value}]");
                var idxCellVal = rowInfo.CellInfos[columnIndex].Value;
                var idxWykrCellVal = rowInfo.CellInfos[columnIndex + 1].Value;

                if (string.IsNullOrWhiteSpace(idxCellVal) && string.IsNullOrWhiteSpace(idxWykrCellVal))
                {
                    // Fully blank rows are dropped. A row with text but empty index cells adds its
                    // last cell to the previous kept row's last cell, and throws if no row has
                    // been kept yet.
                    if (string.IsNullOrWhiteSpace(rowInfo.Value))
                        continue;

                    var lastRow = retVal.LastOrDefault();

                    if (lastRow == null)
                        throw new Exception($@"Problem parsowania wersjonowanej listy wartości [err 2] [{rowInfo.Value}]");

                    lastRow.CellInfos.Last().AddTexts(rowInfo.CellInfos.Last().Texts, " ");
                    continue;
                }

                // An empty index beside non-index text counts as more of the attribute name and is
                // appended to the previous kept row's name cell.
                if (string.IsNullOrWhiteSpace(idxCellVal) && !regexIndex.IsMatch(idxWykrCellVal))
                {
                    var lastRow = retVal.LastOrDefault();

                    if (lastRow == null)
                        throw new Exception($@"Problem parsowania wersjonowanej listy wartości [err 3] [{rowInfo.Value}]");

                    lastRow.CellInfos[columnIndex - 1].AddTexts(new List<string>() { idxWykrCellVal.Trim() }, " ");
                    continue;
                }

                if (!regexIndex.IsMatch(idxCellVal) && string.IsNullOrWhiteSpace(idxWykrCellVal))
                {
                    throw new Exception($@"Problem parsowania wersjonowanej listy wartości [err 4] [{rowInfo.Value}]");
                }

                // A row is kept when either cell is an index, for example "" with "2" or "3" with
                // "-".
                if (!regexIndex.IsMatch(idxCellVal) && !regexIndex.IsMatch(idxWykrCellVal))
                {
                    throw new Exception($@"Problem parsowania wersjonowanej listy wartości [err 5] [{rowInfo.Value}]");
                }


                retVal.Add(rowInfo);
            }

            return retVal;
        }
    }
}
