/*
 * Copies users, access privileges and group memberships from stored domain objects into the shared
 * SysSecurity dictionaries. Initialize fills users and privileges first, because group setup looks
 * up both by id. Users and privileges whose ids are already present are skipped. Group members
 * whose user id is unknown are collected and reported in one SysError entry rather than stopping
 * initialization.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.FrameworkHelpers;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.Helpers
{
    /// <summary>
    /// User Group Privilege Helper
    /// </summary>
    public class UserGroupPrivilegeHelper
    {
        /// <summary>
        /// Initialize
        /// </summary>
        public void Initialize()
        {
            // The order matters: InitializeSysGroups reads SysUserDict and SysAccessPrivilegeDict,
            // so both must be filled before it runs.
            InitializeSysUsers();
            InitializeSysAccessPrivilege();
            InitializeSysGroups();
        }

        private void InitializeSysUsers()
        {
            var doUsers = BRIDGEWare.GetManager<DoUserManager>().RetrieveAll();
            foreach (var doUser in doUsers)
            {
                IDoUserDataControl doUserDataControl = doUser;
                // An existing entry keeps its current data; only a new PersonId gets a SysUser,
                // which is then filled by CopyTo.
                if (SysSecurity.SysUserDict.Contains(doUserDataControl.PersonId) == false)
                {
                    var sysUser = SysSecurity.SysUserDict.Add(doUserDataControl.PersonId);
                    doUser.CopyTo(sysUser);
                }
            }
        }

        private void InitializeSysAccessPrivilege()
        {
            var doAccessPrivilegies = BRIDGEWare.GetManager<DoAccessPrivilegeManager>().RetrieveAll();
            foreach (var doAccessPrivilege in doAccessPrivilegies)
            {
                IDoAccessPrivilegeDataControl doAccessPrivilegeDataControl = doAccessPrivilege;
                // As with users, an already registered privilege id is left untouched.
                if (SysSecurity.SysAccessPrivilegeDict.Contains(doAccessPrivilegeDataControl.AccessPrivilegeId) == false)
                {
                    var sysAccessPrivilege = SysSecurity.SysAccessPrivilegeDict.Add(doAccessPrivilegeDataControl.AccessPrivilegeId);
                    doAccessPrivilege.CopyTo(sysAccessPrivilege);
                }
            }   
        }

        private void InitializeSysGroups()
        {
            var doGroupUsers = BRIDGEWare.GetManager<DoGroupUserManager>().RetrieveAll();
            List<int> invalidUserIdlist = new List<int>();
            foreach (var doGroupUser in doGroupUsers)
            {
                IDoGroupUserDataControl doGroupUserDataControl = doGroupUser;
                var groupId = doGroupUserDataControl.GroupId;
                // Each group user record creates a group entry under its GroupId; members and
                // privileges are then attached to it.
                SysGroup sysGroup = SysSecurity.SysGroupDict.Add(groupId);

                foreach (var doGroupItemUser in doGroupUser.GroupItemUserList)
                {
                    // A member whose user was not loaded is skipped and its id noted. An id is
                    // noted once for each membership, so it can appear several times.
                    if (SysSecurity.SysUserDict.Contains(doGroupItemUser.ItemId.GetValue()) == false)
                        invalidUserIdlist.Add(doGroupItemUser.ItemId.GetValue());
                    else
                    {
                        var sysuser = SysSecurity.SysUserDict[doGroupItemUser.ItemId.GetValue()];
                        sysGroup.SysUsers.Add(sysuser.PersonId, sysuser);
                    }
                }

                foreach (var doGroupAccessPrivilege in doGroupUser.GroupAccessPrivilegeList)
                {
                    int accessPrivilegeId = doGroupAccessPrivilege.GetAccessPrivilegeId();
                    // Looked up without a Contains check, so every privilege a group references is
                    // expected to be loaded by InitializeSysAccessPrivilege.
                    SysAccessPrivilege accessPrivilege = SysSecurity.SysAccessPrivilegeDict[accessPrivilegeId];
                    SysGroupAccessPrivilege sysGroupAccessPrivilege = new SysGroupAccessPrivilege(accessPrivilege);
                    doGroupAccessPrivilege.CopyTo(sysGroupAccessPrivilege);
                    // The privileges of a group are keyed by access privilege id.
                    sysGroup.SysGroupAccessPrivilege.Add(accessPrivilege.AccessPrivilegeId, sysGroupAccessPrivilege);
                }

            }

            // All invalid ids go into one message. For example, ids 7 and 9 produce a header line
            // followed by two "Invalid User ID" lines, logged under this method's name.
            if (invalidUserIdlist.Count > 0)
            {
                var sb = new StringBuilder();
                sb.AppendLine("Invalid User ID(s) found while initializing...");
                foreach (var id in invalidUserIdlist)
                {
                    sb.AppendLine(string.Format("    Invalid User ID: {0}!", id));
                }
                SysError.Add(sb.ToString(), nameof(InitializeSysGroups));
            }
        }
    }
}
