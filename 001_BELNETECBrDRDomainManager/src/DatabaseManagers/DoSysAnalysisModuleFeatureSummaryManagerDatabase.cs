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
    /// <see cref="DoSysAnalysisModuleFeatureManager" />
    internal class DoSysAnalysisModuleFeatureSummaryManagerDatabase : DoSysAnalysisModuleFeatureSummaryManager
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
        private AbwSysAnalModuleFeatureRepository m_AbwSysAnalModuleFeatureRepository;

        /// <summary>
        /// The default constructor
        /// </summary>
        public DoSysAnalysisModuleFeatureSummaryManagerDatabase()
        {
            // Create a valid connection
            var conn = SysDatabase.GetConnection();
            
            // Create a new context so we can manage our own session
            m_BrContext = new BrContext(conn);
        }

        /// <summary>
        /// This function will retrieve an instance of <see cref="DoSysAnalysisModuleFeatureSummary" />
        /// whose <see cref="DoSysAnalysisModuleFeatureSummary.ModuleFeatureId" /> matches the passed in iModuleFeatureId.
        /// If no matching record exists in this manager's data source, null is returned.
        /// </summary>
        /// <param name="iModuleFeatureId">The ModuleFeatureId.</param>
        /// <returns>An instance of <see cref="DoSysAnalysisModuleFeatureSummary" /> with a 
        /// <see cref="DoSysAnalysisModuleFeatureSummary.ModuleFeatureId" /> matching the
        /// passed in iModuleFeatureId, or null if no matching record exists in this manager's data source.
        /// </returns>
        public override DoSysAnalysisModuleFeatureSummary Retrieve(int iModuleFeatureId)
        {
            // Read from source
            var payloadRecord = GetRepository().Read(iModuleFeatureId);

            // Create the domain object
            return CreateDomainSummaryFromPayload(payloadRecord);
        }

        /// <summary>
        /// This function will retrieve all instances of <see cref="DoSysAnalysisModuleFeatureSummary" />
        /// including all child instances. If no records exist in this manager's data source, then an
        /// empty read-only-list of type <see cref="IReadOnlyList{T}" /> is returned.
        /// </summary>
        /// <returns>A list of type <see cref="IReadOnlyList{T}" /> containing all records
        /// of <see cref="DoSysAnalysisModuleFeatureSummary" />, or an empty read-only-list of 
        /// type <see cref="IReadOnlyList{T}" /> if no records exist in this manager's data source.
        /// </returns>
        public override IReadOnlyList<DoSysAnalysisModuleFeatureSummary> RetrieveAll()
        {
            // Read from source
            var payloadRecords = GetRepository().ReadAll();
            // Every payload is converted without a null check, so whatever
            // CreateDomainSummaryFromPayload returns goes straight into the list.
            var returnList = new List<DoSysAnalysisModuleFeatureSummary>();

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
        /// This function will retrieve an individual payload instance that matches the passed in iModuleFeatureId.
        /// </summary>
        /// <param name="iModuleFeatureId">The ModuleFeatureId.</param>
        /// <returns>
        /// An instance of <see cref="AbwSysAnalModuleFeaturePayload" /> with a
        /// ModuleFeatureId matching the passed in iModuleFeatureId.
        /// </returns>
        public override AbwSysAnalModuleFeaturePayload RetrievePayload(int iModuleFeatureId)
        {
            // Read from source
            return GetRepository().Read(iModuleFeatureId);
        }

        /// <summary>
        /// This function will retrieve all instances of <see cref="AbwSysAnalModuleFeaturePayload" />
        /// including all child instances. If no records exist in this manager's data source, then an
        /// empty read-only-list of type <see cref="IReadOnlyList{T}" /> is returned.
        /// </summary>
        /// <returns>A list of type <see cref="IReadOnlyList{T}" /> containing all records
        /// of <see cref="AbwSysAnalModuleFeaturePayload" />, or an empty read-only-list of 
        /// type <see cref="IReadOnlyList{T}" /> if no records exist in this manager's data source.
        /// </returns>
        public override IReadOnlyList<AbwSysAnalModuleFeaturePayload> RetrieveAllPayloads()
        {
            // Read from source
            return GetRepository().ReadAll();
        }

        /// <summary>
        /// Gets the repository.
        /// </summary>
        /// <returns></returns>
        private AbwSysAnalModuleFeatureRepository GetRepository()
        {
            // Creation happens under the lock, so concurrent first callers get the same repository
            // instance.
            lock (m_RepoLock)
            {
                // Return this if it already exists
                if (m_AbwSysAnalModuleFeatureRepository != null) { return m_AbwSysAnalModuleFeatureRepository; }

                // Create
                m_AbwSysAnalModuleFeatureRepository = new AbwSysAnalModuleFeatureRepository(m_BrContext,
                                                                                                OnRepositoryErrorAction);

                // Return
                return m_AbwSysAnalModuleFeatureRepository;
            }
        }
    }
}
