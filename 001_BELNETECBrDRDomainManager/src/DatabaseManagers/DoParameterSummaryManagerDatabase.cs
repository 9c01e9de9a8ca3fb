/*
 * Serves parameter records either as summary domain objects or as raw payloads. It reads them
 * through an AbwParameterRepository that works on a database context rather than a repository
 * cache. The constructor builds that context from SysDatabase's connection, and the repository is
 * created from it on first use. The manager only reads.
 */
namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    using BELNETEC.BrDR.Domain.General;
    using BELNETEC.BrDR.Domain.Manager.BaseManagers;
    using BELNETEC.BrDR.Payload.General;
    using BELNETEC.BrDR.Repository;
    using BELNETEC.BrDR.Repository.General;
    using BELNETEC.BrDR.Sys.Database;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    internal class DoParameterSummaryManagerDatabase : DoParameterSummaryManager
    {
        /// <summary>
        /// Built once in the constructor and handed to the repository when GetRepository first
        /// creates it.
        /// </summary>
        private BrContext m_BrContext;
        private object m_RepoLock = new object();
        private AbwParameterRepository m_AbwParameterRepository;

        public DoParameterSummaryManagerDatabase()
        {
            IDbConnection dbConnection = SysDatabase.GetConnection();
            m_BrContext = new BrContext(dbConnection);
        }

        public override DoParameterSummary Retrieve(int iParameterId)
        {
            // The payload from Read is passed on as is, including when it is null.
            AbwParameterPayload payload = GetRepository().Read(iParameterId);
            return CreateDomainSummaryFromPayload(payload);
        }

        public override IReadOnlyList<DoParameterSummary> RetrieveAll()
        {
            IReadOnlyList<AbwParameterPayload> payloads = GetRepository().ReadAll();
            List<DoParameterSummary> results = new List<DoParameterSummary>();
            foreach (AbwParameterPayload payload in payloads)
            {
                // Each summary is added as returned, and unlike the cache-based managers the list
                // is never cut short by a failed conversion.
                DoParameterSummary doParameterSummary = CreateDomainSummaryFromPayload(payload);
                results.Add(doParameterSummary);
            }
            return results.AsReadOnly();
        }
       
        public override AbwParameterPayload RetrievePayload(int iParameterId)
        {
            return GetRepository().Read(iParameterId);
        }

        public override IReadOnlyList<AbwParameterPayload> RetrieveAllPayloads()
        {
            return GetRepository().ReadAll();
        }

        public override IReadOnlyList<AbwParameterPayload> RetrieveAllPayloadsForSystemExport()
        {
            AbwParameterRepository parameterRepository = GetRepository();
            // Selects the rows whose field_name is one of six listed values; ToList copies the
            // results into a new list before it is wrapped read-only.
            string whereClause = "field_name = 'district' OR field_name = 'county' OR field_name = 'custodian' OR field_name = 'adminarea' OR field_name = 'nhs_ind' OR field_name = 'funcclass'";
            return parameterRepository.ReadAllWhere(whereClause).ToList().AsReadOnly();
        }
        private AbwParameterRepository GetRepository()
        {
            // The lock ensures that concurrent first calls create only one repository, all built
            // on the same m_BrContext.
            lock(m_RepoLock)
            {
                if (m_AbwParameterRepository != null)
                {
                    return m_AbwParameterRepository;
                }

                m_AbwParameterRepository = new AbwParameterRepository(m_BrContext, OnRepositoryErrorAction);
                return m_AbwParameterRepository;
            }
        }

    }
}
