/*
 * Lists timber rectangular shape view records through a cached repository rather than a direct
 * database context. RetrieveAll reads every cached payload and builds a domain object from each
 * through the inherited CreateDomainFromPayloadCache. It runs the inherited PostRetrieve hook on
 * each object before adding it. The repository cache is built lazily under a lock on first use,
 * gets the inherited error callback, and is reused on every later call.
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
	/// DoLibTimberRectangularShapeViewManagerDatabase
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
	internal class DoLibTimberRectangularShapeViewManagerDatabase :DoLibTimberRectangularShapeViewManager
	{
		/// <summary>
		/// DoLibTimberRectangularShapeViewManagerDatabase constructor
		/// </summary>
		public DoLibTimberRectangularShapeViewManagerDatabase()
		{
		}

		/// <summary>
		/// Retrieve all DoLibTimberRectangularShapeView objects
		/// </summary>
		/// <returns>IReadOnlyList&lt;DoLibTimberRectangularShapeView&gt;</returns>
		public override IReadOnlyList<DoLibTimberRectangularShapeView> RetrieveAll()
		{
			// Reads every entry the cache repository holds. This manager exposes no single-record
			// or filtered lookup.
			var payloadCaches        = GetRepositoryCache().ReadAll();
			// Built fresh per call and only returned if every payload converts successfully.
			var doLibTimberRectangularShapeViews = new List<DoLibTimberRectangularShapeView>();

			foreach (var payloadCache in payloadCaches)
			{
				// For example, with three payloads where the second conversion gives null, the
				// first object has already been post-processed and added. The method then returns
				// null, and the third payload is never processed.
				var doLibTimberRectangularShapeView = CreateDomainFromPayloadCache(payloadCache);
				if (doLibTimberRectangularShapeView == null)
				{
					// A single failed conversion makes the whole result null, not a shorter list,
					// so callers must handle null as well as an empty list.
					return null;
				}

				// Handles custom post-Retrieve operations
				PostRetrieve(doLibTimberRectangularShapeView);

				// Each object is added only after PostRetrieve has run on it, so the returned list
				// holds only post-processed objects.
				doLibTimberRectangularShapeViews.Add(doLibTimberRectangularShapeView);
			}

			// An empty cache reaches this point with no iterations and returns an empty read-only
			// list.
			return doLibTimberRectangularShapeViews.AsReadOnly();
		}

		#region Privates

		// Null until GetRepositoryCache first runs, then the single cache repository for this
		// manager.
		private AbwVLibTmbrRectBeamShapeRepositoryCache m_RepoCache;
		// Guards the lazy creation so concurrent first calls share one cache repository.
		private object                                  m_RepoCacheLock = new object();

		// Every RetrieveAll call goes through this accessor instead of reading the field directly,
		// which ensures the repository exists.
		private AbwVLibTmbrRectBeamShapeRepositoryCache GetRepositoryCache()
		{
			lock (m_RepoCacheLock)
			{
				if (m_RepoCache == null)
				{
					// Created with only the inherited error callback, with no context or
					// connection passed in.
					m_RepoCache = new AbwVLibTmbrRectBeamShapeRepositoryCache(OnRepositoryErrorAction);
				}

				return m_RepoCache;
			}
		}

		#endregion
	}
}
