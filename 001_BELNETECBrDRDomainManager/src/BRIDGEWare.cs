/*
 * Manages one process-wide session for the domain layer, covering how it starts and how it ends.
 * StartSession finds a named profile in the saved connection details and passes it to one of the
 * provider-specific StartSessionDatabase methods. Each of those checks the license, creates a
 * connection through SysDatabase and then runs the shared InternalStartSessionDatabase steps.
 * Those steps open the connection, check the schema version and the user name, create the
 * managers, and load system objects and lookup data in a fixed order, sending progress text
 * through FeedbackChanged. All state is held in static fields, so there is one session per
 * process, and EndSession clears it together with the Sys singletons so that another session can
 * start. After start-up, callers reach managers through GetManager, which looks them up by each
 * manager's base type.
 */
namespace BELNETEC.BrDR.Domain.Manager
{
    using BELNETEC.BrDR.Domain.Manager.BaseManagers;
    using BELNETEC.BrDR.Domain.Manager.DatabaseManagers;
    using BELNETEC.BrDR.Domain.Manager.Helpers;
    using BELNETEC.BrDR.Domain.Helpers;
    using BELNETEC.BrDR.Domain.Sys;
    using BELNETEC.BrDR.Sys;
    using BELNETEC.BrDR.Sys.Data;
    using BELNETEC.BrDR.Sys.Database;
    using BELNETEC.BrDR.Sys.Error;
    using BELNETEC.BrDR.Sys.Units;
    using BELNETEC.BrDR.Sys.Security;
    using BELNETEC.BrDR.Sys.SystemTypes;
    using BELNETEC.BrDR.Sys.Connection;
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Reflection;
    using System.Security.Principal;
    using System.Data.OleDb;
    using BELNETEC.BrDR.Domain.Library;
    using BELNETEC.BrDR.Domain.General;

    public static class BRIDGEWare
    {
        /// <summary>
        /// Holds one instance per manager, keyed by the manager class's direct base type because
        /// InstantiateDatabaseManagers registers with t.BaseType. It is empty before a session
        /// starts and after EndSession.
        /// </summary>
        private static Dictionary<Type, DoManagerBase> m_ManagerMap = new Dictionary<Type, DoManagerBase>();
        /// <summary>
        /// Set to true only as the last step of a successful InternalStartSessionDatabase. While it
        /// is true, every StartSession method returns true at once, so a second call with other
        /// credentials or another profile has no effect until EndSession clears it.
        /// </summary>
        private static bool m_bIsSessionStarted = false;
        /// <summary>
        /// Stops InstantiateDatabaseManagers from building the managers a second time within one
        /// session. EndSession resets it.
        /// </summary>
        private static bool m_bAreManagersCreated = false;
        /// <summary>
        /// The setter below accepts only 10401 and 10402. EndSession does not reset this value, so
        /// a chosen default carries over to the next session.
        /// </summary>
        private static Int32 m_iDefaultSystemUnitId = 10401;
        /// <summary>
        /// Every StartSession method shown here sets this to Database, and no code in this class
        /// assigns any other value.
        /// </summary>
        private static ApplicationDataSource m_ApplicationDataSourceType = ApplicationDataSource.Database;

        /// <summary>
        /// Carries progress text while a session starts. It is raised with a null sender because
        /// the class is static.
        /// </summary>
        public static event EventHandler<BRIDGEWareFeedbackEventArgs> FeedbackChanged;
        /// <summary>
        /// Used for user-facing refusals such as a database version mismatch or an unknown or
        /// malformed username; those cases are reported here and not through SysError.
        /// </summary>
        public static event EventHandler<BRIDGEWareNotificationEventArgs> NotificationRaised;

        public static DoBridgeManager BridgeManager
        {
            // The Dictionary indexer throws KeyNotFoundException when managers have not been
            // created, before a session or after EndSession. GetManager instead returns null in
            // that case.
            get { return (DoBridgeManager)BRIDGEWare.m_ManagerMap[typeof(DoBridgeManager)]; }
        }

        public static int DefaultSystemUnitId
        {
            get
            {
                return BRIDGEWare.m_iDefaultSystemUnitId;
            }

            set
            {
                // Exactly the two accepted ids are stored. Any other value leaves the previous id
                // unchanged and queues a message in SysError instead of throwing.
                if (value == 10401 || value == 10402)
                {
                    BRIDGEWare.m_iDefaultSystemUnitId = value;
                }
                else
                {
                    SysError.Add("Invalid default system unit id set in BRIDGEWare!");
                }
            }
        }

        public static ApplicationDataSource ApplicationDataSourceType
        {
            get
            {
                return BRIDGEWare.m_ApplicationDataSourceType;
            }
        }


        /// <summary>
        /// Returns the profile names in the order the file lists them, duplicates included.
        /// </summary>
        public static IReadOnlyList<string> GetConnectionProfileList()
        {
            var asProfileList = new List<string>();
            var connProfiles = new SysConnectionDetailsFile();
            // A failed load returns null, not an empty list. A file that loads but holds no
            // profiles yields an empty read-only list.
            if (!connProfiles.Load())
            {
                return null;
            }
            foreach (var connProf in connProfiles.ConnectionDetailsList)
            {
                asProfileList.Add(connProf.ProfileName);
            }
            return asProfileList.AsReadOnly();
        }

