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
    #region class DoSysLrfdRangeOfApplicabilityLabelManager

    /// <summary>
    /// Base for the manager of range-of-applicability labels. Unlike the named records, it has no
    /// name lookup or uniqueness members, so labels are reached by id or by the full list.
    /// </summary>
    public abstract class DoSysLrfdRangeOfApplicabilityLabelManager : DoManagerBase
    {
        #region Protected and Abstract members

        /// <summary>
        /// Looks up one label by its id.
        /// </summary>
        protected abstract DoSysLrfdRangeOfApplicabilityLabel Retrieve(Int32 iLabelId);

        public abstract IReadOnlyList<DoSysLrfdRangeOfApplicabilityLabel> RetrieveAll();

        protected abstract Boolean Save(DoSysLrfdRangeOfApplicabilityLabel doSysLrfdRangeOfApplicabilityLabel);
        
        protected abstract Boolean Delete(Int32 iLabelId);

        #endregion

        #region Public members

        /// <summary>
        /// <para>Note: Create has been split into two arrangements of overloaded functions.  The first group, Create and
        /// CreateFromPayloadCache are documented together for space.</para>
        /// Creates a new SysLrfdRangeOfApplicabilityLabelDomain.
        /// </summary>
        /// <remarks>This method, in conjunction with the following methods work in concert to create a DoSysLrfdRangeOfApplicabilityLabel.
        /// This is the preferred method of creating a new DoSysLrfdRangeOfApplicabilityLabel object.
        /// PreCreate, PostCreate.
        /// </remarks> 
        /// <returns>Returns the new DoSysLrfdRangeOfApplicabilityLabel, otherwise null or Nothing if not successful.</returns>
        /// <exception cref = "System.InvalidOperationException">Generated from
        /// this.SysLrfdRangeAppLabelPayloadCache.CreateNew.</exception>
        /// <exception cref = "ArgumentNullException">Generated from DoSysLrfdRangeOfApplicabilityLabel.CreateNew.</exception>
        /// <exception cref = "System.InvalidOperationException">Generated from DoSysLrfdRangeOfApplicabilityLabel.CreateNew.</exception>
        protected DoSysLrfdRangeOfApplicabilityLabel Create()
        {
            // A false PreCreate stops creation before anything is allocated.
            if (PreCreate() == false) { return null; }

            // Create and fill all the internal payloads.
            AbwSysLrfdRangeAppLabelPayloadCache abwSysLrfdRangeAppLabelPayloadCache = new AbwSysLrfdRangeAppLabelPayloadCache();

            // The hook may fill or reject the new cache; on false no domain object is built.
            if (PostCreatePayloadCache(abwSysLrfdRangeAppLabelPayloadCache) == false) { return null; }

            // Create the instance
            DoSysLrfdRangeOfApplicabilityLabel doSysLrfdRangeOfApplicabilityLabel = new DoSysLrfdRangeOfApplicabilityLabel();

            IDoDataControlObject pDataDomainControlObject = doSysLrfdRangeOfApplicabilityLabel;

            // The object is bound to the new cache and its current record; later steps rely on
            // this binding.
            if (pDataDomainControlObject.CreateNew(abwSysLrfdRangeAppLabelPayloadCache, abwSysLrfdRangeAppLabelPayloadCache.SysLrfdRangeAppLabelPayloadRecord.Current) == false)
            {
                // The logged file path and number are fixed text and do not follow edits to this
                // file.
                SysError.Add("Failed to create new DoSysLrfdRangeOfApplicabilityLabel class in DoSysLrfdRangeOfApplicabilityLabelManager!",
                                "Create",
                                "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysLrfdRangeOfApplicabilityLabelManager.gen.cs",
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
                SysError.Add("Failed to post create new early DoSysLrfdRangeOfApplicabilityLabel class in DoSysLrfdRangeOfApplicabilityLabelManager",
                                "Create",
                                "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysLrfdRangeOfApplicabilityLabelManager.gen.cs",
                                88);
                // The partly built object is dropped unsaved.
                return null;
            }

            // Set the default unit system and other defaults specific to this object
            doSysLrfdRangeOfApplicabilityLabel.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

            // The late step runs after SetDefaults, so it sees the default values.
            if (pDataDomainControlObject.PostCreateNewLate() == false)
            {
                SysError.Add("Failed to post create new late DoSysLrfdRangeOfApplicabilityLabel class in DoSysLrfdRangeOfApplicabilityLabelManager",
                                "Create",
                                "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysLrfdRangeOfApplicabilityLabelManager.gen.cs",
                                98);
                return null;
            }

            // A false result from the subclass hook discards a fully built label.
            if (PostCreate(doSysLrfdRangeOfApplicabilityLabel) == false) { return null; }

            // The label is returned unsaved; Save stores it.
            return doSysLrfdRangeOfApplicabilityLabel;
        }

        /// <summary>
        /// Wraps existing cache data without hooks or defaults; the cache must be an
        /// AbwSysLrfdRangeAppLabelPayloadCache or the cast throws.
        /// </summary>
        protected DoSysLrfdRangeOfApplicabilityLabel CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            AbwSysLrfdRangeAppLabelPayloadRecord abwSysLrfdRangeAppLabelPayloadRecord = ((AbwSysLrfdRangeAppLabelPayloadCache)payloadCache).SysLrfdRangeAppLabelPayloadRecord;
            DoSysLrfdRangeOfApplicabilityLabel doSysLrfdRangeOfApplicabilityLabel = new DoSysLrfdRangeOfApplicabilityLabel();

            IDoDataControlObject pDataDomainControlObject = doSysLrfdRangeOfApplicabilityLabel;

            // This is an unidentified dependent-independent arrangement
            // This would be the normal create for a dependent of a required independent
            if (pDataDomainControlObject.Create(payloadCache, abwSysLrfdRangeAppLabelPayloadRecord.Current) == false)
            {
                SysError.Add("Failed to create DoSysLrfdRangeOfApplicabilityLabel in DoSysLrfdRangeOfApplicabilityLabelManager!",
                                "CreateDomainFromPayloadCache",
                                "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysLrfdRangeOfApplicabilityLabelManager.gen.cs",
                                134);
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
            return doSysLrfdRangeOfApplicabilityLabel;
        }
        #endregion Public members
    }
    #endregion class DoSysLrfdRangeOfApplicabilityLabelManager
}
