/*
 * Loads, finds by name, saves and deletes wearing surface material domain objects, using a
 * repository cache that is created on first use. The single-object reads let PreRetrieve supply an
 * object first. Otherwise they, like RetrieveAll, convert payload caches to domain objects and run
 * PostRetrieve on each. Save and Delete wrap the repository write in the base manager's Pre and
 * Post hooks and in Library privilege checks from SysSecurity. A refused check adds a message
 * through SysError.Add and returns false. The uniqueness methods defer entirely to the cache. All
 * repository access passes through GetRepositoryCache, so the manager works against a single cache
 * instance.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using BELNETEC.BrDR.Sys.Common;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Cache;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Repository;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
	using BELNETEC.BrDR.Payload.Cache;
	using BELNETEC.BrDR.Payload.Library;
	using BELNETEC.BrDR.Repository.Cache;
	using BELNETEC.BrDR.Domain.Library;
	using BELNETEC.BrDR.Domain.Manager.BaseManagers;
	
	// ----------------------------------------------------------------------------
	// Database manager class for DoLibWearingSurfaceMaterial domain object class
	// and the AbwLibMatlWearingSurfacePayloadCache payload record.
	// 
	// This class provides CRUD functions used to retrieve and maintain
	// DoLibWearingSurfaceMaterial domain objects from and to the database.
	// ----------------------------------------------------------------------------
	internal class DoLibWearingSurfaceMaterialManagerDatabase : DoLibWearingSurfaceMaterialManager
	{
		#region Database Repositories
		// ------------------------------------------------------------------------
		// Repositories we'll use to read and write from the database
		//
		private AbwLibMatlWearingSurfaceRepositoryCache m_RepoCache;

		/// <summary>
		/// Lock object for the lazy creation of m_RepoCache.
		/// </summary>
		private object m_RepoCacheLock = new object();
		#endregion ==========================================

        #region Constructors
        #endregion

        #region IDoLibWearingSurfaceMaterialManager Methods
        // ------------------------------------------------------------------------
		// Retrieves the specified DoLibWearingSurfaceMaterial object
		//
		public override DoLibWearingSurfaceMaterial Retrieve(int iLibMatlWearingSurfaceId)
		{
			// The as cast turns a PreRetrieve result of any other type into null, which falls
			// through to the repository read. A matching result is returned directly, and
			// PostRetrieve is not run on it.
			DoLibWearingSurfaceMaterial doLibWearingSurfaceMaterial = PreRetrieve(iLibMatlWearingSurfaceId) as DoLibWearingSurfaceMaterial;
			if (doLibWearingSurfaceMaterial != null)
			{
				return doLibWearingSurfaceMaterial;
			}

			AbwLibMatlWearingSurfacePayloadCache payloadCache = GetRepositoryCache().Read(iLibMatlWearingSurfaceId);
			// Returns null at once when the cache has no record for the id.
			if (payloadCache == null)
			{
				return null;
			}

			doLibWearingSurfaceMaterial = CreateDomainFromPayloadCache(payloadCache);
			if (doLibWearingSurfaceMaterial == null)
			{
				return null;
			}

			// Only objects converted here go through PostRetrieve.
			PostRetrieve(doLibWearingSurfaceMaterial);
			return doLibWearingSurfaceMaterial;
		}

        // ------------------------------------------------------------------------
        // Retrieves the DoLibWearingSurfaceMaterial object with the specified sName
        //
        public override DoLibWearingSurfaceMaterial RetrieveByName(string sName)
        {
            DoLibWearingSurfaceMaterial doLibWearingSurfaceMaterial = PreRetrieve(sName) as DoLibWearingSurfaceMaterial;
            if (doLibWearingSurfaceMaterial != null)
            {
                return doLibWearingSurfaceMaterial;
            }

			AbwLibMatlWearingSurfaceRepositoryCache repoCache = GetRepositoryCache();

			string sNameClean = RemoveIllegalChars(sName);
			// Single quotes are doubled so the name stays inside one quoted literal. Example: a
			// cleaned name of Tar'mac gives name LIKE 'Tar''mac'. A null cleaned name gives ''.
			string sFilter = "name" + " LIKE '" + (sNameClean ?? string.Empty).Replace("'", "''") + "' ";
			IReadOnlyList<AbwLibMatlWearingSurfacePayloadCache> listPayloadCache = repoCache.ReadAllWhere(sFilter);

			if (listPayloadCache.Count == 0)
			{
				return null;
			}
			// Several matches are possible; only the first one in the cache's returned order is
			// converted.
			AbwLibMatlWearingSurfacePayloadCache payloadCache = listPayloadCache[0];

            doLibWearingSurfaceMaterial = CreateDomainFromPayloadCache(payloadCache);
            if (doLibWearingSurfaceMaterial == null)
            {
                return null;
            }

            PostRetrieve(doLibWearingSurfaceMaterial);
            return doLibWearingSurfaceMaterial;
        }

		// ------------------------------------------------------------------------
		// Retrieves all DoLibWearingSurfaceMaterial objects
		//
		public override IReadOnlyList<DoLibWearingSurfaceMaterial> RetrieveAll()
		{
            IReadOnlyList<AbwLibMatlWearingSurfacePayloadCache> payloadCacheList = GetRepositoryCache().ReadAll();

			List<DoLibWearingSurfaceMaterial> doLibWearingSurfaceMaterialList = new List<DoLibWearingSurfaceMaterial>();
			foreach (AbwLibMatlWearingSurfacePayloadCache payloadCache in payloadCacheList)
			{
				DoLibWearingSurfaceMaterial doLibWearingSurfaceMaterial = CreateDomainFromPayloadCache(payloadCache);
				// One failed conversion returns null for the whole call and discards the objects
				// already built, so callers can see null as well as an empty list.
				if (doLibWearingSurfaceMaterial == null)
				{
					return null;
				}
				PostRetrieve(doLibWearingSurfaceMaterial);
				doLibWearingSurfaceMaterialList.Add(doLibWearingSurfaceMaterial);
			} 

			return doLibWearingSurfaceMaterialList.AsReadOnly();
		}

		// ------------------------------------------------------------------------
		// Saves the specified DoLibWearingSurfaceMaterial object
		//
		public override bool Save(DoLibWearingSurfaceMaterial doLibWearingSurfaceMaterial)
		{
			bool bSaveSucceeded = false;
			// The object is viewed through its data-control interface to get at its payload cache.
			IDoLibWearingSurfaceMaterialDataControl iDoLibWearingSurfaceMaterialDataControl = doLibWearingSurfaceMaterial;

			AbwLibMatlWearingSurfaceRepositoryCache repoCache = GetRepositoryCache();
			AbwLibMatlWearingSurfacePayloadCache payloadCache = iDoLibWearingSurfaceMaterialDataControl.GetPayloadCache() as AbwLibMatlWearingSurfacePayloadCache;
			// The status on this record selects create or update.
			AbwLibMatlWearingSurfacePayloadRecord payload = payloadCache.LibMatlWearingSurfacePayloadRecord;

			bool isNewRecord = false;
			PayloadStatus payloadStatus = payload.Status;
			// Example: New or CreatedFromParent count as new and need CanCreate for
			// repoCache.Create; every other status needs CanWrite for repoCache.Update.
			if (payloadStatus == PayloadStatus.New ||
				payloadStatus == PayloadStatus.CreatedFromParent)
			{
				isNewRecord = true;
			}

			// PreSave is consulted before any privilege check; a false result stops the save with
			// no write and no PostSave.
			if (!PreSave(doLibWearingSurfaceMaterial, isNewRecord))
			{
				return false;
			}

			if (isNewRecord)
			{
				if (!SysSecurity.CanCreate(SysPrivilege.Library))
				{
					// The refusal message records the privilege name and the type, then the method
					// returns false without touching the repository.
					SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysPrivilege.Library) + " create privilege for " + "DoLibWearingSurfaceMaterial");
					return false;
				}
				bSaveSucceeded = repoCache.Create(payloadCache);
			}
			else
			{
				if (!SysSecurity.CanWrite(SysPrivilege.Library))
				{
					SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysPrivilege.Library) + " write privilege for " + "DoLibWearingSurfaceMaterial");
					return false;
				}
				bSaveSucceeded = repoCache.Update(payloadCache);
			}

			// PostSave only follows a write the repository reported as successful, with
			// isNewRecord passed along.
			if (bSaveSucceeded)
			{
				PostSave(doLibWearingSurfaceMaterial, isNewRecord);
			}

			return bSaveSucceeded;
		}

		// ------------------------------------------------------------------------
		// Deletes the specified DoLibWearingSurfaceMaterial object
		//
		public override bool Delete(int iLibMatlWearingSurfaceId)
		{
			// The delete privilege is checked first, so PreDelete is skipped entirely for users
			// without it; Save runs its hook before the check instead.
			if (!SysSecurity.CanDelete(SysPrivilege.Library))
			{
				SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysPrivilege.Library) + " delete privilege for " + "DoLibWearingSurfaceMaterial");
				return false;
			}

			if (!PreDelete(iLibMatlWearingSurfaceId))
			{
				return false;
			}

			bool bDeleteSucceeded = GetRepositoryCache().Delete(iLibMatlWearingSurfaceId);
			
			if (bDeleteSucceeded)
			{	
				// PostDelete is reached only after a successful repository delete.
				PostDelete(iLibMatlWearingSurfaceId);
			}
			return bDeleteSucceeded;
		}

		// ------------------------------------------------------------------------
		// Checks if name is unique for all DoLibWearingSurfaceMaterial objects
		//
		public override bool IsUniqueName(string sName)
		{
			return GetRepositoryCache().IsUniqueName(sName);
		}

		// ------------------------------------------------------------------------
		// Checks if name is unique for all DoLibWearingSurfaceMaterial objects besides the provided id
		//
		public override bool IsUniqueName(string sName, int iLibMatlWearingSurfaceId)
		{
			return GetRepositoryCache().IsUniqueName(sName, iLibMatlWearingSurfaceId);
		}

		// ------------------------------------------------------------------------
		// Finds a unique version of the name provided for DoLibWearingSurfaceMaterial object
		//
		public override string FindUniqueName(string sName, DoLibWearingSurfaceMaterial doLibWearingSurfaceMaterial)
		{
			AbwLibMatlWearingSurfaceRepositoryCache repoCache = GetRepositoryCache();
			IDoLibWearingSurfaceMaterialDataControl iDoLibWearingSurfaceMaterialDataControl = doLibWearingSurfaceMaterial;
			// The name is sent with the object's own id, read through the data-control interface.
			return repoCache.FindUniqueName(sName, iDoLibWearingSurfaceMaterialDataControl.LibMatlWearingSurfaceId);
		}

		// ------------------------------------------------------------------------
		// Get the DoLibWearingSurfaceMaterial repository cache
		//
		private AbwLibMatlWearingSurfaceRepositoryCache GetRepositoryCache()
		{
			// The test and the assignment sit inside the lock, so exactly one cache is created and
			// shared.
			lock (m_RepoCacheLock)
			{
				if (m_RepoCache == null)
				{
					// The cache is built from the error action alone, without a BrContext.
					m_RepoCache = new AbwLibMatlWearingSurfaceRepositoryCache(OnRepositoryErrorAction);
				}

				return m_RepoCache;
			}
		}
		#endregion
	}
}
