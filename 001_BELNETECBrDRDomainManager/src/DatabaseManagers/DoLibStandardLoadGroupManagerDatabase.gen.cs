/*
 * Reads, saves and deletes standard load groups through a lazily built
 * AbwLibStandardLoadGroupRepositoryCache. Each read first asks PreRetrieve for an instance. Only
 * when that returns null does it load a payload cache, convert it with
 * CreateDomainFromPayloadCache and pass the result through PostRetrieve. Saving decides between
 * create and update from the payload record status. It then checks the matching privilege and
 * brackets the repository call with PreSave and PostSave. Delete works the same way with PreDelete
 * and PostDelete. Failures are reported as false or null, with privilege refusals also added to
 * SysError.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Repository.Library;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
	internal partial class DoLibStandardLoadGroupManagerDatabase : DoLibStandardLoadGroupManager
	{
		#region ========================= CTOR

		#endregion

		#region ========================= PUBLIC METHODS

		public override DoLibStandardLoadGroup Retrieve(int iLoadGroupId)
		{
			// An instance from PreRetrieve is returned as it is; neither the repository nor
			// PostRetrieve is called for it.
			DoLibStandardLoadGroup oDoLibStandardLoadGroup = (DoLibStandardLoadGroup)PreRetrieve(iLoadGroupId);
			if (oDoLibStandardLoadGroup != null)
				return oDoLibStandardLoadGroup;

			AbwLibStandardLoadGroupPayloadCache oAbwLibStandardLoadGroupPayloadCache = GetRepositoryCache().Read(iLoadGroupId);
			// A null from Read stops here, so CreateDomainFromPayloadCache is only ever given an
			// existing payload cache.
			if (oAbwLibStandardLoadGroupPayloadCache == null)
				return null;
			DoLibStandardLoadGroup doLibStandardLoadGroup = CreateDomainFromPayloadCache(oAbwLibStandardLoadGroupPayloadCache);

			if (doLibStandardLoadGroup == null)
				return null;

			// PostRetrieve runs only for instances built from the repository in this call.
			PostRetrieve(doLibStandardLoadGroup);
			return doLibStandardLoadGroup ;
		}

		public override DoLibStandardLoadGroup RetrieveByName(string sName)
		{ 
	        DoLibStandardLoadGroup oDomainInst = (DoLibStandardLoadGroup)PreRetrieve(sName);
	        if (oDomainInst != null)
		        return oDomainInst;
			
			AbwLibStandardLoadGroupRepositoryCache oRepo = GetRepositoryCache();

			// The name is embedded in a SQL text clause, so single quotes are doubled after
			// RemoveIllegalChars. For example, a cleaned name Group 'A' gives the clause name LIKE
			// 'Group ''A''' . A null name concatenates as an empty string, which gives name LIKE
			// '' .
			sName = RemoveIllegalChars(sName);
			if (sName != null)
				sName = sName.Replace("'", "''");
			string sWhereClause = "name LIKE '" + sName + "' ";
			IReadOnlyList<AbwLibStandardLoadGroupPayloadCache> aoAbwLibStandardLoadGroupPayloadCache = oRepo.ReadAllWhere(sWhereClause);
			if (aoAbwLibStandardLoadGroupPayloadCache.Count == 0)
				return null;

			// Only the first match is used; any further rows the clause returns are ignored.
			AbwLibStandardLoadGroupPayloadCache oAbwLibStandardLoadGroupPayloadCache = aoAbwLibStandardLoadGroupPayloadCache[0];
			DoLibStandardLoadGroup oDoLibStandardLoadGroup = CreateDomainFromPayloadCache(oAbwLibStandardLoadGroupPayloadCache);

	        if (oDoLibStandardLoadGroup == null)
		        return null;

	        PostRetrieve(oDoLibStandardLoadGroup);
	        return oDoLibStandardLoadGroup;
		}
		
		public override IReadOnlyList<DoLibStandardLoadGroup> RetrieveAll()
		{
			IReadOnlyList<AbwLibStandardLoadGroupPayloadCache> aoAbwLibStandardLoadGroupPayloadCache = GetRepositoryCache().ReadAll();

			List<DoLibStandardLoadGroup> aoDoLibStandardLoadGroup = new List<DoLibStandardLoadGroup>();
			foreach (AbwLibStandardLoadGroupPayloadCache oAbwLibStandardLoadGroupPayloadCache in aoAbwLibStandardLoadGroupPayloadCache)
			{
				DoLibStandardLoadGroup oDoLibStandardLoadGroup = CreateDomainFromPayloadCache(oAbwLibStandardLoadGroupPayloadCache);
				// If any single conversion fails, the whole call returns null, not a shorter list,
				// and items already processed are dropped.
				if (oDoLibStandardLoadGroup == null)
					return null;

				PostRetrieve(oDoLibStandardLoadGroup);
				aoDoLibStandardLoadGroup.Add(oDoLibStandardLoadGroup);
			}
			return aoDoLibStandardLoadGroup.AsReadOnly();
		}

		public override bool Save(Library.DoLibStandardLoadGroup doLibStandardLoadGroup)
		{
			bool bResult = false;
			DoLibStandardLoadGroup oDomainInst = (DoLibStandardLoadGroup)doLibStandardLoadGroup;
			AbwLibStandardLoadGroupRepositoryCache oRepo = GetRepositoryCache();
			// The payload cache is taken from the domain object itself, so the repository saves
			// exactly the state that object holds.
			AbwLibStandardLoadGroupPayloadCache oAbwLibStandardLoadGroupPayloadCache = (AbwLibStandardLoadGroupPayloadCache)((IDoDataControlObject)oDomainInst).GetPayloadCache();
			AbwLibStandardLoadGroupPayloadRecord oAbwLibStandardLoadGroupPayloadRecord = oAbwLibStandardLoadGroupPayloadCache.LibStandardLoadGroupPayloadRecord;

			bool bIsNew = false;
			PayloadStatus oPayloadStatus = ((IPayloadRecord)oAbwLibStandardLoadGroupPayloadRecord).Status ;
			// Both Add and AddRelated count as new records and go through Create; every other
			// status goes through Update.
			if (oPayloadStatus == PayloadStatus.Add || oPayloadStatus == PayloadStatus.AddRelated)
				bIsNew = true;

			// PreSave runs before the privilege check, so it is called even when the save is then
			// refused for lack of privilege.
			if (!PreSave(doLibStandardLoadGroup, bIsNew))
				return false;

			if (bIsNew)
			{
				// New records need the create privilege, and existing records need the write
				// privilege; a refusal logs a message to SysError and returns false without
				// touching the repository.
				if (SysSecurity.CanCreate((int)AppFeature.DoLibStandardLoadGroup)==false)
				{
					SysError.Add("User does not have " + SysSecurity.GetPrivilegeName((int)AppFeature.DoLibStandardLoadGroup) + " create privilege for DoLibStandardLoadGroup");
					return false;
				}

				bResult = oRepo.Create(oAbwLibStandardLoadGroupPayloadCache);
			}
			else
			{
				if (SysSecurity.CanWrite((int)AppFeature.DoLibStandardLoadGroup)==false)
				{
					SysError.Add("User does not have " + SysSecurity.GetPrivilegeName((int)AppFeature.DoLibStandardLoadGroup) + " write privilege for DoLibStandardLoadGroup");
					return false;
				}

				bResult = oRepo.Update(oAbwLibStandardLoadGroupPayloadCache);
			}

			// PostSave runs only when the repository reports success, and it receives the same
			// bIsNew flag that PreSave received.
			if (bResult)
				PostSave(doLibStandardLoadGroup, bIsNew);

			return bResult;
		}

		public override bool Delete(int iLoadGroupId)
		{
			// Unlike Save, the privilege check here comes before the pre-hook, so PreDelete is not
			// called for a user without delete rights.
			if (SysSecurity.CanDelete((int)AppFeature.DoLibStandardLoadGroup)==false)
			{
				SysError.Add("User does not have " + SysSecurity.GetPrivilegeName((int)AppFeature.DoLibStandardLoadGroup) + " delete privilege for DoLibStandardLoadGroup");
				return false;
			}

			if (!PreDelete(iLoadGroupId))
				return false;

			bool bResult = GetRepositoryCache().Delete(iLoadGroupId);
			if (bResult)
				PostDelete(iLoadGroupId);

			return bResult;
		}

		public override bool IsUniqueName(string sName)
		{
			// Passes 0 as the id, where the other overload passes a load group id.
			return GetRepositoryCache().IsUniqueName(sName, 0);
		}

		public override bool IsUniqueName(string sName, int iLoadGroupId)
		{
			return GetRepositoryCache().IsUniqueName(sName, iLoadGroupId);
		}

		public override string FindUniqueName(string sName, DoLibStandardLoadGroup doLibStandardLoadGroup)
		{
			// The id is read through the IDoLibStandardLoadGroupDataControl interface, so the
			// object passed in must implement it or the cast throws.
			return GetRepositoryCache().FindUniqueName(sName, ((IDoLibStandardLoadGroupDataControl)doLibStandardLoadGroup).LoadGroupId);
		}
		#endregion

		#region ========================= PRIVATE METHODS

		private AbwLibStandardLoadGroupRepositoryCache GetRepositoryCache()
		{
			// The lock makes sure only one repository cache is created, however many threads ask
			// for it first.
			lock (m_RepoCacheLock)
			{
				if (m_RepoCache==null)
					m_RepoCache = new AbwLibStandardLoadGroupRepositoryCache(OnRepositoryErrorAction);

				return m_RepoCache;
			}
		}
		#endregion
			
		#region ========================= DATA MEMBERS

		private object m_RepoCacheLock = new object();
		private AbwLibStandardLoadGroupRepositoryCache m_RepoCache = null;
		#endregion

	} // eof DoLibStandardLoadGroupManagerDatabase
} // eof namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