        /// <summary>
        /// Chooses the start method by the profile's connection type and then by authentication
        /// mode; Oracle profiles are further split by TNS, SID or service name. For Windows
        /// authentication profiles, sUsername and sPassword are not used. None of the branches
        /// leads to the Azure start methods.
        /// </summary>
        public static bool StartSession(string sUsername, string sPassword, string sProfileName)
        {
            // Return true if session has been started before
            if (BRIDGEWare.m_bIsSessionStarted)
                return true;

            // The profile file is loaded again on every call. If loading fails, this method
            // returns false without adding its own message to SysError.
            var connProfiles = new SysConnectionDetailsFile();
            if (!connProfiles.Load())
            {
                return false;
            }

            SysConnectionDetails userProfile = null;
            foreach(var connProf in connProfiles.ConnectionDetailsList)
            {
                // The first profile whose name matches, ignoring case under the current culture,
                // is used and later duplicates are skipped. For example, "prod" selects a profile
                // saved as "PROD".
                if (connProf.ProfileName.Equals(sProfileName, StringComparison.CurrentCultureIgnoreCase))
                {
                    userProfile = connProf;
                    break;
                }
            }


            // A profile name that no entry matches is reported by name, and no connection is
            // attempted.
            if (userProfile == null)
            {
                SysError.Add("Unable to find profile: " + sProfileName);
                return false;
            }


            if (userProfile.ConnectionType == SysConnectionType.MSSQL)
            {
                if (userProfile.IsWindowsAuthentication)
                {
                    return BRIDGEWare.StartSessionDatabaseSqlServerWindowsAuthentication(userProfile.SqlServerDatabase, userProfile.SqlServerHostAddress);
                }
                else
                {
                    return BRIDGEWare.StartSessionDatabaseSqlServer(sUsername, sPassword, userProfile.SqlServerDatabase, userProfile.SqlServerHostAddress);
                }
            }
            else if (userProfile.ConnectionType == SysConnectionType.ORACLE)
            {
                if (userProfile.OracleIsDsnTnsNames)
                {
                    if (userProfile.IsWindowsAuthentication)
                    {
                        return BRIDGEWare.StartSessionDatabaseOracleTnsWindowsAuthentication(userProfile.OracleDataSource);                        
                    }
                    else
                    {
                        return BRIDGEWare.StartSessionDatabaseOracleTns(sUsername, sPassword, userProfile.OracleDataSource);
                    }
                }
                else
                {
                    // The keep-alive settings are passed only to the SID and service-name
                    // connections. The TNS branch above does not receive them.
                    var setting = new SysDatabaseOracleAdvancedSettings();
                    setting.KeepAlive = userProfile.OracleKeepAlive;
                    setting.KeepAliveTime = userProfile.OracleKeepAliveTime;

                    // A SID/service type other than these two values reaches the "Unsupported
                    // connection type!" error below.
                    if (userProfile.OracleSidServiceType == SysConnectionOracleSidServiceType.SID)
                    {
                        if (userProfile.IsWindowsAuthentication)
                        {
                            return BRIDGEWare.StartSessionDatabaseOracleSidWindowsAuthentication(userProfile.OracleHostAddress, userProfile.OraclePortNumber, userProfile.OracleSid, setting);
                        }
                        else
                        {
                            return BRIDGEWare.StartSessionDatabaseOracleSid(sUsername, sPassword, userProfile.OracleHostAddress, userProfile.OraclePortNumber, userProfile.OracleSid, setting);                            
                        }
                    }
                    else if (userProfile.OracleSidServiceType == SysConnectionOracleSidServiceType.ServiceName)
                    {
                        if (userProfile.IsWindowsAuthentication)
                        {
                            return BRIDGEWare.StartSessionDatabaseOracleServiceNameWindowsAuthentication(userProfile.OracleHostAddress, userProfile.OraclePortNumber, userProfile.OracleServiceName, setting);
                        }
                        else
                        {
                            return BRIDGEWare.StartSessionDatabaseOracleServiceName(sUsername, sPassword, userProfile.OracleHostAddress, userProfile.OraclePortNumber, userProfile.OracleServiceName, setting);
                        }
                    }
                    else
                    {
                        SysError.Add("Unsupported connection type!");
                        return false;
                    }
                }
            }
            else if (userProfile.ConnectionType == SysConnectionType.PostgreSQL)
            {
                if (userProfile.IsWindowsAuthentication)
                {
                    return BRIDGEWare.StartSessionDatabasePostgreSqlWindowsAuthentication(userProfile.PostgresDatabase, userProfile.PostgresHostAddress, userProfile.PostgresPortNumber);
                }
                else
                {
                    return BRIDGEWare.StartSessionDatabasePostgreSql(sUsername, sPassword, userProfile.PostgresDatabase, userProfile.PostgresHostAddress, userProfile.PostgresPortNumber);
                }
            }
            else
            {
                SysError.Add("Unsupported connection type!");
                return false;
            }
        }

