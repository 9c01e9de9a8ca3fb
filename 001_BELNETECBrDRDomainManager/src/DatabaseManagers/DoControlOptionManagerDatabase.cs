using BELNETEC.BrDR.Repository.Cache;
using System.Collections.Generic;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Repository;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    /// <summary>
    /// Database-backed manager for control options. Every single-object read runs PreRetrieve
    /// before the repository and PostRetrieve after it.
    /// </summary>
    internal class DoControlOptionManagerDatabase : Manager.BaseManagers.DoControlOptionManager
    {
        private AbwControlOptionRepositoryCache m_RepoCache;
        /// <summary>
        /// Guards the lazy creation of m_RepoCache so that concurrent callers share one repository
        /// cache instance.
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
        public override DoControlOption Retrieve(int iControlOptionId)
        {
            // PreRetrieve may return an object already in hand. If it does, the repository is not
            // read and PostRetrieve is not run again for that object.
            DoControlOption doControlOption = (DoControlOption)PreRetrieve(iControlOptionId);
            if (doControlOption != null)
                return doControlOption;
            //----------------------------------------            
            AbwControlOptionPayloadCache abwControlOptionPayloadCache = GetRepositoryCache().Read(iControlOptionId);
            // No payload for this id means no domain object, so the caller gets null rather than
            // an exception.
            if (abwControlOptionPayloadCache == null)
                return null;
            //----------------------------------------
            doControlOption = CreateDomainFromPayloadCache(abwControlOptionPayloadCache);           
            if (doControlOption == null)
                return null;
            //----------------------------------------
            PostRetrieve(doControlOption);
            //----------------------------------------
            return doControlOption;
        }

        public override DoControlOption RetrieveByName(string sName)
        {

            // The name lookup gives PreRetrieve the first chance to answer, just as the id lookup
            // does.
            DoControlOption doControlOption = (DoControlOption)PreRetrieve(sName);
            if (doControlOption != null)
                return doControlOption;
            //----------------------------------------
            AbwControlOptionRepositoryCache repo = GetRepositoryCache();
            sName = RemoveIllegalChars(sName);

            // Single quotes are doubled so the name stays inside the SQL string literal. For
            // example, O'Brien becomes O''Brien. A null name leaves the pattern empty.
            string SQL_EQUALS = "name LIKE '" + sName?.Replace("'", "''") + "' ";

            IReadOnlyList<AbwControlOptionPayloadCache> lst = repo.ReadAllWhere(SQL_EQUALS);
            if (lst.Count == 0)
            {
                return null;
            }                        
            else
            {                
                // Only the first matching row is used. Any further rows that match the LIKE
                // pattern are ignored.
                AbwControlOptionPayloadCache abwControlOptionPayloadCache = lst[0];                
                doControlOption = CreateDomainFromPayloadCache(abwControlOptionPayloadCache);
                if (doControlOption == null)
                    return null;
                //----------------------------------------
                PostRetrieve(doControlOption);
                //----------------------------------------
                return doControlOption;
            }
        }

        /// RetrieveAll returns a ReadOnlyList, which is the desired approach for all Returned lists to the Application.        
        public override IReadOnlyList<DoControlOption> RetrieveAll()
        {
            IReadOnlyList<AbwControlOptionPayloadCache> lstAbwControlOptionPayloadCache = GetRepositoryCache().ReadAll();
            List<DoControlOption> lstDoControlOptions = new List<DoControlOption>();
            foreach (AbwControlOptionPayloadCache abwControlOptionPayloadCache in lstAbwControlOptionPayloadCache)
            {
                DoControlOption doControlOption = CreateDomainFromPayloadCache(abwControlOptionPayloadCache);
                if (doControlOption == null)
                    return null;
                //----------------------------------------
                PostRetrieve(doControlOption);
                //----------------------------------------
                lstDoControlOptions.Add(doControlOption);
            }
            return lstDoControlOptions.AsReadOnly();
        }

        public override bool IsUniqueName(string sName)
        {
            // Id 0 is passed so the check compares against every existing record rather than
            // excluding one.
            return GetRepositoryCache().IsUniqueName(sName, 0);
        }
        public override bool IsUniqueName(string sName, int iControlOptionId)
        {
            return GetRepositoryCache().IsUniqueName(sName, iControlOptionId);
        }
        public override string FindUniqueName(string sName, DoControlOption doControlOption)
        {
            // The option's own id is passed so that its current name does not count as a clash
            // with itself.
            return GetRepositoryCache().FindUniqueName(sName, (doControlOption as IDoControlOptionDataControl).ControlOptionId);
        }

        private AbwControlOptionRepositoryCache GetRepositoryCache()
        {
            // Creation is lazy and happens inside the lock, so the cache is built at most once per
            // manager, on first use.
            lock (m_RepoCacheLock)
            {
                if (m_RepoCache == null)
                    m_RepoCache = new AbwControlOptionRepositoryCache(OnRepositoryErrorAction);
                return m_RepoCache;
            }
        }

    }
}
