/*
 * Holds the connection, database kind and role names handed to Initialize, and switches the
 * session role on PostgreSQL connections. Initialize must run before ActivateRole can issue a
 * command. Reset drops the connection, role names and GUID but keeps the connection type; after
 * that, ActivateRole returns true without touching the database. DatabaseGuid is never null,
 * because Initialize maps null to empty and UpdateGuid ignores empty input.
 */
using System;
using System.Data.Common;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Sys.Security
{
    public enum BrDatabaseRoleType
    {
        ReadOnly,
        ReadWrite,
        StoredProcedure,
    }

    /// <summary>
    /// The database's roles and unique identifier, from abw_sys_database.
    /// </summary>
    public static class SysDatabaseSecurity
    {
        private static DbConnection m_Connection;
        private static BrDatabaseConnectionType m_ConnectionType;
        private static string m_sReadOnlyRoleName;
        private static string m_sReadWriteRoleName;

        public static string DatabaseGuid { get; private set; } = string.Empty;

        public static bool Initialize(BrDatabaseConnectionType connectionType, DbConnection connection, string sReadOnlyRoleName, string sReadWriteRoleName, string sEncrReadWriteRolePassword, string sGuid)
        {
            m_ConnectionType = connectionType;
            m_Connection = connection;
            m_sReadOnlyRoleName = sReadOnlyRoleName;
            m_sReadWriteRoleName = sReadWriteRoleName;
            DatabaseGuid = sGuid ?? string.Empty;
            // Success means only that a connection was supplied; nothing is opened or queried
            // here.
            return connection != null;
        }

        /// <summary>
        /// Makes the session act under the role of that type. A database that names no such role needs nothing; only
        /// PostgreSQL roles can be taken without the role's password.
        /// </summary>
        public static bool ActivateRole(BrDatabaseRoleType roleType)
        {
            // ReadOnly picks the read-only name; ReadWrite and StoredProcedure both use the
            // read-write name.
            var sRoleName = roleType == BrDatabaseRoleType.ReadOnly ? m_sReadOnlyRoleName : m_sReadWriteRoleName;
            // These cases return true without running any command, so callers cannot tell a
            // skipped activation from a performed one.
            if (string.IsNullOrEmpty(sRoleName) || m_ConnectionType != BrDatabaseConnectionType.PostgreSql)
                return true;
            try
            {
                using (var command = m_Connection.CreateCommand())
                {
                    // The name is sent as a double-quoted identifier with embedded quotes doubled.
                    // A name such as ab"c becomes "ab""c", and its letter case is kept as written.
                    command.CommandText = "SET ROLE \"" + sRoleName.Replace("\"", "\"\"") + "\"";
                    command.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception e)
            {
                // Failures are logged to SysError rather than thrown, so callers see only false.
                SysError.Add("Cannot activate database role " + sRoleName, e);
                return false;
            }
        }

        public static bool UpdateGuid(string sGuid)
        {
            if (string.IsNullOrEmpty(sGuid))
                return false;
            // Reached only for a non-empty value; on empty input the previous GUID stays.
            DatabaseGuid = sGuid;
            return true;
        }

        public static void Reset()
        {
            m_Connection = null;
            m_sReadOnlyRoleName = m_sReadWriteRoleName = null;
            DatabaseGuid = string.Empty;
        }
    }
}