        /// <summary>
        /// Starts the Session using SQL Server Authentication
        /// </summary>
        /// <param name="sUsername"></param>
        /// <param name="sPassword"></param>
        /// <param name="sDatabaseName"></param>
        /// <param name="sDataSource"></param>
        /// <returns></returns>
        public static bool StartSessionDatabaseSqlServer(string sUsername, string sPassword, string sDatabaseName, string sDataSource)
        {
            // Each provider-specific start method follows the same sequence: return early if a
            // session has already started, check the license, mark the data source as Database,
            // create the provider connection, then run InternalStartSessionDatabase. If the
            // license check or connection creation fails, it returns false before
            // InternalStartSessionDatabase runs.
            if (BRIDGEWare.m_bIsSessionStarted)
                return true;

            OnFeedbackChanged("Starting session...");

            // Check BRIDGEWare license
            if (!BRIDGEWare.CheckLicenseDatabase()) return false;

            // Set the application data source type
            BRIDGEWare.m_ApplicationDataSourceType = ApplicationDataSource.Database;

            OnFeedbackChanged("Creating connection...");

            // This only creates the connection; InternalStartSessionDatabase opens it.
            if (!SysDatabase.CreateConnectionSqlServer(sUsername, sPassword, sDatabaseName, sDataSource))
                return false;

            // The SQL login name is the name later checked against abw_person and used to
            // initialize security.
            return BRIDGEWare.InternalStartSessionDatabase(sUsername); ;
        }

        /// <summary>
        /// Follows the same sequence as the SQL login variant, but the user checked is the current
        /// Windows account.
        /// </summary>
        public static bool StartSessionDatabaseSqlServerWindowsAuthentication(string sDatabaseName, string sDataSource)
        {
            if (BRIDGEWare.m_bIsSessionStarted)
                return true;

            OnFeedbackChanged("Starting session...");

            // Check BRIDGEWare license
            if (!BRIDGEWare.CheckLicenseDatabase()) return false;

            // Set the application data source type
            BRIDGEWare.m_ApplicationDataSourceType = ApplicationDataSource.Database;

            OnFeedbackChanged("Creating connection...");

            if (!SysDatabase.CreateConnectionSqlServerWindowsAuthentication(sDatabaseName, sDataSource))
                return false;

           
            return BRIDGEWare.InternalStartSessionDatabase(WindowsIdentity.GetCurrent().Name);
        }

        /// <summary>
        /// Uses a TNS data source name with an explicit database login; that login is the user
        /// checked afterwards.
        /// </summary>
        public static bool StartSessionDatabaseOracleTns(string sUsername, string sPassword, string sDataSource)
        {
            if (BRIDGEWare.m_bIsSessionStarted)
                return true;

            OnFeedbackChanged("Starting session...");

            // Check BRIDGEWare license
            if (!BRIDGEWare.CheckLicenseDatabase()) return false;

            // Set the application data source type
            BRIDGEWare.m_ApplicationDataSourceType = ApplicationDataSource.Database;

            OnFeedbackChanged("Creating connection...");

            if (!SysDatabase.CreateConnectionOracleTns(sUsername, sPassword, sDataSource))
                return false;

            return BRIDGEWare.InternalStartSessionDatabase(sUsername);
        }

        /// <summary>
        /// Uses a TNS data source with the current Windows account as the user checked.
        /// </summary>
        public static bool StartSessionDatabaseOracleTnsWindowsAuthentication(string sDataSource)
        {
            if (BRIDGEWare.m_bIsSessionStarted)
                return true;

            OnFeedbackChanged("Starting session...");

            // Check BRIDGEWare license
            if (!BRIDGEWare.CheckLicenseDatabase()) return false;

            // Set the application data source type
            BRIDGEWare.m_ApplicationDataSourceType = ApplicationDataSource.Database;

            OnFeedbackChanged("Creating connection...");

            if (!SysDatabase.CreateConnectionOracleTnsWindowsAuthentication(sDataSource))
                return false;



            return BRIDGEWare.InternalStartSessionDatabase(WindowsIdentity.GetCurrent().Name);
        }

        /// <summary>
        /// settings may be null, and it is passed unchanged to
        /// SysDatabase.CreateConnectionOracleSid.
        /// </summary>
        public static bool StartSessionDatabaseOracleSid(string sUsername, string sPassword, string sHostName, int iPortNumber, string sSid, SysDatabaseOracleAdvancedSettings settings = null)
        {
            if (BRIDGEWare.m_bIsSessionStarted)
                return true;

            OnFeedbackChanged("Starting session...");

            // Check BRIDGEWare license
            if (!BRIDGEWare.CheckLicenseDatabase()) return false;

            // Set the application data source type
            BRIDGEWare.m_ApplicationDataSourceType = ApplicationDataSource.Database;

            OnFeedbackChanged("Creating connection...");

            if (!SysDatabase.CreateConnectionOracleSid(sUsername, sPassword, sHostName, iPortNumber, sSid, settings))
                return false;

            return BRIDGEWare.InternalStartSessionDatabase(sUsername);
        }

        /// <summary>
        /// Same as the SID variant, except that the Windows account name is used as the user.
        /// </summary>
        public static bool StartSessionDatabaseOracleSidWindowsAuthentication(string sHostName, int iPortNumber, string sSid, SysDatabaseOracleAdvancedSettings settings = null)
        {
            if (BRIDGEWare.m_bIsSessionStarted)
                return true;

            OnFeedbackChanged("Starting session...");

            // Check BRIDGEWare license
            if (!BRIDGEWare.CheckLicenseDatabase()) return false;

            // Set the application data source type
            BRIDGEWare.m_ApplicationDataSourceType = ApplicationDataSource.Database;

            OnFeedbackChanged("Creating connection...");

            if (!SysDatabase.CreateConnectionOracleSidWindowsAuthentication(sHostName, iPortNumber, sSid, settings))
                return false;


            return BRIDGEWare.InternalStartSessionDatabase(WindowsIdentity.GetCurrent().Name);
        }

