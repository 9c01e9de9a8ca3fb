using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Domain.BridgeResults;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.BridgeResults;
using BELNETEC.BrDR.Repository.Cache;
using System.Collections.Generic;
using BELNETEC.BrDR.Payload.Cache;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    /// <summary>
    /// Database-backed manager for deck panel analysis events. Read, save and delete are each
    /// wrapped in the base class Pre and Post hooks.
    /// </summary>
    internal class DoDeckPanelAnalysisEventManagerDatabase : Manager.BaseManagers.DoDeckPanelAnalysisEventManager
    {
        private AbwDeckPanelAnalysisEventsRepositoryCache m_RepoCache;
        /// <summary>
        /// Serialises the first-use creation of m_RepoCache across threads.
        /// </summary>
        private object m_RepoCacheLock = new object();

        /// <remarks>
        /// Note: When querying for individual domain objects it is important that all querying goes through
        /// the domain managers. This insures that the object being queried has had all its preSave and postSave
        /// logic taken care of. The preSave and postSave logic insure that special persitence logic handling of the
        /// more complex objects are handled correctly which mostly insures that the dependent objects are loaded.
        /// Also note that for lists of objects we never use domain logic. This conforms to the pattern of we always get
        /// lists back to dbTables or lowest possible level, and higher level list objects are done in the 
        /// specialized domain objects, not the table managers level.
        /// </remarks>
        public override DoDeckPanelAnalysisEvent Retrieve(int iDeckPanelAnalysisEventId)
        {
            // A non-null result from PreRetrieve short-circuits the lookup. Neither the repository
            // nor PostRetrieve is touched.
            DoDeckPanelAnalysisEvent doDeckPanelAnalysisEvent = (DoDeckPanelAnalysisEvent)PreRetrieve(iDeckPanelAnalysisEventId);
            if (doDeckPanelAnalysisEvent != null)
                return doDeckPanelAnalysisEvent;
            //----------------------------------------            
            AbwDeckPanelAnalysisEventsPayloadCache abwDeckPanelAnalysisEventsPayloadCache = GetRepositoryCache().Read(iDeckPanelAnalysisEventId);
            // Null from the cache means the id was not found, and that is passed through as null.
            if (abwDeckPanelAnalysisEventsPayloadCache == null)
                return null;
            //----------------------------------------
            doDeckPanelAnalysisEvent = CreateDomainFromPayloadCache(abwDeckPanelAnalysisEventsPayloadCache);           
            if (doDeckPanelAnalysisEvent == null)
                return null;
            //----------------------------------------
            PostRetrieve(doDeckPanelAnalysisEvent);
            //----------------------------------------
            return doDeckPanelAnalysisEvent;
        }

        /// RetrieveAll returns a ReadOnlyList, which is the desired approach for all Returned lists to the Application.        
        protected override IReadOnlyList<DoDeckPanelAnalysisEvent> RetrieveAll()
        {
            // Each payload is turned into a domain object and then goes through PostRetrieve
            // before it is added to the list.
            IReadOnlyList<AbwDeckPanelAnalysisEventsPayloadCache> lstAbwDeckPanelAnalysisEventsPayloadCache = GetRepositoryCache().ReadAll();
            List<DoDeckPanelAnalysisEvent> lstDoDeckPanelAnalysisEvents = new List<DoDeckPanelAnalysisEvent>();
            foreach (AbwDeckPanelAnalysisEventsPayloadCache abwDeckPanelAnalysisEventsPayloadCache in lstAbwDeckPanelAnalysisEventsPayloadCache)
            {
                DoDeckPanelAnalysisEvent doDeckPanelAnalysisEvent = CreateDomainFromPayloadCache(abwDeckPanelAnalysisEventsPayloadCache);
                if (doDeckPanelAnalysisEvent == null)
                    return null;
                //----------------------------------------
                PostRetrieve(doDeckPanelAnalysisEvent);
                //----------------------------------------
                lstDoDeckPanelAnalysisEvents.Add(doDeckPanelAnalysisEvent);
            }
            // The list is wrapped read-only so callers cannot add to or remove from it.
            return lstDoDeckPanelAnalysisEvents.AsReadOnly();
        }


        /// <remarks>
        /// Note: When saving domain objects it is important that all saving goes through
        /// the domain managers. This insures that the object being saved has had all its preSave and postSave
        /// logic taken care of. The preSave and postSave logic insure that special persitence logic handling of the
        /// more complex objects are handled correctly which mostly insures that the dependent objects are also saved.
        /// </remarks>
        public override bool Save(DoDeckPanelAnalysisEvent doDeckPanelAnalysisEvent)
        {
            bool save = false;
            // The domain object is reached through its data-control interface to get at the
            // payload cache it holds.
            IDoDeckPanelAnalysisEventDataControl ctrl = doDeckPanelAnalysisEvent;

            AbwDeckPanelAnalysisEventsRepositoryCache repoCache = GetRepositoryCache();
            IDoDataControlObject dataCtrlObj = ctrl;
            AbwDeckPanelAnalysisEventsPayloadCache abwDeckPanelAnalysisEventsPayloadCache = (AbwDeckPanelAnalysisEventsPayloadCache)dataCtrlObj.GetPayloadCache();
            AbwDeckPanelAnalysisEventsPayloadRecord payloadRec = abwDeckPanelAnalysisEventsPayloadCache.DeckPanelAnalysisEventsPayloadRecord;

            bool bCreateRecord = false;            
            // The payload status chooses between Create and Update. DEFAULT and DIRTY take the
            // Create path, and every other status takes Update.
            PayloadStatus ps = ((IPayloadRecord)payloadRec).Status;
            if (ps == PayloadStatus.DEFAULT || ps == PayloadStatus.DIRTY)
                bCreateRecord = true;

            //----------------------------------------
            //- PreSave, so that the PreSave logic can make decision about saving my base data and about saving assoc data
            if (!PreSave(doDeckPanelAnalysisEvent, bCreateRecord))
                return false;
            //----------------------------------------

            if (bCreateRecord)
                save = repoCache.Create(abwDeckPanelAnalysisEventsPayloadCache);
            else
                save = repoCache.Update(abwDeckPanelAnalysisEventsPayloadCache);

            //----------------------------------------
            if (save)
                PostSave(doDeckPanelAnalysisEvent, bCreateRecord);
            //----------------------------------------
            return save;
        }

        /// <remarks>
        /// Note: When deleting domain objects it is important that all deleting goes through
        /// the domain managers, not the table managers.
        /// </remarks>
        public override bool Delete(int iDeckPanelAnalysisEventId)
        {
            // PreDelete can veto the delete. A false result leaves the record in place and returns
            // false.
            if (!PreDelete(iDeckPanelAnalysisEventId))
                return false;
            //----------------------------------------
            bool delete = GetRepositoryCache().Delete(iDeckPanelAnalysisEventId);
            //----------------------------------------
            if (delete)
                PostDelete(iDeckPanelAnalysisEventId);
            //----------------------------------------
            return delete;
        }

        private AbwDeckPanelAnalysisEventsRepositoryCache GetRepositoryCache()
        {
            // The lock ensures that one repository cache instance is shared by all callers.
            lock (m_RepoCacheLock)
            {
                if (m_RepoCache == null)
                    m_RepoCache = new AbwDeckPanelAnalysisEventsRepositoryCache(OnRepositoryErrorAction);
                return m_RepoCache;
            }
        }


    }
}
