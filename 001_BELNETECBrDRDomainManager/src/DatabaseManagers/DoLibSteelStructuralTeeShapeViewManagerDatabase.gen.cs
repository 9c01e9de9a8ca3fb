/*
 * Loads every structural tee shape view from a cached repository and turns each cached payload
 * into a domain view object. PostRetrieve runs on each view before it is added to the result. The
 * repository cache is built on the first call and reused for the life of the manager.
 */
using System.Collections.Generic;

using FluentValidation;

using BELNETEC.BrDR.Repository;

using BELNETEC.BrDR.Repository.General;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;

using BELNETEC.BrDR.Sys.Log;
using BELNETEC.BrDR.Sys.Error;

using BELNETEC.BrDR.Repository.Import;

using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Import;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Sys.Database;

using BELNETEC.BrDR.Domain.Manager.DomainValidators;
using BELNETEC.BrDR.Domain.General;



namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
	internal class DoLibSteelStructuralTeeShapeViewManagerDatabase : DoLibSteelStructuralTeeShapeViewManager
	{
		private AbwVLibStlStructTeeRepositoryCache m_RepoCache;
		private object m_RepoCacheLock = new object();

		public override IReadOnlyList<DoLibSteelStructuralTeeShapeView> RetrieveAll()
		{
			IReadOnlyList<AbwVLibStlStructTeePayloadCache> payloadCaches = GetRepositoryCache().ReadAll();

			List<DoLibSteelStructuralTeeShapeView> domainObjects = new List<DoLibSteelStructuralTeeShapeView>();

			foreach (AbwVLibStlStructTeePayloadCache payloadCache in payloadCaches)
			{
				DoLibSteelStructuralTeeShapeView domainObject = CreateDomainFromPayloadCache(payloadCache);
				// One failed conversion aborts the whole call: the method returns null instead of
				// a partial list, and views already converted are dropped.
				if (domainObject == null)
					return null;

				PostRetrieve(domainObject);

				domainObjects.Add(domainObject);
			}

			return domainObjects.AsReadOnly();
		}
		/// <summary>
		/// The cache is built with only the error callback and no context, and the lock keeps
		/// concurrent first calls from creating two caches.
		/// </summary>
		private AbwVLibStlStructTeeRepositoryCache GetRepositoryCache()
		{
			lock (m_RepoCacheLock)
			{
				if (m_RepoCache == null)
					m_RepoCache = new AbwVLibStlStructTeeRepositoryCache(OnRepositoryErrorAction);

				return m_RepoCache;
			}
		}
	}

}