        /// <summary>
        /// Connects by service name instead of SID; settings may be null here as well.
        /// </summary>
        public static bool StartSessionDatabaseOracleServiceName(string sUsername, string sPassword, string sHostName, int iPortNumber, string sServiceName, SysDatabaseOracleAdvancedSettings settings = null)
        {
            if (BRIDGEWare.m_bIsSessionStarted)
                return true;

            OnFeedbackChanged("Starting session...");

            // Check BRIDGEWare license
            if (!BRIDGEWare.CheckLicenseDatabase()) return false;

            // Set the application data source type
            BRIDGEWare.m_ApplicationDataSourceType = ApplicationDataSource.Database;

            OnFeedbackChanged("Creating connection...");

            if (!SysDatabase.CreateConnectionOracleServiceName(sUsername, sPassword, sHostName, iPortNumber, sServiceName, settings))
                return false;

            return BRIDGEWare.InternalStartSessionDatabase(sUsername);
        }

        /// <summary>
        /// Connects by service name with the Windows account used as the user.
        /// </summary>
        public static bool StartSessionDatabaseOracleServiceNameWindowsAuthentication(string sHostName, int iPortNumber, string sServiceName, SysDatabaseOracleAdvancedSettings settings = null)
        {
            if (BRIDGEWare.m_bIsSessionStarted)
                return true;

            OnFeedbackChanged("Starting session...");

            // Check BRIDGEWare license
            if (!BRIDGEWare.CheckLicenseDatabase()) return false;

            // Set the application data source type
            BRIDGEWare.m_ApplicationDataSourceType = ApplicationDataSource.Database;

            OnFeedbackChanged("Creating connection...");

            if (!SysDatabase.CreateConnectionOracleServiceNameWindowsAuthentication(sHostName, iPortNumber, sServiceName, settings))
                return false;
 

            return BRIDGEWare.InternalStartSessionDatabase(WindowsIdentity.GetCurrent().Name);
        }

        /// <summary>
        /// Host, database and port are passed straight through to
        /// SysDatabase.CreateConnectionPostgreSql.
        /// </summary>
        public static bool StartSessionDatabasePostgreSql(string sUsername, string sPassword, string sDatabaseName, string sDataSource, int iPortNumber)
        {
            if (BRIDGEWare.m_bIsSessionStarted)
                return true;

            OnFeedbackChanged("Starting session...");

            // Check BRIDGEWare license
            if (!BRIDGEWare.CheckLicenseDatabase()) return false;

            // Set the application data source type
            BRIDGEWare.m_ApplicationDataSourceType = ApplicationDataSource.Database;

            OnFeedbackChanged("Creating connection...");

            if (!SysDatabase.CreateConnectionPostgreSql(sUsername, sPassword, sDatabaseName, sDataSource, iPortNumber))
                return false;

            return BRIDGEWare.InternalStartSessionDatabase(sUsername);
        }

        /// <summary>
        /// Connects to PostgreSQL with the current Windows account used as the user.
        /// </summary>
        public static bool StartSessionDatabasePostgreSqlWindowsAuthentication(string sDatabaseName, string sDataSource, int iPortNumber)
        {
            if (BRIDGEWare.m_bIsSessionStarted)
                return true;

            OnFeedbackChanged("Starting session...");

            // Check BRIDGEWare license
            if (!BRIDGEWare.CheckLicenseDatabase()) return false;

            // Set the application data source type
            BRIDGEWare.m_ApplicationDataSourceType = ApplicationDataSource.Database;

            OnFeedbackChanged("Creating connection...");

            if (!SysDatabase.CreateConnectionPostgreSqlWindowsAuthentication(sDatabaseName, sDataSource, iPortNumber))
                return false;


            return BRIDGEWare.InternalStartSessionDatabase(WindowsIdentity.GetCurrent().Name);
        }

        /// <summary>
        /// Starts the Session using SQL Server Authentication
        /// </summary>
        /// <param name="sUsername"></param>
        /// <param name="sPassword"></param>
        /// <param name="sDatabaseName"></param>
        /// <param name="sDataSource"></param>
        /// <returns></returns>
        public static bool StartSessionDatabaseAzureSql(string sUsername, string sPassword, string sDatabaseName, String sDataSource, int iTimeout)
        {
            // iTimeout is passed only to connection creation; the later checks run with no
            // separate timeout applied here.
            if (BRIDGEWare.m_bIsSessionStarted)
                return true;

            OnFeedbackChanged("Starting session...");

            // Check BRIDGEWare license
            if (!BRIDGEWare.CheckLicenseDatabase()) return false;

            // Set the application data source type
            BRIDGEWare.m_ApplicationDataSourceType = ApplicationDataSource.Database;

            OnFeedbackChanged("Creating connection...");

            if (!SysDatabase.CreateConnectionAzureSql(sUsername, sPassword, sDatabaseName, sDataSource, iTimeout))
                return false;

            return BRIDGEWare.InternalStartSessionDatabase(sUsername);
        }

        

