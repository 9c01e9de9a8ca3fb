using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
	/***********************
	| DO LIB LRFD RANGE OF APPLICABILITY MANAGER                                                    
	|                                                                               
	| This class manages individual DoLibLrfdRangeOfApplicability instances.
	*/

	internal class DoLibLrfdRangeOfApplicabilityManagerDatabase : BELNETEC.BrDR.Domain.Manager.BaseManagers.DoLibLrfdRangeOfApplicabilityManager
	{

		#region Attributes

		// -------------------------------------------------------------
		// REPOSITORY CACHES
		// -------------------------------------------------------------
		AbwLibLrfdRangeOfAppRepositoryCache m_RepoCache;
		/// <summary>
		/// Guards the lazy creation in GetRepositoryCache so that concurrent callers share one
		/// repository cache instead of each building its own.
		/// </summary>
		object m_RepoCacheLock = new object();

		#endregion
		
		/********************
		| PUBLIC SAVE METHODS
		*/

		#region Public Save Methods

		// Retrieve from the database by id.
		public override DoLibLrfdRangeOfApplicability Retrieve(int iLibLrfdRangeOfAppId)
		{
			// EXTENSION POINT: PreRetrieve
			DoLibLrfdRangeOfApplicability doLibLrfdRangeOfApplicability = (DoLibLrfdRangeOfApplicability)PreRetrieve(iLibLrfdRangeOfAppId);
			// A non-null result from the PreRetrieve hook short-circuits the lookup, so the cache
			// is not read and PostRetrieve does not run.
			if (doLibLrfdRangeOfApplicability != null)
			{
				return doLibLrfdRangeOfApplicability;
			}

			// Read the cache.
			AbwLibLrfdRangeOfAppPayloadCache payloadCache = GetRepositoryCache().Read(iLibLrfdRangeOfAppId);
			// An unknown id gives null, not an exception; callers must check for it.
			if (payloadCache == null)
			{
				return null;
			}

			// Pop out the domain component
			doLibLrfdRangeOfApplicability = base.CreateDomainFromPayloadCache(payloadCache);
			// If the payload cannot be turned into a domain object, the method returns null and
			// PostRetrieve is skipped.
			if (doLibLrfdRangeOfApplicability == null)
			{
				return null;
			}

			// EXTENSION POINT: PostRetrieve
			PostRetrieve(doLibLrfdRangeOfApplicability);
			
			return doLibLrfdRangeOfApplicability;
		}

		// Retrieve from the database by name.
		public override DoLibLrfdRangeOfApplicability RetrieveByName(string sName)
		{
			// EXTENSION POINT: PreRetrieve
			DoLibLrfdRangeOfApplicability doLibLrfdRangeOfApplicability = (DoLibLrfdRangeOfApplicability)PreRetrieve(sName);
			if (doLibLrfdRangeOfApplicability != null)
			{
				return doLibLrfdRangeOfApplicability;
			}

			// Read the cache.
			AbwLibLrfdRangeOfAppRepositoryCache repositoryCache = GetRepositoryCache();

			// Strip any bad chars from the name to protect the instance string.
			sName = RemoveIllegalChars(sName)?.Replace("'", "''");

			// Get the payloads where our name is a perfect match.
			String sInstanceWhere = "name LIKE '" + sName + "' ";

			// Read the common database tier list from the cache
			IReadOnlyList<AbwLibLrfdRangeOfAppPayloadCache> payloadCacheList = repositoryCache.ReadAllWhere(sInstanceWhere);
			// No match gives null. With several matches only the first is used, in whatever order
			// ReadAllWhere returns them.
			if (payloadCacheList.Count == 0)
			{
				return null;
			}

			// Get the first result.
			AbwLibLrfdRangeOfAppPayloadCache payloadCache = payloadCacheList[0];

			// Pop out the domain component
			doLibLrfdRangeOfApplicability = base.CreateDomainFromPayloadCache(payloadCache);
			if (doLibLrfdRangeOfApplicability == null)
			{
				return null;
			}

			// EXTENSION POINT: PostRetrieve
			PostRetrieve(doLibLrfdRangeOfApplicability);

			return doLibLrfdRangeOfApplicability;
		}

		// Retrieve all objects from the database.
		public override IReadOnlyList<DoLibLrfdRangeOfApplicability> RetrieveAll()
		{
			// Read the database tier list from the database.
			IReadOnlyList<AbwLibLrfdRangeOfAppPayloadCache> payloadCacheList = GetRepositoryCache().ReadAll();
			List<DoLibLrfdRangeOfApplicability> doLibLrfdRangeOfApplicabilityCollection = new List<DoLibLrfdRangeOfApplicability>();

			// A single payload that fails to convert makes the whole method return null, not a
			// shorter list. An empty cache returns an empty list.
			foreach (AbwLibLrfdRangeOfAppPayloadCache payloadCache in payloadCacheList)
			{
				// Pop out the domain component.
				DoLibLrfdRangeOfApplicability doLibLrfdRangeOfApplicability = base.CreateDomainFromPayloadCache(payloadCache);
				if (doLibLrfdRangeOfApplicability == null)
				{
					return null;
				}

				// EXTENSION POINT: PostRetrieve
				PostRetrieve(doLibLrfdRangeOfApplicability);
				
				doLibLrfdRangeOfApplicabilityCollection.Add(doLibLrfdRangeOfApplicability);
			}

			return doLibLrfdRangeOfApplicabilityCollection.AsReadOnly();
		}

		// Save to the database
		public override bool Save(DoLibLrfdRangeOfApplicability doLibLrfdRangeOfApplicability)
		{
			bool bSuccess = false;

			DoLibLrfdRangeOfApplicability doLibLrfdRangeOfApplicabilityNoConst = doLibLrfdRangeOfApplicability;
			AbwLibLrfdRangeOfAppRepositoryCache RepositoryCache = GetRepositoryCache();

			// Fetch some helper data.
			IDoDataControlObject iDoDataControlObject = doLibLrfdRangeOfApplicabilityNoConst;
			AbwLibLrfdRangeOfAppPayloadCache payloadCacheNoConst = (AbwLibLrfdRangeOfAppPayloadCache)iDoDataControlObject.GetPayloadCache();
			AbwLibLrfdRangeOfAppPayloadRecord payloadRecord = payloadCacheNoConst.LibLrfdRangeOfAppPayloadRecord;
			bool bForceIntoCreateMode = false;
			PayloadStatus payloadStatus = ((IPayloadRecord)payloadRecord).Status;
			// Records marked Created or CreatedNewSiloId go through Create, and all other statuses
			// go through Update. This choice also picks which privilege is checked.
			if (payloadStatus == PayloadStatus.Created || payloadStatus == PayloadStatus.CreatedNewSiloId)
			{
				bForceIntoCreateMode = true;
			}

			// EXTENSION POINT: PreSave()
			if (!PreSave(doLibLrfdRangeOfApplicability, bForceIntoCreateMode))
			{
				return false;
			}

			// Save us.
			if (bForceIntoCreateMode)
			{
				// Check privileges
				if (!SysSecurity.CanCreate(8))
				{
					// The privilege check comes after PreSave, so PreSave runs even when the save
					// is then refused. The reason for refusal is reported through SysError, not by
					// exception.
					SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(8) + " create privilege for DoLibLrfdRangeOfApplicability");
					return false;
				}

				bSuccess = RepositoryCache.Create(payloadCacheNoConst);
			}
			else
			{
				// Check privileges
				if (!SysSecurity.CanWrite(8))
				{
					SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(8) + " write privilege for DoLibLrfdRangeOfApplicability");
					return false;
				}

				bSuccess = RepositoryCache.Update(payloadCacheNoConst);
			}

			// EXTENSION POINT: PostSave()
			if (bSuccess)
			{
				// PostSave runs only when the repository reports success.
				PostSave(doLibLrfdRangeOfApplicability, bForceIntoCreateMode);
			}

			return bSuccess;
		}

		// Delete from the database by id.
		public override bool Delete(int iLibLrfdRangeOfAppId)
		{
			// Check privileges
			if (!SysSecurity.CanDelete(8))
			{
				// The privilege is checked before the PreDelete hook, so a user without delete
				// rights never reaches the hooks.
				SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(8) + " delete privilege for DoLibLrfdRangeOfApplicability");
				return false;
			}

			// EXTENSION POINT: PreDelete
			if (!PreDelete(iLibLrfdRangeOfAppId))
			{
				return false;
			}

			bool bSuccess = GetRepositoryCache().Delete(iLibLrfdRangeOfAppId);
			
			// EXTENSION POINT: PostDelete
			if (bSuccess)
			{
				PostDelete(iLibLrfdRangeOfAppId);
			}

			return bSuccess;
		}

		// Unique name checking.
		public override bool IsUniqueName(string sName)
		{
			// An id of 0 is passed to IsUniqueName, so no existing record is treated as the one
			// being renamed.
			return GetRepositoryCache().IsUniqueName(sName, 0);
		}
		public override bool IsUniqueName(string sName, int iLibLrfdRangeOfAppId)
		{
			return GetRepositoryCache().IsUniqueName(sName, iLibLrfdRangeOfAppId);
		}
		public override string FindUniqueName(string sName, DoLibLrfdRangeOfApplicability doLibLrfdRangeOfApplicability)
		{
			// Get our DoDataControl version.
			AbwLibLrfdRangeOfAppRepositoryCache repositoryCache = GetRepositoryCache();
			IDoLibLrfdRangeOfApplicabilityDataControl iDoLibLrfdRangeOfApplicabilityDataControl = doLibLrfdRangeOfApplicability;

			// The object's own id is passed so that its current name does not count as a clash
			// with itself.
			return repositoryCache.FindUniqueName(sName, iDoLibLrfdRangeOfApplicabilityDataControl.LibLrfdRangeOfAppId);
		}



		#endregion
		#region Other

		/*****************
		| REPOSITORY CACHE
		*/

		// Repository Cache
		AbwLibLrfdRangeOfAppRepositoryCache GetRepositoryCache()
		{
			// The cache is built on first use, and its repository errors are routed to
			// OnRepositoryErrorAction.
			lock (m_RepoCacheLock)
			{
				if (m_RepoCache == null)
				{
					m_RepoCache = new AbwLibLrfdRangeOfAppRepositoryCache(new BELNETEC.BrDR.Repository.RepositoryErrorAction(OnRepositoryErrorAction));
				}
				return m_RepoCache;
			}
		}
		// -------------------------------------------------------------

		#endregion
	}
}
