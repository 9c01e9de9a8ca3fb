using BELNETEC.BrDR.Sys.Security;
using Xunit;

namespace SolmeVan.Tests.BrDR
{
    [Collection("BrDR session")]
    public class SysLayerTests
    {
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
    }
}
