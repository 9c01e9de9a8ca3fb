using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using BELNETEC.BrDR.Domain.Manager;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Sys.Connection;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Error;
using Npgsql;
using Xunit;

namespace SolmeVan.Tests.BrDR
{
    [Collection("BrDR session")]
    public class SessionTests
    {
        [Fact]
        public void AProfileSessionIsRefusedWithoutALicence()
        {
            var settings = BrDRTestDatabase.Settings;
            var sSavedPath = SysConnectionDetailsFile.FilePath;
            SysConnectionDetailsFile.FilePath = Path.GetTempFileName();
            try
            {
                var file = new SysConnectionDetailsFile();
                file.ConnectionDetailsList.Add(new SysConnectionDetails { ProfileName = "Test", ConnectionType = SysConnectionType.PostgreSQL, PostgresDatabase = settings.Database, PostgresHostAddress = settings.Host, PostgresPortNumber = settings.Port });
                using (var stream = File.Create(SysConnectionDetailsFile.FilePath))
                    new XmlSerializer(typeof(SysConnectionDetailsFile)).Serialize(stream, file);
                SysError.ReportErrors();

                Assert.False(BRIDGEWare.StartSession(settings.Username, settings.Password, "Test"));
                Assert.Contains(SysError.Errors, e => e.Message.Contains("license"));
                Assert.Null(BRIDGEWare.GetManager<DoBridgeManager>());
            }
            finally
            {
                File.Delete(SysConnectionDetailsFile.FilePath);
                SysConnectionDetailsFile.FilePath = sSavedPath;
                BRIDGEWare.EndSession();
            }
        }

        [Fact]
        public void ASessionStartsBehindTheLicenceAndEnds()
        {
            try
            {
                Assert.True(BrDRTestDatabase.StartSession("brdr"), string.Join("\n", SysError.Errors.Select(e => e.ToString())));
                Assert.NotNull(BRIDGEWare.GetManager<DoBridgeManager>());
                Assert.NotNull(BRIDGEWare.BridgeManager);
            }
            finally
            {
                Assert.True(BRIDGEWare.EndSession());
            }
            Assert.Null(BRIDGEWare.GetManager<DoBridgeManager>());
            Assert.Null(SysDatabase.GetConnection());
        }

        [Fact]
        public void ADatabaseOfAnotherVersionOrAnUnknownUserIsRefused()
        {
            string sNotification = null;
            EventHandler<BRIDGEWareNotificationEventArgs> onNotification = (sender, e) => sNotification = e.Message;
            BRIDGEWare.NotificationRaised += onNotification;
            try
            {
                Assert.False(BrDRTestDatabase.StartSession("nobody"));
                Assert.Equal("Invalid username!", sNotification);

                SetMajorVersion(6);
                Assert.False(BrDRTestDatabase.StartSession("brdr"));
                Assert.Contains("not compatible", sNotification);
                Assert.Null(BRIDGEWare.GetManager<DoBridgeManager>());
            }
            finally
            {
                SetMajorVersion(7);
                BRIDGEWare.NotificationRaised -= onNotification;
                BRIDGEWare.EndSession();
            }
        }

        private static void SetMajorVersion(int iMajorVersion)
        {
            using (var connection = new NpgsqlConnection(BrDRTestDatabase.Settings.ConnectionString))
            {
                connection.Open();
                using (var command = new NpgsqlCommand("UPDATE abw_sys_database SET major_version_num = " + iMajorVersion, connection))
                    command.ExecuteNonQuery();
            }
        }
    }
}
