using System;
using System.Reflection;
using BELNETEC.BrDR.Domain.Manager;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Error;
using Npgsql;
using Xunit;

namespace SolmeVan.Tests.BrDR
{
    /// <summary>
    /// The PostgreSQL test database made by .ci/run from 001's schema; BRDR_TEST_CONNECTION names it.
    /// </summary>
    public static class BrDRTestDatabase
    {
        public static NpgsqlConnectionStringBuilder Settings => new NpgsqlConnectionStringBuilder(
            Environment.GetEnvironmentVariable("BRDR_TEST_CONNECTION") ?? "Host=localhost;Port=5432;Database=brdr_test;Username=brdr;Password=brdr");

        /// <summary>
        /// The test database, or another of the same server (brdr_test_import, which .ci/run makes beside it).
        /// </summary>
        public static void Connect(string sDatabase = null)
        {
            var settings = Settings;
            settings.Database = sDatabase ?? settings.Database;
            Assert.True(SysDatabase.CreateConnectionPostgreSql(settings.Username, settings.Password, settings.Database, settings.Host, settings.Port));
        }

        /// <summary>
        /// The start of a session behind the licence check (BRIDGEWare's own InternalStartSessionDatabase) as the user.
        /// </summary>
        public static bool StartSession(string sUsername, string sDatabase = null)
        {
            Connect(sDatabase);
            SysError.ReportErrors();
            return (bool)typeof(BRIDGEWare).GetMethod("InternalStartSessionDatabase", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { sUsername });
        }
    }

    /// <summary>
    /// The system layer is static, one session per process: its tests run one at a time.
    /// </summary>
    [CollectionDefinition("BrDR session", DisableParallelization = true)]
    public class BrDRSessionCollection { }
}
