using BELNETEC.BrDR.Repository.Cache;
using System.Collections.Generic;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Repository;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    /// <summary>
    /// Database-backed manager for general preferences. It follows the same hook pattern as the
    /// category manager.
    /// </summary>
    internal class DoGeneralPreferenceManagerDatabase : Manager.BaseManagers.DoGeneralPreferenceManager
    {
        private AbwGeneralPreferenceRepositoryCache m_RepoCache;
        /// <summary>
        /// Guards the lazy, single creation of the preference repository cache.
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
        protected override DoGeneralPreference Retrieve(int iGeneralPreferenceId)
        {
            // A result from PreRetrieve is returned directly, without a repository read or
            // PostRetrieve.
            DoGeneralPreference doGeneralPreference = (DoGeneralPreference)PreRetrieve(iGeneralPreferenceId);
            if (doGeneralPreference != null)
                return doGeneralPreference;
            //----------------------------------------            
            AbwGeneralPreferencePayloadCache abwGeneralPreferencePayloadCache = GetRepositoryCache().Read(iGeneralPreferenceId);
            // A missing preference id returns null.
            if (abwGeneralPreferencePayloadCache == null)
                return null;
            //----------------------------------------
            doGeneralPreference = CreateDomainFromPayloadCache(abwGeneralPreferencePayloadCache);           
            if (doGeneralPreference == null)
                return null;
            //----------------------------------------
            PostRetrieve(doGeneralPreference);
            //----------------------------------------
            return doGeneralPreference;
        }

        protected override DoGeneralPreference RetrieveByName(string sName)
        {

            // PreRetrieve is consulted with the name before any query is built.
            DoGeneralPreference doGeneralPreference = (DoGeneralPreference)PreRetrieve(sName);
            if (doGeneralPreference != null)
                return doGeneralPreference;
            //----------------------------------------
            AbwGeneralPreferenceRepositoryCache repo = GetRepositoryCache();
            sName = RemoveIllegalChars(sName);

            // Each single quote is doubled so the name cannot end the SQL literal early. For
            // example, x'y becomes x''y.
            string SQL_EQUALS = "name LIKE '" + sName?.Replace("'", "''") + "' ";

            IReadOnlyList<AbwGeneralPreferencePayloadCache> lst = repo.ReadAllWhere(SQL_EQUALS);
            if (lst.Count == 0)
            {
                return null;
            }                        
            else
            {                
                // Only the first matching preference is returned when the pattern matches more
                // than one.
                AbwGeneralPreferencePayloadCache abwGeneralPreferencePayloadCache = lst[0];                
                doGeneralPreference = CreateDomainFromPayloadCache(abwGeneralPreferencePayloadCache);
                if (doGeneralPreference == null)
                    return null;
                //----------------------------------------
                PostRetrieve(doGeneralPreference);
                //----------------------------------------
                return doGeneralPreference;
            }
        }

        /// RetrieveAll returns a ReadOnlyList, which is the desired approach for all Returned lists to the Application.        
        public override IReadOnlyList<DoGeneralPreference> RetrieveAll()
        {
            IReadOnlyList<AbwGeneralPreferencePayloadCache> lstAbwGeneralPreferencePayloadCache = GetRepositoryCache().ReadAll();
            List<DoGeneralPreference> lstDoGeneralPreferences = new List<DoGeneralPreference>();
            foreach (AbwGeneralPreferencePayloadCache abwGeneralPreferencePayloadCache in lstAbwGeneralPreferencePayloadCache)
            {
                // Each preference in the list goes through mapping and PostRetrieve before it is
                // added.
                DoGeneralPreference doGeneralPreference = CreateDomainFromPayloadCache(abwGeneralPreferencePayloadCache);
                if (doGeneralPreference == null)
                    return null;
                //----------------------------------------
                PostRetrieve(doGeneralPreference);
                //----------------------------------------
                lstDoGeneralPreferences.Add(doGeneralPreference);
            }
            return lstDoGeneralPreferences.AsReadOnly();
        }


        /// <remarks>
        /// Note: When saving domain objects it is important that all saving goes through
        /// the domain managers. This insures that the object being saved has had all its preSave and postSave
        /// logic taken care of. The preSave and postSave logic insure that special persitence logic handling of the
        /// more complex objects are handled correctly which mostly insures that the dependent objects are also saved.
        /// </remarks>
        protected override bool Save(DoGeneralPreference doGeneralPreference)
        {
            bool save = false;
            IDoGeneralPreferenceDataControl ctrl = doGeneralPreference;

            AbwGeneralPreferenceRepositoryCache repoCache = GetRepositoryCache();
            IDoDataControlObject dataCtrlObj = ctrl;
            // The domain object's own payload cache is what is written back to the repository.
            AbwGeneralPreferencePayloadCache abwGeneralPreferencePayloadCache = (AbwGeneralPreferencePayloadCache)dataCtrlObj.GetPayloadCache();
            AbwGeneralPreferencePayloadRecord payloadRec = abwGeneralPreferencePayloadCache.GeneralPreferencePayloadRecord;

            bool bCreateRecord = false;            
            PayloadStatus ps = ((IPayloadRecord)payloadRec).Status;
            // A status of DEFAULT or DIRTY selects Create. All others select Update.
            if (ps == PayloadStatus.DEFAULT || ps == PayloadStatus.DIRTY)
                bCreateRecord = true;

            //----------------------------------------
            //- PreSave, so that the PreSave logic can make decision about saving my base data and about saving assoc data
            if (!PreSave(doGeneralPreference, bCreateRecord))
                return false;
            //----------------------------------------

            if (bCreateRecord)
                save = repoCache.Create(abwGeneralPreferencePayloadCache);
            else
                save = repoCache.Update(abwGeneralPreferencePayloadCache);

            //----------------------------------------
            if (save)
                PostSave(doGeneralPreference, bCreateRecord);
            //----------------------------------------
            return save;
        }

        /// <remarks>
        /// Note: When deleting domain objects it is important that all deleting goes through
        /// the domain managers, not the table managers.
        /// </remarks>
        protected override bool Delete(int iGeneralPreferenceId)
        {
            // PreDelete must agree before the repository delete is attempted.
            if (!PreDelete(iGeneralPreferenceId))
                return false;
            //----------------------------------------
            bool delete = GetRepositoryCache().Delete(iGeneralPreferenceId);
            //----------------------------------------
            if (delete)
                PostDelete(iGeneralPreferenceId);
            //----------------------------------------
            return delete;
        }

        public override bool IsUniqueName(string sName)
        {
            // Passing 0 checks the name against all existing preferences.
            return GetRepositoryCache().IsUniqueName(sName, 0);
        }
        public override bool IsUniqueName(string sName, int iGeneralPreferenceId)
        {
            return GetRepositoryCache().IsUniqueName(sName, iGeneralPreferenceId);
        }
        public override string FindUniqueName(string sName, DoGeneralPreference doGeneralPreference)
        {
            // The preference's own id is excluded so that keeping its name is not treated as a
            // clash.
            return GetRepositoryCache().FindUniqueName(sName, (doGeneralPreference as IDoGeneralPreferenceDataControl).GeneralPreferenceId);
        }

        private AbwGeneralPreferenceRepositoryCache GetRepositoryCache()
        {
            // The cache is created once under the lock and then reused.
            lock (m_RepoCacheLock)
            {
                if (m_RepoCache == null)
                    m_RepoCache = new AbwGeneralPreferenceRepositoryCache(OnRepositoryErrorAction);
                return m_RepoCache;
            }
        }
    }
}
