/*
 * Runs a SQL query on the session connection and hands each row to a callback, disposing the
 * command and reader afterwards. The connection must already be open.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using BELNETEC.BrDR.Sys.Database;

namespace BELNETEC.BrDR.Sys.Data
{
    /// <summary>
    /// Reads the rows of a system table through the session connection.
    /// </summary>
    public static class SysTableReader
    {
        public static void Read(string sSql, Action<DbDataReader> readRow)
        {
            using (var command = SysDatabase.GetConnection().CreateCommand())
            {
                command.CommandText = sSql;
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        readRow(reader);
            }
        }

        public static double? GetDouble(DbDataReader reader, int i) => reader.IsDBNull(i) ? (double?)null : Convert.ToDouble(reader[i]);
    }
}
