namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    using System;
    using System.Collections.Generic;
    using BELNETEC.BrDR.Domain.Library;
    using BELNETEC.BrDR.Payload;
    using BELNETEC.BrDR.Payload.Cache;
    using BELNETEC.BrDR.Payload.Library;
    using BELNETEC.BrDR.Sys.Error;
    using BELNETEC.BrDR.Sys.Security;

    /// <summary>
    /// Abstract base for the LRFD design setting manager; subclasses supply storage access, while
    /// creation and building from stored records are shared here.
    /// </summary>
    public abstract class DoLibSubStructLrfdDesignSettingManager : DoManagerBase
    {

    #region Protected Members

        /// <summary>
        /// Single shared non-persistent template, built on first request by GetTemplate and reused
        /// after that.
        /// </summary>
        protected DoLibSubStructLrfdDesignSetting m_Template;

    #endregion Protected Members

    #region Public Members

        /// <summary>
        /// Gets <see cref="DoLibSubStructLrfdDesignSetting"/> object
        /// </summary>
        /// <param name="iLrfdDesignSettingId"> Primary key.</param>
        /// <returns> <see cref="DoLibSubStructLrfdDesignSetting"/>object created</returns>
        /// <exception cref="ArgumentException">if DB item requested does not exist for the id provided</exception>
        public abstract DoLibSubStructLrfdDesignSetting Retrieve(int iLrfdDesignSettingId);

        /// <summary>
        /// Gets <see cref="DoLibSubStructLrfdDesignSetting"/> object by its name
        /// </summary>
        /// <param name="sName"> DoLibSubStructLrfdDesignSetting name.</param>
        /// <returns> <see cref="DoLibSubStructLrfdDesignSetting"/>object created</returns>
        /// <exception cref="ArgumentException">if DB item requested does not exist for the name provided</exception>
        public abstract DoLibSubStructLrfdDesignSetting RetrieveByName(string sName);

        /// <summary>
        /// Gets all <see cref="DoLibSubStructLrfdDesignSetting"/> objects
        /// </summary>
        /// <returns> <see cref="DoLibSubStructLrfdDesignSetting"/> objects list created</returns>
        /// <exception cref="ArgumentException">if no DB items exist</exception>
        public abstract IReadOnlyList<DoLibSubStructLrfdDesignSetting> RetrieveAll();

        /// <summary>
        /// Saves a <see cref="DoLibSubStructLrfdDesignSetting"/> and its associated external items to the DB.
        /// </summary>
        /// <param name="doLibSubStructLrfdDesignSetting">DoLibSubStructLrfdDesignSetting to be saved.</param>
        /// <returns></returns>
        public abstract bool Save(DoLibSubStructLrfdDesignSetting doLibSubStructLrfdDesignSetting);

        /// <summary>
        /// Delete DoLibSubStructLrfdDesignSetting object and children
        /// </summary>
        /// <param name="iLrfdDesignSettingId"></param>
        /// <returns></returns>
        public abstract bool Delete(int iLrfdDesignSettingId);

        /// <summary>
        /// Determines whether name is unique
        /// </summary>
        /// <param name="sName">DoLibSubStructLrfdDesignSetting name</param>
        /// <returns></returns>
        public abstract bool IsUniqueName( string sName );

        /// <summary>
        /// Determines whether name is unique
        /// </summary>
        /// <param name="sName">DoLibSubStructLrfdDesignSetting name</param>
        /// <param name="iLrfdDesignSettingId">DoLibSubStructLrfdDesignSetting id</param>
        /// <returns></returns>
        public abstract bool IsUniqueName( string sName, int iLrfdDesignSettingId );

        /// <summary>
        /// Searches DB for a valid LRFD Design setting name.  Base name will be adjusted if necessary.
        /// </summary>
        /// <param name="sName">Base name</param>
        /// <param name="doLibSubStructLrfdDesignSetting">DoLibSubStructLrfdDesignSetting object on which to base the search.</param>
        /// <returns></returns>
        public abstract string FindUniqueName( string sName, DoLibSubStructLrfdDesignSetting doLibSubStructLrfdDesignSetting);

        /// <summary>
        /// Create new DoLibSubStructLrfdDesignSetting.
        /// </summary>
        /// <returns> new DoLibSubStructLrfdDesignSetting created</returns>
        /// <remarks>
        /// If user does not have create privilege then null is returned.  Model errors can be checked with error manager.
        /// </remarks>
        public DoLibSubStructLrfdDesignSetting Create()
        {
            // ensure user has security privilege to create a DoLibSubStructLrfdDesignSetting
            if (!SysSecurity.CanCreate(BridgeSecurity.eSubStructureElements))
            {
                // Creation stops before any payload cache is built when the user lacks create
                // privilege on substructure elements; the caller gets null and the reason is
                // logged.
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(BridgeSecurity.eSubStructureElements) + " create privilege for DoLibSubStructLrfdDesignSetting",
                    "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibSubStructLrfdDesignSettingManager.gen.cs", 57);
                return null;
            }
            // A false from either hook ends creation with null, and this method logs nothing for
            // it.
            if (!PreCreate())
                return null;
            var payloadCache = new AbwLibSubLrfdDsgnSettingPayloadCache();
            if (!PostCreatePayloadCache(payloadCache))
                return null;

            // The payload cache must already be prepared here, because CreateNew binds the new
            // object to the cache's current record.
            var doLibSubStructLrfdDesignSetting = new DoLibSubStructLrfdDesignSetting();
            var doDataControl = (IDoDataControlObject)doLibSubStructLrfdDesignSetting;
            if (!doDataControl.CreateNew(payloadCache, payloadCache.LibSubLrfdDsgnSettingPayloadRecord.Current))
            {
                SysError.Add("Failed to create new DoLibSubStructLrfdDesignSetting class in DoLibSubStructLrfdDesignSettingManager!",
                    "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibSubStructLrfdDesignSettingManager.gen.cs", 79);
                return null;
            }
            // The reference service is attached before the domain payload map is filled, and the
            // map is filled before internal relationships are built from it.
            var externalReferenceService = new DoExternalReferenceService();
            doDataControl.SetExternalReferenceService(externalReferenceService);
            var doDomainPayloadMap = new DoDomainPayloadMap();
            doDataControl.PopulateDomainPayloadMap(doDomainPayloadMap);
            doDataControl.CreateInternalRelationships(doDomainPayloadMap);

            //set defaults
            if (!doDataControl.PostCreateNewEarly())
            {
                SysError.Add("Failed to post create new early DoLibSubStructLrfdDesignSetting class in DoLibSubStructLrfdDesignSettingManager",
                    "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibSubStructLrfdDesignSettingManager.gen.cs", 97);
                return null;
            }
            // Defaults are applied between the early and late post-create steps, in the default
            // system unit, so the late step sees the filled-in values.
            doLibSubStructLrfdDesignSetting.SetDefaults(BRIDGEWare.DefaultSystemUnitId);
            if (!doDataControl.PostCreateNewLate())
            {
                SysError.Add("Failed to post create new late DoLibSubStructLrfdDesignSetting class in DoLibSubStructLrfdDesignSettingManager",
                    "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibSubStructLrfdDesignSettingManager.gen.cs", 107);
                return null;
            }

            // The PostCreate hook can still reject the fully built object; null is returned in
            // that case.
            if (!PostCreate(doLibSubStructLrfdDesignSetting))
                return null;

            return doLibSubStructLrfdDesignSetting;
        }

        /// <summary>
        /// Get the DoLibSubStructLrfdDesignSetting template.
        /// </summary>
        /// <returns>DoLibSubStructLrfdDesignSetting non-persistent template</returns>
        public DoLibSubStructLrfdDesignSetting GetTemplate()
        {
            // Once a template exists it is returned as is, so any change a caller makes to it is
            // seen by every later caller.
            if (m_Template != default)
                return m_Template;

            // lazy load the template
            m_Template = new DoLibSubStructLrfdDesignSetting();
            ((IDoDataControlObject)m_Template).CreateNonPersistent();

            return m_Template;
        }

    #endregion Public Members

    #region Protected Members

        /// <summary>
        /// Creates a DoDataControl object from a payload cache
        /// </summary>
        /// <param name="payloadCache">PayloadCache object with its current payload set to the payload to be the basis of the created domain object</param>
        /// <returns>the new created domain object</returns>
        protected DoLibSubStructLrfdDesignSetting CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            // The cast throws if a cache of another type is passed in; the object is built from
            // the record that is current in the cache.
            var payloadRecords = ((AbwLibSubLrfdDsgnSettingPayloadCache)payloadCache).LibSubLrfdDsgnSettingPayloadRecord;
            var doLibSubStructLrfdDesignSetting = new DoLibSubStructLrfdDesignSetting();
            var doDataControl = (IDoDataControlObject)doLibSubStructLrfdDesignSetting;
            // Create binds to an existing record, unlike CreateNew in Create, and it skips the
            // privilege check and default values.
            if (!doDataControl.Create(payloadCache, payloadRecords.Current))
            {
                SysError.Add("Failed to create DoLibSubStructLrfdDesignSetting in DoLibSubStructLrfdDesignSettingManager!",
                    "CreateDomainFromPayloadCache", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibSubStructLrfdDesignSettingManager.gen.cs", 200);
                return null;
            }
            // Same order as in Create: reference service, then payload map, then internal
            // relationships.
            var externalReferenceService = new DoExternalReferenceService();
            doDataControl.SetExternalReferenceService(externalReferenceService);
            var doDomainPayloadMap = new DoDomainPayloadMap();
            doDataControl.PopulateDomainPayloadMap(doDomainPayloadMap);
            doDataControl.CreateInternalRelationships(doDomainPayloadMap);

            return doLibSubStructLrfdDesignSetting;
        }

    #endregion Protected Members
    }
}
