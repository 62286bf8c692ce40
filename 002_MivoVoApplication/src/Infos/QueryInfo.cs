/*
 * Loads query files on demand from "txt/<folder>/<item>.txt" and caches each QueryInfo in a static
 * two-level dictionary keyed by folder name and then item name. A lock guards the dictionary. The
 * whole file content becomes the query body, and the file name without its extension becomes the
 * name. DoQuery runs the body with a single value bound to the name "param".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using MivoVo.Database;
using MivoVo.Utils;

namespace MivoVo.Application.Infos
{
    public class QueryInfo
    {
        private static readonly Dictionary<string, Dictionary<string, QueryInfo>> _queryInfos =
            new Dictionary<string, Dictionary<string, QueryInfo>>();

        private static readonly object _syncRoot = new object();

        private readonly string _queryName;
        private readonly string _queryBody;

        public static QueryInfo GetQueryInfo(string folderName, string itemName)
        {
            // The lock covers both the lookup and the file load, so concurrent requests for one
            // item create a single instance. A missing file throws before Add runs, so nothing is
            // cached and a later call tries again.
            lock (_syncRoot)
            {
                if (!_queryInfos.ContainsKey(folderName))
                    _queryInfos.Add(folderName, new Dictionary<string, QueryInfo>());
                var d = _queryInfos[folderName];
                if (!d.ContainsKey(itemName))
                {
                    var path = ApplicationLocationProvider.GetSubDirectoryPath("txt", folderName, itemName + ".txt");
                    var fileInfo = new FileInfo(path);
                    var qi = new QueryInfo(fileInfo);
                    d.Add(itemName, qi);
                }
                return d[itemName];
            }
        }

        public QueryInfo(FileInfo fileInfo)
        {
            if (!fileInfo.Exists)
                throw new Exception("QueryInfo [file not exists] exception");

            _queryBody = fileInfo.OpenText().ReadToEnd();
            // For example, ".../txt/orders/byId.txt" gives "byId".
            _queryName = Path.GetFileNameWithoutExtension(fileInfo.FullName);
        }

        public string QueryName
        {
            get { return _queryName; }
        }

        public string QueryBody
        {
            get { return _queryBody; }
        }

        public DataTable DoQuery(DatabaseContext databaseContext, string param)
        {
            // The query body is expected to refer to its one value by the name "param".
            return databaseContext.ExecuteQuery(_queryBody, "param", param);
        }
    }
}
