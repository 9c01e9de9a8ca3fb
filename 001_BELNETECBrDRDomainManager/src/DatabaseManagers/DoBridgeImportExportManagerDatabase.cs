/*
 * Implements the database side of the import/export manager. The constructor opens one connection
 * and builds repositories over it. The Retrieve methods read existing rows, and the Import methods
 * write incoming data inside units of work. Import stages seven lists of system records and then
 * vehicle library entries, saving only after every create succeeds. While doing so it records, on
 * the batch object it was given, which database id each incoming vehicle id received. Caught
 * exceptions are logged through SysError and become a null or false result instead of being
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BELNETEC.BrDR.Facility.Core;
using BELNETEC.BrDR.Payload.Bridge;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Payload.Sys;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Repository.General;
using BELNETEC.BrDR.Repository.Sys;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Domain.Manager.BridgeImportExport;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    /// <summary>
    /// Every public method here overrides the base manager. The private ImportPayloads overloads
    /// and ImportVehiclePayloadCaches do the per-list work for Import.
    /// </summary>
    internal class DoBridgeImportExportManagerDatabase : DoBridgeImportExportManager
    {
        /// <summary>
        /// Shared by the eight non-cache repositories. Import and ImportLatestExchangeRecord open
        /// units of work from it, so all writes of one call are saved together by a single
        /// SaveChanges.
        /// </summary>
        private BrContext m_BrContext;
        private AbwParameterRepository m_AbwParameterRepository;
        private AbwSysAnalysisModuleRepository m_AbwSysAnalysisModuleRepository;
        private AbwSysAnalModuleComponentRepository m_AbwSysAnalModuleComponentRepository;
        private AbwSysAnalModuleFeatureRepository m_AbwSysAnalModuleFeatureRepository;
        private AbwSysSpecificationRepository m_AbwSysSpecificationRepository;
        private AbwSysSpecificationEditionRepository m_AbwSysSpecificationEditionRepository;
        private AbwSysAnalModSpecEditionRepository m_AbwSysAnalModSpecEditionRepository;
        private AbwSysAnalModuleMbrTypeRepository m_AbwSysAnalModuleMbrTypeRepository;
        /// <summary>
        /// The two cache repositories are built without the context, but their write methods are
        /// still handed units of work created from m_BrContext.
        /// </summary>
        private AbwLibVehicleRepositoryCache m_AbwLibVehicleRepositoryCache;
        private AbwBridgeExchangeRepositoryCache m_AbwBridgeExchangeRepositoryCache;

        public DoBridgeImportExportManagerDatabase() : base()
        {
            // One connection per manager instance. Every repository below reports errors through
            // the same OnRepositoryErrorAction callback, which is not declared in this class.
            var dbConnection = SysDatabase.GetConnection();
            m_BrContext = new BrContext(dbConnection);
            m_AbwParameterRepository = new AbwParameterRepository(m_BrContext, OnRepositoryErrorAction);
            m_AbwSysAnalysisModuleRepository = new AbwSysAnalysisModuleRepository(m_BrContext, OnRepositoryErrorAction);
            m_AbwSysAnalModuleComponentRepository = new AbwSysAnalModuleComponentRepository(m_BrContext, OnRepositoryErrorAction);
            m_AbwSysAnalModuleFeatureRepository = new AbwSysAnalModuleFeatureRepository(m_BrContext, OnRepositoryErrorAction);
            m_AbwSysSpecificationRepository = new AbwSysSpecificationRepository(m_BrContext, OnRepositoryErrorAction);
            m_AbwSysSpecificationEditionRepository = new AbwSysSpecificationEditionRepository(m_BrContext, OnRepositoryErrorAction);
            m_AbwSysAnalModSpecEditionRepository = new AbwSysAnalModSpecEditionRepository(m_BrContext, OnRepositoryErrorAction);
            m_AbwSysAnalModuleMbrTypeRepository = new AbwSysAnalModuleMbrTypeRepository(m_BrContext, OnRepositoryErrorAction);
            m_AbwLibVehicleRepositoryCache = new AbwLibVehicleRepositoryCache(OnRepositoryErrorAction);
            m_AbwBridgeExchangeRepositoryCache = new AbwBridgeExchangeRepositoryCache(OnRepositoryErrorAction);
        }

        /// <summary>
        /// Reads parameter rows whose parmvalue is in the given list. It builds IN clauses of at
        /// most 100 quoted values and appends each batch's results in input order. For example, 250
        /// values give three queries of 100, 100 and 50 values. An empty list runs no query and
        /// returns an empty list. A caught failure logs and returns null, and any rows already read
        /// are dropped.
        /// </summary>
        public override IReadOnlyList<AbwParameterPayload> RetrieveAllParameterPayloadsByParmvalue(IEnumerable<string> parmValueList)
        {
            // The input is copied before the try block, so an exception raised here, such as
            // List's constructor rejecting a null sequence, propagates instead of being logged.
            var stringList = new List<string>(parmValueList);
            List<AbwParameterPayload> returnPayloadList = new List<AbwParameterPayload>();
            try
            {
                var SqlServerParameterLimit = 100;
                var sublistIndex = 0;
                while (sublistIndex < stringList.Count)
                {
                    List<string> subList = new List<string>();
                    // count only differs from the limit on the last batch. With 250 values and
                    // sublistIndex 200, Math.Min(100, 50) gives 50.
                    var count = Math.Min(SqlServerParameterLimit, stringList.Count - sublistIndex);
                    subList.AddRange(stringList.GetRange(sublistIndex, count));
                    StringBuilder sb = new StringBuilder();
                    // The clause opens with a quote, each separator closes one value and opens the
                    // next, and the final "')" closes the last value. So the values a and b give
                    // parmvalue IN ('a', 'b').
                    sb.Append("parmvalue IN ('");
                    for (int i = 0; i < subList.Count; i++)
                    {
                        // Single quotes inside a value are doubled, the SQL escape for a quote
                        // inside a string literal, so it's becomes 'it''s'. A null element appends
                        // nothing and ends up as an empty quoted value.
                        sb.Append(subList[i] == null ? subList[i] : subList[i].Replace("'", "''"));
                        if (i < subList.Count - 1)
                        {
                            sb.Append("', '");
                        }
                    }
                    sb.Append("')");
                    var readPayloads = m_AbwParameterRepository.ReadAllWhere(sb.ToString());
                    returnPayloadList.AddRange(readPayloads);
                    // Advancing by the full limit rather than by count is enough, because only the
                    // last batch can be shorter and it ends the loop.
                    sublistIndex += SqlServerParameterLimit;
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error importing non-bridge data!");
                SysError.Add("Error retrieving existing non-bridge data!");
                SysError.Add(ex);
                return null;
            }
            return returnPayloadList.AsReadOnly();
        }
        /// <summary>
        /// Reads the whole analysis module table. As with every ReadAll wrapper below, a caught
        /// exception is logged and yields null, so callers must check for null before using the
        /// list.
        /// </summary>
        public override IReadOnlyList<AbwSysAnalysisModulePayload> RetrieveAllSysAnalysisModulePayloads()
        {
            IReadOnlyList<AbwSysAnalysisModulePayload> payloadList = null;
            try
            {
                payloadList = m_AbwSysAnalysisModuleRepository.ReadAll();
            }
            catch (Exception ex)
            {
                SysError.Add("Error importing non-bridge data!");
                SysError.Add("Error retrieving existing non-bridge data!");
                SysError.Add(ex);
                return null;
            }
            return payloadList;
        }
        /// <summary>
        /// Whole-table read of module components; null after a logged failure.
        /// </summary>
        public override IReadOnlyList<AbwSysAnalModuleComponentPayload> RetrieveAllSysAnalModuleComponentPayloads()
        {
            IReadOnlyList<AbwSysAnalModuleComponentPayload> payloadList = null;
            try
            {
                payloadList = m_AbwSysAnalModuleComponentRepository.ReadAll();
            }
            catch (Exception ex)
            {
                SysError.Add("Error importing non-bridge data!");
                SysError.Add("Error retrieving existing non-bridge data!");
                SysError.Add(ex);
                return null;
            }
            return payloadList;
        }
        /// <summary>
        /// Whole-table read of module features; null after a logged failure.
        /// </summary>
        public override IReadOnlyList<AbwSysAnalModuleFeaturePayload> RetrieveAllSysAnalModuleFeaturePayloads()
        {
            IReadOnlyList<AbwSysAnalModuleFeaturePayload> payloadList = null;
            try
            {
                payloadList = m_AbwSysAnalModuleFeatureRepository.ReadAll();
            }
            catch (Exception ex)
            {
                SysError.Add("Error importing non-bridge data!");
                SysError.Add("Error retrieving existing non-bridge data!");
                SysError.Add(ex);
                return null;
            }
            return payloadList;
        }
        /// <summary>
        /// Whole-table read of specifications; null after a logged failure.
        /// </summary>
        public override IReadOnlyList<AbwSysSpecificationPayload> RetrieveAllSysSpecificationPayloads()
        {
            IReadOnlyList<AbwSysSpecificationPayload> payloadList = null;
            try
            {
                payloadList = m_AbwSysSpecificationRepository.ReadAll();
            }
            catch (Exception ex)
            {
                SysError.Add("Error importing non-bridge data!");
                SysError.Add("Error retrieving existing non-bridge data!");
                SysError.Add(ex);
                return null;
            }
            return payloadList;
        }
        /// <summary>
        /// Whole-table read of specification editions; null after a logged failure.
        /// </summary>
        public override IReadOnlyList<AbwSysSpecificationEditionPayload> RetrieveAllSysSpecificationEditionPayloads()
        {
            IReadOnlyList<AbwSysSpecificationEditionPayload> payloadList = null;
            try
            {
                payloadList = m_AbwSysSpecificationEditionRepository.ReadAll();
            }
            catch (Exception ex)
            {
                SysError.Add("Error importing non-bridge data!");
                SysError.Add("Error retrieving existing non-bridge data!");
                SysError.Add(ex);
                return null;
            }
            return payloadList;
        }
        /// <summary>
        /// Whole-table read of the module-to-specification-edition rows; null after a logged
        /// failure.
        /// </summary>
        public override IReadOnlyList<AbwSysAnalModSpecEditionPayload> RetrieveAllSysAnalModSpecEditionPayloads()
        {
            IReadOnlyList<AbwSysAnalModSpecEditionPayload> payloadList = null;
            try
            {
                payloadList = m_AbwSysAnalModSpecEditionRepository.ReadAll();
            }
            catch (Exception ex)
            {
                SysError.Add("Error importing non-bridge data!");
                SysError.Add("Error retrieving existing non-bridge data!");
                SysError.Add(ex);
                return null;
            }
            return payloadList;
        }
        /// <summary>
        /// Whole-table read of module member types; null after a logged failure.
        /// </summary>
        public override IReadOnlyList<AbwSysAnalModuleMbrTypePayload> RetrieveAllSysAnalModuleMbrTypePayloads()
        {
            IReadOnlyList<AbwSysAnalModuleMbrTypePayload> payloadList = null;
            try
            {
                payloadList = m_AbwSysAnalModuleMbrTypeRepository.ReadAll();
            }
            catch (Exception ex)
            {
                SysError.Add("Error importing non-bridge data!");
                SysError.Add("Error retrieving existing non-bridge data!");
                SysError.Add(ex);
                return null;
            }
            return payloadList;
        }

        /// <summary>
        /// Reads the given bridge's rows flagged latest_exchange_ind = 'T' and returns the one with
        /// the greatest ExchangeTimestamp. It returns null both when no row matches and when the
        /// read fails; only the failure is logged.
        /// </summary>
        public override AbwBridgeExchangePayloadCache RetrieveLatestExchangeRecord(int iBridgeId)
        {
            IReadOnlyList<AbwBridgeExchangePayloadCache> payloadList = null;
            try
            {
                var whereClauseWithExchangeTimestamp = String.Format("latest_exchange_ind = 'T' AND bridge_id = {0}", iBridgeId);
                payloadList = m_AbwBridgeExchangeRepositoryCache.ReadAllWhere(whereClauseWithExchangeTimestamp);
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving existing bridge exchange data!");
                SysError.Add(ex);
                return null;
            }
            // Take the first one that has the latest exchange timestamp
            AbwBridgeExchangePayloadCache abwBridgeExchangePayloadCache = null;
            // A linear scan for the maximum. The comparison is strict, so among rows with equal
            // timestamps the first one returned by the read is kept. For example, timestamps t1,
            // t3, t3 keep the second row.
            foreach (var payloadCache in payloadList)
            {
                if (abwBridgeExchangePayloadCache == null)
                {
                    abwBridgeExchangePayloadCache = payloadCache;
                    continue;
                }
                var currentExchangePayload = abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current;
                if (payloadCache.BridgeExchangePayloadRecord.Current.ExchangeTimestamp > currentExchangePayload.ExchangeTimestamp)
                {
                    abwBridgeExchangePayloadCache = payloadCache;
                    continue;
                }
            }
            return abwBridgeExchangePayloadCache;
        }

        /// <summary>
        /// Writes the whole batch in one unit of work, in a fixed order: the seven system lists
        /// first, then the vehicles. The vehicle step fills the id mapping on the same batch
        /// object. Any create returning false exits the using block early and skips SaveChanges. An
        /// exception is logged and also gives false.
        /// </summary>
        public override bool Import(NonBridgeImportPayloadCache nonBridgeImportPayloadCache)
        {
            try
            {
                using (var brUnitOfWork = m_BrContext.CreateUnitOfWork())
                {
                    // Each ImportPayloads call picks its overload by the list's element type. When
                    // an overload returns false it has already logged its own message, so nothing
                    // more is logged here.
                    if (!ImportPayloads(brUnitOfWork, nonBridgeImportPayloadCache.SysAnalysisModulePayloadList))
                    {
                        return false;
                    }
                    if (!ImportPayloads(brUnitOfWork, nonBridgeImportPayloadCache.SysAnalModuleComponentPayloadList))
                    {
                        return false;
                    }
                    if (!ImportPayloads(brUnitOfWork, nonBridgeImportPayloadCache.SysAnalModuleFeaturePayloadList))
                    {
                        return false;
                    }
                    if (!ImportPayloads(brUnitOfWork, nonBridgeImportPayloadCache.SysSpecificationPayloadList))
                    {
                        return false;
                    }
                    if (!ImportPayloads(brUnitOfWork, nonBridgeImportPayloadCache.SysSpecificationEditionPayloadList))
                    {
                        return false;
                    }
                    if (!ImportPayloads(brUnitOfWork, nonBridgeImportPayloadCache.SysAnalModSpecEditionPayloadList))
                    {
                        return false;
                    }
                    if (!ImportPayloads(brUnitOfWork, nonBridgeImportPayloadCache.SysAnalModuleMbrTypePayloadList))
                    {
                        return false;
                    }
                    // The batch itself is passed along so that each successful vehicle create can
                    // record its incoming-to-stored id pair on it.
                    if (!ImportVehiclePayloadCaches(brUnitOfWork, nonBridgeImportPayloadCache.LibVehiclePayloadCacheList, nonBridgeImportPayloadCache))
                    {
                        return false;
                    }
                    // Reached only after every list was staged without a failed create. An
                    // exception thrown while saving lands in the catch below and returns false.
                    brUnitOfWork.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error importing non-bridge data!");
                SysError.Add(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Replaces one bridge's latest exchange record. The indicator reset for that bridge and
        /// the Create run in the same unit of work and are saved together.
        /// </summary>
        public override bool ImportLatestExchangeRecord(AbwBridgeExchangePayloadCache abwBridgeExchangePayloadCache)
        {

            try
            {
                var bridgeId = abwBridgeExchangePayloadCache.BridgeExchangePayloadRecord.Current.BridgeId;
                // A zero or negative bridge id returns false without logging and without opening a
                // unit of work.
                if (bridgeId <= 0)
                {
                    return false;
                }
                using (var brUnitOfWork = m_BrContext.CreateUnitOfWork())
                {
                    // Critical to reset previous records!
                    if (!m_AbwBridgeExchangeRepositoryCache.ResetLatestExchangeIndForBridge(brUnitOfWork, bridgeId))
                    {
                        return false;
                    }
                    // Runs only after the reset reported success. If Create fails, the reset stays
                    // staged but SaveChanges is skipped.
                    if (!m_AbwBridgeExchangeRepositoryCache.Create(brUnitOfWork, abwBridgeExchangePayloadCache))
                    {
                        return false;
                    }
                    brUnitOfWork.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error importing bridge exchange data!");
                SysError.Add(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A null payload returns -1 without querying. Otherwise the repository's result is passed
        /// through unchanged.
        /// </summary>
        public override int FindLibVehicle(AbwLibVehiclePayloadCache payloadCache)
        {
            if (payloadCache == null)
            {
                return -1;
            }
            return m_AbwLibVehicleRepositoryCache.FindLibVehicle(payloadCache);
        }

        /// <summary>
        /// All seven ImportPayloads overloads share one shape: create each payload in list order
        /// within the caller's unit of work, and stop at the first failure after logging one
        /// message. An empty list returns true.
        /// </summary>
        private bool ImportPayloads(IBrUnitOfWork brUnitOfWork, List<AbwSysAnalysisModulePayload> newSysAnalysisModulePayloadList)
        {
            foreach (var payload in newSysAnalysisModulePayloadList)
            {
                if (!m_AbwSysAnalysisModuleRepository.Create(brUnitOfWork, payload))
                {
                    SysError.Add("Error importing non-bridge data!");
                    return false;
                }
            }
            return true;
        }
        private bool ImportPayloads(IBrUnitOfWork brUnitOfWork, List<AbwSysAnalModuleComponentPayload> newSysAnalModuleComponentPayloadList)
        {
            foreach (var payload in newSysAnalModuleComponentPayloadList)
            {
                if (!m_AbwSysAnalModuleComponentRepository.Create(brUnitOfWork, payload))
                {
                    SysError.Add("Error importing non-bridge data!");
                    return false;
                }
            }
            return true;
        }
        private bool ImportPayloads(IBrUnitOfWork brUnitOfWork, List<AbwSysAnalModuleFeaturePayload> newSysAnalModuleFeaturePayloadList)
        {
            foreach (var payload in newSysAnalModuleFeaturePayloadList)
            {
                if (!m_AbwSysAnalModuleFeatureRepository.Create(brUnitOfWork, payload))
                {
                    SysError.Add("Error importing non-bridge data!");
                    return false;
                }
            }
            return true;
        }
        private bool ImportPayloads(IBrUnitOfWork brUnitOfWork, List<AbwSysSpecificationPayload> newSysSpecificationPayloadList)
        {
            foreach (var payload in newSysSpecificationPayloadList)
            {
                if (!m_AbwSysSpecificationRepository.Create(brUnitOfWork, payload))
                {
                    SysError.Add("Error importing non-bridge data!");
                    return false;
                }
            }
            return true;
        }
        private bool ImportPayloads(IBrUnitOfWork brUnitOfWork, List<AbwSysSpecificationEditionPayload> newSysSpecificationEditionPayloadList)
        {
            foreach (var payload in newSysSpecificationEditionPayloadList)
            {
                if (!m_AbwSysSpecificationEditionRepository.Create(brUnitOfWork, payload))
                {
                    SysError.Add("Error importing non-bridge data!");
                    return false;
                }
            }
            return true;
        }
        private bool ImportPayloads(IBrUnitOfWork brUnitOfWork, List<AbwSysAnalModSpecEditionPayload> newSysAnalModSpecEditionPayloadList)
        {
            foreach (var payload in newSysAnalModSpecEditionPayloadList)
            {
                if (!m_AbwSysAnalModSpecEditionRepository.Create(brUnitOfWork, payload))
                {
                    SysError.Add("Error importing non-bridge data!");
                    return false;
                }
            }
            return true;
        }
        private bool ImportPayloads(IBrUnitOfWork brUnitOfWork, List<AbwSysAnalModuleMbrTypePayload> newSysAnalModuleMbrTypePayloadList)
        {
            foreach (var payload in newSysAnalModuleMbrTypePayloadList)
            {
                if (!m_AbwSysAnalModuleMbrTypeRepository.Create(brUnitOfWork, payload))
                {
                    SysError.Add("Error importing non-bridge data!");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages each vehicle as a built-in library entry and renames it first when its name is
        /// already taken. For each successful create it records the incoming id against the id held
        /// after Create. It stops at the first failed create.
        /// </summary>
        private bool ImportVehiclePayloadCaches(IBrUnitOfWork brUnitOfWork, List<AbwLibVehiclePayloadCache> newLibVehiclePayloadCacheList, NonBridgeImportPayloadCache nonBridgeImportPayloadCache)
        {
            foreach (var payloadCache in newLibVehiclePayloadCacheList)
            {
                var payload = payloadCache.LibVehiclePayloadRecord.Current;
                // Every imported vehicle is forced to the built-in library type with PrivateInd
                // and OwnerId cleared, whatever values arrived with it.
                payload.LibraryType = (int)LibraryTypeEnum.BuiltIn;
                payload.PrivateInd = null;
                payload.OwnerId = null;
                // A name reported unique is created as is. Otherwise the code after this block
                // replaces the name before creating.
                if (m_AbwLibVehicleRepositoryCache.IsUniqueName(brUnitOfWork, payload.Name))
                {
                    var externalLibVehicleId1 = payloadCache.VehicleId;
                    // The incoming id is kept aside and VehicleId is zeroed before Create. The
                    // value VehicleId holds after a successful Create is recorded as the internal
                    // id.
                    payloadCache.VehicleId = 0;
                    if (m_AbwLibVehicleRepositoryCache.Create(brUnitOfWork, payloadCache))
                    {
                        var internalLibVehicleId = payloadCache.VehicleId;
                        // A mapping is added only when Create succeeds. A failed create adds no
                        // mapping, logs an error and returns false.
                        nonBridgeImportPayloadCache.AddVehicleMapping(externalLibVehicleId1, internalLibVehicleId);
                    }
                    else
                    {
                        SysError.Add("Error importing non-bridge data!");
                        return false;
                    }
                    continue;
                }
                var payload2 = payloadCache.LibVehiclePayloadRecord.Current;
                var curName = payload2.Name;
                // Asks the repository for a unique variant of the taken name. A blank answer falls
                // back to a unique variant of "Unknown vehicle".
                var uniqueName = m_AbwLibVehicleRepositoryCache.FindUniqueName(brUnitOfWork, curName);
                if (!String.IsNullOrWhiteSpace(uniqueName))
                {
                    payload2.Name = uniqueName;
                }
                else
                {
                    var name = m_AbwLibVehicleRepositoryCache.FindUniqueName(brUnitOfWork, "Unknown vehicle");
                    payload2.Name = name;
                }
                // Same id handling as the unique-name branch: keep the incoming id, zero
                // VehicleId, create, then map the incoming id to the value read back.
                var externalLibVehicleId2 = payloadCache.VehicleId;
                payloadCache.VehicleId = 0;
                if (m_AbwLibVehicleRepositoryCache.Create(brUnitOfWork, payloadCache))
                {
                    var internalLibVehicleId = payloadCache.VehicleId;
                    nonBridgeImportPayloadCache.AddVehicleMapping(externalLibVehicleId2, internalLibVehicleId);
                }
                else
                {
                    SysError.Add("Error importing non-bridge data!");
                    return false;
                }
                continue;
            }
            // A failed vehicle create logs an error and returns false before this point.
            return true;
        }
    }
}
