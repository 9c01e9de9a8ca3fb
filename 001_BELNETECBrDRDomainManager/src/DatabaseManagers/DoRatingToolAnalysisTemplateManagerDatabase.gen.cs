using System;
using System.Collections.Generic;

using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Log;
using BELNETEC.BrDR.Sys.Security;
using System.Data.SqlClient;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
	/// <summary>
	///Class RatingToolAnalysisTemplateManagerDatabase.
	/// </summary>
	internal class DoRatingToolAnalysisTemplateManagerDatabase : DoRatingToolAnalysisTemplateManager
	{
		/// <summary>
		/// Created on first use by GetRepositoryCache and then reused for the life of this manager,
		/// so every call shares one repository cache.
		/// </summary>
		private AbwRatingToolAnalTemplateRepositoryCache m_RepoCache;
		private Object m_RepoCacheLock = new Object();

		/// <summary>
		/// Retrieve the Rating Tool Analysis Template object by the Id specified
		/// </summary>
		/// <param name="iTemplateId">The Id of the template to retrieve</param>
		/// <returns>Returns the type of object DoRatingToolAnalysisTemplate</returns>
		public override DoRatingToolAnalysisTemplate Retrieve(int iTemplateId)
		{
			// A non-null result from PreRetrieve short-circuits the database read, and no
			// privilege check applies to reads.
			DoRatingToolAnalysisTemplate doRatingToolAnalysisTemplate = (DoRatingToolAnalysisTemplate)PreRetrieve(iTemplateId);
			if (doRatingToolAnalysisTemplate != null)
				return doRatingToolAnalysisTemplate;

			AbwRatingToolAnalTemplatePayloadCache payloadCache = GetRepositoryCache().Read(iTemplateId);
			
			// A missing id returns null rather than throwing, so callers must check the result.
			if (payloadCache == null)
				return null;
			
			doRatingToolAnalysisTemplate = CreateDomainFromPayloadCache(payloadCache);

			if (doRatingToolAnalysisTemplate == null)
				return null;
			
			PostRetrieve(doRatingToolAnalysisTemplate);
			return doRatingToolAnalysisTemplate;
		}

		/// <summary>
		/// Retrieve the Rating Tool Analysis Template object by the name specified
		/// </summary>
		/// <param name="sName">The name of the DoRatingToolAnalysisTemplate to retrieve</param>
		/// <returns>Returns the type of object DoRatingToolAnalysisTemplate</returns>
		public override DoRatingToolAnalysisTemplate RetrieveByName(string sName)
		{
			DoRatingToolAnalysisTemplate doRatingToolAnalysisTemplate = (DoRatingToolAnalysisTemplate)PreRetrieve(sName);
			if (doRatingToolAnalysisTemplate != null)
				return doRatingToolAnalysisTemplate;

			AbwRatingToolAnalTemplateRepositoryCache repository = GetRepositoryCache();
			
			// Illegal characters are stripped before the name goes into the filter, so the name
			// matched can differ from the one passed in.
			sName = RemoveIllegalChars(sName);

			// Single quotes are doubled to keep the name inside the SQL string literal. LIKE also
			// treats % and _ in the name as wildcards.
			string sWhere = "name LIKE '" + sName?.Replace("'", "''") + "' ";
			var payloadCacheList = repository.ReadAllWhere(sWhere);

			if (payloadCacheList.Count == 0)
				return null;

			// When more than one row matches, only the first returned row is used.
			var payloadCache = payloadCacheList[0];

			doRatingToolAnalysisTemplate = CreateDomainFromPayloadCache(payloadCache);

			if (doRatingToolAnalysisTemplate == null)
				return null;

			PostRetrieve(doRatingToolAnalysisTemplate);
			return doRatingToolAnalysisTemplate;
		}


		/// <summary>
		/// Retrieve all the Rating Tool Analysis Templates
		/// </summary>
		/// <returns>Returns the type of object DoRatingToolAnalysisTemplate</returns>
		public override IReadOnlyList<DoRatingToolAnalysisTemplate> RetrieveAll()
		{
			var payloadCacheList = GetRepositoryCache().ReadAll();

			var collection = new List<DoRatingToolAnalysisTemplate>();

			foreach (var payloadCache in payloadCacheList)
            {
				var doRatingToolAnalysisTemplate = CreateDomainFromPayloadCache(payloadCache);
				// One record that fails to convert makes the whole call return null, not a partial
				// list.
				if (doRatingToolAnalysisTemplate == null)
					return null;

				PostRetrieve(doRatingToolAnalysisTemplate);
				collection.Add(doRatingToolAnalysisTemplate);
			}

			return collection.AsReadOnly();
		}


		/// <summary>
		/// Saves the specified Rating Tool Analysis Template Object
		/// </summary>
		///<param name="doRatingToolAnalysisTemplate">
		/// doRatingToolAnalysisTemplate Object.
		///</param>
		/// <returns>Return boolean telling the caller if the object was saved.</returns>
		public override bool Save(DoRatingToolAnalysisTemplate doRatingToolAnalysisTemplate)
		{
			bool bValue = false;

			IDoDataControlObject dataControl = (IDoDataControlObject)doRatingToolAnalysisTemplate;

			AbwRatingToolAnalTemplateRepositoryCache repoCache = GetRepositoryCache();

			AbwRatingToolAnalTemplatePayloadCache cache = (AbwRatingToolAnalTemplatePayloadCache)dataControl.GetPayloadCache();

			AbwRatingToolAnalTemplatePayloadRecord record = cache.RatingToolAnalTemplatePayloadRecord;

			bool bCreate = false;

			PayloadStatus eStatus = ((IPayloadRecord)record).Status;
			// A record still in CreatedDeleted state is treated as new, so it needs create rather
			// than write privilege.
			if (eStatus == PayloadStatus.Created || eStatus == PayloadStatus.CreatedDeleted)
				bCreate = true;

			// PreSave runs before the privilege check, so it is called even when the user is later
			// refused.
			if (!PreSave(doRatingToolAnalysisTemplate, bCreate))
				return false;

			if (bCreate)
			{
				// Privilege 31 governs this template type; creating a record requires the create
				// right, which is checked separately from write.
				if (!SysSecurity.CanCreate(31))
				{
					// A refusal is reported through SysError and the method returns false without
					// throwing; PostSave is skipped.
					SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(31) + " create privilege for DoRatingToolAnalysisTemplate", "Save");
					return false;
				}
				bValue = repoCache.Create(cache);
			}
			else
			{
				// Updating an existing record requires the write privilege on the same privilege
				// id, 31.
				if (!SysSecurity.CanWrite(31))
				{
					SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(31) + " write privilege for DoRatingToolAnalysisTemplate", "Save");
					return false;
				}
				bValue = repoCache.Update(cache);
			}

			// PostSave runs only after the repository reports success.
			if (bValue)
				PostSave(doRatingToolAnalysisTemplate, bCreate);

			return bValue;
		}


		/// <summary>
		/// Delete the Rating Tool Analysis Template by the Id specified
		/// </summary>
		/// <param name="iTemplateId">The Id of the Template to Delete</param>
		/// <returns>TRUE if the Template was successfully deleted</returns>
		public override bool Delete(int iTemplateId)
		{
	
			// Here the delete privilege is checked before PreDelete, so an unauthorised call never
			// reaches the PreDelete hook, unlike Save where PreSave runs first.
			if (!SysSecurity.CanDelete(31))
			{
				SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(31) + " delete privilege for DoRatingToolAnalysisTemplate", "Delete");
				return false;
			}

			// PreDelete can still veto the delete after the privilege check has passed.
			if (!PreDelete(iTemplateId))
				return false;

			bool bValue = GetRepositoryCache().Delete(iTemplateId);

			if (bValue)
				PostDelete(iTemplateId);

			return bValue;
		}

		/// <summary>
		/// Check that the specified name is unique
		/// </summary>
		/// <param name="sName">Name to check for uniqueness</param>
		/// <returns>TRUE if name is unique</returns>
		public override bool IsUniqueName(string sName)
		{
			// Passing 0 as the id to ignore means no existing record is excluded; name checks
			// require no privilege.
			return GetRepositoryCache().IsUniqueName(sName, 0);
		}

		/// /// <summary>
		/// Check that the specified name is unique
		/// </summary>
		/// <param name="sName">Name to check for uniqueness</param>
		/// <param Id="iTemplateId">Id of item to ignore</param>
		/// <returns>TRUE if name is unique</returns>
		public override bool IsUniqueName(string sName, int iTemplateId)
		{
			return GetRepositoryCache().IsUniqueName(sName, iTemplateId);
		}

		/// <summary>
		/// Check that given a name is unique and if not finds one that is starting
		/// with the passed in name and adds digits to it.
		/// </summary>
		/// <param name="sName">Name to start with</param>
		/// <param name="doRatingToolAnalysisTemplate">DoRatingToolAnalysisTemplate object</param>
		/// <returns>a non-empty string if no error, otherwise empty string</returns>
		public override string FindUniqueName(string sName, DoRatingToolAnalysisTemplate doRatingToolAnalysisTemplate)
		{
			IDoRatingToolAnalysisTemplateDataControl dataControl = (IDoRatingToolAnalysisTemplateDataControl)doRatingToolAnalysisTemplate;

			// The object's own id is passed so that its current name does not count as a clash
			// with itself.
			return GetRepositoryCache().FindUniqueName(sName, dataControl.TemplateId);
		}


		/// <summary>
		///  Gets the Repository Cache object for the DoRatingToolAnalysisTemplateManager.
		/// </summary>
		/// <returns></returns>
		private AbwRatingToolAnalTemplateRepositoryCache GetRepositoryCache()
		{
			// The lock makes sure concurrent callers create only one repository cache instance.
			lock (m_RepoCacheLock)
			{
				if (m_RepoCache != null)
					return m_RepoCache;

				m_RepoCache = new AbwRatingToolAnalTemplateRepositoryCache(OnRepositoryErrorAction);

				return m_RepoCache;
			}
		}
	}
}
