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
	/// Database-backed manager for units. It serves from the manager cache first and otherwise
	/// builds from the shared repository cache.
	/// </summary>
	internal class DoSysUnitManagerDatabase : DoSysUnitManager
	{
		private AbwSysUnitRepositoryCache m_RepoCache = null;
		private object m_RepoCacheLock = new object();

		/// <summary>
		/// Retrieve the DoSysUnit for the given iUnitId, from the database.
		/// </summary>
		public override DoSysUnit Retrieve(int iUnitId)
		{
			DoSysUnit doSysUnit;

			// First check the manager cache
			doSysUnit = (DoSysUnit)PreRetrieve(iUnitId);
			if (doSysUnit != null)
				return doSysUnit;

			// Retrieve from the database
			AbwSysUnitPayloadCache abwSysUnitPayloadCache = GetRepositoryCache().Read(iUnitId);

			// A missing record returns null to the caller.
			if (abwSysUnitPayloadCache == null)
				return null;

			// Now let's put the payload into the domain object.
			doSysUnit = CreateDomainFromPayloadCache(abwSysUnitPayloadCache);

			// Return null if this is in an inconsistent state
			if (doSysUnit == null)
				return null;

			// Only successful builds are cached, so failures are retried on the next call.
			PostRetrieve(doSysUnit);//adds to the manager cache

			return doSysUnit;
		}

		/// <summary>
		/// RetrieveAll() the DoSysUnits from the database. Returns null if a object cannot be constructed
		/// </summary>
		public override IReadOnlyList<DoSysUnit> RetrieveAll()
		{
			// Retrieve from the database
			IReadOnlyList<AbwSysUnitPayloadCache> payloadCaches = GetRepositoryCache().ReadAll();

			List<DoSysUnit> doSysUnits = new List<DoSysUnit>();
			// One unbuildable payload makes the whole call return null, while earlier objects stay
			// cached.
			foreach (AbwSysUnitPayloadCache payloadCache in payloadCaches)
			{
				// Now let's put the payload into the domain object.
				DoSysUnit doSysUnit = CreateDomainFromPayloadCache(payloadCache);

				// Return null if this is in an inconsistent state
				if (doSysUnit == null)
					return null;

				PostRetrieve(doSysUnit);//adds to the manager cache

				doSysUnits.Add(doSysUnit);
			}

			return doSysUnits.AsReadOnly();
		}

		/// <summary>
		/// Get the repository to use for Retreive calls.
		/// </summary>
		private AbwSysUnitRepositoryCache GetRepositoryCache()
		{
			// Serialises lazy creation so all callers share one repository cache.
			lock (m_RepoCacheLock)
			{
				if (m_RepoCache == null)
				{
					m_RepoCache = new AbwSysUnitRepositoryCache(OnRepositoryErrorAction);
				}
				return m_RepoCache;
			}
		}
	}
}
