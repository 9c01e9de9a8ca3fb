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
	| DO LIB LRFR FACTOR MANAGER                                                    
	|                                                                               
	| This class manages individual DoLibLrfrFactor instances.
	*/

	internal class DoLibLrfrFactorManagerDatabase : BELNETEC.BrDR.Domain.Manager.BaseManagers.DoLibLrfrFactorManager
	{

		#region Attributes

		// -------------------------------------------------------------
		// REPOSITORY CACHES
		// -------------------------------------------------------------
		AbwLibLrfrFactorRepositoryCache m_RepoCache;
		/// <summary>
		/// Guards the lazy creation in GetRepositoryCache so that all callers share one repository
		/// cache.
		/// </summary>
		object m_RepoCacheLock = new object();

		#endregion
		
		/********************
		| PUBLIC SAVE METHODS
		*/

		#region Public Save Methods

		// Retrieve from the database by id.
		public override DoLibLrfrFactor Retrieve(int iLrfrFactorId)
		{
			// EXTENSION POINT: PreRetrieve
			DoLibLrfrFactor doLibLrfrFactor = (DoLibLrfrFactor)PreRetrieve(iLrfrFactorId);
			// A non-null result from the PreRetrieve hook is returned as is, and neither the cache
			// nor PostRetrieve is used.
			if (doLibLrfrFactor != null)
			{
				return doLibLrfrFactor;
			}

			// Read the cache.
			AbwLibLrfrFactorPayloadCache payloadCache = GetRepositoryCache().Read(iLrfrFactorId);
			// An unknown id returns null.
			if (payloadCache == null)
			{
				return null;
			}

			// Pop out the domain component
			doLibLrfrFactor = base.CreateDomainFromPayloadCache(payloadCache);
			if (doLibLrfrFactor == null)
			{
				return null;
			}

			// EXTENSION POINT: PostRetrieve
			PostRetrieve(doLibLrfrFactor);
			
			return doLibLrfrFactor;
		}

		// Retrieve from the database by name.
		public override DoLibLrfrFactor RetrieveByName(string sName)
		{
			// EXTENSION POINT: PreRetrieve
			DoLibLrfrFactor doLibLrfrFactor = (DoLibLrfrFactor)PreRetrieve(sName);
			if (doLibLrfrFactor != null)
			{
				return doLibLrfrFactor;
			}

			// Read the cache.
			AbwLibLrfrFactorRepositoryCache repositoryCache = GetRepositoryCache();

			// Strip any bad chars from the name to protect the instance string.
			sName = RemoveIllegalChars(sName)?.Replace("'", "''");

			// Get the payloads where our name is a perfect match.
			String sInstanceWhere = "name LIKE '" + sName + "' ";

			// Read the common database tier list from the cache
			IReadOnlyList<AbwLibLrfrFactorPayloadCache> payloadCacheList = repositoryCache.ReadAllWhere(sInstanceWhere);
			// No match returns null. If several names match, only the first entry returned is
			// used.
			if (payloadCacheList.Count == 0)
			{
				return null;
			}

			// Get the first result.
			AbwLibLrfrFactorPayloadCache payloadCache = payloadCacheList[0];

			// Pop out the domain component
			doLibLrfrFactor = base.CreateDomainFromPayloadCache(payloadCache);
			if (doLibLrfrFactor == null)
			{
				return null;
			}

			// EXTENSION POINT: PostRetrieve
			PostRetrieve(doLibLrfrFactor);

			return doLibLrfrFactor;
		}

		// Retrieve all objects from the database.
		public override IReadOnlyList<DoLibLrfrFactor> RetrieveAll()
		{
			// Read the database tier list from the database.
			IReadOnlyList<AbwLibLrfrFactorPayloadCache> payloadCacheList = GetRepositoryCache().ReadAll();
			List<DoLibLrfrFactor> doLibLrfrFactorCollection = new List<DoLibLrfrFactor>();

			foreach (AbwLibLrfrFactorPayloadCache payloadCache in payloadCacheList)
			{
				// Pop out the domain component.
				DoLibLrfrFactor doLibLrfrFactor = base.CreateDomainFromPayloadCache(payloadCache);
				// One failed conversion returns null for the whole list.
				if (doLibLrfrFactor == null)
				{
					return null;
				}

				// EXTENSION POINT: PostRetrieve
				PostRetrieve(doLibLrfrFactor);
				
				doLibLrfrFactorCollection.Add(doLibLrfrFactor);
			}

			return doLibLrfrFactorCollection.AsReadOnly();
		}

		// Save to the database
		public override bool Save(DoLibLrfrFactor doLibLrfrFactor)
		{
			bool bSuccess = false;

			DoLibLrfrFactor doLibLrfrFactorNoConst = doLibLrfrFactor;
			AbwLibLrfrFactorRepositoryCache RepositoryCache = GetRepositoryCache();

			// Fetch some helper data.
			IDoDataControlObject iDoDataControlObject = doLibLrfrFactorNoConst;
			AbwLibLrfrFactorPayloadCache payloadCacheNoConst = (AbwLibLrfrFactorPayloadCache)iDoDataControlObject.GetPayloadCache();
			AbwLibLrfrFactorPayloadRecord payloadRecord = payloadCacheNoConst.LibLrfrFactorPayloadRecord;
			bool bForceIntoCreateMode = false;
			PayloadStatus payloadStatus = ((IPayloadRecord)payloadRecord).Status;
			// Created or CreatedNewSiloId records are inserted, and all others are updated. The
			// privilege checked follows this choice.
			if (payloadStatus == PayloadStatus.Created || payloadStatus == PayloadStatus.CreatedNewSiloId)
			{
				bForceIntoCreateMode = true;
			}

			// EXTENSION POINT: PreSave()
			if (!PreSave(doLibLrfrFactor, bForceIntoCreateMode))
			{
				return false;
			}

			// Save us.
			if (bForceIntoCreateMode)
			{
				// Check privileges
				if (!SysSecurity.CanCreate(8))
				{
					// PreSave has already run by this point. Failure is reported through SysError
					// and a false return.
					SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(8) + " create privilege for DoLibLrfrFactor");
					return false;
				}

				bSuccess = RepositoryCache.Create(payloadCacheNoConst);
			}
			else
			{
				// Check privileges
				if (!SysSecurity.CanWrite(8))
				{
					SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(8) + " write privilege for DoLibLrfrFactor");
					return false;
				}

				bSuccess = RepositoryCache.Update(payloadCacheNoConst);
			}

			// EXTENSION POINT: PostSave()
			if (bSuccess)
			{
				// The PostSave hook runs only after a successful repository write.
				PostSave(doLibLrfrFactor, bForceIntoCreateMode);
			}

			return bSuccess;
		}

		// Delete from the database by id.
		public override bool Delete(int iLrfrFactorId)
		{
			// Check privileges
			if (!SysSecurity.CanDelete(8))
			{
				// The delete privilege is checked before any hook runs.
				SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(8) + " delete privilege for DoLibLrfrFactor");
				return false;
			}

			// EXTENSION POINT: PreDelete
			if (!PreDelete(iLrfrFactorId))
			{
				return false;
			}

			bool bSuccess = GetRepositoryCache().Delete(iLrfrFactorId);
			
			// EXTENSION POINT: PostDelete
			if (bSuccess)
			{
				PostDelete(iLrfrFactorId);
			}

			return bSuccess;
		}

		// Unique name checking.
		public override bool IsUniqueName(string sName)
		{
			// 0 means no record is excluded from the uniqueness check.
			return GetRepositoryCache().IsUniqueName(sName, 0);
		}
		public override bool IsUniqueName(string sName, int iLrfrFactorId)
		{
			return GetRepositoryCache().IsUniqueName(sName, iLrfrFactorId);
		}
		public override string FindUniqueName(string sName, DoLibLrfrFactor doLibLrfrFactor)
		{
			// Get our DoDataControl version.
			AbwLibLrfrFactorRepositoryCache repositoryCache = GetRepositoryCache();
			IDoLibLrfrFactorDataControl iDoLibLrfrFactorDataControl = doLibLrfrFactor;

			// The object's own id is excluded so that keeping its current name counts as unique.
			return repositoryCache.FindUniqueName(sName, iDoLibLrfrFactorDataControl.LrfrFactorId);
		}



		#endregion
		#region Other

		/*****************
		| REPOSITORY CACHE
		*/

		// Repository Cache
		AbwLibLrfrFactorRepositoryCache GetRepositoryCache()
		{
			lock (m_RepoCacheLock)
			{
				if (m_RepoCache == null)
				{
					m_RepoCache = new AbwLibLrfrFactorRepositoryCache(new BELNETEC.BrDR.Repository.RepositoryErrorAction(OnRepositoryErrorAction));
				}
				return m_RepoCache;
			}
		}
		// -------------------------------------------------------------

		#endregion
	}
}
