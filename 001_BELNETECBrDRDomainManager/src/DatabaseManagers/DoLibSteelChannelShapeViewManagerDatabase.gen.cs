/*
 * Loads every steel channel shape view record through a lazily built
 * AbwVLibStlChannelRepositoryCache and returns read-only domain objects. Each payload cache is
 * converted with CreateDomainFromPayloadCache and then passed through PostRetrieve. The manager
 * offers only this read-all operation and no single-item lookup or writes.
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
	internal partial class DoLibSteelChannelShapeViewManagerDatabase : DoLibSteelChannelShapeViewManager
	{
		#region ========================= CTOR

		#endregion

		#region ========================= PUBLIC METHODS

		
		public override IReadOnlyList<DoLibSteelChannelShapeView> RetrieveAll()
		{
			// GetRepositoryCache creates the repository cache on first use, with only an error
			// callback and no connection.
			IReadOnlyList<AbwVLibStlChannelPayloadCache> aoAbwVLibStlChannelPayloadCache = GetRepositoryCache().ReadAll();

			List<DoLibSteelChannelShapeView> aoDoLibSteelChannelShapeView = new List<DoLibSteelChannelShapeView>();
			foreach (AbwVLibStlChannelPayloadCache oAbwVLibStlChannelPayloadCache in aoAbwVLibStlChannelPayloadCache)
			{
				DoLibSteelChannelShapeView oDoLibSteelChannelShapeView = CreateDomainFromPayloadCache(oAbwVLibStlChannelPayloadCache);
				// One failed conversion makes the whole call return null, and the items already
				// built are dropped.
				if (oDoLibSteelChannelShapeView == null)
					return null;

				// PostRetrieve runs on each instance before it is added, so every returned item
				// has been through it.
				PostRetrieve(oDoLibSteelChannelShapeView);
				aoDoLibSteelChannelShapeView.Add(oDoLibSteelChannelShapeView);
			}
			return aoDoLibSteelChannelShapeView.AsReadOnly();
		}	
		#endregion

		#region ========================= PRIVATE METHODS

		private AbwVLibStlChannelRepositoryCache GetRepositoryCache()
		{
			// The lock means that racing first calls still produce only one repository cache,
			// which all later calls share.
			lock (m_RepoCacheLock)
			{
				if (m_RepoCache==null)
					m_RepoCache = new AbwVLibStlChannelRepositoryCache(OnRepositoryErrorAction);

				return m_RepoCache;
			}
		}
		#endregion
			
		#region ========================= DATA MEMBERS

		private object m_RepoCacheLock = new object();
		private AbwVLibStlChannelRepositoryCache m_RepoCache = null;
		#endregion

	} // eof DoLibSteelChannelShapeViewManagerDatabase
} // eof namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
