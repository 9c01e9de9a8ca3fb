/*
 * Reads, writes and deletes steel reinforcement material library entries through a single
 * repository cache, which each instance creates lazily under a lock and reuses for every call.
 * Each read first asks the base class's PreRetrieve hook and returns its object when it gives one.
 * Otherwise a payload cache is read, converted by CreateDomainFromPayloadCache and passed to
 * PostRetrieve. Save and Delete check a SysSecurity privilege and run a Pre hook that can veto the
 * operation. Their Post hook runs only when the repository reports success.
 */
using System.Collections.Generic;

using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Manager;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;

using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Library;

using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Cache;

using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
	/// <summary>
	/// Every member reaches storage only through GetRepositoryCache, so all calls on one instance
	/// share m_RepoCache.
	/// </summary>
	internal class DoLibSteelReinforcementMaterialManagerDatabase : DoLibSteelReinforcementMaterialManager
	{
		#region Constructors

        // Initializes a new instance of the 'DoLibSteelReinforcementMaterialManagerDatabase' class.
		public DoLibSteelReinforcementMaterialManagerDatabase()
		{
		}

		#endregion

		#region Overridden Base Class Methods

		/// <summary>
		/// Returns null when the payload is missing or cannot be converted; an object handed back
		/// by PreRetrieve skips PostRetrieve entirely.
		/// </summary>
		public override DoLibSteelReinforcementMaterial Retrieve(int iStlReinfId)
		{
            // run predata filter
            DoLibSteelReinforcementMaterial firstDomain = (DoLibSteelReinforcementMaterial)PreRetrieve(iStlReinfId);
            if (firstDomain != null) return firstDomain;

			// read payload
			AbwLibMatlStlReinfPayloadCache payload = GetRepositoryCache().Read(iStlReinfId);
			if (payload == null) return null;

			// create new domain
			DoLibSteelReinforcementMaterial secondDomain = CreateDomainFromPayloadCache(payload);
			if (secondDomain == null) return null;
		     
            // run post data filter
            PostRetrieve(secondDomain);

			// return domain
			return secondDomain;
		}

		/// <summary>
		/// When several rows match, only the first one ReadAllWhere returns is used, so the result
		/// follows the repository's ordering.
		/// </summary>
		public override DoLibSteelReinforcementMaterial RetrieveByName(string sName)
		{
            // run predata filter
            DoLibSteelReinforcementMaterial firstDomain = (DoLibSteelReinforcementMaterial)PreRetrieve(sName);
            if (firstDomain != null) return firstDomain;

			// read all payloads
			AbwLibMatlStlReinfRepositoryCache cache = GetRepositoryCache();
            // The name is cleaned before it is placed between single quotes in the filter text.
            sName = RemoveIllegalChars(sName);
            // For sName "Grade 60" the filter reads name LIKE 'Grade 60' ; no wildcards are added
            // here, so the name is matched as given.
            string sWhereClause = "name LIKE '" + sName + "' ";
            IReadOnlyList<AbwLibMatlStlReinfPayloadCache> payloadCaches = cache.ReadAllWhere(sWhereClause);
			int iPayloadCount = payloadCaches.Count;

			// check count - either zero
			if (iPayloadCount == 0) return null;

			// get first payload
			AbwLibMatlStlReinfPayloadCache payload = payloadCaches[0];

			// create new domain
			DoLibSteelReinforcementMaterial secondDomain = CreateDomainFromPayloadCache(payload);
			if (secondDomain == null) return null;
		     
            // run post data filter
            PostRetrieve(secondDomain);

			// return domain
			return secondDomain;
		}

        /// <summary>
        /// Retrieves all DoLibSteelReinforcementMaterial objects.
        /// </summary>
		public override IReadOnlyList<DoLibSteelReinforcementMaterial> RetrieveAll()
		{
			// reads all payloads
			IReadOnlyList<AbwLibMatlStlReinfPayloadCache> payloadCaches = GetRepositoryCache().ReadAll();

			// create domain objects
			List<DoLibSteelReinforcementMaterial> oDomains = new List<DoLibSteelReinforcementMaterial>();
			// An empty cache yields an empty read-only list, but a single failed conversion makes
			// the whole method return null rather than a partial list.
			foreach (AbwLibMatlStlReinfPayloadCache payload in payloadCaches)
			{
				// create domain
				DoLibSteelReinforcementMaterial domainObject = CreateDomainFromPayloadCache(payload);
				if (domainObject == null) return null;

				// run filters
				PostRetrieve(domainObject);

				// load array
				oDomains.Add(domainObject);
			}
			
			// return domains
			return oDomains.AsReadOnly();
		}
			
		/// <summary>
		/// Chooses create or update from the payload record's status, then requires the matching
		/// create or write privilege before the repository is touched.
		/// </summary>
		public override bool Save(DoLibSteelReinforcementMaterial doLibSteelReinforcementMaterial)
		{
            // initialize flags
			bool bResult = false;
			// PreSave runs after the create/update decision and before the privilege check, so a
			// veto returns false without any SysError entry from this method.
			DoLibSteelReinforcementMaterial domain = doLibSteelReinforcementMaterial;
			
			// get repository
			AbwLibMatlStlReinfRepositoryCache repository = GetRepositoryCache();
			
			// get payload
            AbwLibMatlStlReinfPayloadCache payloadCache = (AbwLibMatlStlReinfPayloadCache)((IDoDataControlObject)domain).GetPayloadCache();
			// The status sits on the inner record, not on the cache wrapper, so the record is
			// pulled out only to read it.
			AbwLibMatlStlReinfPayloadRecord payload = payloadCache.LibMatlStlReinfPayloadRecord;

			// determine if payload needs to be created or updated
			bool bCreateNew = false;
			PayloadStatus status = ((IPayloadRecord)payload).Status;
			// NewAndUnsaved and BasisReadAndChanged both route to Create; every other status goes
			// to Update.
			if (status == PayloadStatus.BasisReadAndChanged || status == PayloadStatus.NewAndUnsaved)
				bCreateNew = true;

            // run pre save filters
            if (PreSave(doLibSteelReinforcementMaterial, bCreateNew) == false)
                return false;			

			// determine status and do appropriate action
			if (bCreateNew)
			{
                // check user privileges
                if (SysSecurity.CanCreate(8) == false)
                {
                    // The recorded message names the privilege; the repository and PostSave are
                    // not reached.
                    SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(8) + " create privilege for DoLibSteelReinforcementMaterial",
                                 "Save", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\DatabaseManagers\\Generated\\DoLibSteelReinforcementMaterialManagerDatabase.gen.cs", 197);
                    return false;
                }

				bResult = repository.Create(payloadCache);
			}
			else
			{
                // check user privileges
                if (SysSecurity.CanWrite(8) == false)
                {
                    // Same handling as the create branch, for a missing write privilege.
                    SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(8) + " write privilege for DoLibSteelReinforcementMaterial",
                                 "Save", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\DatabaseManagers\\Generated\\DoLibSteelReinforcementMaterialManagerDatabase.gen.cs", 208);
                    return false;
                }

                bResult = repository.Update(payloadCache);
			}

			// PostSave receives the same create flag that PreSave saw.
			if (bResult)
			{
                // post save filters
                PostSave(doLibSteelReinforcementMaterial, bCreateNew);
			}

			// False can mean a PreSave veto, a missing privilege or a failed repository call; only
			// the privilege cases add a SysError entry here.
			return bResult;
		}
		
		/// <summary>
		/// Unlike Save, the privilege check comes before the Pre hook, so PreDelete never runs for
		/// a user without delete privilege.
		/// </summary>
		public override bool Delete(int iStlReinfId)
		{
            // check user privileges
            if (SysSecurity.CanDelete(8) == false)
            {
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(8) + " delete privilege for DoLibSteelReinforcementMaterial",
                             "Delete", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\DatabaseManagers\\Generated\\DoLibSteelReinforcementMaterialManagerDatabase.gen.cs", 229);
                return false;
            }

            // run pre delete filters
            if (PreDelete(iStlReinfId) == false)
                return false;			

            // delete from database
			bool bResult = GetRepositoryCache().Delete(iStlReinfId);
			// PostDelete runs only after the repository confirms the delete.
			if (bResult)
			{
                // post delete filters
                PostDelete(iStlReinfId);
			}

			return bResult;
		}

		public override bool IsUniqueName(string sName)
		{
			// Delegates with 0 in the id position; the two-argument overload passes the caller's
			// id instead.
			return GetRepositoryCache().IsUniqueName(sName, 0);
		}

		public override bool IsUniqueName(string sName, int iStlReinfId)
		{
			return GetRepositoryCache().IsUniqueName(sName, iStlReinfId);
		}

		/// <summary>
		/// The id comes from the object's data-control interface view, so the name search is given
		/// that object's StlReinfId.
		/// </summary>
		public override string FindUniqueName(string sName, DoLibSteelReinforcementMaterial doLibSteelReinforcementMaterial)
		{
			AbwLibMatlStlReinfRepositoryCache repositoryCache = GetRepositoryCache();
			IDoLibSteelReinforcementMaterialDataControl dataControl = doLibSteelReinforcementMaterial;
			return repositoryCache.FindUniqueName(sName, dataControl.StlReinfId);
		}
	

		#endregion

        #region Private Methods

        /// <summary>
		/// Gets the repository cache.  If the repository cache can't be gotten then
		/// a default repository cache is provided.
		/// </summary>
		/// <returns>Repository cache.</returns>
		private AbwLibMatlStlReinfRepositoryCache GetRepositoryCache()
		{
            // lock for thread safety - 11/02/2010
            lock (m_RepoCacheLock)
            {
                // The null check and the assignment share one lock, so two threads arriving
                // together cannot each build a cache.
                if (m_RepoCache == null)
                {
                    // The error callback binds to this manager's OnRepositoryErrorAction, so
                    // repository errors are reported back through it.
                    m_RepoCache = new AbwLibMatlStlReinfRepositoryCache(
                        new RepositoryErrorAction(this.OnRepositoryErrorAction));
                }

                return m_RepoCache;
            }
		}

        #endregion

        /// <summary>
        /// Guards only the lazy creation of m_RepoCache.
        /// </summary>
        object m_RepoCacheLock = new object();

        /// <summary>
        /// Null until the first GetRepositoryCache call, then kept for the life of the instance.
        /// </summary>
        AbwLibMatlStlReinfRepositoryCache m_RepoCache = null;

	}  // end of DoLibSteelReinforcementMaterialManagerDatabase
}  // end of namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
