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
    /// Abstract base for the timber beam shape manager; the shape is polymorphic, and the only
    /// concrete subtype handled here is the rectangular shape.
    /// </summary>
    public abstract class DoLibTimberBeamShapeManager : DoManagerBase
    {

    #region Protected Members

        /// <summary>
        /// Keeps one non-persistent template per requested subtype, keyed by the generic type
        /// argument.
        /// </summary>
        protected Dictionary<Type, DoLibTimberBeamShape> m_TemplateMap = new Dictionary<Type, DoLibTimberBeamShape>();

    #endregion Protected Members

    #region Public Members

        /// <summary>
        /// Gets <see cref="DoLibTimberBeamShape"/> object
        /// </summary>
        /// <param name="iTimberBeamShapeId"> Primary key.</param>
        /// <returns> <see cref="DoLibTimberBeamShape"/>object created</returns>
        /// <exception cref="ArgumentException">if DB item requested does not exist for the id provided</exception>
        public abstract DoLibTimberBeamShape Retrieve(int iTimberBeamShapeId);

        /// <summary>
        /// Gets <see cref="DoLibTimberBeamShape"/> object by its name
        /// </summary>
        /// <param name="sName"> DoLibTimberBeamShape name.</param>
        /// <returns> <see cref="DoLibTimberBeamShape"/>object created</returns>
        /// <exception cref="ArgumentException">if DB item requested does not exist for the name provided</exception>
        public abstract DoLibTimberBeamShape RetrieveByName(string sName);

        /// <summary>
        /// Gets all <see cref="DoLibTimberBeamShape"/> objects
        /// </summary>
        /// <returns> <see cref="DoLibTimberBeamShape"/> objects list created</returns>
        /// <exception cref="ArgumentException">if no DB items exist</exception>
        public abstract IReadOnlyList<DoLibTimberBeamShape> RetrieveAll();

        /// <summary>
        /// Saves a <see cref="DoLibTimberBeamShape"/> and its associated external items to the DB.
        /// </summary>
        /// <param name="doLibTimberBeamShape">DoLibTimberBeamShape to be saved.</param>
        /// <returns></returns>
        public abstract bool Save(DoLibTimberBeamShape doLibTimberBeamShape);

        /// <summary>
        /// Delete DoLibTimberBeamShape object and children
        /// </summary>
        /// <param name="iTimberBeamShapeId"></param>
        /// <returns></returns>
        public abstract bool Delete(int iTimberBeamShapeId);

        /// <summary>
        /// Determines whether name is unique
        /// </summary>
        /// <param name="sName">DoLibTimberBeamShape name</param>
        /// <returns></returns>
        public abstract bool IsUniqueName( string sName );

        /// <summary>
        /// Determines whether name is unique
        /// </summary>
        /// <param name="sName">DoLibTimberBeamShape name</param>
        /// <param name="iTimberBeamShapeId">DoLibTimberBeamShape id</param>
        /// <returns></returns>
        public abstract bool IsUniqueName( string sName, int iTimberBeamShapeId );

        /// <summary>
        /// Searches DB for a valid timber beam shape name.  Base name will be adjusted if necessary.
        /// </summary>
        /// <param name="sName">Base name</param>
        /// <param name="doLibTimberBeamShape">DoLibTimberBeamShape object on which to base the search.</param>
        /// <returns></returns>
        public abstract string FindUniqueName( string sName, DoLibTimberBeamShape doLibTimberBeamShape);

        /// <summary>
        /// Create new DoLibTimberBeamShape.
        /// </summary>
        /// <returns> new DoLibTimberBeamShape created</returns>
        /// <remarks>
        /// If user does not have create privilege then null is returned.  Model errors can be checked with error manager.
        /// </remarks>
        public T Create<T>() where T : DoLibTimberBeamShape
        {
            // ensure user has security privilege to create a DoLibTimberBeamShape
            if (!SysSecurity.CanCreate(BridgeSecurity.eSubStructureElements))
            {
                // Creation stops before any payload cache is built when the user lacks create
                // privilege; the check uses the substructure elements privilege, as the other
                // library managers do.
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(BridgeSecurity.eSubStructureElements) + " create privilege for DoLibTimberBeamShape",
                    "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibTimberBeamShapeManager.gen.cs", 57);
                return null;
            }
            // A false from either hook ends creation with null, and this method logs nothing for
            // it.
            if (!PreCreate())
                return null;
            var payloadCache = new AbwLibTimberBeamShapePayloadCache();
            if (!PostCreatePayloadCache(payloadCache))
                return null;

            DoLibTimberBeamShape doLibTimberBeamShape = null;
            // The match is on the exact type, so a class derived from the rectangular shape falls
            // into the error branch.
            if (typeof(T) == typeof(DoLibTimberRectangularShape))
            {
                doLibTimberBeamShape = new DoLibTimberRectangularShape();
            }
            else
            {
                // Any type argument other than the rectangular shape is logged and gives null; the
                // payload cache built above is simply dropped.
                SysError.Add("Unable to create new subtype class " + typeof(T).Name + " in DoLibTimberBeamShapeManager",
                    "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibTimberBeamShapeManager.gen.cs", 82);
                return null;
            }
            var doDataControl = (IDoDataControlObject)doLibTimberBeamShape;
            // CreateNew binds the new shape to the cache's current record.
            if (!doDataControl.CreateNew(payloadCache, payloadCache.LibTimberBeamShapePayloadRecord.Current))
            {
                SysError.Add("Failed to create new DoLibTimberBeamShape class in DoLibTimberBeamShapeManager!",
                    "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibTimberBeamShapeManager.gen.cs", 90);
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
                SysError.Add("Failed to post create new early DoLibTimberBeamShape class in DoLibTimberBeamShapeManager",
                    "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibTimberBeamShapeManager.gen.cs", 108);
                return null;
            }
            // Defaults are applied between the early and late post-create steps, in the default
            // system unit.
            doLibTimberBeamShape.SetDefaults(BRIDGEWare.DefaultSystemUnitId);
            if (!doDataControl.PostCreateNewLate())
            {
                SysError.Add("Failed to post create new late DoLibTimberBeamShape class in DoLibTimberBeamShapeManager",
                    "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibTimberBeamShapeManager.gen.cs", 118);
                return null;
            }

            if (!PostCreate(doLibTimberBeamShape))
                return null;

            // This cast cannot fail, because the branch above only builds an instance of exactly
            // T.
            return (T)doLibTimberBeamShape;
        }

        /// <summary>
        /// Get the DoLibTimberBeamShape template.
        /// </summary>
        /// <returns>DoLibTimberBeamShape non-persistent template</returns>
        public T GetTemplate<T>() where T : DoLibTimberBeamShape
        {
            // Once a template exists for a subtype it is returned as is, so any change a caller
            // makes is seen by later callers of the same subtype.
            if(m_TemplateMap.ContainsKey(typeof(T)))
                return (T)m_TemplateMap[typeof(T)];

            // As in Create, only the exact rectangular shape type is supported; any other type is
            // logged and gives null, and nothing is cached for it.
            DoLibTimberBeamShape templateToReturn = null;
            if (typeof(T) == typeof(DoLibTimberRectangularShape))
            {
                templateToReturn = new DoLibTimberRectangularShape();
            }
            else
            {
                SysError.Add("Unable to get new subtype template class [" + typeof(T).Name + "] of the DoLibTimberBeamShape class.",
                    "GetTemplate", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibTimberBeamShapeManager.gen.cs", 201);
                return null;
            }
            // The template is added to the map before CreateNonPersistent runs, so if that call
            // throws, a template that was never initialised stays cached.
            m_TemplateMap.Add(typeof(T), templateToReturn);

            ((IDoDataControlObject)templateToReturn).CreateNonPersistent();

            return (T)templateToReturn;
        }

    #endregion Public Members

    #region Protected Members

        /// <summary>
        /// Creates a DoDataControl object from a payload cache
        /// </summary>
        /// <param name="payloadCache">PayloadCache object with its current payload set to the payload to be the basis of the created domain object</param>
        /// <returns>the new created domain object</returns>
        protected DoLibTimberBeamShape CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            // The subtype comes from the current record's type code rather than from a caller's
            // type argument.
            var payloadRecords = ((AbwLibTimberBeamShapePayloadCache)payloadCache).LibTimberBeamShapePayloadRecord;
            AbwLibTimberBeamShapePayload payload = payloadRecords.Current;
            Type downCastType = null;
            // 35901 is the only type code mapped, and it maps to the rectangular shape; any other
            // code is logged and gives null.
            if (payload.LibTimberBeamShapeType == 35901/*TimberRectangularShape*/)
            {
                downCastType = typeof(DoLibTimberRectangularShape);
            }
            else
            {
                SysError.Add("Unable to create new subtype class [" + payload.LibTimberBeamShapeType + "] of the DoLibTimberBeamShape class.",
                    "CreateDomainFromPayloadCache", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibTimberBeamShapeManager.gen.cs", 230);
                return null;
            }

            // This second dispatch turns the resolved type into an instance; with a single
            // subtype, its error branch cannot be reached from the branch above.
            DoLibTimberBeamShape doLibTimberBeamShape = null;
            if (downCastType == typeof(DoLibTimberRectangularShape))
            {
                doLibTimberBeamShape = new DoLibTimberRectangularShape();
            }
            else
            {
                SysError.Add("Unable to create new subtype class [" + downCastType.Name + "] of the DoLibTimberBeamShape class.",
                    "CreateDomainFromPayloadCache", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibTimberBeamShapeManager.gen.cs", 244);
                return null;
            }
            var doDataControl = (IDoDataControlObject)doLibTimberBeamShape;
            // Create binds to the existing current record, with no privilege check and no default
            // values.
            if (!doDataControl.Create(payloadCache, payloadRecords.Current))
            {
                SysError.Add("Failed to create DoLibTimberBeamShape in DoLibTimberBeamShapeManager!",
                    "CreateDomainFromPayloadCache", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibTimberBeamShapeManager.gen.cs", 252);
                return null;
            }
            // Same order as in Create: reference service, then payload map, then internal
            // relationships.
            var externalReferenceService = new DoExternalReferenceService();
            doDataControl.SetExternalReferenceService(externalReferenceService);
            var doDomainPayloadMap = new DoDomainPayloadMap();
            doDataControl.PopulateDomainPayloadMap(doDomainPayloadMap);
            doDataControl.CreateInternalRelationships(doDomainPayloadMap);

            return doLibTimberBeamShape;
        }

    #endregion Protected Members
    }
}
