using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace MivoVo.Application
{
    public class Helpers
    {
        public static DataTable SimplifyDataTable(DataTable dataTable, string [] businessDataTypeNames, Dictionary<string, string> dbTypeNames)
        {
            // Maps column position to the matched known name. It stays null when no column
            // matches, and then every row's _actions_ value is null too.
            Dictionary<int, string> sourceColumnIndex = null;            

            for (int i = 0; i < dataTable.Columns.Count; i++)
            {
                DataColumn column = dataTable.Columns[i];
                string columnName = column.ColumnName;
                // dbTypeNames keys are tried first, and businessDataTypeNames is used when that
                // yields nothing, including when dbTypeNames is null. For example, column "LP"
                // matching key "Lp" is renamed "Lp".
                string columnNewName = dbTypeNames?.Select(tn => tn.Key).FirstOrDefault(tn => tn.Equals(columnName, StringComparison.InvariantCultureIgnoreCase))
                    ?? businessDataTypeNames.FirstOrDefault(tn => tn.Equals(columnName, StringComparison.InvariantCultureIgnoreCase));

                if (string.IsNullOrEmpty(columnNewName))
                    column.ColumnName = columnName;
                else
                {
                    column.ColumnName = columnNewName;
                    if (sourceColumnIndex == null)
                        sourceColumnIndex = new Dictionary<int, string>();
                    sourceColumnIndex.Add(i, columnNewName);
                }

                if (columnNewName != null)
                    columnName = columnNewName;

                column.ColumnName = columnName;
            }
            // Added after the renaming loop so it is the last column, and the row loop below
            // relies on that position to store the source-value dictionary.
            dataTable.Columns.Add("_actions_", Type.GetType("System.Object"));

            Dictionary<int, Type> columnTypeChanged = new Dictionary<int, Type>();

            foreach (DataRow row in dataTable.Rows)
            {
                // Built from the row before any value is rewritten, so it holds the original text,
                // including any typed-literal wrapper. Blank values are left out.
                Dictionary<string, string> sourceValues = null;
                if (sourceColumnIndex != null)
                {
                    sourceValues = new Dictionary<string, string>();
                    foreach (var kvp in sourceColumnIndex)
                    {
                        string sourceValue = Common.Helpers.ObjectToString(row[kvp.Key]);
                        if (!string.IsNullOrWhiteSpace(sourceValue))
                            sourceValues.Add(kvp.Value, sourceValue);
                    }
                }

                for (int i = 0; i < row.ItemArray.Length; i++)
                {
                    string valueString = Common.Helpers.ObjectToString(row.ItemArray[i]);

                    Type valueType = GetValueType(valueString);
                    if (valueType != null)
                        valueString = Regex.Match(valueString, @"^""(.*)""\^\^\<http.*#(.*)\>$").Groups[1].Value;
                    // The first integer literal found in a column sets that column's target type,
                    // and later rows are not checked against it.
                    if (valueType != null && !columnTypeChanged.ContainsKey(i))
                        columnTypeChanged.Add(i, valueType);

                    // Every column except the last gets its string form back. The last one,
                    // _actions_, gets the dictionary.
                    if (i < row.ItemArray.Length - 1)
                        row[i] = valueString;
                    else
                        row[i] = sourceValues;
                }
            }

            for (int i = 0; i < dataTable.Columns.Count; i++)
            {
                string columnName = dataTable.Columns[i].ColumnName;

                // These names are changed to Int32 even when no typed literal was found in them.
                if (columnName.Equals("lp", StringComparison.InvariantCultureIgnoreCase) ||
                    columnName.Equals("lp1", StringComparison.InvariantCultureIgnoreCase) ||
                    columnName.Equals("lp2", StringComparison.InvariantCultureIgnoreCase) ||
                    columnName.Equals("wersja", StringComparison.InvariantCultureIgnoreCase) ||
                    columnName.Equals("numer kolejny", StringComparison.InvariantCultureIgnoreCase) ||
                    columnName.Equals("numer wpisu", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (!columnTypeChanged.ContainsKey(i))
                        columnTypeChanged.Add(i, Type.GetType("System.Int32"));
                }
            }

            if (columnTypeChanged.Count > 0)
            {
                // DataType can only be changed on a column of a table with no rows, so the schema
                // is cloned and the rows are imported afterwards.
                DataTable newDataTable = dataTable.Clone();
                foreach (var kvp in columnTypeChanged)
                    newDataTable.Columns[kvp.Key].DataType = kvp.Value;

                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // Blank or non-string cells become DBNull, so ImportRow never has to convert
                    // an empty string to Int32.
                    foreach (var kvp in columnTypeChanged)
                        if (string.IsNullOrWhiteSpace(dataRow[kvp.Key] as string))
                            dataRow[kvp.Key] = DBNull.Value;
                    newDataTable.ImportRow(dataRow);
                }

                return newDataTable;
            }

            // With no type changes, the input table itself is returned, already renamed and
            // extended. Otherwise the caller gets a new table.
            return dataTable;
        }

        /// <summary>
        /// Returns Int32 only for a whole-string literal whose datatype URI ends in "#integer". The
        /// greedy pattern reads group 2 from after the last '#'. Blank input, other text and other
        /// datatypes give null.
        /// </summary>
        public static Type GetValueType(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return null;

            Match match = Regex.Match(value, @"^""(.*)""\^\^\<http.*#(.*)\>$");
            if (!match.Success)
                return null;

            switch (match.Groups[2].Value)
            {
                case "integer":
                    return Type.GetType("System.Int32");
            }

            return null;
        }

        /// <summary>
        /// Produces a JSON array of string arrays, such as [["a","b"],["c"]], which
        /// DeserializeListOfTabs turns back into an equal list.
        /// </summary>
        public static string SerializeListOfTabs(List<string[]> tabs)
        {
            return JsonConvert.SerializeObject(tabs);
        }
        public static List<string[]> DeserializeListOfTabs(string value)
        {
            return JsonConvert.DeserializeObject<List<string[]>>(value);
        }
    }
}
