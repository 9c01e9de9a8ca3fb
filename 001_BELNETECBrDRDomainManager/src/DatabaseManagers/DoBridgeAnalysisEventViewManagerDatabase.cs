/*
 * Reads bridge analysis event view records through one lazily created repository cache and turns
 * each payload into a DoBridgeAnalysisEventView with CreateDomainFromPayloadCache. Lookups by a
 * list of bridge ids split the list into batches of at most 20 ids. Each batch becomes one
 * OR-joined where clause passed to ReadAllWhere or GetCountWhere, so a batch costs one repository
 * call. Single-value lookups format one equality clause instead. A list-returning method gives
 * back null as soon as one payload fails to convert, never a partial list, and only RetrieveAll
 * runs PostRetrieve on the views it builds.
 */
using System;
using System.Collections.Generic;
using System.Text;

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
    internal class DoBridgeAnalysisEventViewManagerDatabase : DoBridgeAnalysisEventViewManager
    {
        // Private Class Variables
        // ---------------------------------
        private AbwVBridgeAnalysisEventsRepositoryCache m_RepoCache = null;
        /// <summary>
        /// Guards the lazy creation in GetRepositoryCache so that concurrent first calls still end
        /// up sharing a single repository instance.
        /// </summary>
        private object m_RepoCacheLock = new object();

        // Construction / Finalization
        // ---------------------------------
        public DoBridgeAnalysisEventViewManagerDatabase()
            : base()
        {
        }


        // Private  Methods
        // ---------------------------------
        private AbwVBridgeAnalysisEventsRepositoryCache GetRepositoryCache()
        {
            lock (m_RepoCacheLock)
            {
                if (m_RepoCache == null)
                {
                    // Built only on first use and handed the inherited OnRepositoryErrorAction as
                    // its error callback; the same instance then serves every later call on this
                    // manager.
                    m_RepoCache = new AbwVBridgeAnalysisEventsRepositoryCache(OnRepositoryErrorAction);
                }
                return m_RepoCache;
            }
        }


        // Public  Methods
        // ---------------------------------
       
        /// <summary>
        /// Retrieves all events for the given bridges
        /// </summary>
        public override IReadOnlyList<DoBridgeAnalysisEventView> RetrieveBy(IEnumerable<int> bridgeIdEnumerable)
        {
            //Setup
            List<int> bridgeIdList = new List<int>(bridgeIdEnumerable);
            // Collects the payloads of all batches, in batch order, before any conversion to
            // domain objects starts.
            List<AbwVBridgeAnalysisEventsPayloadCache> payloadCacheList = new List<AbwVBridgeAnalysisEventsPayloadCache>();
            AbwVBridgeAnalysisEventsRepositoryCache repo = GetRepositoryCache();

            //Retrieve all payloads to create domain objects for
            //We are grabbing all the data to optimize performance, the more queries we have to make the slower the process will be
            int iMaxClauses = 20;
            int iCount = bridgeIdList.Count;
            // The outer loop has no increment because the inner loop advances i through the batch.
            // With 45 ids the batches are [0,20), [20,40) and [40,45), giving three queries; an
            // empty id list runs no query and yields an empty list.
            for (int i = 0; i < iCount;)
            {
                // Caps the batch end at the list length, so the last batch may hold fewer than 20
                // ids.
                int iRangeMax = Math.Min(iCount, i + iMaxClauses);

                StringBuilder whereClauseBuilder = new StringBuilder();

                for (; i < iRangeMax; i++)
                {
                    int bridgeId = bridgeIdList[i];

                    string whereClauseString = GetWhereClause(bridgeId);

                    // Every id except the batch's last gets a trailing OR, so ids 7 and 9 give
                    // "(bridge_id = 7) OR (bridge_id = 9)".
                    if (i < iRangeMax - 1)
                    {
                        whereClauseBuilder.Append("(" + whereClauseString + ") OR ");
                    }
                    else
                    {
                        whereClauseBuilder.Append("(" + whereClauseString + ")");
                    }
                }

                // One repository read per batch of up to 20 ids; the rows found are appended to
                // the running list.
                IReadOnlyList<AbwVBridgeAnalysisEventsPayloadCache> payloadCacheRange = repo.ReadAllWhere(whereClauseBuilder.ToString());

                payloadCacheList.AddRange(payloadCacheRange);
            }

            List<DoBridgeAnalysisEventView> viewsList = new List<DoBridgeAnalysisEventView>();

            foreach (AbwVBridgeAnalysisEventsPayloadCache payloadCache in payloadCacheList)
            {
                DoBridgeAnalysisEventView doBridgeAnalysisEventView = CreateDomainFromPayloadCache(payloadCache);

                if (doBridgeAnalysisEventView == null)
                {
                    // Aborts the whole call on the first payload that cannot be converted,
                    // discarding the views already built.
                    return null;
                }

                viewsList.Add(doBridgeAnalysisEventView);
            }

            return viewsList.AsReadOnly();
        }

        /// <summary>
        /// Retrieves the analysis event view based on event id
        /// </summary>
        public override IReadOnlyList<DoBridgeAnalysisEventView> RetrieveBy(int iEventId)
        {
            AbwVBridgeAnalysisEventsRepositoryCache repo = GetRepositoryCache();

            // Filters on event_id alone, so the result is a list holding every row that shares
            // this event id.
            string strWhere = String.Format("event_id = {0}", iEventId);

            IReadOnlyList<AbwVBridgeAnalysisEventsPayloadCache> payloadCacheList = repo.ReadAllWhere(strWhere);

            List<DoBridgeAnalysisEventView> doBridgeAnalysisEventViews = new List<DoBridgeAnalysisEventView>();

            foreach (AbwVBridgeAnalysisEventsPayloadCache payloadCache in payloadCacheList)
            {
                DoBridgeAnalysisEventView doBridgeAnalysisEventView = CreateDomainFromPayloadCache(payloadCache);

                if (doBridgeAnalysisEventView == null)
                {
                    return null;
                }

                doBridgeAnalysisEventViews.Add(doBridgeAnalysisEventView);
            }

            return doBridgeAnalysisEventViews.AsReadOnly();
        }

        /// <summary>
        /// Determines if any bridges have rating results
        /// </summary>
        public override bool HasRatingResults()
        {
            AbwVBridgeAnalysisEventsRepositoryCache repo = GetRepositoryCache();

            // True when the repository holds at least one analysis event row, for any bridge.
            return (repo.GetCount() > 0);
        }

        /// <summary>
        /// Determines if any bridges in a list have rating results
        /// </summary>
        public override bool HasRatingResults(IEnumerable<int> bridgeIdEnumerable)
        {
            //Setup
            List<int> bridgeIdList = new List<int>(bridgeIdEnumerable);
            AbwVBridgeAnalysisEventsRepositoryCache repo = GetRepositoryCache();

            //Count how many bridges have rating results
            int iMaxClauses = 20;
            int iCount = bridgeIdList.Count;
            int iEvents = 0;
            // Same batching as RetrieveBy, but each batch adds its GetCountWhere total to iEvents
            // instead of reading rows; an empty id list skips the loop and returns false.
            for (int i = 0; i < iCount;)
            {
                int iRangeMax = Math.Min(iCount, i + iMaxClauses);

                StringBuilder whereClauseBuilder = new StringBuilder();

                for (; i < iRangeMax; i++)
                {
                    int bridgeId = bridgeIdList[i];

                    string whereClauseString = GetWhereClause(bridgeId);

                    if (i < iRangeMax - 1)
                    {
                        whereClauseBuilder.Append("(" + whereClauseString + ") OR ");
                    }
                    else
                    {
                        whereClauseBuilder.Append("(" + whereClauseString + ")");
                    }
                }

                iEvents += repo.GetCountWhere(whereClauseBuilder.ToString());
            }
            // Only whether the summed count is positive is reported, not which bridge had the
            // events.
            return (iEvents > 0);
        }

        /// <summary>
        /// Retrieves the max event id across all bridges
        /// </summary>
        public override int GetMaxEventId()
        {
            AbwVBridgeAnalysisEventsRepositoryCache repo = GetRepositoryCache();
            // Delegates straight to the repository with no filter applied.
            return repo.GetMaxEventId();
        }

        /// <summary>
        /// Retrieves the max event id based on analysis event type
        /// </summary>
        public override int GetMaxEventIdByAnalysisEventType(int iAnalysisEventType)
        {
            AbwVBridgeAnalysisEventsRepositoryCache repo = GetRepositoryCache();
            // Restricts the maximum to rows of the given analysis_event_type.
            string strWhere = String.Format("analysis_event_type = {0}", iAnalysisEventType);
            return repo.GetMaxEventIdWhere(strWhere);
        }

        /// <summary>
        /// Generates where clause for a bridge id
        /// </summary>
        private string GetWhereClause(int iBridgeId)
        {
            // Shared by both batching loops; the id is formatted as an integer directly into the
            // clause text.
            return String.Format("bridge_id = {0}", iBridgeId);
        }

        /// <summary>
        /// Retrieves all analysis event view records from the repository
        /// </summary>
        public override IReadOnlyList<DoBridgeAnalysisEventView> RetrieveAll()
        {
            IReadOnlyList<AbwVBridgeAnalysisEventsPayloadCache> payloadCaches = GetRepositoryCache().ReadAll();

            List<DoBridgeAnalysisEventView> doBridgeAnalaysisEventViews = new List<DoBridgeAnalysisEventView>();

            foreach (AbwVBridgeAnalysisEventsPayloadCache payloadCache in payloadCaches)
            {
                DoBridgeAnalysisEventView doBridgeAnalaysisEventView = CreateDomainFromPayloadCache(payloadCache);

                if (doBridgeAnalaysisEventView == null)
                {
                    return null;
                }

                // Unlike the two RetrieveBy overloads, each view is passed to PostRetrieve before
                // it is added.
                PostRetrieve(doBridgeAnalaysisEventView);

                doBridgeAnalaysisEventViews.Add(doBridgeAnalaysisEventView);
            }

            return doBridgeAnalaysisEventViews.AsReadOnly();
        }

    }
}
