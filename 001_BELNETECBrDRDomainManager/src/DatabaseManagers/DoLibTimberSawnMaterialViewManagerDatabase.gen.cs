/*
 * Lists timber sawn material view records through a cached repository. RetrieveAll converts each
 * cached payload with the inherited CreateDomainFromPayloadCache and runs the inherited
 * PostRetrieve on it before collecting it. If any conversion fails, the method gives up and
 * returns null. The cache repository is created lazily under a lock with the inherited error
 * callback and is shared by later calls on the same manager.
 */
namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
	using System.Diagnostics.CodeAnalysis;
	using System.Collections.Generic;
	using BELNETEC.BrDR.Sys;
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
	using BELNETEC.BrDR.Sys.Database;
	using BELNETEC.BrDR.Domain.Manager.BaseManagers;
	using BELNETEC.BrDR.Domain.General;
	using BELNETEC.BrDR.Domain.Library;
	using BELNETEC.BrDR.Domain.Package;

	/// <summary>
	/// DoLibTimberSawnMaterialViewManagerDatabase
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
	internal class DoLibTimberSawnMaterialViewManagerDatabase :DoLibTimberSawnMaterialViewManager
	{
		/// <summary>
		/// DoLibTimberSawnMaterialViewManagerDatabase constructor
		/// </summary>
		public DoLibTimberSawnMaterialViewManagerDatabase()
		{
		}

		/// <summary>
		/// Retrieve all DoLibTimberSawnMaterialView objects
		/// </summary>
		/// <returns>IReadOnlyList&lt;DoLibTimberSawnMaterialView&gt;</returns>
		public override IReadOnlyList<DoLibTimberSawnMaterialView> RetrieveAll()
		{
			// Reads every entry from the cache repository. There is no single-item or filtered
			// retrieval in this manager.
			var payloadCaches        = GetRepositoryCache().ReadAll();
			// Only handed back if every payload converts. Otherwise it is dropped.
			var doLibTimberSawnMaterialViews = new List<DoLibTimberSawnMaterialView>();

			foreach (var payloadCache in payloadCaches)
			{
				// Conversion and post-processing happen one payload at a time, so earlier items
				// are already post-processed when a later one fails.
				var doLibTimberSawnMaterialView = CreateDomainFromPayloadCache(payloadCache);
				if (doLibTimberSawnMaterialView == null)
				{
					// One null conversion discards everything gathered so far and returns null for
					// the whole call. Callers must check for null, not only for an empty list.
					return null;
				}

				// Handles custom post-Retrieve operations
				PostRetrieve(doLibTimberSawnMaterialView);

				// Added only after PostRetrieve, so the list never contains an object that skipped
				// the hook.
				doLibTimberSawnMaterialViews.Add(doLibTimberSawnMaterialView);
			}

			// With no cached payloads the loop never runs and an empty read-only list is returned.
			return doLibTimberSawnMaterialViews.AsReadOnly();
		}

		#region Privates

		// Null until first requested, then the one cache repository this manager uses.
		private AbwVLibMatlTimberSawnRepositoryCache m_RepoCache;
		// Ensures the lazy creation below happens once even if several threads call RetrieveAll at
		// the same moment.
		private object                               m_RepoCacheLock = new object();

		// RetrieveAll reaches the cache only through this accessor, which guarantees the
		// repository has been built.
		private AbwVLibMatlTimberSawnRepositoryCache GetRepositoryCache()
		{
			lock (m_RepoCacheLock)
			{
				if (m_RepoCache == null)
				{
					// Takes only the inherited error callback. No connection or context is passed
					// to the cache repository.
					m_RepoCache = new AbwVLibMatlTimberSawnRepositoryCache(OnRepositoryErrorAction);
				}

				return m_RepoCache;
			}
		}

		#endregion
	}
}