        /// <summary>
        /// Starts the Session using Azure AD username/password
        /// </summary>
        /// <param name="sUsername"></param>
        /// <param name="sPassword"></param>
        /// <param name="sDatabaseName"></param>
        /// <param name="sDataSource"></param>
        /// <returns></returns>
        public static bool StartSessionDatabaseAzureADWithPassword(string sUsername, string sPassword, string sDatabaseName, String sDataSource, int iTimeout)
        {
            // The Azure AD user name given here is also the name looked up in abw_person, so it
            // must match a stored username apart from case.
            if (BRIDGEWare.m_bIsSessionStarted)
                return true;

            OnFeedbackChanged("Starting session...");

            // Check BRIDGEWare license
            if (!BRIDGEWare.CheckLicenseDatabase()) return false;

            // Set the application data source type
            BRIDGEWare.m_ApplicationDataSourceType = ApplicationDataSource.Database;

            OnFeedbackChanged("Creating connection...");

            if (!SysDatabase.CreateConnectionAzureADWithPassword(sUsername, sPassword, sDatabaseName, sDataSource, iTimeout))
                return false;

            return BRIDGEWare.InternalStartSessionDatabase(sUsername);
        }

        /// <summary>
        /// Resets everything unconditionally and always returns true, whether or not a session was
        /// fully started. InternalStartSessionDatabase calls it on every failed start, so it must
        /// work on partly built state.
        /// </summary>
        public static bool EndSession()
        {
            // Close the data source connection
            SysDatabase.CloseConnection();

            // Reset
            SysDatabase.Reset();
            // The Sys singletons loaded by InitializeSystemObjects are cleared here so the next
            // session reloads them from its own database.
            SysDataDictionary.Reset();
            SysTypes.Reset();
            SysUnits.Reset();
            SysSecurity.ResetBridgeware();
            SysDatabaseSecurity.Reset();

            // Reset managers
            BRIDGEWare.m_ManagerMap.Clear();

            // Manager session started
            BRIDGEWare.m_bIsSessionStarted = false;

            // Reset creation of managers
            BRIDGEWare.m_bAreManagersCreated = false;

            // The license network session is closed only for workstation licenses, matching where
            // CheckLicenseDatabase opens one.
            if (BRIDGEWareLicense.IsWorkstation)
            {
                var status = BRIDGEWareLicense.CloseSession();
                // A close that fails is reported right away through ReportErrors, but the return
                // value stays true.
                if (status == LicenseNetworkSessionStatus.WebServiceFailed) // did not close session
                {
                    SysError.Add("Unable to close license session");
                    SysError.ReportErrors();
                }
                // An invalid session gives the same message as a web service failure.
                if (status == LicenseNetworkSessionStatus.SessionInvalid)
                {
                    SysError.Add("Unable to close license session");
                    SysError.ReportErrors();
                }
                // Runs whatever status the close returned.
                BRIDGEWareLicense.Close();
            }



            return true;
        }

        /// <summary>
        /// The type argument must be the registered key, which is a manager class's direct base
        /// type. Any other type, including a concrete class that no manager derives from directly,
        /// returns null.
        /// </summary>
        public static M GetManager<M>()  where M : DoManagerBase
        {
            if (!BRIDGEWare.m_ManagerMap.ContainsKey(typeof(M)))
            {
                return null;
            }

            // The cast cannot fail for a present key, because each stored instance derives from
            // its key type.
            return (M)BRIDGEWare.m_ManagerMap[typeof(M)];
        }

        /// <summary>
        /// Checks the BRIDGEWare license availability
        /// </summary>
        /// <returns>true - license is valid; otherwise false</returns>
        private static bool CheckLicenseDatabase()
        {

     

            // Validity is checked first, then the license type; each failure goes both to SysError
            // and to feedback listeners.
            if (!BRIDGEWareLicense.IsLicenseValid ) 
            {
                SysError.Add("The license has not been activated, is expired or is invalid. Please activate license.");
                BRIDGEWare.OnFeedbackChanged("The license has not been activated, is expired or is invalid. Please activate license.");
                return false;
            }

            // A license can pass the validity check and still be Unlicensed for this application;
            // that case is refused separately.
            if (BRIDGEWareLicense.BrdrLicenseType == BrLicenseType.Unlicensed)
            {
                SysError.Add("BrDR is not licensed!  Please open BrDR application to activate license.");
                BRIDGEWare.OnFeedbackChanged("BrDR is not licensed!  Please open BrDR application to activate license.");
                return false;
            }



            // A network seat is opened only for workstation licenses whose session is currently
            // closed. An already open session is reused, so a repeated start attempt does not open
            // another.
            if (BRIDGEWareLicense.IsWorkstation && BRIDGEWareLicense.SessionStatus == LicenseNetworkSessionStatus.SessionClosed)
            {
               var status2 = BRIDGEWareLicense.OpenSession();
                // Any status other than SessionOpen counts as failure.
                if (status2 != LicenseNetworkSessionStatus.SessionOpen)
                {
                    SysError.Add("Unable to open a session with the current license. Please make sure you have an open seat and a connection to the internet.");
                    BRIDGEWare.OnFeedbackChanged("Unable to open a session with the current license. Please make sure you have an open seat and a connection to the internet.");
                    return false;
                }

            }


            return true;
        }

