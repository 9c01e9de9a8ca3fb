/*
 * Loads every steel angle shape view record through a lazily built AbwVLibStlAngleRepositoryCache
 * and returns read-only domain objects. Each payload cache is converted with
 * CreateDomainFromPayloadCache and passed through PostRetrieve. The manager offers only the
 * read-all operation and no single-item read or save.
 */
using System.Collections.Generic;
using System.Data.Common;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
	internal partial class DoLibSteelAngleShapeViewManagerDatabase : DoLibSteelAngleShapeViewManager
	{
		#region ========================= CTOR

		#endregion

		#region ========================= PUBLIC METHODS

		
		public override IReadOnlyList<DoLibSteelAngleShapeView> RetrieveAll()
		{
			// The repository cache is created on first use by GetRepositoryCache, without a
			// connection or context of its own.
			IReadOnlyList<AbwVLibStlAnglePayloadCache> aoAbwVLibStlAnglePayloadCache = GetRepositoryCache().ReadAll();

			List<DoLibSteelAngleShapeView> aoDoLibSteelAngleShapeView = new List<DoLibSteelAngleShapeView>();
			foreach (AbwVLibStlAnglePayloadCache oAbwVLibStlAnglePayloadCache in aoAbwVLibStlAnglePayloadCache)
			{
				DoLibSteelAngleShapeView oDoLibSteelAngleShapeView = CreateDomainFromPayloadCache(oAbwVLibStlAnglePayloadCache);
				// If any single conversion fails, the whole call returns null, not a shorter list.
				if (oDoLibSteelAngleShapeView == null)
					return null;

				// PostRetrieve is applied to each instance before it joins the result.
				PostRetrieve(oDoLibSteelAngleShapeView);
				aoDoLibSteelAngleShapeView.Add(oDoLibSteelAngleShapeView);
			}
			return aoDoLibSteelAngleShapeView.AsReadOnly();
		}	
		#endregion

		#region ========================= PRIVATE METHODS

		private AbwVLibStlAngleRepositoryCache GetRepositoryCache()
		{
			// The lock lets concurrent first callers share one repository cache instead of each
			// building its own.
			lock (m_RepoCacheLock)
			{
				if (m_RepoCache==null)
					m_RepoCache = new AbwVLibStlAngleRepositoryCache(OnRepositoryErrorAction);

				return m_RepoCache;
			}
		}
		#endregion
			
		#region ========================= DATA MEMBERS

		private object m_RepoCacheLock = new object();
		private AbwVLibStlAngleRepositoryCache m_RepoCache = null;
		#endregion

	} // eof DoLibSteelAngleShapeViewManagerDatabase
} // eof namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
