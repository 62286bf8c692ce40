/*
 * Wraps a search-result DataRow. It reads the phrase, object type and details from the first three
 * columns by position. On request it reads an optional "Akcje" column by name.
 */
using System;
using System.Data;
using System.Linq;

namespace MivoVo.Common.Models
{
    public class SearchResultItem
    {
        private readonly DataRow _dataRow;
        private readonly string[] _columnNames;

        public string ResultPhrase { get; set; }
        public string ObjectType { get; set; }
        public string ObjectDetails { get; set; }

        /// <summary>
        /// The row must have at least three columns. DBNull cells become empty strings through
        /// ToString.
        /// </summary>
        public SearchResultItem(DataRow dataRow)
        {
            _dataRow = dataRow;

            ResultPhrase = _dataRow[0].ToString();
            ObjectType = _dataRow[1].ToString();
            ObjectDetails = _dataRow[2].ToString();
            _columnNames = dataRow.Table.Columns.Cast<object>().Select(columnName => columnName.ToString()).ToArray();
        }

        public string GetActionsString()
        {
            // The column list is checked first because indexing a DataRow by a missing name
            // throws. The check is an exact, case-sensitive match on the name.
            if (_dataRow == null || !_columnNames.Contains("Akcje"))
                return null;
            
            var value = _dataRow["Akcje"];

            if (value == null || value == DBNull.Value)
                return null;

            return value.ToString();
        }
    }
}
