using System;
using System.IO;
using System.Xml.Serialization;
using BELNETEC.BrDR.Domain.Manager;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Sys.Connection;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.SystemTypes;
using BELNETEC.BrDR.Sys.Units;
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

        /// <summary>
        /// The start registers the managers and loads the system types and units, with the conversions
        /// of their factors and offsets, from the database.
        /// </summary>
        [Fact]
        public void ASessionStartsBehindTheLicenceAndEnds()
        {
            try
            {
                Assert.True(BrDRTestDatabase.StartSession("brdr"), BrDRTestDatabase.Errors());
                Assert.NotNull(BRIDGEWare.GetManager<DoBridgeManager>());
                Assert.NotNull(BRIDGEWare.BridgeManager);
                Assert.Equal("\"", SysDatabase.IdentifierDelimiterStart);
                Assert.Equal("Concrete", SysTypes.GetSysType(101).Name);
                Assert.Null(SysTypes.GetSysType(999));
                Assert.Equal(12.0, SysUnits.Convert(1.0, 489, 491), 9);
                Assert.Equal(212.0, SysUnits.Convert(100.0, 511, 512), 9);
            }
            finally
            {
                Assert.True(BRIDGEWare.EndSession());
            }
            Assert.Null(BRIDGEWare.GetManager<DoBridgeManager>());
            Assert.Null(SysDatabase.GetConnection());
        }

        [Fact]
        public void ADatabaseThatCannotOpenOrOfAnotherVersionOrAnUnknownUserIsRefused()
        {
            string sNotification = null;
            EventHandler<BRIDGEWareNotificationEventArgs> onNotification = (sender, e) => sNotification = e.Message;
            BRIDGEWare.NotificationRaised += onNotification;
            try
            {
                Assert.False(BrDRTestDatabase.StartSession("brdr", "no_such_database"));
                Assert.Contains(SysError.Errors, e => e.Message == "Cannot open the database connection" && e.Exception != null);

                Assert.False(BrDRTestDatabase.StartSession("nobody"));
                Assert.Equal("Invalid username!", sNotification);

                BrDRTestDatabase.SetSysDatabase("major_version_num", 6);
                Assert.False(BrDRTestDatabase.StartSession("brdr"));
                Assert.Contains("not compatible", sNotification);
                Assert.Null(BRIDGEWare.GetManager<DoBridgeManager>());
            }
            finally
            {
                BrDRTestDatabase.SetSysDatabase("major_version_num", 7);
                BRIDGEWare.NotificationRaised -= onNotification;
                BRIDGEWare.EndSession();
            }
        }
    }
}
