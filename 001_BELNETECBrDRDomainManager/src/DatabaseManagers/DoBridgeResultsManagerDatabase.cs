/*
 * Loads, saves, deletes and invalidates the stored results of a bridge analysis event, turning
 * repository payload caches into linked domain objects and back again. Retrieve reads the event
 * first, then its LRFD factors, dead-load cases, member results and deck panel results, and wires
 * them all into one DoBridgeResults graph. Save runs inside one unit of work created from the
 * shared BrContext, in a fixed order: vehicles, event, factors, dead-load cases, members, deck
 * panels. Each save helper collects the payload caches it wrote. Those caches get CommitChanges
 * only after the unit of work's SaveChanges has returned without throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;

using BELNETEC.BrDR.Domain.Event;
using BELNETEC.BrDR.Domain.BridgeResults;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Bridge;
using BELNETEC.BrDR.Payload.BridgeResults;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Event;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Domain.Bridge;
using Database = BELNETEC.BrDR.Sys.Database;
using Payload = BELNETEC.BrDR.Payload;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
	public class DoBridgeResultsManagerDatabase : DoBridgeResultsManager
	{
		/// <summary>
		/// One context built over the connection taken in the constructor; Save, Delete and
		/// SetResultsOutOfDate each open their own unit of work from it.
		/// </summary>
		private BrContext             m_BrContext;
		/// <summary>
		/// Each repository cache below is built once per manager and receives
		/// OnRepositoryErrorAction as its error callback; retrieve, save and delete paths all go
		/// through these same instances.
		/// </summary>
		private AbwLibVehicleRepositoryCache                  m_LibVehicleRepoCache;
		private AbwEventRepositoryCache                       m_EventRepositoryRepoCache;
		private AbwEventLrfdFactorRepositoryCache             m_EventLrfdFactorRepoCache;
		private AbwResultsDlCaseRepositoryCache               m_ResultsDlCaseRepoCache;
		private AbwSpngMbrAltEventsRepositoryCache            m_SpngMbrAltEventsRepoCache;
		private AbwDeckPanelAnalysisEventsRepositoryCache     m_DeckPanelAnalysisEventsRepoCache;



		public DoBridgeResultsManagerDatabase()
		{
			// The connection is fetched once here, so every unit of work this manager creates
			// later runs against this same connection.
			DbConnection connection = SysDatabase.GetConnection();
			m_BrContext = new BrContext(connection);
			m_LibVehicleRepoCache = new AbwLibVehicleRepositoryCache(OnRepositoryErrorAction);
			m_EventRepositoryRepoCache = new AbwEventRepositoryCache(OnRepositoryErrorAction);
			m_EventLrfdFactorRepoCache = new AbwEventLrfdFactorRepositoryCache(OnRepositoryErrorAction);
			m_ResultsDlCaseRepoCache = new AbwResultsDlCaseRepositoryCache(OnRepositoryErrorAction);
			m_SpngMbrAltEventsRepoCache = new AbwSpngMbrAltEventsRepositoryCache(OnRepositoryErrorAction);
			m_DeckPanelAnalysisEventsRepoCache = new AbwDeckPanelAnalysisEventsRepositoryCache(OnRepositoryErrorAction);
		}


		/// <summary>
		/// Builds the full results graph for one event and bridge, or returns null if the event
		/// cannot be read or any stage fails. The stages run in order and each needs the
		/// AnalysisEvent link set just before them, because each helper returns false when that
		/// link is missing. A partly filled object is never returned: the first false result ends
		/// the call with null.
		/// </summary>
		public override DoBridgeResults Retrieve(int iAnalysisEventId, int iBridgeId)
		{
			DoBridgeResults doBridgeResults = new DoBridgeResults();
			DoAnalysisEvent doAnalysisEvent = RetrieveAnalysisEvent(iAnalysisEventId);

			if (doAnalysisEvent == null)
			{
				return null;
			}

			// The link is set both ways so the event can reach its results and the results can
			// reach their event; the retrieve helpers below depend on the second link.
			doAnalysisEvent.BridgeResults = doBridgeResults;
			doBridgeResults.AnalysisEvent = doAnalysisEvent;

			if (RetrieveEventLrfdFactors(doBridgeResults, iAnalysisEventId) == false)
			{
				return null;
			}

			if (RetrieveDeadLoadCases(doBridgeResults, iAnalysisEventId, iBridgeId) == false)
			{
				return null;
			}

			if (RetrieveMemberResults(doBridgeResults, iAnalysisEventId, iBridgeId) == false)
			{
				return null;
			}

			if (RetrieveDeckPanelResults(doBridgeResults, iAnalysisEventId, iBridgeId) == false)
			{
				return null;
			}

			// Set the span ID for each member so the results can find the correct span when needed.
			foreach (DoMemberResultsAnalysisEvent memberResultsAnalysisEvent in doBridgeResults.MemberResultsAnalysisEventList)
			{
				// Two steps up the parent chain from the spanning member alternative give the
				// superstructure member; two more steps up from that member give the structure
				// definition.
				DoSuperStructMember superStructMemberAlt = memberResultsAnalysisEvent.GetSuperStructSpanningMemberAlt().Parent.Parent;
				DoSuperStructDef superStructDef = superStructMemberAlt.Parent.Parent;

                // For a multi-cell box, Key1 is the whole structure definition; for any other kind
                // it is the spanning member alternative. SaveMemberResultsAnalysisEvent later
                // accepts only these two Key1 types.
                if (superStructDef is DoMultiCellBoxStructDef)
                {
                    DoMultiCellBoxStructDef doMultiCell = (DoMultiCellBoxStructDef)superStructDef;
                    memberResultsAnalysisEvent.Key1 = doMultiCell; 
                }
                else
                {
                    memberResultsAnalysisEvent.Key1 = memberResultsAnalysisEvent.GetSuperStructSpanningMemberAlt();
                }

				memberResultsAnalysisEvent.Key2 = superStructMemberAlt;
				// Span information is collected only after both keys are set, since Key1 and Key2
				// are what this member result uses to find its span.
				memberResultsAnalysisEvent.CollectSpanInformation();
			}

			// The method type and structural analysis type are read from the event's own values
			// and passed back through its setter methods, so whatever those setters do runs on the
			// loaded values.
			int iAnalysisMethodType     = doBridgeResults.AnalysisEvent.AnalysisMethodType.GetValue();
			int iStructuralAnalysisType = doBridgeResults.AnalysisEvent.StructuralAnalysisType.GetValue();

			doBridgeResults.AnalysisEvent.SetAnalysisMethodType(iAnalysisMethodType);
			doBridgeResults.AnalysisEvent.SetCurrentStructuralAnalysisType(iStructuralAnalysisType);

			// The event vehicle list is filled last, after all results are linked to the event.
			doBridgeResults.AnalysisEvent.PopulateEventVehicleList();

			return doBridgeResults;
		}

		/// <summary>
		/// Reads member results for one spanning member alternative, with no event filter, so rows
		/// from every analysis event stored for that alternative come back. Returns an empty list
		/// when no rows match. Returns null as soon as any row fails to convert, which discards the
		/// rows already built.
		/// </summary>
		public override IReadOnlyList<DoMemberResultsAnalysisEvent> RetrieveMemberResultsWhere(int iBridgeId, int iStructDefId, int iSuperStructMemberId, int iSpngMbrAltId)
		{
			// The filter is built by formatting four integer arguments into the text; the column
			// names are written directly here, unlike the delimited names used for deletes.
			string whereClause = string.Format("bridge_id = {0} AND struct_def_id = {1} AND super_struct_mbr_id ={2} AND super_struct_spng_mbr_alt_id = {3}",
                                                iBridgeId, iStructDefId, iSuperStructMemberId, iSpngMbrAltId);
			IReadOnlyList<AbwSpngMbrAltEventsPayloadCache> cacheList = m_SpngMbrAltEventsRepoCache.ReadAllWhere(whereClause);
			List<DoMemberResultsAnalysisEvent> doMemberResultsAnalysisEventList = new List<DoMemberResultsAnalysisEvent>();

			foreach (AbwSpngMbrAltEventsPayloadCache cache in cacheList)
			{
				DoMemberResultsAnalysisEvent doMemberResultsAnalysisEvent = CreateMemberResultsAnalysisEventDomainFromPayloadCache(cache);

				if (doMemberResultsAnalysisEvent == null)
					return null;

				PostRetrieve(doMemberResultsAnalysisEvent);

				doMemberResultsAnalysisEventList.Add(doMemberResultsAnalysisEvent);
			}

			return doMemberResultsAnalysisEventList.AsReadOnly();
		}

		/// <summary>
		/// Same pattern as RetrieveMemberResultsWhere, for deck panels: filters on bridge,
		/// structure definition and deck panel only, across all events. Returns null on the first
		/// row that fails to convert.
		/// </summary>
		public override IReadOnlyList<DoDeckPanelAnalysisEvent> RetrieveDeckResultsWhere(int iBridgeId, int iStructDefId, int iDeckPanelId)
		{
			string whereClause = string.Format("bridge_id = {0} AND struct_def_id = {1} AND deck_panel_id ={2}",
												iBridgeId, iStructDefId, iDeckPanelId);
			IReadOnlyList<AbwDeckPanelAnalysisEventsPayloadCache> cacheList = m_DeckPanelAnalysisEventsRepoCache.ReadAllWhere(whereClause);
			List<DoDeckPanelAnalysisEvent> doDeckPanelAnalysisEventList = new List<DoDeckPanelAnalysisEvent>();

			foreach (AbwDeckPanelAnalysisEventsPayloadCache cache in cacheList)
			{
				DoDeckPanelAnalysisEvent doDeckPanelAnalysisEvent = CreateDeckPanelAnalysisEventDomainFromPayloadCache(cache);

				if (doDeckPanelAnalysisEvent == null)
					return null;

				PostRetrieve(doDeckPanelAnalysisEvent);

				doDeckPanelAnalysisEventList.Add(doDeckPanelAnalysisEvent);
			}

			return doDeckPanelAnalysisEventList.AsReadOnly();
		}

		/// <summary>
		/// Persists a whole results graph for one bridge. The caller needs write privilege on at
		/// least one of design-review data or rating data; both checks must fail before the call is
		/// refused. Any false return from a stage, or any exception, makes the method return false
		/// with SaveChanges never reached, and no payload cache is committed.
		/// </summary>
		public override bool Save(DoAnalysisEvent doAnalysisEvent, int iBridgeId)
		{
			if (!SysSecurity.CanWrite((int)ePrivType.DesignReviewData) && !SysSecurity.CanWrite((int)ePrivType.RatingData))
			{
				SysError.Add("The user does not have write privileges to save rating/design-review results.");
				return false;
			}

			try
			{
				using (IBrUnitOfWork brUnitOfWork = m_BrContext.CreateUnitOfWork())
				{
					// These lists collect every payload cache written in this unit of work, so
					// each can be committed once the database save has gone through.
					List<AbwLibVehiclePayloadCache> libVehiclePayloadCacheList = new List<AbwLibVehiclePayloadCache>();
					List<AbwEventPayloadCache> eventPayloadCacheList = new List<AbwEventPayloadCache>();
					List<AbwEventLrfdFactorPayloadCache> eventLrfdFactorPayloadCacheList = new List<AbwEventLrfdFactorPayloadCache>();
					List<AbwResultsDlCasePayloadCache> deadLoadCasePayloadCacheList = new List<AbwResultsDlCasePayloadCache>();
					List<AbwSpngMbrAltEventsPayloadCache> spngMbrAltEventsPayloadCacheList = new List<AbwSpngMbrAltEventsPayloadCache>();
					List<AbwDeckPanelAnalysisEventsPayloadCache> deckPanelAnalysisEventsPayloadCacheList = new List<AbwDeckPanelAnalysisEventsPayloadCache>();

					// Vehicles are saved first so that any new vehicle is in the same unit of work
					// before the event and results that reference it.
					if (!SaveTemporaryVehicles(brUnitOfWork, doAnalysisEvent, libVehiclePayloadCacheList))
					{
						return false;
					}

					if (!SaveDoAnalysisEvent(brUnitOfWork, doAnalysisEvent, eventPayloadCacheList))
					{
						return false;
					}

					if (!SaveEventLrfdFactor(brUnitOfWork, doAnalysisEvent, eventLrfdFactorPayloadCacheList))
					{
						return false;
					}

					if (!SaveDeadLoadCase(brUnitOfWork, doAnalysisEvent, iBridgeId, deadLoadCasePayloadCacheList))
					{
						return false;
					}

					// Each of the two flags is reset to false inside its helper and becomes true
					// only if at least one member or deck panel result for this bridge was
					// eligible to save.
					bool bAnythingNeedsSaved = false;
					if (!SaveMemberResultsAnalysisEvent(brUnitOfWork, doAnalysisEvent, iBridgeId, spngMbrAltEventsPayloadCacheList, ref bAnythingNeedsSaved))
					{
						return false;
					}

                    bool bDeckAnythingNeedsSaved = false;
                    if (!SaveDeckPanelAnalysisEvent(brUnitOfWork, doAnalysisEvent, iBridgeId, deckPanelAnalysisEventsPayloadCacheList, ref bDeckAnythingNeedsSaved))
					{
						return false;
					}

					// If neither a member result nor a deck panel result qualified, the whole save
					// is refused, even when vehicles, the event, factors or dead-load cases were
					// queued; SaveChanges is not called for them.
					if (!bAnythingNeedsSaved && !bDeckAnythingNeedsSaved)
					{
						SysError.Add(string.Format("Saving results is not supported for any member in BID {0}!", iBridgeId));
						return false;
					}

					// SaveChanges comes before any CommitChanges. If it throws, control goes to
					// the catch block and none of the caches below are committed.
					brUnitOfWork.SaveChanges();

					foreach (AbwLibVehiclePayloadCache cache in libVehiclePayloadCacheList)
					{
						cache.CommitChanges();
					}

					foreach (AbwEventPayloadCache cache in eventPayloadCacheList)
					{
						cache.CommitChanges();
					}

					foreach (AbwEventLrfdFactorPayloadCache cache in eventLrfdFactorPayloadCacheList)
					{
						cache.CommitChanges();
					}

					foreach (AbwResultsDlCasePayloadCache cache in deadLoadCasePayloadCacheList)
					{
						cache.CommitChanges();
					}

					foreach (AbwSpngMbrAltEventsPayloadCache cache in spngMbrAltEventsPayloadCacheList)
					{
						cache.CommitChanges();
					}

					foreach (AbwDeckPanelAnalysisEventsPayloadCache cache in deckPanelAnalysisEventsPayloadCacheList)
					{
						cache.CommitChanges();
					}
				}
			}
			catch (Exception e)
			{
				SysError.Add("Error in saving bridge results!");
				SysError.Add(e);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Removes one event's results for one bridge inside one unit of work. Either a
		/// design-review or a rating delete privilege is enough; both must be missing for the
		/// refusal.
		/// </summary>
		public override bool Delete(int iAnalysisEventId, int iBridgeId)
		{
			// Check the user's privileges to delete the results...privileges are to Design Review and Rating data
			if (!SysSecurity.CanDelete((int)ePrivType.DesignReviewData) && !SysSecurity.CanDelete((int)ePrivType.RatingData))
			{
				SysError.Add("The user does not have delete privileges to delete rating/design-review results.");
				return false;
			}

			try
			{
				using (IBrUnitOfWork brUnitOfWork = m_BrContext.CreateUnitOfWork())
				{
					if (!DeleteBridgeResults(brUnitOfWork, iAnalysisEventId, iBridgeId))
						return false;

					brUnitOfWork.SaveChanges();
				}
			}
			catch (Exception e)
			{
				// The error text says "saving" although this is the delete path; callers that
				// match on the message see the same wording as Save.
				SysError.Add("Error in saving bridge results!");
				SysError.Add(e);
				return false;
			}

			return true;
		}
		/// <summary>
		/// Marks the stored results for a bridge as out of date in its own unit of work; false on a
		/// failed repository call or on any exception.
		/// </summary>
		public override bool SetResultsOutOfDate(int iBridgeId)
		{
			try
			{
				using (IBrUnitOfWork brUnitOfWork = m_BrContext.CreateUnitOfWork())
				{
					if(!SetResultsOutOfDate(brUnitOfWork,iBridgeId))
						return false;

					brUnitOfWork.SaveChanges();
				}
			}
			catch( Exception e )
			{
				SysError.Add("Error in setting bridge results out of date!");
				SysError.Add(e);
				return false;
			}

			return true;
		}

		/// <summary>
		/// PreRetrieve may hand back an already built domain object for this id; when it does, that
		/// object is cast and returned without a repository read. Otherwise the event row is read,
		/// converted and passed to PostRetrieve. Returns null for a missing row, a failed
		/// conversion, or an event that is not a DoAnalysisEvent.
		/// </summary>
		protected DoAnalysisEvent RetrieveAnalysisEvent(int iAnalysisEventId)
		{
            DoEvent cachedDomain = (DoEvent)PreRetrieve(iAnalysisEventId);
			if (cachedDomain != null)
			{
				return (DoAnalysisEvent)cachedDomain;
			}

			AbwEventPayloadCache eventPayloadCache = m_EventRepositoryRepoCache.Read(iAnalysisEventId);
			if (eventPayloadCache == null)
				return null;

			DoEvent doEvent = CreateAnalysisDomainFromPayloadCache(eventPayloadCache);
			if (doEvent == null)
				return null;

			PostRetrieve(doEvent);

			// The conversion can yield a DoEvent of another kind; only an analysis event is
			// accepted, and other kinds give null even though PostRetrieve has already run on
			// them.
			if (doEvent is DoAnalysisEvent)
			{
				return (DoAnalysisEvent)doEvent;
			}

			return null;
		}

		/// <summary>
		/// Loads every LRFD factor row for the event, with no bridge filter, and links each factor
		/// to the results and to the event. Returns false if the results or their event link is
		/// missing, or on the first factor that fails to convert; factors added before that failure
		/// stay on the results object.
		/// </summary>
		protected bool RetrieveEventLrfdFactors(DoBridgeResults doBridgeResults, int iEventId)
		{
			if (doBridgeResults == null || doBridgeResults.AnalysisEvent == null)
				return false;

			string strWhereClause = string.Format("event_id = {0}", iEventId);
			IReadOnlyList<AbwEventLrfdFactorPayloadCache> cacheList = m_EventLrfdFactorRepoCache.ReadAllWhere(strWhereClause);
			foreach (AbwEventLrfdFactorPayloadCache cache in cacheList)
			{
				DoAnalysisEventLrfdFactor doAnalysisEventLrfdFactor = CreateEventLrfdFactorDomainFromPayloadCache(cache);

				if (doAnalysisEventLrfdFactor == null)
					return false;

				PostRetrieve(doAnalysisEventLrfdFactor);

				doBridgeResults.AddEventLrfdFactor(doAnalysisEventLrfdFactor);
				doAnalysisEventLrfdFactor.SetAnalysisEvent(doBridgeResults.AnalysisEvent);
			}

			return true;
		}

		/// <summary>
		/// Loads the dead-load cases for one event and one bridge and adds them to the results.
		/// Fails on missing input or on the first case that fails to convert. Zero matching rows is
		/// success with nothing added.
		/// </summary>
		protected bool RetrieveDeadLoadCases(DoBridgeResults doBridgeResults, int iEventId, int iBridgeId)
		{
			if (doBridgeResults == null || doBridgeResults.AnalysisEvent == null)
				return false;

			string strWhereClause = string.Format("event_id = {0} AND bridge_id = {1}", iEventId, iBridgeId);
			IReadOnlyList<AbwResultsDlCasePayloadCache> cacheList = m_ResultsDlCaseRepoCache.ReadAllWhere(strWhereClause);
			foreach (AbwResultsDlCasePayloadCache cache in cacheList)
			{
				DoMemberResultsDeadLoadCase doMemberResultsDeadLoadCase = CreateMemberResultsDeadLoadCaseDomainFromPayloadCache(cache);

				if (doMemberResultsDeadLoadCase == null)
					return false;

				PostRetrieve(doMemberResultsDeadLoadCase);

				doBridgeResults.AddDeadLoadCase(doMemberResultsDeadLoadCase);
			}

			return true;
		}

		/// <summary>
		/// Loads deck panel results for one event and bridge into the results. Same failure rules
		/// as the dead-load case loader.
		/// </summary>
		protected bool RetrieveDeckPanelResults(DoBridgeResults doBridgeResults, int iEventId, int iBridgeId)
		{
			if (doBridgeResults == null || doBridgeResults.AnalysisEvent == null)
				return false;

			string strWhereClause = string.Format("event_id = {0} AND bridge_id = {1}", iEventId, iBridgeId);
			IReadOnlyList<AbwDeckPanelAnalysisEventsPayloadCache> cacheList = m_DeckPanelAnalysisEventsRepoCache.ReadAllWhere(strWhereClause);
			foreach (AbwDeckPanelAnalysisEventsPayloadCache cache in cacheList)
			{
				DoDeckPanelAnalysisEvent doDeckPanelAnalysisEvent = CreateDeckPanelAnalysisEventDomainFromPayloadCache(cache);

				if (doDeckPanelAnalysisEvent == null)
					return false;

				PostRetrieve(doDeckPanelAnalysisEvent);

				doBridgeResults.AddDeckPanelResults(doDeckPanelAnalysisEvent);
			}

			return true;
		}

		/// <summary>
		/// Loads member results for one event and bridge. Retrieve sets each one's Key1, Key2 and
		/// span data afterwards; nothing here sets them.
		/// </summary>
		protected bool RetrieveMemberResults(DoBridgeResults doBridgeResults, int iEventId, int iBridgeId)
		{
			if (doBridgeResults == null || doBridgeResults.AnalysisEvent == null)
				return false;

			string strWhereClause = string.Format("event_id = {0} AND bridge_id = {1}", iEventId, iBridgeId);
			IReadOnlyList<AbwSpngMbrAltEventsPayloadCache> cacheList = m_SpngMbrAltEventsRepoCache.ReadAllWhere(strWhereClause);
			foreach (AbwSpngMbrAltEventsPayloadCache cache in cacheList)
			{
				DoMemberResultsAnalysisEvent doMemberResultsAnalysisEvent = CreateMemberResultsAnalysisEventDomainFromPayloadCache(cache);

				if (doMemberResultsAnalysisEvent == null)
					return false;

				PostRetrieve(doMemberResultsAnalysisEvent);

				doBridgeResults.AddMemberResults(doMemberResultsAnalysisEvent);
			}

			return true;
		}

		/// <summary>
		/// Saves any library vehicle, or adjacent truck-pair vehicle, of an event vehicle whose
		/// VehicleId is zero or negative, that is, one with no stored row yet. After a save the
		/// vehicle is set back on the event vehicle. A failed save stops the loop and fails the
		/// whole Save.
		/// </summary>
		private bool SaveTemporaryVehicles(IBrUnitOfWork brUnitOfWork, DoAnalysisEvent doAnalysisEvent, List<AbwLibVehiclePayloadCache> libVehiclePayloadCacheList)
		{
			foreach (DoAnalysisEventVehicle doAnalysisEventVehicle in doAnalysisEvent.AnalysisEventVehicleList)
			{
				DoLibVehicle doLibVehicle = doAnalysisEventVehicle.GetLibVehicle();

				// If we are creating the controlling vehicle, then it will have a vehicle_id == 0
				if (doLibVehicle != null)
				{
					IDoLibVehicleDataControl libVehicleDataControl = doLibVehicle;
					if (libVehicleDataControl.VehicleId <= 0)       // only a vehicle not yet saved
					{
						// Save it
						if (SaveLibVehicle(brUnitOfWork, doLibVehicle, libVehiclePayloadCacheList) == false)
						{
							return false;
						}

						// The same vehicle object is set again after saving, so the event
						// vehicle's setter runs on the vehicle once it has been through PostSave.
						doAnalysisEventVehicle.SetLibVehicle(doLibVehicle);         // set at the event vehicle
					}
				}

				// Check for truck pair vehicles..they will also need to be saved if they don't exist
				DoLibVehicle doAdjacentVehicle = doAnalysisEventVehicle.GetAdjacentVehicle();
				// An adjacent vehicle is checked separately from the main one, so an event vehicle
				// can save zero, one or two vehicles in one pass.
				if (doAdjacentVehicle != null)
				{
					IDoLibVehicleDataControl libVehicleDataControl = doAdjacentVehicle;

					// Save the adjacent vehicle
					if (libVehicleDataControl.VehicleId <= 0)
					{
						// Save it
						if (SaveLibVehicle(brUnitOfWork, doAdjacentVehicle, libVehiclePayloadCacheList) == false)
						{
							return false;
						}

						doAnalysisEventVehicle.SetAdjacentVehicle(doAdjacentVehicle);       // set at the event vehicle
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Writes the event row unless EventId is already positive; an event that already has an id
		/// counts as success with nothing written and its cache not added to the commit list.
		/// </summary>
		private bool SaveDoAnalysisEvent(IBrUnitOfWork brUnitOfWork, DoAnalysisEvent doAnalysisEvent, List<AbwEventPayloadCache> eventPayloadCacheList)
		{
			IDoAnalysisEventDataControl vehicleDataControl = doAnalysisEvent;
			// Skip it if the event is already saved.
			if(vehicleDataControl.EventId > 0)
				return true;


			bool bSuccess = false;

			AbwEventPayloadCache eventPayloadCache      = (AbwEventPayloadCache)doAnalysisEvent.GetPayloadCache();
			AbwEventPayloadRecord eventPayloadRecord    = eventPayloadCache.EventPayloadRecord;

			bool bInsert = false;
			// Status New or Dirty sends the payload to Create; any other status sends it to
			// Update. The same rule is repeated in every save helper in this class.
			if (eventPayloadRecord.Status == PayloadStatus.New ||
				eventPayloadRecord.Status == PayloadStatus.Dirty)
			{
				bInsert = true;
			}

			if (bInsert)
			{
				bSuccess = m_EventRepositoryRepoCache.Create(brUnitOfWork, eventPayloadCache);
			}
			else
			{
				bSuccess = m_EventRepositoryRepoCache.Update(brUnitOfWork, eventPayloadCache);
			}

			if (bSuccess == true)
			{
				PostSave(doAnalysisEvent, bInsert);
                // The Contains check keeps each cache in the commit list once, so CommitChanges
                // runs once per cache even if a helper is reached twice for the same object.
                if (!eventPayloadCacheList.Contains(eventPayloadCache))
                {
                    eventPayloadCacheList.Add(eventPayloadCache);
                }
			}

			return bSuccess;
		}

		/// <summary>
		/// Saves only factors whose EventLrfdFactorId is zero or negative. Each one is relinked to
		/// the event being saved before its write, so its link points at that event object.
		/// </summary>
		private bool SaveEventLrfdFactor(IBrUnitOfWork brUnitOfWork, DoAnalysisEvent doAnalysisEvent, List<AbwEventLrfdFactorPayloadCache> eventLrfdFactorPayloadCacheList)
		{
			DoBridgeResults doBridgeResults = doAnalysisEvent.BridgeResults;

			foreach (DoAnalysisEventLrfdFactor doAnalysisEventLrfdFactor in doBridgeResults.AnalysisEventLrfdFactorList)
			{
				IDoAnalysisEventLrfdFactorDataControl lrfdFactorDataControl = doAnalysisEventLrfdFactor;
				if (lrfdFactorDataControl.EventLrfdFactorId <= 0)
				{
					doAnalysisEventLrfdFactor.SetAnalysisEvent(doAnalysisEvent);
					if (!SaveDoAnalysisEventLrfdFactor(brUnitOfWork, doAnalysisEventLrfdFactor, eventLrfdFactorPayloadCacheList))
					{
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Saves dead-load cases that have no id yet and whose structure definition belongs to the
		/// bridge being saved; cases for other bridges in the same results are skipped silently.
		/// </summary>
		private bool SaveDeadLoadCase(IBrUnitOfWork brUnitOfWork, DoAnalysisEvent doAnalysisEvent, int iBridgeId, List<AbwResultsDlCasePayloadCache> deadLoadCasePayloadCacheList)
		{
			if (brUnitOfWork == null)
				return false;

			DoBridgeResults doBridgeResults = doAnalysisEvent.BridgeResults;
			IReadOnlyList<DoMemberResultsDeadLoadCase> deadLoadCaseList = doBridgeResults.MemberResultsDeadLoadCaseList;

			BRIDGEWare.GetManager<DoMemberResultsDeadLoadCaseManager>();

			foreach (DoMemberResultsDeadLoadCase doMemberResultsDeadLoadCase in deadLoadCaseList)
			{
				IDoMemberResultsDeadLoadCaseDataControl deadLoadCase = doMemberResultsDeadLoadCase;
				// The structure definition is read and set straight back on the case before its
				// data-control view is used for the bridge check.
				DoSuperStructDef structDef = doMemberResultsDeadLoadCase.GetSuperStructDef();
				doMemberResultsDeadLoadCase.SetSuperStructDef(structDef);
				IDoSuperStructDefDataControl structDefDataControl = structDef;

				if (deadLoadCase.DeadLoadCaseId <= 0 && structDefDataControl.BridgeId == iBridgeId)
				{
					doMemberResultsDeadLoadCase.SetAnalysisEvent(doAnalysisEvent);

					if (!SaveDoMemberResultsDeadLoadCase(brUnitOfWork, doMemberResultsDeadLoadCase, deadLoadCasePayloadCacheList))
					{
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Saves unsaved member results for this bridge and relinks their child records to the
		/// objects in this results graph. A result is eligible only when Key1 is a spanning member
		/// alternative or a multi-cell box definition, its spanning member alternative is not null,
		/// its id is zero or negative, and the alternative's bridge id matches. One eligible result
		/// that is not up to date aborts the whole save with an error.
		/// </summary>
		private bool SaveMemberResultsAnalysisEvent(IBrUnitOfWork brUnitOfWork, DoAnalysisEvent doAnalysisEvent, int iBridgeId, List<AbwSpngMbrAltEventsPayloadCache> spngMbrAltEventsPayloadCacheList, ref bool bDoesAnythingNeedsSaved)
		{
			DoBridgeResults doBridgeResults = doAnalysisEvent.BridgeResults;
			IReadOnlyList<DoMemberResultsAnalysisEvent> memberResultsAnalysisEventList = doBridgeResults.MemberResultsAnalysisEventList;

			bDoesAnythingNeedsSaved = false;
			foreach (DoMemberResultsAnalysisEvent doMemberResultsAnalysisEvent in memberResultsAnalysisEventList)
			{
                if ((doMemberResultsAnalysisEvent.Key1 is DoSuperStructSpanningMemberAlt) ||
                    (doMemberResultsAnalysisEvent.Key1 is DoMultiCellBoxStructDef))
				{
                    DoSuperStructSpanningMemberAlt doSpanningMemberAlt = doMemberResultsAnalysisEvent.GetSuperStructSpanningMemberAlt();
                   
                    if (doSpanningMemberAlt != null)
					{
						// The alternative is set back on the result before its bridge id is read
						// through the data-control view.
						doMemberResultsAnalysisEvent.SetSuperStructSpanningMemberAlt(doSpanningMemberAlt);
						IDoSuperStructSpanningMemberAltDataControl spanningMemberAltDataControl = doSpanningMemberAlt;
						IDoMemberResultsAnalysisEventDataControl memberResultsAnalysisEventDataControl = doMemberResultsAnalysisEvent;

						if (memberResultsAnalysisEventDataControl.SpngMbrAltEventId <= 0 && spanningMemberAltDataControl.BridgeId == iBridgeId)
						{
							bool bIsUpToDate = doMemberResultsAnalysisEvent.IsUpToDate();
							if (!bIsUpToDate)
							{
								SysError.Add(string.Format("The analysis results are not up to date and cannot be saved for Bridge ID {0}.", iBridgeId));
								return false;
							}
							// The flag is set before the relinking and the write. If the later
							// write fails, the method returns false anyway, so the flag is not
							// used.
							bDoesAnythingNeedsSaved = true;

							// Update the analysis event
							doMemberResultsAnalysisEvent.SetAnalysisEvent( doAnalysisEvent );
							// bIsUpToDate is always true at this point, since the false case
							// returned above; the indicator is stored as true.
							doMemberResultsAnalysisEvent.UpToDateInd.SetValue(bIsUpToDate);

                            #region Limit States		
							foreach (DoPointOfInterest doPointOfInterest in doMemberResultsAnalysisEvent.PointOfInterestList)
							{
								// Update LRFD LS - Requires the member, and Analysis event 

								foreach (DoMemberResultsDeadLoadActions doMemberResultsDeadLoadAction in doPointOfInterest.MemberResultsDeadLoadActionsList)
								{
									// Each dead-load action is pointed at the matching case object
									// in this results graph. SingleOrDefault returns null when
									// nothing matches, and the action keeps its case. It throws
									// InvalidOperationException when more than one case matches;
									// that exception is caught in Save.
									DoMemberResultsDeadLoadCase curMemberResultsDeadLoadCase = doMemberResultsDeadLoadAction.GetResultsDeadLoadCase();
									DoMemberResultsDeadLoadCase doMemberResultsDeadLoadCase = doBridgeResults.MemberResultsDeadLoadCaseList.Where(p => (p.MemberResultsDeadLoadCase == curMemberResultsDeadLoadCase)).SingleOrDefault();

									if (doMemberResultsDeadLoadCase != null)
										doMemberResultsDeadLoadAction.SetResultsDeadLoadCase(doMemberResultsDeadLoadCase);
								}

								// For every limit state of every event factor, each summary or
								// stress record whose current limit state is that same object has
								// it set again through its setter. A record whose limit state is
								// not in the event's factor lists is left alone.
								foreach (DoAnalysisEventLrfdFactor doLrfdFactor in doBridgeResults.AnalysisEventLrfdFactorList)
								{
									foreach (DoAnalysisEventLrfdLimitState doLimitState in doLrfdFactor.AnalysisEventLrfdLimitStateList)
									{
										// Steel LS 
										foreach (DoMemberResultsSteelLimitStateSummary doLSSummary in doPointOfInterest.MemberResultsSteelLimitStateSummaryList)
										{
											DoAnalysisEventLrfdLimitState doEventLimitState = doLSSummary.GetEventLrfdLimitState();
											if (doLimitState == doEventLimitState)
												doLSSummary.SetEventLrfdLimitState(doLimitState);
										}

										// Rcon Service Stress
										foreach (DoMemberResultsReinforcedConcreteServiceStress doRconSS in doPointOfInterest.MemberResultsReinforcedConcreteServiceStressList)
										{
											DoAnalysisEventLrfdLimitState doEventLimitState = doRconSS.GetEventLrfdLimitState();
											if (doLimitState == doEventLimitState)
												doRconSS.SetEventLrfdLimitState(doLimitState);
										}

										// Pcon Service Stress
										foreach (DoMemberResultsPrestressedConcreteStress doPconPIC in doPointOfInterest.MemberResultsPrestressedConcreteStressList)
										{
											DoAnalysisEventLrfdLimitState doEventLimitState = doPconPIC.GetEventLrfdLimitState();
											if (doLimitState == doEventLimitState)
												doPconPIC.SetEventLrfdLimitState(doLimitState);
										}

										// LRFD Critical Loads
										foreach (DoMemberResultsCriticalLoadsLrfd doCriticalLoadsLrfd in doPointOfInterest.MemberResultsCriticalLoadsLrfdList)
										{
											DoAnalysisEventLrfdLimitState doEventLimitState = doCriticalLoadsLrfd.GetEventLrfdLimitState();
											if (doLimitState == doEventLimitState)
												doCriticalLoadsLrfd.SetEventLrfdLimitState(doLimitState);
										}

										// ConcreteLimitStateSummary
										foreach (DoMemberResultsConcreteLimitStateSummary doLSSummary in doPointOfInterest.MemberResultsConcreteLimitStateSummaryList)
										{
											DoAnalysisEventLrfdLimitState doEventLimitState = doLSSummary.GetEventLrfdLimitState();
											if (doLimitState == doEventLimitState)
												doLSSummary.SetEventLrfdLimitState(doLimitState);
										}
									}
								}
							}
							#endregion

                            #region Control Vehicle Loads

                            #region Results member level

							// Ratings
							foreach (DoMemberRatingResults doMemberRatingResults in doMemberResultsAnalysisEvent.PointOfInterestList
																						                      .SelectMany(p => p.MemberRatingResultsList))
							{
								DoLibVehicle doLibVehicle = doMemberRatingResults.GetLibVehicle();

								foreach (DoAnalysisEventVehicle doEventVehicle in doAnalysisEvent.AnalysisEventVehicleList)
								{
									DoLibVehicle doCurLibVehicle = doEventVehicle.GetLibVehicle();
									if (doCurLibVehicle != null && string.Equals(doCurLibVehicle.Name.GetValue(), doLibVehicle.Name.GetValue(), StringComparison.InvariantCultureIgnoreCase))
									{
										doMemberRatingResults.SetLibVehicle(doCurLibVehicle);
										break;
									}
								}
							}

							// LR
							foreach (DoMemberResultsLiveLoadActions doMemberResultsLiveLoadActions in doMemberResultsAnalysisEvent.PointOfInterestList
																																  .SelectMany(p => p.MemberResultsLiveLoadActionsList))
							{
								DoLibVehicle doLibVehicle = doMemberResultsLiveLoadActions.GetLibVehicle();

								foreach (DoAnalysisEventVehicle doEventVehicle in doAnalysisEvent.AnalysisEventVehicleList)
								{
									DoLibVehicle doCurLibVehicle = doEventVehicle.GetLibVehicle();
									if (doCurLibVehicle != null && string.Equals(doCurLibVehicle.Name.GetValue(), doLibVehicle.Name.GetValue(), StringComparison.InvariantCultureIgnoreCase))
									{
										doMemberResultsLiveLoadActions.SetLibVehicle(doCurLibVehicle);
										break;
									}
								}
							}

							// Concurrent
							foreach (DoMemberResultsConcurrentLiveLoadActions doMemberResultsConcurrentLiveLoadActions in doMemberResultsAnalysisEvent.PointOfInterestList
																																					  .SelectMany(p => p.MemberResultsConcurrentLiveLoadActionsList))
							{
								DoLibVehicle doLibVehicle = doMemberResultsConcurrentLiveLoadActions.GetLibVehicle();

								foreach (DoAnalysisEventVehicle doEventVehicle in doAnalysisEvent.AnalysisEventVehicleList)
								{
									DoLibVehicle doCurLibVehicle = doEventVehicle.GetLibVehicle();
									if (doCurLibVehicle != null && string.Equals(doCurLibVehicle.Name.GetValue(), doLibVehicle.Name.GetValue(), StringComparison.InvariantCultureIgnoreCase))
									{
										doMemberResultsConcurrentLiveLoadActions.SetLibVehicle(doCurLibVehicle);
										break;
									}
								}
							}
							#endregion
							#region Rating Summary

							// Control vehicle vehicle.
							foreach (DoMemberRatingSummary doMemberRatingSummary in doMemberResultsAnalysisEvent.MemberRatingSummaryList)
							{
								DoLibVehicle doLibVehicle = doMemberRatingSummary.GetLibVehicle();

								foreach (DoAnalysisEventVehicle doEventVehicle in doAnalysisEvent.AnalysisEventVehicleList)
								{
									DoLibVehicle doCurLibVehicle = doEventVehicle.GetLibVehicle();
									if (doCurLibVehicle != null && string.Equals(doCurLibVehicle.Name.GetValue(), doLibVehicle.Name.GetValue(), StringComparison.InvariantCultureIgnoreCase))
									{
										doMemberRatingSummary.SetLibVehicle(doCurLibVehicle);
										break;
									}
								}
							}
							#endregion

							#endregion

							// The member result is written only after all of its children have
							// been relinked above, so the write sees the final links.
							if (SaveDoMemberResultsAnalysisEvent(brUnitOfWork, doMemberResultsAnalysisEvent, spngMbrAltEventsPayloadCacheList) == false)
							{
								return false;
							}
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// The deck panel version of SaveMemberResultsAnalysisEvent. A result qualifies when it has
		/// a deck panel, its id is zero or negative, and the panel belongs to this bridge. A
		/// qualifying result that is not up to date aborts the save. Only the rating summaries'
		/// vehicles are relinked before the write.
		/// </summary>
		private bool SaveDeckPanelAnalysisEvent(IBrUnitOfWork brUnitOfWork, DoAnalysisEvent doAnalysisEvent, int iBridgeId, List<AbwDeckPanelAnalysisEventsPayloadCache> deckPanelAnalysisEventsPayloadCacheList, ref bool bDoesAnythingNeedsSaved)
		{
			DoBridgeResults doBridgeResults                         = doAnalysisEvent.BridgeResults;
			IReadOnlyList<DoDeckPanelAnalysisEvent> deckPanelAnalysisEventList   = doBridgeResults.DeckPanelAnalysisEventList;

			bDoesAnythingNeedsSaved = false;
			foreach (DoDeckPanelAnalysisEvent doDeckPanelAnalysisEvent in deckPanelAnalysisEventList)
			{
				DoDeckPanel doDeckPanel = doDeckPanelAnalysisEvent.GetDeckPanel();

				if(doDeckPanel != null)
                {
					doDeckPanelAnalysisEvent.SetDeckPanel(doDeckPanel);
					IDoDeckPanelDataControl deckPanelDataControl = doDeckPanel;
					IDoDeckPanelAnalysisEventDataControl deckPanelAnalysisEventDataControl = doDeckPanelAnalysisEvent;

                    if (deckPanelAnalysisEventDataControl.DeckPanelAnalysisEventId <= 0 && deckPanelDataControl.BridgeId == iBridgeId)
                    {
                        bool bIsUpToDate = doDeckPanelAnalysisEvent.IsUpToDate();
                        if (!bIsUpToDate)
                        {
                            SysError.Add(string.Format("The analysis results are not up to date and cannot be saved for Bridge ID {0}.", iBridgeId));
                            return false;
                        }
                        bDoesAnythingNeedsSaved = true;

                        // Update the analysis event
                        doDeckPanelAnalysisEvent.SetAnalysisEvent(doAnalysisEvent);
                        doDeckPanelAnalysisEvent.UpToDateInd.SetValue(bIsUpToDate);

                        #region Control Vehicle Loads

                        // Each deck rating summary is pointed at the first event vehicle whose
                        // library vehicle name matches, ignoring case; a summary with no match
                        // keeps its vehicle.
                        foreach (DoDeckPanelRatingSummary doDeckPanelRatingSummary in doDeckPanelAnalysisEvent.DeckPanelRatingSummaryList)
                        {
                            DoLibVehicle doLibVehicle = doDeckPanelRatingSummary.GetLibVehicle();

                            foreach (DoAnalysisEventVehicle doEventVehicle in doAnalysisEvent.AnalysisEventVehicleList)
                            {
                                DoLibVehicle doCurLibVehicle = doEventVehicle.GetLibVehicle();
                                if (doCurLibVehicle != null && string.Equals(doCurLibVehicle.Name.GetValue(), doLibVehicle.Name.GetValue(), StringComparison.InvariantCultureIgnoreCase))
                                {
                                    doDeckPanelRatingSummary.SetLibVehicle(doCurLibVehicle);
                                    break;
                                }
                            }
                        }
                        #endregion

                        if (SaveDeckPanelAnalysisEvents(brUnitOfWork, doDeckPanelAnalysisEvent, deckPanelAnalysisEventsPayloadCacheList) == false)
                        {
                            return false;
                        }
                    }
                }
			}

			return true;
		}

		/// <summary>
		/// Writes one library vehicle. A Create needs PermitData create privilege and an Update
		/// needs PermitData write privilege; this check is separate from the design-review and
		/// rating check in Save. A refusal returns false, and that makes Save return false.
		/// </summary>
		private bool SaveLibVehicle(IBrUnitOfWork brUnitOfWork, DoLibVehicle doLibVehicle, List<AbwLibVehiclePayloadCache> libVehiclePayloadCacheList)
		{
			bool bSuccess = false;

			AbwLibVehiclePayloadCache eventVehiclePayloadCache = (AbwLibVehiclePayloadCache)doLibVehicle.GetPayloadCache();
			AbwLibVehiclePayloadRecord eventVehiclePayloadRecord = eventVehiclePayloadCache.LibVehiclePayloadRecord;

			bool bInsert = false;
			if (eventVehiclePayloadRecord.Status == PayloadStatus.New ||
				eventVehiclePayloadRecord.Status == PayloadStatus.Dirty)
			{
				bInsert = true;
			}

			if (bInsert)
			{
				if (!SysSecurity.CanCreate((int)ePrivType.PermitData))
				{
					SysError.Add("User does not have " + SysSecurity.GetPrivilegeName((int)ePrivType.PermitData) + " create privilege for DoBridgeResults");
					return false;
				}

				bSuccess = m_LibVehicleRepoCache.Create(brUnitOfWork, eventVehiclePayloadCache);
			}
			else
			{
				if (!SysSecurity.CanWrite((int)ePrivType.PermitData))
				{
					SysError.Add("User does not have " + SysSecurity.GetPrivilegeName((int)ePrivType.PermitData) + " write privilege for DoBridgeResults");
					return false;
				}

				bSuccess = m_LibVehicleRepoCache.Update(brUnitOfWork, eventVehiclePayloadCache);
			}

			if (bSuccess == true)
			{
				PostSave(doLibVehicle, bInsert);
                if (!libVehiclePayloadCacheList.Contains(eventVehiclePayloadCache))
                {
                    libVehiclePayloadCacheList.Add(eventVehiclePayloadCache);
                }
			}

			return bSuccess;
		}

		/// <summary>
		/// Writes one member result row by the shared New-or-Dirty rule. On success it runs
		/// PostSave and queues the cache for commit. This method is public, so a caller outside
		/// Save must supply its own unit of work and commit the caches itself.
		/// </summary>
		public bool SaveDoMemberResultsAnalysisEvent(IBrUnitOfWork brUnitOfWork, DoMemberResultsAnalysisEvent doMemberResultsAnalysisEvent, List<AbwSpngMbrAltEventsPayloadCache> spngMbrAltEventsPayloadCacheList)
		{
			bool bSuccess = false;

			AbwSpngMbrAltEventsPayloadCache memberResultsAnalysisPayloadCache = (AbwSpngMbrAltEventsPayloadCache)doMemberResultsAnalysisEvent.GetPayloadCache();
			AbwSpngMbrAltEventsPayloadRecord memberResultsAnalysisPayloadRecord = memberResultsAnalysisPayloadCache.SpngMbrAltEventsPayloadRecord;

			bool bInsert = false;
			if (memberResultsAnalysisPayloadRecord.Status == PayloadStatus.New ||
				memberResultsAnalysisPayloadRecord.Status == PayloadStatus.Dirty)
			{
				bInsert = true;
			}

			if (bInsert)
			{
				bSuccess = m_SpngMbrAltEventsRepoCache.Create(brUnitOfWork, memberResultsAnalysisPayloadCache);
			}
			else
			{
				bSuccess = m_SpngMbrAltEventsRepoCache.Update(brUnitOfWork, memberResultsAnalysisPayloadCache);
			}

			if (bSuccess == true)
			{
				PostSave(doMemberResultsAnalysisEvent, bInsert);
                if (!spngMbrAltEventsPayloadCacheList.Contains(memberResultsAnalysisPayloadCache))
                {
                    spngMbrAltEventsPayloadCacheList.Add(memberResultsAnalysisPayloadCache);
                }
			}
			return bSuccess;
		}

		/// <summary>
		/// Writes one LRFD factor row by the same Create-or-Update rule and queues its cache for
		/// commit after success.
		/// </summary>
		protected bool SaveDoAnalysisEventLrfdFactor(IBrUnitOfWork brUnitOfWork, DoAnalysisEventLrfdFactor doAnalysisEventLrfdFactor, List<AbwEventLrfdFactorPayloadCache> eventLrfdFactorPayloadCacheList)
		{
			bool bSuccess = false;

			AbwEventLrfdFactorPayloadCache eventLrfdFactorPayloadCache = (AbwEventLrfdFactorPayloadCache)doAnalysisEventLrfdFactor.GetPayloadCache();
			AbwEventLrfdFactorPayloadRecord eventLrfdFactorPayloadRecord = eventLrfdFactorPayloadCache.EventLrfdFactorPayloadRecord;

			bool bInsert = false;
			if (eventLrfdFactorPayloadRecord.Status == PayloadStatus.New ||
				eventLrfdFactorPayloadRecord.Status == PayloadStatus.Dirty)
			{
				bInsert = true;
			}

			if (bInsert)
			{
				bSuccess = m_EventLrfdFactorRepoCache.Create(brUnitOfWork, eventLrfdFactorPayloadCache);
			}
			else
			{
				bSuccess = m_EventLrfdFactorRepoCache.Update(brUnitOfWork, eventLrfdFactorPayloadCache);
			}

			if (bSuccess == true)
			{
				PostSave(doAnalysisEventLrfdFactor, bInsert);
                if (!eventLrfdFactorPayloadCacheList.Contains(eventLrfdFactorPayloadCache))
                {
                    eventLrfdFactorPayloadCacheList.Add(eventLrfdFactorPayloadCache);
                }
			}

			return bSuccess;
		}

		/// <summary>
		/// Writes one dead-load case row by the same rule and queues its cache for commit after
		/// success.
		/// </summary>
		protected bool SaveDoMemberResultsDeadLoadCase(IBrUnitOfWork brUnitOfWork, DoMemberResultsDeadLoadCase doMemberResultsDeadLoadCase, List<AbwResultsDlCasePayloadCache> deadLoadCasePayloadCacheList)
		{
			bool bSuccess = false;

			AbwResultsDlCasePayloadCache resultsDlCasePayloadCache = (AbwResultsDlCasePayloadCache)doMemberResultsDeadLoadCase.GetPayloadCache();
			AbwResultsDlCasePayloadRecord resultsDlCaseResultsPayloadRecord = resultsDlCasePayloadCache.ResultsDlCasePayloadRecord;

			bool bInsert = false;
			if (resultsDlCaseResultsPayloadRecord.Status == PayloadStatus.New ||
				resultsDlCaseResultsPayloadRecord.Status == PayloadStatus.Dirty)
			{
				bInsert = true;
			}

			if (bInsert)
			{
				bSuccess = m_ResultsDlCaseRepoCache.Create(brUnitOfWork, resultsDlCasePayloadCache);
			}
			else
			{
				bSuccess = m_ResultsDlCaseRepoCache.Update(brUnitOfWork, resultsDlCasePayloadCache);
			}

			if (bSuccess == true)
			{
				PostSave(doMemberResultsDeadLoadCase, bInsert);
                if (!deadLoadCasePayloadCacheList.Contains(resultsDlCasePayloadCache))
                {
                    deadLoadCasePayloadCacheList.Add(resultsDlCasePayloadCache);
                }
			}
			return bSuccess;
		}

		/// <summary>
		/// Deletes one event's result rows for one bridge. The event row itself is also deleted
		/// unless any of the four child repositories reports results from other bridges for this
		/// event id. The check runs before the child deletes, so rows for this bridge still count
		/// at that point.
		/// </summary>
		protected bool DeleteBridgeResults(IBrUnitOfWork brUnitOfWork, int iAnalysisEventId, int iBridgeId)
		{
			bool bDeleteAnalysisEvent = true;

			// Check to see if we can delete the main ANALYSIS_EVENT record. This would only affect Inventory Ratings created in Load Rating. 
			// Check if there are other Bridges referencing this event.
			if (m_EventLrfdFactorRepoCache.HasMultipleBridgeResults(brUnitOfWork, iAnalysisEventId))
			{
				bDeleteAnalysisEvent = false;
			}

			if (m_ResultsDlCaseRepoCache.HasMultipleBridgeResults(brUnitOfWork, iAnalysisEventId))
			{
				bDeleteAnalysisEvent = false;
			}

			if (m_SpngMbrAltEventsRepoCache.HasMultipleBridgeResults(brUnitOfWork, iAnalysisEventId))
			{
				bDeleteAnalysisEvent = false;
			}

			if (m_DeckPanelAnalysisEventsRepoCache.HasMultipleBridgeResults(brUnitOfWork, iAnalysisEventId))
			{
				bDeleteAnalysisEvent = false;
			}

			// The delete statement help with Inventory Ratings
			string whereClause = string.Format("{0} = {1} and {2} = {3}", GetDelimitedName("event_id"), iAnalysisEventId,
																		  GetDelimitedName("bridge_id"), iBridgeId);

			// Child rows are removed first, in the order deck panels, member results, dead-load
			// cases, LRFD factors. The event row goes last, after no child row for this bridge
			// still refers to it. The first failure returns false, and the caller then skips
			// SaveChanges.
			if (!m_DeckPanelAnalysisEventsRepoCache.DeleteAllWhere(brUnitOfWork, whereClause))
			{
				return false;
			}

			if (!m_SpngMbrAltEventsRepoCache.DeleteAllWhere(brUnitOfWork, whereClause))
			{
				return false;
			}

			if (!m_ResultsDlCaseRepoCache.DeleteAllWhere(brUnitOfWork, whereClause))
			{
				return false;
			}

			if (!m_EventLrfdFactorRepoCache.DeleteAllWhere(brUnitOfWork, whereClause))
			{
				return false;
			}

			// Delete the Analysis Event
			if (bDeleteAnalysisEvent && !m_EventRepositoryRepoCache.Delete(brUnitOfWork, iAnalysisEventId))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Only the spanning member alternative event repository is asked to mark results out of
		/// date; deck panel results are not touched by this call.
		/// </summary>
		protected bool SetResultsOutOfDate( IBrUnitOfWork brUnitOfWork, int iBridgeId )
		{
			if(!m_SpngMbrAltEventsRepoCache.SetResultsOutOfDate(brUnitOfWork,iBridgeId))
				return false;

			return true;
		}

		/// <summary>
		/// Writes one deck panel result row by the shared New-or-Dirty rule. It runs PostSave and
		/// queues the cache for commit only when the repository call succeeds.
		/// </summary>
		private bool SaveDeckPanelAnalysisEvents(IBrUnitOfWork brUnitOfWork, DoDeckPanelAnalysisEvent doDeckPanelAnalysisEvent, List<AbwDeckPanelAnalysisEventsPayloadCache> deckPanelAnalysisEventsPayloadCacheList)
		{
			bool bSuccess = false;

			AbwDeckPanelAnalysisEventsPayloadCache deckPanelAnalysisEventsPayloadCache = (AbwDeckPanelAnalysisEventsPayloadCache)doDeckPanelAnalysisEvent.GetPayloadCache();
			AbwDeckPanelAnalysisEventsPayloadRecord deckPanelAnalysisEventsPayloadRecord = deckPanelAnalysisEventsPayloadCache.DeckPanelAnalysisEventsPayloadRecord;

			bool bInsert = false;
			if (deckPanelAnalysisEventsPayloadRecord.Status == PayloadStatus.New ||
				deckPanelAnalysisEventsPayloadRecord.Status == PayloadStatus.Dirty)
			{
				bInsert = true;
			}

			if (bInsert)
			{
				bSuccess = m_DeckPanelAnalysisEventsRepoCache.Create(brUnitOfWork,deckPanelAnalysisEventsPayloadCache);
			}
			else
			{
				bSuccess = m_DeckPanelAnalysisEventsRepoCache.Update(brUnitOfWork,deckPanelAnalysisEventsPayloadCache);
			}

			if (bSuccess == true)
			{
				PostSave(doDeckPanelAnalysisEvent, bInsert);
                if (!deckPanelAnalysisEventsPayloadCacheList.Contains(deckPanelAnalysisEventsPayloadCache))
                {
                    deckPanelAnalysisEventsPayloadCacheList.Add(deckPanelAnalysisEventsPayloadCache);
                }
			}
			return bSuccess;
		}
	}
}
