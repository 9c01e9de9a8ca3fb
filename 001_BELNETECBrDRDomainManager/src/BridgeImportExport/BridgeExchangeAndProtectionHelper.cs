/*
 * Builds and stores exchange records for a bridge. Each public method fills the Current record of
 * an exchange payload cache with a bridge id, numeric exchange-type and action codes, repository
 * and agency names, database GUIDs and versions, a timestamp and a comment. It then passes the
 * cache to the import/export manager's ImportLatestExchangeRecord and returns that call's result.
 * Exports and imports fill the local database into the repository or agency slot, depending on
 * direction, and take the other side's values from earlier records or import headers.
 * BridgeExportDriver calls the export methods on a fresh cache and writes the file only after they
 * succeed.
 */
using BELNETEC.BrDR.Domain.Bridge;
using BELNETEC.BrDR.Domain.ImportExport;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload.Bridge;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;
using System;

namespace BELNETEC.BrDR.Domain.Manager.BridgeImportExport
{
    /// <summary>
    /// Class that provides helper methods for bridge exchange and protection.
    /// </summary>
    public class BridgeExchangeAndProtectionHelper
    {
        /// <summary>
        /// Settings given to the constructor. They supply ExchangeComments to both export methods
        /// and to both import methods. ExportRepository also takes CheckOutEventId from them.
        /// </summary>
        private ImportExportSettings m_ImportExportSettings;

        /// <summary>
        /// Manager fetched once per helper instance. Every method in this class stores its record
        /// through it, and ExportAgency also reads the previous latest record from it.
        /// </summary>
        private DoBridgeImportExportManager m_DoBridgeImportExportManager;

        #region Constructor

        /// <summary>
        /// Keeps the settings and resolves the manager up front, so every later call on this
        /// instance uses that same manager.
        /// </summary>
        public BridgeExchangeAndProtectionHelper(ImportExportSettings importExportSettings)
        {
            m_ImportExportSettings = importExportSettings;
            m_DoBridgeImportExportManager = BRIDGEWare.GetManager<DoBridgeImportExportManager>();
        }

        #endregion

        #region Exchange Methods