        /// <summary>
        /// The order of steps matters. The version and username checks query the raw connection
        /// before any manager exists; system objects and domain helpers depend on the managers; the
        /// identifier check uses DoSysDatabaseInfoManager. sUsername is passed on to security
        /// initialization.
        /// </summary>
        private static bool InternalStartSessionDatabase(string sUsername)
        {
            try
            {
                // Each step reports its progress first, so listeners show which step was running
                // when a failure happens.
                BRIDGEWare.OnFeedbackChanged("Opening connection...");

                // Open the connection
                if (!SysDatabase.OpenConnection()) return false;

                BRIDGEWare.OnFeedbackChanged("Checking database version...");

                // Check the database version
                if (!BRIDGEWare.CheckDatabaseVersion()) return false;

                BRIDGEWare.OnFeedbackChanged("Checking username...");

                // Check the database username
                if (!BRIDGEWare.CheckBrdrUsername(sUsername))
                {
                    return false;
                }

                // If the managers already exist, InstantiateDatabaseManagers returns false, and
                // this start fails.
                BRIDGEWare.OnFeedbackChanged("Initializing managers...");

                // Create the database managers
                if (!BRIDGEWare.InstantiateDatabaseManagers())
                    return false;

                BRIDGEWare.OnFeedbackChanged("Initializing system objects...");

                // Initialize system objects
                if (!BRIDGEWare.InitializeSystemObjects(sUsername))
                    return false;

                BRIDGEWare.OnFeedbackChanged("Initializing domain helpers...");

                // Initializing domain helpers
                if (!BRIDGEWare.InitializeDomainHelpers())
                    return false;

                BRIDGEWare.OnFeedbackChanged("Checking database identifier...");

                // Check the database identifier
                if (!BRIDGEWare.CheckDatabaseIdentifier()) return false;

                // An empty message tells listeners that progress reporting has finished.
                BRIDGEWare.OnFeedbackChanged(string.Empty);

                // Set only after every check has passed; the finally block below depends on this.
                BRIDGEWare.m_bIsSessionStarted = true;
            }
            catch (Exception e)
            {
                // Any exception in the steps tears the session down and is logged with a general
                // connection message plus the exception.
                EndSession();
                SysError.Add("Cannot open the connection String", e);
                return false;
            }
            finally
            {
                // Every early return false inside the try leaves the flag unset, so this clears
                // the partly built connection, managers and Sys state on each failure path as well
                // as after the catch.
                if (!BRIDGEWare.m_bIsSessionStarted)
                {
                    EndSession();
                }
            }

            // Returns true only when the whole sequence completed.
            return BRIDGEWare.m_bIsSessionStarted;
        }

        /// <summary>
        /// Instantiate database managers
        /// </summary>
        /// <returns></returns>
        private static bool InstantiateDatabaseManagers()
        {
            // Returns false instead of rebuilding when the managers already exist; EndSession
            // clears this flag.
            if (BRIDGEWare.m_bAreManagersCreated) return false;

            // Clear the manager map
            BRIDGEWare.m_ManagerMap.Clear();

            // Get the namespace of the managers container class to get the namespace string
            string sNamespace = typeof(DoBridgeManagerDatabase).Namespace;
            // Scans every type in this assembly. A manager is created only for a class in the same
            // namespace as DoBridgeManagerDatabase that derives, directly or indirectly, from
            // DoManagerBase.
            foreach (Type t in Assembly.GetExecutingAssembly().GetTypes())
            {
                if (t.IsClass && t.Namespace ==  sNamespace)
                {
                    if (t.IsSubclassOf(typeof(DoManagerBase)))
                    {
                        // Activator.CreateInstance needs a public parameterless constructor. If
                        // one is missing it throws, and InternalStartSessionDatabase's catch
                        // handles that.
                        DoManagerBase m = (DoManagerBase)Activator.CreateInstance(t);
                        // Keyed by the direct base type: a class FooDatabase : FooManager is
                        // stored under typeof(FooManager). Two classes with the same base type
                        // make Dictionary.Add throw ArgumentException.
                        BRIDGEWare.m_ManagerMap.Add(t.BaseType, m);
                    }
                }
            }
            m_bAreManagersCreated = true;
            return true;
        }

        /// <summary>
        /// Compares all four version parts read from the database with the values required in
        /// SystemDefines.
        /// </summary>
        private static bool CheckDatabaseVersion()
        {
            // Retrieve the database version and check if the version is the required database version
            int iMajor = 0;
            int iMinor = 0;
            int iPatch = 0;
            int iBuild = 0;

            // Retrieve database version
            try
            {
                // If the table has several rows, the last row read wins. If it has none, all four
                // parts stay 0, and the check fails unless the required version is 0.0.0.0.
                string sSql = "SELECT major_version_num, minor_version_num, patch_num, build_num FROM abw_sys_database";
                var idc = SysDatabase.GetConnection();
                var dbCommand = idc.CreateCommand();
                dbCommand.CommandText = sSql;
                using (var dataReader = dbCommand.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        // Convert.ToInt32 accepts whatever numeric type the provider returns. A
                        // DBNull value throws, and the catch below handles it.
                        iMajor = Convert.ToInt32(dataReader[0]);
                        iMinor = Convert.ToInt32(dataReader[1]);
                        iPatch = Convert.ToInt32(dataReader[2]);
                        iBuild = Convert.ToInt32(dataReader[3]);

                    }

                }
               
            }
            catch (Exception e)
            {
                SysError.Add("Error retrieving database version!");
                SysError.Add(e);
                return false;
            }

