/*
 * Loads, saves and deletes SysLrfrLoading domain objects through a repository cache that is built
 * on first use, and wraps each operation in the base manager's Pre/Post hooks. Reads ask
 * PreRetrieve first and go to the cache only when it returns nothing. Writes choose between create
 * and update from the status of the payload record held inside the domain object. Every cache
 * access goes through GetRepositoryCache, so all methods of one instance share a single cache
 * object.
 */
using System;
using System.Collections.Generic;
using BELNETEC.BrDR.Repository.Sys;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Sys;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Domain.Sys;
using BELNETEC.BrDR.Domain;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    internal class DoSysLrfrLoadingManagerDatabase : BaseManagers.DoSysLrfrLoadingManager
    {
        // to protect from competing threads creating the repository cache at the same time
        private object m_RepoCacheLock = new object();

        #region Cache-based Repository Methods

        /// <summary>
        /// A non-null result from PreRetrieve is returned as is, skipping both the cache read and
        /// PostRetrieve; only objects freshly built from the cache pass through PostRetrieve.
        /// </summary>
        protected override DoSysLrfrLoading Retrieve(Int32 iSysLrfrLoadingId)
        {
            DoSysLrfrLoading doSysLrfrLoading = (DoSysLrfrLoading)PreRetrieve(iSysLrfrLoadingId);
            if (doSysLrfrLoading != null)
            {
                return doSysLrfrLoading;
            }

            // A null from the cache means there is no record for the id, and the method returns
            // null without running PostRetrieve.
            AbwSysLrfrLoadingPayloadCache payloadCache = GetRepositoryCache().Read(iSysLrfrLoadingId);
            if (payloadCache == null)
            {
                return null;
            }

            DoSysLrfrLoading newDoSysLrfrLoading = CreateDomainFromPayloadCache(payloadCache);
            if (newDoSysLrfrLoading == null)
            {
                return null;
            }

            PostRetrieve(newDoSysLrfrLoading);

            return newDoSysLrfrLoading;
        }

        protected override DoSysLrfrLoading RetrieveByName(String sName)
        {
            // PreRetrieve receives the name exactly as the caller passed it, before
            // RemoveIllegalChars changes it.
            DoSysLrfrLoading doSysLrfrLoading = (DoSysLrfrLoading)PreRetrieve(sName);
            if (doSysLrfrLoading != null)
            {
                return doSysLrfrLoading;
            }

            AbwSysLrfrLoadingRepositoryCache repositoryCache = GetRepositoryCache();
            sName = RemoveIllegalChars(sName);
            // Each single quote is doubled so the name stays inside the SQL string literal: a name
            // Bob's Plan that reaches this line becomes name LIKE 'Bob''s Plan'. A null name
            // becomes an empty literal, and no wildcard is added here.
            String sWhereClause = "name LIKE '" + (sName ?? String.Empty).Replace("'", "''") + "' ";
            IReadOnlyList<AbwSysLrfrLoadingPayloadCache> list = repositoryCache.ReadAllWhere(sWhereClause);
            // An empty result gives null; when several rows match, the first in the order
            // ReadAllWhere returns them is used and the others are ignored.
            if (list.Count == 0)
            {
                return null;
            }

            // expecting only one to be retrieved
            AbwSysLrfrLoadingPayloadCache payloadCache = list[0];

            DoSysLrfrLoading newDoSysLrfrLoading = CreateDomainFromPayloadCache(payloadCache);
            if (newDoSysLrfrLoading == null)
            {
                return null;
            }

            PostRetrieve(newDoSysLrfrLoading);

            return newDoSysLrfrLoading;
        }

        public override IReadOnlyList<DoSysLrfrLoading> RetrieveAll()
        {
            // Builds one domain object per cached payload and runs PostRetrieve on each.
            // PreRetrieve is not consulted here.
            IReadOnlyList<AbwSysLrfrLoadingPayloadCache> list = GetRepositoryCache().ReadAll();
            List<DoSysLrfrLoading> listDoSysLrfrLoadings = new List<DoSysLrfrLoading>();
            foreach (AbwSysLrfrLoadingPayloadCache payloadCache in list)
            {
                DoSysLrfrLoading doSysLrfrLoading = CreateDomainFromPayloadCache(payloadCache);
                // A single payload that converts to null makes the whole call return null, so the
                // caller gets no partial list, even though PostRetrieve has already run on the
                // earlier objects.
                if (doSysLrfrLoading == null)
                {
                    return null;
                }

                PostRetrieve(doSysLrfrLoading);

                listDoSysLrfrLoadings.Add(doSysLrfrLoading);
            }
            return listDoSysLrfrLoadings.AsReadOnly();
        }

        protected override bool Save(DoSysLrfrLoading doSysLrfrLoading)
        {
            bool bResult = false;

            // The domain object must implement IDoSysLrfrLoadingDataControl, otherwise this cast
            // throws InvalidCastException; the interface exposes the payload cache that is written
            // back.
            IDoSysLrfrLoadingDataControl doSysLrfrLoadingDataControl = (IDoSysLrfrLoadingDataControl)doSysLrfrLoading;
            AbwSysLrfrLoadingRepositoryCache repositoryCache = GetRepositoryCache();

            AbwSysLrfrLoadingPayloadCache payloadCache = (AbwSysLrfrLoadingPayloadCache)doSysLrfrLoadingDataControl.GetPayloadCache();
            AbwSysLrfrLoadingPayloadRecord payloadRecord = payloadCache.SysLrfrLoadingPayloadRecord;

            Boolean bIsNew = false;
            PayloadStatus payloadStatus = payloadRecord.Status;
            // Added and AddedAndDeleted both count as new and go to Create, and any other status
            // goes to Update. For example, a record with status Added gives bIsNew true, then
            // PreSave(obj, true), then Create.
            if (payloadStatus == PayloadStatus.Added || payloadStatus == PayloadStatus.AddedAndDeleted)
            {
                bIsNew = true;
            }

            // PreSave can veto the write; returning false here leaves the repository untouched and
            // skips PostSave.
            if (!PreSave(doSysLrfrLoading, bIsNew))
            {
                return false;
            }

            if (bIsNew)
            {
                bResult = repositoryCache.Create(payloadCache);
            }
            else
            {
                bResult = repositoryCache.Update(payloadCache);
            }

            // PostSave runs only when the repository reports success, and it gets the same bIsNew
            // flag that PreSave saw.
            if (bResult)
            {
                PostSave(doSysLrfrLoading, bIsNew);
            }

            return bResult;
        }

        protected override bool Delete(Int32 iSysLrfrLoadingId)
        {
            // Same veto pattern as Save: a false from PreDelete stops before the cache is touched,
            // and PostDelete follows only a successful delete.
            if (!PreDelete(iSysLrfrLoadingId))
            {
                return false;
            }

            bool bResult = GetRepositoryCache().Delete(iSysLrfrLoadingId);

            if (bResult)
            {
                PostDelete(iSysLrfrLoadingId);
            }

            return bResult;
        }

        public override bool IsUniqueName(String sName)
        {
            // Passes 0 in the id slot that the overload below fills with the caller's id.
            return GetRepositoryCache().IsUniqueName(sName, 0);
        }

        public override bool IsUniqueName(String sName, Int32 iSysLrfrLoadingId)
        {
            return GetRepositoryCache().IsUniqueName(sName, iSysLrfrLoadingId);
        }

        public override String FindUniqueName(String sName, DoSysLrfrLoading doSysLrfrLoading)
        {
            AbwSysLrfrLoadingRepositoryCache repositoryCache = GetRepositoryCache();
            // The cast is needed only to read the object's id, which goes to the repository
            // together with the proposed name.
            IDoSysLrfrLoadingDataControl doSysLrfrLoadingDataControl = (IDoSysLrfrLoadingDataControl)doSysLrfrLoading;
            return repositoryCache.FindUniqueName(sName, doSysLrfrLoadingDataControl.SysLrfrLoadingId);
        }

        #endregion // Cache-based Repository Methods

        #region RepositoryCache methods

        /// <summary>
        /// Assigned and read only inside GetRepositoryCache; other methods in this class reach the
        /// cache through that method.
        /// </summary>
        private AbwSysLrfrLoadingRepositoryCache m_RepoCache = null;
        private AbwSysLrfrLoadingRepositoryCache GetRepositoryCache()
        {
            // The lock is taken on every call, so concurrent first calls still create just one
            // cache for this manager instance; the cache receives the inherited
            // OnRepositoryErrorAction.
            lock (m_RepoCacheLock)
            {
                if (m_RepoCache == null)
                {
                    m_RepoCache = new AbwSysLrfrLoadingRepositoryCache(this.OnRepositoryErrorAction);
                }
                return m_RepoCache;
            }
        }

        #endregion // RepositoryCache methods
    }
}
