using System;
using System.Collections.Generic;


using BELNETEC.BrDR.Domain.Sys;

using BELNETEC.BrDR.Repository;

using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Sys;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    #region class DoSysLrfdLimitStateManager

    /// <summary>
    /// Base for the manager of limit state records; subclasses supply storage access and name
    /// uniqueness, while this class builds new domain objects.
    /// </summary>
    public abstract class DoSysLrfdLimitStateManager : DoManagerBase
    {
        #region Protected and Abstract members

        protected abstract DoSysLrfdLimitState Retrieve(Int32 iSysLrfdLsId);

        protected abstract DoSysLrfdLimitState RetrieveByName(string sName);

        public abstract IReadOnlyList<DoSysLrfdLimitState> RetrieveAll();

        protected abstract Boolean Save(DoSysLrfdLimitState doSysLrfdLimitState);
        
        protected abstract Boolean Delete(Int32 iSysLrfdLsId);

        public abstract Boolean IsUniqueName(String sName);

        /// <summary>
        /// The id lets the record being renamed keep its current name without failing the check.
        /// </summary>
        public abstract Boolean IsUniqueName(String sName, Int32 iSysLrfdLsId);

        /// <summary>
        /// Returns a name derived from sName that no other limit state uses.
        /// </summary>
        public abstract String FindUniqueName(String sName, DoSysLrfdLimitState doSysLrfdLimitState);
        #endregion

        #region Public members

        /// <summary>
        /// <para>Note: Create has been split into two arrangements of overloaded functions.  The first group, Create and
        /// CreateFromPayloadCache are documented together for space.</para>
        /// Creates a new SysLrfdLimitStateDomain.
        /// </summary>
        /// <remarks>This method, in conjunction with the following methods work in concert to create a DoSysLrfdLimitState.
        /// This is the preferred method of creating a new DoSysLrfdLimitState object.
        /// PreCreate, PostCreate.
        /// </remarks> 
        /// <returns>Returns the new DoSysLrfdLimitState, otherwise null or Nothing if not successful.</returns>
        /// <exception cref = "System.InvalidOperationException">Generated from
        /// this.SysLrfdLsPayloadCache.CreateNew.</exception>
        /// <exception cref = "ArgumentNullException">Generated from DoSysLrfdLimitState.CreateNew.</exception>
        /// <exception cref = "System.InvalidOperationException">Generated from DoSysLrfdLimitState.CreateNew.</exception>
        protected DoSysLrfdLimitState Create()
        {
            // A false PreCreate stops creation before any cache or object is made.
            if (PreCreate() == false) { return null; }

            // Create and fill all the internal payloads.
            AbwSysLrfdLsPayloadCache abwSysLrfdLsPayloadCache = new AbwSysLrfdLsPayloadCache();

            // The hook may fill or reject the new cache; on false no domain object is built.
            if (PostCreatePayloadCache(abwSysLrfdLsPayloadCache) == false) { return null; }

            // Create the instance
            DoSysLrfdLimitState doSysLrfdLimitState = new DoSysLrfdLimitState();

            IDoDataControlObject pDataDomainControlObject = doSysLrfdLimitState;

            // The object is bound to the new cache and its current record; later steps rely on
            // this binding.
            if (pDataDomainControlObject.CreateNew(abwSysLrfdLsPayloadCache, abwSysLrfdLsPayloadCache.SysLrfdLsPayloadRecord.Current) == false)
            {
                // The logged file path and number are fixed text and do not follow edits to this
                // file.
                SysError.Add("Failed to create new DoSysLrfdLimitState class in DoSysLrfdLimitStateManager!",
                                "Create",
                                "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysLrfdLimitStateManager.gen.cs",
                                70);
                return null;
            }

            // Set up the external dependency service.
            DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
            // The reference service is set before the map and relationships are built, so links
            // outside this object can be resolved.
            pDataDomainControlObject.SetExternalReferenceService(doExternalReferenceService);

            // Create and populate the payload map.
            DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
            // The map is filled before CreateInternalRelationships, which connects objects through
            // it.
            pDataDomainControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);

            // Create all objects, function is overloaded, creating the payload creates a parent, and the create creates the children.
            pDataDomainControlObject.CreateInternalRelationships(doDomainPayloadMap);

            // Call the Object's Post Create function, so the object can finish initializing itself.
            if (pDataDomainControlObject.PostCreateNewEarly() == false)
            {
                SysError.Add("Failed to post create new early DoSysLrfdLimitState class in DoSysLrfdLimitStateManager",
                                "Create",
                                "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysLrfdLimitStateManager.gen.cs",
                                88);
                // The partly built object is dropped unsaved.
                return null;
            }

            // Set the default unit system and other defaults specific to this object
            doSysLrfdLimitState.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

            // The late step runs after SetDefaults, so it sees the default values.
            if (pDataDomainControlObject.PostCreateNewLate() == false)
            {
                SysError.Add("Failed to post create new late DoSysLrfdLimitState class in DoSysLrfdLimitStateManager",
                                "Create",
                                "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysLrfdLimitStateManager.gen.cs",
                                98);
                return null;
            }

            // A false result from the subclass hook discards a fully built object.
            if (PostCreate(doSysLrfdLimitState) == false) { return null; }

            // The object is returned unsaved; Save stores it.
            return doSysLrfdLimitState;
        }

        /// <summary>
        /// Wraps existing cache data without hooks or defaults; a cache of any type other than
        /// AbwSysLrfdLsPayloadCache makes the cast throw.
        /// </summary>
        protected DoSysLrfdLimitState CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            AbwSysLrfdLsPayloadRecord abwSysLrfdLsPayloadRecord = ((AbwSysLrfdLsPayloadCache)payloadCache).SysLrfdLsPayloadRecord;
            DoSysLrfdLimitState doSysLrfdLimitState = new DoSysLrfdLimitState();

            IDoDataControlObject pDataDomainControlObject = doSysLrfdLimitState;

            // This is an unidentified dependent-independent arrangement
            // This would be the normal create for a dependent of a required independent
            if (pDataDomainControlObject.Create(payloadCache, abwSysLrfdLsPayloadRecord.Current) == false)
            {
                SysError.Add("Failed to create DoSysLrfdLimitState in DoSysLrfdLimitStateManager!",
                                "CreateDomainFromPayloadCache",
                                "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysLrfdLimitStateManager.gen.cs",
                                164);
                return null;
            }

            // Set up the external dependency service.
            DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
            pDataDomainControlObject.SetExternalReferenceService(doExternalReferenceService);

            // Create and populate the payload map.
            DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
            pDataDomainControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);

            // Connect all objects with the payload map
            pDataDomainControlObject.CreateInternalRelationships(doDomainPayloadMap);

            // No PostCreateNew steps run here, so loaded values stay as they are.
            return doSysLrfdLimitState;
        }
        #endregion Public members
    }
    #endregion class DoSysLrfdLimitStateManager
}
