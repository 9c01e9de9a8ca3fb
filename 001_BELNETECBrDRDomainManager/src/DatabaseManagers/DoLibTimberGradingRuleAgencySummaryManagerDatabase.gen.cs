/*
 * Serves read-only summary views of timber grading rule agency records directly from a database
 * repository, with no cache layer. The constructor fetches a connection and wraps it in a
 * BrContext. The first retrieval call builds the repository on that context, and every later call
 * reuses it. The domain methods read payloads and turn each one into a summary through the
 * inherited CreateDomainSummaryFromPayload. The payload methods return the repository's results
 * unchanged. Repository errors go to the inherited OnRepositoryErrorAction.
 */
namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
	using System.Diagnostics.CodeAnalysis;
	using System.Collections.Generic;
	using BELNETEC.BrDR.Sys;
	using BELNETEC.BrDR.Sys.Database;
	using BELNETEC.BrDR.Sys.Error;
	using BELNETEC.BrDR.Sys.Push;
	using BELNETEC.BrDR.Sys.Security;
	using BELNETEC.BrDR.Payload;
	using BELNETEC.BrDR.Payload.Cache;
	using BELNETEC.BrDR.Payload.General;
	using BELNETEC.BrDR.Payload.Library;
	using BELNETEC.BrDR.Payload.Package;
	using BELNETEC.BrDR.Repository;
	using BELNETEC.BrDR.Repository.Cache;
	using BELNETEC.BrDR.Repository.General;
	using BELNETEC.BrDR.Repository.Library;
	using BELNETEC.BrDR.Repository.Package;
	using BELNETEC.BrDR.Domain.Manager.BaseManagers;
	using BELNETEC.BrDR.Domain.General;
	using BELNETEC.BrDR.Domain.Library;
	using BELNETEC.BrDR.Domain.Package;

	/// <summary>
	/// DoLibTimberGradingRuleAgencySummaryManagerDatabase
	/// </summary>
	[SuppressMessage("ReSharper", "InvertIf")]
	[SuppressMessage("ReSharper", "RedundantNameQualifier")]
	[SuppressMessage("ReSharper", "RedundantStringFormatCall")]
	[SuppressMessage("ReSharper", "RedundantStringFormatCall")]
	[SuppressMessage("ReSharper", "RedundantUnsafeContext")]
	[SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
	[SuppressMessage("ReSharper", "UseStringInterpolation")]
	[SuppressMessage("ReSharper", "UseStringInterpolation")]
	[SuppressMessage("ReSharper", "ConvertIfStatementToReturnStatement")]
	[SuppressMessage("ReSharper", "ConvertIfStatementToReturnStatement")]
	[SuppressMessage("ReSharper", "ConvertIfStatementToReturnStatement")]
	[SuppressMessage("ReSharper", "ConvertIfStatementToReturnStatement")]
	[SuppressMessage("ReSharper", "ConvertIfStatementToReturnStatement")]
	[SuppressMessage("ReSharper", "ConvertIfStatementToReturnStatement")]
	[SuppressMessage("ReSharper", "ConditionIsAlwaysTrueOrFalse")]
	[SuppressMessage("ReSharper", "ConditionIsAlwaysTrueOrFalse")]
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	[SuppressMessage("ReSharper", "ConvertCastToAsWithNotNullCheck")]
	[SuppressMessage("ReSharper", "ConvertIfStatementToReturnStatement")]
	[SuppressMessage("ReSharper", "FunctionNeverReturns")]
	[SuppressMessage("ReSharper", "HeuristicUnreachableCode")]
	[SuppressMessage("ReSharper", "PossibleNullReferenceException")]
	[SuppressMessage("ReSharper", "ConvertIfStatementToNullCoalescingAssignment")]
	[SuppressMessage("ReSharper", "MergeIntoNegatedPattern")]
	[SuppressMessage("ReSharper", "ConstantConditionalAccessQualifier")]
	[SuppressMessage("ReSharper", "ConstantNullCoalescingCondition")]
	[SuppressMessage("ReSharper", "RedundantTypeArgumentsOfMethod")]
	[SuppressMessage("ReSharper", "NotAccessedField.Local")]
	internal class DoLibTimberGradingRuleAgencySummaryManagerDatabase :DoLibTimberGradingRuleAgencySummaryManager
	{
		// Set once in the constructor and passed to the repository when GetRepository first builds
		// it, so all reads by this manager share this context.
		private BrContext            m_BrContext;
		// Null until the first retrieval call. After that it holds the single repository instance
		// this manager uses.
		private AbwLibTimberGradRuleAgncyRepository m_AbwLibTimberGradRuleAgncyRepository;

		// Guards the null check and the assignment in GetRepository, so two threads making the
		// first call at the same moment cannot each build their own repository.
		private object m_RepoLock = new object();

		/// <summary>
		/// DoLibTimberGradingRuleAgencySummaryManagerDatabase constructor
		/// </summary>
		public DoLibTimberGradingRuleAgencySummaryManagerDatabase()
		{
			// The connection is fetched eagerly here, while the repository that depends on the
			// context is built later, on first use.
			var connection = SysDatabase.GetConnection();
			m_BrContext = new BrContext(connection);
		}

		/// <summary>
		/// Retrieve a Domain object using the standard ID
		/// </summary>
		/// <returns>DoLibTimberGradingRuleAgencySummary object</returns>
		public override DoLibTimberGradingRuleAgencySummary Retrieve(int iTimberGradingRuleAgencyId)
		{
			// There is no null check between the read and the factory, so whatever Read returns
			// for an id, including an unknown one, goes straight into
			// CreateDomainSummaryFromPayload.
			AbwLibTimberGradRuleAgncyPayload payload = GetRepository().Read(iTimberGradingRuleAgencyId);
			DoLibTimberGradingRuleAgencySummary doLibTimberGradingRuleAgencySummary = CreateDomainSummaryFromPayload(payload);
			return doLibTimberGradingRuleAgencySummary;
		}

		/// <summary>
		/// Retrieve all DoLibTimberGradingRuleAgencySummary objects
		/// </summary>
		/// <returns>IReadOnlyList&lt;DoLibTimberGradingRuleAgencySummary&gt;</returns>
		public override IReadOnlyList<DoLibTimberGradingRuleAgencySummary> RetrieveAll()
		{
			// Each payload yields exactly one entry, in the order the repository returned them. No
			// PostRetrieve hook runs and no factory result is filtered. An empty read gives an
			// empty list, not null.
			var payloads = GetRepository().ReadAll();
			var doLibTimberGradingRuleAgencySummarys = new List<DoLibTimberGradingRuleAgencySummary>();

			foreach (var payload in payloads)
			{
				var doLibTimberGradingRuleAgencySummary = CreateDomainSummaryFromPayload(payload);
				doLibTimberGradingRuleAgencySummarys.Add(doLibTimberGradingRuleAgencySummary);
			}

			// A new list is built on every call and exposed read-only, so callers cannot add or
			// remove entries.
			return doLibTimberGradingRuleAgencySummarys.AsReadOnly();
		}

		/// <summary>
		/// Retrieve a Domain object using the standard ID and return the payload
		/// </summary>
		/// <returns>AbwLibTimberGradRuleAgncyPayload object</returns>
		[SuppressMessage("ReSharper", "InconsistentNaming")]
		public override AbwLibTimberGradRuleAgncyPayload RetrievePayload(int iTimberGradingRuleAgencyId)
		{
			// Skips summary construction and hands back the raw payload, for callers that need the
			// stored fields directly.
			return GetRepository().Read(iTimberGradingRuleAgencyId);
		}

		/// <summary>
		/// Retrieve all Payloads
		/// </summary>
		/// <returns>IReadOnlyList&lt;AbwLibTimberGradRuleAgncyPayload&gt;</returns>
		[SuppressMessage("ReSharper", "InconsistentNaming")]
		public override IReadOnlyList<AbwLibTimberGradRuleAgncyPayload> RetrieveAllPayloads()
		{
			// Returns the repository's list as is. No domain summaries are created.
			return GetRepository().ReadAll();
		}

		private AbwLibTimberGradRuleAgncyRepository GetRepository()
		{
			// The whole check-and-create runs inside the lock, so even calls that find the
			// repository already built take the lock.
			lock (m_RepoLock)
			{
				if (m_AbwLibTimberGradRuleAgncyRepository != null)
				{
					return m_AbwLibTimberGradRuleAgncyRepository;
				}

				// Built with the constructor's context and the inherited error callback. Because
				// of the lock and the null check above, this runs at most once per manager
				// instance.
				m_AbwLibTimberGradRuleAgncyRepository = new AbwLibTimberGradRuleAgncyRepository(m_BrContext, OnRepositoryErrorAction);

				return m_AbwLibTimberGradRuleAgncyRepository;
			}
		}
	}
}
