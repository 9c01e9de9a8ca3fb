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
    /// Abstract base for the timber commercial grade manager; subclasses supply storage access,
    /// while creation and building from stored records are shared here.
    /// </summary>
    public abstract class DoLibTimberCommercialGradeManager : DoManagerBase
    {

    #region Protected Members

        /// <summary>
        /// Single shared non-persistent template, built on first request by GetTemplate and reused
        /// after that.
        /// </summary>
        protected DoLibTimberCommercialGrade m_Template;

    #endregion Protected Members

    #region Public Members

        /// <summary>
        /// Gets <see cref="DoLibTimberCommercialGrade"/> object
        /// </summary>
        /// <param name="iTimberCommercialGradeId"> Primary key.</param>
        /// <returns> <see cref="DoLibTimberCommercialGrade"/>object created</returns>
        /// <exception cref="ArgumentException">if DB item requested does not exist for the id provided</exception>
        public abstract DoLibTimberCommercialGrade Retrieve(int iTimberCommercialGradeId);

        /// <summary>
        /// Gets <see cref="DoLibTimberCommercialGrade"/> object by its name
        /// </summary>
        /// <param name="sName"> DoLibTimberCommercialGrade name.</param>
        /// <returns> <see cref="DoLibTimberCommercialGrade"/>object created</returns>
        /// <exception cref="ArgumentException">if DB item requested does not exist for the name provided</exception>
        public abstract DoLibTimberCommercialGrade RetrieveByName(string sName);

        /// <summary>
        /// Gets all <see cref="DoLibTimberCommercialGrade"/> objects
        /// </summary>
        /// <returns> <see cref="DoLibTimberCommercialGrade"/> objects list created</returns>
        /// <exception cref="ArgumentException">if no DB items exist</exception>
        public abstract IReadOnlyList<DoLibTimberCommercialGrade> RetrieveAll();

        /// <summary>
        /// Saves a <see cref="DoLibTimberCommercialGrade"/> and its associated external items to the DB.
        /// </summary>
        /// <param name="doLibTimberCommercialGrade">DoLibTimberCommercialGrade to be saved.</param>
        /// <returns></returns>
        public abstract bool Save(DoLibTimberCommercialGrade doLibTimberCommercialGrade);

        /// <summary>
        /// Delete DoLibTimberCommercialGrade object and children
        /// </summary>
        /// <param name="iTimberCommercialGradeId"></param>
        /// <returns></returns>
        public abstract bool Delete(int iTimberCommercialGradeId);

        /// <summary>
        /// Determines whether name is unique
        /// </summary>
        /// <param name="sName">DoLibTimberCommercialGrade name</param>
        /// <returns></returns>
        public abstract bool IsUniqueName( string sName );

        /// <summary>
        /// Determines whether name is unique
        /// </summary>
        /// <param name="sName">DoLibTimberCommercialGrade name</param>
        /// <param name="iTimberCommercialGradeId">DoLibTimberCommercialGrade id</param>
        /// <returns></returns>
        public abstract bool IsUniqueName( string sName, int iTimberCommercialGradeId );

        /// <summary>
        /// Searches DB for a valid timber commercial grade name.  Base name will be adjusted if necessary.
        /// </summary>
        /// <param name="sName">Base name</param>
        /// <param name="doLibTimberCommercialGrade">DoLibTimberCommercialGrade object on which to base the search.</param>
        /// <returns></returns>
        public abstract string FindUniqueName( string sName, DoLibTimberCommercialGrade doLibTimberCommercialGrade);

        /// <summary>
        /// Create new DoLibTimberCommercialGrade.
        /// </summary>
        /// <returns> new DoLibTimberCommercialGrade created</returns>
        /// <remarks>
        /// If user does not have create privilege then null is returned.  Model errors can be checked with error manager.
        /// </remarks>
        public DoLibTimberCommercialGrade Create()
        {
            // ensure user has security privilege to create a DoLibTimberCommercialGrade
            if (!SysSecurity.CanCreate(BridgeSecurity.eSubStructureElements))
            {
                // The create check uses the substructure elements privilege; without it the caller
                // gets null, the reason is logged, and no payload cache is built.
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(BridgeSecurity.eSubStructureElements) + " create privilege for DoLibTimberCommercialGrade",
                    "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibTimberCommercialGradeManager.gen.cs", 57);
                return null;
            }
            // A false from either hook ends creation with null, and this method logs nothing for
            // it.
            if (!PreCreate())
                return null;
            var payloadCache = new AbwLibTimberCommercialgradePayloadCache();
            if (!PostCreatePayloadCache(payloadCache))
                return null;

            var doLibTimberCommercialGrade = new DoLibTimberCommercialGrade();
            var doDataControl = (IDoDataControlObject)doLibTimberCommercialGrade;
            // CreateNew binds the new grade to the cache's current record, so the cache must be
            // prepared first.
            if (!doDataControl.CreateNew(payloadCache, payloadCache.LibTimberCommercialgradePayloadRecord.Current))
            {
                SysError.Add("Failed to create new DoLibTimberCommercialGrade class in DoLibTimberCommercialGradeManager!",
                    "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibTimberCommercialGradeManager.gen.cs", 79);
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
                SysError.Add("Failed to post create new early DoLibTimberCommercialGrade class in DoLibTimberCommercialGradeManager",
                    "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibTimberCommercialGradeManager.gen.cs", 97);
                return null;
            }
            // Defaults are applied between the early and late post-create steps, in the default
            // system unit, so the late step sees the filled-in values.
            doLibTimberCommercialGrade.SetDefaults(BRIDGEWare.DefaultSystemUnitId);
            if (!doDataControl.PostCreateNewLate())
            {
                SysError.Add("Failed to post create new late DoLibTimberCommercialGrade class in DoLibTimberCommercialGradeManager",
                    "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibTimberCommercialGradeManager.gen.cs", 107);
                return null;
            }

            // The PostCreate hook can still reject the fully built object; null is returned in
            // that case.
            if (!PostCreate(doLibTimberCommercialGrade))
                return null;

            return doLibTimberCommercialGrade;
        }

        /// <summary>
        /// Get the DoLibTimberCommercialGrade template.
        /// </summary>
        /// <returns>DoLibTimberCommercialGrade non-persistent template</returns>
        public DoLibTimberCommercialGrade GetTemplate()
        {
            // Once a template exists it is returned as is, so any change a caller makes to it is
            // seen by every later caller.
            if (m_Template != default)
                return m_Template;

            // lazy load the template
            m_Template = new DoLibTimberCommercialGrade();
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
        protected DoLibTimberCommercialGrade CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            // The cast throws if a cache of another type is passed in; the grade is built from the
            // record that is current in the cache.
            var payloadRecords = ((AbwLibTimberCommercialgradePayloadCache)payloadCache).LibTimberCommercialgradePayloadRecord;
            var doLibTimberCommercialGrade = new DoLibTimberCommercialGrade();
            var doDataControl = (IDoDataControlObject)doLibTimberCommercialGrade;
            // Create binds to an existing record, with no privilege check and no default values.
            if (!doDataControl.Create(payloadCache, payloadRecords.Current))
            {
                SysError.Add("Failed to create DoLibTimberCommercialGrade in DoLibTimberCommercialGradeManager!",
                    "CreateDomainFromPayloadCache", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibTimberCommercialGradeManager.gen.cs", 200);
                return null;
            }
            // Same order as in Create: reference service, then payload map, then internal
            // relationships.
            var externalReferenceService = new DoExternalReferenceService();
            doDataControl.SetExternalReferenceService(externalReferenceService);
            var doDomainPayloadMap = new DoDomainPayloadMap();
            doDataControl.PopulateDomainPayloadMap(doDomainPayloadMap);
            doDataControl.CreateInternalRelationships(doDomainPayloadMap);

            return doLibTimberCommercialGrade;
        }

    #endregion Protected Members
    }
}
