using System;
using System.Collections.Generic;
using System.Text;

using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Sys.Data;

using BELNETEC.BrDR.Domain.Bridge;
using BELNETEC.BrDR.Domain.Event;
using BELNETEC.BrDR.Domain.ImportExport;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Bridge;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Domain.Manager.BridgeImportExport;
using BELNETEC.BrDR.Sys.StringUtility;

using BELNETEC.BrDR.Domain.General.DataExchange;
using BELNETEC.BrDR.Payload.General.DataExchange;
using BELNETEC.BrDR.Payload.General.DataExchange.DrDataExchange;
using BELNETEC.BrDR.Payload.General.DataExchange.AbwDataExchange;
using BELNETEC.BrDR.Payload.DataHelpers;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
  /// <summary>
  /// DoBridge domain object manager class.
  /// </summary>
  public abstract class DoBridgeManager : DoManagerBase
  {
    /// <summary>
    /// Bridges that are mapped by their Bridge ID.
    /// </summary>
    protected Dictionary<int, DoBridge> m_OpenBridgesIdMap = new Dictionary<int, DoBridge>();

    /// <summary>
    /// Bridges that are mapped by their name.
    /// </summary>
    protected Dictionary<string, DoBridge> m_OpenBridgesNameMap = new Dictionary<string, DoBridge>();

    /// <summary>
    /// Bridges that are mapped by their agency code.
    /// </summary>
    protected Dictionary<string, DoBridge> m_OpenBridgesAgencyCodeMap = new Dictionary<string, DoBridge>();

    private const int CheckInCheckOutTypeCheckIn = 27401;
    private const int CheckInCheckOutTypeCheckOut = 27402;

    private const int BridgeExchangeTypeExportExport = 38601;
    private const int BridgeExchangeTypeExportNoExport = 38602;
    private const int BridgeExchangeTypeNoExportExport = 38603;
    private const int BridgeExchangeTypeProtection = 38604;

    private const int BridgeExchangeActionExported = 38701;
    private const int BridgeExchangeActionImported = 38702;
    private const int BridgeExchangeActionProtected = 38704;
    private const int BridgeExchangeActionUnprotected = 38705;

    private const int ExportTypeExchange = 1;

    private const int BridgePrivilege = 1;
    private const int CheckedOutBridgePrivilege = 10;
    private const int BridgeExchangePrivilege = 18;
    private const int SecurityAdministrationPrivilege = 20;
    private const int BridgeDescriptionProtectionPrivilege = 24;
    
    /// <summary>
    /// Retrieve domain object from database by primary key (readonly not explicitly specified in calling method).
    /// </summary>
    /// <param name="sBridgeId">Bridge Id of the bridge to retrieve.</param>
    /// <returns>Domain object populated from database.</returns>
    public abstract DoBridge RetrieveByBridgeId(string sBridgeId);

    /// <summary>
    /// Perform a direct import of a bridge.
    /// </summary>
    /// <param name="sFilePath">File path.</param>
    /// <returns>Result of the import.</returns>
    public abstract int ImportBridgeDirect(string sFilePath);

    /// <summary>
    /// Get the number of records in this table (for update if necessary).
    /// </summary>
    /// <param name="bIncludeDeleted">Whether to include deleted records (default is include).</param>
    /// <returns>The number of records in the database.</returns>
    public abstract int GetCount(bool bIncludeDeleted = true);

    /// <summary>
    /// Remove (delete) bridge to the recycle bin.
    /// </summary>
    /// <param name="iBridgeId">the bridge Id of the bridge to delete.</param>
    /// <returns>Whether the procedure succeeded.</returns>
    public abstract bool RecycleBridge(int iBridgeId);

    /// <summary>
    /// Restore bridge from the recycle bin.
    /// </summary>
    /// <param name="iBridgeId">the bridge Id of the bridge to restore.</param>
    /// <returns>Whether the procedure succeeded.</returns>
    public abstract bool RestoreBridge(int iBridgeId);

    /// <summary>
    /// Check Structure ID to see if it is unique and conforms to the uniqueness convention.
    /// </summary>
    /// <param name="sExistingName">The existing Structure ID of the UI field so we know what to exlude from the search.</param>
    /// <param name="sProposedName">The Structure ID to check for uniqueness and conformance.</param>
    /// <returns>Whether the ID is unique.</returns>
    public abstract bool IsNbiStructureIdUnique(string sExistingName, string sProposedName);

    /// <summary>
    /// Check Structure ID to see if it is unique and conforms to the uniqueness convention.
    /// </summary>
    /// <param name="sNewName">The Structure ID to check for uniqueness and conformance.</param>
    /// <returns>Whether the ID is unique.</returns>
    public abstract bool IsNbiStructureIdUnique(string sNewName);

    /// <summary>
    /// Check bridge ID to see if it is unique and conforms to the uniqueness convention.
    /// </summary>
    /// <param name="sExistingName">The existing Bridge ID of the UI field so we know what to exlude from the search.</param>
    /// <param name="sProposedName">The Bridge ID to check for uniqueness and conformance.</param>
    /// <returns>Whether the ID is unique.</returns>
    public abstract bool IsBridgeUnique(string sExistingName, string sProposedName);

    /// <summary>
    /// Check bridge ID to see if it is unique and conforms to the uniqueness convention.
    /// </summary>
    /// <param name="sNewName">The Bridge ID to check for uniqueness and conformance.</param>
    /// <returns>Whether the ID is unique.</returns>
    public abstract bool IsBridgeUnique(string sNewName);

    /// <summary>
    /// DoBridge copy service method.
    /// </summary>
    /// <param name="iBridgeId">Bridge ID of the bridge to copy.</param>
    /// <param name="sAgencyCode">Agency code for the new bridge.</param>
    /// <param name="sStructNum">Structure number for the new bridge.</param>
    /// <returns>Result of the copy.</returns>
    public abstract int CopyBridge(int iBridgeId, string sAgencyCode, string sStructNum);

    /// <summary>
    /// DoBridge copy service method.
    /// </summary>
    /// <param name="iBridgeId">Bridge ID of the bridge to copy.</param>
    /// <param name="sAgencyCode">Agency code for the new bridge.</param>
    /// <param name="sStructNum">Structure number for the new bridge.</param>
    /// <param name="sBridgeName">Name for the new bridge.</param>
    /// <param name="sDescription">Description for the new bridge.</param>
    /// <returns>Result of the copy.</returns>
    public abstract int CopyBridge(int iBridgeId, string sAgencyCode, string sStructNum, string sBridgeName, string sDescription);

    #region Persistance Methods
    /// <summary>
    /// Applies payload cache to repository.
    /// </summary>
    /// <param name="abwBridgePayloadCache">Payload cache</param>
    /// <returns>Returns if successfull</returns>
    protected abstract bool SaveNewBridgePayloadCache(AbwBridgePayloadCache abwBridgePayloadCache);

    /// <summary>
    /// Applies payload cache to repository.
    /// </summary>
    /// <param name="abwBridgePayloadCache">Payload cache</param>
    /// <returns>Returns if successfull</returns>
    protected abstract bool SaveExistingBridgePayloadCache(AbwBridgePayloadCache abwBridgePayloadCache);

    /// <summary>
    /// Retrieves payload cache from repository.
    /// </summary>
    /// <param name="iBridgeId">Bridge ID.</param>
    /// <returns>Returns payload cache</returns>
    protected abstract AbwBridgePayloadCache RetrieveBridgePayloadCache(int iBridgeId);

    /// <summary>
    /// Adds a check out authorization for a user for the bridge&#39;s ID.
    /// </summary>
    /// <param name="iUserId">User ID.</param>
    /// <param name="iBridgeId">Bridge ID.</param>
    /// <returns>Returns if successfull</returns>
    protected abstract bool AddCheckOutAuthorization(int iUserId, int iBridgeId);
    #endregion Persistance Methods

    #region Manager Methods

    /// <summary>
    /// Retrieve domain object from database by primary key (readonly not explicitly specified in calling method).
    /// </summary>
    /// <param name="iBridgeId">Primary key of the domain object to retrieve.</param>
    /// <returns>Domain object populated from database.</returns>
    public abstract DoBridge Retrieve(int iBridgeId);

    /// <summary>
    /// Retrieve domain object from database by name.
    /// </summary>
    /// <param name="sName">Bridge Name of the bridge to retrieve.</param>
    /// <returns>Domain object populated from database.</returns>
    public abstract DoBridge RetrieveByName(string sName);

    /// <summary>
    /// Save new or update existing domain object in database.
    /// </summary>
    /// <param name="doBridge">Domain object to save.</param>
    /// <returns>Whether the save succeeded or not.</returns>
    public abstract bool Save(DoBridge doBridge);

    /// <summary>
    /// Delete domain object from database by primary key.
    /// </summary>
    /// <param name="iBridgeId">Primary key of the domain object to delete.</param>
    /// <returns>Whether the delete succeeded or not.</returns>
    public abstract bool Delete(int iBridgeId);

    /// <summary>
    /// Check name to see if it is unique.
    /// </summary>
    /// <param name="sName">Bridge name to check for uniqueness.</param>
    /// <returns>Whether the bridge is unique.</returns>
    public abstract bool IsUniqueName(string sName);

    /// <summary>
    /// Check name to see if it is unique.
    /// </summary>
    /// <param name="sName">Bridge name to check for uniqueness.</param>
    /// <param name="iBridgeId">Bridge Id to exclude from search for uniqueness.</param>
    /// <returns>Whether the bridge is unique.</returns>
    public abstract bool IsUniqueName(string sName, int iBridgeId);

    /// <summary>
    /// Generates a unique name based on the given name.
    /// </summary>
    /// <param name="sName">Generate a unique name based on this name.</param>
    /// <param name="doBridge">Bridge object.</param>
    /// <returns>A unique name.</returns>
    public abstract string FindUniqueName(string sName, DoBridge doBridge);
    
    /// <summary>
    /// Retrieve domain object from database by primary key.
    /// </summary>
    /// <param name="iBridgeId">Primary key of the domain object to retrieve.</param>
    /// <param name="bForceRetrieve">True to force retrieving the bridge, false will reuturn the cached value.</param>
    /// <returns>Domain object populated from database.</returns>
    public DoBridge Retrieve(int iBridgeId, bool bForceRetrieve)
    {
      // Remove the in-memory bridge to force retrieving
      if (IsBridgeLoaded(iBridgeId) && bForceRetrieve)
      {
        // The cache is purged only when the bridge is loaded and a reload is forced. A force on an
        // unloaded bridge just does a normal retrieve.
        RemoveCachedBridge(iBridgeId);
      }

      // Just retrieve normally, will load the bridge
      return Retrieve(iBridgeId);
    }

    /// <summary>
    /// Remove the bridge from the memory cache. 
    /// IMPORTANT: Use with extreme caution, this should only be used when we do not want an in-memory bridge to be retrieved. 
    /// </summary>
    /// <param name="iBridgeId">Bridge ID</param>
    /// <returns>Success</returns>
    public bool RemoveCachedBridge(int iBridgeId)
    {
      // Stays false when the bridge ID is not cached, so callers can tell "nothing to remove"
      // apart from a successful purge.
      bool bRemoved = false;
      if (m_OpenBridgesIdMap.ContainsKey(iBridgeId))
      {
        // The name and agency code are read before any removal, because they are the only way to
        // find the bridge's entries in the other two maps.
        DoBridge removedBridge = m_OpenBridgesIdMap[iBridgeId];
        string bridgeName = removedBridge.Name.GetValue();
        string bridgeAgencyCode = removedBridge.AgencyCode.GetValue();

        // The ID map is removed first. The &= operations then keep bRemoved true only if each
        // secondary map held the key.
        bRemoved = m_OpenBridgesIdMap.Remove(iBridgeId);
        // Blank names were never added by PostRetrieve, so they are skipped here and do not make
        // the result false.
        if (!String.IsNullOrWhiteSpace(bridgeName))
        {
          bRemoved &= m_OpenBridgesNameMap.Remove(bridgeName);
        }

        if (!String.IsNullOrWhiteSpace(bridgeAgencyCode))
        {
          bRemoved &= m_OpenBridgesAgencyCodeMap.Remove(bridgeAgencyCode);
        }
      }
      return bRemoved;
    }

    /// <summary>
    /// Remove the bridge from the memory cache. 
    ///  
    /// IMPORTANT: Use with extreme caution, this should only be used when we do not want an in-memory bridge to be retrieved. 
    /// </summary>
    /// <param name="doBridge">Bridge object.</param>
    /// <returns>Success</returns>
    public bool RemoveCachedBridge(DoBridge doBridge)
    {
      // The cast assumes the bridge implements IDoBridgeDataControl, and a null bridge throws
      // here.
      int iBridgeId = ((IDoBridgeDataControl)doBridge).BridgeId;
      return RemoveCachedBridge(iBridgeId);
    }

    /// <summary>
    /// Only the ID map is consulted. A bridge can still be reachable by name or agency code only if
    /// the three maps have drifted apart.
    /// </summary>
    public virtual bool IsBridgeLoaded(int iBridgeId)
    {
      return m_OpenBridgesIdMap.ContainsKey(iBridgeId);
    }

    /// <summary>
    /// Check out a bridge and its structure definitions.
    /// </summary>
    /// <param name="iBridgeId">The db ID that will appear on that record.</param>
    /// <param name="sCheckOutComment">A comment for this checkout event.</param>
    /// <returns>Success or failure.</returns>
    public bool CheckOutBridge(int iBridgeId, string sCheckOutComment)
    {
      DoCheckInCheckOutEvent doCheckInCheckOutEvent;
      return this.CheckOutBridge(iBridgeId, sCheckOutComment, out doCheckInCheckOutEvent);
    }

    /// <summary>
    /// Check out a bridge and its structure definitions.
    /// </summary>
    /// <param name="iBridgeId">The db ID that will appear on that record.</param>
    /// <param name="sCheckOutComment">A comment for this checkout event.</param>
    /// <param name="doCheckInCheckOutEvent">Out parameter to the checkout event created.</param>
    /// <returns>Success or failure.</returns>
    public bool CheckOutBridge(int iBridgeId, string sCheckOutComment, out DoCheckInCheckOutEvent doCheckInCheckOutEvent)
    {
      // The event is cleared first so that every early return leaves the out parameter null.
      // Callers such as CheckOutProtectedBridge read the event only after a true result.
      doCheckInCheckOutEvent = null;

      // All authorization, privilege and availability rules live in CanUserCheckOutBridge. It adds
      // its own SysError entries before this one.
      if (!this.CanUserCheckOutBridge(SysSecurity.UserId, iBridgeId))
      {
        SysError.Add("Unable to check-out bridge.", "CheckOutBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 104);
        return false;
      }

      // Any structure definitions still checked out are checked in before the whole bridge is
      // checked out. This makes the bridge record the only check-out row. If one check-in fails
      // the bridge is not checked out, but the ones already checked in stay checked in.
      if (!this.CheckInAllStructDefs(iBridgeId, "Checked-in structure definition"))
      {
        SysError.Add("Unable to check-out bridge.", "CheckOutBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 110);
        return false;
      }

      // Check-out is two persisted steps: the event row and then the checked-out-bridge row that
      // points at it. A failure after the event is saved leaves an orphan event, and nothing here
      // rolls it back.
      DoCheckedOutBridgeManager doCheckedOutBridgeManager = BRIDGEWare.GetManager<DoCheckedOutBridgeManager>();
      DoEventManager doEventManager = BRIDGEWare.GetManager<DoEventManager>();

      // create a new event
      doCheckInCheckOutEvent = doEventManager.Create<DoCheckInCheckOutEvent>();

      doCheckInCheckOutEvent.EnteredBy = SysSecurity.UserId;
      // Timestamps are stored in UTC. Exchange and protection comparisons elsewhere read the same
      // kind of GMT value.
      doCheckInCheckOutEvent.EventTimestamp.SetValue(DateTime.Now.ToUniversalTime());
      doCheckInCheckOutEvent.OperationType.SetValue(CheckInCheckOutTypeCheckOut);
      doCheckInCheckOutEvent.UserComment.SetValue(sCheckOutComment);
      doCheckInCheckOutEvent.BridgeId.SetValue(iBridgeId);

      if (!doEventManager.Save(doCheckInCheckOutEvent))
      {
        SysError.Add("Unable to check-out bridge. Creating new check-out event failed.", "CheckOutBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 127);
        return false;
      }

      // The event ID is read through the data-control interface after Save, so it must be the ID
      // the database assigned.
      IDoCheckInCheckOutEventDataControl checkInCheckOutEventDataControl = doCheckInCheckOutEvent;

      DoCheckedOutBridge doCheckedOutBridge = doCheckedOutBridgeManager.Create();
      doCheckedOutBridge.BridgeId = iBridgeId;
      // The checked-out record links to the event. IsBridgeCheckedOut finds the owner through the
      // status view, not through this link.
      doCheckedOutBridge.CheckOutEventId = checkInCheckOutEventDataControl.EventId;

      if (!doCheckedOutBridgeManager.Save(doCheckedOutBridge))
      {
        SysError.Add("Unable to check-out bridge. Failed to save bridge check-out data.", "CheckOutBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 140);
        return false;
      }

      // Only a bridge already in the open-bridge cache is updated in memory. An uncached bridge
      // picks up its state from ApplyReadOnly on its next retrieve.
      if (this.m_OpenBridgesIdMap.ContainsKey(iBridgeId))
      {
        DoBridge doBridge = this.m_OpenBridgesIdMap[iBridgeId];
        // The bridge and its structure definitions become writable and are marked as owned by the
        // current user, matching the new database state.
        doBridge.SetReadOnly(false, true);
        ((IDoCheckInCheckOutObject)doBridge).SetCheckedOutByCurrentUser(true);
        ((IDoCheckInCheckOutObject)doBridge).SetCheckedOutUserId(SysSecurity.UserId);
        foreach (DoStructDef doStructDef in doBridge.StructDefList)
        {
          ((IDoCheckInCheckOutObject)doStructDef).SetCheckedOutByCurrentUser(true);
          ((IDoCheckInCheckOutObject)doStructDef).SetCheckedOutUserId(SysSecurity.UserId);
        }
      }
      
      return true;
    }

    /// <summary>
    /// Check out a structure definition.
    /// </summary>
    /// <param name="iBridgeId">The bridge id for this action.</param>
    /// <param name="iStructDefId">the structure definition id for this action.</param>
    /// <param name="sCheckOutComment">A comment for this checkout event.</param>
    /// <param name="doCheckInCheckOutEvent">Out parameter to the checkout event created.</param>
    /// <returns>Success or failure.</returns>
    public bool CheckOutStructDef(int iBridgeId, int iStructDefId, string sCheckOutComment, out DoCheckInCheckOutEvent doCheckInCheckOutEvent)
    {
      // The event is cleared first so that every failure path returns a null event.
      doCheckInCheckOutEvent = null;

      // A structure definition can be checked out only while the bridge itself is not checked out.
      // CanUserCheckOutStructDef enforces this through IsStructDefAvailableForCheckOut.
      if (!this.CanUserCheckOutStructDef(SysSecurity.UserId, iBridgeId, iStructDefId))
      {
        SysError.Add("Unable to check-out structure definition.", "CheckOutStructDef", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 170);
        return false;
      }

      DoCheckedOutStructDefManager doCheckedOutStructDefManager = BRIDGEWare.GetManager<DoCheckedOutStructDefManager>();
      DoEventManager doEventManager = BRIDGEWare.GetManager<DoEventManager>();

      // create a new event
      doCheckInCheckOutEvent = doEventManager.Create<DoCheckInCheckOutEvent>();
      doCheckInCheckOutEvent.EnteredBy = SysSecurity.UserId;
      doCheckInCheckOutEvent.EventTimestamp.SetValue(DateTime.Now.ToUniversalTime());
      doCheckInCheckOutEvent.OperationType.SetValue(CheckInCheckOutTypeCheckOut);
      doCheckInCheckOutEvent.UserComment.SetValue(sCheckOutComment);
      doCheckInCheckOutEvent.BridgeId.SetValue(iBridgeId);
      // StructDefId is stored as a short. IDs outside the short range would be truncated, and the
      // row would no longer match the definition.
      doCheckInCheckOutEvent.StructDefId.SetValue((short)iStructDefId);

      if (!doEventManager.Save(doCheckInCheckOutEvent))
      {
        SysError.Add("Unable to check-out structure definition. Creating new check-out event failed.", "CheckOutStructDef", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 188);
        return false;
      }

      IDoCheckInCheckOutEventDataControl checkInCheckOutEventDataControl = doCheckInCheckOutEvent;

      // As with the bridge, the event is saved before the checked-out row. A failure between the
      // two leaves an event without a matching check-out.
      DoCheckedOutStructDef doCheckedOutStructDef = doCheckedOutStructDefManager.Create();
      doCheckedOutStructDef.BridgeId = iBridgeId;
      doCheckedOutStructDef.StructDefId = iStructDefId;
      doCheckedOutStructDef.CheckOutEventId = checkInCheckOutEventDataControl.EventId;

      if (!doCheckedOutStructDefManager.Save(doCheckedOutStructDef))
      {
        SysError.Add("Unable to check-out structure definition. Failed to save structure definition check-out data.", "CheckOutStructDef", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 202);
        return false;
      }
      
      // Update the edit mode on the in-memory bridge
      if (this.m_OpenBridgesIdMap.ContainsKey(iBridgeId))
      {
        foreach (DoStructDef doStructDef in this.m_OpenBridgesIdMap[iBridgeId].StructDefList)
        {
          // Only the matching definition in the cached bridge becomes writable. The bridge and its
          // other definitions keep their current read-only state.
          if (doStructDef.StructDefId == iStructDefId)
          {
            doStructDef.SetReadOnly(false, true);
            ((IDoCheckInCheckOutObject)doStructDef).SetCheckedOutByCurrentUser(true);
            ((IDoCheckInCheckOutObject)doStructDef).SetCheckedOutUserId(SysSecurity.UserId);
          }
        }
      }

      return true;
    }

    /// <summary>
    /// Check in a bridge and its structure definitions.
    /// </summary>
    /// <param name="iBridgeId">The db ID of the bridge to check in.</param>
    /// <param name="sCheckInComment">A comment for this check-in event.</param>
    /// <returns>Success or failure.</returns>
    public bool CheckInBridge(int iBridgeId, string sCheckInComment)
    {
      // Check-in requires that the bridge is checked out. A different user may check it in only
      // with full security-administration rights.
      if (!this.CanUserCheckInBridge(SysSecurity.UserId, iBridgeId))
      {
        SysError.Add("Unable to check-in bridge.", "CheckInBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 230);
        return false;
      }

      // Create a new event
      DoCheckedOutBridgeManager doCheckedOutBridgeManager = BRIDGEWare.GetManager<DoCheckedOutBridgeManager>();
      DoEventManager doEventManager = BRIDGEWare.GetManager<DoEventManager>();

      DoCheckInCheckOutEvent doCheckInCheckOutEvent = doEventManager.Create<DoCheckInCheckOutEvent>();
      doCheckInCheckOutEvent.EnteredBy = SysSecurity.UserId;
      doCheckInCheckOutEvent.EventTimestamp.SetValue(DateTime.Now.ToUniversalTime());
      doCheckInCheckOutEvent.OperationType.SetValue(CheckInCheckOutTypeCheckIn);
      doCheckInCheckOutEvent.UserComment.SetValue(sCheckInComment);
      doCheckInCheckOutEvent.BridgeId.SetValue(iBridgeId);

      // The check-in event is saved before the checked-out record is deleted. If the delete fails,
      // the event history shows a check-in while the bridge still reads as checked out.
      if (!doEventManager.Save(doCheckInCheckOutEvent))
      {
        SysError.Add("Unable to check-in bridge. Creating new check-in event failed.", "CheckInBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 247);
        return false;
      }

      // All checked-out rows for the bridge are removed by bridge ID. Structure-definition
      // check-outs are held in a separate manager and are not touched here.
      if (!doCheckedOutBridgeManager.DeleteByBridgeId(iBridgeId))
      {
        SysError.Add("Unable to check-in bridge. Deleting checked out bridge record failed.", "CheckInBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 253);
        return false;
      }

      // Update the edit mode on the in-memory bridge
      if (this.m_OpenBridgesIdMap.ContainsKey(iBridgeId))
      {
        DoBridge doBridge = this.m_OpenBridgesIdMap[iBridgeId];
        // In memory, the bridge goes back to read-only and its owner is cleared on the bridge and
        // every structure definition.
        doBridge.SetReadOnly(true, true);
        ((IDoCheckInCheckOutObject)doBridge).SetCheckedOutByCurrentUser(false);
        ((IDoCheckInCheckOutObject)doBridge).SetCheckedOutUserId(null);
        foreach (DoStructDef doStructDef in doBridge.StructDefList)
        {
          ((IDoCheckInCheckOutObject)doStructDef).SetCheckedOutByCurrentUser(false);
          ((IDoCheckInCheckOutObject)doStructDef).SetCheckedOutUserId(null);
        }
      }
      
      return true;
    }

    /// <summary>
    /// Check in a structure definition.
    /// </summary>
    /// <param name="iBridgeId">The db ID of the bridge.</param>
    /// <param name="iStructDefId">the structure definition id for this action.</param>
    /// <param name="sCheckInComment">A comment for this check-in event.</param>
    /// <returns>Success or failure.</returns>
    public bool CheckInStructDef(int iBridgeId, int iStructDefId, string sCheckInComment)
    {
      if (!this.CanUserCheckInStructDef(SysSecurity.UserId, iBridgeId, iStructDefId))
      {
        SysError.Add("Unable to check-in structure definition.", "CheckInStructDef", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 281);
        return false;
      }

      // Create the event
      DoCheckedOutStructDefManager doCheckedOutStructDefManager = BRIDGEWare.GetManager<DoCheckedOutStructDefManager>();
      DoEventManager doEventManager = BRIDGEWare.GetManager<DoEventManager>();

      DoCheckInCheckOutEvent doCheckInCheckOutEvent = doEventManager.Create<DoCheckInCheckOutEvent>();

      // The checked-out row is fetched before the event is created. CanUserCheckInStructDef has
      // already confirmed through the status view that it exists, and the row is needed for its
      // StructDefCheckOutId. If the view and the table disagree and this returns null, the
      // interface cast below yields null and the Delete line throws.
      DoCheckedOutStructDef doCheckedOutStructDef = doCheckedOutStructDefManager.Retrieve(iBridgeId, iStructDefId);

      doCheckInCheckOutEvent.EnteredBy = SysSecurity.UserId;
      doCheckInCheckOutEvent.EventTimestamp.SetValue(DateTime.Now.ToUniversalTime());
      doCheckInCheckOutEvent.OperationType.SetValue(CheckInCheckOutTypeCheckIn);
      doCheckInCheckOutEvent.UserComment.SetValue(sCheckInComment);
      doCheckInCheckOutEvent.BridgeId.SetValue(iBridgeId);
      doCheckInCheckOutEvent.StructDefId.SetValue((short)iStructDefId);

      if (!doEventManager.Save(doCheckInCheckOutEvent))
      {
        SysError.Add("Unable to check-in structure definition. Creating new Check-in event failed.", "CheckInStructDef", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 301);
        return false;
      }

      IDoCheckedOutStructDefDataControl doCheckedOutStructDefDataControl = doCheckedOutStructDef;
      
      // The row is deleted by its own check-out ID, not by the bridge/definition pair.
      if (!doCheckedOutStructDefManager.Delete(doCheckedOutStructDefDataControl.StructDefCheckOutId))
      {
        SysError.Add("Unable to check-in structure definition. Deleting checked out bridge record failed.", "CheckInStructDef", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 308);
        return false;
      }

      // Update the edit mode on the in-memory bridge
      if (this.m_OpenBridgesIdMap.ContainsKey(iBridgeId))
      {
        foreach (DoStructDef doStructDef in this.m_OpenBridgesIdMap[iBridgeId].StructDefList)
        {
          if (doStructDef.StructDefId == iStructDefId)
          {
            doStructDef.SetReadOnly(true, true);
            ((IDoCheckInCheckOutObject)doStructDef).SetCheckedOutByCurrentUser(false);
            ((IDoCheckInCheckOutObject)doStructDef).SetCheckedOutUserId(null);
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Check in all structure definitions.
    /// </summary>
    /// <param name="iBridgeId">The bridge ID.</param>
    /// <param name="sCheckInComment">the comment to include.</param>
    /// <returns>Success or failure.</returns>
    public bool CheckInAllStructDefs(int iBridgeId, string sCheckInComment)
    {
      var checkOutStructDefManager = BRIDGEWare.GetManager<DoCheckedOutStructDefManager>();
      // A null result is treated as "nothing checked out". An empty list takes the loop path and
      // also succeeds.
      var checkedOutStructDefs = checkOutStructDefManager.RetrieveByBridgeId(iBridgeId);
      
      if (checkedOutStructDefs == null)
      {
        // There are no structure definitions checked out, so they are all considered checked in.
        return true;
      }

      bool bSuccess = true;
      foreach (DoCheckedOutStructDef doCheckedOutStructDef in checkedOutStructDefs)
      {
        int iTempBridgeId = doCheckedOutStructDef.BridgeId;
        // Each row's own bridge ID is used rather than the argument. Both come from the same
        // RetrieveByBridgeId query.
        int iStructDefId  = doCheckedOutStructDef.StructDefId;

        // Because of the && short-circuit, the first failed check-in stops any further check-in
        // attempts. The loop still runs to the end, but it calls nothing more. Each check-in still
        // needs the caller to own the definition or hold admin rights.
        bSuccess = bSuccess && CheckInStructDef(iTempBridgeId, iStructDefId, sCheckInComment);
      }

      if (!bSuccess)
      {
        SysError.Add("Unable to check-in all structure definitions.", "CheckInAllStructDefs", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 352);
      }
      return bSuccess;
    }

    /// <summary>
    /// Determines if a user is authorized to checkout a bridge.
    /// </summary>
    /// <param name="iUserId">The user identifier.</param>
    /// <param name="iBridgeId">The bridge identifier.</param>
    /// <returns>True if the authorization exists, false otherwise.</returns>
    public bool IsUserAuthorizedToCheckOutBridge(int iUserId, int iBridgeId)
    {
      DoCheckOutAuthorizationManager doCheckOutAuthorizationManager = BRIDGEWare.GetManager<DoCheckOutAuthorizationManager>();

      // Authorization is a per-user, per-bridge record. Its presence alone grants the right, and
      // general privileges are checked separately by the callers.
      DoCheckOutAuthorization doCheckOutAuthorization = doCheckOutAuthorizationManager.RetrieveByUserIdAndBridgeId(iUserId, iBridgeId);
      if (doCheckOutAuthorization == null)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Determine if bridge is available for check out.
    /// </summary>
    /// <param name="iBridgeId">The bridge Id of the bridge to checkout.</param>
    /// <returns>Success or failure.</returns>
    public bool IsBridgeAvailableForCheckOut(int iBridgeId)
    {
      DoCheckedOutBridgeManager doCheckedOutBridgeManager = BRIDGEWare.GetManager<DoCheckedOutBridgeManager>();

      // Any checked-out-bridge row, whoever owns it, makes the bridge unavailable. This includes
      // rows owned by the current user.
      DoCheckedOutBridge doCheckedOutBridge = doCheckedOutBridgeManager.RetrieveByBridgeId(iBridgeId);
      if (doCheckedOutBridge != null)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Determine if structure definition is available for check out.
    /// </summary>
    /// <param name="iBridgeId">The bridge Id.</param>
    /// <param name="iStructDefId">Structure definition Id.</param>
    /// <returns>Success or failure.</returns>
    public bool IsStructDefAvailableForCheckOut(int iBridgeId, int iStructDefId)
    {
      // No structure definition can be checked out if the bridge is not available.
      if (!this.IsBridgeAvailableForCheckOut(iBridgeId))
      {
        return false;
      }

      DoCheckedOutStructDefManager doCheckedOutStructDefManager = BRIDGEWare.GetManager<DoCheckedOutStructDefManager>();

      DoCheckedOutStructDef doCheckedOutStructDef = doCheckedOutStructDefManager.Retrieve(iBridgeId, iStructDefId);
      if (doCheckedOutStructDef != null)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Determine if bridge is checked out.
    /// </summary>
    /// <param name="iBridgeId">The bridge Id.</param>
    /// <returns>Success or failure.</returns>
    public bool IsBridgeCheckedOut(int iBridgeId)
    {
      int? iUserId;
      return IsBridgeCheckedOut(iBridgeId, out iUserId);
    }

    /// <summary>
    /// Determine if bridge is checked out.
    /// </summary>
    /// <param name="iBridgeId">The bridge Id.</param>
    /// <param name="iUserId">The User Id that has the bridge checked out.</param>
    /// <returns>Success or failure.</returns>
    public bool IsBridgeCheckedOut(int iBridgeId, out int? iUserId)
    {
      iUserId = null;

      DoBridgeCheckoutStatusViewManager doBridgeCheckoutStatusViewManager = BRIDGEWare.GetManager<DoBridgeCheckoutStatusViewManager>();

      // The status view returns one row per check-out for the bridge. A row with a null
      // StructDefId is the bridge check-out, and other rows are structure-definition check-outs.
      var checkoutStatusList = doBridgeCheckoutStatusViewManager.Retrieve(iBridgeId);
      // An error from the view and "not checked out" give the same false result. Callers cannot
      // tell them apart.
      if (checkoutStatusList == null)
      {
        // null indiciates some error. This might be null if bridgeId is wrong value.
        return false;
      }

      if (checkoutStatusList.Count == 0)
      {
        // There are no check-out records, so the bridge is not checked out.
        return false;
      }

      foreach (DoBridgeCheckoutStatusView doBridgeCheckoutStatusView in checkoutStatusList)
      {
        if (doBridgeCheckoutStatusView.StructDefId.IsNull())
        {
          // A record without a structure definition is the check-out record of the bridge.
          iUserId = doBridgeCheckoutStatusView.PersonId.GetValue();
          return true;
        }
      }

      return false;
    }
    
    /// <summary>
    /// Are there any structure definition checked out to others.
    /// </summary>
    /// <param name="iBridgeId">The bridge Id.</param>
    /// <returns>True if atleast one of the structure definitions is checked out to others, false otherwise.</returns>
    public bool AreStructDefsCheckedOutToOthers(int iBridgeId)
    {
      DoBridgeCheckoutStatusViewManager doBridgeCheckoutStatusViewManager = BRIDGEWare.GetManager<DoBridgeCheckoutStatusViewManager>();

      var checkoutStatusList = doBridgeCheckoutStatusViewManager.Retrieve(iBridgeId);
      if (checkoutStatusList == null)
      {
        // null indiciates some error. This might be null if bridgeId is wrong value.
        return false;
      }

      if (checkoutStatusList.Count == 0)
      {
        // There are no check-out records, so nothing is checked out.
        return false;
      }

      foreach (DoBridgeCheckoutStatusView doBridgeCheckoutStatusView in checkoutStatusList)
      {
        // Structure-definition rows owned by the current user are ignored. This lets users check
        // out a bridge whose definitions they already hold, and CheckOutBridge then checks those
        // definitions in.
        if (!doBridgeCheckoutStatusView.StructDefId.IsNull() && doBridgeCheckoutStatusView.PersonId.GetValue() != SysSecurity.UserId)
        {
          // This structure definition is checked out to others. Return true immediately don't bother checking others.
          return true;
        }
      }

      return false;
    }


    /// <summary>
    /// Are there any structure definition checked out?
    /// </summary>
    /// <param name="iBridgeId">The bridge Id.</param>
    /// <returns>True if atleast one of the structure definitions is checked out, false otherwise.</returns>
    public bool AreStructDefsCheckedOut(int iBridgeId)
    {
      DoBridgeCheckoutStatusViewManager doBridgeCheckoutStatusViewManager = BRIDGEWare.GetManager<DoBridgeCheckoutStatusViewManager>();

      var checkoutStatusList = doBridgeCheckoutStatusViewManager.Retrieve(iBridgeId);
      if (checkoutStatusList == null)
      {
        // null indiciates some error. This might be null if bridgeId is wrong value.
        return false;
      }

      if (checkoutStatusList.Count == 0)
      {
        // There are no check-out records, so nothing is checked out.
        return false;
      }

      foreach (DoBridgeCheckoutStatusView doBridgeCheckoutStatusView in checkoutStatusList)
      {
        if (!doBridgeCheckoutStatusView.StructDefId.IsNull())
        {
          // Yes, this structure definition is checked out. Return true immediately don't bother checking others.
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Determine if structure definition is checked out.
    /// </summary>
    /// <param name="iBridgeId">The bridge id.</param>
    /// <param name="iStructDefId">The structure definition id.</param>
    /// <returns>Success or failure.</returns>
    public bool IsStructDefCheckedOut(int iBridgeId, int iStructDefId)
    {
      int? iUserId;
      return IsStructDefCheckedOut(iBridgeId, iStructDefId, out iUserId);
    }

    /// <summary>
    /// Determine if structure definition is checked out.
    /// </summary>
    /// <param name="iBridgeId">Checked-out bridge ID.</param>
    /// <param name="iStructDefId">Checked-out structure definition ID.</param>
    /// <param name="iUserId">Check-out ownwer ID.</param>
    /// <returns>Success or failure.</returns>
    public bool IsStructDefCheckedOut(int iBridgeId, int iStructDefId, out int? iUserId)
    {
      iUserId = null;

      DoBridgeCheckoutStatusViewManager doBridgeCheckoutStatusViewManager = BRIDGEWare.GetManager<DoBridgeCheckoutStatusViewManager>();

      // A row existing for the bridge/definition pair means it is checked out. The owner comes
      // from that row's PersonId.
      DoBridgeCheckoutStatusView doBridgeCheckoutStatusView = doBridgeCheckoutStatusViewManager.Retrieve(iBridgeId, iStructDefId);

      if (doBridgeCheckoutStatusView == null)
      {
        // The structure definition was not found, so it is not checked out
        return false;
      }

      iUserId = doBridgeCheckoutStatusView.PersonId.GetValue();
      return true;
    }

    /// <summary>
    /// Determine if bridge definition is protected.
    /// </summary>
    /// <param name="iBridgeId">The bridge id.</param>
    /// <returns>Success or failure.</returns>
    public bool IsBridgeDescriptionProtected(int iBridgeId)
    {
      DateTime dtLockGMT = DateTime.MinValue;
      return this.IsBridgeDescriptionProtected(iBridgeId, out dtLockGMT);
    }

    /// <summary>
    /// Determine if bridge definition is protected.
    /// </summary>
    /// <param name="iBridgeId">The bridge id.</param>
    /// <param name="dtLockGMT">The protection GMT timestamp.</param>
    /// <returns>Success or failure.</returns>
    public bool IsBridgeDescriptionProtected(int iBridgeId, out DateTime dtLockGMT)
    {
      dtLockGMT = DateTime.MinValue;

      DoBridgeExchangeManager doBridgeExchangeManager = BRIDGEWare.GetManager<DoBridgeExchangeManager>();
      // Only the latest exchange record counts, and protection is one kind of exchange record. Any
      // later export or import record therefore hides an earlier protection.
      DoBridgeExchange doBridgeExchange = doBridgeExchangeManager.RetrieveLatestExchangeRecord(iBridgeId);
      if (doBridgeExchange == null)
      {
        // The bridge has no exchange/protection records so it is not protected.
        return false;
      }

      if (doBridgeExchange.BridgeExchangeType.GetValue() == BridgeExchangeTypeProtection)
      {
        DateTime exchangeTimestamp = doBridgeExchange.ExchangeTimestamp.GetValue();
        // The lock timestamp is set whenever the latest record is a protection record, even an
        // unprotect one. Callers must use the return value, not the timestamp, to decide whether
        // the bridge is protected.
        dtLockGMT = exchangeTimestamp;

        if (doBridgeExchange.ActionType.GetValue() == BridgeExchangeActionProtected)
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Protect a bridge.
    /// </summary>
    /// <param name="iBridgeId">The bridge ID.</param>
    /// <returns>True if successful, false otherwise.</returns>
    public bool ProtectBridge(int iBridgeId)
    {
      if (!this.CanUserProtectBridge(SysSecurity.UserId, iBridgeId))
      {
        return false;
      }

      DoBridgeExchangeManager doBridgeExchangeManager = BRIDGEWare.GetManager<DoBridgeExchangeManager>();
      // Protection is allowed with no history, or when the latest record is a protection-type
      // unprotect. Any other latest record, including an exchange action, blocks it.
      DoBridgeExchange doBridgeExchange = doBridgeExchangeManager.RetrieveLatestExchangeRecord(iBridgeId);
      if (doBridgeExchange != null)
      {
        if (doBridgeExchange.ActionType.GetValue() != BridgeExchangeActionUnprotected)
        {
          SysError.Add("The bridge has not been marked unprotected.", "ProtectBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 527);
          return false;
        }

        if (doBridgeExchange.BridgeExchangeType.GetValue() != BridgeExchangeTypeProtection)
        {
          SysError.Add("Unexpected bridge protection state.", "ProtectBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 533);
          return false;
        }
      }
      // The helper is built with null settings. Protect and unprotect do not use exchange comments
      // or a check-out event ID.
      BridgeExchangeAndProtectionHelper bridgeExchangeAndProtectionHelper = new BridgeExchangeAndProtectionHelper(null);
      if (!bridgeExchangeAndProtectionHelper.ProtectBridge(iBridgeId))
      {
        SysError.Add("Failed to protect bridge. Unable to save bridge protection data.", "ProtectBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 541);
        return false;
      }

      return true;
    }

    /// <summary>
    /// Unprotect a bridge.
    /// </summary>
    /// <param name="iBridgeId">The bridge ID.</param>
    /// <returns>True if successful, false otherwise.</returns>
    public bool UnprotectBridge(int iBridgeId)
    {
      if (!this.CanUserUnprotectBridge(SysSecurity.UserId, iBridgeId))
      {
        return false;
      }

      // Retrieve the last locking info
      DoBridgeExchangeManager doBridgeExchangeManager = BRIDGEWare.GetManager<DoBridgeExchangeManager>();

      // Unprotect needs the latest record to be exactly a protection-type Protected action. This
      // mirrors the ProtectBridge rules.
      DoBridgeExchange doBridgeExchange = doBridgeExchangeManager.RetrieveLatestExchangeRecord(iBridgeId);
      if (doBridgeExchange == null)
      {
        SysError.Add("The bridge has not been marked protected.", "UnprotectBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 559);
        return false;
      }

      if (doBridgeExchange.ActionType.GetValue() != BridgeExchangeActionProtected)
      {
        SysError.Add("The bridge has not been marked protected.", "UnprotectBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 565);
        return false;
      }

      if (doBridgeExchange.BridgeExchangeType.GetValue() != BridgeExchangeTypeProtection)
      {
        SysError.Add("Unexpected bridge protection state.", "UnprotectBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 571);
        return false;
      }

      BridgeExchangeAndProtectionHelper bridgeExchangeAndProtectionHelper = new BridgeExchangeAndProtectionHelper(null);
      if (!bridgeExchangeAndProtectionHelper.UnprotectBridge(iBridgeId))
      {
        SysError.Add("Failed to unprotect bridge. Unable to save bridge protection data.", "UnprotectBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 578);
        return false;
      }

      return true;
    }

    /// <summary>
    /// Check out protected bridge.
    /// </summary>
    /// <param name="iBridgeId">The bridge ID.</param>
    /// <returns>True if successful, false otherwise.</returns>
    public bool CheckOutProtectedBridge(int iBridgeId)
    {
      DateTime dtLockGMT;
      // A protected bridge is checked out through the normal check-out path, which runs its own
      // authorization checks again. The protection record is then linked to the check-out event.
      if (!IsBridgeDescriptionProtected(iBridgeId, out dtLockGMT))
      {
        SysError.Add("Unable to check-out bridge, the bridge description is not protected.", "CheckOutProtectedBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 590);
        return false;
      }

      if (!IsUserAuthorizedToCheckOutBridge(SysSecurity.UserId, iBridgeId))
      {
        SysError.Add("User is not authorized to check-out this bridge.", "CheckOutProtectedBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 597);
        return false;
      }

      if (!IsBridgeAvailableForCheckOut(iBridgeId))
      {
        SysError.Add("Cannot check-out bridge.", "CheckOutProtectedBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 604);
        return false;
      }

      DoCheckInCheckOutEvent doCheckInCheckOutEvent = null;
      if (!CheckOutBridge(iBridgeId, "Protected bridge checked-out.", out doCheckInCheckOutEvent))
      {
        SysError.Add("Unable to check-out bridge.", "CheckOutProtectedBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 612);
        return false;
      }

      // Update the check out event
      DoBridgeExchangeManager doBridgeExchangeManager = BRIDGEWare.GetManager<DoBridgeExchangeManager>();

      // The protection record is re-read after check-out so that the event is attached to the
      // latest record. If this part fails, the bridge stays checked out without a linked
      // protection record.
      DoBridgeExchange doBridgeExchange = doBridgeExchangeManager.RetrieveLatestExchangeRecord(iBridgeId);
      if (doBridgeExchange != null)
      {
        // An event ID of zero or less means the event was never given a database ID. A true result
        // from CheckOutBridge should not allow that, so this is a guard.
        if (((IDoCheckInCheckOutEventDataControl)doCheckInCheckOutEvent).EventId <= 0)
        {
          SysError.Add("Unable to checkout protected bridge. Unable to create a check-out event.", "CheckOutProtectedBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 625);
          return false;
        }
        doBridgeExchange.SetCheckInOutEvent(doCheckInCheckOutEvent);
        if (!doBridgeExchangeManager.Save(doBridgeExchange))
        {
          SysError.Add("Unable to checkout protected bridge. Unable to save bridge protection data.", "CheckOutProtectedBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 633);
          return false;
        }
      }
      else
      {
        SysError.Add("Unable to checkout protected bridge. Unable to find bridge protection record.", "CheckOutProtectedBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 639);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Check in protected bridge.
    /// </summary>
    /// <param name="iBridgeId">The bridge ID.</param>
    /// <returns>True if successful, false otherwise.</returns>
    public bool CheckInProtectedBridge(int iBridgeId)
    {
      // Check-in mirrors check-out. It needs an active protection, the user's check-out
      // authorization, and either ownership or full admin rights. CheckInBridge then repeats these
      // checks.
      DateTime dtLockGMT = DateTime.MinValue;
      if (!IsBridgeDescriptionProtected(iBridgeId, out dtLockGMT))
      {
        SysError.Add("Unable to check-in bridge, the bridge description is not protected.", "CheckInProtectedBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 651);
        return false;
      }

      if (!IsUserAuthorizedToCheckOutBridge(SysSecurity.UserId, iBridgeId))
      {
        SysError.Add("User is not authorized to check-in this bridge.", "CheckInProtectedBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 658);
        return false;
      }

      int? iUserId;
      if (!IsBridgeCheckedOut(iBridgeId, out iUserId))
      {
        SysError.Add("Unable to checkin bridge. The bridge is not checked-out.", "CheckInProtectedBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 666);
        return false;
      }

      // Check that the user is the person who owns the bridge, if they are not the owner then we need to check
      // that they have admin privileges before allowing them to check the bridge in.
      if (SysSecurity.UserId != iUserId)
      {
        // Admin override needs all four rights (create, read, write and delete) on the
        // security-administration privilege. Any one missing blocks the check-in.
        if (!SysSecurity.CanCreate(SecurityAdministrationPrivilege) ||
            !SysSecurity.CanRead(SecurityAdministrationPrivilege) ||
            !SysSecurity.CanWrite(SecurityAdministrationPrivilege) ||
            !SysSecurity.CanDelete(SecurityAdministrationPrivilege))
        {
          SysError.Add("Unable to check-in a bridge that is checked-out by another user.", "CheckInProtectedBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 678);
          return false;
        }
      }

      if (!CheckInBridge(iBridgeId, "Protected bridge checked-in."))
      {
        SysError.Add("Unable to check-in bridge.", "CheckInProtectedBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 686);
        return false;
      }

      DoBridgeExchangeManager doBridgeExchangeManager = BRIDGEWare.GetManager<DoBridgeExchangeManager>();
      DoBridgeExchange doBridgeExchange = doBridgeExchangeManager.RetrieveLatestExchangeRecord(iBridgeId);
      if (doBridgeExchange != null)
      {
        // The protection record is unlinked from its check-out event only after the check-in
        // succeeds. Protection stays in place while the check-out link is cleared.
        doBridgeExchange.SetCheckInOutEvent(null);

        if (!doBridgeExchangeManager.Save(doBridgeExchange))
        {
          SysError.Add("Unable to check-in protected bridge. Unable to save bridge exchange changes.", "CheckInProtectedBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 700);
          return false;
        }
      }
      else
      {
        SysError.Add("Unable to check-in protected bridge. Unable to find bridge protection record.", "CheckInProtectedBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 706);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Determine if the bridge is being exchanged.
    /// </summary>
    /// <param name="iBridgeId">The bridge ID.</param>
    /// <param name="dtExchangeGMT">The exchange GMT timestamp.</param>
    /// <returns>True if the bridge is being exchanged, false otherwise.</returns>
    public bool IsBridgeBeingExchanged(int iBridgeId, out DateTime dtExchangeGMT)
    {
      // The timestamp is only meaningful when a latest exchange record exists. Otherwise it stays
      // MinValue.
      dtExchangeGMT = DateTime.MinValue;

      DoBridgeExchangeManager doBridgeExchangeManager = BRIDGEWare.GetManager<DoBridgeExchangeManager>();
      DoBridgeExchange doBridgeExchange = doBridgeExchangeManager.RetrieveLatestExchangeRecord(iBridgeId);

      if (doBridgeExchange == null)
      {
        // This bridge is not being exchanged right now. 
        // And it was never marked for exchange.
        return false;
      }

      // The exchange timestamp.
      dtExchangeGMT = doBridgeExchange.ExchangeTimestamp.GetValue();

      // The same record means different things at each end of the exchange. In the repository, an
      // exported ExportNoExport bridge is out with an agency. At the agency, an imported one is
      // the copy being worked on. The repository/agency states that return true with an error mark
      // a database whose role was switched mid-exchange.
      if (SysSecurity.IsDatabaseRepository)
      {
        // Repository only options.
        if (doBridgeExchange.BridgeExchangeType.GetValue() == BridgeExchangeTypeExportExport)
        {
          if (doBridgeExchange.ActionType.GetValue() == BridgeExchangeActionExported)
          {
            return false;
          }
          if (doBridgeExchange.ActionType.GetValue() == BridgeExchangeActionImported)
          {
            return false;
          }
          return false;
        }
        else if (doBridgeExchange.BridgeExchangeType.GetValue() == BridgeExchangeTypeExportNoExport)
        {
          if (doBridgeExchange.ActionType.GetValue() == BridgeExchangeActionExported)
          {
            // Bridge is currently being exchanged.
            return true;
          }
          if (doBridgeExchange.ActionType.GetValue() == BridgeExchangeActionImported)
          {
            SysError.Add("This database was a EXCHANGE database and was later switched to REPOSITORY database but the bridge exchange process was not completed for this bridge."
              , "IsBridgeBeingExchanged", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 751);
            // When a database was a exchange environment, and then switches to repository, we get into this situation.
            // The bridge exchange process was not completed.
            return true;
          }
          return false;
        }
        else if (doBridgeExchange.BridgeExchangeType.GetValue() == BridgeExchangeTypeNoExportExport)
        {
          if (doBridgeExchange.ActionType.GetValue() == BridgeExchangeActionExported)
          {
            return false;
          }
          if (doBridgeExchange.ActionType.GetValue() == BridgeExchangeActionImported)
          {
            SysError.Add("This database was a EXCHANGE database and was later switched to REPOSITORY database but the bridge exchange process was not completed for this bridge."
              , "IsBridgeBeingExchanged", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 767);
            // The bridge exchange process was not completed.
            return true;
          }
          return false;
        }
      }
      else
      {
        // Agency only options.
        if (doBridgeExchange.BridgeExchangeType.GetValue() == BridgeExchangeTypeExportExport)
        {
          if (doBridgeExchange.ActionType.GetValue() == BridgeExchangeActionExported)
          {
            return false;
          }
          if (doBridgeExchange.ActionType.GetValue() == BridgeExchangeActionImported)
          {
            return false;
          }
          return false;
        }
        else if (doBridgeExchange.BridgeExchangeType.GetValue() == BridgeExchangeTypeExportNoExport)
        {
          if (doBridgeExchange.ActionType.GetValue() == BridgeExchangeActionExported)
          {
            SysError.Add("This database was a REPOSITORY database and was later switched to EXCHANGE database but the bridge exchange process was not completed for this bridge."
                , "IsBridgeBeingExchanged", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 799);
            // When a database was a repository, and then switches to exchange, we get into this situation.
            // The bridge exchange process was not completed.
            return true;
          }
          if (doBridgeExchange.ActionType.GetValue() == BridgeExchangeActionImported)
          {
            // Bridge is currently being exchanged.
            return true;
          }
          return false;
        }
        else if (doBridgeExchange.BridgeExchangeType.GetValue() == BridgeExchangeTypeNoExportExport)
        {
          if (doBridgeExchange.ActionType.GetValue() == BridgeExchangeActionExported)
          {
            return false;
          }
          if (doBridgeExchange.ActionType.GetValue() == BridgeExchangeActionImported)
          {
            // Bridge is currently being exchanged.
            return true;
          }
          return false;
        }
      }
      // Protection records and unknown types fall through to here and do not count as an exchange.
      return false;
    }

    /// <summary>
    /// Cancel the bridge exchange. 
    /// This action will cause bridge to lose Protection and Checkout status.
    /// </summary>
    /// <param name="iBridgeId">Bridge ID.</param>
    /// <returns>True if success, false otherwise.</returns>
    public bool CancelBridgeExchange(int iBridgeId)
    {
      // Cancelling is a repository-only action. It needs the bridge out of memory, in exchange,
      // not protected, and with the latest record an Exported action.
      if (!SysSecurity.IsDatabaseRepository)
      {
        SysError.Add("The database is not a repository.", "CancelBridgeExchange", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 835);
        return false;
      }

      // A cached bridge would keep its read-only state and stale payload after the exchange state
      // changes, so the operation is refused rather than leaving the cache inconsistent.
      if (this.IsBridgeLoaded(iBridgeId))
      {
        SysError.Add("Unable to exchange a bridge that is in memory.", "CancelBridgeExchange", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 841);
        return false;
      }

      DateTime dtLockGMT = DateTime.MinValue;
      if (!IsBridgeBeingExchanged(iBridgeId, out dtLockGMT))
      {
        SysError.Add("Bridge is not being exchanged.", "CancelBridgeExchange", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 848);
        return false;
      }

      if (IsBridgeDescriptionProtected(iBridgeId, out dtLockGMT))
      {
        SysError.Add("Bridge is locked.", "CancelBridgeExchange", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 854);
        return false;
      }

      DoBridgeExchangeManager doBridgeExchangeManager = BRIDGEWare.GetManager<DoBridgeExchangeManager>();

      DoBridgeExchange doBridgeExchange = doBridgeExchangeManager.RetrieveLatestExchangeRecord(iBridgeId);
      if (doBridgeExchange != null)
      {
        if (doBridgeExchange.ActionType.GetValue() != BridgeExchangeActionExported)
        {
          SysError.Add("The bridge has not been exported.", "CancelBridgeExchange", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 866);
          return false;
        }
      }
      else
      {
        SysError.Add("Cannot cancel bridge exchange. The bridge is not being exchanged.", "CancelBridgeExchange", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 872);
        return false;
      }

      // Since this bridge is no longer in memory, mark the action as cancelled, this will give the ability to exchange the bridge.
      BridgeExchangeAndProtectionHelper bridgeExchangeAndProtectionHelper = new BridgeExchangeAndProtectionHelper(null);
      // The exchange is marked cancelled before check-in. If check-in then fails, the exchange is
      // already cancelled and the bridge is still checked out.
      if (!bridgeExchangeAndProtectionHelper.CancelRepository(iBridgeId))
      {
        SysError.Add("Failed to exchange bridge. Unable to save bridge exchange data.", "CancelBridgeExchange", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 880);
        return false;
      }

      // Check-in the bridge as well.
      if (!CheckInBridge(iBridgeId, "Checked in after bridge exchange cancelled."))
      {
        SysError.Add("Unable to check-in bridge.", "CancelBridgeExchange", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 887);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Import a bridge from an XML file.
    /// </summary>
    /// <param name="sFilePath">Path of the file to import the bridge from.</param>
    /// <returns>A new DoBridge instance, or null on failure.</returns>
    public DoBridge ImportBridge(string sFilePath)
    {
      BridgeImportDriver bridgeImportDriver = new BridgeImportDriver(new ImportExportSettings());
      return bridgeImportDriver.Import(sFilePath);
    }

    /// <summary>
    /// Export a bridge to an XML file.
    /// </summary>
    /// <param name="doBridge">The bridge object.</param>
    /// <param name="sFilePath">Path of the file to export the bridge to.</param>
    /// <returns>Success or failure of the export.</returns>
    public bool ExportBridge(DoBridge doBridge, string sFilePath)
    {
      BridgeExportDriver bridgeExportDriver = new BridgeExportDriver(new ImportExportSettings());
      return bridgeExportDriver.Export(doBridge, sFilePath);
    }

    /// <summary>
    /// Retrieve from open objects without a database hit.
    /// </summary>
    protected override DoObjectBase PreRetrieve(object obj)
    {
      // The key type decides the map. int is the bridge ID and string is the bridge name. Any
      // other type, and blank names, fall through to a database retrieve.
      if (obj is int)
      {
        int iPrimaryKey = (int)obj;
        if (m_OpenBridgesIdMap.ContainsKey(iPrimaryKey))
        {
          return m_OpenBridgesIdMap[iPrimaryKey];
        }
      }
      else if (obj is string)
      {
        string sName = (string)obj;
        if (!String.IsNullOrWhiteSpace(sName))
        {
          if (m_OpenBridgesNameMap.ContainsKey(sName))
          {
            return m_OpenBridgesNameMap[sName];
          }
        }
      }

      return null;
    }

    /// <summary>
    /// There is no blank-key guard here, unlike the name lookup. A null agency code throws from
    /// ContainsKey.
    /// </summary>
    protected DoBridge PreRetrieveByAgencyCode(string sAgencyCode)
    {
      if (m_OpenBridgesAgencyCodeMap.ContainsKey(sAgencyCode))
      {
        return m_OpenBridgesAgencyCodeMap[sAgencyCode];
      }

      return null;
    }

    /// <summary>
    /// Perform additional actions on open objects after retrieving.
    /// </summary>
    protected override void PostRetrieve(object obj)
    {
      // Read-only state is applied before caching, so cached bridges always reflect the check-out
      // and exchange state at load time.
      DoBridge doBridge = (DoBridge)obj;

      // Set read only if this bridge is checked out or protected.
      int iBridgeId = ((IDoBridgeDataControl)doBridge).BridgeId;
      // If read-only cannot be applied, the bridge is not cached and the errors are reported
      // immediately. This path is not reachable while ApplyReadOnly only returns true.
      if (!this.ApplyReadOnly(iBridgeId, doBridge))
      {
        SysError.Add("Error in applying read-only in post Retrieve method!", "PostRetrieve", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 961);
        SysError.ReportErrors();
        return;
      }

      string sBridgeName = doBridge.Name.GetValue();
      string sAgencyCode = doBridge.AgencyCode.GetValue();
      // Each key is added only if absent. When two open bridges share a name or agency code, the
      // first one keeps the key, and later lookups by that key return it.
      if (!m_OpenBridgesIdMap.ContainsKey(iBridgeId))
      {
        m_OpenBridgesIdMap.Add(iBridgeId, doBridge);
      }
      if (!String.IsNullOrWhiteSpace(sBridgeName) && !m_OpenBridgesNameMap.ContainsKey(sBridgeName))
      {
        m_OpenBridgesNameMap.Add(sBridgeName, doBridge);
      }
      if (!String.IsNullOrWhiteSpace(sAgencyCode) && !m_OpenBridgesAgencyCodeMap.ContainsKey(sAgencyCode))
      {
        m_OpenBridgesAgencyCodeMap.Add(sAgencyCode, doBridge);
      }
    }

    /// <summary>
    /// Perform additional actions before deleting.
    /// </summary>
    protected override bool PreDelete(object obj)
    {
      // The key is assumed to be the int bridge ID, and any other type throws on the cast.
      int iPrimaryKey = (int)obj;

      // Check privileges just as though the bridge was retrieved.  This allows removing unexpected objects from the edit view when not fully populated from the query.
      if (!SysSecurity.CanDelete(BridgePrivilege) || !SysSecurity.CanDelete(CheckedOutBridgePrivilege))
      {
        SysError.Add("Cannot Delete Bridge. \r\nUser does not have " + SysSecurity.GetPrivilegeName(BridgePrivilege) + " and/or " + SysSecurity.GetPrivilegeName(CheckedOutBridgePrivilege) + " Delete privileges.", "PreDelete", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 986);
        return false;
      }

      // Bridge cannot be exchanged or locked.
      DateTime dtLockGMT;
      // Exchange blocks deletion only in the repository. An agency database may delete a bridge it
      // received for exchange.
      if (this.IsBridgeBeingExchanged(iPrimaryKey, out dtLockGMT) && SysSecurity.IsDatabaseRepository)
      {
        SysError.Add("Bridge is being exchanged and cannot be deleted.", "PreDelete", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 992);
        return false;
      }
      else if (this.IsBridgeDescriptionProtected(iPrimaryKey, out dtLockGMT))
      {
        SysError.Add("Bridge is locked and cannot be deleted.", "PreDelete", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 998);
        return false;
      }

      // Make sure the bridge isn't checked-out by anybody before it's deleted.
      int? iUserId;
      // Any check-out, whether of the bridge or of a structure definition and whoever owns it,
      // blocks deletion.
      if (this.IsBridgeCheckedOut(iPrimaryKey, out iUserId) || this.AreStructDefsCheckedOut(iPrimaryKey))
      {
        SysError.Add("Bridge or one or more of its structure definitions are checked-out and cannot be deleted.", "PreDelete", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1005);
        return false;
      }

      return true;
    }

    /// <summary>
    /// Perform additional actions after deleting.
    /// </summary>
    protected override void PostDelete(object obj)
    {
      int iPrimaryKey = (int)obj;

      // The cache is purged the same way as in RemoveCachedBridge, but without the success result.
      if (m_OpenBridgesIdMap.ContainsKey(iPrimaryKey))
      {
        DoBridge doBridge = m_OpenBridgesIdMap[iPrimaryKey];
        string sBridgeName = doBridge.Name.GetValue();
        string sAgencyCode = doBridge.AgencyCode.GetValue();

        m_OpenBridgesIdMap.Remove(iPrimaryKey);
        if (!String.IsNullOrWhiteSpace(sBridgeName))
        {
          m_OpenBridgesNameMap.Remove(sBridgeName);
        }
        if (!String.IsNullOrWhiteSpace(sAgencyCode))
        {
          m_OpenBridgesAgencyCodeMap.Remove(sAgencyCode);
        }
      }
    }
    #endregion

    #region Business Methods
    /// <summary>
    /// Check whether user has the necessary authorization and privileges to check-out bridge.
    /// </summary>
    /// <param name="iPersonId">Person ID of the user.</param>
    /// <param name="iBridgeId">Bridge ID of the bridge.</param>
    /// <returns>Whether the user has necessary authorization and privileges to check-out bridge.</returns>
    protected bool CanUserCheckOutBridge(int iPersonId, int iBridgeId)
    {
      // check if the bridge is new and is not in the database yet
      if (iBridgeId <= 0)
      {
        SysError.Add("Cannot checkout bridge that is not saved to the database.", "CanUserCheckOutBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1035);
        return false;
      }
      
      // check if bridge checkout is enabled
      if (!SysSecurity.IsCheckoutEnabled)
      {
        SysError.Add("Unable to checkout bridge. Bridge Checkout is not enabled.", "CanUserCheckOutBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1042);
        return false;
      }

      // check that the user has the necessary privileges
      if (!this.IsUserAuthorizedToCheckOutBridge(iPersonId, iBridgeId))
      {
        SysError.Add("Unable to checkout bridge. The user is not authorized to checkout bridge.", "CanUserCheckOutBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1049);
        return false;
      }

      // Holding the check-out authorization is not enough. The user must also be able to write
      // bridges in general.
      if (!SysSecurity.CanWrite(BridgePrivilege))
      {
        SysError.Add("Unable to checkout bridge. The user is not allowed to modify bridge.", "CanUserCheckOutBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1056);
        return false;
      }

      // check that a bridge may be checked out
      if (!this.IsBridgeAvailableForCheckOut(iBridgeId))
      {
        SysError.Add("Unable to checkout bridge. The bridge is checked-out.", "CanUserCheckOutBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1063);
        return false;
      }

      // check that a bridge may be checked out
      if (this.AreStructDefsCheckedOutToOthers(iBridgeId))
      {
        SysError.Add("A bridge may not be checked out if any of its structure definitions are checked out by another user.", "CanUserCheckOutBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1070);
        return false;
      }

      return true;
    }

    /// <summary>
    /// Check whether user has the necessary authorization and privileges to check-out structure definition.
    /// </summary>
    /// <param name="iPersonId">The person id.</param>
    /// <param name="iBridgeId">The Bridge id.</param>
    /// <param name="iStructDefId">The structure definition id.</param>
    /// <returns>True if the user can checkout the structure definition, false otherwise.</returns>
    protected bool CanUserCheckOutStructDef(int iPersonId, int iBridgeId, int iStructDefId)
    {
      // Both IDs must be saved records. The message wording refers to the bridge for both cases.
      if (iBridgeId <= 0 || iStructDefId <= 0)
      {
        SysError.Add("Cannot checkout bridge that is not saved to the database.", "CanUserCheckOutStructDef", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1081);
        return false;
      }

      // check if bridge checkout is enabled
      if (!SysSecurity.IsCheckoutEnabled)
      {
        SysError.Add("Unable to checkout structure definition. Bridge Checkout is not enabled.", "CanUserCheckOutStructDef", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1088);
        return false;
      }

      // check that the user has the necessary privileges
      if (!this.IsUserAuthorizedToCheckOutBridge(iPersonId, iBridgeId))
      {
        SysError.Add("Unable to checkout structure definition. The user is not authorized to checkout bridge.", "CanUserCheckOutStructDef", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1095);
        return false;
      }

      if (!SysSecurity.CanWrite(BridgePrivilege))
      {
        SysError.Add("Unable to checkout structure definition. The user is not allowed to modify bridge.", "CanUserCheckOutStructDef", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1102);
        return false;
      }

      // check that a structure definition may be checked out
      if (!this.IsStructDefAvailableForCheckOut(iBridgeId, iStructDefId))
      {
        SysError.Add("Unable to checkout structure definition. The bridge is checked-out.", "CanUserCheckOutStructDef", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1109);
        return false;
      }

      int? iUserId;
      // This is reached only if the availability check passed, in which case the definition has no
      // check-out row. The owner-specific messages here can only appear if the view and the table
      // disagree.
      if (this.IsStructDefCheckedOut(iBridgeId, iStructDefId, out iUserId))
      {
        if (iUserId == SysSecurity.UserId)
        {
          SysError.Add("This structure definition is already checked-out.", "CanUserCheckOutStructDef", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1118);
        }
        else
        {
          SysError.Add("This structure definition is checked-out by another user.", "CanUserCheckOutStructDef", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1120);
        }
        return false;
      }

      return true;
    }

    /// <summary>
    /// Check whether user has the necessary authorization and privileges to check-in a bridge.
    /// </summary>
    /// <param name="iPersonId">Person ID of the user.</param>
    /// <param name="iBridgeId">Bridge ID of the bridge.</param>
    /// <returns>Whether the user has necessary authorization and privileges to check-in bridge.</returns>
    protected bool CanUserCheckInBridge(int iPersonId, int iBridgeId)
    {
      // The owner from IsBridgeCheckedOut is compared to iPersonId. A null owner never equals an
      // int, so it would need admin rights.
      int? iUserId = null;

      if (iBridgeId <= 0)
      {
        SysError.Add("Unable to check-in bridge that is not saved to the database.", "CanUserCheckInBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1134);
        return false;
      }

      // check if bridge checkout is enabled
      if (!SysSecurity.IsCheckoutEnabled)
      {
        SysError.Add("Unable to check-in bridge. Bridge Checkout is not enabled.", "CanUserCheckInBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1141);
        return false;
      }

      // check that the user has the necessary privileges
      if (!this.IsUserAuthorizedToCheckOutBridge(iPersonId, iBridgeId))
      {
        SysError.Add("Unable to check-in bridge. The user is not authorized to checkout bridge.", "CanUserCheckInBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1148);
        return false;
      }

      if (!SysSecurity.CanWrite(BridgePrivilege))
      {
        SysError.Add("Unable to check-in bridge. The user is not allowed to modify bridge.", "CanUserCheckInBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1155);
        return false;
      }

      // check that a bridge is actually checked out (if the userId is null, then it is not checked out)
      if (!this.IsBridgeCheckedOut(iBridgeId, out iUserId))
      {
        SysError.Add("Unable to check-in bridge. The bridge is not checked-out.", "CanUserCheckInBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1162);
        return false;
      }

      // check that the user is the person who owns the bridge, if they are not the owner then we need to check
      // that they have admin privileges before allowing them to check the bridge in.
      if (iUserId != iPersonId)
      {
        if (!SysSecurity.CanCreate(SecurityAdministrationPrivilege) || 
            !SysSecurity.CanRead(SecurityAdministrationPrivilege) || 
            !SysSecurity.CanWrite(SecurityAdministrationPrivilege) || 
            !SysSecurity.CanDelete(SecurityAdministrationPrivilege))
        {
          SysError.Add("Unable to check-in bridge. The bridge is checked out by another user.", "CanUserCheckInBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1173);
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Check whether user has the necessary authorization and privileges to check-in a structure definition.
    /// </summary>
    /// <param name="iPersonId">Person ID of the user.</param>
    /// <param name="iBridgeId">Bridge ID of the bridge.</param>
    /// <param name="iStructDefId">Structure definition ID.</param>
    /// <returns>Whether the user has necessary authorization and privileges to check-in structure definition.</returns>
    protected bool CanUserCheckInStructDef(int iPersonId, int iBridgeId, int iStructDefId)
    {
      int? iUserId = null;

      if (iBridgeId <= 0)
      {
        SysError.Add("Cannot check-in bridge that is not saved to the database.", "CanUserCheckInStructDef", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1186);
        return false;
      }


      // check if bridge checkout is enabled
      if (!SysSecurity.IsCheckoutEnabled)
      {
        SysError.Add("Unable to check-in bridge. Bridge Checkout is not enabled.", "CanUserCheckInStructDef", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1193);
        return false;
      }

      // check that the user has the necessary privileges
      if (!this.IsUserAuthorizedToCheckOutBridge(iPersonId, iBridgeId))
      {
        SysError.Add("Unable to check-in bridge. The user is not authorized to check-out bridge.", "CanUserCheckInStructDef", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1200);
        return false;
      }

      if (!SysSecurity.CanWrite(BridgePrivilege))
      {
        SysError.Add("Unable to check-in bridge. The user is not allowed to modify bridge.", "CanUserCheckInStructDef", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1207);
        return false;
      }

      // check that a structure definition is actually checked out (if the userId is null, then it is not checked out)
      if (!this.IsStructDefCheckedOut(iBridgeId, iStructDefId, out iUserId))
      {
        // Any definition check-out row satisfies this, regardless of whether the bridge itself is
        // checked out.
        SysError.Add("Unable to check-in bridge. The bridge is not checked-out.", "CanUserCheckInStructDef", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1214);
        return false;
      }

      // check that the user is the person who owns the bridge, if they are not the owner then we need to check
      // that they have admin privileges before allowing them to check the bridge in.
      if (iUserId != iPersonId)
      {
        if (!SysSecurity.CanCreate(SecurityAdministrationPrivilege) ||
            !SysSecurity.CanRead(SecurityAdministrationPrivilege) ||
            !SysSecurity.CanWrite(SecurityAdministrationPrivilege) ||
            !SysSecurity.CanDelete(SecurityAdministrationPrivilege))
        {
          SysError.Add("Unable to check-in structure definition. The structure definition is checked-out by another user.", "CanUserCheckInStructDef", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1225);
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Check whether user has the necessary authorization and privileges to protect bridge.
    /// </summary>
    /// <param name="iPersonId">Person ID of the user.</param>
    /// <param name="iBridgeId">Bridge ID.</param>
    /// <returns>Whether the user has necessary authorization and privileges to protect bridge.</returns>
    protected bool CanUserProtectBridge(int iPersonId, int iBridgeId)
    {
      // check if the bridge is new and is not in the database yet
      if (iBridgeId <= 0)
      {
        SysError.Add("Cannot lock bridge that is not saved to the database.", "CanUserProtectBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1237);
        return false;
      }

      // check if bridge checkout is enabled
      if (!SysSecurity.IsCheckoutEnabled)
      {
        SysError.Add("Unable to lock bridge. Bridge Checkout is not enabled.", "CanUserProtectBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1244);
        return false;
      }

      // Protection needs the check-out feature, the protection feature, the user's check-out
      // authorization, and create, read and write on the protection privilege.
      if (!SysSecurity.IsBridgeProtectionEnabled)
      {
        SysError.Add("Unable to lock bridge. Bridge Protection is not enabled.", "CanUserProtectBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1250);
        return false;
      }

      // check that the user has the necessary privileges
      if (!IsUserAuthorizedToCheckOutBridge(iPersonId, iBridgeId))
      {
        SysError.Add("Unable to lock bridge. The user is not authorized to check-out bridge.", "CanUserProtectBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1257);
        return false;
      }

      if (!SysSecurity.CanCreate(BridgeDescriptionProtectionPrivilege) ||
          !SysSecurity.CanRead(BridgeDescriptionProtectionPrivilege) ||
          !SysSecurity.CanWrite(BridgeDescriptionProtectionPrivilege))
      {
        SysError.Add("Unable to lock bridge description. The user does not have sufficient privileges.", "CanUserProtectBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1266);
        return false;
      }

      // A protected bridge must not be checked out by anyone at the moment of locking. Only
      // CheckOutProtectedBridge may check it out afterwards.
      if (!IsBridgeAvailableForCheckOut(iBridgeId))
      {
        SysError.Add("Unable to lock bridge. The bridge is checked-out.", "CanUserProtectBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1273);
        return false;
      }

      if (AreStructDefsCheckedOutToOthers(iBridgeId))
      {
        SysError.Add("A bridge description may not be locked if any of its structure definitions are checked out by another user.", "CanUserProtectBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1280);
        return false;
      }

      DateTime dtLockGMT = DateTime.MinValue;
      // Exchange is tested before protection. The helper records protection as an exchange record,
      // so the two states share one latest record.
      if (IsBridgeBeingExchanged(iBridgeId, out dtLockGMT))
      {
        SysError.Add("Cannot lock a bridge that is being exchanged.", "CanUserProtectBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1287);
        return false;
      }

      if (IsBridgeDescriptionProtected(iBridgeId, out dtLockGMT))
      {
        SysError.Add("Cannot lock a bridge that is already locked.", "CanUserProtectBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1294);
        return false;
      }

      return true;
    }

    /// <summary>
    /// Checks whether user has the necessary authorization and privileges to un-protect (unlock) a bridge for modification.
    /// </summary>
    /// <param name="iPersonId">Person ID of the user.</param>
    /// <param name="iBridgeId">Bridge ID.</param>
    /// <returns>Whether the user has necessary authorization and privileges to unprotect (unlock) bridge.</returns>
    protected bool CanUserUnprotectBridge(int iPersonId, int iBridgeId)
    {
      // check if the bridge is new and is not in the database yet
      if (iBridgeId <= 0)
      {
        SysError.Add("Cannot unlock bridge that is not saved to the database.", "CanUserUnprotectBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1305);
        return false;
      }

      // check if bridge checkout is enabled
      if (!SysSecurity.IsCheckoutEnabled)
      {
        SysError.Add("Unable to unlock bridge. Bridge Checkout is not enabled.", "CanUserUnprotectBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1312);
        return false;
      }

      if (!SysSecurity.IsBridgeProtectionEnabled)
      {
        SysError.Add("Unable to unlock bridge. Bridge Checkout is not enabled.", "CanUserUnprotectBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1318);
        return false;
      }

      // check that the user has the necessary privileges
      if (!IsUserAuthorizedToCheckOutBridge(iPersonId, iBridgeId))
      {
        SysError.Add("Unable to unlock bridge. The user is not authorized to check-out bridge.", "CanUserUnprotectBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1325);
        return false;
      }

      // Unlocking needs delete rather than create on the protection privilege. Unlike locking,
      // current check-outs do not block it.
      if (!SysSecurity.CanWrite(BridgeDescriptionProtectionPrivilege) ||
          !SysSecurity.CanRead(BridgeDescriptionProtectionPrivilege) ||
          !SysSecurity.CanDelete(BridgeDescriptionProtectionPrivilege))
      {
        SysError.Add("Unable to unlock bridge description. The user does not have sufficient privileges.", "CanUserUnprotectBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1334);
        return false;
      }

      DateTime dtLockGMT = DateTime.MinValue;
      if (IsBridgeBeingExchanged(iBridgeId, out dtLockGMT))
      {
        SysError.Add("Cannot unlock a bridge that is being exchanged.", "CanUserUnprotectBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1342);
        return false;
      }

      if (!IsBridgeDescriptionProtected(iBridgeId, out dtLockGMT))
      {
        SysError.Add("Cannot unlock a bridge that is not locked.", "CanUserUnprotectBridge", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1349);
        return false;
      }

      return true;
    }
 
    /// <summary>
    /// Apply read only based on checked out status or protection status.
    /// </summary>
    /// <param name="iBridgeId">The Bridge Identifier.</param>
    /// <param name="doBridge">The DoBridge domain object.</param>
    /// <returns>True if successful, false otherwise.</returns>
    protected bool ApplyReadOnly(int iBridgeId, DoBridge doBridge)
    {
      DateTime dtExchangeGMT = DateTime.MinValue;
      DateTime dtLockGMT = DateTime.MinValue;
      
      bool bBeingExchanged = false;
      bool bProtected = false;
      bool bCheckedOutToOtherOrIncomplete = false;

      // This stays null unless the bridge is not checked out and has definition check-outs. Its
      // non-null value selects the per-definition branch below.
      Dictionary<int, int?> structDefUserId = null;

      // 0. if this bridge is being exchanged at a repository then set read-only
      if (this.IsBridgeBeingExchanged(iBridgeId, out dtExchangeGMT))
      {
        bBeingExchanged = true;
      }
      else if (this.IsBridgeDescriptionProtected(iBridgeId, out dtLockGMT))
      {
        // 1. if this bridge's description is protected AND bridge is not checked out then set set read-only
        // This only applies to the bridge.
        bProtected = true;
      }

      // 2. if this task has check-outs enabled then check the check-out status
      if (SysSecurity.IsCheckoutEnabled)
      {
        int? iUserId;
        // When checkout is disabled, nothing below runs and the bridge is governed only by its
        // exchange or protection state.
        if (this.IsBridgeCheckedOut(iBridgeId, out iUserId))
        {
          if (iUserId == SysSecurity.UserId)
          {
            bCheckedOutToOtherOrIncomplete = false;

            ((IDoCheckInCheckOutObject)doBridge).SetCheckedOutByCurrentUser(true);
            ((IDoCheckInCheckOutObject)doBridge).SetCheckedOutUserId(iUserId);
            foreach (DoStructDef doStructDef in doBridge.StructDefList)
            {
              ((IDoCheckInCheckOutObject)doStructDef).SetCheckedOutByCurrentUser(true);
              ((IDoCheckInCheckOutObject)doStructDef).SetCheckedOutUserId(iUserId);
            }
          }
          else
          {
            // checked out to other, set read-only
            bCheckedOutToOtherOrIncomplete = true;

            ((IDoCheckInCheckOutObject)doBridge).SetCheckedOutByCurrentUser(false);
            ((IDoCheckInCheckOutObject)doBridge).SetCheckedOutUserId(iUserId);
            foreach (DoStructDef doStructDef in doBridge.StructDefList)
            {
              ((IDoCheckInCheckOutObject)doStructDef).SetCheckedOutByCurrentUser(false);
              ((IDoCheckInCheckOutObject)doStructDef).SetCheckedOutUserId(iUserId);
            }
          }
        }
        else 
        {
          // The bridge is actually NOT checked out..
          var checkoutStatusList = BRIDGEWare.GetManager<DoBridgeCheckoutStatusViewManager>().Retrieve(iBridgeId);
          // A null or empty status list means nothing is checked out. With checkout enabled, that
          // makes the whole bridge read-only until the user checks it out.
          if (checkoutStatusList != null && checkoutStatusList.Count > 0)
          {
            bCheckedOutToOtherOrIncomplete = false;

            structDefUserId = new Dictionary<int, int?>();

            foreach (DoBridgeCheckoutStatusView doBridgeCheckoutStatusView in checkoutStatusList)
            {
              if (!doBridgeCheckoutStatusView.StructDefId.IsNull())
              {
                int iStructDefId = doBridgeCheckoutStatusView.StructDefId.GetValue();
                int? iStructDefUserId = null;
                if (!doBridgeCheckoutStatusView.PersonId.IsNull())
                {
                  iStructDefUserId = doBridgeCheckoutStatusView.PersonId.GetValue();
                }

                // Add throws if the view returns two rows for the same definition. The code
                // assumes each definition has at most one check-out.
                structDefUserId.Add(iStructDefId, iStructDefUserId);
              }
            }

            foreach (DoStructDef doStructDef in doBridge.StructDefList)
            {
              if (structDefUserId.ContainsKey(doStructDef.StructDefId))
              {
                int? iStructDefUserId = structDefUserId[doStructDef.StructDefId];
                ((IDoCheckInCheckOutObject)doStructDef).SetCheckedOutByCurrentUser(iStructDefUserId == SysSecurity.UserId);
                ((IDoCheckInCheckOutObject)doStructDef).SetCheckedOutUserId(iStructDefUserId);
              }
            }
          }
          else
          {
            //This is a case when there are no structure definitions checked out and this bridge is NOT checked out
            bCheckedOutToOtherOrIncomplete = true;
          }
        }
      }

      // The branches are ranked: exchange, then a bridge owned by another user or not checked out,
      // then definition check-outs, then protection alone. A bridge checked out by the current
      // user and in none of these states is left as it was loaded.
      if (bBeingExchanged)
      {
        if (SysSecurity.IsDatabaseRepository)
        {
          // Whole bridge is read only if it being exchanged from a repository.
          doBridge.SetReadOnly(true, true);
        }
        else
        {
          // Read-only if the bridge description was modified after bridge was marked for exchange.
          doBridge.SetReadOnlyIfOlderThan(dtExchangeGMT, true);
        }
      }
      else if (bCheckedOutToOtherOrIncomplete)
      {
        // Checked out to others, mark all as read only
        doBridge.SetReadOnly(true, true);
      }
      else if (structDefUserId != null)
      {
        // The bridge is not checked out, but at least some of the structure definitions are checked out.
        doBridge.SetReadOnly(true, true);
        foreach (DoStructDef doStructDef in doBridge.StructDefList)
        {
          if (structDefUserId.ContainsKey(doStructDef.StructDefId))
          {
            int? iStructDefUserId = structDefUserId[doStructDef.StructDefId];
            if (iStructDefUserId == SysSecurity.UserId)
            {
              if (bProtected)
              {
                // Read-only if the bridge description was modified after bridge description was protected.
                doStructDef.SetReadOnlyIfOlderThan(dtLockGMT, true);
              }
              else
              {
                // Otherwise this structure definition is checked out to the current user, so we can allow it to be writable.
                doStructDef.SetReadOnly(false, true);
              }
            }
          }
        }
      }
      else if (bProtected)
      {
        // Read-only if the bridge description was modified after bridge description was protected.
        doBridge.SetReadOnlyIfOlderThan(dtLockGMT, true);
      }

      return true;
    }
    #endregion

    #region Export From Repository and Import Into Agency Methods

    /// <summary>
    /// This loads every user and scans for the person ID, so each call costs a full user retrieve.
    /// A missing user returns null.
    /// </summary>
    private DoUser GetUserInfo(int iUserId)
    {
      var allUsers = BRIDGEWare.GetManager<DoUserManager>().RetrieveAll();
      foreach(DoUser doUser in allUsers)
      {
        if (((IDoUserDataControl)doUser).PersonId == iUserId)
        {
          return doUser;
        }
      }
      return null;
    }

    /// <summary>
    /// Export a bridge from a repository.
    /// </summary>
    /// <param name="iBridgeId">The bridge id.</param>
    /// <param name="sFilePath">Full path to the file.</param>
    /// <param name="sComments">User comment for this exchange, can be empty.</param>
    /// <returns>True if export was successful, false otherwise.</returns>
    public bool ExportBridgeFromRepository(int iBridgeId, string sFilePath, string sComments)
    {
      // The checks run in a fixed order. In-memory, exchange, protection and ownership are checked
      // before privileges. A bridge the current user had checked out is therefore checked in
      // before the privilege check can still refuse the export.
      bool bReturnVal = true;

      if (!SysSecurity.IsDatabaseRepository)
      {
        SysError.Add("Cannot exchange bridge. The database is not a repository.", "ExportBridgeFromRepository", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1513);
        return false;
      }

      // The bridge must not be cached: its export is built from a fresh retrieve, and the cache is
      // purged afterwards.
      if (this.IsBridgeLoaded(iBridgeId))
      {
        SysError.Add("Unable to exchange a bridge that is in memory.", "ExportBridgeFromRepository", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1519);
        return false;
      }

      DateTime dtExchangeGMT = DateTime.MinValue;
      if (IsBridgeBeingExchanged(iBridgeId, out dtExchangeGMT))
      {
        SysError.Add("Bridge is already being exchanged.", "ExportBridgeFromRepository", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1526);
        return false;
      }

      DateTime dtLockGMT = DateTime.MinValue;
      if (IsBridgeDescriptionProtected(iBridgeId, out dtLockGMT))
      {
        SysError.Add("Bridge is locked and cannot be exchanged.", "ExportBridgeFromRepository", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1533);
        return false;
      }

      int? iUserId;
      if(IsBridgeCheckedOut(iBridgeId, out iUserId))
      {
        if (iUserId != SysSecurity.UserId)
        {
          SysError.Add("Bridge is checked-out to another user and cannot be exchanged.", "ExportBridgeFromRepository", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1542);
          return false;
        }

        // The current user checked out the bridge, so it is checked in before the exchange.
        if (!CheckInBridge(iBridgeId, "Checked in before exchanging bridge."))
        {
          SysError.Add("Unable to check-in bridge before starting bridge exchange process for the bridge.", "ExportBridgeFromRepository", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1548);
          return false;
        }
      }
      
      if (!SysSecurity.CanCreate(BridgeExchangePrivilege) ||
          !SysSecurity.CanRead(BridgeExchangePrivilege) ||
          !SysSecurity.CanWrite(BridgeExchangePrivilege))
      {
        SysError.Add("Insufficient privileges to exchange bridge.", "ExportBridgeFromRepository", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1558);
        return false;
      }

      // Check-out the bridge please..
      DoCheckInCheckOutEvent doCheckInCheckOutEvent = null;
      if (!CheckOutBridge(iBridgeId, "Checked out to Agency for bridge exchange.", out doCheckInCheckOutEvent))
      {
        return false;
      }

      // Retrieve runs after the check-out so that PostRetrieve sees the bridge as checked out to
      // this user.
      DoBridge doBridge = Retrieve(iBridgeId);
      if (doBridge == null)
      {
        SysError.Add("Unable to retrieve bridge.", "ExportBridgeFromRepository", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1572);
        return false;
      }

      // Comments are capped at 2000 characters by keeping the last 2000. For example, a
      // 2500-character comment keeps characters 500 to 2499. A null comment throws here.
      if (sComments.Length > 2000)
      {
        sComments = sComments.Substring(sComments.Length - 2000);
      }

      ImportExportSettings importExportSettings = new ImportExportSettings();
      IDoCheckInCheckOutEventDataControl checkInCheckOutEventDataControl = doCheckInCheckOutEvent;
      importExportSettings.CheckOutEventId = checkInCheckOutEventDataControl.EventId;
      importExportSettings.ExchangeComments = sComments;

      BridgeExportDriver bridgeExportDriver = new BridgeExportDriver(importExportSettings);
      // A failed export leaves the bridge checked out to the current user and still returns false.
      bReturnVal &= bridgeExportDriver.ExportRepositoryExchangeBridge(doBridge, sFilePath);

      // Will always save the cache in the map which will cause problems with the next edit because
      // the next edit will not produce the payload from database which will not contain the payload as checked out.
      // Use RemoveCachedBridge to purge the in-memory cache.
      RemoveCachedBridge(doBridge);

      return bReturnVal;
    }

    /// <summary>
    /// Export a bridge from an agency.
    /// </summary>
    /// <param name="iBridgeId">The bridge ID.</param>
    /// <param name="sFilePath">Full path to the file.</param>
    /// <param name="sComments">User comment for this exchange, can be empty.</param>
    /// <returns>True if export was successful, false otherwise.</returns>
    public bool ExportBridgeFromAgency(int iBridgeId, string sFilePath, string sComments)
    {
      bool bReturnVal = true;

      if (SysSecurity.IsDatabaseRepository)
      {
        SysError.Add("The database is not an agency database.", "ExportBridgeFromAgency", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1607);
        return false;
      }

      // Agency export needs the bridge to be in an exchange (imported from a repository) and not
      // protected. No check-out is done.
      if (!SysSecurity.CanCreate(BridgeExchangePrivilege) ||
          !SysSecurity.CanRead(BridgeExchangePrivilege) ||
          !SysSecurity.CanWrite(BridgeExchangePrivilege))
      {
        SysError.Add("Insufficient privileges to exchange bridge.", "ExportBridgeFromAgency", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1616);
        return false;
      }

      if (this.IsBridgeLoaded(iBridgeId))
      {
        SysError.Add("Unable to exchange a bridge that is in memory.", "ExportBridgeFromAgency", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1622);
        return false;
      }

      DateTime dtExchangeGMT = DateTime.MinValue;
      if (!IsBridgeBeingExchanged(iBridgeId, out dtExchangeGMT))
      {
        SysError.Add("Bridge is not being exchanged.", "ExportBridgeFromAgency", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1629);
        return false;
      }

      DateTime dtLockGMT = DateTime.MinValue;
      if(IsBridgeDescriptionProtected(iBridgeId, out dtLockGMT))
      {
        SysError.Add("Bridge is locked and cannot be exchanged.", "ExportBridgeFromAgency", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1635);
        return false;
      }

      // Retrieve the bridge.
      DoBridge doBridge = Retrieve(iBridgeId);
      if (doBridge == null)
      {
        SysError.Add("Unable to retrieve bridge.", "ExportBridgeFromAgency", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1643);
        return false;
      }

      if (sComments.Length > 2000)
      {
        sComments = sComments.Substring(sComments.Length - 2000);
      }

      BridgeExportDriver bridgeExportDriver = new BridgeExportDriver(new ImportExportSettings() { ExchangeComments = sComments });

      bReturnVal &= bridgeExportDriver.ExportAgencyExchangeBridge(doBridge, sFilePath);

      // Will always save the cache in the map which will cause problems with the next edit because
      // the next edit will not produce the payload from database which will not contain the payload as checked out.
      // Use RemoveCachedBridge to purge the in-memory cache.
      RemoveCachedBridge(doBridge);

      return bReturnVal;
    }

    /// <summary>
    /// Import an exchanged bridge from file into the repository (takes into account the repository identification, doesn't replace the header).
    /// We need to create the payload from scratch each time.
    /// </summary>
    /// <param name="sFilePath">Full path to the file.</param>
    /// <param name="sComments">User comment for this exchange, can be empty.</param>
    /// <returns>True if import was successful, false otherwise.</returns>
    public bool ImportBridgeIntoRepository(string sFilePath, string sComments)
    {
      if (!SysSecurity.IsDatabaseRepository)
      {
        SysError.Add("The database is not a repository.", "ImportBridgeIntoRepository", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1675);
        return false;
      }

      if (!SysSecurity.CanCreate(BridgeExchangePrivilege) ||
          !SysSecurity.CanRead(BridgeExchangePrivilege) ||
          !SysSecurity.CanWrite(BridgeExchangePrivilege))
      {
        SysError.Add("Insufficient privileges to exchange bridge.", "ImportBridgeIntoRepository", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1683);
        return false;
      }

      BridgeImportExportHeaderHelper bieHdrHlpr = new BridgeImportExportHeaderHelper();
      if (!bieHdrHlpr.Load(sFilePath))
      {
        SysError.Add("Invalid Bridge Exchange XML file. Unable to parse header.", "ImportBridgeIntoRepository", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1690);
        return false;
      }

      // Only files with the exchange tag and exchange export type are accepted. Plain bridge
      // exports are rejected here.
      if (!bieHdrHlpr.IsExchangeBridge || bieHdrHlpr.ExportType != ExportTypeExchange)
      {
        SysError.Add("Unable to exchange a bridge. Invalid Bridge Exchange XML file. Export Type or BridgeExchange tag are incorrect.", "ImportBridgeIntoRepository", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1696);
        return false;
      }

      BridgeImportExportHeaderExchangeHelper exch = bieHdrHlpr.HeaderExchangeHelper;

      // The target bridge ID comes from the file header, so the repository matches the returning
      // file to its original record.
      int iBridgeId = exch.RepositoryBridgeID;

      if (this.IsBridgeLoaded(iBridgeId))
      {
        SysError.Add("Unable to exchange a bridge that is in memory.", "ImportBridgeIntoRepository", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1706);
        return false;
      }

      DateTime dtExchangeGMT = DateTime.MinValue;
      if (!IsBridgeBeingExchanged(iBridgeId, out dtExchangeGMT))
      {
        SysError.Add("Bridge is not being exchanged.", "ImportBridgeIntoRepository", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1713);
        return false;
      }

      DateTime dtLockGMT = DateTime.MinValue;
      if (IsBridgeDescriptionProtected(iBridgeId, out dtLockGMT))
      {
        SysError.Add("Bridge is locked and cannot be exchanged.", "ImportBridgeIntoRepository", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1720);
        return false;
      }

      // Retrieve the last bridge exchange status.
      DoBridgeExchangeManager doBridgeExchangeManager = BRIDGEWare.GetManager<DoBridgeExchangeManager>();
      DoBridgeExchange doBridgeExchange = doBridgeExchangeManager.RetrieveLatestExchangeRecord(iBridgeId);
      if (doBridgeExchange == null)
      {
        SysError.Add("Could not find the latest bridge exchange record for this bridge.", "ImportBridgeIntoRepository", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1728);
        return false;
      }
      
      // The repository must still show the bridge as exported to an agency. A cancelled or
      // already-imported exchange is rejected.
      if (doBridgeExchange.ActionType.GetValue() != BridgeExchangeActionExported)
      {
        SysError.Add("The bridge has not been exported.", "ImportBridgeIntoRepository", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1734);
        return false;
      }

      if (doBridgeExchange.BridgeExchangeType.GetValue() != BridgeExchangeTypeExportNoExport)
      {
        SysError.Add("Unexpected Bridge Exchange Type.", "ImportBridgeIntoRepository", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1740);
        return false;
      }

      // Name, database version, database GUID and exchange timestamp must all match the values
      // recorded at export. This ties the file to this exact repository and this exact export.
      if (!SysSecurity.AgencyName.Equals(exch.RepositoryName, StringComparison.InvariantCultureIgnoreCase))
      {
        SysError.Add("Incompatible Repository Name.", "ImportBridgeIntoRepository", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1746);
        return false;
      }

      // Only the full version is comparable.
      if (!SystemDefines.ABW_DB_REQD_FULL_VERSION.Equals(exch.RepositoryDatabaseVersion, StringComparison.InvariantCultureIgnoreCase))
      {
        // Make sure that the user understands and intends to do this.
        StringBuilder sbErr = new StringBuilder();
        sbErr.AppendLine("Incompatible database version.");
        sbErr.AppendLine("Database version has changed.");
        SysError.Add(sbErr.ToString(), "ImportBridgeIntoRepository", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1755);
        return false;
      }

      if (!SysDatabaseSecurity.DatabaseGuid.Equals(exch.RepositoryDatabaseGUID, StringComparison.InvariantCultureIgnoreCase))
      {
        // Make sure that the user understands and intends to do this.
        StringBuilder sbErr = new StringBuilder();
        sbErr.AppendLine("Incompatible database identifier.");
        sbErr.AppendLine("Database identifier (GUID) has changed.");
        SysError.Add(sbErr.ToString(), "ImportBridgeIntoRepository", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1764);
        return false;
      }

      // The timestamps are compared exactly, so a file from an earlier export of the same bridge
      // is rejected.
      if (exch.ExchangeTimestamp != doBridgeExchange.ExchangeTimestamp.GetValue())
      {
        SysError.Add("Incompatible bridge exchange timestamp.", "ImportBridgeIntoRepository", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1770);
        return false;
      }

      // The stored payload is the base that the imported file is merged onto. A new cache is not
      // built from the file alone.
      AbwBridgePayloadCache abwBridgePayloadCache = RetrieveBridgePayloadCache(iBridgeId);
      if (abwBridgePayloadCache == null)
      {
        SysError.Add("Unable to retrieve original bridge.", "ImportBridgeIntoRepository", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1779);
        return false;
      }

      if (sComments.Length > 2000)
      {
        sComments = sComments.Substring(sComments.Length - 2000);
      }

      ImportExportSettings importExportSettings = new ImportExportSettings();
      importExportSettings.ExchangeComments = sComments;
      BridgeImportDriver bridgeImportDriver = new BridgeImportDriver(importExportSettings);

      AbwBridgePayloadCache abwBridgePayloadCacheImported = bridgeImportDriver.GetBridgeExchangeRepositoryPayloadCache(abwBridgePayloadCache, sFilePath);
      if (abwBridgePayloadCacheImported == null)
      {
        SysError.Add("Failed to import bridge into repository.", "ImportBridgeIntoRepository", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1800);
        return false;
      }
      // The ID is forced back to the original so that the save updates the existing repository
      // record instead of creating a new one.
      abwBridgePayloadCacheImported.BridgeId = iBridgeId; // This makes sure the new bridge is getting the correct ID of the original bridge!

      // Save the imported payload into repository.
      if (!SaveExistingBridgePayloadCache(abwBridgePayloadCacheImported))
      {
        SysError.Add("Failed to save bridge into repository.", "ImportBridgeIntoRepository", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1810);
        return false;
      }

      BridgeExchangeAndProtectionHelper bepHelper = new BridgeExchangeAndProtectionHelper(importExportSettings);
      // The exchange record is updated only after the payload is saved. If this step fails, the
      // new data is saved but the exchange is still open.
      if (!bepHelper.ImportRepository(doBridgeExchange, exch))
      {
        SysError.Add("Failed to exchange bridge. Unable to save bridge exchange data.", "ImportBridgeIntoRepository", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1818);
        return false;
      }

      // Truly completed the bridge import into the repository, check it in.
      if (!CheckInBridge(iBridgeId, "Bridge Exchange completed."))
      {
        SysError.Add("Unable to check-in bridge.", "ImportBridgeIntoRepository", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1825);
        return false;
      }

      return true;
    }

    /// <summary>
    /// Create a new bridge in the agency database from file (replaces the repository identification on the header).
    /// </summary>
    /// <param name="sFilePath">Full path to the file.</param>
    /// <param name="sComments">User comment for this exchange, can be empty.</param>
    /// <returns>The bridge ID of the imported bridge, or -1 on failure.</returns>
    public int ImportBridgeIntoAgency(string sFilePath, string sComments)
    {
      // The agency import returns the new bridge ID, or -1 on failure. Only the database version
      // is checked here, because the repository identity is replaced on the new record.
      if (SysSecurity.IsDatabaseRepository)
      {
        SysError.Add("Attempting to import into agency, but the current database is not an agency database.", "ImportBridgeIntoAgency", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1836);
        return -1;
      }

      if (!SysSecurity.CanCreate(BridgeExchangePrivilege) ||
          !SysSecurity.CanRead(BridgeExchangePrivilege) ||
          !SysSecurity.CanWrite(BridgeExchangePrivilege))
      {
        SysError.Add("Insufficient privileges to exchange bridge.", "ImportBridgeIntoAgency", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1844);
        return -1;
      }

      // Find out whether this is an exchange bridge file.
      BridgeImportExportHeaderHelper bieHdrHlpr = new BridgeImportExportHeaderHelper();
      if (!bieHdrHlpr.Load(sFilePath))
      {
        SysError.Add("Invalid Bridge Exchange XML file. Unable to parse header.", "ImportBridgeIntoAgency", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1851);
        return -1;
      }
      if (!bieHdrHlpr.IsExchangeBridge || bieHdrHlpr.ExportType != ExportTypeExchange)
      {
        SysError.Add("Unable to exchange a bridge. Invalid Bridge Exchange XML file. Export Type or BridgeExchange tag are incorrect.", "ImportBridgeIntoAgency", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1857);
        return -1;
      }

      BridgeImportExportHeaderExchangeHelper exch = bieHdrHlpr.HeaderExchangeHelper;

      // Only the full version is comparable.
      if (!SystemDefines.ABW_DB_REQD_FULL_VERSION.Equals(exch.RepositoryDatabaseVersion, StringComparison.InvariantCultureIgnoreCase))
      {
        SysError.Add("Incompatible database version.", "ImportBridgeIntoAgency", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1867);
        return -1;
      }

      if (sComments.Length > 2000)
      {
        sComments = sComments.Substring(sComments.Length - 2000);
      }

      ImportExportSettings importExportSettings = new ImportExportSettings();
      importExportSettings.ExchangeComments = sComments;
      BridgeImportDriver bridgeImportDriver = new BridgeImportDriver(importExportSettings);

      AbwBridgePayloadCache abwBridgePayloadCache = bridgeImportDriver.GetBridgePayloadCache(sFilePath);
      if (abwBridgePayloadCache == null)
      {
        SysError.Add("Failed to import bridge into agency.", "ImportBridgeIntoAgency", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1888);
        return -1;
      }
      // A payload without a bridge record cannot be exchanged. This is the BrM case named in the
      // message.
      if (abwBridgePayloadCache.BridgePayloadRecord == null)
      {
        SysError.Add("Failed to import bridge into agency.  Bridge Exchange does not support BrM bridges.", "ImportBridgeIntoAgency", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1895);
        return -1;
      }
      AbwBridgePayload abwBridgePayload = abwBridgePayloadCache.BridgePayloadRecord.Current;
      string sAgencyCode = abwBridgePayload.AgencyCode;
      string sStructNum = abwBridgePayload.StructNum;

      // The AgencyCode value is passed to IsBridgeUnique, so the bridge ID rule checks this field.
      // Both this and the structure number must be unused in the agency database.
      if (!IsBridgeUnique(sAgencyCode))
      {
        // Make sure that the user understands and intends to do this.
        StringBuilder sbErr = new StringBuilder();
        sbErr.AppendLine("A bridge with a matching Bridge ID exists in the database.");
        sbErr.AppendLine("Please either remove the bridge with matching Bridge ID from the database");
        sbErr.AppendLine("or change the Bridge ID of that bridge. Then import the bridge again.");
        sbErr.AppendLine();
        sbErr.AppendLine("Bridge ID = " + sAgencyCode);
        SysError.Add(sbErr.ToString(), "ImportBridgeIntoAgency", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1915);
        return -1;
      }
      if (!IsNbiStructureIdUnique(sStructNum))
      {
        // Make sure that the user understands and intends to do this.
        StringBuilder sbErr = new StringBuilder();
        sbErr.AppendLine("A bridge with a matching Bridge ID exists in the database.");
        sbErr.AppendLine("Please either remove the bridge with matching Bridge ID from the database");
        sbErr.AppendLine("or change the Bridge ID of that bridge. Then import the bridge again.");
        sbErr.AppendLine();
        sbErr.AppendLine("NBI Structure ID = " + sStructNum);
        SysError.Add(sbErr.ToString(), "ImportBridgeIntoAgency", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1929);
        return -1;
      }

      // Save the imported payload into agency.
      if (!SaveNewBridgePayloadCache(abwBridgePayloadCache))
      {
        SysError.Add("Failed to save bridge into agency.", "ImportBridgeIntoAgency", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1937);
        return -1;
      }

      BridgeExchangeAndProtectionHelper bepHelper = new BridgeExchangeAndProtectionHelper(importExportSettings);
      if (!bepHelper.ImportAgency(abwBridgePayloadCache, exch))
      {
        SysError.Add("Failed to exchange bridge. Unable to save bridge exchange data.", "ImportBridgeIntoAgency", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1945);
        return -1;
      }

      // The bridge ID is read after the save, which is expected to have set the new database ID on
      // the cache.
      int iBridgeId = abwBridgePayloadCache.BridgeId;

      // Give the user the authorization to check out the bridge.
      if (SysSecurity.IsCheckoutEnabled)
      {
        // Failing to authorize or check out still returns the new ID. The import itself succeeded,
        // and the error list carries the problem.
        if (!AddCheckOutAuthorization(SysSecurity.UserId, iBridgeId))
        {
          SysError.Add("Failed to give authorization to the user to checkout the bridge.", "ImportBridgeIntoAgency", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1957);
          return iBridgeId;
        }

        // Finally Check-Out the bridge automatically.
        if (!CheckOutBridge(iBridgeId, "Check-out bridge"))
        {
          SysError.Add("Failed to checkout bridge.", "ImportBridgeIntoAgency", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoBridgeManager.cs", 1963);
          return iBridgeId;
        }
      }

      return iBridgeId;
    }
    #endregion

    #region Creation Methods
    /// <summary>
    /// Create a new bridge domain object with default values.
    /// </summary>
    /// <returns>The new bridge, or null on failure.</returns>
    public DoBridge Create()
    {
      // The steps run in a fixed order: privilege, PreCreate, payload cache, data-control
      // creation, relationships, early hook, defaults, late hook, then PostCreate. SetDefaults
      // runs between the two hooks, so the early hook sees unset values.
      if (!SysSecurity.CanCreate(BridgePrivilege))
      {
        SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(BridgePrivilege) + " create privilege for DoBridge", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoBridgeManager.gen.cs", 55);
        return null;
      }

      if (!PreCreate())
      {
        return null;
      }

      // The bridge payload record must exist after PostCreatePayloadCache, because its Current
      // entry is used right below.
      AbwBridgePayloadCache abwBridgePayloadCache = new AbwBridgePayloadCache();
      if (!PostCreatePayloadCache(abwBridgePayloadCache))
      {
        return null;
      }

      DoBridge doBridge = new DoBridge();
      IDoDataControlObject dataControlObject = doBridge;
      if (!dataControlObject.CreateNew(abwBridgePayloadCache, abwBridgePayloadCache.BridgePayloadRecord.Current))
      {
        SysError.Add("Failed to create new DoBridge class in DoBridgeManager!", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoBridgeManager.gen.cs", 77);
        return null;
      }

      DoExternalReferenceService externalReferenceService = new DoExternalReferenceService();
      dataControlObject.SetExternalReferenceService(externalReferenceService);

      DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
      dataControlObject.PopulateDomainPayloadMap(domainPayloadMap);
      // The domain payload map has to be fully populated before internal relationships are built
      // from it.
      dataControlObject.CreateInternalRelationships(domainPayloadMap);

      if (!dataControlObject.PostCreateNewEarly())
      {
        SysError.Add("Failed to post create new early DoBridge class in DoBridgeManager", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoBridgeManager.gen.cs", 95);
        return null;
      }

      doBridge.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

      if (!dataControlObject.PostCreateNewLate())
      {
        SysError.Add("Failed to post create new late DoBridge class in DoBridgeManager", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoBridgeManager.gen.cs", 105);
        return null;
      }

      if (!PostCreate(doBridge))
      {
        return null;
      }

      return doBridge;
    }

    /// <summary>
    /// Create a bridge domain object from a payload cache.
    /// </summary>
    /// <param name="payloadCache">The bridge payload cache.</param>
    /// <returns>The bridge domain object, or null on failure.</returns>
    protected DoBridge CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
    {
      // The cast assumes the cache is an AbwBridgePayloadCache, and any other type throws. Unlike
      // Create, no hooks or defaults are applied here.
      AbwBridgePayloadRecord abwBridgePayloadRecord = ((AbwBridgePayloadCache)payloadCache).BridgePayloadRecord;

      DoBridge doBridge = new DoBridge();
      IDoDataControlObject dataControlObject = doBridge;
      if (!dataControlObject.Create(payloadCache, abwBridgePayloadRecord.Current))
      {
        SysError.Add("Failed to create DoBridge in DoBridgeManager!", "CreateDomainFromPayloadCache", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoBridgeManager.gen.cs", 180);
        return null;
      }

      DoExternalReferenceService externalReferenceService = new DoExternalReferenceService();
      dataControlObject.SetExternalReferenceService(externalReferenceService);

      DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
      dataControlObject.PopulateDomainPayloadMap(domainPayloadMap);
      dataControlObject.CreateInternalRelationships(domainPayloadMap);

      return doBridge;
    }
    #endregion
  }
}
