using BELNETEC.BrDR.Domain.Bridge;
using BELNETEC.BrDR.Domain.ImportExport;
using BELNETEC.BrDR.Domain.ImportExport.NonBridge;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Sys.Error;
using System;
using System.IO;

namespace BELNETEC.BrDR.Domain.Manager.BridgeImportExport
{
    /// <summary>
    /// Class that drives the high level bridge export.
    /// </summary>
    public class BridgeExportDriver
    {
        /// <summary>
        /// Protected so that derived drivers can use the same settings.
        /// </summary>
        protected ImportExportSettings m_ImportExportSettings;

        public BridgeExportDriver(ImportExportSettings importExportSettings)
        {
            m_ImportExportSettings = importExportSettings;
        }

        /// <summary>
        /// Performs a bridge export.
        /// </summary>
        /// <param name="doBridge">The DoBridge object corresponding to the bridge to export.</param>
        /// <param name="sFilePath">The file path to write the export file.</param>
        /// <returns>True for success, false for failure.</returns>
        public bool Export(DoBridge doBridge, string sFilePath)
        {
            try
            {
                // An existing file at the path is deleted before anything is built, so if a later
                // step fails, the old file is already gone and no new file is written.
                if (File.Exists(sFilePath))
                {
                    File.Delete(sFilePath);
                }

                // The bridge payload is taken from the DoBridge object. The cast throws if the
                // cache is of another type, and the catch below turns that into a false result.
                AbwBridgePayloadCache abwBridgePayloadCache = (AbwBridgePayloadCache)((IDoDataControlObject)doBridge).GetPayloadCache();
                NonBridgePayloadCache nonBridgePayloadCache = new NonBridgePayloadCache();
                NonBridgeExportHelper nonBridgeExportHelper = new NonBridgeExportHelper();

                // Related non-bridge data is gathered first; if that fails, no file is written.
                if (!nonBridgeExportHelper.Export(doBridge, nonBridgePayloadCache))
                {
                    return false;
                }

                BridgeImportExportCache bridgeImportExportCache = new BridgeImportExportCache();
                BridgeImportExportDriver bridgeExportDriver = new BridgeImportExportDriver(m_ImportExportSettings);

                IDoBridgeDataControl doBridgeDataControl = doBridge;

                bridgeImportExportCache.BridgeCache = abwBridgePayloadCache;
                bridgeImportExportCache.NonBridgeCache = nonBridgePayloadCache;
                bridgeImportExportCache.BridgeIdentifier = doBridgeDataControl.BridgeId;
                // Export type 0 marks a plain export with no exchange record; ExportExchangeBridge
                // uses 1 and also attaches the exchange cache.
                bridgeImportExportCache.ExportTypeId = 0;

                if (!bridgeExportDriver.Export(bridgeImportExportCache, sFilePath))
                {
                    return false;
                }
            }
            catch (Exception exception)
            {
                SysError.Add("Error exporting bridge!");
                SysError.Add(exception);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Performs a Repository version export of an exchange bridge.
        /// </summary>
        /// <param name="doBridge">The DoBridge object corresponding to the bridge to export.</param>
        /// <param name="sFilePath">The file path to write the export file.</param>
        /// <returns>True for success, false for failure.</returns>
        public bool ExportRepositoryExchangeBridge(DoBridge doBridge, string sFilePath)
        {
            AbwBridgeExchangePayloadCache abwBridgeExchangePayloadCache = new AbwBridgeExchangePayloadCache();
            BridgeExchangeAndProtectionHelper bridgeExchangeAndProtectionHelper = new BridgeExchangeAndProtectionHelper(m_ImportExportSettings);

            // The exchange record is saved in the database before the file is written. If the file
            // export then fails, the saved record remains.
            if (!bridgeExchangeAndProtectionHelper.ExportRepository(doBridge, abwBridgeExchangePayloadCache))
            {
                return false;
            }

            return ExportExchangeBridge(doBridge, abwBridgeExchangePayloadCache, sFilePath);
        }

        /// <summary>
        /// Performs an Agency version export of an exchange bridge.
        /// </summary>
        /// <param name="doBridge">The DoBridge object corresponding to the bridge to export.</param>
        /// <param name="sFilePath">The file path to write the export file.</param>
        /// <returns>True for success, false for failure.</returns>
        public bool ExportAgencyExchangeBridge(DoBridge doBridge, string sFilePath)
        {
            AbwBridgeExchangePayloadCache abwBridgeExchangePayloadCache = new AbwBridgeExchangePayloadCache();
            BridgeExchangeAndProtectionHelper bridgeExchangeAndProtectionHelper = new BridgeExchangeAndProtectionHelper(m_ImportExportSettings);

            // Fails without writing anything when the bridge has no earlier exchange record.
            if (!bridgeExchangeAndProtectionHelper.ExportAgency(doBridge, abwBridgeExchangePayloadCache))
            {
                return false;
            }

            return ExportExchangeBridge(doBridge, abwBridgeExchangePayloadCache, sFilePath);
        }

        /// <summary>
        /// Performs the actual export of information to the exchange file. 
        /// </summary>
        /// <param name="doBridge">The DoBridge object corresponding to the bridge to export.</param>
        /// <param name="abwBridgeExchangePayloadCache">The bridge exchange cache that contains the exchange record data.</param>
        /// <param name="sFilePath">The file path to write the export file.</param>
        /// <returns>True for success, false for failure.</returns>
        private bool ExportExchangeBridge(DoBridge doBridge, AbwBridgeExchangePayloadCache abwBridgeExchangePayloadCache, string sFilePath)
        {
            try
            {
                if (File.Exists(sFilePath))
                {
                    File.Delete(sFilePath);
                }

                AbwBridgePayloadCache abwBridgePayloadCache = (AbwBridgePayloadCache)((IDoDataControlObject)doBridge).GetPayloadCache();
                NonBridgePayloadCache nonBridgePayloadCache = new NonBridgePayloadCache();
                NonBridgeExportHelper nonBridgeExportHelper = new NonBridgeExportHelper();

                if (!nonBridgeExportHelper.Export(doBridge, nonBridgePayloadCache))
                {
                    return false;
                }

                BridgeImportExportCache bridgeImportExportCache = new BridgeImportExportCache();
                BridgeImportExportDriver bridgeExportDriver = new BridgeImportExportDriver(m_ImportExportSettings);

                IDoBridgeDataControl doBridgeDataControl = doBridge;

                bridgeImportExportCache.BridgeCache = abwBridgePayloadCache;
                bridgeImportExportCache.NonBridgeCache = nonBridgePayloadCache;
                bridgeImportExportCache.BridgeExchangePayloadCache = abwBridgeExchangePayloadCache;
                bridgeImportExportCache.BridgeIdentifier = doBridgeDataControl.BridgeId;
                bridgeImportExportCache.ExportTypeId = 1;

                if (!bridgeExportDriver.Export(bridgeImportExportCache, sFilePath))
                {
                    return false;
                }
            }
            catch (Exception exception)
            {
                SysError.Add("Error exporting bridge!");
                SysError.Add(exception);
                return false;
            }

            return true;
        }
    }
}
