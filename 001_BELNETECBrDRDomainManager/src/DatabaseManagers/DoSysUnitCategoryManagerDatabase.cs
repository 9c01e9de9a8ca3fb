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
	/// Database-backed manager for unit categories. It checks the manager cache first and otherwise
	/// builds from the shared repository cache.
	/// </summary>
	internal class DoSysUnitCategoryManagerDatabase : DoSysUnitCategoryManager
	{
		private AbwSysUnitCategoryRepositoryCache m_RepoCache = null;
		private object m_RepoCacheLock = new object();

		/// <summary>
		/// Retrieve the DoSysUnitCategory for the given iCategoryId, from the database.
		/// </summary>
		public override DoSysUnitCategory Retrieve(int iCategoryId)
		{
			DoSysUnitCategory doSysUnitCategory;

			// First check the manager cache
			doSysUnitCategory = (DoSysUnitCategory)PreRetrieve(iCategoryId);
			if (doSysUnitCategory != null)
				return doSysUnitCategory;

			// Retrieve from the database
			AbwSysUnitCategoryPayloadCache abwSysUnitCategoryPayloadCache = GetRepositoryCache().Read(iCategoryId);

			// A missing record gives null rather than an exception.
			if (abwSysUnitCategoryPayloadCache == null)
				return null;

			// Now let's put the payload into the domain object.
			doSysUnitCategory = CreateDomainFromPayloadCache(abwSysUnitCategoryPayloadCache);

			// Return null if this is in an inconsistent state
			if (doSysUnitCategory == null)
				return null;

			// Only fully built objects enter the manager cache.
			PostRetrieve(doSysUnitCategory);//adds to the manager cache

			return doSysUnitCategory;
		}

		/// <summary>
		/// Retrieve the DoSysUnitCategory for the given sName, from the database. Returns null if the object cannot be constructed
		/// </summary>
		public override DoSysUnitCategory RetrieveByName(string sName)
		{
			DoSysUnitCategory doSysUnitCategory;

			// First check the manager cache
			doSysUnitCategory = (DoSysUnitCategory)PreRetrieve(sName);
			if (doSysUnitCategory != null)
				return doSysUnitCategory;

			// Retrieve from the database
			AbwSysUnitCategoryRepositoryCache repoCache = GetRepositoryCache();

			// Illegal characters are stripped first, so the lookup may match a stored name
			// different from the argument.
			sName = RemoveIllegalChars(sName);

			// Single quotes are doubled to keep the name inside the SQL literal. For example, it's
			// becomes 'it''s'. A null name becomes an empty pattern, and % and _ still act as LIKE
			// wildcards.
			string sWhereStatement = "name LIKE '" + (sName ?? string.Empty).Replace("'", "''") + "' ";
			IReadOnlyList<AbwSysUnitCategoryPayloadCache> abwSysUnitCategoryPayloadCache = repoCache.ReadAllWhere(sWhereStatement);
			if (abwSysUnitCategoryPayloadCache.Count == 0)
				return null;

			// When more than one row matches, only the first row is used.
			AbwSysUnitCategoryPayloadCache payloadCache = abwSysUnitCategoryPayloadCache[0];

			// Now let's put the payload into the domain object.
			doSysUnitCategory = CreateDomainFromPayloadCache(payloadCache);

			// Return null if this is in an inconsistent state
			if (doSysUnitCategory == null)
				return null;

			PostRetrieve(doSysUnitCategory);//adds to the manager cache

			return doSysUnitCategory;
		}

		/// <summary>
		/// RetrieveAll() the DoSysUnitCategorys from the database. Returns null if a object cannot be constructed
		/// </summary>
		public override IReadOnlyList<DoSysUnitCategory> RetrieveAll()
		{
			// Retrieve from the database
			IReadOnlyList<AbwSysUnitCategoryPayloadCache> payloadCaches = GetRepositoryCache().ReadAll();

			List<DoSysUnitCategory> doSysUnitCategorys = new List<DoSysUnitCategory>();
			// One unbuildable payload makes the whole result null, although earlier objects remain
			// cached.
			foreach (AbwSysUnitCategoryPayloadCache payloadCache in payloadCaches)
			{
				// Now let's put the payload into the domain object.
				DoSysUnitCategory doSysUnitCategory = CreateDomainFromPayloadCache(payloadCache);

				// Return null if this is in an inconsistent state
				if (doSysUnitCategory == null)
					return null;

				PostRetrieve(doSysUnitCategory);//adds to the manager cache

				doSysUnitCategorys.Add(doSysUnitCategory);
			}

			return doSysUnitCategorys.AsReadOnly();
		}

		public override bool IsUniqueName(string sName)
		{
			// An id of 0 excludes no record from the uniqueness check.
			return GetRepositoryCache().IsUniqueName(sName, 0);
		}

		public override bool IsUniqueName(string sName, int iCategoryId)
		{
			return GetRepositoryCache().IsUniqueName(sName, iCategoryId);
		}

		public override string FindUniqueName(string sName, DoSysUnitCategory doSysUnitCategory)
		{
			// The category's own id is passed so its current name does not count as a duplicate.
			// The cast requires the data-control interface.
			return GetRepositoryCache().FindUniqueName(sName, ((IDoSysUnitCategoryDataControl)doSysUnitCategory).CategoryId);
		}

		/// <summary>
		/// Get the repository to use for Retreive calls.
		/// </summary>
		private AbwSysUnitCategoryRepositoryCache GetRepositoryCache()
		{
			// The lock prevents two repository caches from being created by concurrent first
			// calls.
			lock (m_RepoCacheLock)
			{
				if (m_RepoCache == null)
				{
					m_RepoCache = new AbwSysUnitCategoryRepositoryCache(OnRepositoryErrorAction);
				}
				return m_RepoCache;
			}
		}
	}
}
