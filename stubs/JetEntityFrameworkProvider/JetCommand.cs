// Stand-in for JetEntityFrameworkProvider's JetCommand: a command on a JetConnection that runs as
// a System.Data.SQLite command. Access keeps index names per table while SQLite keeps them per
// database, so "CREATE [UNIQUE] INDEX [name] ON [table]" gets the table name put before the index
// name.
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Text.RegularExpressions;

namespace JetEntityFrameworkProvider
{
    public class JetCommand : DbCommand, ICloneable
    {
        private static readonly Regex CreateIndex = new Regex(@"^(\s*CREATE\s+(?:UNIQUE\s+)?INDEX\s+)\[([^\]]+)\](\s+ON\s+\[([^\]]+)\])", RegexOptions.IgnoreCase);

        private readonly SQLiteCommand _inner;
        private JetConnection _connection;

        public JetCommand(SQLiteCommand inner)
        {
            _inner = inner;
        }

        public override string CommandText
        {
            get { return _inner.CommandText; }
            // Unlike the real JetCommand, "CREATE INDEX [IX] ON [T]" becomes "CREATE INDEX [T_IX]
            // ON [T]", and only at the start of the text.
            set { _inner.CommandText = value == null ? null : CreateIndex.Replace(value, "$1[$4_$2]$3"); }
        }

        public override int CommandTimeout { get => _inner.CommandTimeout; set => _inner.CommandTimeout = value; }
        public override CommandType CommandType { get => _inner.CommandType; set => _inner.CommandType = value; }
        public override UpdateRowSource UpdatedRowSource { get => _inner.UpdatedRowSource; set => _inner.UpdatedRowSource = value; }
        public override bool DesignTimeVisible { get => _inner.DesignTimeVisible; set => _inner.DesignTimeVisible = value; }
        protected override DbParameterCollection DbParameterCollection => _inner.Parameters;

        protected override DbConnection DbConnection
        {
            get { return _connection; }
            set
            {
                _connection = (JetConnection)value;
                _inner.Connection = _connection?.Inner;
            }
        }

        protected override DbTransaction DbTransaction
        {
            get { return _inner.Transaction; }
            set { _inner.Transaction = (SQLiteTransaction)value; }
        }

        public override void Cancel() => _inner.Cancel();
        public override void Prepare() => _inner.Prepare();
        protected override DbParameter CreateDbParameter() => _inner.CreateParameter();
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => _inner.ExecuteReader(behavior);
        public override int ExecuteNonQuery() => _inner.ExecuteNonQuery();
        public override object ExecuteScalar() => _inner.ExecuteScalar();

        public object Clone() => new JetCommand((SQLiteCommand)_inner.Clone()) { Connection = _connection };

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
