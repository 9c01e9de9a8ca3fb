/*
 * Creates, reads, updates and deletes structural steel material library records through a lazily
 * built repository cache, guarded by SysSecurity privilege checks. Each retrieve path first lets
 * PreRetrieve supply the object. Otherwise it reads cached payloads, converts them with
 * CreateDomainFromPayloadCache and runs PostRetrieve. Save chooses create or update from the
 * payload record's status and wraps the write in PreSave and PostSave, and Delete wraps its write
 * in PreDelete and PostDelete. A missing privilege is recorded with SysError and returned as
 * false.
 */
using System.Collections.Generic;

using FluentValidation;

using BELNETEC.BrDR.Repository;

using BELNETEC.BrDR.Repository.Library;

using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;

using BELNETEC.BrDR.Sys.Log;
using BELNETEC.BrDR.Sys.Error;

using BELNETEC.BrDR.Repository.Import;

using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Import;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Sys.Database;

using BELNETEC.BrDR.Sys.Security;

using BELNETEC.BrDR.Domain.Manager.DomainValidators;
using BELNETEC.BrDR.Domain.Library;



namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
	internal class DoLibStructuralSteelMaterialManagerDatabase : DoLibStructuralSteelMaterialManager
	{
		/// <summary>
		/// This privilege number is passed to every CanCreate, CanWrite, CanDelete and
		/// GetPrivilegeName call in the class, so all three operations are checked against the same
		/// privilege.
		/// </summary>
		private const int c_iSecurityPrivilege = 8;

		private AbwLibMatlStlStructuralRepositoryCache m_RepoCache;
		private object m_RepoCacheLock = new object();

		public override DoLibStructuralSteelMaterial Retrieve(int iStlStructuralId)
		{
			// A non-null result from PreRetrieve ends the lookup without touching the repository,
			// and the cast expects that hook to return this type or null.
			var preRetrieve = (DoLibStructuralSteelMaterial)PreRetrieve(iStlStructuralId);
			if (preRetrieve != null)
				return preRetrieve;

			AbwLibMatlStlStructuralPayloadCache payloadCache = GetRepositoryCache().Read(iStlStructuralId);

			// An unknown id yields null, and so does a payload that fails conversion below.
			if (payloadCache == null)
				return null;

			DoLibStructuralSteelMaterial domainObject = CreateDomainFromPayloadCache(payloadCache);
			if (domainObject == null)
				return null;

			PostRetrieve(domainObject);

			return domainObject;
		}

		public override DoLibStructuralSteelMaterial RetrieveByName(string sName)
		{
			var preRetrieve = (DoLibStructuralSteelMaterial)PreRetrieve(sName);
			if (preRetrieve != null)
				return preRetrieve;

			var repoCache = GetRepositoryCache();
			// The name passes through RemoveIllegalChars before it is placed between the quotes of
			// the filter text.
			sName = RemoveIllegalChars(sName);
			var where = "name LIKE '" + sName + "' ";

			IReadOnlyList<AbwLibMatlStlStructuralPayloadCache> payloadCaches = repoCache.ReadAllWhere(where);
			if (payloadCaches.Count == 0)
				return null;

			// When several rows match, only the first one the cache returns is used.
			AbwLibMatlStlStructuralPayloadCache payloadCache = payloadCaches[0];
			DoLibStructuralSteelMaterial domainObject = CreateDomainFromPayloadCache(payloadCache);
			if (domainObject == null)
				return null;

			PostRetrieve(domainObject);

			return domainObject;
		}

		public override IReadOnlyList<DoLibStructuralSteelMaterial> RetrieveAll()
		{
			IReadOnlyList<AbwLibMatlStlStructuralPayloadCache> payloadCaches = GetRepositoryCache().ReadAll();

			List<DoLibStructuralSteelMaterial> domainObjects = new List<DoLibStructuralSteelMaterial>();

			foreach (AbwLibMatlStlStructuralPayloadCache payloadCache in payloadCaches)
			{
				DoLibStructuralSteelMaterial domainObject = CreateDomainFromPayloadCache(payloadCache);
				// If any conversion fails, the whole call returns null and the objects already
				// built are discarded.
				if (domainObject == null)
					return null;

				PostRetrieve(domainObject);

				domainObjects.Add(domainObject);
			}

			return domainObjects.AsReadOnly();
		}

		public override bool Save(DoLibStructuralSteelMaterial doLibStructuralSteelMaterial)
		{
			bool bOk = false;
			DoLibStructuralSteelMaterial domainObject = doLibStructuralSteelMaterial;

			var repoCache = GetRepositoryCache();
			// The payload cache comes from the domain object itself, so Save writes whatever state
			// the object holds now. The explicit casts throw InvalidCastException if the object or
			// its cache is not of the expected type.
			AbwLibMatlStlStructuralPayloadCache payloadCache = (AbwLibMatlStlStructuralPayloadCache)((IDoDataControlObject)domainObject).GetPayloadCache();

			AbwLibMatlStlStructuralPayloadRecord payload = payloadCache.LibMatlStlStructuralPayloadRecord;

			bool bIsNewPayload = false;
			// NewUnsaved and NewModified mark a record that has not been stored and send it to
			// Create. Every other status sends it to Update.
			switch (((IPayloadRecord)payload).Status)
			{
				case PayloadStatus.NewUnsaved:
				case PayloadStatus.NewModified:
					bIsNewPayload = true;
					break;
			}

			// PreSave runs before the privilege check, so it is called even when the user turns
			// out to lack the privilege.
			if (PreSave(doLibStructuralSteelMaterial, bIsNewPayload) == false)
				return false;

			if (bIsNewPayload)
			{
				if (SysSecurity.CanCreate(c_iSecurityPrivilege) == false)
				{
					SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(c_iSecurityPrivilege) + " create privilege for DoLibStructuralSteelMaterial");
					return false;
				}
				bOk = repoCache.Create(payloadCache);
			}
			else
			{
				if (SysSecurity.CanWrite(c_iSecurityPrivilege) == false)
				{
					SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(c_iSecurityPrivilege) + " write privilege for DoLibStructuralSteelMaterial");
					return false;
				}
				bOk = repoCache.Update(payloadCache);
			}

			// PostSave runs only after the repository reports success, and it gets the same
			// new-or-existing flag that PreSave saw.
			if (bOk)
				PostSave(doLibStructuralSteelMaterial, bIsNewPayload);

			return bOk;
		}
		public override bool Delete(int iStlStructuralId)
		{
			// Delete checks the privilege before its hook, the reverse of Save, so PreDelete never
			// runs for a user without delete rights.
			if (SysSecurity.CanDelete(c_iSecurityPrivilege) == false)
			{
				SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(c_iSecurityPrivilege) + " delete privilege for DoLibStructuralSteelMaterial");
				return false;
			}
			if (PreDelete(iStlStructuralId) == false)
				return false;

			bool bOk = GetRepositoryCache().Delete(iStlStructuralId);

			if (bOk)
				PostDelete(iStlStructuralId);

			return bOk;
		}

		public override bool IsUniqueName(string sName)
		{
			// This overload passes 0 where the two-argument overload takes a record id.
			return GetRepositoryCache().IsUniqueName(sName, 0);
		}
		public override bool IsUniqueName(string sName, int iStlStructuralId)
		{
			return GetRepositoryCache().IsUniqueName(sName, iStlStructuralId);
		}
		public override string FindUniqueName(string sName, DoLibStructuralSteelMaterial doLibStructuralSteelMaterial)
		{
			// The id is read through the data-control interface, and the cast throws if the object
			// does not implement it.
			return GetRepositoryCache().FindUniqueName(sName, ((IDoLibStructuralSteelMaterialDataControl)doLibStructuralSteelMaterial).StlStructuralId);
		}
		/// <summary>
		/// The lock ensures that concurrent first calls create only one cache, which every later
		/// operation reuses.
		/// </summary>
		private AbwLibMatlStlStructuralRepositoryCache GetRepositoryCache()
		{
			lock (m_RepoCacheLock)
			{
				if (m_RepoCache == null)
					m_RepoCache = new AbwLibMatlStlStructuralRepositoryCache(OnRepositoryErrorAction);

				return m_RepoCache;
			}
		}
	}

}
