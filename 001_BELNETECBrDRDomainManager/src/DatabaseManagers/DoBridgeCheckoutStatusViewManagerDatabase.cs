/*
 * Reads bridge checkout status view records through one lazily created repository cache, filtering
 * by bridge id or by bridge id together with struct def id. Each payload becomes a
 * DoBridgeCheckoutStatusView through CreateDomainFromPayloadCache and is then passed to
 * PostRetrieve. Any failed conversion makes the call return null instead of a partial result, and
 * the filtered reads also return null when the repository result is null.
 */
using System.Collections.Generic;

using BELNETEC.BrDR.Delegates.InterProcess;
using BELNETEC.BrDR.Domain.Concrete;
using BELNETEC.BrDR.Domain.Bridge;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Domain.LoadRating;
using BELNETEC.BrDR.Domain.Errors;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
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
using BELNETEC.BrDR.Repository.Cache.Views;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    internal class DoBridgeCheckoutStatusViewManagerDatabase : DoBridgeCheckoutStatusViewManager
    {
        // Private Class Variables
        // ---------------------------------
        private AbwVBridgeCheckoutStatusRepositoryCache m_RepoCache = null;
        /// <summary>
        /// Guards the lazy creation in GetRepositoryCache so concurrent first calls share one
        /// repository instance.
        /// </summary>
        private object m_RepoCacheLock = new object();

        // Construction / Finalization
        // ---------------------------------
        public DoBridgeCheckoutStatusViewManagerDatabase()
            : base()
        {
        }


        // Private  Methods
        // ---------------------------------
        private AbwVBridgeCheckoutStatusRepositoryCache GetRepositoryCache()
        {
            lock (m_RepoCacheLock)
            {
                if (m_RepoCache == null)
                {
                    // Built once, with the inherited OnRepositoryErrorAction as its error
                    // callback, and reused afterwards.
                    m_RepoCache = new AbwVBridgeCheckoutStatusRepositoryCache(OnRepositoryErrorAction);
                }
                return m_RepoCache;
            }
        }

        // Public  Methods
        // ---------------------------------
              
        /// <summary>
        /// Retrieves the checkout records based on bridgeid
        /// </summary>
        public override IReadOnlyList<DoBridgeCheckoutStatusView> Retrieve(int iBridgeId)
        {
            string whereClause = string.Format("bridge_id = {0}", iBridgeId);

            IReadOnlyList<AbwVBridgeCheckoutStatusPayloadCache> payloadCacheList = GetRepositoryCache().ReadAllWhere(whereClause);

            // A null read is passed on as null, whereas a read with no rows yields an empty
            // read-only list.
            if (payloadCacheList == null)
            {
                return null;
            }

            List<DoBridgeCheckoutStatusView> doBridgeCheckoutStatusViewList = new List<DoBridgeCheckoutStatusView>();

            foreach (AbwVBridgeCheckoutStatusPayloadCache payloadCache in payloadCacheList)
            {
                DoBridgeCheckoutStatusView doBridgeCheckoutStatusView = CreateDomainFromPayloadCache(payloadCache);

                if (doBridgeCheckoutStatusView == null)
                {
                    // One payload that fails to convert discards the views already built and makes
                    // the whole call return null.
                    return null;
                }

                // Runs the base class post-retrieve step on each view before it is collected.
                PostRetrieve(doBridgeCheckoutStatusView);

                doBridgeCheckoutStatusViewList.Add(doBridgeCheckoutStatusView);
            }

            return doBridgeCheckoutStatusViewList.AsReadOnly();
        }

        /// <summary>
        /// Retrieves the checkout record based on bridge id and struct def id
        /// </summary>
        public override DoBridgeCheckoutStatusView Retrieve(int iBridgeId, int iStructDefId)
        {
            // Both conditions must hold, so only rows for this structure definition of this bridge
            // are returned.
            string whereClause = string.Format("bridge_id = {0} and struct_def_id = {1}", iBridgeId, iStructDefId);

            IReadOnlyList<AbwVBridgeCheckoutStatusPayloadCache> doBridgeCheckoutStatusPayloadList = GetRepositoryCache().ReadAllWhere(whereClause);

            if (doBridgeCheckoutStatusPayloadList == null)
            {
                return null;
            }

            // No matching row also gives null, so a caller sees the same result for a missing
            // record and for a failed read.
            if (doBridgeCheckoutStatusPayloadList.Count == 0)
            {
                //Strutural def doesnt exist
                return null;
            }

            // Only the first row is used; any further rows matching both ids are ignored.
            AbwVBridgeCheckoutStatusPayloadCache cache = doBridgeCheckoutStatusPayloadList[0];

            DoBridgeCheckoutStatusView doBridgeCheckoutStatusView = CreateDomainFromPayloadCache(cache);

            if (doBridgeCheckoutStatusView == null)
            {
                return null;
            }

            // Post-retrieve runs only once a view was successfully built.
            PostRetrieve(doBridgeCheckoutStatusView);

            return doBridgeCheckoutStatusView;
        }

        /// <summary>
        /// Retrieves all bridge checkout status view records from the repository
        /// </summary>
        public override IReadOnlyList<DoBridgeCheckoutStatusView> RetrieveAll()
        {
            // Reads every row with no where clause.
            IReadOnlyList<AbwVBridgeCheckoutStatusPayloadCache> payloadCaches = GetRepositoryCache().ReadAll();

            List<DoBridgeCheckoutStatusView> doBridgeCheckoutStatusViews = new List<DoBridgeCheckoutStatusView>();

            // Same conversion loop as Retrieve(int): null on the first failed conversion,
            // PostRetrieve on each success.
            foreach (AbwVBridgeCheckoutStatusPayloadCache payloadCache in payloadCaches)
            {
                DoBridgeCheckoutStatusView doBridgeCheckoutStatusView = CreateDomainFromPayloadCache(payloadCache);

                if (doBridgeCheckoutStatusView == null)
                {
                    return null;
                }

                PostRetrieve(doBridgeCheckoutStatusView);

                doBridgeCheckoutStatusViews.Add(doBridgeCheckoutStatusView);
            }

            return doBridgeCheckoutStatusViews.AsReadOnly();
        }

    }
}
