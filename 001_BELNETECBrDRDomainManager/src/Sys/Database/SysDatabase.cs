/*
 * Holds the session's single database connection and the kind of server it points to. Each
 * CreateConnection method builds a provider-specific connection string and passes a factory to
 * Create. Create first disposes any earlier connection, then stores the new one with its type and
 * authentication flag. Nothing is opened until OpenConnection. CloseConnection keeps the object so
 * it can be reopened, while Reset discards it. Failures in creating or opening are recorded
 * through SysError and returned as false, not thrown.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using BELNETEC.BrDR.Sys.Error;
using Npgsql;
using Oracle.ManagedDataAccess.Client;

namespace BELNETEC.BrDR.Sys.Database
{
    public enum BrDatabaseConnectionType
    {
        None,
        SqlServer,
        AzureSql,
        Oracle,
        PostgreSql,
        AccessOledb,
    }

    public class SysDatabaseOracleAdvancedSettings
    {
        public bool KeepAlive { get; set; }
        public int KeepAliveTime { get; set; }
    }

    /// <summary>
    /// The session's one database connection: CreateConnection* makes it for a kind of server, OpenConnection opens it.
    /// </summary>
    public static class SysDatabase
    {
        private static DbConnection m_Connection;

        /// <summary>
        /// Set only by Create and Reset, and it drives the identifier quoting below.
        /// </summary>
        public static BrDatabaseConnectionType DatabaseConnectionType { get; private set; }
        public static bool IsWindowsAuthentication { get; private set; }

        /// <summary>
        /// Bracket quoting applies to SQL Server, Azure SQL and Access. Oracle, PostgreSQL and the
        /// None state use double quotes, so a name is wrapped as [name] or "name".
        /// </summary>
        public static string IdentifierDelimiterStart => IsBracketQuoted ? "[" : "\"";
        public static string IdentifierDelimiterEnd => IsBracketQuoted ? "]" : "\"";
        private static bool IsBracketQuoted => DatabaseConnectionType == BrDatabaseConnectionType.SqlServer || DatabaseConnectionType == BrDatabaseConnectionType.AzureSql || DatabaseConnectionType == BrDatabaseConnectionType.AccessOledb;

        /// <summary>
        /// Null before any successful Create and after Reset.
        /// </summary>
        public static DbConnection GetConnection() => m_Connection;

        public static bool CreateConnectionSqlServer(string sUsername, string sPassword, string sDatabaseName, string sDataSource)
        {
            return Create(BrDatabaseConnectionType.SqlServer, false, () => new SqlConnection(new SqlConnectionStringBuilder { DataSource = sDataSource, InitialCatalog = sDatabaseName, UserID = sUsername, Password = sPassword }.ConnectionString));
        }

        public static bool CreateConnectionSqlServerWindowsAuthentication(string sDatabaseName, string sDataSource)
        {
            // Integrated security puts no user or password in the string, and the connection is
            // flagged as Windows authentication.
            return Create(BrDatabaseConnectionType.SqlServer, true, () => new SqlConnection(new SqlConnectionStringBuilder { DataSource = sDataSource, InitialCatalog = sDatabaseName, IntegratedSecurity = true }.ConnectionString));
        }

        public static bool CreateConnectionAzureSql(string sUsername, string sPassword, string sDatabaseName, string sDataSource, int iTimeout)
        {
            // Encrypt is always on for Azure, and iTimeout becomes the connect timeout in seconds.
            return Create(BrDatabaseConnectionType.AzureSql, false, () => new SqlConnection(new SqlConnectionStringBuilder { DataSource = sDataSource, InitialCatalog = sDatabaseName, UserID = sUsername, Password = sPassword, Encrypt = true, ConnectTimeout = iTimeout }.ConnectionString));
        }

        public static bool CreateConnectionAzureADWithPassword(string sUsername, string sPassword, string sDatabaseName, string sDataSource, int iTimeout)
        {
            // Built like the Azure SQL login but authenticated against the directory with a
            // password. It is still recorded as AzureSql and not as Windows authentication.
            return Create(BrDatabaseConnectionType.AzureSql, false, () => new SqlConnection(new SqlConnectionStringBuilder { DataSource = sDataSource, InitialCatalog = sDatabaseName, UserID = sUsername, Password = sPassword, Encrypt = true, ConnectTimeout = iTimeout, Authentication = SqlAuthenticationMethod.ActiveDirectoryPassword }.ConnectionString));
        }

        public static bool CreateConnectionOracleTns(string sUsername, string sPassword, string sDataSource)
        {
            // Here sDataSource is a TNS name passed as is, and no keep-alive settings apply.
            return CreateOracle(sUsername, sPassword, sDataSource, null);
        }

        public static bool CreateConnectionOracleTnsWindowsAuthentication(string sDataSource)
        {
            // Null credentials make CreateOracle use the operating system login.
            return CreateOracle(null, null, sDataSource, null);
        }

        public static bool CreateConnectionOracleSid(string sUsername, string sPassword, string sHostName, int iPortNumber, string sSid, SysDatabaseOracleAdvancedSettings settings)
        {
            // The SID and service name variants build a full connect descriptor instead of naming
            // a TNS entry.
            return CreateOracle(sUsername, sPassword, OracleDescriptor(sHostName, iPortNumber, "SID=" + sSid), settings);
        }

        public static bool CreateConnectionOracleSidWindowsAuthentication(string sHostName, int iPortNumber, string sSid, SysDatabaseOracleAdvancedSettings settings)
        {
            return CreateOracle(null, null, OracleDescriptor(sHostName, iPortNumber, "SID=" + sSid), settings);
        }

        public static bool CreateConnectionOracleServiceName(string sUsername, string sPassword, string sHostName, int iPortNumber, string sServiceName, SysDatabaseOracleAdvancedSettings settings)
        {
            return CreateOracle(sUsername, sPassword, OracleDescriptor(sHostName, iPortNumber, "SERVICE_NAME=" + sServiceName), settings);
        }

        public static bool CreateConnectionOracleServiceNameWindowsAuthentication(string sHostName, int iPortNumber, string sServiceName, SysDatabaseOracleAdvancedSettings settings)
        {
            return CreateOracle(null, null, OracleDescriptor(sHostName, iPortNumber, "SERVICE_NAME=" + sServiceName), settings);
        }

        public static bool CreateConnectionPostgreSql(string sUsername, string sPassword, string sDatabaseName, string sDataSource, int iPortNumber)
        {
            return Create(BrDatabaseConnectionType.PostgreSql, false, () => new NpgsqlConnection(new NpgsqlConnectionStringBuilder { Host = sDataSource, Port = iPortNumber, Database = sDatabaseName, Username = sUsername, Password = sPassword }.ConnectionString));
        }

        public static bool CreateConnectionPostgreSqlWindowsAuthentication(string sDatabaseName, string sDataSource, int iPortNumber)
        {
            return Create(BrDatabaseConnectionType.PostgreSql, true, () => new NpgsqlConnection(new NpgsqlConnectionStringBuilder { Host = sDataSource, Port = iPortNumber, Database = sDatabaseName, IntegratedSecurity = true }.ConnectionString));
        }

        /// <summary>
        /// If no connection was created, the call fails inside the try and is reported like any
        /// other open failure.
        /// </summary>
        public static bool OpenConnection()
        {
            try
            {
                m_Connection.Open();
                return true;
            }
            catch (Exception e)
            {
                SysError.Add("Cannot open the database connection", e);
                return false;
            }
        }

        public static void CloseConnection()
        {
            // Closing keeps the connection object, so OpenConnection can open it again with the
            // same settings.
            m_Connection?.Close();
        }

        public static void Reset()
        {
            // Dispose releases the connection, and the fields return to their initial state.
            m_Connection?.Dispose();
            m_Connection = null;
            DatabaseConnectionType = BrDatabaseConnectionType.None;
            IsWindowsAuthentication = false;
        }

        private static bool Create(BrDatabaseConnectionType connectionType, bool bIsWindowsAuthentication, Func<DbConnection> create)
        {
            try
            {
                // Reset runs first, so if the factory throws, the session has no connection and
                // its type is None rather than the old one.
                Reset();
                m_Connection = create();
                DatabaseConnectionType = connectionType;
                IsWindowsAuthentication = bIsWindowsAuthentication;
                return true;
            }
            catch (Exception e)
            {
                SysError.Add("Cannot create the database connection", e);
                return false;
            }
        }

        /// <summary>
        /// Without a username the operating system's login is used (Oracle's "/").
        /// </summary>
        private static bool CreateOracle(string sUsername, string sPassword, string sDataSource, SysDatabaseOracleAdvancedSettings settings)
        {
            // DbConnectionStringBuilder escapes values that contain separators such as ';' when it
            // produces the string.
            var builder = new DbConnectionStringBuilder { ["User Id"] = sUsername ?? "/", ["Data Source"] = sDataSource };
            if (sUsername != null)
                builder["Password"] = sPassword;
            // Keep-alive keys are written only when settings are given and KeepAlive is set.
            // Otherwise KeepAliveTime is ignored.
            if (settings != null && settings.KeepAlive)
            {
                builder["Keep Alive"] = "true";
                builder["Keep Alive Time"] = settings.KeepAliveTime;
            }
            // The Windows authentication flag follows from the missing username alone.
            return Create(BrDatabaseConnectionType.Oracle, sUsername == null, () => new OracleConnection(builder.ConnectionString));
        }

        private static string OracleDescriptor(string sHostName, int iPortNumber, string sConnectData)
        {
            // For example, host dbhost, port 1521 and SID=ORCL give
            // (DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST=dbhost)(PORT=1521))(CONNECT_DATA=(SID=ORCL))).
            return "(DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST=" + sHostName + ")(PORT=" + iPortNumber + "))(CONNECT_DATA=(" + sConnectData + ")))";
        }
    }
}
