using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using BELNETEC.BrDR.Domain.ImportExport.NonBridge;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.ImportExport
{
    /// <summary>
    /// What an export or import records beside the bridge: the check-out event and the comments of an exchange.
    /// </summary>
    public class ImportExportSettings
    {
        public int CheckOutEventId { get; set; }
        public string ExchangeComments { get; set; }
    }

    /// <summary>
    /// The content of a bridge file: the bridge's payload cache, the rows it refers to outside the bridge, and for an
    /// exchange (export type 1) the exchange row.
    /// </summary>
    public class BridgeImportExportCache
    {
        public AbwBridgePayloadCache BridgeCache { get; set; }
        public NonBridgePayloadCache NonBridgeCache { get; set; }
        public AbwBridgeExchangePayloadCache BridgeExchangePayloadCache { get; set; }
        public int BridgeIdentifier { get; set; }
        public int ExportTypeId { get; set; }
    }

    /// <summary>
    /// Writes and reads bridge files: an XML document whose root carries the database version, export type, bridge id and
    /// time of the export, with the exchange row, the bridge cache and the non-bridge cache as sections.
    /// </summary>
    public class BridgeImportExportDriver
    {
        internal const string RootName = "BridgeDesignRatingBridgeExport";
        internal const string ExchangeName = "BridgeExchange";

        public BridgeImportExportDriver(ImportExportSettings importExportSettings)
        {
        }

        public bool Export(BridgeImportExportCache bridgeImportExportCache, string sFilePath)
        {
            try
            {
                var root = new XElement(RootName,
                    new XAttribute("Version", SystemDefines.ABW_DB_REQD_FULL_VERSION),
                    new XAttribute("ExportType", bridgeImportExportCache.ExportTypeId),
                    new XAttribute("BridgeIdentifier", bridgeImportExportCache.BridgeIdentifier),
                    new XAttribute("Timestamp", DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture)));
                if (bridgeImportExportCache.BridgeExchangePayloadCache != null)
                    root.Add(Section(ExchangeName, bridgeImportExportCache.BridgeExchangePayloadCache));
                root.Add(Section("BridgeCache", bridgeImportExportCache.BridgeCache), Section("NonBridgeCache", bridgeImportExportCache.NonBridgeCache));
                root.Save(sFilePath);
                return true;
            }
            catch (Exception exception)
            {
                SysError.Add("Error writing the bridge file " + sFilePath, exception);
                return false;
            }
        }

        /// <summary>
        /// Null when the file cannot be read.
        /// </summary>
        public BridgeImportExportCache Import(string sFilePath)
        {
            try
            {
                var root = XElement.Load(sFilePath);
                var cache = new BridgeImportExportCache
                {
                    ExportTypeId = (int)root.Attribute("ExportType"),
                    BridgeIdentifier = (int)root.Attribute("BridgeIdentifier"),
                    BridgeCache = new AbwBridgePayloadCache(),
                    NonBridgeCache = new NonBridgePayloadCache(),
                };
                cache.BridgeCache.ImportXml(root.Element("BridgeCache"));
                cache.NonBridgeCache.ImportXml(root.Element("NonBridgeCache"));
                if (root.Element(ExchangeName) != null)
                {
                    cache.BridgeExchangePayloadCache = new AbwBridgeExchangePayloadCache();
                    cache.BridgeExchangePayloadCache.ImportXml(root.Element(ExchangeName));
                }
                return cache;
            }
            catch (Exception exception)
            {
                SysError.Add("Error reading the bridge file " + sFilePath, exception);
                return null;
            }
        }

        private static XElement Section(string sName, Payload.PayloadCacheBase payloadCache)
        {
            var element = new XElement(sName);
            payloadCache.ExportXml(element);
            return element;
        }
    }

    /// <summary>
    /// The root of a bridge file, read without its sections.
    /// </summary>
    public class BridgeImportExportHeaderHelper
    {
        private string Version { get; set; }

        public int ExportType { get; private set; }

        /// <summary>
        /// The file is of a newer database version than this library's.
        /// </summary>
        public bool HasVersionError => new Version(Version) > new Version(SystemDefines.ABW_DB_REQD_FULL_VERSION);

        /// <summary>
        /// The file is of an older database version, and is converted before it is read.
        /// </summary>
        public bool HasVersionWarning => new Version(Version) < new Version(SystemDefines.ABW_DB_REQD_FULL_VERSION);

        public bool IsExchangeBridge => HeaderExchangeHelper != null;

        public BridgeImportExportHeaderExchangeHelper HeaderExchangeHelper { get; private set; }

        /// <summary>
        /// False, with a SysError, for a file that is not a bridge file.
        /// </summary>
        public bool Load(string sFilePath)
        {
            try
            {
                var root = XElement.Load(sFilePath);
                if (root.Name != BridgeImportExportDriver.RootName || root.Attribute("Version") == null)
                {
                    SysError.Add("The file " + sFilePath + " is not a bridge file.");
                    return false;
                }
                Version = (string)root.Attribute("Version");
                ExportType = (int)root.Attribute("ExportType");
                var exchange = root.Element(BridgeImportExportDriver.ExchangeName);
                if (exchange != null)
                {
                    var exchangeCache = new AbwBridgeExchangePayloadCache();
                    exchangeCache.ImportXml(exchange);
                    HeaderExchangeHelper = new BridgeImportExportHeaderExchangeHelper(exchangeCache.BridgeExchangePayloadRecord.Current);
                }
                return true;
            }
            catch (Exception exception)
            {
                SysError.Add("Error reading the bridge file " + sFilePath, exception);
                return false;
            }
        }
    }

    /// <summary>
    /// The exchange row of an exchange bridge file: where the bridge came from and went to.
    /// </summary>
    public class BridgeImportExportHeaderExchangeHelper
    {
        public BridgeImportExportHeaderExchangeHelper(Payload.Bridge.AbwBridgeExchangePayload exchange)
        {
            RepositoryName = exchange.RepositoryName;
            RepositoryDatabaseVersion = exchange.RepositoryDbVersion;
            RepositoryDatabaseGUID = exchange.RepositoryDbGuid;
            RepositoryBridgeID = exchange.RepositoryBridgeId ?? 0;
            ExchangeTimestamp = exchange.ExchangeTimestamp ?? DateTime.MinValue;
            AgencyName = exchange.AgencyName;
            AgencyDatabaseGUID = exchange.AgencyDbGuid;
            AgencyDatabaseVersion = exchange.AgencyDbVersion;
        }

        public string RepositoryName { get; }
        public string RepositoryDatabaseVersion { get; }
        public string RepositoryDatabaseGUID { get; }
        public int RepositoryBridgeID { get; }
        public DateTime ExchangeTimestamp { get; }
        public string AgencyName { get; }
        public string AgencyDatabaseGUID { get; }
        public string AgencyDatabaseVersion { get; }
    }
}
