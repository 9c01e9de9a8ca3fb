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
	| DO LIB NAIL MANAGER                                                    
	|                                                                               
	| This class manages individual DoLibNail instances.
	*/

	internal class DoLibNailManagerDatabase : BELNETEC.BrDR.Domain.Manager.BaseManagers.DoLibNailManager
	{

		#region Attributes

		// -------------------------------------------------------------
		// REPOSITORY CACHES
		// -------------------------------------------------------------
		AbwLibNailRepositoryCache m_RepoCache;
		/// <summary>
		/// Serialises the first-use creation of the shared repository cache.
		/// </summary>
		object m_RepoCacheLock = new object();

		#endregion
		
		/********************
		| PUBLIC SAVE METHODS
		*/

		#region Public Save Methods

		// Retrieve from the database by id.
		public override DoLibNail Retrieve(int iNailId)
		{
			// EXTENSION POINT: PreRetrieve
			DoLibNail doLibNail = (DoLibNail)PreRetrieve(iNailId);
			// The PreRetrieve hook can supply the object, which bypasses the cache and
			// PostRetrieve.
			if (doLibNail != null)
			{
				return doLibNail;
			}

			// Read the cache.
			AbwLibNailPayloadCache payloadCache = GetRepositoryCache().Read(iNailId);
			// A missing id gives null.
			if (payloadCache == null)
			{
				return null;
			}

			// Pop out the domain component
			doLibNail = base.CreateDomainFromPayloadCache(payloadCache);
			if (doLibNail == null)
			{
				return null;
			}

			// EXTENSION POINT: PostRetrieve
			PostRetrieve(doLibNail);
			
			return doLibNail;
		}

		// Retrieve from the database by name.
		public override DoLibNail RetrieveByName(string sName)
		{
			// EXTENSION POINT: PreRetrieve
			DoLibNail doLibNail = (DoLibNail)PreRetrieve(sName);
			if (doLibNail != null)
			{
				return doLibNail;
			}

			// Read the cache.
			AbwLibNailRepositoryCache repositoryCache = GetRepositoryCache();

			// Strip any bad chars from the name to protect the instance string.
			sName = RemoveIllegalChars(sName)?.Replace("'", "''");

			// Get the payloads where our name is a perfect match.
			String sInstanceWhere = "name LIKE '" + sName + "' ";

			// Read the common database tier list from the cache
			IReadOnlyList<AbwLibNailPayloadCache> payloadCacheList = repositoryCache.ReadAllWhere(sInstanceWhere);
			// Empty results give null. Otherwise only the first match is used.
			if (payloadCacheList.Count == 0)
			{
				return null;
			}

			// Get the first result.
			AbwLibNailPayloadCache payloadCache = payloadCacheList[0];

			// Pop out the domain component
			doLibNail = base.CreateDomainFromPayloadCache(payloadCache);
			if (doLibNail == null)
			{
				return null;
			}

			// EXTENSION POINT: PostRetrieve
			PostRetrieve(doLibNail);

			return doLibNail;
		}

		// Retrieve all objects from the database.
		public override IReadOnlyList<DoLibNail> RetrieveAll()
		{
			// Read the database tier list from the database.
			IReadOnlyList<AbwLibNailPayloadCache> payloadCacheList = GetRepositoryCache().ReadAll();
			List<DoLibNail> doLibNailCollection = new List<DoLibNail>();

			foreach (AbwLibNailPayloadCache payloadCache in payloadCacheList)
			{
				// Pop out the domain component.
				DoLibNail doLibNail = base.CreateDomainFromPayloadCache(payloadCache);
				// A single failed conversion discards the whole list and returns null.
				if (doLibNail == null)
				{
					return null;
				}

				// EXTENSION POINT: PostRetrieve
				PostRetrieve(doLibNail);
				
				doLibNailCollection.Add(doLibNail);
			}

			return doLibNailCollection.AsReadOnly();
		}

		// Save to the database
		public override bool Save(DoLibNail doLibNail)
		{
			bool bSuccess = false;

			DoLibNail doLibNailNoConst = doLibNail;
			AbwLibNailRepositoryCache RepositoryCache = GetRepositoryCache();

			// Fetch some helper data.
			IDoDataControlObject iDoDataControlObject = doLibNailNoConst;
			AbwLibNailPayloadCache payloadCacheNoConst = (AbwLibNailPayloadCache)iDoDataControlObject.GetPayloadCache();
			AbwLibNailPayloadRecord payloadRecord = payloadCacheNoConst.LibNailPayloadRecord;
			bool bForceIntoCreateMode = false;
			PayloadStatus payloadStatus = ((IPayloadRecord)payloadRecord).Status;
			// Only Created and CreatedNewSiloId statuses take the create path and need create
			// rights. All other statuses are updates and need write rights.
			if (payloadStatus == PayloadStatus.Created || payloadStatus == PayloadStatus.CreatedNewSiloId)
			{
				bForceIntoCreateMode = true;
			}

			// EXTENSION POINT: PreSave()
			if (!PreSave(doLibNail, bForceIntoCreateMode))
			{
				return false;
			}

			// Save us.
			if (bForceIntoCreateMode)
			{
				// Check privileges
				if (!SysSecurity.CanCreate(8))
				{
					// The refusal is recorded in SysError after PreSave has already run.
					SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(8) + " create privilege for DoLibNail");
					return false;
				}

				bSuccess = RepositoryCache.Create(payloadCacheNoConst);
			}
			else
			{
				// Check privileges
				if (!SysSecurity.CanWrite(8))
				{
					SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(8) + " write privilege for DoLibNail");
					return false;
				}

				bSuccess = RepositoryCache.Update(payloadCacheNoConst);
			}

			// EXTENSION POINT: PostSave()
			if (bSuccess)
			{
				// PostSave is skipped when the write fails.
				PostSave(doLibNail, bForceIntoCreateMode);
			}

			return bSuccess;
		}

		// Delete from the database by id.
		public override bool Delete(int iNailId)
		{
			// Check privileges
			if (!SysSecurity.CanDelete(8))
			{
				SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(8) + " delete privilege for DoLibNail");
				// Refused before PreDelete, so no hooks run.
				return false;
			}

			// EXTENSION POINT: PreDelete
			if (!PreDelete(iNailId))
			{
				return false;
			}

			bool bSuccess = GetRepositoryCache().Delete(iNailId);
			
			// EXTENSION POINT: PostDelete
			if (bSuccess)
			{
				PostDelete(iNailId);
			}

			return bSuccess;
		}

		// Unique name checking.
		public override bool IsUniqueName(string sName)
		{
			// Id 0 excludes no existing record from the check.
			return GetRepositoryCache().IsUniqueName(sName, 0);
		}
		public override bool IsUniqueName(string sName, int iNailId)
		{
			return GetRepositoryCache().IsUniqueName(sName, iNailId);
		}
		public override string FindUniqueName(string sName, DoLibNail doLibNail)
		{
			// Get our DoDataControl version.
			AbwLibNailRepositoryCache repositoryCache = GetRepositoryCache();
			IDoLibNailDataControl iDoLibNailDataControl = doLibNail;

			// Passes the nail's own id so that its current name is not treated as taken.
			return repositoryCache.FindUniqueName(sName, iDoLibNailDataControl.NailId);
		}



		#endregion
		#region Other

		/*****************
		| REPOSITORY CACHE
		*/

		// Repository Cache
		AbwLibNailRepositoryCache GetRepositoryCache()
		{
			lock (m_RepoCacheLock)
			{
				if (m_RepoCache == null)
				{
					m_RepoCache = new AbwLibNailRepositoryCache(new BELNETEC.BrDR.Repository.RepositoryErrorAction(OnRepositoryErrorAction));
				}
				return m_RepoCache;
			}
		}
		// -------------------------------------------------------------

		#endregion
	}
}
