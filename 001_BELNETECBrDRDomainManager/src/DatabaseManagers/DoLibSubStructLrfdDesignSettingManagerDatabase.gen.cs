/*
 * Creates, reads, updates and deletes substructure LRFD design setting library records through a
 * lazily created repository cache. Each write is gated by SysSecurity privilege checks. Reads try
 * PreRetrieve first, then convert cached payloads with CreateDomainFromPayloadCache and finish
 * each object with PostRetrieve. Save decides between create and update from the payload record's
 * status, and Delete wraps the removal in PreDelete and PostDelete. A missing privilege is logged
 * through SysError and reported as a false return.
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
	internal class DoLibSubStructLrfdDesignSettingManagerDatabase : DoLibSubStructLrfdDesignSettingManager
	{
		/// <summary>
		/// One privilege number governs create, write and delete alike, and it also supplies the
		/// name used in each error message.
		/// </summary>
		private const int c_iSecurityPrivilege = 8;

		private AbwLibSubLrfdDsgnSettingRepositoryCache m_RepoCache;
		private object m_RepoCacheLock = new object();

		public override DoLibSubStructLrfdDesignSetting Retrieve(int iLrfdDesignSettingId)
		{
			// If PreRetrieve returns an object, it is returned at once and the repository cache is
			// not read.
			var preRetrieve = (DoLibSubStructLrfdDesignSetting)PreRetrieve(iLrfdDesignSettingId);
			if (preRetrieve != null)
				return preRetrieve;

			AbwLibSubLrfdDsgnSettingPayloadCache payloadCache = GetRepositoryCache().Read(iLrfdDesignSettingId);

			// A missing record returns null before any conversion is attempted.
			if (payloadCache == null)
				return null;

			DoLibSubStructLrfdDesignSetting domainObject = CreateDomainFromPayloadCache(payloadCache);
			if (domainObject == null)
				return null;

			PostRetrieve(domainObject);

			return domainObject;
		}

		public override DoLibSubStructLrfdDesignSetting RetrieveByName(string sName)
		{
			var preRetrieve = (DoLibSubStructLrfdDesignSetting)PreRetrieve(sName);
			if (preRetrieve != null)
				return preRetrieve;

			var repoCache = GetRepositoryCache();
			// RemoveIllegalChars runs on the name before it is inserted between the quotes of the
			// LIKE filter.
			sName = RemoveIllegalChars(sName);
			var where = "name LIKE '" + sName + "' ";

			IReadOnlyList<AbwLibSubLrfdDsgnSettingPayloadCache> payloadCaches = repoCache.ReadAllWhere(where);
			if (payloadCaches.Count == 0)
				return null;

			// Only the first matching row is converted, and any later matches are ignored.
			AbwLibSubLrfdDsgnSettingPayloadCache payloadCache = payloadCaches[0];
			DoLibSubStructLrfdDesignSetting domainObject = CreateDomainFromPayloadCache(payloadCache);
			if (domainObject == null)
				return null;

			PostRetrieve(domainObject);

			return domainObject;
		}

		public override IReadOnlyList<DoLibSubStructLrfdDesignSetting> RetrieveAll()
		{
			IReadOnlyList<AbwLibSubLrfdDsgnSettingPayloadCache> payloadCaches = GetRepositoryCache().ReadAll();

			List<DoLibSubStructLrfdDesignSetting> domainObjects = new List<DoLibSubStructLrfdDesignSetting>();

			foreach (AbwLibSubLrfdDsgnSettingPayloadCache payloadCache in payloadCaches)
			{
				DoLibSubStructLrfdDesignSetting domainObject = CreateDomainFromPayloadCache(payloadCache);
				// A single failed conversion makes the method return null for the whole list, not
				// just skip that entry.
				if (domainObject == null)
					return null;

				PostRetrieve(domainObject);

				domainObjects.Add(domainObject);
			}

			return domainObjects.AsReadOnly();
		}

		public override bool Save(DoLibSubStructLrfdDesignSetting doLibSubStructLrfdDesignSetting)
		{
			bool bOk = false;
			DoLibSubStructLrfdDesignSetting domainObject = doLibSubStructLrfdDesignSetting;

			var repoCache = GetRepositoryCache();
			// Save works from the payload cache held by the domain object. The casts throw
			// InvalidCastException if the object or its cache is not of the expected type.
			AbwLibSubLrfdDsgnSettingPayloadCache payloadCache = (AbwLibSubLrfdDsgnSettingPayloadCache)((IDoDataControlObject)domainObject).GetPayloadCache();

			AbwLibSubLrfdDsgnSettingPayloadRecord payload = payloadCache.LibSubLrfdDsgnSettingPayloadRecord;

			bool bIsNewPayload = false;
			// For example, a record whose status is NewModified counts as new and is created,
			// while a record loaded from storage takes the Update branch.
			switch (((IPayloadRecord)payload).Status)
			{
				case PayloadStatus.NewUnsaved:
				case PayloadStatus.NewModified:
					bIsNewPayload = true;
					break;
			}

			// The PreSave hook can stop the save before any privilege check or repository call
			// takes place.
			if (PreSave(doLibSubStructLrfdDesignSetting, bIsNewPayload) == false)
				return false;

			if (bIsNewPayload)
			{
				// New records need the create privilege, and existing ones need the write
				// privilege checked in the else branch.
				if (SysSecurity.CanCreate(c_iSecurityPrivilege) == false)
				{
					SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(c_iSecurityPrivilege) + " create privilege for DoLibSubStructLrfdDesignSetting");
					return false;
				}
				bOk = repoCache.Create(payloadCache);
			}
			else
			{
				if (SysSecurity.CanWrite(c_iSecurityPrivilege) == false)
				{
					SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(c_iSecurityPrivilege) + " write privilege for DoLibSubStructLrfdDesignSetting");
					return false;
				}
				bOk = repoCache.Update(payloadCache);
			}

			// If the repository write fails, PostSave is skipped and false is returned.
			if (bOk)
				PostSave(doLibSubStructLrfdDesignSetting, bIsNewPayload);

			return bOk;
		}
		public override bool Delete(int iLrfdDesignSettingId)
		{
			// The privilege is checked before PreDelete, so the hook runs only for users allowed
			// to delete.
			if (SysSecurity.CanDelete(c_iSecurityPrivilege) == false)
			{
				SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(c_iSecurityPrivilege) + " delete privilege for DoLibSubStructLrfdDesignSetting");
				return false;
			}
			if (PreDelete(iLrfdDesignSettingId) == false)
				return false;

			bool bOk = GetRepositoryCache().Delete(iLrfdDesignSettingId);

			// PostDelete runs only when the repository confirms the delete.
			if (bOk)
				PostDelete(iLrfdDesignSettingId);

			return bOk;
		}

		public override bool IsUniqueName(string sName)
		{
			// The single-argument form passes 0 where the other overload takes a setting's id.
			return GetRepositoryCache().IsUniqueName(sName, 0);
		}
		public override bool IsUniqueName(string sName, int iLrfdDesignSettingId)
		{
			return GetRepositoryCache().IsUniqueName(sName, iLrfdDesignSettingId);
		}
		public override string FindUniqueName(string sName, DoLibSubStructLrfdDesignSetting doLibSubStructLrfdDesignSetting)
		{
			// The setting's id is read through the data-control interface. The cast throws if the
			// object does not implement that interface.
			return GetRepositoryCache().FindUniqueName(sName, ((IDoLibSubStructLrfdDesignSettingDataControl)doLibSubStructLrfdDesignSetting).LrfdDesignSettingId);
		}
		/// <summary>
		/// The cache is created once under the lock and then shared by every read, save and delete.
		/// </summary>
		private AbwLibSubLrfdDsgnSettingRepositoryCache GetRepositoryCache()
		{
			lock (m_RepoCacheLock)
			{
				if (m_RepoCache == null)
					m_RepoCache = new AbwLibSubLrfdDsgnSettingRepositoryCache(OnRepositoryErrorAction);

				return m_RepoCache;
			}
		}
	}

}
