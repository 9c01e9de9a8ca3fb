using System.Collections.Generic;
using System.Data.Common;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Domain.Sys;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Sys.Database;
namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
	/// <summary>
	/// Database-backed manager for type categories. It checks the manager cache first and otherwise
	/// builds from the shared repository cache.
	/// </summary>
	internal class DoSysTypeCategoryManagerDatabase : DoSysTypeCategoryManager
	{
		private AbwSysTypeCategoryRepositoryCache m_RepoCache = null;
		private object m_RepoCacheLock = new object();

		/// <summary>
		/// Retrieve the DoSysTypeCategory for the given iCategoryId, from the database.
		/// </summary>
		public override DoSysTypeCategory Retrieve(int iCategoryId)
		{
			DoSysTypeCategory doSysTypeCategory;

			// First check the manager cache
			doSysTypeCategory = (DoSysTypeCategory)PreRetrieve(iCategoryId);
			if (doSysTypeCategory != null)
				return doSysTypeCategory;

			// Retrieve from the database
			AbwSysTypeCategoryPayloadCache abwSysTypeCategoryPayloadCache = GetRepositoryCache().Read(iCategoryId);

			// A missing record returns null to the caller.
			if (abwSysTypeCategoryPayloadCache == null)
				return null;

			// Now let's put the payload into the domain object.
			doSysTypeCategory = CreateDomainFromPayloadCache(abwSysTypeCategoryPayloadCache);

			// Return null if this is in an inconsistent state
			if (doSysTypeCategory == null)
				return null;

			// Only successfully built objects are cached, so a failed build is retried on the next
			// call.
			PostRetrieve(doSysTypeCategory);//adds to the manager cache

			return doSysTypeCategory;
		}

		/// <summary>
		/// RetrieveAll() the DoSysTypeCategorys from the database. Returns null if a object cannot be constructed
		/// </summary>
		public override IReadOnlyList<DoSysTypeCategory> RetrieveAll()
		{
			// Retrieve from the database
			IReadOnlyList<AbwSysTypeCategoryPayloadCache> payloadCaches = GetRepositoryCache().ReadAll();

			List<DoSysTypeCategory> doSysTypeCategorys = new List<DoSysTypeCategory>();
			// One payload that cannot be built makes the whole call return null. Objects built
			// earlier stay in the manager cache.
			foreach (AbwSysTypeCategoryPayloadCache payloadCache in payloadCaches)
			{
				// Now let's put the payload into the domain object.
				DoSysTypeCategory doSysTypeCategory = CreateDomainFromPayloadCache(payloadCache);

				// Return null if this is in an inconsistent state
				if (doSysTypeCategory == null)
					return null;

				PostRetrieve(doSysTypeCategory);//adds to the manager cache

				doSysTypeCategorys.Add(doSysTypeCategory);
			}

			return doSysTypeCategorys.AsReadOnly();
		}

		/// <summary>
		/// Get the repository to use for Retreive calls.
		/// </summary>
		private AbwSysTypeCategoryRepositoryCache GetRepositoryCache()
		{
			// Serialises lazy creation so that every thread gets the same repository cache.
			lock (m_RepoCacheLock)
			{
				if (m_RepoCache == null)
				{
					m_RepoCache = new AbwSysTypeCategoryRepositoryCache(OnRepositoryErrorAction);
				}
				return m_RepoCache;
			}
		}
	}
}
