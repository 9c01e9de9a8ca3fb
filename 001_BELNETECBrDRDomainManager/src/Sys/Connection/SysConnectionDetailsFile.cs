/*
 * Describes saved database connection profiles and reads them from an XML file.
 * SysConnectionDetails holds the fields for every server kind side by side, and only those that
 * match ConnectionType apply. SysConnectionDetailsFile.Load deserializes the file at FilePath and,
 * on success, replaces its profile list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Sys.Connection
{
    public enum SysConnectionType
    {
        MSSQL,
        ORACLE,
        PostgreSQL,
    }

    public enum SysConnectionOracleSidServiceType
    {
        SID,
        ServiceName,
    }

    /// <summary>
    /// One named connection profile: the server kind and where to reach it.
    /// </summary>
    public class SysConnectionDetails
    {
        public string ProfileName { get; set; }
        public SysConnectionType ConnectionType { get; set; }
        public bool IsWindowsAuthentication { get; set; }
        public string SqlServerDatabase { get; set; }
        public string SqlServerHostAddress { get; set; }
        public bool OracleIsDsnTnsNames { get; set; }
        public string OracleDataSource { get; set; }
        public SysConnectionOracleSidServiceType OracleSidServiceType { get; set; }
        public string OracleHostAddress { get; set; }
        /// <summary>
        /// Defaults to 1521 when a profile leaves the element out, because XmlSerializer builds the
        /// object first and then sets only the elements that are present.
        /// </summary>
        public int OraclePortNumber { get; set; } = 1521;
        public string OracleSid { get; set; }
        public string OracleServiceName { get; set; }
        public bool OracleKeepAlive { get; set; }
        public int OracleKeepAliveTime { get; set; }
        public string PostgresDatabase { get; set; }
        public string PostgresHostAddress { get; set; }
        public int PostgresPortNumber { get; set; } = 5432;
    }

    /// <summary>
    /// The connection profiles file, an XML list of SysConnectionDetails (root ConnectionProfiles). It lies in the
    /// user's application data folder unless FilePath names another.
    /// </summary>
    [XmlRoot("ConnectionProfiles")]
    public class SysConnectionDetailsFile
    {
        /// <summary>
        /// Static and settable, so it can point to another file before Load. It is read again on
        /// each call, and the same path appears in the error message.
        /// </summary>
        public static string FilePath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BrDR", "ConnectionProfiles.xml");

        /// <summary>
        /// Each profile is a repeated Profile element directly under the root, with no wrapping
        /// list element.
        /// </summary>
        [XmlElement("Profile")]
        public List<SysConnectionDetails> ConnectionDetailsList { get; set; } = new List<SysConnectionDetails>();

        public bool Load()
        {
            try
            {
                // The serializer builds a whole new file object, and only its list is kept. On any
                // failure the current list stays as it was.
                using (var stream = File.OpenRead(FilePath))
                    ConnectionDetailsList = ((SysConnectionDetailsFile)new XmlSerializer(typeof(SysConnectionDetailsFile)).Deserialize(stream)).ConnectionDetailsList;
                return true;
            }
            catch (Exception e)
            {
                SysError.Add("Cannot load the connection profiles file " + FilePath, e);
                return false;
            }
        }
    }
}
