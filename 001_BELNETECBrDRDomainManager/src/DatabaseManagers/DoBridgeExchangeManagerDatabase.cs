/*
 * Reads, saves and deletes bridge exchange records through one lazily created repository cache,
 * turning payloads into DoBridgeExchange objects with CreateDomainFromPayloadCache. Each public
 * method checks the matching EXCHANGE_BRIDGE privilege through SysSecurity before touching the
 * repository; a denial adds a message to SysError and returns null or false. Reads pass each built
 * object to PostRetrieve. Save is bracketed by PreSave and PostSave, and Delete by PreDelete and
 * PostDelete. A false Pre hook stops the operation, and the Post hook runs only after the
 * repository call reports success.
 */
using System;
using System.Collections.Generic;

using BELNETEC.BrDR.Delegates.InterProcess;
using BELNETEC.BrDR.Domain.Concrete;
using BELNETEC.BrDR.Domain.Bridge;
using BELNETEC.BrDR.Domain.LoadRating;
using BELNETEC.BrDR.Domain.Errors;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Bridge;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Xml;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Repository.Cache.Sp;
using BELNETEC.BrDR.Repository.Csv;
using BELNETEC.BrDR.Repository.Flat;
using BELNETEC.BrDR.Repository.Interfaces;
using BELNETEC.BrDR.Repository.Xml;
using BELNETEC.BrDR.Sys.Architecture;
using BELNETEC.BrDR.Sys.Customization;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Files;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Domain.Manager.Interfaces;
using BELNETEC.BrDR.Domain.Templates;
using BELNETEC.BrDR.Sys.Converters;
using BELNETEC.BrDR.Repository;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    internal class DoBridgeExchangeManagerDatabase : DoBridgeExchangeManager
    {
        // Private Class Variables
        // ---------------------------------
        private AbwBridgeExchangeRepositoryCache m_RepoCache = null;
        /// <summary>
        /// Guards the lazy creation in GetRepositoryCache so concurrent first calls share one
        /// repository instance.
        /// </summary>
        private object m_RepoCacheLock = new object();

        // Construction / Finalization
        // ---------------------------------
        public DoBridgeExchangeManagerDatabase()
            : base()
        {
        }


        // Private  Methods
        // ---------------------------------
        private AbwBridgeExchangeRepositoryCache GetRepositoryCache()
        {
            lock (m_RepoCacheLock)
            {
                if (m_RepoCache == null)
                {
                    // Built once, with the inherited OnRepositoryErrorAction as its error
                    // callback.
                    m_RepoCache = new AbwBridgeExchangeRepositoryCache(OnRepositoryErrorAction);
                }
                return m_RepoCache;
            }
        }

        // Public  Methods
        // ---------------------------------
     
        /// <summary>
        /// Retrieves all bridge exhange records for the given bridge
        /// </summary>
        public override IReadOnlyList<DoBridgeExchange> RetrieveByBridgeId(int iBridgeId)
        {
            if (!SysSecurity.CanRead(PrivilegeType.EXCHANGE_BRIDGE))
            {
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(PrivilegeType.EXCHANGE_BRIDGE) + " read privilege!");
                // A denied read returns null, the same value a failed conversion gives, while a
                // bridge with no exchanges yields an empty list.
                return null;
            }

            IReadOnlyList<AbwBridgeExchangePayloadCache> payloadCacheList = GetRepositoryCache().ReadAllWhere(String.Format("bridge_id = {0}", iBridgeId));

            List<DoBridgeExchange> doBridgeExchangeList = new List<DoBridgeExchange>();

            foreach (AbwBridgeExchangePayloadCache payloadCache in payloadCacheList)
            {
                DoBridgeExchange doBridgeExchange = CreateDomainFromPayloadCache(payloadCache);

                if (doBridgeExchange == null)
                {
                    // One payload that fails to convert discards the list built so far and returns
                    // null.
                    return null;
                }

                PostRetrieve(doBridgeExchange);

                doBridgeExchangeList.Add(doBridgeExchange);
            }

            return doBridgeExchangeList.AsReadOnly();
        }

        /// <summary>
        /// Retrieves the most recent exchange record for the given bridge id - On error returns null
        /// </summary>
        public override DoBridgeExchange RetrieveLatestExchangeRecord(int iBridgeId)
        {
            if (!SysSecurity.CanRead(PrivilegeType.EXCHANGE_BRIDGE))
            {
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(PrivilegeType.EXCHANGE_BRIDGE) + " read privilege!");
                return null;
            }
            
            AbwBridgeExchangeRepositoryCache repo = GetRepositoryCache();
            
            IReadOnlyList<AbwBridgeExchangePayloadCache> allPayloadCachesList = null;

            try
            {
                // Only rows flagged latest_exchange_ind = 'T' are read. Unlike the other reads
                // here, an exception from the repository is caught, logged as a message plus the
                // exception, and turned into null.
                allPayloadCachesList = repo.ReadAllWhere(String.Format("latest_exchange_ind = 'T' AND bridge_id = {0}", iBridgeId));
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving existing bridge exchange data!");
                SysError.Add(ex);
                return null;
            }

            //Have to loop over all results to get the highest Exhcange Timestamp
            AbwBridgeExchangePayloadCache selectedPayloadCache = null;
            // More than one flagged row can come back, so the one with the greatest
            // ExchangeTimestamp wins. The comparison is strict, so on a tie the row met first
            // stays: if the second and third rows share the highest timestamp, the second is
            // chosen.
            foreach (AbwBridgeExchangePayloadCache payloadCache in allPayloadCachesList)
            {
                if (selectedPayloadCache == null)
                {
                    // The first row seeds the selection and needs no comparison.
                    selectedPayloadCache = payloadCache;
                    continue;
                }

                //Look up current selected payload cache
                AbwBridgeExchangePayload selectedPayload = selectedPayloadCache.BridgeExchangePayloadRecord.Current;

                //Determine if new payload cache is later than current selected payload cache
                if (payloadCache.BridgeExchangePayloadRecord.Current.ExchangeTimestamp > selectedPayload.ExchangeTimestamp)
                {
                    selectedPayloadCache = payloadCache;
                }
            }

            // No flagged row for this bridge gives null, the same result as a denied privilege or
            // a failed read.
            if (selectedPayloadCache == null)
            {
                //No results found
                return null;
            }

            //Found a result
            DoBridgeExchange exchange = CreateDomainFromPayloadCache(selectedPayloadCache);

            if (exchange == null)
            {
                return null;
            }

            PostRetrieve(exchange);

            return exchange;
        }

        /// <summary>
        /// Retrieve by id
        /// </summary>
        public override DoBridgeExchange Retrieve(int iBridgeExchangeId)
        {
            if (!SysSecurity.CanRead(PrivilegeType.EXCHANGE_BRIDGE))
            {
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(PrivilegeType.EXCHANGE_BRIDGE) + " read privilege!");
                return null;
            }

            // After the privilege check, PreRetrieve is consulted; when it returns an object, that
            // object is returned and the repository is not read.
            DoBridgeExchange doBridgeExchange = (DoBridgeExchange)PreRetrieve(iBridgeExchangeId);
            if (doBridgeExchange != null)
            {
                return doBridgeExchange;
            }

            // Falls back to a direct read by exchange id; a null payload means nothing was found
            // and is returned as null.
            AbwBridgeExchangePayloadCache payloadCache = GetRepositoryCache().Read(iBridgeExchangeId);

            if (payloadCache == null)
            {
                return null;
            }

            DoBridgeExchange newDoBridgeExchange = CreateDomainFromPayloadCache(payloadCache);

            if (newDoBridgeExchange == null)
            {
                return null;
            }

            PostRetrieve(newDoBridgeExchange);

            return newDoBridgeExchange;
        }

        /// <summary>
        /// Returns every exchange record after the read privilege check, post-retrieving each one
        /// and returning null on the first failed conversion.
        /// </summary>
        public override IReadOnlyList<DoBridgeExchange> RetrieveAll()
        {
            if (!SysSecurity.CanRead(PrivilegeType.EXCHANGE_BRIDGE))
            {
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(PrivilegeType.EXCHANGE_BRIDGE) + " read privilege!");
                return null;
            }

            IReadOnlyList<AbwBridgeExchangePayloadCache> payloadCaches = GetRepositoryCache().ReadAll();

            List<DoBridgeExchange> doBridgeExchanges = new List<DoBridgeExchange>();

            foreach (AbwBridgeExchangePayloadCache payloadCache in payloadCaches)
            {
                DoBridgeExchange doBridgeExchange = CreateDomainFromPayloadCache(payloadCache);

                if (doBridgeExchange == null)
                {
                    return null;
                }

                PostRetrieve(doBridgeExchange);

                doBridgeExchanges.Add(doBridgeExchange);
            }

            return doBridgeExchanges.AsReadOnly();
        }












        /// <summary>
        /// Save
        /// </summary>
        public override bool Save(DoBridgeExchange doBridgeExchange)
        {
            // Stays false unless a repository create or update runs and succeeds.
            bool bResults = false;

            // Load Payload
            //   determining if payload object is on disk
            //   also if payload object is to be deleted, stop now!
            DoBridgeExchange _DoBridgeExchange = (DoBridgeExchange)doBridgeExchange;
            AbwBridgeExchangeRepositoryCache repo = GetRepositoryCache();
            // The payload cache is taken from the domain object itself, so what gets written is
            // whatever that object currently holds.
            AbwBridgeExchangePayloadCache payloadCache = (AbwBridgeExchangePayloadCache)_DoBridgeExchange.GetPayloadCache();
            AbwBridgeExchangePayloadRecord payloadRecord = payloadCache.BridgeExchangePayloadRecord;
            bool bCreatePayload = false;

            // NEW and RECALL payloads are created; every other status is treated as an existing
            // record and updated.
            if ((payloadRecord.Status == PayloadStatus.NEW)
                ||
                (payloadRecord.Status == PayloadStatus.RECALL))
            {
                bCreatePayload = true;
            }

            // PreSave
            // ------------
            if (!PreSave(doBridgeExchange, bCreatePayload))
            {
                // PreSave receives the create flag and can veto the save before any privilege
                // check or write happens.
                return false;
            }

            // The privilege required follows the create decision: create for new payloads, write
            // for updates.
            if (bCreatePayload)
            {
                // Create on Disk
                if (!SysSecurity.CanCreate(PrivilegeType.EXCHANGE_BRIDGE))
                {
                    SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(PrivilegeType.EXCHANGE_BRIDGE) + " create privilege for DoBridgeExchange");
                    return false;
                }
		
                bResults = repo.Create(payloadCache);
            }
            else
            {
                // Update on Disk
                if (!SysSecurity.CanWrite(PrivilegeType.EXCHANGE_BRIDGE))
                {
                    SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(PrivilegeType.EXCHANGE_BRIDGE) + " write privilege for DoBridgeExchange");
                    return false;
                }

                bResults = repo.Update(payloadCache);
            }

            // Add Success
            // -------------------
            if (bResults)
            {
                // PostSave receives the same create flag and runs only when the repository
                // reported success; a failed write returns false without it.
                PostSave(doBridgeExchange, bCreatePayload);
            }

            return bResults;
        }

        /// <summary>
        /// Delete an exchange
        /// </summary>
        public override bool Delete(int iBridgeExchangeId)
        {
            // Assert Privilege
            // ------------------
            if (!SysSecurity.CanDelete(PrivilegeType.EXCHANGE_BRIDGE))
            {
                // The delete privilege is checked before PreDelete, so a denied user never reaches
                // the hook.
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(PrivilegeType.EXCHANGE_BRIDGE) + " delete privilege for DoBridgeExchange");
                return false;
            }

            // PreDelete
            // -------------
            if (!PreDelete(iBridgeExchangeId))
            {
                // A false PreDelete stops the delete before the repository is touched.
                return false;
            }

            // Load and Remove Payload
            bool bSuccess = GetRepositoryCache().Delete(iBridgeExchangeId);

            // Remove Success
            // -------------------
            if (bSuccess)
            {
                // PostDelete runs only after the repository reports the row removed.
                PostDelete(iBridgeExchangeId);
            }

            return bSuccess;
        }
    }
}
