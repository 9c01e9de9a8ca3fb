/*
 * Loads, saves and deletes general preference templates through a repository cache created on
 * first use, turning each cached payload into a domain object. Reads first ask PreRetrieve for an
 * object it already has and go to the cache only when that returns null. Every object built from
 * the cache goes through PostRetrieve, which also re-registers the helper's default template when
 * the object compares equal to it. Save and Delete check privilege 26 with SysSecurity and let the
 * base Pre hooks veto. The matching Post hook runs only after the cache reports success, and the
 * cache and its lock belong to each manager instance.
 */
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Sys.Data;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Diagnostics;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Error;
using System;
using System.Collections.Generic;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Domain.Helpers;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
	internal class DoGeneralPreferenceTemplateManagerDatabase : DoGeneralPreferenceTemplateManager
	{
	
		
		public DoGeneralPreferenceTemplateManagerDatabase()
		{
			
		}


		/// <summary>
		/// Created on first use by GetRepositoryCache and reused by every later call;
		/// m_RepoCacheLock guards its creation.
		/// </summary>
		private AbwGenprefTemplateRepositoryCache m_RepoCache;
		private object m_RepoCacheLock = new object();






		
		protected override void PostSave(object obj, bool bIsNew)
		{
			base.PostSave(obj, bIsNew);

			DoGeneralPreferenceTemplate doGeneralPreferenceTemplate = (DoGeneralPreferenceTemplate)obj;
			// When the saved object compares equal to the helper's default template, it is set
			// again so the helper holds this instance after the save.
			if (DomainInitializationHelper.GetDefaultDoGeneralPreferenceTemplate() == doGeneralPreferenceTemplate)
			{
				DomainInitializationHelper.SetDefaultDoGeneralPreferenceTemplate(doGeneralPreferenceTemplate);
			}			
		}


		protected override void PostRetrieve(object obj)
		{
			base.PostRetrieve(obj);

			DoGeneralPreferenceTemplate doGeneralPreferenceTemplate = (DoGeneralPreferenceTemplate)obj;
			// The same re-registration as in PostSave, applied to every object built by the
			// retrieve methods below.
			if (DomainInitializationHelper.GetDefaultDoGeneralPreferenceTemplate() == doGeneralPreferenceTemplate)
			{
				DomainInitializationHelper.SetDefaultDoGeneralPreferenceTemplate(doGeneralPreferenceTemplate);
			}
		}



		public override DoGeneralPreferenceTemplate Retrieve(int iGenprefTemplateId)
		{
			// A non-null result from PreRetrieve is returned as it is, without reading the cache
			// or calling PostRetrieve.
			DoGeneralPreferenceTemplate doGeneralPreferenceTemplate = (DoGeneralPreferenceTemplate)PreRetrieve(iGenprefTemplateId);
			if (doGeneralPreferenceTemplate != null)
			{
				return doGeneralPreferenceTemplate;
			}
			

			// Read returns null when the cache has no row for the id, and the method then returns
			// null.
			AbwGenprefTemplatePayloadCache payloadCache = GetRepositoryCache().Read(iGenprefTemplateId);
			if (payloadCache == null)
			{
				return null;
			}

			doGeneralPreferenceTemplate = CreateDomainFromPayloadCache(payloadCache);
			if (doGeneralPreferenceTemplate == null)
			{
				return null;
			}

			PostRetrieve(doGeneralPreferenceTemplate);
			return doGeneralPreferenceTemplate;
		}

		public override DoGeneralPreferenceTemplate RetrieveByName(string sName)
		{
			DoGeneralPreferenceTemplate doGeneralPreferenceTemplate = (DoGeneralPreferenceTemplate)PreRetrieve(sName);
			if (doGeneralPreferenceTemplate != null)
			{
				return doGeneralPreferenceTemplate;
			}


			AbwGenprefTemplateRepositoryCache cache = GetRepositoryCache();
			// Illegal characters are stripped first, then each single quote is doubled so the name
			// fits inside a quoted SQL literal; for example Team's becomes Team''s and the clause
			// reads name LIKE 'Team''s'.
			sName = RemoveIllegalChars(sName);
			sName = sName?.Replace("'", "''");
			// The match uses LIKE rather than =, so it follows the database's LIKE rules for the
			// pattern.
			string whereClause = "name LIKE '" + sName + "' ";
			IReadOnlyList<AbwGenprefTemplatePayloadCache> cachedPayloadItems = cache.ReadAllWhere(whereClause);
			int itemCount = cachedPayloadItems.Count;
			if (itemCount == 0)
			{
				return null;
			}
			// When several rows match the clause, only the first one the cache returns is used.
			AbwGenprefTemplatePayloadCache payloadCache = cachedPayloadItems[0];
			
			doGeneralPreferenceTemplate = CreateDomainFromPayloadCache(payloadCache);
			if (doGeneralPreferenceTemplate == null)
			{
				return null;
			}

			PostRetrieve(doGeneralPreferenceTemplate);
			return doGeneralPreferenceTemplate;
		}

		public override IReadOnlyList<DoGeneralPreferenceTemplate> RetrieveAll()
		{

			AbwGenprefTemplateRepositoryCache cache = GetRepositoryCache();
			IReadOnlyList<AbwGenprefTemplatePayloadCache> cachedPayloadItems = cache.ReadAll();
			List<DoGeneralPreferenceTemplate> results = new List<DoGeneralPreferenceTemplate>();
			foreach (AbwGenprefTemplatePayloadCache cachedPayloadItem in cachedPayloadItems)
			{
				DoGeneralPreferenceTemplate doGeneralPreferenceTemplate = CreateDomainFromPayloadCache(cachedPayloadItem);
				if (doGeneralPreferenceTemplate == null)
				{
					// One failed conversion makes the whole call return null and drops the items
					// already built.
					return null;
				}
				PostRetrieve(doGeneralPreferenceTemplate);
				results.Add(doGeneralPreferenceTemplate);
			}
			return results.AsReadOnly();
		}


 
		public override bool Save(DoGeneralPreferenceTemplate doGeneralPreferenceTemplate)
		{
			bool bHasChanges = false;

			DoGeneralPreferenceTemplate doGeneralPreferenceTemplateTemp = (DoGeneralPreferenceTemplate)doGeneralPreferenceTemplate;

			AbwGenprefTemplateRepositoryCache cache = GetRepositoryCache();
			AbwGenprefTemplatePayloadCache payloadCache = (AbwGenprefTemplatePayloadCache)((IDoDataControlObject)doGeneralPreferenceTemplateTemp).GetPayloadCache();
			AbwGenprefTemplatePayloadRecord record = payloadCache.GenprefTemplatePayloadRecord;


			// test if we can save it
			bool bIsNew = false;
			// Only the two ForceIsNew statuses lead to a create; every other status is saved as an
			// update.
			PayloadStatus status = ((IPayloadRecord)record).Status;
			if (status == PayloadStatus.ForceIsNewAndIsModified || status == PayloadStatus.ForceIsNewAndIsNotModified)
			{
				// force as new
				bIsNew = true;
			}
			
			// PreSave can stop the save before any privilege check is made.
			if (PreSave(doGeneralPreferenceTemplate, bIsNew) == false)
			{
				return false;
			}				
			
			if (bIsNew)
			{
                if (SysSecurity.CanCreate(26) == false)
                {
                    SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(26) + " create privilege for DoGeneralPreferenceTemplate");
                    return false;
                }

				// The cache reports whether anything was written, and that value becomes the
				// method's result.
				bHasChanges = cache.Create(payloadCache);
			}
			else
			{
                if (SysSecurity.CanWrite(26) == false)
                {
                    SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(26) + " write privilege for DoGeneralPreferenceTemplate");
                    return false;
                }

				bHasChanges = cache.Update(payloadCache);
			}

			// PostSave runs only when changes were written, so an update that changes nothing
			// returns false and skips it.
			if (bHasChanges)
			{			
				PostSave(doGeneralPreferenceTemplate, bIsNew);
			}			
			return bHasChanges;
		}


		public override bool Delete(int iGenprefTemplateId)
		{
            // Unlike Save, the privilege check here comes before the PreDelete hook.
            if (SysSecurity.CanDelete(26) == false)
            {
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(26) + " delete privilege for DoGeneralPreferenceTemplate");
                return false;
            }

			if (PreDelete(iGenprefTemplateId) == false)
			{
				return false;
			}
		
			bool bOK = GetRepositoryCache().Delete(iGenprefTemplateId);
		
			if (bOK)
			{			
				PostDelete(iGenprefTemplateId);
			}
			
			return bOK;
		}


		public override bool IsUniqueName(string sName)
		{
			// Passes 0 as the template id to the cache's uniqueness check; the two-argument
			// overload passes the id the caller gives instead.
			return GetRepositoryCache().IsUniqueName(sName, 0);
		}


		public override bool IsUniqueName(string sName, int iGenprefTemplateId)
		{			
			return GetRepositoryCache().IsUniqueName(sName, iGenprefTemplateId);
		}



		public override string FindUniqueName(string sName, DoGeneralPreferenceTemplate doGeneralPreferenceTemplate)
		{			
			// The template's own id is read through its data-control interface and passed to the
			// cache with the candidate name.
			return GetRepositoryCache().FindUniqueName(sName, ((IDoGeneralPreferenceTemplateDataControl)doGeneralPreferenceTemplate).GenprefTemplateId);
		}




		private AbwGenprefTemplateRepositoryCache GetRepositoryCache()
		{
			// The lock ensures that concurrent first calls create only one cache;
			// OnRepositoryErrorAction from the base manager is passed to its constructor.
			lock (m_RepoCacheLock)
			{
				if (m_RepoCache != null)
				{
					return m_RepoCache;
				}
			
				m_RepoCache = new AbwGenprefTemplateRepositoryCache(OnRepositoryErrorAction);
				return m_RepoCache;
			}
		}



	}
}
