/*
 * Loads, saves and deletes SysSpecificationEdition domain objects keyed by a GUID string, through
 * a repository cache that is created on first use. Each operation is wrapped in the base manager's
 * hooks: PreRetrieve can answer a read before the cache is touched, PreSave and PreDelete can veto
 * a write, and the Post hooks run only after a successful cache step. Save picks create or update
 * from the status of the payload record carried inside the domain object. All methods of an
 * instance share the single cache returned by GetRepositoryCache.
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
    internal class DoSysSpecificationEditionManagerDatabase : BaseManagers.DoSysSpecificationEditionManager
    {
        // to protect from competing threads creating the repository cache at the same time
        private object m_RepoCacheLock = new object();

        #region Cache-based Repository Methods

        public override DoSysSpecificationEdition Retrieve(String sSpecificationEditionGuid)
        {
            // A non-null object from PreRetrieve is returned immediately; PostRetrieve is not run
            // for it.
            DoSysSpecificationEdition doSysSpecificationEdition = 
                (DoSysSpecificationEdition)PreRetrieve(sSpecificationEditionGuid);
            if (doSysSpecificationEdition != null)
            {
                return doSysSpecificationEdition;
            }

            // A null from the cache means no edition exists with this GUID, and the caller gets
            // null.
            AbwSysSpecificationEditionPayloadCache payloadCache =
                GetRepositoryCache().Read(sSpecificationEditionGuid);
            if (payloadCache == null)
            {
                return null;
            }

            DoSysSpecificationEdition newDoSysSpecificationEdition = 
                CreateDomainFromPayloadCache(payloadCache);
            // A payload that cannot be converted also yields null, and PostRetrieve is skipped.
            if (newDoSysSpecificationEdition == null)
            {
                return null;
            }

            PostRetrieve(newDoSysSpecificationEdition);

            return newDoSysSpecificationEdition;
        }

        public override DoSysSpecificationEdition RetrieveByName(String sName)
        {
            // PreRetrieve is given the raw name, before RemoveIllegalChars changes it.
            DoSysSpecificationEdition doSysSpecificationEdition = (DoSysSpecificationEdition)PreRetrieve(sName);
            if (doSysSpecificationEdition != null)
            {
                return doSysSpecificationEdition;
            }

            AbwSysSpecificationEditionRepositoryCache repositoryCache = GetRepositoryCache();
            sName = RemoveIllegalChars(sName);
            // Doubling single quotes keeps the name inside the SQL literal: a name Bob's Plan that
            // reaches this line becomes name LIKE 'Bob''s Plan'. A null name becomes an empty
            // literal, and no wildcard is appended.
            String sWhereClause = "name LIKE '" + (sName ?? String.Empty).Replace("'", "''") + "' ";
            IReadOnlyList<AbwSysSpecificationEditionPayloadCache> list = repositoryCache.ReadAllWhere(sWhereClause);
            // No match gives null; with several matches, only the first row in the order
            // ReadAllWhere returns them is converted.
            if (list.Count == 0)
            {
                return null;
            }

            // expecting only one to be retrieved
            AbwSysSpecificationEditionPayloadCache payloadCache = list[0];

            DoSysSpecificationEdition newDoSysSpecificationEdition = 
                CreateDomainFromPayloadCache(payloadCache);
            if (newDoSysSpecificationEdition == null)
            {
                return null;
            }

            PostRetrieve(newDoSysSpecificationEdition);

            return newDoSysSpecificationEdition;
        }

        public override IReadOnlyList<DoSysSpecificationEdition> RetrieveAll()
        {
            // Builds and post-processes one domain object per cached payload, without consulting
            // PreRetrieve.
            IReadOnlyList<AbwSysSpecificationEditionPayloadCache> list = GetRepositoryCache().ReadAll();
            List<DoSysSpecificationEdition> listDoSysSpecificationEditions = new List<DoSysSpecificationEdition>();
            foreach (AbwSysSpecificationEditionPayloadCache payloadCache in list)
            {
                DoSysSpecificationEdition doSysSpecificationEdition = 
                    CreateDomainFromPayloadCache(payloadCache);
                // A single null conversion makes the whole method return null, discarding the
                // objects already built even though PostRetrieve has already run on them.
                if (doSysSpecificationEdition == null)
                {
                    return null;
                }

                PostRetrieve(doSysSpecificationEdition);

                listDoSysSpecificationEditions.Add(doSysSpecificationEdition);
            }
            return listDoSysSpecificationEditions.AsReadOnly();
        }

        public override bool Save(DoSysSpecificationEdition doSysSpecificationEdition)
        {
            bool bResult = false;

            // The domain object must implement IDoSysSpecificationEditionDataControl, otherwise
            // the cast throws InvalidCastException; through it the method reaches the payload
            // cache to write back.
            IDoSysSpecificationEditionDataControl doSysSpecificationEditionDataControl = 
                (IDoSysSpecificationEditionDataControl)doSysSpecificationEdition;
            AbwSysSpecificationEditionRepositoryCache repositoryCache = GetRepositoryCache();

            AbwSysSpecificationEditionPayloadCache payloadCache =
                (AbwSysSpecificationEditionPayloadCache)doSysSpecificationEditionDataControl.GetPayloadCache();
            AbwSysSpecificationEditionPayloadRecord payloadRecord = payloadCache.SysSpecificationEditionPayloadRecord;

            Boolean bIsNew = false;
            PayloadStatus payloadStatus = payloadRecord.Status;
            // Added and AddedAndDeleted are both treated as new and sent to Create, and every
            // other status is sent to Update. For example, status Added gives bIsNew true, then
            // PreSave(obj, true), then Create.
            if (payloadStatus == PayloadStatus.Added || payloadStatus == PayloadStatus.AddedAndDeleted)
            {
                bIsNew = true;
            }

            // PreSave returning false stops the save before the repository is called, and PostSave
            // is then skipped as well.
            if (!PreSave(doSysSpecificationEdition, bIsNew))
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

            // PostSave follows only a successful repository write and receives the same bIsNew
            // value as PreSave.
            if (bResult)
            {
                PostSave(doSysSpecificationEdition, bIsNew);
            }

            return bResult;
        }

        public override bool Delete(String sSpecificationEditionGuid)
        {
            // PreDelete can veto the delete; PostDelete runs only when the cache reports the
            // record removed.
            if (!PreDelete(sSpecificationEditionGuid))
            {
                return false;
            }

            bool bResult = GetRepositoryCache().Delete(sSpecificationEditionGuid);

            if (bResult)
            {
                PostDelete(sSpecificationEditionGuid);
            }

            return bResult;
        }

        public override bool IsUniqueName(String sName)
        {
            // The cast types the null as String so overload resolution picks a String-key
            // parameter; null fills the slot that the overload below fills with the caller's GUID.
            return GetRepositoryCache().IsUniqueName(sName, (String)null);
        }

        public override bool IsUniqueName(String sName, String sSpecificationEditionGuid)
        {
            return GetRepositoryCache().IsUniqueName(sName, sSpecificationEditionGuid);
        }

        public override String FindUniqueName(String sName, DoSysSpecificationEdition doSysSpecificationEdition)
        {
            AbwSysSpecificationEditionRepositoryCache repositoryCache = GetRepositoryCache();
            // The cast serves only to read the object's GUID, which the repository receives
            // together with the proposed name.
            IDoSysSpecificationEditionDataControl doSysSpecificationEditionDataControl = 
                (IDoSysSpecificationEditionDataControl)doSysSpecificationEdition;
            return repositoryCache.FindUniqueName(sName, doSysSpecificationEditionDataControl.SpecificationEditionGuid);
        }

        #endregion // Cache-based Repository Methods

        #region RepositoryCache methods

        /// <summary>
        /// Assigned and read only in GetRepositoryCache; other members go through that method
        /// rather than this field.
        /// </summary>
        private AbwSysSpecificationEditionRepositoryCache m_RepoCache = null;
        private AbwSysSpecificationEditionRepositoryCache GetRepositoryCache()
        {
            // Taking the lock on every call ensures concurrent first calls create just one cache,
            // wired to the inherited OnRepositoryErrorAction.
            lock (m_RepoCacheLock)
            {
                if (m_RepoCache == null)
                {
                    m_RepoCache = new AbwSysSpecificationEditionRepositoryCache(this.OnRepositoryErrorAction);
                }
                return m_RepoCache;
            }
        }

        #endregion // RepositoryCache methods
    }
}
