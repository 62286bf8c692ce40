// Stand-in for JetEntityFrameworkProvider's JetConnection (Access databases through Jet/OLE DB).
// Jet does not run here, so the connection hands the work to a System.Data.SQLite connection on
// the file named by "Data Source" in the Jet connection string. The database password is not
// passed on: the served SQLite build has no encryption. Access's FIRST aggregate and Now()
// function are registered on the SQLite connection, as the iBase metadata SQL uses them.
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;

namespace JetEntityFrameworkProvider
{
    public class JetConnection : DbConnection
    {
        private string _connectionString;

        internal SQLiteConnection Inner { get; } = new SQLiteConnection();

        public JetConnection()
        {
            Inner.StateChange += (sender, e) => OnStateChange(e);
        }

        public JetConnection(string connectionString) : this()
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return _connectionString; }
            set
            {
                _connectionString = value;
                Inner.ConnectionString = new SQLiteConnectionStringBuilder { DataSource = DataSource }.ConnectionString;
            }
        }

        public override string DataSource
        {
            get
            {
                var builder = new DbConnectionStringBuilder { ConnectionString = _connectionString ?? "" };
                return builder.TryGetValue("Data Source", out object dataSource) ? dataSource as string : null;
            }
        }

        public override string Database => "";
        public override string ServerVersion => Inner.ServerVersion;
        public override ConnectionState State => Inner.State;
        protected override DbProviderFactory DbProviderFactory => JetProviderFactory.Instance;

        public override void Open()
        {
            Inner.Open();
            Inner.BindFunction(new SQLiteFunctionAttribute("FIRST", 1, FunctionType.Aggregate), new FirstFunction());
            Inner.BindFunction(new SQLiteFunctionAttribute("NOW", 0, FunctionType.Scalar), new NowFunction());
        }

        public override void Close() => Inner.Close();

        public override void ChangeDatabase(string databaseName) => throw new NotSupportedException();

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => Inner.BeginTransaction(isolationLevel);

        protected override DbCommand CreateDbCommand() => new JetCommand(new SQLiteCommand()) { Connection = this };

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Inner.Dispose();
            base.Dispose(disposing);
        }

        // FIRST(x): the value of the first row of the group
        private class FirstFunction : SQLiteFunction
        {
            public override void Step(object[] args, int stepNumber, ref object contextData)
            {
                if (stepNumber == 1)
                    contextData = args[0];
            }

            public override object Final(object contextData) => contextData;
        }

        private class NowFunction : SQLiteFunction
        {
            public override object Invoke(object[] args) => DateTime.Now;
        }
    }
}
