/*
 * Loads, saves and deletes event domain objects through a lazily created event repository cache,
 * and gives newly created analysis events their analysis settings components. Every read path
 * converts repository payloads with CreateDomainFromPayloadCache and runs PostRetrieve on each
 * result. A read returns null if any conversion fails. Save and Delete place the repository call
 * between the base class Pre and Post hooks, and call the Post hook only when the repository
 * reports success. PostCreate joins the module list and the module feature list from other
 * managers so that it adds one component for each distinct analysis settings component.
 */
using BELNETEC.BrDR.Domain.Event;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Domain.Manager.Interfaces;
using BELNETEC.BrDR.Domain.Sys;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Event;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Sys.Error;
using System.Collections.Generic;
using System.Text;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    internal class DoEventManagerDatabase : DoEventManager
    {
        #region Fields

        /// <summary>
        /// Created on first use by GetRepositoryCache and shared by all later calls on this
        /// instance.
        /// </summary>
        private AbwEventRepositoryCache m_RepoCache;
        private readonly object m_RepoCacheLock = new object();

        #endregion

        #region Public Methods

        public override IReadOnlyList<DoEvent> RetrieveById(IEnumerable<int> eventIdEnumerable)
        {
            // The ids are copied once, so the input is enumerated a single time and can then be
            // indexed by batch position.
            List<int> eventIdList = new List<int>(eventIdEnumerable);
            AbwEventRepositoryCache repoCache = GetRepositoryCache();
            List<AbwEventPayloadCache> payloadCacheList = new List<AbwEventPayloadCache>();

            // Ids go into IN clauses of at most 100 each. For example, 250 ids give three reads of
            // 100, 100 and 50 ids. An empty input issues no read and returns an empty list.
            int batchSize = 100;
            int count = eventIdList.Count;
            for (int i = 0; i < count;)
            {
                List<int> batchList = new List<int>();
                // max is the size of this batch: the full batch size, or whatever remains after
                // position i.
                int max = System.Math.Min(batchSize, eventIdList.Count - i);
                for (int j = i; j < max + i; j++)
                {
                    int eventId = eventIdList[j];
                    batchList.Add(eventId);
                }

                StringBuilder sb = new StringBuilder();
                // Builds a clause such as "event_id IN (4, 9, 12)", with commas between ids and
                // none after the last.
                sb.Append("event_id IN (");
                for (int index = 0; index < batchList.Count; index++)
                {
                    int eventId = batchList[index];
                    sb.Append(eventId);
                    if (index < batchList.Count - 1)
                        sb.Append(", ");
                }
                sb.Append(")");

                IReadOnlyList<AbwEventPayloadCache> eventPayloadCacheList = repoCache.ReadAllWhere(sb.ToString());
                payloadCacheList.AddRange(eventPayloadCacheList);
                // i moves forward a whole batch at a time; on the last batch it can pass count,
                // which simply ends the loop.
                i += batchSize;
            }

            // Like the other retrieve methods, this path runs PostRetrieve and drops out on a null
            // domain object.
            List<DoEvent> doEventList = new List<DoEvent>();
            foreach (AbwEventPayloadCache payloadCache in payloadCacheList)
            {
                DoEvent doEvent = CreateDomainFromPayloadCache(payloadCache);
                if (doEvent == null)
                    return null;
                PostRetrieve(doEvent);

                doEventList.Add(doEvent);
            }

            return doEventList.AsReadOnly();
        }

        public override bool UserExists(int iUserId)
        {
            // A user counts as existing if any event was entered by them or on their behalf.
            string sWhere = $"entered_by = {iUserId} OR on_behalf_of_user = {iUserId}";
            bool bExists = UserExistsWhere(sWhere);
            return bExists;
        }
        #endregion

        #region Internal/Protected Methods

        /// <summary>
        /// Add any child component list objects after the base PostCreate has succeeded
        /// </summary>
        protected override bool PostCreate(DoObjectBase doObjectBase)
        {
            bool bPostCreateBaseSuccessful = base.PostCreate(doObjectBase);
            if (!bPostCreateBaseSuccessful)
                return false;

            // Only analysis events receive components; any other event passes unchanged with true.
            if (!(doObjectBase is DoAnalysisEvent))
                return true;

            DoAnalysisEvent                     doAnalysisEvent     = (DoAnalysisEvent)doObjectBase;
            DoAnalysisEventComponentList        componentList       = doAnalysisEvent.AnalysisEventComponentList;
            IReadOnlyList<DoSysAnalysisModule>  analysisModuleList  = BRIDGEWare.GetManager<DoSysAnalysisModuleManager>().RetrieveAll();

            // Module GUIDs are lowercased so that lookups with a feature's GUID ignore case; when
            // two modules share a GUID, the first one in the list is kept.
            Dictionary<string, DoSysAnalysisModule> analysisModuleDictionary = new Dictionary<string, DoSysAnalysisModule>();
            foreach (DoSysAnalysisModule analysisModule in analysisModuleList)
            {
                string moduleGuid = ((IDoSysAnalysisModuleDataControl)analysisModule).ModuleGuid.ToLower();
                if (!analysisModuleDictionary.ContainsKey(moduleGuid))
                    analysisModuleDictionary.Add(moduleGuid, analysisModule);
            }

            IReadOnlyList<DoSysAnalysisModuleFeature>   analysisModuleFeatureList       = BRIDGEWare.GetManager<DoSysAnalysisModuleFeatureManager>().RetrieveAll();
            // Holds the lowercased component GUIDs already handled, so each component is added
            // once even when several features refer to it.
            HashSet<string>                             componentGuidHashSet            = new HashSet<string>();
            foreach (DoSysAnalysisModuleFeature analysisModuleFeature in analysisModuleFeatureList)
            {
                string moduleGuid               = analysisModuleFeature.ModuleGuid.ToLower();
                string componentGuid            = analysisModuleFeature.ComponentGuid.ToLower();
                DoSysAnalysisModuleComponent analysisModuleComponent  = analysisModuleFeature.GetAnalysisModuleComponent();

                int iComponentType              = analysisModuleComponent.ComponentType.GetValue();

                //Analysis Settings
                if (iComponentType != 32103)
                    continue;
                if (componentGuidHashSet.Contains(componentGuid))
                    continue;
                componentGuidHashSet.Add(componentGuid);

                // A feature whose module is not in the module list makes PostCreate fail;
                // components added for earlier features stay in the list.
                if (!analysisModuleDictionary.ContainsKey(moduleGuid))
                {
                    SysError.Add("Could not find Analysis Module in DoEventManagerDatabase PostCreate!");
                    return false;
                }

                DoSysAnalysisModule analysisModule = analysisModuleDictionary[moduleGuid];
                // Each new component is linked to its module component and its module, and starts
                // with the module component's default properties stored as text.
                DoAnalysisEventComponent evntComponent = componentList.Add();
                evntComponent.SetSysAnalysisModuleComponent(analysisModuleComponent);
                evntComponent.SetSysAnalysisModule(analysisModule);
                evntComponent.ComponentProperties.SetValue(analysisModuleComponent.Properties.ToString()); //Default Properties
            }

            return true;
        }

        protected override IDictionary<int, DoEvent> RetrieveAllEventsOfType(int iEventType)
        {
            string sWhere = $"event_type = {iEventType}";
            IReadOnlyList<AbwEventPayloadCache> eventPayloadCacheList = GetRepositoryCache().ReadAllWhere(sWhere);
            // The SortedDictionary keeps events in ascending EventId order; Add throws if two
            // payloads give the same EventId.
            SortedDictionary<int, DoEvent> sortedDictionary = new SortedDictionary<int, DoEvent>();
            foreach (AbwEventPayloadCache payloadCache in eventPayloadCacheList)
            {
                DoEvent doEvent = CreateDomainFromPayloadCache(payloadCache);
                if (doEvent == null)
                    return null;
                PostRetrieve(doEvent);

                IDoEventDataControl eventDataControl = doEvent;
                sortedDictionary.Add(eventDataControl.EventId, doEvent);
            }
            return sortedDictionary;
        }
        #endregion


        #region Data Methods

        private bool UserExistsWhere(string sWhereClause)
        {
            int count = 0;
            // All matching payloads are read only to count them, and any match returns true.
            IReadOnlyList<AbwEventPayloadCache> payloadCache = GetRepositoryCache().ReadAllWhere(sWhereClause);
            count = payloadCache.Count;
            return count > 0;
        }

        #endregion

        #region IDoEventManager Implementation
        public override DoEvent Retrieve(int iEventId)
        {
            // When PreRetrieve returns an object, it is returned directly and the repository is
            // not read.
            DoEvent existing = (DoEvent)PreRetrieve(iEventId);
            if (existing != null)
                return existing;

            AbwEventRepositoryCache repositoryCache = GetRepositoryCache();
            AbwEventPayloadCache payload = repositoryCache.Read(iEventId);
            // An id with no payload returns null before any conversion is attempted.
            if (payload == null)
                return null;

            DoEvent doEvent = CreateDomainFromPayloadCache(payload);
            if (doEvent == null)
                return null;

            PostRetrieve(doEvent);

            return doEvent;
        }

        protected override IReadOnlyList<DoEvent> RetrieveAll()
        {
            AbwEventRepositoryCache repositoryCache = GetRepositoryCache();
            IReadOnlyList<AbwEventPayloadCache> payloadCacheList = repositoryCache.ReadAll();
            List<DoEvent> doEventList = new List<DoEvent>();
            foreach (AbwEventPayloadCache payloadCache in payloadCacheList)
            {
                DoEvent doEvent = CreateDomainFromPayloadCache(payloadCache);
                if (doEvent == null)
                    return null;
                PostRetrieve(doEvent);

                doEventList.Add(doEvent);
            }

            return doEventList.AsReadOnly();
        }
        public override bool Save(DoEvent doEvent)
        {
            bool result = false;

            DoEvent iteration = doEvent;
            AbwEventRepositoryCache repoCache = GetRepositoryCache();
            // The payload cache comes from the domain object itself, through its data control
            // interface.
            AbwEventPayloadCache payloadCache = (AbwEventPayloadCache)((IDoDataControlObject)iteration).GetPayloadCache();
            AbwEventPayloadRecord payload = payloadCache.EventPayloadRecord;
            bool bCreate = false;

            // New and New_Copy records are inserted; a record with any other status is updated as
            // an existing row.
            PayloadStatus status = ((IPayloadRecord)payload).Status;
            if (status == PayloadStatus.New ||
                status == PayloadStatus.New_Copy)
                bCreate = true;

            // PreSave is told whether this save is a create, and it can stop either kind of save
            // before the repository is touched.
            if (!PreSave(doEvent, bCreate))
                return false;

            if (bCreate)
                result = repoCache.Create(payloadCache);
            else
                result = repoCache.Update(payloadCache);

            // PostSave runs only after a successful repository write.
            if (result)
                PostSave(doEvent, bCreate);

            return result;
        }

        public override bool Delete(int iEventId)
        {
            // If PreDelete fails, nothing is deleted; PostDelete runs only when the repository
            // delete succeeds.
            if (!PreDelete(iEventId))
                return false;

            bool bResult = GetRepositoryCache().Delete(iEventId);
            if (bResult)
                PostDelete(iEventId);
            return bResult;
        }
        #endregion

        #region Private Methods

        private AbwEventRepositoryCache GetRepositoryCache()
        {
            // The lock makes concurrent first calls share one cache instance.
            lock (m_RepoCacheLock)
            {
                if (m_RepoCache == null)
                    m_RepoCache = new AbwEventRepositoryCache(OnRepositoryErrorAction);
                return m_RepoCache;
            }
        }

        #endregion
    }
}
