/*
 * Runs named SQL reports. The constructor receives a map from report name to query text, and
 * DoReport executes the mapped query on the given DatabaseContext.
 */
using MivoVo.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;

namespace MivoVo.Database
{
    public class ReportHelper : IDisposable, IReportHelper
    {
        private DatabaseContext _databaseContext;
        private Dictionary<string, string> _reports;

        public ReportHelper(DatabaseContext databaseContext, Dictionary<string, string> reports)
        {
            this._databaseContext = databaseContext;
            _reports = reports;
        }

        /// <summary>
        /// Only drops the reference; the context itself is not disposed here.
        /// </summary>
        public void Dispose()
        {
            _databaseContext = null;
        }

        /// <summary>
        /// An unknown name returns null instead of throwing; the typed null passes no query
        /// parameters.
        /// </summary>
        public DataTable DoReport(string reportName)
        {
            if (!_reports.ContainsKey(reportName))
                return null;
            return _databaseContext.ExecuteQuery(_reports[reportName], (Dictionary<string, object>)null);
        }
    }
}
