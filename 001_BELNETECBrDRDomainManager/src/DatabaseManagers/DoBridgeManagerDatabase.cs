/*
 * Backs the bridge domain manager with repository caches, turning stored bridge payloads into
 * DoBridge objects and writing them back. Retrieval tries the base class's Pre-retrieve lookup
 * first, falls back to the repository cache, and passes new objects through PostRetrieve. Every
 * write path (save, import, copy) checks privileges through SysSecurity, logs failures to
 * SysError, and, when checkout is enabled, grants and performs a checkout for the current user on
 * new bridges. Saves and imports also record creation and modification events and then write the
 * payload a second time so that it stores those event ids. The three repository caches are built
 * lazily on first use behind one shared lock.
 */
using System;
using System.IO;
using System.Collections.Generic;
using BELNETEC.BrDR.Domain.Bridge;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Domain.Manager.BridgeImportExport;
using BELNETEC.BrDR.Domain.Event;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    class DoBridgeManagerDatabase : DoBridgeManager
    {
        /// <summary>
        /// Built lazily by GetBridgeExchangeRepositoryCache and reused after that; it stays null
        /// until the first call.
        /// </summary>
        AbwBridgeExchangeRepositoryCache m_AbwBridgeExchangeRepositoryCache;
        /// <summary>
        /// Built lazily by GetCheckoutAuthorizationRepositoryCache; AddCheckOutAuthorization reads
        /// and writes checkout rows through it.
        /// </summary>
        AbwCheckoutAuthorizationRepositoryCache m_AbwCheckoutAuthorizationRepositoryCache;
        /// <summary>
        /// The main bridge repository cache, built lazily by GetRepositoryCache and used by every
        /// read and write in this class.
        /// </summary>
        AbwBridgeRepositoryCache m_RepoCache;
        /// <summary>
        /// One lock guards the lazy creation of all three repository caches, so concurrent first
        /// calls build only one instance of each.
        /// </summary>
        private Object m_RepoCacheLock = new Object();

        #region Methods

        /// <summary>
        /// Looks up a bridge by matching the given string against the agency_code column. It
        /// returns null when no row matches or when no domain object can be built from the payload.
        /// </summary>
        public override DoBridge RetrieveByBridgeId(string sBridgeId)
        {
            // A DoBridge returned by the agency-code pre-lookup is returned as is, without reading
            // the repository or calling PostRetrieve.
            DoBridge doBridge = PreRetrieveByAgencyCode(sBridgeId);
            if (doBridge != null)
            {
                return doBridge;
            }

            AbwBridgeRepositoryCache aRepositoryCache = GetRepositoryCache();

            // Illegal characters are stripped before the value is placed inside the quoted LIKE
            // clause below.
            sBridgeId = RemoveIllegalChars(sBridgeId);

            string sWhere = "agency_code LIKE '" + sBridgeId + "' ";

            IReadOnlyList<AbwBridgePayloadCache> colPayloads = aRepositoryCache.ReadAllWhere(sWhere);
            if (colPayloads.Count == 0)
            {//Couldn't find it.
                return null;
            }

            // If several rows match, only the first one in the list the repository returns is
            // used.
            AbwBridgePayloadCache aPayloadCache = colPayloads[0];
            doBridge = CreateDomainFromPayloadCache(aPayloadCache);
            if (doBridge == null)
            {
                return null;
            }

            PostRetrieve(doBridge);

            return doBridge;
        }

        /// <summary>
        /// Imports a bridge from a file as a new repository record and returns its id, or -1 when
        /// the privilege check or the first Create fails. Once Create succeeds, the id is returned
        /// even if a later step fails; those failures are only logged to SysError.
        /// </summary>
        public override int ImportBridgeDirect(string sFilePath)
        {
            if (!SysSecurity.CanCreate(Privilege.BridgeAttributeEdit))
            {
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(Privilege.BridgeAttributeEdit) + " create privilege for DoBridge");
                return -1;
            }

            BridgeImportDriver aBridgeImportDriver = new BridgeImportDriver(new Domain.ImportExport.ImportExportSettings());
            // The settings object is freshly constructed, so the import uses whatever defaults
            // ImportExportSettings gives it.
            AbwBridgePayloadCache aAbwBridgePayloadCache = aBridgeImportDriver.GetBridgePayloadCache(sFilePath);

            AbwBridgeRepositoryCache aRepositoryCache = GetRepositoryCache();

            // The payload is created before any events are made, because the event ids stored
            // below need a record that can then be updated.
            if (!aRepositoryCache.Create(aAbwBridgePayloadCache))
            {
                SysError.Add("Failed to create bridge in ImportBridgeDirect method.");
                return -1;
            }

            // The id is read only after Create has succeeded, and this is the value returned on
            // the checkout failure paths.
            int iBridgeId = aAbwBridgePayloadCache.BridgeId;
            Payload.Bridge.AbwBridgePayload aAbwBridgePayload = aAbwBridgePayloadCache.BridgePayloadRecord.Current;

            DoEventManager aEventManager = BRIDGEWare.GetManager<DoEventManager>();
            int iUserId = SysSecurity.UserId;
            // One UTC timestamp is shared by both events, so creation and first modification carry
            // the same time.
            DateTime dtUtcDateTime = DateTime.Now.ToUniversalTime();

            DoCreationEvent doCreationEvent = aEventManager.Create<DoCreationEvent>();
            doCreationEvent.EnteredBy = iUserId;
            doCreationEvent.EventTimestamp.SetValue(dtUtcDateTime);
            doCreationEvent.EventDescr.SetValue("Bridge imported.");
            // The event is saved before its EventId is read on the next line, so the id stored on
            // the payload is the one the event has after saving.
            aEventManager.Save(doCreationEvent);
            
            int iCreationEventId = ((IDoCreationEventDataControl)doCreationEvent).EventId;
            aAbwBridgePayload.CreationEventId = iCreationEventId;

            DoModificationEvent doLastModificationEvent = aEventManager.Create<DoModificationEvent>();
            // The previous event is explicitly null, which makes this modification event the start
            // of the bridge's modification chain.
            doLastModificationEvent.SetPreviousEvent(null);
            doLastModificationEvent.EnteredBy = iUserId;
            doLastModificationEvent.EventTimestamp.SetValue(dtUtcDateTime);
            doLastModificationEvent.EventDescr.SetValue("Bridge altered.");
            aEventManager.Save(doLastModificationEvent);
            
            int iEventId = ((IDoModificationEventDataControl)doLastModificationEvent).EventId;
            aAbwBridgePayload.LastModifiedEventId = iEventId;

            // This second write stores the creation and last-modified event ids set above. If it
            // fails, the error is logged but the method still goes on and returns the id.
            if (!aRepositoryCache.Update(aAbwBridgePayloadCache))
            {
                SysError.Add("Failed to update bridge in ImportBridgeDirect method.");
            }

            // Checkout comes last. If either step fails, the new id is still returned, because the
            // bridge already exists.
            if (SysSecurity.IsCheckoutEnabled)
            {
                if (!AddCheckOutAuthorization(SysSecurity.UserId, iBridgeId))
                {
                    SysError.Add("Failed to give authorization to the user to checkout the bridge.");
                    return iBridgeId;
                }

                if (!CheckOutBridge(iBridgeId, "Check-out bridge"))
                {
                    SysError.Add("Failed to checkout bridge.");
                    return iBridgeId;
                }
            }

            return aAbwBridgePayloadCache.BridgeId;
        }
        
        /// <summary>
        /// Soft-deletes a bridge by setting its deleted indicator, unlike Delete, which removes the
        /// record. Each guard logs its own message and returns false, and the checks run in the
        /// order shown.
        /// </summary>
        public override bool RecycleBridge(int iBridgeId)
        {
            // Both the attribute-edit and the recycle delete privileges are needed; missing either
            // one refuses the recycle.
            if (!SysSecurity.CanDelete(Privilege.BridgeAttributeEdit) ||
                !SysSecurity.CanDelete(Privilege.BridgeRecycle))
            {
                SysError.Add("Cannot Recycle Bridge. \r\n" +
                    "User does not have " + SysSecurity.GetPrivilegeName(Privilege.BridgeAttributeEdit) + " and/or " +
                    SysSecurity.GetPrivilegeName(Privilege.BridgeRecycle) + " Delete privileges.");
                return false;
            }

            // A bridge that is currently loaded in memory cannot be recycled.
            if (IsBridgeLoaded(iBridgeId))
            {
                SysError.Add("Unable to delete a bridge that is in memory.");
                return false;
            }

            System.DateTime dtUtcDateTime;
            bool bIsIntendedToBeExchanged = IsBridgeBeingExchanged(iBridgeId, out dtUtcDateTime);
            // A pending exchange blocks recycling only when the repository is a database one.
            // Otherwise the exchange flag is ignored, and the timestamp it returns is unused here.
            if (bIsIntendedToBeExchanged && SysSecurity.IsDatabaseRepository)
            {
                SysError.Add("Bridge is being exchanged and cannot be recycled.");
                return false;
            }

            System.DateTime dtProtectionTimestamp;
            // A protected (locked) description blocks recycling; the protection timestamp is not
            // used.
            bool bIsProtected = IsBridgeDescriptionProtected(iBridgeId, out dtProtectionTimestamp);
            if (bIsProtected)
            {
                SysError.Add("Bridge is locked and cannot be recycled.");
                return false;
            }

            int? iCheckedOutUserId;
            bool bIsCheckedOut = IsBridgeCheckedOut(iBridgeId, out iCheckedOutUserId);
            // A checkout on the bridge itself or on any of its structure definitions blocks
            // recycling; the id of the user holding the checkout is not reported.
            if (bIsCheckedOut || AreStructDefsCheckedOut(iBridgeId))
            {
                SysError.Add("Bridge or one or more of its structure definitions are checked-out and cannot be recycled.");
                return false;
            }

            // Returns the repository's own result for setting the indicator to true.
            return GetRepositoryCache().SetDeletedInd(iBridgeId, true);
        }

        /// <summary>
        /// Reverses RecycleBridge by clearing the deleted indicator. It needs the same two delete
        /// privileges but checks only that the bridge is not loaded; the exchange, lock and
        /// checkout guards are not applied here.
        /// </summary>
        public override bool RestoreBridge(int iBridgeId)
        {
            if (!SysSecurity.CanDelete(Privilege.BridgeAttributeEdit) ||
                !SysSecurity.CanDelete(Privilege.BridgeRecycle))
            {
                SysError.Add("Cannot Restore Bridge. \r\n" +
                    "User does not have " + SysSecurity.GetPrivilegeName(Privilege.BridgeAttributeEdit) + " and/or " +
                    SysSecurity.GetPrivilegeName(Privilege.BridgeRecycle) + " Delete privileges.");
                return false;
            }

            if (IsBridgeLoaded(iBridgeId))
            {
                SysError.Add("Unable to restore a bridge that is in memory.");
                return false;
            }

            return GetRepositoryCache().SetDeletedInd(iBridgeId, false);
        }

        /// <summary>
        /// bIncludeDeleted defaults to true, so recycled bridges are counted unless the caller
        /// passes false.
        /// </summary>
        public override int GetCount(bool bIncludeDeleted = true)
        {
            return GetRepositoryCache().GetCount(bIncludeDeleted);
        }

        public override bool IsBridgeUnique(string sExistingName, string sProposedName)
        {
            return GetRepositoryCache().IsBridgeUnique(sExistingName, sProposedName);
        }

        public override bool IsBridgeUnique(string sNewName)
        {
            return GetRepositoryCache().IsBridgeUnique(sNewName);
        }

        public override bool IsNbiStructureIdUnique(string sExistingName, string sProposedName)
        {
            return GetRepositoryCache().IsNbiStructureIdUnique(sExistingName, sProposedName);
        }

        public override bool IsNbiStructureIdUnique(string sNewName)
        {
            return GetRepositoryCache().IsNbiStructureIdUnique(sNewName);
        }
        
        /// <summary>
        /// Copies a bridge by reading its payload, overwriting the agency code and structure
        /// number, and creating it as a new record. It returns 0 on a privilege, lookup or create
        /// failure, which differs from the -1 that ImportBridgeDirect returns.
        /// </summary>
        public override int CopyBridge(int iBridgeId, string sAgencyCode, string sStructNum)
        {
            if (!SysSecurity.CanCreate(Privilege.BridgeAttributeEdit))
            {
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(Privilege.BridgeAttributeEdit) + " create privilege for DoBridge", "CopyBridge");
                return 0;
            }

            AbwBridgeRepositoryCache aRepositoryCache = GetRepositoryCache();

            AbwBridgePayloadCache aPayloadCache = aRepositoryCache.Read(iBridgeId);
            // A payload with no bridge record is treated the same as a missing id.
            if (aPayloadCache == null || aPayloadCache.BridgePayloadRecord == null)
            {
                SysError.Add("Bridge ID not found!", "CopyBridge");
                return 0;
            }

            // Only the Current record's agency code and structure number are changed; every other
            // field keeps the source bridge's values.
            Payload.Bridge.AbwBridgePayload aBridgePayload = aPayloadCache.BridgePayloadRecord.Current;
            aBridgePayload.AgencyCode = sAgencyCode;
            aBridgePayload.StructNum = sStructNum;
            
            // The same payload cache object that was read is passed to Create, and the new id is
            // taken from it afterwards.
            if (!aRepositoryCache.Create(aPayloadCache))
            {
                SysError.Add("Error copying bridge!", "CopyBridge");
                return 0;
            }

            int iNewBridgeId = aPayloadCache.BridgeId;

            // As in ImportBridgeDirect, a failed checkout still returns the new id, because the
            // copy already exists.
            if (SysSecurity.IsCheckoutEnabled)
            {
                if (!AddCheckOutAuthorization(SysSecurity.UserId, iNewBridgeId))
                {
                    SysError.Add("Failed to give authorization to the user to checkout the bridge.", "CopyBridge");
                    return iNewBridgeId;
                }

                if (!CheckOutBridge(iNewBridgeId, "Check-out bridge"))
                {
                    SysError.Add("Failed to checkout bridge.", "CopyBridge");
                    return iNewBridgeId;
                }
            }

            return aPayloadCache.BridgeId;
        }

        /// <summary>
        /// Works the same as the three-argument CopyBridge, but also overwrites the name and
        /// description of the copy.
        /// </summary>
        public override int CopyBridge(int iBridgeId, string sAgencyCode, string sStructNum, string sBridgeName, string sDescription)
        {
            if (!SysSecurity.CanCreate(Privilege.BridgeAttributeEdit))
            {
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(Privilege.BridgeAttributeEdit) + " create privilege for DoBridge", "CopyBridge");
                return 0;
            }

            AbwBridgeRepositoryCache aRepositoryCache = GetRepositoryCache();

            AbwBridgePayloadCache aPayloadCache = aRepositoryCache.Read(iBridgeId);
            if (aPayloadCache == null || aPayloadCache.BridgePayloadRecord == null)
            {
                SysError.Add("Bridge ID not found!", "CopyBridge");
                return 0;
            }

            Payload.Bridge.AbwBridgePayload aBridgePayload = aPayloadCache.BridgePayloadRecord.Current;
            aBridgePayload.AgencyCode = sAgencyCode;
            aBridgePayload.StructNum = sStructNum;
            aBridgePayload.Name = sBridgeName;
            aBridgePayload.Descr = sDescription;

            if (!aRepositoryCache.Create(aPayloadCache))
            {
                SysError.Add("Error copying bridge!", "CopyBridge");
                return 0;
            }

            int iNewBridgeId = aPayloadCache.BridgeId;

            if (SysSecurity.IsCheckoutEnabled)
            {
                if (!AddCheckOutAuthorization(SysSecurity.UserId, iNewBridgeId))
                {
                    SysError.Add("Failed to give authorization to the user to checkout the bridge.", "CopyBridge");
                    return iNewBridgeId;
                }

                if (!CheckOutBridge(iNewBridgeId, "Check-out bridge"))
                {
                    SysError.Add("Failed to checkout bridge.", "CopyBridge");
                    return iNewBridgeId;
                }
            }

            return aPayloadCache.BridgeId;
        }
        
        /// <summary>
        /// Ids of zero or below return null without touching the repository.
        /// </summary>
        protected override AbwBridgePayloadCache RetrieveBridgePayloadCache(int iBridgeId)
        {
            if (iBridgeId <= 0)
            {
                return null;
            }

            return GetRepositoryCache().Read(iBridgeId);
        }
                
        /// <summary>
        /// Passes the repository Create result straight through. No privilege check is made here;
        /// Save does that before calling the repository.
        /// </summary>
        protected override bool SaveNewBridgePayloadCache(AbwBridgePayloadCache abwBridgePayloadCache)
        {
            if (!GetRepositoryCache().Create(abwBridgePayloadCache))
            {//Couldn't save it.
                return false;
            }

            return true;
        }
                
        /// <summary>
        /// Passes the repository Update result straight through, with no privilege check of its
        /// own.
        /// </summary>
        protected override bool SaveExistingBridgePayloadCache(AbwBridgePayloadCache abwBridgePayloadCache)
        {
            if (!GetRepositoryCache().Update(abwBridgePayloadCache))
            {//Couldn't save it.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Grants a user the right to check out a bridge. It first needs the create privilege on
        /// checkout authorizations. If a row for this bridge and person already exists it returns
        /// true without adding a duplicate, so repeated calls do no harm.
        /// </summary>
        protected override bool AddCheckOutAuthorization(int iUserId, int iBridgeId)
        {
            if (!SysSecurity.CanCreate(Privilege.CheckoutAuthorizationBridgesEditing))
            {
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(Privilege.CheckoutAuthorizationBridgesEditing) + " create privilege for DoBridgeManagerDatabase");
                return false;
            }

            AbwCheckoutAuthorizationRepositoryCache repo = GetCheckoutAuthorizationRepositoryCache();
            // Both ids are integers formatted into the filter, and the column names go through
            // GetDelimitedName. For example, bridge 12 and user 5 give bridge_id = 12 AND
            // person_id = 5 with the columns delimited.
            string sWhere = string.Format("{0} = {1} AND {2} = {3}",
                GetDelimitedName("bridge_id"),
                iBridgeId,
                GetDelimitedName("person_id"),
                iUserId);
            if (repo.ReadAllWhere(sWhere).Count > 0)
            {//This checkout authorization already exists.
                return true;
            }

            AbwCheckoutAuthorizationPayloadCache aPayloadCache = new AbwCheckoutAuthorizationPayloadCache();
            Payload.Bridge.AbwCheckoutAuthorizationPayload aPayload = aPayloadCache.CheckoutAuthorizationPayloadRecord.Current;
            aPayload.BridgeId = iBridgeId;
            aPayload.PersonId = iUserId;
            // The result of Create is returned, so a failed insert reports false.
            return repo.Create(aPayloadCache);
        }

        /// <summary>
        /// Runs after a successful Create or Update in Save. It first handles checkout for new
        /// bridges, then records events, marks results out of date for existing bridges, and writes
        /// the payload again to store the event links.
        /// </summary>
        protected override void PostSave(object obj, bool bIsNew)
        {
            // The base class's post-save work runs before any of the steps below.
            base.PostSave(obj, bIsNew);

            DoBridge doBridge = (DoBridge)obj;
            IDoBridgeDataControl aIDoBridgeDataControl = (IDoBridgeDataControl)doBridge;
            IDoDataControlObject aIDoDataControlObject = (IDoDataControlObject)doBridge;

            // If authorization or checkout fails for a new bridge, the method returns early, so no
            // creation or modification event is recorded and the second write below does not
            // happen.
            if (bIsNew && SysSecurity.IsCheckoutEnabled)
            {
                if (!AddCheckOutAuthorization(SysSecurity.UserId, aIDoBridgeDataControl.BridgeId))
                {
                    SysError.Add("Failed to give authorization to the user to checkout the bridge.");
                    return;
                }

                if (!CheckOutBridge(aIDoBridgeDataControl.BridgeId, "Check-out bridge"))
                {
                    SysError.Add("Failed to checkout bridge.");
                    return;
                }
            }

            DoEventManager eventManager = BRIDGEWare.GetManager<DoEventManager>();
            int iUserId = SysSecurity.UserId;
            DateTime dtUtcDateTime = DateTime.Now.ToUniversalTime();


            // A creation event is added only for new bridges; the modification event below is
            // added on every save.
            if (bIsNew)
            {
                DoCreationEvent doCreationEvent = eventManager.Create<DoCreationEvent>();
                doCreationEvent.EnteredBy = iUserId;
                doCreationEvent.EventTimestamp.SetValue(dtUtcDateTime);
                doCreationEvent.EventDescr.SetValue("New bridge created.");
                eventManager.Save(doCreationEvent);
                doBridge.SetCreationEvent(doCreationEvent);
            }

            // The new modification event is chained to the bridge's current last-modified event
            // before it replaces it.
            DoModificationEvent previousEvent = doBridge.GetLastModifiedEvent();
            DoModificationEvent doModificationEvent = eventManager.Create<DoModificationEvent>();
            doModificationEvent.SetPreviousEvent(previousEvent);
            doModificationEvent.EnteredBy = iUserId;
            doModificationEvent.EventTimestamp.SetValue(dtUtcDateTime);
            doModificationEvent.EventDescr.SetValue("Bridge altered.");
            eventManager.Save(doModificationEvent);
            doBridge.SetLastModifiedEvent(doModificationEvent);

            // Only an existing bridge can have saved analysis results, so only an update marks
            // them out of date.
            if (!bIsNew)
            {
                // explicitly set results out of date.
                if (!BRIDGEWare.GetManager<DoBridgeResultsManager>().SetResultsOutOfDate(aIDoBridgeDataControl.BridgeId))
                {
                    SysError.Add("Failed to set saved analysis results as out of date!");
                }
            }

            // This write stores the event links set above on the payload record. Save has already
            // done the main Create or Update, so this is a second repository write.
            AbwBridgeRepositoryCache aRepositoryCache = GetRepositoryCache();

            AbwBridgePayloadCache aPayloadCache = (AbwBridgePayloadCache)aIDoDataControlObject.GetPayloadCache();
            if (!aRepositoryCache.Update(aPayloadCache))
            {
                SysError.Add("Failed to save bridge save events!");
                return;
            }
        }
        
        /// <summary>
        /// Returns the shared exchange repository cache, creating it under the lock on the first
        /// call. The same instance is returned after that.
        /// </summary>
        protected AbwBridgeExchangeRepositoryCache GetBridgeExchangeRepositoryCache()
        {
            lock (m_RepoCacheLock)
            {
                if (m_AbwBridgeExchangeRepositoryCache != null)
                {
                    return m_AbwBridgeExchangeRepositoryCache;
                }
                m_AbwBridgeExchangeRepositoryCache = new Repository.Cache.AbwBridgeExchangeRepositoryCache(OnRepositoryErrorAction);
                return m_AbwBridgeExchangeRepositoryCache;
            }
        }

        /// <summary>
        /// Returns the shared checkout authorization repository cache, creating it on the first
        /// call under the same lock as the other caches.
        /// </summary>
        protected AbwCheckoutAuthorizationRepositoryCache GetCheckoutAuthorizationRepositoryCache()
        {
            lock(m_RepoCacheLock)
            {
                if (m_AbwCheckoutAuthorizationRepositoryCache != null)
                {
                    return m_AbwCheckoutAuthorizationRepositoryCache;
                }
                m_AbwCheckoutAuthorizationRepositoryCache = new Repository.Cache.AbwCheckoutAuthorizationRepositoryCache(OnRepositoryErrorAction);
                return m_AbwCheckoutAuthorizationRepositoryCache;
            }
        }

        #endregion
        #region DomainManager Methods
        /// <summary>
        /// Looks up a bridge by numeric id. A hit from PreRetrieve is returned without reading the
        /// repository or calling PostRetrieve. Otherwise it returns null when the payload is
        /// missing or cannot become a domain object.
        /// </summary>
        public override DoBridge Retrieve(int iBridgeId)
        {
            DoBridge doBridge = (DoBridge)PreRetrieve(iBridgeId);
            if (doBridge != null)
            {
                return doBridge;
            }

            AbwBridgePayloadCache aPayloadCache = GetRepositoryCache().Read(iBridgeId);
            if (aPayloadCache == null)
            {
                return null;
            }

            doBridge = CreateDomainFromPayloadCache(aPayloadCache);
            if (doBridge == null)
            {
                return null;
            }

            PostRetrieve(doBridge);

            return doBridge;
        }
        

        /// <summary>
        /// Looks up a bridge by name in the same two stages as RetrieveByBridgeId, with the name
        /// column in the LIKE filter in place of agency_code.
        /// </summary>
        public override DoBridge RetrieveByName(string sName)
        {
            DoBridge doBridge = (DoBridge)PreRetrieve(sName);
            if (doBridge != null)
            {
                return doBridge;
            }

            AbwBridgeRepositoryCache aRepositoryCache = GetRepositoryCache();

            sName = RemoveIllegalChars(sName);

            string sWhere = "name LIKE '" + sName + "' ";

            // If several names match the filter, only the first row returned is used.
            IReadOnlyList<AbwBridgePayloadCache> colPayloads = aRepositoryCache.ReadAllWhere(sWhere);
            if (colPayloads.Count == 0)
            {//Couldn't find it.
                return null;
            }

            AbwBridgePayloadCache aPayloadCache = colPayloads[0];
            doBridge = CreateDomainFromPayloadCache(aPayloadCache);
            if (doBridge == null)
            {
                return null;
            }

            PostRetrieve(doBridge);

            return doBridge;
        }

        /// <summary>
        /// Saves a bridge, choosing Create or Update from the payload record's status. PostSave
        /// runs only when the repository write succeeded. A false return can come from PreSave, a
        /// missing privilege, or a failed repository call.
        /// </summary>
        public override Boolean Save(DoBridge doBridge)
        {
            bool bSaved = false;

            IDoBridgeDataControl aDoBridgeDataControl = doBridge;
            AbwBridgeRepositoryCache aRepositoryCache = GetRepositoryCache();
            AbwBridgePayloadCache aPayloadCache = (AbwBridgePayloadCache)((IDoDataControlObject)aDoBridgeDataControl).GetPayloadCache();
            Payload.Bridge.AbwBridgePayloadRecord aPayloadRecord = aPayloadCache.BridgePayloadRecord;
            bool bIsNew = false;
            PayloadStatus aStatus = ((IPayloadRecord)aPayloadRecord).Status;
            // Both New and NewAndChanged count as new; any other status leads to an Update.
            if (aStatus == PayloadStatus.New || aStatus == PayloadStatus.NewAndChanged)
            {
                bIsNew = true;
            }

            // PreSave can stop the save before the privilege checks and before any repository
            // write.
            if (!PreSave(doBridge, bIsNew))
            {
                return false;
            }

            if (bIsNew)
            {
                // A new bridge needs the create privilege, while an existing one needs the write
                // privilege.
                if (!SysSecurity.CanCreate(Privilege.BridgeAttributeEdit))
                {
                    SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(Privilege.BridgeAttributeEdit) + " create privilege for DoBridge");
                    return false;
                }

                bSaved = aRepositoryCache.Create(aPayloadCache);
            }
            else
            {
                if (!SysSecurity.CanWrite(Privilege.BridgeAttributeEdit))
                {
                    SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(Privilege.BridgeAttributeEdit) + " write privilege for DoBridge");
                    return false;
                }

                bSaved = aRepositoryCache.Update(aPayloadCache);
            }

            if (bSaved)
            {
                PostSave(doBridge, bIsNew);
            }

            return bSaved;
        }

        /// <summary>
        /// Hard-deletes a bridge. It checks the delete privilege first, then lets PreDelete veto
        /// the delete, and runs PostDelete only when the repository delete succeeded.
        /// </summary>
        public override Boolean Delete(Int32 iBridgeId)
        {
            if (!SysSecurity.CanDelete(Privilege.BridgeAttributeEdit))
            {
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(Privilege.BridgeAttributeEdit) + " delete privilege for DoBridge");
                return false;
            }

            if (!PreDelete(iBridgeId))
            {
                return false;
            }

            bool bDeleted = GetRepositoryCache().Delete(iBridgeId);

            if (bDeleted)
            {
                PostDelete(iBridgeId);
            }

            return bDeleted;
        }

        public override Boolean IsUniqueName(String sName)
        {
            // 0 is passed in place of a bridge id, and this overload uses it for names that do not
            // belong to any existing bridge.
            return GetRepositoryCache().IsUniqueName(sName, 0);
        }

        public override Boolean IsUniqueName(String sName, Int32 iBridgeId)
        {
            return GetRepositoryCache().IsUniqueName(sName, iBridgeId);
        }

        /// <summary>
        /// Passes the given bridge's id to the repository, which picks the name it returns.
        /// </summary>
        public override string FindUniqueName(string sName, DoBridge doBridge)
        {
            AbwBridgeRepositoryCache aRepositoryCache = GetRepositoryCache();
            IDoBridgeDataControl aDoBridgeDataControl = doBridge;
            return aRepositoryCache.FindUniqueName(sName, aDoBridgeDataControl.BridgeId);
        }

        /// <summary>
        /// Returns the main bridge repository cache, creating it once under the shared lock. Every
        /// call after the first returns the same instance.
        /// </summary>
        private AbwBridgeRepositoryCache GetRepositoryCache()
        {
            lock (m_RepoCacheLock)
            {
                if (m_RepoCache == null)
                {
                    m_RepoCache = new Repository.Cache.AbwBridgeRepositoryCache(OnRepositoryErrorAction);
                }
                return m_RepoCache;
            }
        }
        
        #endregion Methods


    }
}
