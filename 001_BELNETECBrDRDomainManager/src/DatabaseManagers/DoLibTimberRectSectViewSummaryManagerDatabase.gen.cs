/*
 * Reads timber rectangular shape view records as summaries straight from a database repository.
 * The constructor takes a connection from SysDatabase and wraps it in a BrContext. The repository
 * is built on that context the first time GetRepository runs, under a lock, and is reused
 * afterwards. RetrieveAll maps each payload to a summary with the inherited
 * CreateDomainSummaryFromPayload, and RetrieveAllPayloads returns the payloads without mapping.
 * This manager has no lookup by id.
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
	/// DoLibTimberRectangularShapeViewSummaryManagerDatabase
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
	internal class DoLibTimberRectangularShapeViewSummaryManagerDatabase :DoLibTimberRectangularShapeViewSummaryManager
	{
		// Created once per manager in the constructor and passed to the repository when it is
		// first built.
		private BrContext                     m_BrContext;
		// Null before the first retrieval, then the single repository instance that both retrieval
		// methods share.
		private AbwVLibTmbrRectBeamShapeRepository m_AbwVLibTmbrRectBeamShapeRepository;

		// Keeps the check-and-create in GetRepository atomic, so parallel first calls cannot
		// create two repositories.
		private object m_RepoLock = new object();

		/// <summary>
		/// DoLibTimberRectangularShapeViewSummaryManagerDatabase constructor
		/// </summary>
		public DoLibTimberRectangularShapeViewSummaryManagerDatabase()
		{
			// Only the context is prepared here. The repository is deferred until it is needed.
			var connection = SysDatabase.GetConnection();
			m_BrContext = new BrContext(connection);
		}

		/// <summary>
		/// Retrieve all DoLibTimberRectangularShapeViewSummary objects
		/// </summary>
		/// <returns>IReadOnlyList&lt;DoLibTimberRectangularShapeViewSummary&gt;</returns>
		public override IReadOnlyList<DoLibTimberRectangularShapeViewSummary> RetrieveAll()
		{
			// Reads every row the repository exposes. There is no filter or paging here.
			var payloads = GetRepository().ReadAll();
			var doLibTimberRectangularShapeViewSummarys = new List<DoLibTimberRectangularShapeViewSummary>();

			foreach (var payload in payloads)
			{
				// Each factory result is added without a null check and without a post-retrieve
				// hook, so the output has one entry per payload in repository order.
				var doLibTimberRectangularShapeViewSummary = CreateDomainSummaryFromPayload(payload);
				doLibTimberRectangularShapeViewSummarys.Add(doLibTimberRectangularShapeViewSummary);
			}

			// A new read-only wrapper is returned each call. An empty read returns an empty list,
			// not null.
			return doLibTimberRectangularShapeViewSummarys.AsReadOnly();
		}

		/// <summary>
		/// Retrieve all Payloads
		/// </summary>
		/// <returns>IReadOnlyList&lt;AbwVLibTmbrRectBeamShapePayload&gt;</returns>
		[SuppressMessage("ReSharper", "InconsistentNaming")]
		public override IReadOnlyList<AbwVLibTmbrRectBeamShapePayload> RetrieveAllPayloads()
		{
			// Returns the repository's list directly, for callers that want payloads instead of
			// summaries.
			return GetRepository().ReadAll();
		}

		private AbwVLibTmbrRectBeamShapeRepository GetRepository()
		{
			// The lock is taken on every call, including when the repository already exists.
			lock (m_RepoLock)
			{
				if (m_AbwVLibTmbrRectBeamShapeRepository != null)
				{
					return m_AbwVLibTmbrRectBeamShapeRepository;
				}

				// Combines the constructor's context with the inherited error callback. Guarded by
				// the lock and null check, so it runs once per manager instance.
				m_AbwVLibTmbrRectBeamShapeRepository = new AbwVLibTmbrRectBeamShapeRepository(m_BrContext, OnRepositoryErrorAction);

				return m_AbwVLibTmbrRectBeamShapeRepository;
			}
		}
	}
}
