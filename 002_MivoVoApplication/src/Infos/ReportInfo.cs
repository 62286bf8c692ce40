/*
 * Loads every .txt file in "txt/Report" once into a static list of reports and returns that list
 * on later reads. In each file, the first non-empty line is the report name, and the other
 * non-empty lines, joined with spaces, are the query. GetReportInfo finds a report by name,
 * ignoring case. DoReport runs the report's query with no parameters.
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
    public class ReportInfo
    {
        private static List<ReportInfo> _reportInfos;

        private readonly string _reportName;
        private readonly string _reportQuery;

        public static List<ReportInfo> ReportInfos
        {
            get
            {
                if (_reportInfos == null)
                {
                    var directory = ApplicationLocationProvider.GetSubDirectoryPath("txt", "Report");
                    var directoryInfo = new DirectoryInfo(directory);
                    if (!directoryInfo.Exists)
                        throw new Exception("ReportInfos [directory not exists] exception");

                    var fileInfos = directoryInfo.GetFiles("*.txt");
                    _reportInfos = fileInfos.Select(fi => new ReportInfo(fi)).ToList();
                }
                return _reportInfos;
            }
        }

        public static ReportInfo GetReportInfo(string reportName)
        {
            // The comparison ignores case, so "sales" matches "Sales". If names repeat, the first
            // entry in the list wins, and no match gives null.
            return ReportInfos == null ? null : ReportInfos.FirstOrDefault(qi => qi.ReportName.Equals(reportName, StringComparison.InvariantCultureIgnoreCase));
        }

        public ReportInfo(FileInfo fileInfo)
        {
            if (!fileInfo.Exists)
                throw new Exception("SearchInfo [file not exists] exception");

            var lines = fileInfo.OpenText()
                                .ReadToEnd()
                                .Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            // At least two lines must remain after blank lines are removed: the name and at least
            // one line of query text.
            if (lines.Length < 2)
                throw new Exception("SearchInfo [unexpected number of lines] exception");

            _reportName = lines[0];
            _reportQuery = string.Join(" ", lines.Skip(1));
        }

        public string ReportName
        {
            get { return _reportName; }
        }

        public string ReportQuery
        {
            get { return _reportQuery; }
        }

        public DataTable DoReport(DatabaseContext databaseContext)
        {
            // The cast selects the ExecuteQuery overload that takes a parameter dictionary, here
            // passed as null.
            return databaseContext.ExecuteQuery(_reportQuery, (Dictionary<string, object>)null);
        }
    }
}
