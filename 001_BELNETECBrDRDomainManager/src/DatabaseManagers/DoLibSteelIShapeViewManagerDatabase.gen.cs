/*
 * Loads every steel I-shape view record through a lazily built AbwVLibStlIshapeRepositoryCache and
 * returns read-only domain objects. Each payload cache is converted with
 * CreateDomainFromPayloadCache and then passed through PostRetrieve. The manager exposes only this
 * read-all operation.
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
	internal partial class DoLibSteelIShapeViewManagerDatabase : DoLibSteelIShapeViewManager
	{
		#region ========================= CTOR

		#endregion

		#region ========================= PUBLIC METHODS

		
		public override IReadOnlyList<DoLibSteelIShapeView> RetrieveAll()
		{
			// The repository cache comes from GetRepositoryCache, which builds it on first use
			// with only the error callback.
			IReadOnlyList<AbwVLibStlIshapePayloadCache> aoAbwVLibStlIshapePayloadCache = GetRepositoryCache().ReadAll();

			List<DoLibSteelIShapeView> aoDoLibSteelIShapeView = new List<DoLibSteelIShapeView>();
			foreach (AbwVLibStlIshapePayloadCache oAbwVLibStlIshapePayloadCache in aoAbwVLibStlIshapePayloadCache)
			{
				DoLibSteelIShapeView oDoLibSteelIShapeView = CreateDomainFromPayloadCache(oAbwVLibStlIshapePayloadCache);
				// If any single conversion fails, the result is null rather than a partial list.
				if (oDoLibSteelIShapeView == null)
					return null;

				// PostRetrieve runs on each instance before it is added, so callers receive only
				// instances that have been through it.
				PostRetrieve(oDoLibSteelIShapeView);
				aoDoLibSteelIShapeView.Add(oDoLibSteelIShapeView);
			}
			return aoDoLibSteelIShapeView.AsReadOnly();
		}	
		#endregion

		#region ========================= PRIVATE METHODS

		private AbwVLibStlIshapeRepositoryCache GetRepositoryCache()
		{
			// The lock makes concurrent first callers share one repository cache instead of each
			// creating a separate one.
			lock (m_RepoCacheLock)
			{
				if (m_RepoCache==null)
					m_RepoCache = new AbwVLibStlIshapeRepositoryCache(OnRepositoryErrorAction);

				return m_RepoCache;
			}
		}
		#endregion
			
		#region ========================= DATA MEMBERS

		private object m_RepoCacheLock = new object();
		private AbwVLibStlIshapeRepositoryCache m_RepoCache = null;
		#endregion

	} // eof DoLibSteelIShapeViewManagerDatabase
} // eof namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
