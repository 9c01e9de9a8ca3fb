/*
 * Builds and removes the result objects that belong to an analysis event's DoBridgeResults;
 * loading, saving and deleting are left to derived managers through the abstract members. Each Add
 * method runs a new child object through the same steps: a fresh payload cache, creation against
 * that cache's current record, an external reference service, a domain-payload map for internal
 * relationships, defaults in the system unit, a late post-create step, and then attachment to the
 * results and their analysis event. The protected FromPayloadCache methods repeat the creation,
 * reference-service and relationship steps for rows already in a cache, without defaults or
 * attachment. The two Clear methods check delete rights by analysis event type before removing
 * results, either for one bridge (including secondary events) or all at once.
 */
namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{

  #region using statements

  using System;
  using System.Collections.Generic;
  using System.IO;

  using BELNETEC.BrDR.Domain.Bridge;
  using BELNETEC.BrDR.Domain.BridgeResults;
  using BELNETEC.BrDR.Domain.Enums;
  using BELNETEC.BrDR.Domain.Event;
  using BELNETEC.BrDR.Domain.Load;
  using BELNETEC.BrDR.Domain.Sys;
  using BELNETEC.BrDR.Payload;
  using BELNETEC.BrDR.Payload.BridgeResults;
  using BELNETEC.BrDR.Payload.Cache;
  using BELNETEC.BrDR.Payload.Event;
  using BELNETEC.BrDR.Repository;
  using BELNETEC.BrDR.Sys;
  using BELNETEC.BrDR.Sys.Error;
  using BELNETEC.BrDR.Sys.Logging;
  using BELNETEC.BrDR.Sys.Security;
  #endregion using statements

  /// <summary>
  /// DoBridgeResultsManager class.
  /// </summary>
  public abstract class DoBridgeResultsManager : DoManagerBase
  {

    #region BaseManager methods
 
    /// <summary>
    /// Retrieve DoBridgeResults domain object.
    /// </summary>
    /// <param name="iAnalysisEventId">Analysis Event Id.</param>
    /// <param name="iBridgeId">Bridge Id.</param>
    /// <returns>>DoBridgeResults domain object.</returns>
    public abstract DoBridgeResults Retrieve(int iAnalysisEventId, int iBridgeId);

    /// <summary>
    /// Save DoBridgeResults domain object.
    /// </summary>
    /// <param name="doAnalysisEvent">DoAnalysisEvent domain object containing the DoBridgeResults the domain object.</param>
    /// <param name="iBridgeId">>Bridge Id</param>
    /// <returns>>() for success else ().</returns>
    public abstract bool Save(DoAnalysisEvent doAnalysisEvent, int iBridgeId);

    /// <summary>
    /// Delete DoBridgeResults domain object.
    /// </summary>
    /// <param name="iAnalysisEventId">Analysis Event Id.</param>
    /// <param name="iBridgeId">Bridge Id.</param>
    /// <returns>() for success else ().</returns>
    public abstract bool Delete(int iAnalysisEventId, int iBridgeId);

    /// <summary>
    /// Retrieve the list of DoMemberResults objects in the database to the where clause listed in the parameters or
    /// an empty list if there were no members to be retrieved.
    /// </summary>
    /// <param name="iBridgeId">Bridge id.</param>
    /// <param name="iStructDefId">Structure def id.</param>
    /// <param name="iSuperStructMemberId">Super structure member id.</param>
    /// <param name="iSpngMbrAltId">Spanning member alt id.</param>
    /// <returns>Returns a list of DoMemberResultsAnalysisEvent from the database; or empty if no members.</returns>
    public abstract IReadOnlyList<DoMemberResultsAnalysisEvent> RetrieveMemberResultsWhere(int iBridgeId,
                                                                                           int iStructDefId,
                                                                                           int iSuperStructMemberId,
                                                                                           int iSpngMbrAltId);


    /// <summary>
    /// Retrieve the list of DoDeckPanelResults objects in the database to the where clause listed in the parameters or
    /// an empty list if there were no deck panels to be retrieved.
    /// </summary>
    /// <param name="iBridgeId">Bridge id.</param>
    /// <param name="iStructDefId">Structure def id.</param>
    /// <param name="iDeckPanelId">Deck panel id.</param>
    /// <returns>>Returns a list of DoDeckPanelAnalysisEvent from the database; or empty if no deck panels.</returns>
    public abstract IReadOnlyList<DoDeckPanelAnalysisEvent> RetrieveDeckResultsWhere(int iBridgeId,
                                                                                     int iStructDefId,
                                                                                     int iDeckPanelId);


    /// <summary>
    /// Set the results out of date.
    /// </summary>
    /// <param name="iBridgeId">Bridge id.</param>
    /// <returns>() for success; else false.</returns>
    public abstract bool SetResultsOutOfDate(int iBridgeId);


    #endregion BaseManager methods

    #region Create methods (not BaseManager methods)

    /// <summary>
    /// Create an empty DoBridgeResults domain object.  Allows for localized creation of the domain object.
    /// </summary>
    /// <returns>Empty DoBridgeResults domain object.</returns>
    public DoBridgeResults Create()
    {
      // The event manager is looked up through BRIDGEWare so that the new analysis event is built
      // by that manager's own Create rather than by a direct constructor call.
      DoEventManager doEventManager = (DoEventManager)BRIDGEWare.GetManager<DoEventManager>();

      // Only the results-to-event link is set here; the overload below also sets the event's
      // BridgeResults back to the new object.
      DoBridgeResults doBridgeResults = new DoBridgeResults()
                                        {
                                          AnalysisEvent = doEventManager.Create<DoAnalysisEvent>(),
                                        };
      return doBridgeResults;
    }

    /// <summary>
    /// Create an empty DoBridgeResults domain object.  Allows for localized creation of the domain object.
    /// </summary>
    /// <param name="doAnalysisEvent">Analysus event to create the bridge results for.</param>
    /// <returns>Empty DoBridgeResults domain object.</returns>
    public DoBridgeResults Create(DoAnalysisEvent doAnalysisEvent)
    {
      DoBridgeResults doBridgeResults = new DoBridgeResults();

      // Both directions of the link are set, so the event and its results point at each other; any
      // results object the event held before is replaced. A null event throws
      // NullReferenceException at this line.
      doAnalysisEvent.BridgeResults = doBridgeResults;
      doBridgeResults.AnalysisEvent = doAnalysisEvent;

      return doBridgeResults;
    }

    /// <summary>
    /// Add the member results domain object.
    /// </summary>
    /// <param name="doBridgeResults">Member domain object to add member results from.</param>
    /// <returns>Member results</returns>
    public DoMemberResultsAnalysisEvent AddMemberResults(DoBridgeResults doBridgeResults)
    {
      // Each added member result gets its own new payload cache; if PostCreatePayloadCache fails,
      // null is returned and nothing is logged here.
      AbwSpngMbrAltEventsPayloadCache payloadCache = new AbwSpngMbrAltEventsPayloadCache();
      if (!PostCreatePayloadCache(payloadCache))
      {
        return null;
      }

      DoMemberResultsAnalysisEvent doMemberResultsAnalysisEvent = new DoMemberResultsAnalysisEvent();

      // The lifecycle calls below are made through the IDoDataControlObject interface rather than
      // on the concrete class.
      IDoDataControlObject iDoDataControlObject = doMemberResultsAnalysisEvent;

      // CreateNew binds the domain object to the cache's current record; on failure an error is
      // logged and null is returned before the results are touched.
      if (!iDoDataControlObject.CreateNew(payloadCache, payloadCache.SpngMbrAltEventsPayloadRecord.Current))
      {
        SysError.Add("Failed to create new DoMemberResultsAnalysisEvent class in DoBridgeResultsManager!",
                     "AddMemberResults");
        return null;
      }

      // The external reference service is set before the payload map is built, and the map is
      // filled before CreateInternalRelationships reads it, so these steps keep this order.
      DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
      iDoDataControlObject.SetExternalReferenceService(doExternalReferenceService);

      DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
      iDoDataControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);
      iDoDataControlObject.CreateInternalRelationships(doDomainPayloadMap);

      // Defaults are applied in the system's default unit after relationships exist and before the
      // late post-create step.
      doMemberResultsAnalysisEvent.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

      // If this step fails, the object is already created but is never added to doBridgeResults,
      // so the results collection stays unchanged.
      if (!iDoDataControlObject.PostCreateNewLate())
      {
        SysError.Add("Failed to post create new late DoMemberResultsAnalysisEvent class in DoBridgeResultsManager",
                     "AddMemberResults");
        return null;
      }

      // Attachment happens only after every creation step has succeeded; the member result is
      // added to the results list and linked to the same analysis event as its parent.
      doBridgeResults.AddMemberResults(doMemberResultsAnalysisEvent);
      doMemberResultsAnalysisEvent.SetAnalysisEvent(doBridgeResults.AnalysisEvent);

      // Set after SetDefaults, so this use type is the final value whatever the defaults assigned.
      doMemberResultsAnalysisEvent.ResultsUseType.SetValue((int)ResultsUseTypeEnum.ltRatingsAndSpecialAnalysisVehicles);

      return doMemberResultsAnalysisEvent;
    }

    /// <summary>
    /// Add the deck panel results domain object.
    /// </summary>
    /// <param name="doBridgeResults">Deck panel domain object to add deck panel results from.</param>
    /// <returns>Deck panel results.</returns>
    public DoDeckPanelAnalysisEvent AddDeckPanelResults(DoBridgeResults doBridgeResults)
    {
      // Same sequence as AddMemberResults, using the deck panel analysis events cache and record.
      AbwDeckPanelAnalysisEventsPayloadCache payloadCache = new AbwDeckPanelAnalysisEventsPayloadCache();
      if (!PostCreatePayloadCache(payloadCache))
      {
        return null;
      }

      DoDeckPanelAnalysisEvent doDeckPanelAnalysisEvent = new DoDeckPanelAnalysisEvent();

      IDoDataControlObject iDoDataControlObject = doDeckPanelAnalysisEvent;

      // On failure an error is logged and null returned; the deck panel result is not attached.
      if (!iDoDataControlObject.CreateNew(payloadCache, payloadCache.DeckPanelAnalysisEventsPayloadRecord.Current))
      {
        SysError.Add("Failed to create new DoDeckPanelAnalysisEvent class in DoBridgeResultsManager!",
                     "AddDeckPanelResults");
        return null;
      }

      DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
      iDoDataControlObject.SetExternalReferenceService(doExternalReferenceService);

      DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
      iDoDataControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);
      iDoDataControlObject.CreateInternalRelationships(doDomainPayloadMap);

      doDeckPanelAnalysisEvent.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

      // A failure here also leaves doBridgeResults without the new deck panel result.
      if (!iDoDataControlObject.PostCreateNewLate())
      {
        SysError.Add("Failed to post create new late DoDeckPanelAnalysisEvent class in DoBridgeResultsManager",
                     "AddDeckPanelResults");
        return null;
      }

      // Added to the results and linked to their analysis event only once all creation steps have
      // passed.
      doBridgeResults.AddDeckPanelResults(doDeckPanelAnalysisEvent);
      doDeckPanelAnalysisEvent.SetAnalysisEvent(doBridgeResults.AnalysisEvent);

      // Assigned last, after defaults, so the deck panel result always leaves here with this use
      // type.
      doDeckPanelAnalysisEvent.ResultsUseType.SetValue((int)ResultsUseTypeEnum.ltRatingsAndSpecialAnalysisVehicles);

      return doDeckPanelAnalysisEvent;
    }

    /// <summary>
    /// Add a dead load case results.
    /// </summary>
    /// <param name="doBridgeResults">Bridge Results object</param>
    /// <param name="sName">Name-Dead load case name</param>
    /// <param name="sDescription">Description-Dead load case description</param>
    /// <param name="iDeadLoadTypeId">Dead load typie id</param>
    /// <param name="iDeadLoadFactorType">Dead load factor type</param>
    /// <returns>Created Dead load case</returns>
    public DoMemberResultsDeadLoadCase AddDeadLoadCase(DoBridgeResults doBridgeResults, string sName, string sDescription, int iDeadLoadTypeId, int iDeadLoadFactorType, DoSysSuperStructStage doSysSuperStructStage, DoSuperStructDef doSuperStructDef )
    {
      // Find-or-create: an existing dead load case is reused when all six values match, otherwise
      // a new one is built and filled in.
      IDoSysSuperStructStageDataControl iDoSysSuperStructStageDataControl = doSysSuperStructStage;
      foreach (DoMemberResultsDeadLoadCase doMemberResultsDeadLoadCase in doBridgeResults.MemberResultsDeadLoadCaseList)
      {
        // Name and description are compared with string Equals, which is case-sensitive, and the
        // two ids with ==. For example, an existing case with the same name, description, type and
        // factor type but stage 5 does not match a request for stage 6, so a new case is made.
        if (sName.Equals(doMemberResultsDeadLoadCase.Name.GetValue()) &&
            sDescription.Equals(doMemberResultsDeadLoadCase.Description.GetValue()) &&
            iDeadLoadTypeId == doMemberResultsDeadLoadCase.DeadLoadType.GetValue() &&
            iDeadLoadFactorType == doMemberResultsDeadLoadCase.DeadLoadFactorType.GetValue())
        {
          // The stage is read back through the same data-control interface so that the two stages
          // can be compared by StageId rather than by object.
          IDoSysSuperStructStageDataControl iDoSysSuperStructStageDataControlTemp = doMemberResultsDeadLoadCase.GetStage();
          // The superstructure definition is compared with ==, not by id.
          if (iDoSysSuperStructStageDataControl.StageId == iDoSysSuperStructStageDataControlTemp.StageId &&
              doMemberResultsDeadLoadCase.GetSuperStructDef() == doSuperStructDef)
          {
            return doMemberResultsDeadLoadCase;
          }
        }
      }

      // The private overload creates the case and attaches it to doBridgeResults; the public
      // values are written only after that, so the case is already in the list while being filled.
      DoMemberResultsDeadLoadCase doMemberResultsDeadLoadCaseNew = AddDeadLoadCase(doBridgeResults);
      doMemberResultsDeadLoadCaseNew.Name.SetValue(sName);
      doMemberResultsDeadLoadCaseNew.Description.SetValue(sDescription);
      doMemberResultsDeadLoadCaseNew.DeadLoadType.SetValue(iDeadLoadTypeId);
      doMemberResultsDeadLoadCaseNew.DeadLoadFactorType.SetValue(iDeadLoadFactorType);
      // Stage and superstructure definition are set last; these are the two values the match loop
      // above checks after the four scalar fields.
      doMemberResultsDeadLoadCaseNew.SetStage(doSysSuperStructStage);
      doMemberResultsDeadLoadCaseNew.SetSuperStructDef(doSuperStructDef);
      return doMemberResultsDeadLoadCaseNew;
    }

    /// <summary>
    /// Add a dead load case results.
    /// </summary>
    /// <param name="doBridgeResults">Bridge Results object</param>
    /// <returns>Created Dead load case</returns>
    private DoMemberResultsDeadLoadCase AddDeadLoadCase(DoBridgeResults doBridgeResults)
    {
      // Builds an empty dead load case through the same creation steps as AddMemberResults, but
      // sets no use type.
      AbwResultsDlCasePayloadCache payloadCache = new AbwResultsDlCasePayloadCache();
      if (!PostCreatePayloadCache(payloadCache))
      {
        return null;
      }

      DoMemberResultsDeadLoadCase doMemberResultsDeadLoadCase = new DoMemberResultsDeadLoadCase();

      IDoDataControlObject iDoDataControlObject = doMemberResultsDeadLoadCase;

      // On failure an error is logged and null is returned without attaching anything.
      if (!iDoDataControlObject.CreateNew(payloadCache, payloadCache.ResultsDlCasePayloadRecord.Current))
      {
        SysError.Add("Failed to create new DoMemberResultsDeadLoadCase class in DoBridgeResultsManager!",
                     "AddDeadLoadCase");
        return null;
      }

      DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
      iDoDataControlObject.SetExternalReferenceService(doExternalReferenceService);

      DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
      iDoDataControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);
      iDoDataControlObject.CreateInternalRelationships(doDomainPayloadMap);

      doMemberResultsDeadLoadCase.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

      // A failure here returns null and leaves doBridgeResults without the new case.
      if (!iDoDataControlObject.PostCreateNewLate())
      {
        SysError.Add("Failed to post create new late DoMemberResultsDeadLoadCase class in DoBridgeResultsManager",
                     "AddDeadLoadCase");
        return null;
      }

      // Added to the results and linked to their analysis event only after every step has
      // succeeded.
      doBridgeResults.AddDeadLoadCase(doMemberResultsDeadLoadCase);
      doMemberResultsDeadLoadCase.SetAnalysisEvent(doBridgeResults.AnalysisEvent);

      return doMemberResultsDeadLoadCase;
    }

        /// <summary>
    /// Add an event lrfd factor results.
    /// </summary>
    /// <param name="doBridgeResults">Bridge Results object</param>
    /// <returns>Created event lrfd factor</returns>
    public DoAnalysisEventLrfdFactor AddEventLrfdFactor(DoBridgeResults doBridgeResults)
    {
      // Unlike the other Add methods, this one skips PostCreatePayloadCache, CreateNew, the
      // external reference service, the payload map and SetDefaults.
      AbwEventLrfdFactorPayloadCache payloadCache = new AbwEventLrfdFactorPayloadCache();

      DoAnalysisEventLrfdFactor doAnalysisEventLrfdFactor = new DoAnalysisEventLrfdFactor();

      IDoDataControlObject iDoDataControlObject = doAnalysisEventLrfdFactor;

      AbwEventLrfdFactorPayload payload = payloadCache.EventLrfdFactorPayloadRecord.Current;
      // The record is marked Dirty before Create is called on it, and Create is used here in place
      // of CreateNew.
      payload.Status = PayloadStatus.Dirty;
      iDoDataControlObject.Create(payloadCache, payload);

      // Attachment happens before PostCreateNewLate, so if that step fails, null is returned while
      // the factor remains in the results and keeps its analysis event link.
      doBridgeResults.AddEventLrfdFactor(doAnalysisEventLrfdFactor);
      doAnalysisEventLrfdFactor.SetAnalysisEvent(doBridgeResults.AnalysisEvent);

      if (!iDoDataControlObject.PostCreateNewLate())
      {
        SysError.Add("A call to IDoDataControlObject.PostCreateNewLate() failed. [DoAnalysisEventLrfdFactor class]",
                     "AddEventLrfdFactor");
        return null;
      }
      return doAnalysisEventLrfdFactor;
    }


    /// <summary>
    /// Removes from the event's results every object tied to the given bridge, then repeats for
    /// each secondary event. Returns false for a null event, a bridge id of 0, an unknown event
    /// type, or missing delete rights.
    /// </summary>
    public bool ClearBridgeResultsByBridgeId(DoAnalysisEvent doAnalysisEvent, int iBridgeId)
    {
      if (doAnalysisEvent == null || iBridgeId == 0)
      {
        return false;
      }

      // Delete rights depend on the event type: rating events need delete rights on the rating
      // module, design-review events need them on the design-review module.
      if (doAnalysisEvent.AnalysisEventType.GetValue() == (int)AnalysisEventTypeEnum.ltRatingAnalysisEvent)
      {
        if (!SysSecurity.CanDelete(AddInModuleEnum.cmRating))
        {
          SysError.Add("The user does not have delete privileges to delete rating results.",
                       "ClearBridgeResultsByBridgeId");
          return false;
        }
      }
      else
      {
        if (doAnalysisEvent.AnalysisEventType.GetValue() == (int)AnalysisEventTypeEnum.ltDesignReviewAnalysisEvent)
        {
          if (!SysSecurity.CanDelete(AddInModuleEnum.cmDesignReview))
          {
            SysError.Add("The user does not have delete privileges to delete design-review results.",
                         "ClearBridgeResultsByBridgeId");
            return false;
          }
        }
        else
        {
          // Any other event type returns false without adding an error.
          return false; // unknown case
        }
      }

      // From here on the event has passed the checks; each result kind is handled in two passes,
      // collecting matches first and then removing them.
      DoBridgeResults doBridgeResults = doAnalysisEvent.BridgeResults;

      // Matches are gathered into a separate list and removed afterwards, so no removal happens
      // while DeckPanelAnalysisEventList is being enumerated.
      List<DoDeckPanelAnalysisEvent> doDeckPanelAnalysisEventListToDelete = new List<DoDeckPanelAnalysisEvent>();
      foreach (DoDeckPanelAnalysisEvent doDeckPanelAnalysisEvent in doBridgeResults.DeckPanelAnalysisEventList)
      {
        // A deck panel result with no deck panel cannot be tied to a bridge and is kept.
        if (doDeckPanelAnalysisEvent.GetDeckPanel() != null)
        {
          if (doDeckPanelAnalysisEvent.GetDeckPanel().BridgeId == iBridgeId)
          {
            doDeckPanelAnalysisEventListToDelete.Add(doDeckPanelAnalysisEvent);
          }
        }
      }

      foreach (DoDeckPanelAnalysisEvent doDeckPanelAnalysisEventTemp in doDeckPanelAnalysisEventListToDelete)
      {
        doBridgeResults.RemoveDeckPanelResults(doDeckPanelAnalysisEventTemp);
      }

      // Member results are matched through their superstructure spanning member alternative's
      // BridgeId; results with no alternative are kept.
      List<DoMemberResultsAnalysisEvent> doMemberResultsAnalysisEventListToDelete =
          new List<DoMemberResultsAnalysisEvent>();
      foreach (DoMemberResultsAnalysisEvent doMemberResultsAnalysisEvent in doBridgeResults.MemberResultsAnalysisEventList)
      {
        if (doMemberResultsAnalysisEvent.GetSuperStructSpanningMemberAlt() != null)
        {
          if (doMemberResultsAnalysisEvent.GetSuperStructSpanningMemberAlt().BridgeId == iBridgeId)
          {
            doMemberResultsAnalysisEventListToDelete.Add(doMemberResultsAnalysisEvent);
          }
        }
      }

      foreach (DoMemberResultsAnalysisEvent doMemberResultsAnalysisEventTemp in doMemberResultsAnalysisEventListToDelete)
      {
        doBridgeResults.RemoveMemberResults(doMemberResultsAnalysisEventTemp);
      }

      // Dead load cases are matched through their superstructure definition's BridgeId; cases with
      // none are kept.
      List<DoMemberResultsDeadLoadCase> doMemberResultsDeadLoadCaseListToDelete = new List<DoMemberResultsDeadLoadCase>();
      foreach (DoMemberResultsDeadLoadCase doMemberResultsDeadLoadCase in doBridgeResults.MemberResultsDeadLoadCaseList)
      {
        if (doMemberResultsDeadLoadCase.GetSuperStructDef() != null)
        {
          if (doMemberResultsDeadLoadCase.GetSuperStructDef().BridgeId == iBridgeId)
          {
            doMemberResultsDeadLoadCaseListToDelete.Add(doMemberResultsDeadLoadCase);
          }
        }
      }

      foreach (DoMemberResultsDeadLoadCase doMemberResultsDeadLoadCaseTemp in doMemberResultsDeadLoadCaseListToDelete)
      {
        doBridgeResults.RemoveDeadLoadCase(doMemberResultsDeadLoadCaseTemp);
      }

      // LRFD factors are matched through the factor's BridgeId; entries with no factor are kept.
      List<DoAnalysisEventLrfdFactor> doEventLrfdFactorListToDelete = new List<DoAnalysisEventLrfdFactor>();
      foreach (DoAnalysisEventLrfdFactor doAnalysisEventLrfdFactor in doBridgeResults.AnalysisEventLrfdFactorList)
      {
        if (doAnalysisEventLrfdFactor.GetLrfdFactor() != null)
        {
          if (doAnalysisEventLrfdFactor.GetLrfdFactor().BridgeId == iBridgeId)
          {
            doEventLrfdFactorListToDelete.Add(doAnalysisEventLrfdFactor);
          }
        }
      }

      foreach (DoAnalysisEventLrfdFactor doEventLrfdFactor in doEventLrfdFactorListToDelete)
      {
        doBridgeResults.RemoveEventLrfdFactor(doEventLrfdFactor);
      }

      // Culvert results are matched directly on their Bridge's BridgeId.
      List<DoCulvertResults> doCulvertResultsListToDelete = new List<DoCulvertResults>();
      foreach (DoCulvertResults doCulvertResults in doBridgeResults.CulvertResultsList)
      {
        if (doCulvertResults.Bridge.BridgeId == iBridgeId)
        {
          doCulvertResultsListToDelete.Add(doCulvertResults);
        }
      }

      foreach (DoCulvertResults doCulvertResults in doCulvertResultsListToDelete)
      {
        doBridgeResults.RemoveCulvertResults(doCulvertResults);
      }

      // Distribution factor results are matched through SuperStructure.Bridge.BridgeId.
      List<DoSuperStructureDistFactResults> doSuperStructureDistFactResultsListToDelete 
        = new List<DoSuperStructureDistFactResults>();
      foreach (DoSuperStructureDistFactResults doSuperStructureDistFactResults in doBridgeResults.SuperStructureDistFactResultsList)
      {
        if (doSuperStructureDistFactResults.SuperStructure.Bridge.BridgeId == iBridgeId)
        {
          doSuperStructureDistFactResultsListToDelete.Add(doSuperStructureDistFactResults);
        }
      }

      foreach (DoSuperStructureDistFactResults doSuperStructureDistFactResults in doSuperStructureDistFactResultsListToDelete)
      {
        doBridgeResults.RemoveSuperStructureDistFactResults(doSuperStructureDistFactResults);
      }

      // Floorbeam results are matched the same way, through SuperStructure.Bridge.BridgeId.
      List<DoFloorbeamNsgAnalysisResults> doFloorbeamNsgAnalysisResultsListToDelete 
        = new List<DoFloorbeamNsgAnalysisResults>();
      foreach (DoFloorbeamNsgAnalysisResults doFloorbeamNsgAnalysisResults in doBridgeResults.FloorbeamNsgAnalysisResultsList)
      {
        if (doFloorbeamNsgAnalysisResults.SuperStructure.Bridge.BridgeId == iBridgeId)
        {
          doFloorbeamNsgAnalysisResultsListToDelete.Add(doFloorbeamNsgAnalysisResults);
        }
      }

      foreach (DoFloorbeamNsgAnalysisResults doFloorbeamNsgAnalysisResults in doFloorbeamNsgAnalysisResultsListToDelete)
      {
        doBridgeResults.RemoveFloorbeamNsgAnalysisResults(doFloorbeamNsgAnalysisResults);
      }

      // Diaphragm results are not filtered by bridge; the whole list is emptied whatever iBridgeId
      // is.
      doBridgeResults.DiaphragmResultsList.Clear();  // diaphramResults are cleared all at once

      // Each secondary event goes through the same checks and removal, and its return value is
      // ignored. For example, for a rating event with a design-review secondary, a user without
      // design-review delete rights gets the parent cleared, the child left as is, and true
      // returned.
      foreach (DoAnalysisEvent doAnalysisEventChild in doAnalysisEvent.SecondaryAnalysisEventList)
      {
        // recursive call
        ClearBridgeResultsByBridgeId(doAnalysisEventChild, iBridgeId);
      }

      // True means this event was cleared; it says nothing about secondary events.
      return true;
    }


    /// <summary>
    /// Clears every result of the event's BridgeResults in one call, behind the same null and
    /// delete-rights checks as ClearBridgeResultsByBridgeId.
    /// </summary>
    public bool ClearAllBridgeResults(DoAnalysisEvent doAnalysisEvent)
    {
      if (doAnalysisEvent == null)
      {
        return false;
      }

      // Rating and design-review events need delete rights on their own module; the rules match
      // those of ClearBridgeResultsByBridgeId.
      if (doAnalysisEvent.AnalysisEventType.GetValue() == (int)AnalysisEventTypeEnum.ltRatingAnalysisEvent)
      {
        if (!SysSecurity.CanDelete(AddInModuleEnum.cmRating))
        {
          SysError.Add("The user does not have delete privileges to delete rating results.",
                       "ClearAllBridgeResults");
          return false;
        }
      }
      else
      {
        if (doAnalysisEvent.AnalysisEventType.GetValue() == (int)AnalysisEventTypeEnum.ltDesignReviewAnalysisEvent)
        {
          if (!SysSecurity.CanDelete(AddInModuleEnum.cmDesignReview))
          {
            SysError.Add("The user does not have delete privileges to delete design-review results.",
                         "ClearAllBridgeResults");
            return false;
          }
        }
        else
        {
          // Other event types return false without adding an error.
          return false; // unknown case
        }
      }

      // Unlike the bridge-filtered method, this does not go into SecondaryAnalysisEventList, so
      // secondary events keep their results.
      doAnalysisEvent.BridgeResults.ClearResults();

      return true;
      #endregion Create methods (not BaseManager methods)
    }

    /// <summary>
    /// Create domain from a payload cache.
    /// </summary>
    /// <param name="payloadCache">Payload cache object.</param>
    /// <returns>Domain object for the specified rows in the payload cache.</returns>
    protected DoMemberResultsDeadLoadCase CreateMemberResultsDeadLoadCaseDomainFromPayloadCache(PayloadCacheBase payloadCache)
    {
      // The cache must be an AbwResultsDlCasePayloadCache; any other type throws
      // InvalidCastException here.
      AbwResultsDlCasePayloadRecord iPayloadRecord = ((AbwResultsDlCasePayloadCache)payloadCache).ResultsDlCasePayloadRecord;

      DoMemberResultsDeadLoadCase doMemberResultsDeadLoadCase = new DoMemberResultsDeadLoadCase();

      IDoDataControlObject iDoDataControlObject = doMemberResultsDeadLoadCase;

      // Create binds the object to the row the record currently points at; on failure an error is
      // logged and null is returned.
      if (!iDoDataControlObject.Create(payloadCache, iPayloadRecord.Current))
      {
        SysError.Add("Failed to create DoMemberResultsDeadLoadCase in DoBridgeResultsManager!",
                     "CreateMemberResultsDeadLoadCaseDomainFromPayloadCache");
        return null;
      }

      // The reference service is set and the payload map filled before relationships are built,
      // the same order used by the Add methods.
      DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
      iDoDataControlObject.SetExternalReferenceService(doExternalReferenceService);

      DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
      iDoDataControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);
      iDoDataControlObject.CreateInternalRelationships(doDomainPayloadMap);

      // No defaults, no PostCreateNewLate and no attachment to a DoBridgeResults take place here;
      // the object comes back standing alone.
      return doMemberResultsDeadLoadCase;
    }

    /// <summary>
    /// Create a DoAnalysisEventLrfdFactor from the payload cache.
    /// </summary>
    /// <param name="payloadCache">Payload cache object.</param>
    /// <returns>Domain object for the specified rows in the payload cache.</returns>
    protected DoAnalysisEventLrfdFactor CreateEventLrfdFactorDomainFromPayloadCache(PayloadCacheBase payloadCache)
    {
      // Requires an AbwEventLrfdFactorPayloadCache; another cache type throws
      // InvalidCastException.
      AbwEventLrfdFactorPayloadRecord iPayloadRecord = ((AbwEventLrfdFactorPayloadCache)payloadCache).EventLrfdFactorPayloadRecord;

      DoAnalysisEventLrfdFactor doAnalysisEventLrfdFactor = new DoAnalysisEventLrfdFactor();

      IDoDataControlObject iDoDataControlObject = doAnalysisEventLrfdFactor;

      // Works on the record's current row only; a failure is logged and gives null.
      if (!iDoDataControlObject.Create(payloadCache, iPayloadRecord.Current))
      {
        SysError.Add("Failed to create DoAnalysisEventLrfdFactor in DoBridgeResultsManager!",
                     "CreateEventLrfdFactorDomainFromPayloadCache");
        return null;
      }

      DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
      iDoDataControlObject.SetExternalReferenceService(doExternalReferenceService);

      DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
      iDoDataControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);
      iDoDataControlObject.CreateInternalRelationships(doDomainPayloadMap);

      // Returned without being added to any results or linked to an analysis event.
      return doAnalysisEventLrfdFactor;
    }

    /// <summary>
    /// Create a DoMemberResultsAnalysisEvent from the payload cache.
    /// </summary>
    /// <param name="payloadCache">Payload cache object.</param>
    /// <returns>Domain object for the specified rows in the payload cache.</returns>
    protected DoMemberResultsAnalysisEvent CreateMemberResultsAnalysisEventDomainFromPayloadCache(PayloadCacheBase payloadCache)
    {
      // Requires an AbwSpngMbrAltEventsPayloadCache; a different cache type fails the cast.
      AbwSpngMbrAltEventsPayloadRecord iPayloadRecord = ((AbwSpngMbrAltEventsPayloadCache)payloadCache).SpngMbrAltEventsPayloadRecord;

      DoMemberResultsAnalysisEvent doMemberResultsAnalysisEvent = new DoMemberResultsAnalysisEvent();

      IDoDataControlObject iDoDataControlObject = doMemberResultsAnalysisEvent;

      if (!iDoDataControlObject.Create(payloadCache, iPayloadRecord.Current))
      {
        SysError.Add("Failed to create DoMemberResultsAnalysisEvent in DoBridgeResultsManager!",
                     "CreateMemberResultsAnalysisEventDomainFromPayloadCache");
        return null;
      }

      DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
      iDoDataControlObject.SetExternalReferenceService(doExternalReferenceService);

      DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
      iDoDataControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);
      iDoDataControlObject.CreateInternalRelationships(doDomainPayloadMap);

      // Returned unattached; unlike AddMemberResults, no use type or defaults are set.
      return doMemberResultsAnalysisEvent;
    }

    /// <summary>
    /// Create a DoDeckPanelAnalysisEvent from the payload cache.
    /// </summary>
    /// <param name="payloadCache">Payload cache object.</param>
    /// <returns>Domain object for the specified rows in the payload cache.</returns>
    protected DoDeckPanelAnalysisEvent CreateDeckPanelAnalysisEventDomainFromPayloadCache(PayloadCacheBase payloadCache)
    {
      // Requires an AbwDeckPanelAnalysisEventsPayloadCache; a different cache type fails the cast.
      AbwDeckPanelAnalysisEventsPayloadRecord iPayloadRecord = ((AbwDeckPanelAnalysisEventsPayloadCache)payloadCache).DeckPanelAnalysisEventsPayloadRecord;

      DoDeckPanelAnalysisEvent doDeckPanelAnalysisEvent = new DoDeckPanelAnalysisEvent();

      IDoDataControlObject iDoDataControlObject = doDeckPanelAnalysisEvent;

      if (!iDoDataControlObject.Create(payloadCache, iPayloadRecord.Current))
      {
        SysError.Add("Failed to create DoDeckPanelAnalysisEvent in DoBridgeResultsManager!",
                     "CreateDeckPanelAnalysisEventDomainFromPayloadCache");
        return null;
      }

      DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
      iDoDataControlObject.SetExternalReferenceService(doExternalReferenceService);

      DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
      iDoDataControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);
      iDoDataControlObject.CreateInternalRelationships(doDomainPayloadMap);

      // Returned unattached and without defaults, like the other FromPayloadCache methods.
      return doDeckPanelAnalysisEvent;
    }

    /// <summary>
    /// Create a DoEvent from the payload cache.
    /// </summary>
    /// <param name="payloadCache">Payload cache object.</param>
    /// <returns>Domain object for the specified rows in the payload cache.</returns>
    protected DoEvent CreateAnalysisDomainFromPayloadCache(PayloadCacheBase payloadCache)
    {
      // Builds whichever DoEvent subtype the current row's EventType names, not only analysis
      // events.
      AbwEventPayloadRecord iPayloadRecord = ((AbwEventPayloadCache)payloadCache).EventPayloadRecord;
      AbwEventPayload payload = iPayloadRecord.Current;

      // First EventType is mapped to a domain type, then the domain type to a new instance. For
      // example, a row whose EventType is ltCreationEvent maps to DoCreationEvent and yields a new
      // DoCreationEvent.
      Type domainType = null;
      if (payload.EventType == (int)EventTypeEnum.ltAnalysisEvent)
      {
        domainType = typeof(DoAnalysisEvent);
      }
      else
      {
        if (payload.EventType == (int)EventTypeEnum.ltCheckInCheckOutEvent)
        {
          domainType = typeof(DoCheckInCheckOutEvent);
        }
        else
        {
          if (payload.EventType == (int)EventTypeEnum.ltCreationEvent)
          {
            domainType = typeof(DoCreationEvent);
          }
          else
          {
            if (payload.EventType == (int)EventTypeEnum.ltModificationEvent)
            {
              domainType = typeof(DoModificationEvent);
            }
            else
            {
              // An EventType outside the four known values is logged with its number and gives
              // null, before any object is made.
              SysError.Add("Unable to create new subtype class [" + payload.EventType + "] of the DoEvent class.",
                           "CreateAnalysisDomainFromPayloadCache");
              return null;
            }
          }
        }
      }

      // Each type chosen above is turned into a new instance of that exact subtype.
      DoEvent doEvent = null;
      if (domainType == typeof(DoAnalysisEvent))
      {
        doEvent = new DoAnalysisEvent();
      }
      else
      {
        if (domainType == typeof(DoCheckInCheckOutEvent))
        {
          doEvent = new DoCheckInCheckOutEvent();
        }
        else
        {
          if (domainType == typeof(DoCreationEvent))
          {
            doEvent = new DoCreationEvent();
          }
          else
          {
            if (domainType == typeof(DoModificationEvent))
            {
              doEvent = new DoModificationEvent();
            }
            else
            {
              SysError.Add("Unable to create new subtype class [" + domainType.Name + "] of the DoEvent class.",
                           "CreateAnalysisDomainFromPayloadCache");
              return null;
            }
          }
        }
      }

      // From here on the subtype is handled only through IDoDataControlObject, so the remaining
      // steps are the same for all four event kinds.
      IDoDataControlObject iDoDataControlObject = doEvent;

      // The event is bound to the same current record whose EventType chose its subtype.
      if (!iDoDataControlObject.Create(payloadCache, iPayloadRecord.Current))
      {
        SysError.Add("Failed to create DoEvent in DoBridgeResultsManager!",
                     "CreateAnalysisDomainFromPayloadCache");
        return null;
      }

      DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
      iDoDataControlObject.SetExternalReferenceService(doExternalReferenceService);

      DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
      iDoDataControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);
      iDoDataControlObject.CreateInternalRelationships(doDomainPayloadMap);

      // Returned as the base DoEvent type; callers that need DoAnalysisEvent members must check
      // the type or cast.
      return doEvent;
    }



  }
}
