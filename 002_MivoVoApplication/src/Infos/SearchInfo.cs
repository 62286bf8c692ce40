/*
 * Loads named SQL search definitions from the txt files of a "search" subdirectory and runs them
 * against a database. The static list is built once, on first access, with one SearchInfo per
 * file, and name lookups go through that list. A query that contains {0} is completed at search
 * time from sibling files keyed by domain, whose texts are joined with UNION. The result is then
 * run with the phrase bound to a parameter named "param".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MivoVo.Common.Models;
using MivoVo.Database;
using MivoVo.Utils;

namespace MivoVo.Application.Infos
{
    public class SearchInfo
    {
        #region Static

        /// <summary>
        /// This list is filled on the first read of SearchInfos and is never reloaded, so search
        /// files added later are not seen for the rest of the process.
        /// </summary>
        private static List<SearchInfo> _searchInfos;

        public static List<SearchInfo> SearchInfos
        {
            get
            {
                if (_searchInfos == null)
                {
                    var folderPath = ApplicationLocationProvider.GetSubDirectoryPath("txt", "search");
                    var directoryInfo = new DirectoryInfo(folderPath);

                    if (!directoryInfo.Exists) throw new Exception("QueryInfos [directory not exists] exception");

                    var files = directoryInfo.GetFiles("*.txt");
                    _searchInfos = files.Select(fi => new SearchInfo(fi)).ToList();
                }
                return _searchInfos;
            }
        }

        public static SearchInfo GetSearchInfo(string searchName)
        {
            if (searchName is null) return null;

            // Names are matched ignoring case under the invariant culture; the method returns null
            // when no file declares that name.
            return SearchInfos.FirstOrDefault(qi => qi.SearchName.Equals(searchName, StringComparison.InvariantCultureIgnoreCase));
        }

        #endregion

        #region Fields

        private readonly string _queryName;
        private readonly string _queryString;
        private readonly Dictionary<string, string> _subQueryStrings;

        #endregion

        #region Constructor

        public SearchInfo(FileInfo fileInfo)
        {
            if (!fileInfo.Exists) throw new Exception("SearchInfo [file not exists] exception");

            // Lines split on CRLF or LF and blank lines are dropped; the first remaining line is
            // the name, the rest join with spaces into one query, so at least two non-blank lines
            // are required.
            var lines = fileInfo.OpenText().ReadToEnd().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length < 2) throw new Exception("SearchInfo [unexpected number of lines] exception");

            _queryName = lines[0];
            _queryString = string.Join(" ", lines.Skip(1));

            // Sibling files named after the main file plus one more extension become sub-queries
            // keyed by their last extension; for example, "people.txt.krs" is stored under "krs".
            // A second file ending in the same key makes Add throw.
            if (_queryString.Contains("{0}"))
            {
                _subQueryStrings = new Dictionary<string, string>();
                var subQueryFiles = fileInfo.Directory.GetFiles(fileInfo.Name + ".*").Where(f => f.Name != fileInfo.Name);
                foreach (var subQueryFile in subQueryFiles)
                {
                    var key = subQueryFile.Name.Substring(subQueryFile.Name.LastIndexOf('.') + 1);
                    _subQueryStrings.Add(key, File.ReadAllText(subQueryFile.FullName));
                }
            }
        }

        #endregion

        #region Properties

        public string SearchName => _queryName;
        public string QueryString => _queryString;

        #endregion

        #region Public members

        public List<SearchResultItem> DoSearch(DatabaseContext databaseContext, List<string> domains, string phrase)
        {
            var queryString = _queryString;

            if (_subQueryStrings != null)
            {
                // Only sub-queries whose key is listed in domains are used; if none match, the
                // method returns null instead of an empty list.
                var subQueryStrings = _subQueryStrings.Where(q => domains.Contains(q.Key)).ToDictionary(q => q.Key, q => q.Value);
                if (subQueryStrings == null || subQueryStrings.Count == 0) return null;

                var joinedSubQueryString = string.Join("\nUNION\n", subQueryStrings.Select(q => q.Value));
                // The joined sub-queries replace {0}, so any other literal brace in the main query
                // must be doubled, or string.Format throws.
                queryString = string.Format(queryString, joinedSubQueryString);
            }

            // The phrase is passed as a bound parameter rather than being spliced into the SQL
            // text, and each returned row becomes one SearchResultItem.
            var dataTable = databaseContext.ExecuteQuery(queryString, "param", phrase);
            var result = new List<SearchResultItem>();

            result.AddRange(dataTable.Rows.Cast<System.Data.DataRow>().Select(dataRow => new SearchResultItem(dataRow)));

            return result;
        }

        #endregion
    }
}
