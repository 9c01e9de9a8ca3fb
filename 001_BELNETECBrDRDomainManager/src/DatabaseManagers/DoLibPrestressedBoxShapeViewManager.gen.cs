/*
 * Loads every prestressed box shape view from a repository cache and turns each cached payload
 * into a domain object. RetrieveAll gets the cache from GetRepositoryCache, which builds it on
 * first use and reuses it afterwards. Each payload goes through the base class's
 * CreateDomainFromPayloadCache and then the PostRetrieve hook.
 */
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Repository.Cache;
using System.Collections.Generic;
using System.Data.Common;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
	/***********************
	| DO LIB PRESTRESSED BOX SHAPE VIEW MANAGER                                                    
	|                                                                               
	| This class manages individual DoLibPrestressedBoxShapeView instances.
	*/

	internal class DoLibPrestressedBoxShapeViewManagerDatabase : BELNETEC.BrDR.Domain.Manager.BaseManagers.DoLibPrestressedBoxShapeViewManager
	{

		#region Attributes

		// -------------------------------------------------------------
		// REPOSITORY CACHES
		// -------------------------------------------------------------
		AbwVLibPsBoxBeamRepositoryCache m_RepoCache;
		/// <summary>
		/// Guards the lazy creation of m_RepoCache so concurrent callers share one cache instance.
		/// </summary>
		object m_RepoCacheLock = new object();

		#endregion
		
		#region Public Save Methods


		// Retrieve all objects from the database.
		public override IReadOnlyList<DoLibPrestressedBoxShapeView> RetrieveAll()
		{
			// Read the database tier list from the database.
			IReadOnlyList<AbwVLibPsBoxBeamPayloadCache> payloadCacheList = GetRepositoryCache().ReadAll();
			List<DoLibPrestressedBoxShapeView> doLibPrestressedBoxShapeViewCollection = new List<DoLibPrestressedBoxShapeView>();

			foreach (AbwVLibPsBoxBeamPayloadCache payloadCache in payloadCacheList)
			{
				// Pop out the domain component.
				DoLibPrestressedBoxShapeView doLibPrestressedBoxShapeView = base.CreateDomainFromPayloadCache(payloadCache);
				// One failed conversion makes the whole call return null instead of a shorter
				// list. An empty cache still yields an empty list, so callers must handle both
				// null and empty.
				if (doLibPrestressedBoxShapeView == null)
				{
					return null;
				}

				// EXTENSION POINT: PostRetrieve
				PostRetrieve(doLibPrestressedBoxShapeView);
				
				doLibPrestressedBoxShapeViewCollection.Add(doLibPrestressedBoxShapeView);
			}

			return doLibPrestressedBoxShapeViewCollection.AsReadOnly();
		}

		#endregion
		#region Other

		/*****************
		| REPOSITORY CACHE
		*/

		// Repository Cache
		AbwVLibPsBoxBeamRepositoryCache GetRepositoryCache()
		{
			// The null check and the assignment run under one lock, so two threads cannot each
			// build a cache.
			lock (m_RepoCacheLock)
			{
				if (m_RepoCache == null)
				{
					// Repository errors from the cache are reported through
					// OnRepositoryErrorAction.
					m_RepoCache = new AbwVLibPsBoxBeamRepositoryCache(new BELNETEC.BrDR.Repository.RepositoryErrorAction(OnRepositoryErrorAction));
				}
				return m_RepoCache;
			}
		}
		// -------------------------------------------------------------

		#endregion
	}
}
