using System;
using System.Collections.Generic;

using BELNETEC.BrDR.Domain.BridgeResults;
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
	///Class LoadPaletteTemplateManagerDatabase.
	/// </summary>
	internal class DoLoadPaletteTemplateManagerDatabase : DoLoadPaletteTemplateManager
	{
		/// <summary>
		/// Created on first use by GetRepositoryCache and then reused for the life of this manager,
		/// so every call shares one repository cache.
		/// </summary>
		private AbwLoadPaletteTemplateRepositoryCache m_RepoCache;
		private Object m_RepoCacheLock = new Object();

		/// <summary>
		/// Retrieve the Palette Template by the Id specified
		/// </summary>
		/// <param name="iLoadPaletteTemplateId">The Id of the Palette Template to Retrieve</param>
		/// <returns>Returns the type of object RetrieveLoadPaletteTemplateObject</returns>
		public override DoLoadPaletteTemplate Retrieve(int iLoadPaletteTemplateId)
		{
			// A non-null result from PreRetrieve short-circuits the database read, and
			// PostRetrieve is not run again for it.
			DoLoadPaletteTemplate loadPaletteTemplate = (DoLoadPaletteTemplate)PreRetrieve(iLoadPaletteTemplateId);
			if (loadPaletteTemplate != null)
				return loadPaletteTemplate;

			AbwLoadPaletteTemplatePayloadCache payloadCache = GetRepositoryCache().Read(iLoadPaletteTemplateId);
			
			// A missing id returns null rather than throwing, so callers must check the result.
			if (payloadCache == null)
				return null;
			
			loadPaletteTemplate = CreateDomainFromPayloadCache(payloadCache);

			if (loadPaletteTemplate == null)
				return null;
			
			// PostRetrieve runs only for objects actually built from the repository, never for the
			// early return above.
			PostRetrieve(loadPaletteTemplate);
			return loadPaletteTemplate;
		}

		/// <summary>
		/// Retrieve the Palette Template by the name specified
		/// </summary>
		/// <param name="sName">The name of the Palette Template to retrieve</param>
		/// <returns>Returns the type of object RetrieveLoadPaletteTemplateObject</returns>
		public override DoLoadPaletteTemplate RetrieveByName(string sName)
		{
			DoLoadPaletteTemplate loadPaletteTemplate = (DoLoadPaletteTemplate)PreRetrieve(sName);
			if (loadPaletteTemplate != null)
				return loadPaletteTemplate;

			AbwLoadPaletteTemplateRepositoryCache repository = GetRepositoryCache();
			
			// Illegal characters are stripped before the name goes into the filter, so the name
			// matched can differ from the one passed in.
			sName = RemoveIllegalChars(sName);

			// Single quotes are doubled to keep the name inside the SQL string literal; for
			// example O'Neil becomes O''Neil. LIKE also treats % and _ in the name as wildcards.
			string sWhere = "name LIKE '" + sName?.Replace("'", "''") + "' ";
			var payloadCacheList = repository.ReadAllWhere(sWhere);

			if (payloadCacheList.Count == 0)
				return null;

			// When more than one row matches, only the first returned row is used.
			var payloadCache = payloadCacheList[0];

			loadPaletteTemplate = CreateDomainFromPayloadCache(payloadCache);

			if (loadPaletteTemplate == null)
				return null;

			PostRetrieve(loadPaletteTemplate);
			return loadPaletteTemplate;
		}


		/// <summary>
		/// Retrieve all Palette Templates
		/// </summary>
		/// <returns>Returns the type of object RetrieveLoadPaletteTemplateObject</returns>
		public override IReadOnlyList<DoLoadPaletteTemplate> RetrieveAll()
		{
			var payloadCacheList = GetRepositoryCache().ReadAll();

			var collection = new List<DoLoadPaletteTemplate>();

			foreach (var payloadCache in payloadCacheList)
            {
				var loadPaletteTemplate = CreateDomainFromPayloadCache(payloadCache);
				// One record that fails to convert makes the whole call return null, not a partial
				// list.
				if (loadPaletteTemplate == null)
					return null;

				PostRetrieve(loadPaletteTemplate);
				collection.Add(loadPaletteTemplate);
			}

			return collection.AsReadOnly();
		}


		/// <summary>
		/// Saves the specified DoLoadPaletteTemplate Object
		/// </summary>
		///<param name="doLoadPaletteTemplate">
		/// DoLoadPaletteTemplate Object.
		///</param>
		/// <returns>Return boolean telling the caller if the object was saved.</returns>
		public override bool Save(DoLoadPaletteTemplate doLoadPaletteTemplate)
		{
			bool bValue = false;

			IDoDataControlObject dataControl = (IDoDataControlObject)doLoadPaletteTemplate;

			AbwLoadPaletteTemplateRepositoryCache repoCache = GetRepositoryCache();

			AbwLoadPaletteTemplatePayloadCache cache = (AbwLoadPaletteTemplatePayloadCache)dataControl.GetPayloadCache();

			AbwLoadPaletteTemplatePayloadRecord record = cache.LoadPaletteTemplatePayloadRecord;

			bool bCreate = false;

			PayloadStatus eStatus = ((IPayloadRecord)record).Status;
			// A record still in CreatedDeleted state is treated as new, so it is inserted rather
			// than updated.
			if (eStatus == PayloadStatus.Created || eStatus == PayloadStatus.NewUpdated || eStatus == PayloadStatus.CreatedDeleted)
				bCreate = true;

			// PreSave can veto the save; in that case nothing is written and PostSave does not
			// run.
			if (!PreSave(doLoadPaletteTemplate, bCreate))
				return false;

			if (bCreate)
				bValue = repoCache.Create(cache);
			else
				bValue = repoCache.Update(cache);

			// PostSave runs only after the repository reports success, so its side effects never
			// follow a failed write.
			if (bValue)
				PostSave(doLoadPaletteTemplate, bCreate);

			return bValue;
		}


		/// <summary>
		/// Delete the Palette Template by the Id specified
		/// </summary>
		/// <param name="iLoadPaletteTemplateId">The Id of the Palette Template to Delete</param>
		/// <returns>TRUE if the Palette template was successfully deleted</returns>
		public override bool Delete(int iLoadPaletteTemplateId)
		{
			// PreDelete can veto the delete before the repository is touched.
			if (!PreDelete(iLoadPaletteTemplateId))
				return false;

			bool bValue = GetRepositoryCache().Delete(iLoadPaletteTemplateId);

			if (bValue)
				PostDelete(iLoadPaletteTemplateId);

			return bValue;
		}

		/// <summary>
		/// Check that the specified name is unique
		/// </summary>
		/// <param name="sName">Name to check for uniqueness</param>
		/// <returns>TRUE if name is unique</returns>
		public override bool IsUniqueName(string sName)
		{
			// Passing 0 as the id to ignore means no existing record is excluded from the check.
			return GetRepositoryCache().IsUniqueName(sName, 0);
		}

		/// /// <summary>
		/// Check that the specified name is unique
		/// </summary>
		/// <param name="sName">Name to check for uniqueness</param>
		/// <param Id="iLoadPaletteTemplateId">Id of item to ignore</param>
		/// <returns>TRUE if name is unique</returns>
		public override bool IsUniqueName(string sName, int iLoadPaletteTemplateId)
		{
			return GetRepositoryCache().IsUniqueName(sName, iLoadPaletteTemplateId);
		}

		/// <summary>
		/// Check that given a name is unique and if not finds one that is starting
		/// with the passed in name and adds digits to it.
		/// </summary>
		/// <param name="sName">Name to start with</param>
		/// <param name="doLoadPaletteTemplate">LoadPaletteTemplate object</param>
		/// <returns>a non-empty string if no error, otherwise empty string</returns>
		public override string FindUniqueName(string sName, DoLoadPaletteTemplate doLoadPaletteTemplate)
		{
			IDoLoadPaletteTemplateDataControl dataControl = (IDoLoadPaletteTemplateDataControl)doLoadPaletteTemplate;

			// The object's own id is passed so that its current name does not count as a clash
			// with itself.
			return GetRepositoryCache().FindUniqueName(sName, dataControl.LoadPaletteTemplateId);
		}


		/// <summary>
		///  Gets the Repository Cache object for the DoLoadPaletteTemplateManager.
		/// </summary>
		/// <returns></returns>
		private AbwLoadPaletteTemplateRepositoryCache GetRepositoryCache()
		{
			// The lock makes sure concurrent callers create only one repository cache instance.
			lock (m_RepoCacheLock)
			{
				if (m_RepoCache != null)
					return m_RepoCache;

				m_RepoCache = new AbwLoadPaletteTemplateRepositoryCache(OnRepositoryErrorAction);

				return m_RepoCache;
			}
		}
	}
}
