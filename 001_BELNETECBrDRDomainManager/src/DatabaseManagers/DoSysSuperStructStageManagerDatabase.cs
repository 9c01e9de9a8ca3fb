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
	/// Database-backed manager for superstructure stages. Domain objects are served from the
	/// manager cache first, and otherwise built from the shared repository cache and then added to
	/// the manager cache.
	/// </summary>
	internal class DoSysSuperStructStageManagerDatabase : DoSysSuperStructStageManager
	{
		/// <summary>
		/// Created lazily by GetRepositoryCache and reused for every later call on this manager.
		/// </summary>
		private AbwSysSuperStructStageRepositoryCache m_RepoCache = null;
		private object m_RepoCacheLock = new object();

		/// <summary>
		/// Retrieve the DoSysSuperStructStage for the given iStageId, from the database.
		/// </summary>
		public override DoSysSuperStructStage Retrieve(int iStageId)
		{
			DoSysSuperStructStage doSysSuperStructStage;

			// First check the manager cache
			doSysSuperStructStage = (DoSysSuperStructStage)PreRetrieve(iStageId);
			if (doSysSuperStructStage != null)
				return doSysSuperStructStage;

			// Retrieve from the database
			AbwSysSuperStructStagePayloadCache abwSysSuperStructStagePayloadCache = GetRepositoryCache().Read(iStageId);

			// A missing record gives null rather than an exception, so callers must check the
			// result.
			if (abwSysSuperStructStagePayloadCache == null)
				return null;

			// Now let's put the payload into the domain object.
			doSysSuperStructStage = CreateDomainFromPayloadCache(abwSysSuperStructStagePayloadCache);

			// Return null if this is in an inconsistent state
			if (doSysSuperStructStage == null)
				return null;

			// Only fully built objects reach the manager cache, so a failed build is retried from
			// the repository on the next call.
			PostRetrieve(doSysSuperStructStage);//adds to the manager cache

			return doSysSuperStructStage;
		}

		/// <summary>
		/// Retrieve the DoSysSuperStructStage for the given sName, from the database. Returns null if the object cannot be constructed
		/// </summary>
		public override DoSysSuperStructStage RetrieveByName(string sName)
		{
			DoSysSuperStructStage doSysSuperStructStage;

			// First check the manager cache
			doSysSuperStructStage = (DoSysSuperStructStage)PreRetrieve(sName);
			if (doSysSuperStructStage != null)
				return doSysSuperStructStage;

			// Retrieve from the database
			AbwSysSuperStructStageRepositoryCache repoCache = GetRepositoryCache();

			// Illegal characters are stripped before the name goes into the filter, so the lookup
			// may match a stored name that differs from the one passed in.
			sName = RemoveIllegalChars(sName);

			// Single quotes are doubled so the name stays inside the SQL string literal. For
			// example, O'Neil becomes 'O''Neil'. A null name becomes an empty pattern. LIKE also
			// treats % and _ as wildcards.
			string sWhereStatement = "name LIKE '" + (sName ?? string.Empty).Replace("'", "''") + "' ";
			IReadOnlyList<AbwSysSuperStructStagePayloadCache> abwSysSuperStructStagePayloadCache = repoCache.ReadAllWhere(sWhereStatement);
			if (abwSysSuperStructStagePayloadCache.Count == 0)
				return null;

			// If several rows match, only the first one returned is used.
			AbwSysSuperStructStagePayloadCache payloadCache = abwSysSuperStructStagePayloadCache[0];

			// Now let's put the payload into the domain object.
			doSysSuperStructStage = CreateDomainFromPayloadCache(payloadCache);

			// Return null if this is in an inconsistent state
			if (doSysSuperStructStage == null)
				return null;

			PostRetrieve(doSysSuperStructStage);//adds to the manager cache

			return doSysSuperStructStage;
		}

		/// <summary>
		/// RetrieveAll() the DoSysSuperStructStages from the database. Returns null if a object cannot be constructed
		/// </summary>
		public override IReadOnlyList<DoSysSuperStructStage> RetrieveAll()
		{
			// Retrieve from the database
			IReadOnlyList<AbwSysSuperStructStagePayloadCache> payloadCaches = GetRepositoryCache().ReadAll();

			List<DoSysSuperStructStage> doSysSuperStructStages = new List<DoSysSuperStructStage>();
			// One payload that cannot be built aborts the whole list. Objects already built stay
			// in the manager cache even though the call returns null.
			foreach (AbwSysSuperStructStagePayloadCache payloadCache in payloadCaches)
			{
				// Now let's put the payload into the domain object.
				DoSysSuperStructStage doSysSuperStructStage = CreateDomainFromPayloadCache(payloadCache);

				// Return null if this is in an inconsistent state
				if (doSysSuperStructStage == null)
					return null;

				PostRetrieve(doSysSuperStructStage);//adds to the manager cache

				doSysSuperStructStages.Add(doSysSuperStructStage);
			}

			return doSysSuperStructStages.AsReadOnly();
		}

		public override bool IsUniqueName(string sName)
		{
			// Passing 0 as the id means no existing record is excluded from the uniqueness check.
			return GetRepositoryCache().IsUniqueName(sName, 0);
		}

		public override bool IsUniqueName(string sName, int iStageId)
		{
			return GetRepositoryCache().IsUniqueName(sName, iStageId);
		}

		public override string FindUniqueName(string sName, DoSysSuperStructStage doSysSuperStructStage)
		{
			// The stage's own id is passed so that its current name is not counted as a clash. The
			// cast requires the object to implement the data-control interface.
			return GetRepositoryCache().FindUniqueName(sName, ((IDoSysSuperStructStageDataControl)doSysSuperStructStage).StageId);
		}

		/// <summary>
		/// Get the repository to use for Retreive calls.
		/// </summary>
		private AbwSysSuperStructStageRepositoryCache GetRepositoryCache()
		{
			// The lock ensures that concurrent callers share a single repository cache instead of
			// racing to create two.
			lock (m_RepoCacheLock)
			{
				if (m_RepoCache == null)
				{
					m_RepoCache = new AbwSysSuperStructStageRepositoryCache(OnRepositoryErrorAction);
				}
				return m_RepoCache;
			}
		}
	}
}
