// Stand-in for the Oracle data provider (Oracle.ManagedDataAccess is not served for net48): a connection that holds
// its connection string and can't connect, since no Oracle client or server can be had here.
using System;
using System.Data;
using System.Data.Common;

namespace Oracle.ManagedDataAccess.Client
{
    public class OracleConnection : DbConnection
    {
        public OracleConnection(string connectionString) { ConnectionString = connectionString; }
        public override string ConnectionString { get; set; }
        public override string Database => string.Empty;
        public override string DataSource => string.Empty;
        public override string ServerVersion => string.Empty;
        public override ConnectionState State => ConnectionState.Closed;
        public override void Open() => throw new InvalidOperationException("No Oracle client is available to open the connection.");
        public override void Close() { }
        public override void ChangeDatabase(string databaseName) => throw new InvalidOperationException("The connection is not open.");
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => throw new InvalidOperationException("The connection is not open.");
        protected override DbCommand CreateDbCommand() => throw new InvalidOperationException("The connection is not open.");
    }
}
