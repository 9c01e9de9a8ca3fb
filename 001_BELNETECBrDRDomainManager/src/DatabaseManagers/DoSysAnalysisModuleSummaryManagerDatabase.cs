using System.Collections.Generic;
using System.Data.Common;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Domain.Sys;
using BELNETEC.BrDR.Payload.Sys;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Sys;
using BELNETEC.BrDR.Sys.Database;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    // This is for database implementation, I think. It is possible to do the same in cache also,
    // but summary is generally only used for list displays so we want speed
    /// <see cref="DoSysAnalysisModuleManager" />
    internal class DoSysAnalysisModuleSummaryManagerDatabase:DoSysAnalysisModuleSummaryManager
    {
        /// <summary>
        /// Serializes the lazy creation of the repository in GetRepository.
        /// </summary>
        private readonly object m_RepoLock = new object();
        /// <summary>
        /// This manager owns its own context, built on a connection opened in the constructor, so
        /// its reads run in their own session.
        /// </summary>
        private readonly BrContext m_BrContext;
        
        /// <summary>
        /// Created on first use and bound to this manager's own context.
        /// </summary>
        private AbwSysAnalysisModuleRepository m_AbwSysAnalysisModuleRepository;

        /// <summary>
        /// The default constructor
        /// </summary>
        public DoSysAnalysisModuleSummaryManagerDatabase()
        {
            // Create a valid connection
            var conn = SysDatabase.GetConnection();
            
            // Create a new context so we can manage our own session
            m_BrContext = new BrContext(conn);
        }

        /// <summary>
        /// This function will retrieve an instance of <see cref="DoSysAnalysisModuleSummary" />
        /// whose <see cref="DoSysAnalysisModuleSummary.ModuleGuid" /> matches the passed in sModuleGuid.
        /// If no matching record exists in this manager's data source, null is returned.
        /// </summary>
        /// <param name="sModuleGuid">The ModuleGuid.</param>
        /// <returns>An instance of <see cref="DoSysAnalysisModuleSummary" /> with a 
        /// <see cref="DoSysAnalysisModuleSummary.ModuleGuid" /> matching the
        /// passed in sModuleGuid, or null if no matching record exists in this manager's data source.
        /// </returns>
        public override DoSysAnalysisModuleSummary Retrieve(string sModuleGuid)
        {
            // Read from source
            var payloadRecord = GetRepository().Read(sModuleGuid);

            // Create the domain object
            return CreateDomainSummaryFromPayload(payloadRecord);
        }

        /// <summary>
        /// This function will retrieve all instances of <see cref="DoSysAnalysisModuleSummary" />
        /// including all child instances. If no records exist in this manager's data source, then an
        /// empty read-only-list of type <see cref="IReadOnlyList{T}" /> is returned.
        /// </summary>
        /// <returns>A list of type <see cref="IReadOnlyList{T}" /> containing all records
        /// of <see cref="DoSysAnalysisModuleSummary" />, or an empty read-only-list of 
        /// type <see cref="IReadOnlyList{T}" /> if no records exist in this manager's data source.
        /// </returns>
        public override IReadOnlyList<DoSysAnalysisModuleSummary> RetrieveAll()
        {
            // Read from source
            var payloadRecords = GetRepository().ReadAll();
            // Every payload is converted without a null check, so whatever
            // CreateDomainSummaryFromPayload returns goes straight into the list.
            var returnList = new List<DoSysAnalysisModuleSummary>();

            // Iterate over payloads to create domain objects
            foreach (var payloadRecord in payloadRecords)
            {
                // Create the domain object
                var newDomain = CreateDomainSummaryFromPayload(payloadRecord);
                // No PreRetrieve or PostRetrieve hook runs for summaries. They are built directly
                // from the payloads.
                returnList.Add(newDomain);
            }

            // Return
            return returnList.AsReadOnly();
        }

        /// <summary>
        /// This function will retrieve an individual payload instance that matches the passed in sModuleGuid.
        /// </summary>
        /// <param name="sModuleGuid">The ModuleGuid.</param>
        /// <returns>
        /// An instance of <see cref="AbwSysAnalysisModulePayload" /> with a
        /// ModuleGuid matching the passed in sModuleGuid.
        /// </returns>
        public override AbwSysAnalysisModulePayload RetrievePayload(string sModuleGuid)
        {
            // Read from source
            return GetRepository().Read(sModuleGuid);
        }

        /// <summary>
        /// This function will retrieve all instances of <see cref="AbwSysAnalysisModulePayload" />
        /// including all child instances. If no records exist in this manager's data source, then an
        /// empty read-only-list of type <see cref="IReadOnlyList{T}" /> is returned.
        /// </summary>
        /// <returns>A list of type <see cref="IReadOnlyList{T}" /> containing all records
        /// of <see cref="AbwSysAnalysisModulePayload" />, or an empty read-only-list of 
        /// type <see cref="IReadOnlyList{T}" /> if no records exist in this manager's data source.
        /// </returns>
        public override IReadOnlyList<AbwSysAnalysisModulePayload> RetrieveAllPayloads()
        {
            // Read from source
            return GetRepository().ReadAll();
        }

        /// <summary>
        /// Gets the repository.
        /// </summary>
        /// <returns></returns>
        private AbwSysAnalysisModuleRepository GetRepository()
        {
            // Creation happens under the lock, so concurrent first callers get the same repository
            // instance.
            lock (m_RepoLock)
            {
                // Return this if it already exists
                if (m_AbwSysAnalysisModuleRepository != null) { return m_AbwSysAnalysisModuleRepository; }

                // Create
                m_AbwSysAnalysisModuleRepository = new AbwSysAnalysisModuleRepository(m_BrContext,
                                                                                                OnRepositoryErrorAction);

                // Return
                return m_AbwSysAnalysisModuleRepository;
            }
        }
    }
}
