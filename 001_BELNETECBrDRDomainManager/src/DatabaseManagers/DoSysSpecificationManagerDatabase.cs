/*
 * Loads, saves and deletes SysSpecification domain objects keyed by a GUID string, through a
 * repository cache that is created once per instance. Reads try PreRetrieve first and use the
 * cache only on a miss, running PostRetrieve on objects built from cache payloads. Save reads the
 * payload record's status to choose create or update, and both Save and Delete can be vetoed by
 * their Pre hooks. The Post hooks run only after the cache reports success.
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
    internal class DoSysSpecificationManagerDatabase : BaseManagers.DoSysSpecificationManager
    {
        // to protect from competing threads creating the repository cache at the same time
        private object m_RepoCacheLock = new object();

        #region Cache-based Repository Methods

        public override DoSysSpecification Retrieve(String sSpecificationGuid)
        {
            // A non-null result from PreRetrieve ends the lookup here, without a cache read or
            // PostRetrieve.
            DoSysSpecification doSysSpecification = (DoSysSpecification)PreRetrieve(sSpecificationGuid);
            if (doSysSpecification != null)
            {
                return doSysSpecification;
            }

            // No cached record for the GUID gives null.
            AbwSysSpecificationPayloadCache payloadCache =
                GetRepositoryCache().Read(sSpecificationGuid);
            if (payloadCache == null)
            {
                return null;
            }

            DoSysSpecification newDoSysSpecification = 
                CreateDomainFromPayloadCache(payloadCache);
            // A payload that converts to null is treated like a missing record, and PostRetrieve
            // is skipped.
            if (newDoSysSpecification == null)
            {
                return null;
            }

            PostRetrieve(newDoSysSpecification);

            return newDoSysSpecification;
        }

        public override DoSysSpecification RetrieveByName(String sName)
        {
            // PreRetrieve sees the name as passed in, before RemoveIllegalChars is applied.
            DoSysSpecification doSysSpecification = (DoSysSpecification)PreRetrieve(sName);
            if (doSysSpecification != null)
            {
                return doSysSpecification;
            }

            AbwSysSpecificationRepositoryCache repositoryCache = GetRepositoryCache();
            sName = RemoveIllegalChars(sName);
            // Single quotes are doubled to keep the name inside the SQL literal: a name Bob's Plan
            // that reaches this line becomes name LIKE 'Bob''s Plan'. A null name becomes an empty
            // literal.
            String sWhereClause = "name LIKE '" + (sName ?? String.Empty).Replace("'", "''") + "' ";
            IReadOnlyList<AbwSysSpecificationPayloadCache> list = repositoryCache.ReadAllWhere(sWhereClause);
            // An empty list gives null; if several rows match, the first one in the order
            // ReadAllWhere returns them is used.
            if (list.Count == 0)
            {
                return null;
            }

            // expecting only one to be retrieved
            AbwSysSpecificationPayloadCache payloadCache = list[0];

            DoSysSpecification newDoSysSpecification = 
                CreateDomainFromPayloadCache(payloadCache);
            if (newDoSysSpecification == null)
            {
                return null;
            }

            PostRetrieve(newDoSysSpecification);

            return newDoSysSpecification;
        }

        public override IReadOnlyList<DoSysSpecification> RetrieveAll()
        {
            // Converts every cached payload and calls PostRetrieve on each; PreRetrieve plays no
            // part here.
            IReadOnlyList<AbwSysSpecificationPayloadCache> list = GetRepositoryCache().ReadAll();
            List<DoSysSpecification> listDoSysSpecifications = new List<DoSysSpecification>();
            foreach (AbwSysSpecificationPayloadCache payloadCache in list)
            {
                DoSysSpecification doSysSpecification = 
                    CreateDomainFromPayloadCache(payloadCache);
                // One null conversion aborts the loop and returns null rather than a partial list,
                // after PostRetrieve has already run on the earlier items.
                if (doSysSpecification == null)
                {
                    return null;
                }

                PostRetrieve(doSysSpecification);

                listDoSysSpecifications.Add(doSysSpecification);
            }
            return listDoSysSpecifications.AsReadOnly();
        }

        public override bool Save(DoSysSpecification doSysSpecification)
        {
            bool bResult = false;

            // The cast throws InvalidCastException unless the object implements
            // IDoSysSpecificationDataControl; that interface hands over the payload cache to be
            // written.
            IDoSysSpecificationDataControl doSysSpecificationDataControl = 
                (IDoSysSpecificationDataControl)doSysSpecification;
            AbwSysSpecificationRepositoryCache repositoryCache = GetRepositoryCache();

            AbwSysSpecificationPayloadCache payloadCache =
                (AbwSysSpecificationPayloadCache)doSysSpecificationDataControl.GetPayloadCache();
            AbwSysSpecificationPayloadRecord payloadRecord = payloadCache.SysSpecificationPayloadRecord;

            Boolean bIsNew = false;
            PayloadStatus payloadStatus = payloadRecord.Status;
            // Both Added and AddedAndDeleted mark the object as new and lead to Create; any other
            // status leads to Update. For example, status Added gives bIsNew true, then
            // PreSave(obj, true), then Create.
            if (payloadStatus == PayloadStatus.Added || payloadStatus == PayloadStatus.AddedAndDeleted)
            {
                bIsNew = true;
            }

            // A false from PreSave returns before the repository is touched, and PostSave is not
            // called.
            if (!PreSave(doSysSpecification, bIsNew))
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

            // PostSave is reached only after a successful Create or Update, with the same bIsNew
            // value.
            if (bResult)
            {
                PostSave(doSysSpecification, bIsNew);
            }

            return bResult;
        }

        public override bool Delete(String sSpecificationGuid)
        {
            // A false from PreDelete means nothing is deleted; PostDelete runs only after a
            // successful cache delete.
            if (!PreDelete(sSpecificationGuid))
            {
                return false;
            }

            bool bResult = GetRepositoryCache().Delete(sSpecificationGuid);

            if (bResult)
            {
                PostDelete(sSpecificationGuid);
            }

            return bResult;
        }

        public override bool IsUniqueName(String sName)
        {
            // The null is cast to String so the call resolves to the String-key parameter; it
            // fills the slot that the overload below fills with a GUID.
            return GetRepositoryCache().IsUniqueName(sName, (String)null);
        }

        public override bool IsUniqueName(String sName, String sSpecificationGuid)
        {
            return GetRepositoryCache().IsUniqueName(sName, sSpecificationGuid);
        }

        public override String FindUniqueName(String sName, DoSysSpecification doSysSpecification)
        {
            AbwSysSpecificationRepositoryCache repositoryCache = GetRepositoryCache();
            // The domain object is cast only to read its SpecificationGuid, which the repository
            // uses together with the name.
            IDoSysSpecificationDataControl doSysSpecificationDataControl = 
                (IDoSysSpecificationDataControl)doSysSpecification;
            return repositoryCache.FindUniqueName(sName, doSysSpecificationDataControl.SpecificationGuid);
        }

        #endregion // Cache-based Repository Methods

        #region RepositoryCache methods

        /// <summary>
        /// Assigned and read only in GetRepositoryCache; the other methods reach the cache through
        /// that method.
        /// </summary>
        private AbwSysSpecificationRepositoryCache m_RepoCache = null;
        private AbwSysSpecificationRepositoryCache GetRepositoryCache()
        {
            // The lock on every call means concurrent first calls still create one cache, which
            // reports errors through the inherited OnRepositoryErrorAction.
            lock (m_RepoCacheLock)
            {
                if (m_RepoCache == null)
                {
                    m_RepoCache = new AbwSysSpecificationRepositoryCache(this.OnRepositoryErrorAction);
                }
                return m_RepoCache;
            }
        }

        #endregion // RepositoryCache methods
    }
}
