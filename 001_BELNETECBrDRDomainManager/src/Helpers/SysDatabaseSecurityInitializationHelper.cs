/*
 * Sets up database security from the stored database info record and then switches to the
 * stored-procedure role. The role names, encrypted password and guid all come from that record.
 * They are passed with the current connection and its connection type to SysDatabaseSecurity. The
 * role can be activated only after that initialization succeeds.
 */
using System.Data.Common;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Domain.Sys;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.Manager.Helpers
{
    /// <summary>
    /// System Database Security Initialization Helper
    /// </summary>
    public class SysDatabaseSecurityInitializationHelper
    {
        /// <summary>
        /// Initialize
        /// </summary>
        /// <returns>true if initialize was successful</returns>
        public bool Initialize()
        {
            // The record is used directly, without a null check, to supply every security
            // parameter below.
            var doSysDatabaseInfo = BRIDGEWare.GetManager<DoSysDatabaseInfoManager>().Retrieve();
            var brDatabaseConnectionType = SysDatabase.DatabaseConnectionType;
            var dbConnection = SysDatabase.GetConnection();
            var readOnlyRoleName = doSysDatabaseInfo.ReadOnlyRoleName.GetValue();
            var readWriteRoleName = doSysDatabaseInfo.ReadWriteRoleName.GetValue();
            var encrReadWriteRolePassword = doSysDatabaseInfo.EncrReadWriteRolePassword.GetValue();
            var guid = doSysDatabaseInfo.Guid.GetValue();

            //Initialize system database security
            if (!SysDatabaseSecurity.Initialize(brDatabaseConnectionType, dbConnection, readOnlyRoleName, readWriteRoleName, encrReadWriteRolePassword, guid))
                return false;

            //Activate Stored Procedure user role
            if (!SysDatabaseSecurity.ActivateRole(BrDatabaseRoleType.StoredProcedure))
            {
                // If the stored-procedure role is not activated, the method returns false even
                // though security itself was initialized.
                return false;
            }

            return true;

        }
    }
}
