/*
 * Copies columns of the security rows onto the Sys security objects and reads ids from group rows,
 * turning a null column into 0 or false instead of passing null on.
 */
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.General
{
    public partial class DoUser
    {
        public void CopyTo(SysUser sysUser) => sysUser.Username = Payload.Username;
    }

    public partial class DoAccessPrivilege
    {
        public void CopyTo(SysAccessPrivilege sysAccessPrivilege) => sysAccessPrivilege.Name = Payload.Name;
    }

    public partial class DoGroupAccessPrivilege
    {
        public int GetAccessPrivilegeId() => Payload.AccessPrivilegeId ?? 0;

        /// <summary>
        /// Each of the four permissions that is null on the row is copied as false.
        /// </summary>
        public void CopyTo(SysGroupAccessPrivilege sysGroupAccessPrivilege)
        {
            sysGroupAccessPrivilege.CanCreate = Payload.CreateInd ?? false;
            sysGroupAccessPrivilege.CanRead = Payload.ReadInd ?? false;
            sysGroupAccessPrivilege.CanWrite = Payload.WriteInd ?? false;
            sysGroupAccessPrivilege.CanDelete = Payload.DeleteInd ?? false;
        }
    }

    public partial class DoGroupBridge
    {
        /// <summary>
        /// Unlike GetAccessPrivilegeId, this keeps null, so callers must handle a group row with no
        /// parent id.
        /// </summary>
        public int? GetParentGroupId() => Payload.ParentGroupId;
    }
}
