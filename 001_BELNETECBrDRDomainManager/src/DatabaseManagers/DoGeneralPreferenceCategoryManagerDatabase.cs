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
    /// Database-backed manager for general preference categories. Retrieve, save and delete are
    /// protected, so outside callers use the base class entry points.
    /// </summary>
    internal class DoGeneralPreferenceCategoryManagerDatabase : Manager.BaseManagers.DoGeneralPreferenceCategoryManager
    {
        private AbwGeneralPreferenceCatRepositoryCache m_RepoCache;
        /// <summary>
        /// Guards the single lazy creation of the category repository cache.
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
        protected override DoGeneralPreferenceCategory Retrieve(int iPreferenceCatId)
        {
            // If PreRetrieve supplies an object, it is returned as is, with no repository read and
            // no PostRetrieve.
            DoGeneralPreferenceCategory doGeneralPreferenceCategory = (DoGeneralPreferenceCategory)PreRetrieve(iPreferenceCatId);
            if (doGeneralPreferenceCategory != null)
                return doGeneralPreferenceCategory;
            //----------------------------------------            
            AbwGeneralPreferenceCatPayloadCache abwGeneralPreferenceCatPayloadCache = GetRepositoryCache().Read(iPreferenceCatId);
            // An unknown category id yields null, not an exception.
            if (abwGeneralPreferenceCatPayloadCache == null)
                return null;
            //----------------------------------------
            doGeneralPreferenceCategory = CreateDomainFromPayloadCache(abwGeneralPreferenceCatPayloadCache);           
            if (doGeneralPreferenceCategory == null)
                return null;
            //----------------------------------------
            PostRetrieve(doGeneralPreferenceCategory);
            //----------------------------------------
            return doGeneralPreferenceCategory;
        }

        protected override DoGeneralPreferenceCategory RetrieveByName(string sName)
        {

            // The name lookup is also routed through PreRetrieve first, so the hooks see
            // name-based reads too.
            DoGeneralPreferenceCategory doGeneralPreferenceCategory = (DoGeneralPreferenceCategory)PreRetrieve(sName);
            if (doGeneralPreferenceCategory != null)
                return doGeneralPreferenceCategory;
            //----------------------------------------
            AbwGeneralPreferenceCatRepositoryCache repo = GetRepositoryCache();
            sName = RemoveIllegalChars(sName);

            // Quotes are doubled to keep the name inside the SQL literal. For example, a'b becomes
            // a''b. A null name gives an empty pattern.
            string SQL_EQUALS = "name LIKE '" + sName?.Replace("'", "''") + "' ";

            IReadOnlyList<AbwGeneralPreferenceCatPayloadCache> lst = repo.ReadAllWhere(SQL_EQUALS);
            if (lst.Count == 0)
            {
                return null;
            }                        
            else
            {                
                // When several categories match the pattern, the first row returned wins.
                AbwGeneralPreferenceCatPayloadCache abwGeneralPreferenceCatPayloadCache = lst[0];                
                doGeneralPreferenceCategory = CreateDomainFromPayloadCache(abwGeneralPreferenceCatPayloadCache);
                if (doGeneralPreferenceCategory == null)
                    return null;
                //----------------------------------------
                PostRetrieve(doGeneralPreferenceCategory);
                //----------------------------------------
                return doGeneralPreferenceCategory;
            }
        }

        /// RetrieveAll returns a ReadOnlyList, which is the desired approach for all Returned lists to the Application.        
        public override IReadOnlyList<DoGeneralPreferenceCategory> RetrieveAll()
        {
            IReadOnlyList<AbwGeneralPreferenceCatPayloadCache> lstAbwGeneralPreferenceCatPayloadCache = GetRepositoryCache().ReadAll();
            List<DoGeneralPreferenceCategory> lstDoGeneralPreferenceCategorys = new List<DoGeneralPreferenceCategory>();
            foreach (AbwGeneralPreferenceCatPayloadCache abwGeneralPreferenceCatPayloadCache in lstAbwGeneralPreferenceCatPayloadCache)
            {
                // Every listed category is mapped and passed through PostRetrieve, just as single
                // reads are.
                DoGeneralPreferenceCategory doGeneralPreferenceCategory = CreateDomainFromPayloadCache(abwGeneralPreferenceCatPayloadCache);
                if (doGeneralPreferenceCategory == null)
                    return null;
                //----------------------------------------
                PostRetrieve(doGeneralPreferenceCategory);
                //----------------------------------------
                lstDoGeneralPreferenceCategorys.Add(doGeneralPreferenceCategory);
            }
            return lstDoGeneralPreferenceCategorys.AsReadOnly();
        }


        /// <remarks>
        /// Note: When saving domain objects it is important that all saving goes through
        /// the domain managers. This insures that the object being saved has had all its preSave and postSave
        /// logic taken care of. The preSave and postSave logic insure that special persitence logic handling of the
        /// more complex objects are handled correctly which mostly insures that the dependent objects are also saved.
        /// </remarks>
        protected override bool Save(DoGeneralPreferenceCategory doGeneralPreferenceCategory)
        {
            bool save = false;
            IDoGeneralPreferenceCategoryDataControl ctrl = doGeneralPreferenceCategory;

            AbwGeneralPreferenceCatRepositoryCache repoCache = GetRepositoryCache();
            IDoDataControlObject dataCtrlObj = ctrl;
            // The payload cache held by the domain object is the one that gets persisted. Its
            // record's status decides between create and update.
            AbwGeneralPreferenceCatPayloadCache abwGeneralPreferenceCatPayloadCache = (AbwGeneralPreferenceCatPayloadCache)dataCtrlObj.GetPayloadCache();
            AbwGeneralPreferenceCatPayloadRecord payloadRec = abwGeneralPreferenceCatPayloadCache.GeneralPreferenceCatPayloadRecord;

            bool bCreateRecord = false;            
            PayloadStatus ps = ((IPayloadRecord)payloadRec).Status;
            // DEFAULT and DIRTY take the Create path. Any other status goes to Update.
            if (ps == PayloadStatus.DEFAULT || ps == PayloadStatus.DIRTY)
                bCreateRecord = true;

            //----------------------------------------
            //- PreSave, so that the PreSave logic can make decision about saving my base data and about saving assoc data
            if (!PreSave(doGeneralPreferenceCategory, bCreateRecord))
                return false;
            //----------------------------------------

            if (bCreateRecord)
                save = repoCache.Create(abwGeneralPreferenceCatPayloadCache);
            else
                save = repoCache.Update(abwGeneralPreferenceCatPayloadCache);

            //----------------------------------------
            if (save)
                PostSave(doGeneralPreferenceCategory, bCreateRecord);
            //----------------------------------------
            return save;
        }

        /// <remarks>
        /// Note: When deleting domain objects it is important that all deleting goes through
        /// the domain managers, not the table managers.
        /// </remarks>
        protected override bool Delete(int iPreferenceCatId)
        {
            // A veto from PreDelete stops the delete before the repository is called.
            if (!PreDelete(iPreferenceCatId))
                return false;
            //----------------------------------------
            bool delete = GetRepositoryCache().Delete(iPreferenceCatId);
            //----------------------------------------
            if (delete)
                PostDelete(iPreferenceCatId);
            //----------------------------------------
            return delete;
        }

        public override bool IsUniqueName(string sName)
        {
            // Id 0 means no record is excluded from the uniqueness check.
            return GetRepositoryCache().IsUniqueName(sName, 0);
        }
        public override bool IsUniqueName(string sName, int iPreferenceCatId)
        {
            return GetRepositoryCache().IsUniqueName(sName, iPreferenceCatId);
        }
        public override string FindUniqueName(string sName, DoGeneralPreferenceCategory doGeneralPreferenceCategory)
        {
            // The category's own id is excluded so that its present name is not reported as taken.
            return GetRepositoryCache().FindUniqueName(sName, (doGeneralPreferenceCategory as IDoGeneralPreferenceCategoryDataControl).PreferenceCatId);
        }

        private AbwGeneralPreferenceCatRepositoryCache GetRepositoryCache()
        {
            // This makes sure that only one repository cache is created, even under concurrent
            // first calls.
            lock (m_RepoCacheLock)
            {
                if (m_RepoCache == null)
                    m_RepoCache = new AbwGeneralPreferenceCatRepositoryCache(OnRepositoryErrorAction);
                return m_RepoCache;
            }
        }        
    }
}
