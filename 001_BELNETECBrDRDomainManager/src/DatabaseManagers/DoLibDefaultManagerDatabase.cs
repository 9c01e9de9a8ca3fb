/*
 * Reads and saves library default records through a repository cache created on first use,
 * converting each cached payload into a DoLibDefault. Every object that is retrieved or saved goes
 * through the Post hooks. These re-register it with DomainInitializationHelper when it compares
 * equal to the helper's current DoLibDefault. Save chooses between create and update from the
 * record's payload status and checks privilege 19 for that action before it touches the cache.
 */
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Sys.Data;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Diagnostics;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Error;
using System.Collections.Generic;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Helpers;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
	internal class DoLibDefaultManagerDatabase : DoLibDefaultManager
	{


		private AbwLibDefaultRepositoryCache m_RepoCache;
		private object m_RepoCacheLock = new object();


        protected override void PostRetrieve(object obj)
        {
            base.PostRetrieve(obj);

            DoLibDefault doLibDefault = (DoLibDefault)obj;
            // When the helper's current DoLibDefault compares equal to this object, it is set
            // again so the helper holds the instance just built.
            if (DomainInitializationHelper.GetDoLibDefault() == doLibDefault)
            {
                DomainInitializationHelper.SetDoLibDefault(doLibDefault);
            }
        }

        protected override void PostSave(object obj, bool bIsNew)
        {
            base.PostSave(obj, bIsNew);

            DoLibDefault doLibDefault = (DoLibDefault)obj;
            if (DomainInitializationHelper.GetDoLibDefault() == doLibDefault)
            {
                DomainInitializationHelper.SetDoLibDefault(doLibDefault);
            }
        }



		public override IReadOnlyList<DoLibDefault> RetrieveAll()
		{

			AbwLibDefaultRepositoryCache cache = GetRepositoryCache();
			IReadOnlyList<AbwLibDefaultPayloadCache> cachedPayloadItems = cache.ReadAll();
			List<DoLibDefault> results = new List<DoLibDefault>();
			foreach(AbwLibDefaultPayloadCache cachedPayloadItem in cachedPayloadItems)
			{
				DoLibDefault doLibDefault = CreateDomainFromPayloadCache(cachedPayloadItem);
				if (doLibDefault == null)
				{
					// One failed conversion makes RetrieveAll return null and drops the items
					// already converted.
					return null;
				}
				PostRetrieve(doLibDefault);
				results.Add(doLibDefault);
			}
			return results.AsReadOnly();
		}


		public override bool Save(DoLibDefault doLibDefault)
		{
			bool bHasChanges = false;

			DoLibDefault doLibDefaultTemp = (DoLibDefault)doLibDefault;

			AbwLibDefaultRepositoryCache cache = GetRepositoryCache();
			AbwLibDefaultPayloadCache payloadCache = (AbwLibDefaultPayloadCache)((IDoDataControlObject)doLibDefaultTemp).GetPayloadCache();
			AbwLibDefaultPayloadRecord record = payloadCache.LibDefaultPayloadRecord;


			// test if we can save it
			bool bIsNew = false;
			PayloadStatus status = ((IPayloadRecord)record).Status;
			// Only the two ForceIsNew statuses cause a create; every other status goes to Update.
			if (status == PayloadStatus.ForceIsNewAndIsModified || status == PayloadStatus.ForceIsNewAndIsNotModified)
			{
				// force as new
				bIsNew = true;
			}
			
			// PreSave can stop the save before any privilege check is made.
			if (PreSave(doLibDefault, bIsNew) == false)
			{
				return false;
			}				
			
			if (bIsNew)
			{
                if (SysSecurity.CanCreate(19) == false)
                {
                    SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(19) + " create privilege for DoLibDefault");
                    return false;
                }

				bHasChanges = cache.Create(payloadCache);
			}
			else
			{
                if (SysSecurity.CanWrite(19) == false)
                {
                    SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(19) + " write privilege for DoLibDefault");
                    return false;
                }

				bHasChanges = cache.Update(payloadCache);
			}

			// PostSave runs only when the cache reports written changes; the same flag is
			// returned, so an update with nothing changed gives false.
			if (bHasChanges)
			{			
				PostSave(doLibDefault, bIsNew);
			}			
			return bHasChanges;
		}






		private AbwLibDefaultRepositoryCache GetRepositoryCache()
		{
			// The lock ensures that concurrent first calls build a single cache, which is then
			// shared by every method of this manager.
			lock(m_RepoCacheLock)
			{
				if (m_RepoCache != null)
				{
					return m_RepoCache;
				}
			
				m_RepoCache = new AbwLibDefaultRepositoryCache(OnRepositoryErrorAction);
				return m_RepoCache;
			}
		}



	}
}
