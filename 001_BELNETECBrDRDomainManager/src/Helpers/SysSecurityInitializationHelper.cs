/*
 * Fills a security initializer with the user name and feature flags from the database info record,
 * then starts SysSecurity with it. Before that call, UserGroupPrivilegeHelper loads users, access
 * privileges and groups into the SysSecurity dictionaries. Failure is recorded in SysError and
 * reported as false.
 */
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.Manager.Helpers
{
    /// <summary>
    /// System Security Initialization Helper
    /// </summary>
    public class SysSecurityInitializationHelper
    {
        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="sUserName">user name</param>
        /// <returns>true if successful</returns>
        public bool Initialize(string sUserName)
        {
            var sysSecurityDatabaseInit = new BELNETEC.BrDR.Sys.Security.SysSecurityDatabaseInitializer
            {
                UserName = sUserName
            };

            var doSysDatabaseInfo = BRIDGEWare.GetManager<DoSysDatabaseInfoManager>().Retrieve();
            var databaseBridgeExchangeFunction = doSysDatabaseInfo.DatabaseBridgeExchangeFunction.GetValue();
            var isDatabaseRepository = false;
            // The function text is lowercased before comparing, so "Repository" also matches. Any
            // value other than "repository", including "exchange" and unknown text, leaves the
            // flag false.
            if (databaseBridgeExchangeFunction.ToLower().CompareTo("repository") == 0)
            {
                isDatabaseRepository = true;
            }
            else if (databaseBridgeExchangeFunction.ToLower().CompareTo("exchange") == 0)
            {
                isDatabaseRepository = false;
            }
            else
            {
                //at least make something valid
                isDatabaseRepository = false;
            }
            // Each feature flag is copied unchanged from the matching indicator on the database
            // info record.
            sysSecurityDatabaseInit.IsProjectExplorerEnabled = doSysDatabaseInfo.ProjectExplorerEnabledIndicator.GetValue();
            sysSecurityDatabaseInit.IsBridgeProtectionEnabled = doSysDatabaseInfo.BridgeProtectionEnabledIndicator.GetValue();
            sysSecurityDatabaseInit.IsBridgeExchangeEnabled = doSysDatabaseInfo.BridgeExchangeEnabledIndicator.GetValue();
            sysSecurityDatabaseInit.IsLoadRatingToolEnabled = doSysDatabaseInfo.LoadRatingToolEnabledIndicator.GetValue();
            sysSecurityDatabaseInit.IsBridgeManagementInstalled = doSysDatabaseInfo.PontisInstalledIndicator.GetValue();
            sysSecurityDatabaseInit.IsDatabaseRepository = isDatabaseRepository;
            var userGroupPrivilegeHelper = new UserGroupPrivilegeHelper();

            // Runs before InitializeBridgeware, so the user, privilege and group dictionaries are
            // already filled when security starts.
            userGroupPrivilegeHelper.Initialize();

            if (!SysSecurity.InitializeBridgeware(sysSecurityDatabaseInit))
            {
                // Only the InitializeBridgeware failure is logged here; the privilege helper
                // reports its own problems.
                SysError.Add("Cannot initialize system database security", "Initialize");
                return false;
            }

            return true;
        }
    }
}
