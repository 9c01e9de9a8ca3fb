/*
 * Keeps the loaded users, access privileges and groups in three id-keyed dictionaries, picks the
 * session user from them by name, and answers whether that user may create, read, write or delete
 * under a privilege id. The dictionaries must be filled before InitializeBridgeware runs, since it
 * only searches SysUserDict; the Can checks then walk SysGroupDict using UserId. ResetBridgeware
 * empties all of it, after which every Can check returns false. The Enum overloads turn any enum
 * member into its integer, so members of different enums with the same value test the same
 * privilege.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Sys.Security
{
    public class SysUser
    {
        public SysUser(int iPersonId) { PersonId = iPersonId; }
        public int PersonId { get; }
        public string Username { get; set; }
    }

    public class SysAccessPrivilege
    {
        public SysAccessPrivilege(int iAccessPrivilegeId) { AccessPrivilegeId = iAccessPrivilegeId; }
        public int AccessPrivilegeId { get; }
        public string Name { get; set; }
    }

    /// <summary>
    /// What the members of one group may do with one privilege.
    /// </summary>
    public class SysGroupAccessPrivilege
    {
        public SysGroupAccessPrivilege(SysAccessPrivilege accessPrivilege) { AccessPrivilege = accessPrivilege; }
        public SysAccessPrivilege AccessPrivilege { get; }
        public bool CanCreate { get; set; }
        public bool CanRead { get; set; }
        public bool CanWrite { get; set; }
        public bool CanDelete { get; set; }
    }

    public class SysGroup
    {
        public SysGroup(int iGroupId) { GroupId = iGroupId; }
        public int GroupId { get; }
        /// <summary>
        /// Can checks whether UserId is a key here, so each key must be the member's PersonId; the
        /// SysUser value itself is not read by the checks.
        /// </summary>
        public Dictionary<int, SysUser> SysUsers { get; } = new Dictionary<int, SysUser>();
        /// <summary>
        /// Keyed by privilege id, which gives one flag set per privilege within a group.
        /// </summary>
        public Dictionary<int, SysGroupAccessPrivilege> SysGroupAccessPrivilege { get; } = new Dictionary<int, SysGroupAccessPrivilege>();
    }

    /// <summary>
    /// Items by id; Add(id) makes the item for that id.
    /// </summary>
    public class SysIdDictionary<T> : Dictionary<int, T>
    {
        private readonly Func<int, T> m_Create;
        public SysIdDictionary(Func<int, T> create) { m_Create = create; }
        public bool Contains(int iId) => ContainsKey(iId);
        /// <summary>
        /// Assigns through the indexer, so adding an existing id replaces the old item instead of
        /// throwing as Dictionary.Add(key, value) would. It returns the newly built item.
        /// </summary>
        public T Add(int iId) => this[iId] = m_Create(iId);
    }

    public class SysSecurityDatabaseInitializer
    {
        public string UserName { get; set; }
        public bool IsProjectExplorerEnabled { get; set; }
        public bool IsBridgeProtectionEnabled { get; set; }
        public bool IsBridgeExchangeEnabled { get; set; }
        public bool IsLoadRatingToolEnabled { get; set; }
        public bool IsBridgeManagementInstalled { get; set; }
        public bool IsDatabaseRepository { get; set; }
    }

    public class SysSecurityLibraryInitializer
    {
        public string AgencyName { get; set; }
        public bool IsCheckoutEnabled { get; set; }
    }

    /// <summary>
    /// The session user and what the groups he is in may do. The privilege enums below are ids of abw_access_privilege.
    /// </summary>
    public static class SysSecurity
    {
        public const int LIB_CONC_RAILING = 8;
        public const int APP_CONC_RAILING = 25;
        public const int CAN_LIBRARY = 8;

        /// <summary>
        /// These nested enums are distinct types from the same-named enums at namespace level
        /// below, e.g. SysSecurity.PrivilegeType versus PrivilegeType. Inside SysSecurity the short
        /// name resolves to the nested one.
        /// </summary>
        public enum ePrivilege { StructureLibrary = 8 }
        public enum PrivilegeType { Library = 8 }
        public enum enumPrivilege { DataEntry = 8 }
        public enum Privilege { Library = 8 }
        public enum PrivilegeId { SYSTEM_UPDATE = 27 }

        /// <summary>
        /// Add(id) builds each item from its id alone; names, memberships and flags are filled in
        /// afterwards through the returned object.
        /// </summary>
        public static SysIdDictionary<SysUser> SysUserDict { get; } = new SysIdDictionary<SysUser>(i => new SysUser(i));
        public static SysIdDictionary<SysAccessPrivilege> SysAccessPrivilegeDict { get; } = new SysIdDictionary<SysAccessPrivilege>(i => new SysAccessPrivilege(i));
        public static SysIdDictionary<SysGroup> SysGroupDict { get; } = new SysIdDictionary<SysGroup>(i => new SysGroup(i));

        public static int UserId { get; private set; }
        public static string AgencyName { get; private set; } = string.Empty;
        public static bool IsCheckoutEnabled { get; private set; }
        public static bool IsDatabaseRepository { get; private set; }
        public static bool IsBridgeProtectionEnabled { get; private set; }
        /// <summary>
        /// Read anew from the current AppDomain on every access.
        /// </summary>
        public static string AppStartingPath => AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Sets the session user from the users already loaded into SysUserDict; false when the name is not there.
        /// </summary>
        public static bool InitializeBridgeware(SysSecurityDatabaseInitializer init)
        {
            // Uses a case-insensitive ordinal match, so "ADMIN" finds "admin". If names differ
            // only in case, the first user in dictionary order wins; a null UserName matches a
            // user whose Username is null.
            var user = SysUserDict.Values.FirstOrDefault(u => string.Equals(u.Username, init.UserName, StringComparison.OrdinalIgnoreCase));
            if (user == null)
            {
                // On failure, UserId and both flags keep their previous values.
                SysError.Add("Unknown user: " + init.UserName);
                return false;
            }
            UserId = user.PersonId;
            IsDatabaseRepository = init.IsDatabaseRepository;
            IsBridgeProtectionEnabled = init.IsBridgeProtectionEnabled;
            return true;
        }

        public static void SetAgencyandCheckOutDetails(SysSecurityLibraryInitializer init)
        {
            // A null agency is stored as empty, so AgencyName is never null.
            AgencyName = init.AgencyName ?? string.Empty;
            IsCheckoutEnabled = init.IsCheckoutEnabled;
        }

        public static void ResetBridgeware()
        {
            SysUserDict.Clear();
            SysAccessPrivilegeDict.Clear();
            SysGroupDict.Clear();
            UserId = 0;
            AgencyName = string.Empty;
            // With SysGroupDict now empty every Can check is false, and InitializeBridgeware fails
            // until users are loaded again.
            IsCheckoutEnabled = IsDatabaseRepository = IsBridgeProtectionEnabled = false;
        }

        public static bool CanCreate(int iPrivilegeId) => Can(iPrivilegeId, p => p.CanCreate);
        public static bool CanRead(int iPrivilegeId) => Can(iPrivilegeId, p => p.CanRead);
        public static bool CanWrite(int iPrivilegeId) => Can(iPrivilegeId, p => p.CanWrite);
        public static bool CanDelete(int iPrivilegeId) => Can(iPrivilegeId, p => p.CanDelete);
        /// <summary>
        /// Convert.ToInt32 yields the enum's numeric value, so SysPrivilege.pvBridgeExchange and
        /// PrivilegeType.EXCHANGE_BRIDGE both check id 18.
        /// </summary>
        public static bool CanCreate(Enum privilege) => CanCreate(Convert.ToInt32(privilege));
        public static bool CanRead(Enum privilege) => CanRead(Convert.ToInt32(privilege));
        public static bool CanWrite(Enum privilege) => CanWrite(Convert.ToInt32(privilege));
        public static bool CanDelete(Enum privilege) => CanDelete(Convert.ToInt32(privilege));

        public static string GetPrivilegeName(int iPrivilegeId)
        {
            // An unknown id comes back as its own text, e.g. 27 gives "27". A known privilege with
            // no Name gives null.
            return SysAccessPrivilegeDict.TryGetValue(iPrivilegeId, out var privilege) ? privilege.Name : iPrivilegeId.ToString();
        }

        public static string GetPrivilegeName(Enum privilege) => GetPrivilegeName(Convert.ToInt32(privilege));

        private static bool Can(int iPrivilegeId, Func<SysGroupAccessPrivilege, bool> allows)
        {
            // Flags from several groups combine by OR. Take a user in group A, which has CanRead
            // for id 8, and group B, which has CanWrite for id 8: CanRead(8) and CanWrite(8) are
            // both true, while CanDelete(8) is false. A user in no group gets false.
            return SysGroupDict.Values.Any(g => g.SysUsers.ContainsKey(UserId) && g.SysGroupAccessPrivilege.TryGetValue(iPrivilegeId, out var p) && allows(p));
        }
    }

    public enum PrivilegeType { BRIDGEDATAOWNER = 3, LibConcreteRailing = 8, EXCHANGE_BRIDGE = 18, SysBridgeExplorerColumn = 30, RatingToolPermitScenario = 31 }
    public enum Privilege { EditBridge = 1, BridgeAttributeEdit = 1, BridgeRecycle = 9, CheckoutAuthorizationBridgesEditing = 11 }
    public enum PrivilegeId { LibraryLrfdFactors = 8 }
    public enum SysPrivilege { Library = 8, DoLibPrestressedShape = 8, pvBridgeExchange = 18 }
    public enum AfSecurityPrivilege { Library = 8 }
    public enum SecurityGroup { DoCheckOutAuthorization = 11 }
    public enum PrivilegeEnum { SysPontisVehicle = 15 }
    public enum BridgeSecurity { eSubStructureElements = 8 }
    public enum SecurityFeaturesId { BridgeExplorerReportColumns = 30 }
    public enum AddInModuleEnum { cmRating = 32, cmDesignReview = 33 }
    public enum AccessPrivilegeList { User = 2 }
    public enum AppFeature { DoLibStandardLoadGroup = 8 }
    public enum SecureResource { Library = 8 }
    public enum ePrivilege { LIBRARY = 8, OPTION_TABLE_PRIV = 19 }
    public enum ePrivType { PermitData = 31, RatingData = 32, DesignReviewData = 33 }

    public static class SecurityUtilities
    {
        public enum ePrivileges { LIBRARY = 8, GENERALPREFTEMPLATE = 26 }
    }
}

namespace BELNETEC.BrDR.Sys
{
    /// <summary>
    /// This is a different type from Security.Privilege and SysSecurity.Privilege, although its
    /// members convert the same way.
    /// </summary>
    public enum Privilege { BDRatingToolAnalysisTemplate = 31 }
}
