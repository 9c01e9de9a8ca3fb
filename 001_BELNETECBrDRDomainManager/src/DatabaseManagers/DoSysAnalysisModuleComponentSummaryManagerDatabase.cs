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
    /// <see cref="DoSysAnalysisModuleComponentManager" />
    internal class DoSysAnalysisModuleComponentSummaryManagerDatabase:DoSysAnalysisModuleComponentSummaryManager
    {
        /// <summary>
        /// Serializes the lazy creation of the repository in GetRepository.
        /// </summary>
        private readonly object m_RepoLock = new object();
        /// <summary>
        /// Each summary manager owns its own context, built on a connection opened in the
        /// constructor, so its reads run in their own session rather than in a shared one.
        /// </summary>
        private readonly BrContext m_BrContext;
        
        /// <summary>
        /// Created on first use and bound to this manager's own context.
        /// </summary>
        private AbwSysAnalModuleComponentRepository m_AbwSysAnalModuleComponentRepository;

        /// <summary>
        /// The default constructor
        /// </summary>
        public DoSysAnalysisModuleComponentSummaryManagerDatabase()
        {
            // Create a valid connection
            var conn = SysDatabase.GetConnection();
            
            // Create a new context so we can manage our own session
            m_BrContext = new BrContext(conn);
        }

        /// <summary>
        /// This function will retrieve an instance of <see cref="DoSysAnalysisModuleComponentSummary" />
        /// whose <see cref="DoSysAnalysisModuleComponentSummary.ComponentGuid" /> matches the passed in sComponentGuid.
        /// If no matching record exists in this manager's data source, null is returned.
        /// </summary>
        /// <param name="sComponentGuid">The ComponentGuid.</param>
        /// <returns>An instance of <see cref="DoSysAnalysisModuleComponentSummary" /> with a 
        /// <see cref="DoSysAnalysisModuleComponentSummary.ComponentGuid" /> matching the
        /// passed in sComponentGuid, or null if no matching record exists in this manager's data source.
        /// </returns>
        public override DoSysAnalysisModuleComponentSummary Retrieve(string sComponentGuid)
        {
            // Read from source
            var payloadRecord = GetRepository().Read(sComponentGuid);

            // Create the domain object
            return CreateDomainSummaryFromPayload(payloadRecord);
        }

        /// <summary>
        /// This function will retrieve all instances of <see cref="DoSysAnalysisModuleComponentSummary" />
        /// including all child instances. If no records exist in this manager's data source, then an
        /// empty read-only-list of type <see cref="IReadOnlyList{T}" /> is returned.
        /// </summary>
        /// <returns>A list of type <see cref="IReadOnlyList{T}" /> containing all records
        /// of <see cref="DoSysAnalysisModuleComponentSummary" />, or an empty read-only-list of 
        /// type <see cref="IReadOnlyList{T}" /> if no records exist in this manager's data source.
        /// </returns>
        public override IReadOnlyList<DoSysAnalysisModuleComponentSummary> RetrieveAll()
        {
            // Read from source
            var payloadRecords = GetRepository().ReadAll();
            // Every payload is converted without a null check, so whatever
            // CreateDomainSummaryFromPayload returns, null included, goes straight into the list.
            var returnList = new List<DoSysAnalysisModuleComponentSummary>();

            // Iterate over payloads to create domain objects
            foreach (var payloadRecord in payloadRecords)
            {
                // Create the domain object
                var newDomain = CreateDomainSummaryFromPayload(payloadRecord);
                // Unlike the full managers, no PreRetrieve or PostRetrieve hook runs here.
                // Summaries are built directly from the payloads.
                returnList.Add(newDomain);
            }

            // Return
            return returnList.AsReadOnly();
        }

        /// <summary>
        /// This function will retrieve an individual payload instance that matches the passed in sComponentGuid.
        /// </summary>
        /// <param name="sComponentGuid">The ComponentGuid.</param>
        /// <returns>
        /// An instance of <see cref="AbwSysAnalModuleComponentPayload" /> with a
        /// ComponentGuid matching the passed in sComponentGuid.
        /// </returns>
        public override AbwSysAnalModuleComponentPayload RetrievePayload(string sComponentGuid)
        {
            // Read from source
            return GetRepository().Read(sComponentGuid);
        }

        /// <summary>
        /// This function will retrieve all instances of <see cref="AbwSysAnalModuleComponentPayload" />
        /// including all child instances. If no records exist in this manager's data source, then an
        /// empty read-only-list of type <see cref="IReadOnlyList{T}" /> is returned.
        /// </summary>
        /// <returns>A list of type <see cref="IReadOnlyList{T}" /> containing all records
        /// of <see cref="AbwSysAnalModuleComponentPayload" />, or an empty read-only-list of 
        /// type <see cref="IReadOnlyList{T}" /> if no records exist in this manager's data source.
        /// </returns>
        public override IReadOnlyList<AbwSysAnalModuleComponentPayload> RetrieveAllPayloads()
        {
            // Read from source
            return GetRepository().ReadAll();
        }

        /// <summary>
        /// Gets the repository.
        /// </summary>
        /// <returns></returns>
        private AbwSysAnalModuleComponentRepository GetRepository()
        {
            // Creation happens under the lock, so concurrent first callers get the same repository
            // instance.
            lock (m_RepoLock)
            {
                // Return this if it already exists
                if (m_AbwSysAnalModuleComponentRepository != null) { return m_AbwSysAnalModuleComponentRepository; }

                // Create
                m_AbwSysAnalModuleComponentRepository = new AbwSysAnalModuleComponentRepository(m_BrContext,
                                                                                                OnRepositoryErrorAction);

                // Return
                return m_AbwSysAnalModuleComponentRepository;
            }
        }
    }
}
