/*
 * Maps bridge explorer column definitions between domain objects and a repository cache. Filtered
 * reads build a SQL condition, read payload caches, convert each one and run PostRetrieve, and
 * return a read-only list; a null read from the repository gives an empty list, while a failed
 * conversion gives null. Retrieve asks PreRetrieve first. Save picks create or update from the
 * payload record's status and checks the matching privilege, and Delete checks delete privilege;
 * in both, PostSave or PostDelete runs only on success. The repository cache is created on first
 * use and shared by all calls.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Domain.Sys;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Sec;
using BELNETEC.BrDR.Payload.Sys;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    internal class DoSysBridgeExplorerColumnManagerDatabase : DoSysBridgeExplorerColumnManager
    {
        #region Overrides

        public override IReadOnlyList<DoSysBridgeExplorerColumn> RetrieveAllCustomAgencyColumns()
        {
            // The trailing % in the LIKE pattern matches any column name that begins with
            // custom_agency_field_.
            string strWhere = 
                " database_column_name like 'custom_agency_field_%'";

            return RetrieveAllWhere(strWhere);
        }

        public override DoSysBridgeExplorerColumn GetBridgeExplorerColumn(string sColumnName)
        {
            // Single quotes in the name are doubled so the value stays inside its quoted LIKE
            // literal; a null name gives the literal ''. The row must also have the listed
            // database_table_source_type.
            string strWhere = "database_column_name like '" + sColumnName?.Replace("'", "''") + "' AND database_table_source_type = 57601";
            var result = RetrieveAllWhere(strWhere);
            // No match gives null; with several matches only the first is returned.
            if (result.Count == 0)
                return null;

            return result[0];
        }
        
        /// <summary>
        /// Shared worker for the filtered reads; the condition goes to the repository cache
        /// unchanged.
        /// </summary>
        private IReadOnlyList<DoSysBridgeExplorerColumn> RetrieveAllWhere(string sWhere)
        {
            var abwSysBridgeExplorerColumnCaches = GetRepositoryCache().ReadAllWhere(sWhere);

            var doSysBridgeExplorerColumns = new List<DoSysBridgeExplorerColumn>();

            // A null read from the repository becomes an empty read-only list.
            if(abwSysBridgeExplorerColumnCaches == null)
            {
                return doSysBridgeExplorerColumns.AsReadOnly();
            }

            foreach (var abwSysBridgeExplorerColumnPayloadCache in abwSysBridgeExplorerColumnCaches)
            {
                // See if we can create Domain Object from Payload Cache
                DoSysBridgeExplorerColumn doSysBridgeExplorerColumn = CreateDomainFromPayloadCache(abwSysBridgeExplorerColumnPayloadCache);
                // One failed conversion makes the whole call return null instead of a partial
                // list.
                if (doSysBridgeExplorerColumn == null)
                    return null;
                
                PostRetrieve(doSysBridgeExplorerColumn);
                doSysBridgeExplorerColumns.Add(doSysBridgeExplorerColumn);
            }
            
            return doSysBridgeExplorerColumns.AsReadOnly();
        }

        public override DoSysBridgeExplorerColumn Retrieve(int iColumnId)
        {
            // A non-null result from PreRetrieve is returned as it is, without reading the
            // repository.
            var preRetrieved = (DoSysBridgeExplorerColumn)PreRetrieve(iColumnId);
            if (preRetrieved != null)
                return preRetrieved;

            AbwSysBridgeExplorerColumnPayloadCache abwSysBridgeExplorerColumnCache = GetRepositoryCache().Read(iColumnId);
            // A missing record gives null, as does a failed conversion below.
            if (abwSysBridgeExplorerColumnCache == null)
                return null;

            DoSysBridgeExplorerColumn doSysBridgeExplorerColumn = CreateDomainFromPayloadCache(abwSysBridgeExplorerColumnCache);
            if (doSysBridgeExplorerColumn == null)
                return null;

            PostRetrieve(doSysBridgeExplorerColumn);
            return doSysBridgeExplorerColumn;
        }


        public override IReadOnlyList<DoSysBridgeExplorerColumn> RetrieveAll()
        {
            // This read has no null check on the repository result, unlike RetrieveAllWhere.
            IReadOnlyList<AbwSysBridgeExplorerColumnPayloadCache> abwSysBridgeExplorerColumnCaches = GetRepositoryCache().ReadAll();

            var doSysBridgeExplorerColumns = new List<DoSysBridgeExplorerColumn>();

            foreach (var abwSysBridgeExplorerColumnPayloadCache in abwSysBridgeExplorerColumnCaches)
            {
                // See if we can create Domain Object from Payload Cache
                DoSysBridgeExplorerColumn doSysBridgeExplorerColumn = CreateDomainFromPayloadCache(abwSysBridgeExplorerColumnPayloadCache);
                // One failed conversion makes the whole call return null.
                if (doSysBridgeExplorerColumn == null)
                    return null;
                
                PostRetrieve(doSysBridgeExplorerColumn);
                doSysBridgeExplorerColumns.Add(doSysBridgeExplorerColumn);
            }
            
            return doSysBridgeExplorerColumns.AsReadOnly();
        }

        public override bool Save(DoSysBridgeExplorerColumn doSysBridgeExplorerColumn)
        {
            bool bRetVal = false;

            // The domain object is used through its data-control interface to reach its payload
            // cache and record.
            IDoSysBridgeExplorerColumnDataControl doSysBridgeExplorerColumnDataControl = doSysBridgeExplorerColumn;
            AbwSysBridgeExplorerColumnRepositoryCache abwSysBridgeExplorerColumnCacheRepository = GetRepositoryCache();
            AbwSysBridgeExplorerColumnPayloadCache abwSysBridgeExplorerColumnPayloadCache = (AbwSysBridgeExplorerColumnPayloadCache)doSysBridgeExplorerColumnDataControl.GetPayloadCache();

            // Check status
            AbwSysBridgeExplorerColumnPayloadRecord abwSysBridgeExplorerColumnPayloadRecord = abwSysBridgeExplorerColumnPayloadCache.SysBridgeExplorerColumnPayloadRecord;
            bool bNewPayloadRecord = false;
            PayloadStatus payloadStatus = abwSysBridgeExplorerColumnPayloadRecord.Status;
            // New and AddToList both take the create path; every other status is saved as an
            // update.
            if ((payloadStatus == PayloadStatus.New) ||
                (payloadStatus == PayloadStatus.AddToList))
            {
                bNewPayloadRecord = true;
            }

            // PreSave can veto the save before any privilege is checked.
            if (!PreSave(doSysBridgeExplorerColumn, bNewPayloadRecord))
                return false;

            if (bNewPayloadRecord)
            {
                // Creating needs create privilege; without it an error is added to SysError and
                // nothing is written.
                if (!SysSecurity.CanCreate(PrivilegeType.SysBridgeExplorerColumn))
                {
                    SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(PrivilegeType.SysBridgeExplorerColumn) +
                                                     " create privilege for DoSysBridgeExplorerColumn");
                    return false;
                }
                bRetVal = abwSysBridgeExplorerColumnCacheRepository.Create(abwSysBridgeExplorerColumnPayloadCache);
            }
            else
            {
                // Updating needs write privilege instead.
                if (!SysSecurity.CanWrite(PrivilegeType.SysBridgeExplorerColumn))
                {
                    SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(PrivilegeType.SysBridgeExplorerColumn) +
                                                     " write privilege for DoSysBridgeExplorerColumn");
                    return false;
                }
                bRetVal = abwSysBridgeExplorerColumnCacheRepository.Update(abwSysBridgeExplorerColumnPayloadCache);
            }
            // PostSave runs only when the repository reports success and gets the same
            // new-or-existing flag.
            if (bRetVal)
                PostSave(doSysBridgeExplorerColumn, bNewPayloadRecord);

            return bRetVal;
        }

        public override bool Delete(int iColumnId)
        {
            // The privilege check comes first, so without delete privilege PreDelete is never
            // called.
            if (!SysSecurity.CanDelete(PrivilegeType.SysBridgeExplorerColumn))
            {
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(PrivilegeType.SysBridgeExplorerColumn) +
                                                 " delete privilege for DoSysBridgeExplorerColumn");
                return false;
            }

            if (!PreDelete(iColumnId))
                return false;

            bool bRetVal = GetRepositoryCache().Delete(iColumnId);
            // PostDelete runs only after a successful repository delete.
            if (bRetVal)
                PostDelete(iColumnId);

            return bRetVal;
        }

        #endregion

        private AbwSysBridgeExplorerColumnRepositoryCache GetRepositoryCache()
        {
            // The lock makes concurrent first calls get one repository cache instance.
            lock (m_RepoCacheLock)
            {
                if (m_RepoCache == null)
                {
                    m_RepoCache = new AbwSysBridgeExplorerColumnRepositoryCache(OnRepositoryErrorAction);
                }

                return m_RepoCache;
            }
        }
        /// <summary>
        /// Created on first use; read only through GetRepositoryCache.
        /// </summary>
        private AbwSysBridgeExplorerColumnRepositoryCache m_RepoCache;
        private Object m_RepoCacheLock = new Object();
    }
}
