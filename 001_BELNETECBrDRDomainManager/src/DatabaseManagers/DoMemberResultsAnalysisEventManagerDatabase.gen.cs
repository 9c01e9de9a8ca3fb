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
	///Class MemberResultsAnalysisEventManagerDatabase.
	/// </summary>
	internal class DoMemberResultsAnalysisEventManagerDatabase : DoMemberResultsAnalysisEventManager
	{
		/// <summary>
		/// Created on first use by GetRepositoryCache and then reused for the life of this manager,
		/// so every call shares one repository cache.
		/// </summary>
		private AbwSpngMbrAltEventsRepositoryCache m_RepoCache;
		private Object m_RepoCacheLock = new Object();

		/// <summary>
		/// Retrieve the MemberResultsAnalysisEventObject by the Id specified
		/// </summary>
		/// <param name="iSpngMbrAltEventId">The Id of the MemberResultsAnalysisEvent to Retrieve</param>
		/// <returns>Returns the type of object RetrieveMemberResultsAnalysisEventObject</returns>
		public override DoMemberResultsAnalysisEvent Retrieve(int iSpngMbrAltEventId)
		{
			// A non-null result from PreRetrieve short-circuits the database read, and
			// PostRetrieve is not run again for it.
			DoMemberResultsAnalysisEvent memberResultsAnalysisEvent = (DoMemberResultsAnalysisEvent)PreRetrieve(iSpngMbrAltEventId);
			if (memberResultsAnalysisEvent != null)
				return memberResultsAnalysisEvent;

			AbwSpngMbrAltEventsPayloadCache payloadCache = GetRepositoryCache().Read(iSpngMbrAltEventId);
			
			// A missing id returns null rather than throwing, so callers must check the result.
			if (payloadCache == null)
				return null;
			
			memberResultsAnalysisEvent = CreateDomainFromPayloadCache(payloadCache);

			if (memberResultsAnalysisEvent == null)
				return null;
			
			// PostRetrieve runs only for objects actually built from the repository.
			PostRetrieve(memberResultsAnalysisEvent);
			return memberResultsAnalysisEvent;
		}
		/// <summary>
		/// Retrieve all MemberResultsAnalysisEvents
		/// </summary>
		/// <returns>Returns the type of object RetrieveMemberResultsAnalysisEventObject</returns>
		protected override IReadOnlyList<DoMemberResultsAnalysisEvent> RetrieveAll()
		{
			// This method is protected here, unlike the public RetrieveAll on the template
			// managers.
			var payloadCacheList = GetRepositoryCache().ReadAll();

			var collection = new List<DoMemberResultsAnalysisEvent>();

			foreach (var payloadCache in payloadCacheList)
            {
				var memberResultsAnalysisEvent = CreateDomainFromPayloadCache(payloadCache);
				// One record that fails to convert makes the whole call return null, not a partial
				// list.
				if (memberResultsAnalysisEvent == null)
					return null;

				PostRetrieve(memberResultsAnalysisEvent);
				collection.Add(memberResultsAnalysisEvent);
			}

			return collection.AsReadOnly();
		}

		/// <summary>
		/// Saves the specified DoMemberResultsAnalysisEvent Object
		/// </summary>
		///<param name="doMemberResultsAnalysisEvent">
		/// DoMemberResultsAnalysisEvent Object.
		///</param>
		/// <returns>Return boolean telling the caller if the object was saved.</returns>
		public override bool Save(DoMemberResultsAnalysisEvent doMemberResultsAnalysisEvent)
		{
			bool bValue = false;

			IDoDataControlObject dataControl = (IDoDataControlObject)doMemberResultsAnalysisEvent;

			AbwSpngMbrAltEventsRepositoryCache repoCache = GetRepositoryCache();

			AbwSpngMbrAltEventsPayloadCache cache = (AbwSpngMbrAltEventsPayloadCache)dataControl.GetPayloadCache();

			AbwSpngMbrAltEventsPayloadRecord record = cache.SpngMbrAltEventsPayloadRecord;

			bool bCreate = false;

			PayloadStatus eStatus = ((IPayloadRecord)record).Status;
			// A record still in CreatedDeleted state is treated as new, so it is inserted rather
			// than updated.
			if (eStatus == PayloadStatus.Created || eStatus == PayloadStatus.CreatedDeleted)
				bCreate = true;

			// PreSave can veto the save; in that case nothing is written and PostSave does not
			// run.
			if (!PreSave(doMemberResultsAnalysisEvent, bCreate))
				return false;

			if (bCreate)
				bValue = repoCache.Create(cache);
			else
				bValue = repoCache.Update(cache);

			// PostSave runs only after the repository reports success.
			if (bValue)
				PostSave(doMemberResultsAnalysisEvent, bCreate);

			return bValue;
		}


		/// <summary>
		/// Delete the MemberResultsAnalysisEvent by the Id specified
		/// </summary>
		/// <param name="iSpngMbrAltEventId">The Id of the MemberResultsAnalysisEvent to Delete</param>
		/// <returns>TRUE if the MemberResultsAnalysisEvent was successfully deleted</returns>
		public override bool Delete(int iSpngMbrAltEventId)
		{
			// PreDelete can veto the delete before the repository is touched.
			if (!PreDelete(iSpngMbrAltEventId))
				return false;

			bool bValue = GetRepositoryCache().Delete(iSpngMbrAltEventId);

			if (bValue)
				PostDelete(iSpngMbrAltEventId);

			return bValue;
		}

		/// <summary>
		///  Gets the Repository Cache object for the DoMemberResultsAnalysisEventManager.
		/// </summary>
		/// <returns></returns>
		private AbwSpngMbrAltEventsRepositoryCache GetRepositoryCache()
		{
			// The lock makes sure concurrent callers create only one repository cache instance.
			lock (m_RepoCacheLock)
			{
				if (m_RepoCache != null)
					return m_RepoCache;

				m_RepoCache = new AbwSpngMbrAltEventsRepositoryCache(OnRepositoryErrorAction);

				return m_RepoCache;
			}
		}
	}
}