        /// <summary>
        /// Performs a Repository version export of an exchange data record.
        /// </summary>
        /// <param name="doBridge">The DoBridge object corresponding to the bridge.</param>
        /// <param name="abwBridgeExchangePayloadCache">The exchange record data cache.</param>
        /// <returns>True for success, false for failure.</returns>
        public bool ExportRepository(DoBridge doBridge, AbwBridgeExchangePayloadCache abwBridgeExchangePayloadCache)
        {
            // BridgeId is read through this interface view of the bridge and used twice below, as
            // both BridgeId and RepositoryBridgeId.
            IDoBridgeDataControl doBridgeDataControl = doBridge;

            // Writes the record describing the local database as the repository side. The local
            // agency name fills both name fields, and the local database GUID and required version
            // fill the repository slots. The caller owns the cache and gets it back filled;
            // ExportRepositoryExchangeBridge then places this same cache into the export file.
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.BridgeId = doBridgeDataControl.BridgeId;
            // Exchange type 38602 with action 38701. ExportAgency uses 38601 with the same action,
            // and ImportAgency uses 38602 with action 38702.
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.BridgeExchangeType = 38602;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.ActionType = 38701;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.RepositoryName = SysSecurity.AgencyName;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.AgencyName = SysSecurity.AgencyName;
            // Local time is converted to UTC before storing, so this and the other locally stamped
            // records hold UTC times.
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.ExchangeTimestamp = DateTime.Now.ToUniversalTime();
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.RepositoryDbGuid = SysDatabaseSecurity.DatabaseGuid;
            // No agency database is known yet at this point, so the agency GUID is left null while
            // the agency version is still set to the local required version.
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.AgencyDbGuid = null;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.RepositoryDbVersion = SystemDefines.ABW_DB_REQD_FULL_VERSION;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.AgencyDbVersion = SystemDefines.ABW_DB_REQD_FULL_VERSION;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.LatestExchangeInd = true;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.RepositoryBridgeId = doBridgeDataControl.BridgeId;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.CommentText = m_ImportExportSettings.ExchangeComments;
            // This is the only method in the class that copies the check-out event id from
            // settings; every other method stores null here.
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.CheckInOutEventId = m_ImportExportSettings.CheckOutEventId;

            // The method's result is this call's result. A false return makes
            // ExportRepositoryExchangeBridge skip writing the file.
            if (!m_DoBridgeImportExportManager.ImportLatestExchangeRecord(abwBridgeExchangePayloadCache))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Performs an Agency version export of an exchange data record.
        /// </summary>
        /// <param name="doBridge">The DoBridge object corresponding to the bridge.</param>
        /// <param name="abwBridgeExchangePayloadCache">The exchange record data cache.</param>
        /// <returns>True for success, false for failure.</returns>
        public bool ExportAgency(DoBridge doBridge, AbwBridgeExchangePayloadCache abwBridgeExchangePayloadCache)
        {
            IDoBridgeDataControl doBridgeDataControl = doBridge;
            AbwBridgeExchangePayload abwBridgeExchangePayload = abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current;

            // Agency export depends on the latest exchange record already stored for this bridge,
            // because the repository-side values must be carried over from it.
            AbwBridgeExchangePayloadCache abwBridgeExchangePayloadCachePrevious = m_DoBridgeImportExportManager.RetrieveLatestExchangeRecord(doBridgeDataControl.BridgeId);

            // With no previous record there is nothing to carry over. The error is logged and
            // false is returned before the passed cache is touched, so the caller's cache stays as
            // it was.
            if (abwBridgeExchangePayloadCachePrevious == null)
            {
                SysError.Add(string.Format("No exchange record found for BID {0}!  Unable to export bridge.", doBridgeDataControl.BridgeId));
                return false;
            }

            AbwBridgeExchangePayload abwBridgeExchangePayloadPrevious = abwBridgeExchangePayloadCachePrevious.BridgeExchangePayloadRecord.Current;

            // Repository name, timestamp, repository GUID and version, and repository bridge id
            // all come from the previous record. Only the agency name, GUID and version come from
            // the local system. The timestamp is therefore the earlier exchange time, not the
            // current time.
            abwBridgeExchangePayload.BridgeId = doBridgeDataControl.BridgeId;
            abwBridgeExchangePayload.BridgeExchangeType = 38601;
            abwBridgeExchangePayload.ActionType = 38701;
            abwBridgeExchangePayload.RepositoryName = abwBridgeExchangePayloadPrevious.RepositoryName;
            abwBridgeExchangePayload.AgencyName = SysSecurity.AgencyName;
            abwBridgeExchangePayload.ExchangeTimestamp = abwBridgeExchangePayloadPrevious.ExchangeTimestamp;
            abwBridgeExchangePayload.RepositoryDbGuid = abwBridgeExchangePayloadPrevious.RepositoryDbGuid;
            abwBridgeExchangePayload.AgencyDbGuid = SysDatabaseSecurity.DatabaseGuid;
            abwBridgeExchangePayload.RepositoryDbVersion = abwBridgeExchangePayloadPrevious.RepositoryDbVersion;
            abwBridgeExchangePayload.AgencyDbVersion = SystemDefines.ABW_DB_REQD_FULL_VERSION;
            abwBridgeExchangePayload.LatestExchangeInd = true;
            // RepositoryBridgeId is taken from the previous record rather than the local BridgeId,
            // so the two ids can differ on the agency side.
            abwBridgeExchangePayload.RepositoryBridgeId = abwBridgeExchangePayloadPrevious.RepositoryBridgeId;
            abwBridgeExchangePayload.CommentText = m_ImportExportSettings.ExchangeComments;
            abwBridgeExchangePayload.CheckInOutEventId = null;

            // The filled cache belongs to the caller; ExportAgencyExchangeBridge writes it to the
            // file only when this call returns true.
            if (!m_DoBridgeImportExportManager.ImportLatestExchangeRecord(abwBridgeExchangePayloadCache))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Imports a latest exchange record from a repository version exchange import. 
        /// </summary>
        /// <param name="doBridgeExchangeLatest">The bridge exchange record from the import database.</param>
        /// <param name="bridgeImportExportHeaderExchangeHelper">The helper class.</param>
        /// <returns>True for success, false for failure.</returns>
        public bool ImportRepository(DoBridgeExchange doBridgeExchangeLatest, BridgeImportExportHeaderExchangeHelper bridgeImportExportHeaderExchangeHelper)
        {
            // Builds a new record for a file received from an agency. The local database fills the
            // repository slots, and the agency name, GUID and version come from the import header
            // helper.
            AbwBridgeExchangePayloadCache abwBridgeExchangePayloadCache = new AbwBridgeExchangePayloadCache();

            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.BridgeId = doBridgeExchangeLatest.BridgeId;
            // Codes 38601 and 38702, the same pair CancelRepository stores.
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.BridgeExchangeType = 38601;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.ActionType = 38702;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.RepositoryName = SysSecurity.AgencyName;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.AgencyName = bridgeImportExportHeaderExchangeHelper.AgencyName;
            // The timestamp is read from the imported exchange record through GetValue rather than
            // taken from the clock, so it keeps the time the exchange was made.
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.ExchangeTimestamp = doBridgeExchangeLatest.ExchangeTimestamp.GetValue();
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.RepositoryDbGuid = SysDatabaseSecurity.DatabaseGuid;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.AgencyDbGuid = bridgeImportExportHeaderExchangeHelper.AgencyDatabaseGUID;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.RepositoryDbVersion = SystemDefines.ABW_DB_REQD_FULL_VERSION;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.AgencyDbVersion = bridgeImportExportHeaderExchangeHelper.AgencyDatabaseVersion;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.LatestExchangeInd = true;
            // The imported record's BridgeId fills both BridgeId and RepositoryBridgeId.
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.RepositoryBridgeId = doBridgeExchangeLatest.BridgeId;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.CommentText = m_ImportExportSettings.ExchangeComments;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.CheckInOutEventId = null;

            if (!m_DoBridgeImportExportManager.ImportLatestExchangeRecord(abwBridgeExchangePayloadCache))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Imports a latest exchange record from an agency version exchange import. 
        /// </summary>
        /// <param name="abwBridgePayloadCache">The bridge data cache from the import database.</param>
        /// <param name="bridgeImportExportHeaderExchangeHelper">The helper class.</param>
        /// <returns>True for success, false for failure.</returns>
        public bool ImportAgency(AbwBridgePayloadCache abwBridgePayloadCache, BridgeImportExportHeaderExchangeHelper bridgeImportExportHeaderExchangeHelper)
        {
            // Builds a new record for a file received from the repository, mirroring
            // ImportRepository. The local database fills the agency slots, and the repository
            // name, GUID, version, bridge id and timestamp come from the import header helper.
            AbwBridgeExchangePayloadCache abwBridgeExchangePayloadCache = new AbwBridgeExchangePayloadCache();

            // BridgeId comes from the imported bridge data, while RepositoryBridgeId comes from
            // the header helper, so the two ids are kept separately.
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.BridgeId = abwBridgePayloadCache.BridgeId;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.BridgeExchangeType = 38602;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.ActionType = 38702;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.RepositoryName = bridgeImportExportHeaderExchangeHelper.RepositoryName;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.AgencyName = SysSecurity.AgencyName;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.ExchangeTimestamp = bridgeImportExportHeaderExchangeHelper.ExchangeTimestamp;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.RepositoryDbGuid = bridgeImportExportHeaderExchangeHelper.RepositoryDatabaseGUID;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.AgencyDbGuid = SysDatabaseSecurity.DatabaseGuid;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.RepositoryDbVersion = bridgeImportExportHeaderExchangeHelper.RepositoryDatabaseVersion;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.AgencyDbVersion = SystemDefines.ABW_DB_REQD_FULL_VERSION;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.LatestExchangeInd = true;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.RepositoryBridgeId = bridgeImportExportHeaderExchangeHelper.RepositoryBridgeID;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.CommentText = m_ImportExportSettings.ExchangeComments;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.CheckInOutEventId = null;

            if (!m_DoBridgeImportExportManager.ImportLatestExchangeRecord(abwBridgeExchangePayloadCache))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Performs a cancel check out from the repository.
        /// </summary>
        /// <param name="iBridgeId">The bridge ID to cancel check out.</param>
        /// <returns>True for success, false for failure.</returns>
        public bool CancelRepository(int iBridgeId)
        {
            // Writes a local-only record for the given id, shaped like ExportRepository but with
            // the codes ImportRepository uses, the current UTC time and no agency GUID.
            AbwBridgeExchangePayloadCache abwBridgeExchangePayloadCache = new AbwBridgeExchangePayloadCache();

            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.BridgeId = iBridgeId;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.BridgeExchangeType = 38601;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.ActionType = 38702;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.RepositoryName = SysSecurity.AgencyName;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.AgencyName = SysSecurity.AgencyName;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.ExchangeTimestamp = DateTime.Now.ToUniversalTime();
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.RepositoryDbGuid = SysDatabaseSecurity.DatabaseGuid;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.AgencyDbGuid = null;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.RepositoryDbVersion = SystemDefines.ABW_DB_REQD_FULL_VERSION;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.AgencyDbVersion = SystemDefines.ABW_DB_REQD_FULL_VERSION;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.LatestExchangeInd = true;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.RepositoryBridgeId = iBridgeId;
            // An empty comment is stored here; the exchange comments in settings are not used by
            // this method.
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.CommentText = string.Empty;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.CheckInOutEventId = null;

            if (!m_DoBridgeImportExportManager.ImportLatestExchangeRecord(abwBridgeExchangePayloadCache))
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Protect Methods

        /// <summary>
        /// Performs a Protect Bridge.
        /// </summary>
        /// <param name="iBridgeId">The bridge ID to Protect.</param>
        /// <returns>True for success, false for failure.</returns>
        public bool ProtectBridge(int iBridgeId)
        {
            // Protect and unprotect records are fully local. The local name fills both name
            // fields, the local GUID fills the repository slot only, and the local required
            // version fills both version slots.
            AbwBridgeExchangePayloadCache abwBridgeExchangePayloadCache = new AbwBridgeExchangePayloadCache();

            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.BridgeId = iBridgeId;
            // Exchange type 38604 is shared by ProtectBridge and UnprotectBridge. The action code,
            // 38704 here and 38705 there, and the fixed comment text are what tell the two records
            // apart.
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.BridgeExchangeType = 38604;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.ActionType = 38704;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.RepositoryName = SysSecurity.AgencyName;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.AgencyName = SysSecurity.AgencyName;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.ExchangeTimestamp = DateTime.Now.ToUniversalTime();
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.RepositoryDbGuid = SysDatabaseSecurity.DatabaseGuid;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.AgencyDbGuid = null;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.RepositoryDbVersion = SystemDefines.ABW_DB_REQD_FULL_VERSION;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.AgencyDbVersion = SystemDefines.ABW_DB_REQD_FULL_VERSION;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.LatestExchangeInd = true;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.RepositoryBridgeId = iBridgeId;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.CommentText = "Bridge Protected.";
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.CheckInOutEventId = null;

            // The method's result is this call's result. No error is logged here on failure.
            if (!m_DoBridgeImportExportManager.ImportLatestExchangeRecord(abwBridgeExchangePayloadCache))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Performs an Unprotect Bridge.
        /// </summary>
        /// <param name="iBridgeId">The bridge ID to Unprotect.</param>
        /// <returns>True for success, false for failure.</returns>
        public bool UnprotectBridge(int iBridgeId)
        {
            // Identical to ProtectBridge except for the action code and the comment text, so any
            // change to the shared fields must be made in both methods.
            AbwBridgeExchangePayloadCache abwBridgeExchangePayloadCache = new AbwBridgeExchangePayloadCache();

            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.BridgeId = iBridgeId;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.BridgeExchangeType = 38604;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.ActionType = 38705;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.RepositoryName = SysSecurity.AgencyName;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.AgencyName = SysSecurity.AgencyName;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.ExchangeTimestamp = DateTime.Now.ToUniversalTime();
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.RepositoryDbGuid = SysDatabaseSecurity.DatabaseGuid;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.AgencyDbGuid = null;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.RepositoryDbVersion = SystemDefines.ABW_DB_REQD_FULL_VERSION;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.AgencyDbVersion = SystemDefines.ABW_DB_REQD_FULL_VERSION;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.LatestExchangeInd = true;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.RepositoryBridgeId = iBridgeId;
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.CommentText = "Bridge Unprotected.";
            abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.CheckInOutEventId = null;

            // The method's result is this call's result. As in the other methods,
            // LatestExchangeInd is set to true before this call.
            if (!m_DoBridgeImportExportManager.ImportLatestExchangeRecord(abwBridgeExchangePayloadCache))
            {
                return false;
            }

            return true;
        }
        #endregion
    }
}
