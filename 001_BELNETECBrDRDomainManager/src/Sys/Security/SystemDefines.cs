namespace BELNETEC.BrDR.Sys.Security
{
    /// <summary>
    /// The database version this library requires; abw_sys_database must hold exactly this version.
    /// </summary>
    public static class SystemDefines
    {
        public const int ABW_DB_REQD_MAJOR_VERSION = 7;
        public const int ABW_DB_REQD_MINOR_VERSION = 2;
        public const int ABW_DB_REQD_PATCH_VERSION = 0;
        public const int ABW_DB_REQD_BUILD_VERSION = 1;
        public const string ABW_DB_REQD_FULL_VERSION = "7.2.0.1";
    }
}
