/*
 * Loads, looks up by name, saves and deletes timber species domain objects through a repository
 * cache that is created lazily, and passes name-uniqueness questions to that cache. Retrieve and
 * RetrieveByName first give PreRetrieve the chance to supply an object; otherwise they read
 * payload caches, convert them and run PostRetrieve, as RetrieveAll does for every row. Save and
 * Delete pair the base manager's Pre and Post hooks with Library privilege checks from
 * SysSecurity. When a check fails, they record a message with SysError.Add and return false. Every
 * repository call goes through GetRepositoryCache, so one cache instance serves the whole manager.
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
	// Database manager class for DoLibTimberSpecies domain object class and the
	// AbwLibTimberSpeciesPayloadCache payload record.
	// 
	// This class provides CRUD functions used to retrieve and maintain
	// DoLibTimberSpecies domain objects from and to the database.
	// ----------------------------------------------------------------------------
	internal class DoLibTimberSpeciesManagerDatabase : DoLibTimberSpeciesManager
	{
		#region Database Repositories
		// ------------------------------------------------------------------------
		// Repositories we'll use to read and write from the database
		//
		private AbwLibTimberSpeciesRepositoryCache m_RepoCache;

		/// <summary>
		/// Serialises the lazy creation of m_RepoCache in GetRepositoryCache.
		/// </summary>
		private object m_RepoCacheLock = new object();
		#endregion ==========================================

        #region Constructors
        #endregion

        #region IDoLibTimberSpeciesManager Methods
        // ------------------------------------------------------------------------
		// Retrieves the specified DoLibTimberSpecies object
		//
		public override DoLibTimberSpecies Retrieve(int iTimberSpeciesId)
		{
			// Because of the as cast, a PreRetrieve result of another type becomes null and the
			// code falls through to the repository. A matching object is returned as is, without
			// PostRetrieve.
			DoLibTimberSpecies doLibTimberSpecies = PreRetrieve(iTimberSpeciesId) as DoLibTimberSpecies;
			if (doLibTimberSpecies != null)
			{
				return doLibTimberSpecies;
			}

			// A null read ends the call with null before any conversion or PostRetrieve.
			AbwLibTimberSpeciesPayloadCache payloadCache = GetRepositoryCache().Read(iTimberSpeciesId);
			if (payloadCache == null)
			{
				return null;
			}

			doLibTimberSpecies = CreateDomainFromPayloadCache(payloadCache);
			if (doLibTimberSpecies == null)
			{
				return null;
			}

			// PostRetrieve runs only on objects built from the repository here, never on ones
			// supplied by PreRetrieve.
			PostRetrieve(doLibTimberSpecies);
			return doLibTimberSpecies;
		}

        // ------------------------------------------------------------------------
        // Retrieves the DoLibTimberSpecies object with the specified sName
        //
        public override DoLibTimberSpecies RetrieveByName(string sName)
        {
            DoLibTimberSpecies doLibTimberSpecies = PreRetrieve(sName) as DoLibTimberSpecies;
            if (doLibTimberSpecies != null)
            {
                return doLibTimberSpecies;
            }

			AbwLibTimberSpeciesRepositoryCache repoCache = GetRepositoryCache();

			string sNameClean = RemoveIllegalChars(sName);
			// Example: if RemoveIllegalChars leaves O'Hara unchanged, the quote is doubled and the
			// filter becomes name LIKE 'O''Hara', so the value stays one quoted literal. A null
			// cleaned name gives the pattern ''.
			string sFilter = "name" + " LIKE '" + (sNameClean ?? string.Empty).Replace("'", "''") + "' ";
			IReadOnlyList<AbwLibTimberSpeciesPayloadCache> listPayloadCache = repoCache.ReadAllWhere(sFilter);

			if (listPayloadCache.Count == 0)
			{
				return null;
			}
			// When several rows match, only the first in the order the cache returned is used and
			// the rest are ignored.
			AbwLibTimberSpeciesPayloadCache payloadCache = listPayloadCache[0];

            doLibTimberSpecies = CreateDomainFromPayloadCache(payloadCache);
            if (doLibTimberSpecies == null)
            {
                return null;
            }

            PostRetrieve(doLibTimberSpecies);
            return doLibTimberSpecies;
        }

		// ------------------------------------------------------------------------
		// Retrieves all DoLibTimberSpecies objects
		//
		public override IReadOnlyList<DoLibTimberSpecies> RetrieveAll()
		{
            IReadOnlyList<AbwLibTimberSpeciesPayloadCache> payloadCacheList = GetRepositoryCache().ReadAll();

			List<DoLibTimberSpecies> doLibTimberSpeciesList = new List<DoLibTimberSpecies>();
			foreach (AbwLibTimberSpeciesPayloadCache payloadCache in payloadCacheList)
			{
				DoLibTimberSpecies doLibTimberSpecies = CreateDomainFromPayloadCache(payloadCache);
				// A single payload that converts to null makes the whole method return null and
				// drops the objects already built, so callers can get null as well as an empty
				// list.
				if (doLibTimberSpecies == null)
				{
					return null;
				}
				PostRetrieve(doLibTimberSpecies);
				doLibTimberSpeciesList.Add(doLibTimberSpecies);
			} 

			return doLibTimberSpeciesList.AsReadOnly();
		}

		// ------------------------------------------------------------------------
		// Saves the specified DoLibTimberSpecies object
		//
		public override bool Save(DoLibTimberSpecies doLibTimberSpecies)
		{
			bool bSaveSucceeded = false;
			// The object is viewed through its data-control interface to reach GetPayloadCache.
			IDoLibTimberSpeciesDataControl iDoLibTimberSpeciesDataControl = doLibTimberSpecies;

			AbwLibTimberSpeciesRepositoryCache repoCache = GetRepositoryCache();
			AbwLibTimberSpeciesPayloadCache payloadCache = iDoLibTimberSpeciesDataControl.GetPayloadCache() as AbwLibTimberSpeciesPayloadCache;
			// The status on this inner record decides between the create path and the update path.
			AbwLibTimberSpeciesPayloadRecord payload = payloadCache.LibTimberSpeciesPayloadRecord;

			bool isNewRecord = false;
			PayloadStatus payloadStatus = payload.Status;
			// Example: status New or CreatedFromParent takes the Create path, checked with
			// CanCreate; any other status takes the Update path, checked with CanWrite.
			if (payloadStatus == PayloadStatus.New ||
				payloadStatus == PayloadStatus.CreatedFromParent)
			{
				isNewRecord = true;
			}

			// PreSave runs before any privilege check and can veto the save; false here skips the
			// repository write and PostSave.
			if (!PreSave(doLibTimberSpecies, isNewRecord))
			{
				return false;
			}

			if (isNewRecord)
			{
				if (!SysSecurity.CanCreate(SysPrivilege.Library))
				{
					// The message names the privilege and the type. Nothing is written to the
					// repository.
					SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysPrivilege.Library) + " create privilege for " + "DoLibTimberSpecies");
					return false;
				}
				bSaveSucceeded = repoCache.Create(payloadCache);
			}
			else
			{
				if (!SysSecurity.CanWrite(SysPrivilege.Library))
				{
					SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysPrivilege.Library) + " write privilege for " + "DoLibTimberSpecies");
					return false;
				}
				bSaveSucceeded = repoCache.Update(payloadCache);
			}

			if (bSaveSucceeded)
			{
				// PostSave runs only after the repository reports success, and it is told which
				// path was taken.
				PostSave(doLibTimberSpecies, isNewRecord);
			}

			return bSaveSucceeded;
		}

		// ------------------------------------------------------------------------
		// Deletes the specified DoLibTimberSpecies object
		//
		public override bool Delete(int iTimberSpeciesId)
		{
			// Unlike Save, the privilege check comes before the hook, so PreDelete never runs for
			// a user without delete privilege.
			if (!SysSecurity.CanDelete(SysPrivilege.Library))
			{
				SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysPrivilege.Library) + " delete privilege for " + "DoLibTimberSpecies");
				return false;
			}

			if (!PreDelete(iTimberSpeciesId))
			{
				return false;
			}

			bool bDeleteSucceeded = GetRepositoryCache().Delete(iTimberSpeciesId);
			
			if (bDeleteSucceeded)
			{	
				// PostDelete runs only when the repository reports the delete succeeded.
				PostDelete(iTimberSpeciesId);
			}
			return bDeleteSucceeded;
		}

		// ------------------------------------------------------------------------
		// Checks if name is unique for all DoLibTimberSpecies objects
		//
		public override bool IsUniqueName(string sName)
		{
			return GetRepositoryCache().IsUniqueName(sName);
		}

		// ------------------------------------------------------------------------
		// Checks if name is unique for all DoLibTimberSpecies objects besides the provided id
		//
		public override bool IsUniqueName(string sName, int iTimberSpeciesId)
		{
			return GetRepositoryCache().IsUniqueName(sName, iTimberSpeciesId);
		}

		// ------------------------------------------------------------------------
		// Finds a unique version of the name provided for DoLibTimberSpecies object
		//
		public override string FindUniqueName(string sName, DoLibTimberSpecies doLibTimberSpecies)
		{
			AbwLibTimberSpeciesRepositoryCache repoCache = GetRepositoryCache();
			IDoLibTimberSpeciesDataControl iDoLibTimberSpeciesDataControl = doLibTimberSpecies;
			// The object's own id, read through its data-control interface, is sent to the cache
			// along with the requested name.
			return repoCache.FindUniqueName(sName, iDoLibTimberSpeciesDataControl.TimberSpeciesId);
		}

		// ------------------------------------------------------------------------
		// Get the DoLibTimberSpecies repository cache
		//
		private AbwLibTimberSpeciesRepositoryCache GetRepositoryCache()
		{
			// Check and creation share the lock, so only one cache is ever built and the same
			// instance is returned to every caller.
			lock (m_RepoCacheLock)
			{
				if (m_RepoCache == null)
				{
					// The cache is built with the manager's error action alone, with no BrContext.
					m_RepoCache = new AbwLibTimberSpeciesRepositoryCache(OnRepositoryErrorAction);
				}

				return m_RepoCache;
			}
		}
		#endregion
	}
}