            // Check the version, if not equal raise a notification event
            if ((SystemDefines.ABW_DB_REQD_MAJOR_VERSION != iMajor) ||
                (SystemDefines.ABW_DB_REQD_MINOR_VERSION != iMinor) ||
                (SystemDefines.ABW_DB_REQD_PATCH_VERSION != iPatch) ||
                (SystemDefines.ABW_DB_REQD_BUILD_VERSION != iBuild))
            {
                BRIDGEWare.OnNotificationRaised("SOLNETEC Bridge Database version is not compatible with this version of the application!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs before the managers exist and queries the connection directly.
        /// </summary>
        private static bool CheckBrdrUsername(String sUsername)
        {
            // Check if username contains unallowed characters
            try
            {

                    string sInvalidCharacters;
                    if (SysDatabase.IsWindowsAuthentication)
                    {
                        sInvalidCharacters = @"""'`/[]:;|=,+*?<> "; // backslash is allowed for the domain\user format
                    }
                    else
                    {
                         sInvalidCharacters = @"""'`/\[]:;|=,+*?<> ";
                    }

                    if (sUsername.IndexOfAny(sInvalidCharacters.ToCharArray()) != -1)
                    {
                        BRIDGEWare.OnNotificationRaised("Username contains invalid characters!");
                        return false;
                    }



                    // Check the BRIDGEWare username
                    string sSql = "SELECT COUNT(*) AS cnt FROM abw_person WHERE UPPER(username) = '" + sUsername.ToUpper().Replace("'", "''") + "'";

                    // Both sides are upper-cased, so the match ignores case, and single quotes are
                    // doubled for the SQL literal. Any count of one or more passes, so more than
                    // one row that differs only in case is still accepted.
                    var dbCommand = SysDatabase.GetConnection().CreateCommand();
                    dbCommand.CommandText = sSql;
                    // If ExecuteScalar returns null, Convert.ToInt32 gives 0, which is treated as
                    // an unknown user.
                    if (Convert.ToInt32(dbCommand.ExecuteScalar()) <= 0)
                    {
                        BRIDGEWare.OnNotificationRaised("Invalid username!");
                        return false;
                    }




            }
            catch (Exception e)
            {
                SysError.Add("Error checking username!");
                SysError.Add(e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gives the database a unique identifier the first time a session finds none; later
        /// sessions find it set and do nothing here.
        /// </summary>
        private static bool CheckDatabaseIdentifier()
        {
            var infoManager = BRIDGEWare.GetManager<DoSysDatabaseInfoManager>();
            // This needs the managers to exist; a null manager or a null result throws, and the
            // caller's catch handles it.
            if (infoManager.Retrieve().Guid.IsNull())
            {
                if (!infoManager.UpdateDatabaseGuid())
                {
                    SysError.Add("Unable to update BrDR Database unique identifier field.");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Loads the data dictionary, types, units, security and database security in that order
        /// and stops at the first failure. Any earlier parts already loaded are cleared by
        /// EndSession through InternalStartSessionDatabase's finally block.
        /// </summary>
        private static bool InitializeSystemObjects(string sUsername)
        {
            // Data dictionary
            BRIDGEWare.OnFeedbackChanged("Initializing data dictionary...");
            SysDataDictionaryInitializationHelper dataDictHelper = new SysDataDictionaryInitializationHelper();
            if (!dataDictHelper.Initialize())
            {
                SysError.Add("Cannot initialize data dictionary");
                return false;
            }

            // System types
            BRIDGEWare.OnFeedbackChanged("Initializing system types...");
            SysTypesInitializationHelper typesHelper = new SysTypesInitializationHelper();
            if (!typesHelper.Initialize())
            {
                SysError.Add("Cannot initialize system types");
                return false;
            }

            // System units
            BRIDGEWare.OnFeedbackChanged("Initializing system units...");
            SysUnitsInitializationHelper unitsHelper = new SysUnitsInitializationHelper();
            if (!unitsHelper.Initialize())
            {
                SysError.Add("Cannot initialize system units");
                return false;
            }

            // Security

            BRIDGEWare.OnFeedbackChanged("Initializing system security...");
            SysSecurityInitializationHelper securityHelper = new SysSecurityInitializationHelper();
            // The session user name sets up security for that user, so it must be the same name
            // that CheckBrdrUsername accepted.
            if (!securityHelper.Initialize(sUsername))
            {
                SysError.Add("Cannot initialize system security");
                return false;
            }

            // Database security

            BRIDGEWare.OnFeedbackChanged("Initializing system database security...");
            SysDatabaseSecurityInitializationHelper securityHelperDb = new SysDatabaseSecurityInitializationHelper();
            if (!securityHelperDb.Initialize())
            {
                SysError.Add("Cannot initialize system database security");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads lookup lists through the managers and caches them in DomainInitializationHelper.
        /// It never returns false; a missing manager makes GetManager return null, the call throws,
        /// and InternalStartSessionDatabase catches the exception.
        /// </summary>
        private static bool InitializeDomainHelpers()
        {
            // Analysis modules
            BRIDGEWare.OnFeedbackChanged("Initializing analysis modules...");
            DomainInitializationHelper.SetDoAnalysisModuleEnumerable(BRIDGEWare.GetManager<DoSysAnalysisModuleManager>().RetrieveAll());

            // System defaults
            BRIDGEWare.OnFeedbackChanged("Initializing system defaults...");
            // The library default record is retrieved once and used three times: it is cached, it
            // sets the agency and checkout details in SysSecurity, and it supplies the default
            // general preference template.
            var libraryDefault = BRIDGEWare.GetManager<DoLibDefaultManager>().Retrieve();
            DomainInitializationHelper.SetDoLibDefault(libraryDefault);

            // The agency name and checkout flag are copied out as plain values, so later changes
            // to libraryDefault do not reach SysSecurity.
            SysSecurity.SetAgencyandCheckOutDetails(new SysSecurityLibraryInitializer()
            {
                AgencyName = libraryDefault.DefaultAgencyName.GetValue(),
                IsCheckoutEnabled = libraryDefault.CheckoutEnabledInd.GetValue(),
            });

            // The trailing dots cycle between one, two and three; this only changes the progress
            // text listeners see.
            BRIDGEWare.OnFeedbackChanged("Initializing system library...");
            DomainInitializationHelper.SetDoGeneralPreferenceEnumerable(BRIDGEWare.GetManager<DoGeneralPreferenceManager>().RetrieveAll());

            BRIDGEWare.OnFeedbackChanged("Initializing system library.");
            DomainInitializationHelper.SetDefaultDoGeneralPreferenceTemplate(libraryDefault.GetGeneralPreferenceTemplate());

            //System Library
            BRIDGEWare.OnFeedbackChanged("Initializing system library..");
            DomainInitializationHelper.SetDoLibTimberSpeciesEnumerable(BRIDGEWare.GetManager<DoLibTimberSpeciesManager>().RetrieveAll());


            BRIDGEWare.OnFeedbackChanged("Initializing system library...");
            DomainInitializationHelper.SetDoLibTimberGradingRuleAgencyEnumerable(BRIDGEWare.GetManager<DoLibTimberGradingRuleAgencyManager>().RetrieveAll());

            BRIDGEWare.OnFeedbackChanged("Initializing system library.");
            DomainInitializationHelper.SetDoLibTimberSizeClassificationEnumerable(BRIDGEWare.GetManager<DoLibTimberSizeClassificationManager>().RetrieveAll());

            BRIDGEWare.OnFeedbackChanged("Initializing system library..");
            DomainInitializationHelper.SetDoLibTimberCommercialGradeEnumerable(BRIDGEWare.GetManager<DoLibTimberCommercialGradeManager>().RetrieveAll());




            BRIDGEWare.OnFeedbackChanged("Initializing system library...");
            DomainInitializationHelper.SetDoControlOptionEnumerable(BRIDGEWare.GetManager<DoControlOptionManager>().RetrieveAll());

            BRIDGEWare.OnFeedbackChanged("Initializing system library.");
            DomainInitializationHelper.SetDoSysLrfdLimitStateEnumerable(BRIDGEWare.GetManager<DoSysLrfdLimitStateManager>().RetrieveAll());

            BRIDGEWare.OnFeedbackChanged("Initializing system library..");
            DomainInitializationHelper.SetDoSysuperStructStageEnumerable(BRIDGEWare.GetManager<DoSysSuperStructStageManager>().RetrieveAll());

            BRIDGEWare.OnFeedbackChanged("Initializing system library...");
            DomainInitializationHelper.SetDoAgencyBridgeDesignParameterEnumerable(BRIDGEWare.GetManager<DoAgencyBridgeDesignParameterManager>().RetrieveAll());

            BRIDGEWare.OnFeedbackChanged("Initializing system library.");
            DomainInitializationHelper.SetDoAgencyEnvironmentalParameterEnumerable(BRIDGEWare.GetManager<DoAgencyEnvironmentalParameterManager>().RetrieveAll());

            BRIDGEWare.OnFeedbackChanged("Initializing system library..");
            // The design water levels are stored as a list, unlike the other lookups, which are
            // passed as enumerables.
            DomainInitializationHelper.SetDoSysDesignWaterLevelList(BRIDGEWare.GetManager<DoSysDesignWaterLevelManager>().RetrieveAll());


            return true;
        }

        /// <summary>
        /// Handlers run synchronously on the calling thread, so a slow FeedbackChanged handler
        /// delays each step of session start.
        /// </summary>
        private static void OnFeedbackChanged(String sMessage)
        {
            BRIDGEWareFeedbackEventArgs e = new BRIDGEWareFeedbackEventArgs(sMessage);
            if (BRIDGEWare.FeedbackChanged != null)
                BRIDGEWare.FeedbackChanged(null, e);
        }

        /// <summary>
        /// Raised with a null sender, and nothing is sent when there are no subscribers; the
        /// refusing method still returns false.
        /// </summary>
        private static void OnNotificationRaised(String sMessage)
        {
            BRIDGEWareNotificationEventArgs e = new BRIDGEWareNotificationEventArgs(sMessage);
            if (BRIDGEWare.NotificationRaised != null)
                BRIDGEWare.NotificationRaised(null, e);
        }
    }
}
