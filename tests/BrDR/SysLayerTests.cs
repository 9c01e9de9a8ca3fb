using System.Linq;
using BELNETEC.BrDR.Domain.Manager;
using BELNETEC.BrDR.Domain.Manager.Helpers;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Sys.SystemTypes;
using BELNETEC.BrDR.Sys.Units;
using Xunit;

namespace SolmeVan.Tests.BrDR
{
    [Collection("BrDR session")]
    public class SysLayerTests
    {
        [Fact]
        public void WithoutALicenceFileTheLicenceIsNotValid()
        {
            Assert.False(BRIDGEWareLicense.IsLicenseValid);
            Assert.Equal(BrLicenseType.Unlicensed, BRIDGEWareLicense.BrdrLicenseType);
        }

        [Fact]
        public void SystemTypesAndUnitsLoadFromThePostgreSqlDatabase()
        {
            BrDRTestDatabase.Connect();
            try
            {
                Assert.True(SysDatabase.OpenConnection());
                Assert.Equal("\"", SysDatabase.IdentifierDelimiterStart);

                Assert.True(new SysTypesInitializationHelper().Initialize());
                Assert.Equal("Concrete", SysTypes.GetSysType(101).Name);
                Assert.Null(SysTypes.GetSysType(999));

                var units = new SysUnitAttributeParser();
                units.Parse();
                Assert.True(SysUnits.LoadData(units.CategoryIdMap, units.SysUnitIdMap, units.SysUnitToleranceMap));
                Assert.Equal(12.0, SysUnits.Convert(1.0, 489, 491), 9);
                Assert.Equal(212.0, SysUnits.Convert(100.0, 511, 512), 9);
                Assert.Equal(0.001, units.SysUnitToleranceMap[491].Tolerance);
            }
            finally
            {
                SysDatabase.CloseConnection();
                SysDatabase.Reset();
                SysTypes.Reset();
                SysUnits.Reset();
            }
        }

        [Fact]
        public void AConnectionThatCannotOpenLeavesASysError()
        {
            var settings = BrDRTestDatabase.Settings;
            SysError.ReportErrors();
            Assert.True(SysDatabase.CreateConnectionPostgreSql(settings.Username, settings.Password, "no_such_database", settings.Host, settings.Port));
            try
            {
                Assert.False(SysDatabase.OpenConnection());
                Assert.Contains(SysError.Errors, e => e.Message == "Cannot open the database connection" && e.Exception != null);
            }
            finally
            {
                SysDatabase.Reset();
            }
        }

        [Fact]
        public void PrivilegesComeFromTheGroupsOfTheSessionUser()
        {
            try
            {
                SysSecurity.SysUserDict.Add(1).Username = "brdr";
                SysSecurity.SysUserDict.Add(2).Username = "guest";
                SysSecurity.SysAccessPrivilegeDict.Add(8).Name = "Library";
                var editors = SysSecurity.SysGroupDict.Add(1);
                editors.SysUsers.Add(1, SysSecurity.SysUserDict[1]);
                editors.SysGroupAccessPrivilege.Add(8, new SysGroupAccessPrivilege(SysSecurity.SysAccessPrivilegeDict[8]) { CanCreate = true, CanRead = true });

                Assert.False(SysSecurity.InitializeBridgeware(new SysSecurityDatabaseInitializer { UserName = "nobody" }));
                Assert.True(SysSecurity.InitializeBridgeware(new SysSecurityDatabaseInitializer { UserName = "BRDR" }));
                Assert.Equal(1, SysSecurity.UserId);
                Assert.True(SysSecurity.CanCreate(SysSecurity.LIB_CONC_RAILING));
                Assert.True(SysSecurity.CanRead(AfSecurityPrivilege.Library));
                Assert.False(SysSecurity.CanDelete(AfSecurityPrivilege.Library));
                Assert.False(SysSecurity.CanCreate(PrivilegeType.EXCHANGE_BRIDGE));
                Assert.Equal("Library", SysSecurity.GetPrivilegeName(SecurityUtilities.ePrivileges.LIBRARY));
                Assert.Equal("18", SysSecurity.GetPrivilegeName(18));

                Assert.True(SysSecurity.InitializeBridgeware(new SysSecurityDatabaseInitializer { UserName = "guest" }));
                Assert.False(SysSecurity.CanCreate(8));
            }
            finally
            {
                SysSecurity.ResetBridgeware();
            }
        }

        [Fact]
        public void ReportedErrorsGoToTheErrorEventOnce()
        {
            SysError.ReportErrors();
            SysErrorEventArgs reported = null;
            void OnError(object sender, SysErrorEventArgs e) => reported = e;
            SysError.ErrorEvent += OnError;
            try
            {
                SysError.Add("Save failed");
                SysError.ReportErrors();
                Assert.Contains("Save failed", reported.GetDebugMessage());
                Assert.Empty(SysError.Errors);

                reported = null;
                SysError.ReportErrors();
                Assert.Null(reported);
            }
            finally
            {
                SysError.ErrorEvent -= OnError;
            }
        }
    }
}
