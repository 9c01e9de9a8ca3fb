/*
 * Serves timber sawn material view records as summaries read straight from a database repository.
 * The constructor gets a connection from SysDatabase and wraps it in a BrContext. The first call
 * to GetRepository builds the repository on that context under a lock, and later calls reuse it.
 * RetrieveAll maps each payload through the inherited CreateDomainSummaryFromPayload, while
 * RetrieveAllPayloads returns the payloads unmapped. Repository errors are reported through the
 * inherited OnRepositoryErrorAction.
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
	/// DoLibTimberSawnMaterialViewSummaryManagerDatabase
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
	internal class DoLibTimberSawnMaterialViewSummaryManagerDatabase :DoLibTimberSawnMaterialViewSummaryManager
	{
		// Built in the constructor and passed to the repository on its first creation, so all
		// reads use this one context.
		private BrContext                  m_BrContext;
		// Null until the first retrieval call. From then on it is the only repository this manager
		// uses.
		private AbwVLibMatlTimberSawnRepository m_AbwVLibMatlTimberSawnRepository;

		// Makes the check-and-create in GetRepository atomic, so concurrent first calls cannot
		// produce two repositories.
		private object m_RepoLock = new object();

		/// <summary>
		/// DoLibTimberSawnMaterialViewSummaryManagerDatabase constructor
		/// </summary>
		public DoLibTimberSawnMaterialViewSummaryManagerDatabase()
		{
			// The connection is taken at construction. The repository that needs it is built
			// later, on demand.
			var connection = SysDatabase.GetConnection();
			m_BrContext = new BrContext(connection);
		}

		/// <summary>
		/// Retrieve all DoLibTimberSawnMaterialViewSummary objects
		/// </summary>
		/// <returns>IReadOnlyList&lt;DoLibTimberSawnMaterialViewSummary&gt;</returns>
		public override IReadOnlyList<DoLibTimberSawnMaterialViewSummary> RetrieveAll()
		{
			// Fetches every record the repository provides. No id or name lookup exists on this
			// manager.
			var payloads = GetRepository().ReadAll();
			var doLibTimberSawnMaterialViewSummarys = new List<DoLibTimberSawnMaterialViewSummary>();

			foreach (var payload in payloads)
			{
				// The factory result is added as is, with no null check and no post-retrieve hook,
				// so each payload produces exactly one entry in repository order.
				var doLibTimberSawnMaterialViewSummary = CreateDomainSummaryFromPayload(payload);
				doLibTimberSawnMaterialViewSummarys.Add(doLibTimberSawnMaterialViewSummary);
			}

			// Returns a new read-only list per call. An empty read gives an empty list, never null
			// from this method.
			return doLibTimberSawnMaterialViewSummarys.AsReadOnly();
		}

		/// <summary>
		/// Retrieve all Payloads
		/// </summary>
		/// <returns>IReadOnlyList&lt;AbwVLibMatlTimberSawnPayload&gt;</returns>
		[SuppressMessage("ReSharper", "InconsistentNaming")]
		public override IReadOnlyList<AbwVLibMatlTimberSawnPayload> RetrieveAllPayloads()
		{
			// Hands back the repository's list without building summaries, for callers that work
			// on payload fields directly.
			return GetRepository().ReadAll();
		}

		private AbwVLibMatlTimberSawnRepository GetRepository()
		{
			// Every call takes the lock, even when the repository has already been created.
			lock (m_RepoLock)
			{
				if (m_AbwVLibMatlTimberSawnRepository != null)
				{
					return m_AbwVLibMatlTimberSawnRepository;
				}

				// Uses the constructor's context and the inherited error callback. The guarded
				// null check means this runs once per manager instance.
				m_AbwVLibMatlTimberSawnRepository = new AbwVLibMatlTimberSawnRepository(m_BrContext, OnRepositoryErrorAction);

				return m_AbwVLibMatlTimberSawnRepository;
			}
		}
	}
}
