/*
 * Loads every .txt file in the "txt/query" subdirectory on the first read of PredefinedQueryInfos
 * and keeps the resulting list in a static field for later reads. In each file, the first line
 * holds a query name and an output table name separated by "|". The second line holds parameter
 * names separated by "|", and the remaining lines form the query text. DoQuery runs that text
 * through the given DatabaseContext with caller-supplied parameter values. It then passes the
 * result to Helpers.SimplifyDataTable with a dictionary that maps "dokumentPdf" to
 * "dokumentWniosku".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using MivoVo.Database;
using MivoVo.Utils;

namespace MivoVo.Application.Infos
{
    public class PredefinedQueryInfo
    {
        private static List<PredefinedQueryInfo> _predefinedQueryInfos;

        private readonly string _queryName;
        private readonly string[] _parameters;
        private readonly string _query;

        public static List<PredefinedQueryInfo> PredefinedQueryInfos
        {
            get
            {
                // The list is built only on the first read, so later reads return the same
                // instance and files added later are not picked up.
                if (_predefinedQueryInfos == null)
                {
                    var directory = ApplicationLocationProvider.GetSubDirectoryPath("txt", "query");
                    var directoryInfo = new DirectoryInfo(directory);
                    if (!directoryInfo.Exists)
                        throw new Exception("QueryInfos [directory not exists] exception");

                    var fileInfos = directoryInfo.GetFiles("*.txt");
                    _predefinedQueryInfos = fileInfos.Select(fi => new PredefinedQueryInfo(fi)).ToList();
                }
                return _predefinedQueryInfos;
            }
        }

        public PredefinedQueryInfo(FileInfo fileInfo)
        {
            if (!fileInfo.Exists)
                throw new Exception("PredefinedQueryInfo [file not exists] exception");

            var sr = fileInfo.OpenText();
            var text = sr.ReadToEnd();
            // Both CRLF and LF are treated as line breaks.
            var lines = text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);

            _queryName = lines[0];
            // Empty entries are dropped, so "id|date||" gives ["id", "date"], and an empty second
            // line gives an empty array.
            _parameters = lines[1].Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
            // Joining with a space keeps words from different lines apart, so the lines "SELECT *"
            // and "FROM t" become "SELECT * FROM t".
            _query = string.Join(" ", lines.Skip(2));
        }

        public string QueryName
        {
            get
            {
                if (string.IsNullOrEmpty(_queryName))
                    return null;

                var index = _queryName.IndexOf("|");
                // For "Orders|OrdersOut" this returns "Orders", and a name with no "|" is returned
                // whole.
                return index > -1 ? _queryName.Substring(0, index) : _queryName;
            }
        }

        public string OutputTable
        {
            get
            {
                if (string.IsNullOrEmpty(_queryName))
                    return null;

                var index = _queryName.IndexOf("|");
                // This returns everything after the first "|", so "a|b|c" gives "b|c", and a name
                // with no "|" is returned whole as both the query name and the output table.
                return index > -1 ? _queryName.Substring(index + 1) : _queryName;
            }
        }

        public string[] Parameters
        {
            get { return _parameters; }
        }

        public DataTable DoQuery(DatabaseContext databaseContext, Dictionary<string, object> parameters, string[] businessDataTypeNames)
        {
            var dataTable = databaseContext.ExecuteQuery(_query, parameters);
            return Helpers.SimplifyDataTable(dataTable, businessDataTypeNames, new Dictionary<string, string> { { "dokumentPdf", "dokumentWniosku" } });
        }
    }
}
