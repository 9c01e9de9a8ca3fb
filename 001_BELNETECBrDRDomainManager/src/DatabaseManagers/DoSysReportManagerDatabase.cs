/*
 * Gives read access to SysReport domain objects through a repository cache that is created on
 * first use and shared by both read methods of an instance. Retrieve asks PreRetrieve before the
 * cache and runs PostRetrieve only on objects it builds itself. RetrieveAll converts every cached
 * payload and returns the list read-only.
 */
using System;
using System.Collections.Generic;
using BELNETEC.BrDR.Repository.Sys;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Payload.Sys;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Domain.Sys;
using BELNETEC.BrDR.Domain;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    internal class DoSysReportManagerDatabase : BaseManagers.DoSysReportManager
    {
        // to protect from competing threads creating the repository cache at the same time
        private object m_RepoCacheLock = new object();

        #region Cache-based Repository Methods

        public override DoSysReport Retrieve(Int32 iSysReportId)
        {
            // A PreRetrieve hit is returned directly, without reading the cache or calling
            // PostRetrieve.
            DoSysReport doSysReport = (DoSysReport)PreRetrieve(iSysReportId);
            if (doSysReport != null)
            {
                return doSysReport;
            }

            // Returns null when the cache has no record for the id or when the payload converts to
            // null.
            AbwSysReportPayloadCache payloadCache = GetRepositoryCache().Read(iSysReportId);
            if (payloadCache == null)
            {
                return null;
            }

            DoSysReport newDoSysReport = CreateDomainFromPayloadCache(payloadCache);
            if (newDoSysReport == null)
            {
                return null;
            }

            PostRetrieve(newDoSysReport);

            return newDoSysReport;
        }

        public override IReadOnlyList<DoSysReport> RetrieveAll()
        {
            // PreRetrieve is skipped here; each payload is converted and then passed through
            // PostRetrieve before it is added.
            IReadOnlyList<AbwSysReportPayloadCache> list = GetRepositoryCache().ReadAll();
            List<DoSysReport> listDoSysReports = new List<DoSysReport>();
            foreach (AbwSysReportPayloadCache payloadCache in list)
            {
                DoSysReport doSysReport = CreateDomainFromPayloadCache(payloadCache);
                // One failed conversion makes the whole call return null instead of a shorter
                // list.
                if (doSysReport == null)
                {
                    return null;
                }

                PostRetrieve(doSysReport);

                listDoSysReports.Add(doSysReport);
            }
            return listDoSysReports.AsReadOnly();
        }

        #endregion // Cache-based Repository Methods

        #region RepositoryCache methods

        private AbwSysReportRepositoryCache m_RepoCache = null;
        private AbwSysReportRepositoryCache GetRepositoryCache()
        {
            // Lazily creates the single cache for this instance under m_RepoCacheLock, passing the
            // base class's OnRepositoryErrorAction.
            lock (m_RepoCacheLock)
            {
                if (m_RepoCache == null)
                {
                    m_RepoCache = new AbwSysReportRepositoryCache(this.OnRepositoryErrorAction);
                }
                return m_RepoCache;
            }
        }

        #endregion // RepositoryCache methods
    }
}
