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
using BELNETEC.BrDR.Payload.BridgeResults;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
	/// <summary>
	///Class MemberResultsDeadLoadCaseManagerDatabase.
	/// </summary>
	internal class DoMemberResultsDeadLoadCaseManagerDatabase : DoMemberResultsDeadLoadCaseManager
	{
		/// <summary>
		/// Created on first use by GetRepositoryCache and then reused for the life of this manager,
		/// so every call shares one repository cache.
		/// </summary>
		private AbwResultsDlCaseRepositoryCache m_RepoCache;
		private Object m_RepoCacheLock = new Object();

		/// <summary>
		/// Retrieve the DeadLoadCaseObject by the Id specified
		/// </summary>
		/// <param name="iDeadLoadCaseId">The Id of the DeadLoadCase to Retrieve</param>
		/// <returns>Returns the type of object RetrieveDeadLoadCaseObject</returns>
		public override DoMemberResultsDeadLoadCase Retrieve(int iDeadLoadCaseId)
		{
			// A non-null result from PreRetrieve short-circuits the database read, and
			// PostRetrieve is not run again for it.
			DoMemberResultsDeadLoadCase deadLoadCase = (DoMemberResultsDeadLoadCase)PreRetrieve(iDeadLoadCaseId);
			if (deadLoadCase != null)
				return deadLoadCase;

			AbwResultsDlCasePayloadCache payloadCache = GetRepositoryCache().Read(iDeadLoadCaseId);
			
			// A missing id returns null rather than throwing, so callers must check the result.
			if (payloadCache == null)
				return null;
			
			deadLoadCase = CreateDomainFromPayloadCache(payloadCache);

			if (deadLoadCase == null)
				return null;
			
			// PostRetrieve runs only for objects actually built from the repository.
			PostRetrieve(deadLoadCase);
			return deadLoadCase;
		}

		/// <summary>
		/// Retrieve the DeadLoadCase by the name specified
		/// </summary>
		/// <param name="sName">The name of the DeadLoadCase to retrieve</param>
		/// <returns>Returns the type of object RetrieveDeadLoadCaseObject</returns>
		public override DoMemberResultsDeadLoadCase RetrieveByName(string sName)
		{
			DoMemberResultsDeadLoadCase deadLoadCase = (DoMemberResultsDeadLoadCase)PreRetrieve(sName);
			if (deadLoadCase != null)
				return deadLoadCase;

			AbwResultsDlCaseRepositoryCache repository = GetRepositoryCache();
			
			// Illegal characters are stripped before the name goes into the filter, so the name
			// matched can differ from the one passed in.
			sName = RemoveIllegalChars(sName);

			// Single quotes are doubled to keep the name inside the SQL string literal; for
			// example A'B becomes A''B. LIKE also treats % and _ in the name as wildcards.
			string sWhere = "name LIKE '" + sName?.Replace("'", "''") + "' ";
			var payloadCacheList = repository.ReadAllWhere(sWhere);

			if (payloadCacheList.Count == 0)
				return null;

			// When more than one row matches, only the first returned row is used.
			var payloadCache = payloadCacheList[0];

			deadLoadCase = CreateDomainFromPayloadCache(payloadCache);

			if (deadLoadCase == null)
				return null;

			PostRetrieve(deadLoadCase);
			return deadLoadCase;
		}
		/// <summary>
		/// Retrieve all DeadLoadCases
		/// </summary>
		/// <returns>Returns the type of object RetrieveDeadLoadCaseObject</returns>
		protected override IReadOnlyList<DoMemberResultsDeadLoadCase> RetrieveAll()
		{
			var payloadCacheList = GetRepositoryCache().ReadAll();

			var collection = new List<DoMemberResultsDeadLoadCase>();

			foreach (var payloadCache in payloadCacheList)
            {
				var deadLoadCase = CreateDomainFromPayloadCache(payloadCache);
				// One record that fails to convert makes the whole call return null, not a partial
				// list.
				if (deadLoadCase == null)
					return null;

				PostRetrieve(deadLoadCase);
				collection.Add(deadLoadCase);
			}

			return collection.AsReadOnly();
		}

		/// <summary>
		/// Saves the specified DoMemberResultsDeadLoadCase Object
		/// </summary>
		///<param name="doMemberResultsDeadLoadCase">
		/// DoMemberResultsDeadLoadCase Object.
		///</param>
		/// <returns>Return boolean telling the caller if the object was saved.</returns>
		public override bool Save(DoMemberResultsDeadLoadCase doMemberResultsDeadLoadCase)
		{
			bool bValue = false;

			IDoDataControlObject dataControl = (IDoDataControlObject)doMemberResultsDeadLoadCase;

			AbwResultsDlCaseRepositoryCache repoCache = GetRepositoryCache();

			AbwResultsDlCasePayloadCache cache = (AbwResultsDlCasePayloadCache)dataControl.GetPayloadCache();

			AbwResultsDlCasePayloadRecord record = cache.ResultsDlCasePayloadRecord;

			bool bCreate = false;

			PayloadStatus eStatus = ((IPayloadRecord)record).Status;
			// A record still in CreatedDeleted state is treated as new, so it is inserted rather
			// than updated.
			if (eStatus == PayloadStatus.Created || eStatus == PayloadStatus.CreatedDeleted)
				bCreate = true;

			// PreSave can veto the save; in that case nothing is written and PostSave does not
			// run.
			if (!PreSave(doMemberResultsDeadLoadCase, bCreate))
				return false;

			if (bCreate)
				bValue = repoCache.Create(cache);
			else
				bValue = repoCache.Update(cache);

			// PostSave runs only after the repository reports success.
			if (bValue)
				PostSave(doMemberResultsDeadLoadCase, bCreate);

			return bValue;
		}


		/// <summary>
		/// Delete the DeadLoadCase by the Id specified
		/// </summary>
		/// <param name="iDeadLoadCaseId">The Id of the DeadLoadCase to Delete</param>
		/// <returns>TRUE if the DeadLoadCase was successfully deleted</returns>
		public override bool Delete(int iDeadLoadCaseId)
		{
			// PreDelete can veto the delete before the repository is touched.
			if (!PreDelete(iDeadLoadCaseId))
				return false;

			bool bValue = GetRepositoryCache().Delete(iDeadLoadCaseId);

			if (bValue)
				PostDelete(iDeadLoadCaseId);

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
		/// <param Id="iDeadLoadCaseId">Id of item to ignore</param>
		/// <returns>TRUE if name is unique</returns>
		public override bool IsUniqueName(string sName, int iDeadLoadCaseId)
		{
			return GetRepositoryCache().IsUniqueName(sName, iDeadLoadCaseId);
		}

		/// <summary>
		/// Check that given a name is unique and if not finds one that is starting
		/// with the passed in name and adds digits to it.
		/// </summary>
		/// <param name="sName">Name to start with</param>
		/// <param name="doMemberResultsDeadLoadCase">DeadLoadCase object</param>
		/// <returns>a non-empty string if no error, otherwise empty string</returns>
		public override string FindUniqueName(string sName, DoMemberResultsDeadLoadCase doMemberResultsDeadLoadCase)
		{
			IDoMemberResultsDeadLoadCaseDataControl dataControl = (IDoMemberResultsDeadLoadCaseDataControl)doMemberResultsDeadLoadCase;

			// The object's own id is passed so that its current name does not count as a clash
			// with itself.
			return GetRepositoryCache().FindUniqueName(sName, dataControl.DeadLoadCaseId);
		}


		/// <summary>
		///  Gets the Repository Cache object for the DoMemberResultsDeadLoadCaseManager.
		/// </summary>
		/// <returns></returns>
		private AbwResultsDlCaseRepositoryCache GetRepositoryCache()
		{
			// The lock makes sure concurrent callers create only one repository cache instance.
			lock (m_RepoCacheLock)
			{
				if (m_RepoCache != null)
					return m_RepoCache;

				m_RepoCache = new AbwResultsDlCaseRepositoryCache(OnRepositoryErrorAction);

				return m_RepoCache;
			}
		}
	}
}
