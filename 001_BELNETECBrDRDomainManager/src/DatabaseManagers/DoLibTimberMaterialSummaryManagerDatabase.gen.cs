/*
 * Provides summary-level reads of timber material records straight from a database repository.
 * Construction fetches a connection and wraps it in a BrContext. The repository is created lazily
 * on the first retrieval and reused from then on. Retrieve and RetrieveAll convert payloads to
 * summaries through the inherited CreateDomainSummaryFromPayload. RetrievePayload and
 * RetrieveAllPayloads skip that conversion and return the payloads themselves. The inherited
 * OnRepositoryErrorAction receives repository errors.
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
	/// DoLibTimberMaterialSummaryManagerDatabase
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
	internal class DoLibTimberMaterialSummaryManagerDatabase :DoLibTimberMaterialSummaryManager
	{
		// Created in the constructor and handed to the repository on its first creation, so this
		// manager's reads all share the same context.
		private BrContext       m_BrContext;
		// Stays null until GetRepository runs for the first time, then holds the one repository
		// used for every read.
		private AbwLibMatlTimberRepository m_AbwLibMatlTimberRepository;

		// Serialises the lazy creation in GetRepository so concurrent first callers receive the
		// same instance.
		private object m_RepoLock = new object();

		/// <summary>
		/// DoLibTimberMaterialSummaryManagerDatabase constructor
		/// </summary>
		public DoLibTimberMaterialSummaryManagerDatabase()
		{
			// Only the connection and context are set up here. The repository waits until a
			// retrieval method needs it.
			var connection = SysDatabase.GetConnection();
			m_BrContext = new BrContext(connection);
		}

		/// <summary>
		/// Retrieve a Domain object using the standard ID
		/// </summary>
		/// <returns>DoLibTimberMaterialSummary object</returns>
		public override DoLibTimberMaterialSummary Retrieve(int iTimberMatlId)
		{
			// The payload is passed on without checking for null. What comes back for a missing id
			// depends on Read and on the inherited factory.
			AbwLibMatlTimberPayload payload = GetRepository().Read(iTimberMatlId);
			DoLibTimberMaterialSummary doLibTimberMaterialSummary = CreateDomainSummaryFromPayload(payload);
			return doLibTimberMaterialSummary;
		}

		/// <summary>
		/// Retrieve all DoLibTimberMaterialSummary objects
		/// </summary>
		/// <returns>IReadOnlyList&lt;DoLibTimberMaterialSummary&gt;</returns>
		public override IReadOnlyList<DoLibTimberMaterialSummary> RetrieveAll()
		{
			// Builds one summary per payload, keeping the repository's order. Nothing is skipped
			// and no post-retrieve hook is called. No payloads means an empty list.
			var payloads = GetRepository().ReadAll();
			var doLibTimberMaterialSummarys = new List<DoLibTimberMaterialSummary>();

			foreach (var payload in payloads)
			{
				var doLibTimberMaterialSummary = CreateDomainSummaryFromPayload(payload);
				doLibTimberMaterialSummarys.Add(doLibTimberMaterialSummary);
			}

			// Returns a fresh list on each call, wrapped so callers cannot change its contents.
			return doLibTimberMaterialSummarys.AsReadOnly();
		}

		/// <summary>
		/// Retrieve a Domain object using the standard ID and return the payload
		/// </summary>
		/// <returns>AbwLibMatlTimberPayload object</returns>
		[SuppressMessage("ReSharper", "InconsistentNaming")]
		public override AbwLibMatlTimberPayload RetrievePayload(int iTimberMatlId)
		{
			// Same lookup as Retrieve, but the payload is returned as is, without creating a
			// summary.
			return GetRepository().Read(iTimberMatlId);
		}

		/// <summary>
		/// Retrieve all Payloads
		/// </summary>
		/// <returns>IReadOnlyList&lt;AbwLibMatlTimberPayload&gt;</returns>
		[SuppressMessage("ReSharper", "InconsistentNaming")]
		public override IReadOnlyList<AbwLibMatlTimberPayload> RetrieveAllPayloads()
		{
			// Returns the repository's read directly, with no conversion.
			return GetRepository().ReadAll();
		}

		private AbwLibMatlTimberRepository GetRepository()
		{
			// The fast path that returns an existing repository also runs under the lock, so every
			// call takes it.
			lock (m_RepoLock)
			{
				if (m_AbwLibMatlTimberRepository != null)
				{
					return m_AbwLibMatlTimberRepository;
				}

				// Uses the context from the constructor and the inherited error callback. The null
				// check under the lock makes this happen only once per manager.
				m_AbwLibMatlTimberRepository = new AbwLibMatlTimberRepository(m_BrContext, OnRepositoryErrorAction);

				return m_AbwLibMatlTimberRepository;
			}
		}
	}
}
