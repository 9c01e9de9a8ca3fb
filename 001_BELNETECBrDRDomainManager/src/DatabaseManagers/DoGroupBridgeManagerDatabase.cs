using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Repository.Cache;
using System;
using System.Collections.Generic;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    /// <summary>
    /// Class to manage DO GROUP BRIDGE objects.
    /// </summary>
    internal class DoGroupBridgeManagerDatabase
        : DoGroupBridgeManager
    {


        #region Fields

        //Object instances of repositories and lock.
        private AbwGroupBridgeRepositoryCache m_RepoCache;
        /// <summary>
        /// This guards the lazy creation of the shared repository cache.
        /// </summary>
        private object m_RepoCacheLock = new object();

        #endregion

        #region ctor

        /// <summary>
        /// Constructor.
        /// </summary>
        public DoGroupBridgeManagerDatabase()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Retrieve all object instances in list.
        /// </summary>
        /// <param name="sWhere">Where parameters.</param>
        /// <returns>Object instance list.</returns>
        public override IReadOnlyList<DoGroupBridge> RetrieveAllWhere(String sWhere)
        {
            //Get list
            IReadOnlyList<AbwGroupBridgePayloadCache> payloadCacheList = GetRepositoryCache().ReadAllWhere(sWhere);

            //Iterate list
            List<DoGroupBridge> iGroupBridgeList = new List<DoGroupBridge>();
            foreach (AbwGroupBridgePayloadCache payloadCache in payloadCacheList)
            {
                DoGroupBridge iGroupBridge = CreateDomainFromPayloadCache(payloadCache);
                // One failed mapping discards the whole list and returns null, not a partial list.
                if (iGroupBridge == null) return null; //error

                //Link bridges.
                PostRetrieve(iGroupBridge);

                //Add to list.
                iGroupBridgeList.Add(iGroupBridge);
            }
            
            return iGroupBridgeList.AsReadOnly();
        }

        /// <summary>
        /// Retrieve object instance.
        /// </summary>
        /// <param name="iGroupId">Primary key for Group Bridge object.</param>
        /// <returns>Object instance.</returns>
        public override DoGroupBridge Retrieve(int iGroupId)
        {
            //Try pre-retrieve data.
            DoGroupBridge iGroupBridge = (DoGroupBridge)PreRetrieve(iGroupId);
            // A non-null result from PreRetrieve short-circuits the repository read entirely.
            if (iGroupBridge != null) return iGroupBridge;

            //Get cache payload
            AbwGroupBridgePayloadCache payloadCache = GetRepositoryCache().Read(iGroupId);
            if (payloadCache == null) return null;

            //Create payload
            iGroupBridge = CreateDomainFromPayloadCache(payloadCache);
            if (iGroupBridge == null) return null; //error

            //Link bridges
            PostRetrieve(iGroupBridge);

            return iGroupBridge;
        }

        /// <summary>
        /// Retrieve object instance.
        /// </summary>
        /// <param name="sName">Name of object.</param>
        /// <returns>Object instance.</returns>
        public override DoGroupBridge RetrieveByName(String sName)
        {
            //Try pre-retrieve data.
            DoGroupBridge iGroupBridge = (DoGroupBridge)PreRetrieve(sName);
            if (iGroupBridge != null) return iGroupBridge;

            //Sanitize input.
            AbwGroupBridgeRepositoryCache repositoryCache = GetRepositoryCache();
            // Characters are stripped before the name is embedded in the LIKE pattern. Quotes are
            // then doubled to keep the literal closed.
            sName = RemoveIllegalChars(sName);

            //Get group
            String sWhere = "name " + "LIKE " + "'" + sName?.Replace("'", "''") + "' ";
            IReadOnlyList<AbwGroupBridgePayloadCache> payloadCacheList = repositoryCache.ReadAllWhere(sWhere);
            // An empty match returns null. The caller cannot tell this apart from a mapping error.
            if (payloadCacheList.Count == 0) return null; //not found

            //Should only be one
            AbwGroupBridgePayloadCache payloadCache = payloadCacheList[0];

            //Create payload
            iGroupBridge = CreateDomainFromPayloadCache(payloadCache);
            if (iGroupBridge == null) return null; //error

            //Link bridges
            PostRetrieve(iGroupBridge);

            return iGroupBridge;
        }

        /// <summary>
        /// Retrieve all object instances in list.
        /// </summary>
        /// <returns>Object instance list.</returns>
        public override IReadOnlyList<DoGroupBridge> RetrieveAll()
        {
            //Get list
            IReadOnlyList<AbwGroupBridgePayloadCache> payloadCacheList = GetRepositoryCache().ReadAll();

            //Iterate list
            List<DoGroupBridge> iGroupBridgeList = new List<DoGroupBridge>();
            foreach (AbwGroupBridgePayloadCache payloadCache in payloadCacheList)
            {
                DoGroupBridge iGroupBridge = CreateDomainFromPayloadCache(payloadCache);
                // A single mapping failure makes RetrieveAll return null for the whole set.
                if (iGroupBridge == null) return null; //error

                //Link bridges.
                PostRetrieve(iGroupBridge);

                //Add to list.
                iGroupBridgeList.Add(iGroupBridge);
            }

            return iGroupBridgeList.AsReadOnly();
        }

        /// <summary>
        /// Save object.
        /// </summary>
        /// <returns>True for successful save.</returns>
        public override bool Save(DoGroupBridge doGroupBridge)
        {
            // This stays false unless the repository create or update reports success.
            bool bRet = false;

            //Get needed child
            AbwGroupBridgeRepositoryCache repository = GetRepositoryCache();
            AbwGroupBridgePayloadCache payloadCache = (AbwGroupBridgePayloadCache)((IDoDataControlObject)doGroupBridge).GetPayloadCache();
            Payload.General.AbwGroupBridgePayloadRecord pr = payloadCache.GroupBridgePayloadRecord;

            //Determine if we have an insert or an update
            bool bIsCreate = false;
            Payload.PayloadStatus status = ((Payload.IPayloadRecord)pr).Status;
            // Both Created and CreatedModified mean the record has never been stored, so they
            // insert. Any other status updates.
            if (status == Payload.PayloadStatus.Created ||
                status == Payload.PayloadStatus.CreatedModified)
            {
                bIsCreate = true;
            }

            //Pre-save method (mainly for validation)
            if (PreSave(doGroupBridge, bIsCreate) == false) return false;
            
            //Perform the save
            if (bIsCreate == true)
            {
                bRet = repository.Create(payloadCache);
            }
            else
            {
                bRet = repository.Update(payloadCache);
            }

            //Post-save is required for any maintenance on the cache manager
            if (bRet == true) PostSave(doGroupBridge, bIsCreate);

            return bRet;
        }

        /// <summary>
        /// Delete instance by key.
        /// </summary>
        /// <param name="iGroupId">Primary key.</param>
        /// <returns>True for successful delete.</returns>
        public override bool Delete(int iGroupId)
        {
            //Pre-delete
            if (PreDelete(iGroupId) == false) return false;

            //Delete from repository
            bool bRet = GetRepositoryCache().Delete(iGroupId);

            //Post-delete
            if (bRet == true) PostDelete(iGroupId);

            return bRet;
        }

        /// <summary>
        /// Determines if a name is unique amongst existing records.
        /// </summary>
        /// <param name="sName">Name to check.</param>
        /// <returns>True if no other object has a matching name.</returns>
        public override bool IsUniqueName(String sName)
        {
            //Check repository
            return GetRepositoryCache().IsUniqueName(sName, 0);
        }

        /// <summary>
        /// Determines if a name is unique for a newly created object amongst existing records.
        /// </summary>
        /// <param name="sName">Name to check.</param>
        /// <param name="iGroupId">Object's group ID.</param>
        /// <returns>True if no other object has a matching name.</returns>
        public override bool IsUniqueName(String sName, int iGroupId)
        {
            //Check repository
            return GetRepositoryCache().IsUniqueName(sName, iGroupId);
        }

        /// <summary>
        /// Finds a unique name.
        /// </summary>
        /// <param name="sName">Name to inspect.</param>
        /// <param name="doGroupBridge">The object to find the name for.</param>
        /// <returns>Unique name if successful, on error empty string.</returns>
        public override String FindUniqueName(String sName, DoGroupBridge doGroupBridge)
        {
            // The object's GroupId is passed, so its own existing name is not treated as taken.
            return GetRepositoryCache().FindUniqueName(sName, ((IDoGroupBridgeDataControl)doGroupBridge).GroupId);
        }

        /// <summary>
        /// Get repository instance.
        /// </summary>
        /// <returns>Repository instance.</returns>
        private AbwGroupBridgeRepositoryCache GetRepositoryCache()
        {
            // Check and create happen under the lock, so all callers share one repository cache.
            lock (m_RepoCacheLock)
            {
                //Already have instance?
                if (m_RepoCache != null)
                {
                    return m_RepoCache;
                }

                //Create repository instance.
                m_RepoCache = new AbwGroupBridgeRepositoryCache(OnRepositoryErrorAction);
                return m_RepoCache;
            }
        }

        #endregion

    }
}
