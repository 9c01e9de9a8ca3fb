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
    #region class DoSysDesignWaterLevelManager

    /// <summary>
    /// Base for the manager of design water level records; subclasses supply storage access and
    /// name uniqueness, while this class builds new domain objects.
    /// </summary>
    public abstract class DoSysDesignWaterLevelManager : DoManagerBase
    {
        #region Protected and Abstract members

        /// <summary>
        /// Looks up one design water level by its id.
        /// </summary>
        protected abstract DoSysDesignWaterLevel Retrieve(Int32 iSysDesignWaterLevelId);

        protected abstract DoSysDesignWaterLevel RetrieveByName(string sName);

        public abstract IReadOnlyList<DoSysDesignWaterLevel> RetrieveAll();

        protected abstract Boolean Save(DoSysDesignWaterLevel doSysDesignWaterLevel);
        
        protected abstract Boolean Delete(Int32 iSysDesignWaterLevelId);

        /// <summary>
        /// Checks a candidate name against existing design water levels.
        /// </summary>
        public abstract Boolean IsUniqueName(String sName);

        /// <summary>
        /// Same check, but lets the record with this id keep its own name when it is being renamed.
        /// </summary>
        public abstract Boolean IsUniqueName(String sName, Int32 iSysDesignWaterLevelId);

        /// <summary>
        /// Returns a name derived from sName that no other design water level uses.
        /// </summary>
        public abstract String FindUniqueName(String sName, DoSysDesignWaterLevel doSysDesignWaterLevel);
        #endregion

        #region Public members

        /// <summary>
        /// <para>Note: Create has been split into two arrangements of overloaded functions.  The first group, Create and
        /// CreateFromPayloadCache are documented together for space.</para>
        /// Creates a new SysDesignWaterLevelDomain.
        /// </summary>
        /// <remarks>This method, in conjunction with the following methods work in concert to create a DoSysDesignWaterLevel.
        /// This is the preferred method of creating a new DoSysDesignWaterLevel object.
        /// PreCreate, PostCreate.
        /// </remarks> 
        /// <returns>Returns the new DoSysDesignWaterLevel, otherwise null or Nothing if not successful.</returns>
        /// <exception cref = "System.InvalidOperationException">Generated from
        /// this.SysDesignWaterLevelPayloadCache.CreateNew.</exception>
        /// <exception cref = "ArgumentNullException">Generated from DoSysDesignWaterLevel.CreateNew.</exception>
        /// <exception cref = "System.InvalidOperationException">Generated from DoSysDesignWaterLevel.CreateNew.</exception>
        protected DoSysDesignWaterLevel Create()
        {
            // A false PreCreate stops creation before any cache or object is made, so nothing has
            // to be undone.
            if (PreCreate() == false) { return null; }

            // Create and fill all the internal payloads.
            AbwSysDesignWaterLevelPayloadCache abwSysDesignWaterLevelPayloadCache = new AbwSysDesignWaterLevelPayloadCache();

            // The hook may fill or reject the new cache; on false no domain object is built from
            // it.
            if (PostCreatePayloadCache(abwSysDesignWaterLevelPayloadCache) == false) { return null; }

            // Create the instance
            DoSysDesignWaterLevel doSysDesignWaterLevel = new DoSysDesignWaterLevel();

            // The lifecycle calls below go through the interface, so the object's explicit
            // interface members run rather than any public ones.
            IDoDataControlObject pDataDomainControlObject = doSysDesignWaterLevel;

            // The object is bound to the new cache and its current record; every later step
            // assumes this binding exists.
            if (pDataDomainControlObject.CreateNew(abwSysDesignWaterLevelPayloadCache, abwSysDesignWaterLevelPayloadCache.SysDesignWaterLevelPayloadRecord.Current) == false)
            {
                // The logged file path and number are fixed text and do not follow edits to this
                // file.
                SysError.Add("Failed to create new DoSysDesignWaterLevel class in DoSysDesignWaterLevelManager!",
                                "Create",
                                "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysDesignWaterLevelManager.gen.cs",
                                70);
                return null;
            }

            // Set up the external dependency service.
            DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
            // The reference service must be in place before the map and relationships are built,
            // since they may need to resolve links outside this object.
            pDataDomainControlObject.SetExternalReferenceService(doExternalReferenceService);

            // Create and populate the payload map.
            DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
            // The map has to be filled before CreateInternalRelationships, which connects objects
            // through it.
            pDataDomainControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);

            // Create all objects, function is overloaded, creating the payload creates a parent, and the create creates the children.
            pDataDomainControlObject.CreateInternalRelationships(doDomainPayloadMap);

            // Call the Object's Post Create function, so the object can finish initializing itself.
            if (pDataDomainControlObject.PostCreateNewEarly() == false)
            {
                // Failure here returns null, and the partly built object is dropped unsaved.
                SysError.Add("Failed to post create new early DoSysDesignWaterLevel class in DoSysDesignWaterLevelManager",
                                "Create",
                                "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysDesignWaterLevelManager.gen.cs",
                                88);
                return null;
            }

            // Set the default unit system and other defaults specific to this object
            doSysDesignWaterLevel.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

            // The late step runs after SetDefaults, so it sees the default unit system and field
            // values.
            if (pDataDomainControlObject.PostCreateNewLate() == false)
            {
                SysError.Add("Failed to post create new late DoSysDesignWaterLevel class in DoSysDesignWaterLevelManager",
                                "Create",
                                "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysDesignWaterLevelManager.gen.cs",
                                98);
                return null;
            }

            // The subclass hook gets the last say; a false result discards a fully built object.
            if (PostCreate(doSysDesignWaterLevel) == false) { return null; }

            // A non-null result has passed every step but has not been saved; Save stores it.
            return doSysDesignWaterLevel;
        }

        /// <summary>
        /// Wraps data already in a cache into a domain object, with no pre/post hooks and no
        /// defaults; the cache must be an AbwSysDesignWaterLevelPayloadCache or the cast throws
        /// InvalidCastException.
        /// </summary>
        protected DoSysDesignWaterLevel CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            AbwSysDesignWaterLevelPayloadRecord abwSysDesignWaterLevelPayloadRecord = ((AbwSysDesignWaterLevelPayloadCache)payloadCache).SysDesignWaterLevelPayloadRecord;
            DoSysDesignWaterLevel doSysDesignWaterLevel = new DoSysDesignWaterLevel();

            IDoDataControlObject pDataDomainControlObject = doSysDesignWaterLevel;

            // This is an unidentified dependent-independent arrangement
            // This would be the normal create for a dependent of a required independent
            if (pDataDomainControlObject.Create(payloadCache, abwSysDesignWaterLevelPayloadRecord.Current) == false)
            {
                SysError.Add("Failed to create DoSysDesignWaterLevel in DoSysDesignWaterLevelManager!",
                                "CreateDomainFromPayloadCache",
                                "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysDesignWaterLevelManager.gen.cs",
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

            // Unlike Create, no PostCreateNew steps run, so loaded values are left as they are.
            return doSysDesignWaterLevel;
        }
        #endregion Public members
    }
    #endregion class DoSysDesignWaterLevelManager
}
