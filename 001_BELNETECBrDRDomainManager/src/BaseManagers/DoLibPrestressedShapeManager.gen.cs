/*
 * Builds prestressed shape domain objects of four concrete subtypes (box, I, tee and U) along
 * three paths. Create<T> makes a new object on a fresh payload cache after a privilege check.
 * GetTemplate<T> makes one non-persistent instance per type, caches it and hands it out for
 * metadata queries. CreateDomainFromPayloadCache rebuilds an object from a loaded cache by reading
 * the payload's shape type. Create<T> and the cache path wire the object the same way: create it
 * on the current payload record, attach an external reference service, fill a domain-payload map,
 * then build internal relationships from that map. Failures return null, most of them after adding
 * a message to SysError.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    public abstract class DoLibPrestressedShapeManager : DoManagerBase
    {
        #region Public Methods
		
        /// <summary>
        /// Lookups, persistence, deletion and the name and name-with-year uniqueness checks are
        /// left to a subclass; only object construction is implemented in this class.
        /// </summary>
        public abstract Domain.Library.DoLibPrestressedShape Retrieve(int iPsShapeId);
        public abstract Domain.Library.DoLibPrestressedShape RetrieveByName(string sName);

        public abstract IReadOnlyList<Domain.Library.DoLibPrestressedShape> RetrieveAll();

		public abstract bool Save(Domain.Library.DoLibPrestressedShape doLibPrestressedShape);

        public abstract bool Delete(int iPsShapeId);
        public abstract bool IsUniqueName(string sName);
        public abstract bool IsUniqueName(string sName, int iPsShapeId);

        public abstract string FindUniqueName(string sName, Domain.Library.DoLibPrestressedShape doLibPrestressedShape);

        public abstract bool IsUniqueNameAndYear(string sName, int iYear);
        public abstract bool IsUniqueNameAndYear(string sName, int iYear, int iPsShapeId);

        /// <summary>
        /// cache of a template from each subtype of DoLibPrestressedShape
        /// for use with the UI framework
        /// </summary>
        protected Dictionary<Type,Domain.Library.DoLibPrestressedShape> m_TemplateMap = new Dictionary<Type, Domain.Library.DoLibPrestressedShape>();

        /// <summary>
        /// This creates the correct subclass type of the PS Shape.
        /// </summary>
        public T Create<T>() where T : Domain.Library.DoLibPrestressedShape
        {
            // The privilege check comes first, so no payload cache or domain object is built for a
            // user without EditBridge create rights. That caller gets null, and the reason is
            // recorded in SysError.
            if (!SysSecurity.CanCreate(Privilege.EditBridge))
            {
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(Privilege.EditBridge) + " create privilege for DoLibPrestressedShape", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibPrestressedShapeManager.gen.cs", 57);
                return null;
            }

            // PreCreate and PostCreatePayloadCache are inherited hooks. A false result from either
            // aborts creation with null, and no message is added here, so any error text must come
            // from the hook itself.
            if (!PreCreate())
                return null;

            // A new, empty payload cache backs the new object. Its record's Current payload
            // becomes the object's data in the CreateNew call below.
            var libPsShapePayloadCache = new AbwLibPsShapePayloadCache();

            if (!PostCreatePayloadCache(libPsShapePayloadCache))
                return null;

            // create the domain object
            Domain.Library.DoLibPrestressedShape doLibByType = null;
            // The subtype is chosen by exact type match, so T must be one of the four concrete
            // shape classes. For example, Create<DoLibPrestressedIShape>() builds a
            // DoLibPrestressedIShape, while Create<DoLibPrestressedShape>() or any deeper subclass
            // falls to the error branch and returns null.
            if (typeof(T) == typeof(Domain.Library.DoLibPrestressedBoxShape))
            {
                doLibByType = new Domain.Library.DoLibPrestressedBoxShape();
            }
            else if (typeof(T) == typeof(Domain.Library.DoLibPrestressedIShape))
            {
                doLibByType = new Domain.Library.DoLibPrestressedIShape();
            }
            else if (typeof(T) == typeof(Domain.Library.DoLibPrestressedTeeShape))
            {
                doLibByType = new Domain.Library.DoLibPrestressedTeeShape();
            }
            else if (typeof(T) == typeof(Domain.Library.DoLibPrestressedUShape))
            {
                doLibByType = new Domain.Library.DoLibPrestressedUShape();
            }
            else
            {
                SysError.Add("Unable to create new subtype class " + typeof(T).Name + " in DoLibPsShapeManager", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibPrestressedShapeManager.gen.cs", 94);
                return null;
            }

            // The lifecycle steps below are all called through IDoDataControlObject, so the
            // sequence is the same whichever shape subtype was built.
            IDoDataControlObject doDataControlObject = doLibByType;

            // CreateNew binds the object to the new cache and its current payload record. It must
            // succeed before any of the wiring below runs.
            if (!doDataControlObject.CreateNew(libPsShapePayloadCache, libPsShapePayloadCache.LibPsShapePayloadRecord.Current))
            {
                SysError.Add("Failed to create new DoLibPrestressedShape class in DoLibPrestressedShapeManager!", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibPrestressedShapeManager.gen.cs", 102);
                return null;
            }

            // Each created object gets its own reference service instance.
            doDataControlObject.SetExternalReferenceService(new DoExternalReferenceService());

            // The map is first filled with this object's domain-payload pairs and then passed to
            // CreateInternalRelationships, so these two calls must keep this order.
            var domainPayloadMap = new DoDomainPayloadMap();
            doDataControlObject.PopulateDomainPayloadMap(domainPayloadMap);
            doDataControlObject.CreateInternalRelationships(domainPayloadMap);

            // The early post-create step runs before SetDefaults and the late one runs after it.
            // Defaults for the default system unit are therefore applied between the two phases,
            // and a failure in either phase discards the object.
            if (!doDataControlObject.PostCreateNewEarly())
            {
                SysError.Add("Failed to post create new early DoLibPrestressedShape class in DoLibPrestressedShapeManager", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibPrestressedShapeManager.gen.cs", 120);
                return null;
            }

            doLibByType.SetDefaults(BRIDGEWare.DefaultSystemUnitId);
            if (!doDataControlObject.PostCreateNewLate())
            {
                SysError.Add("Failed to post create new late DoLibPrestressedShape class in DoLibPrestressedShapeManager", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibPrestressedShapeManager.gen.cs", 130);
                return null;
            }

            // PostCreate is a last inherited hook that can still reject the finished object. The
            // cast to T holds because the subtype was picked to match T exactly.
            if (!PostCreate(doLibByType))
                return null;

            return (T)doLibByType;
        }

        /// <summary>
        /// Returns a template of the specified type
        /// (will return a type of DoLibPrestressedBoxShape, DoLibPrestressedIShape, DoLibPrestressedTeeShape, DoLibPrestressedUShape)specific to the parameter.  A template is
        /// an DoLibPrestressedShape created a single instance
        /// and used for metadata calls to determine properties of
        /// the DoLibPrestressedShape without needing to create
        /// a new DoLibPrestressedShape.  This is useful in the UI framework.
        /// </summary>
        public T GetTemplate<T>() where T : Domain.Library.DoLibPrestressedShape
        {
            // if the template already exists in the cache,
            // then get that instance
            if (m_TemplateMap.ContainsKey(typeof(T)))
            {
                // A cached template is returned as is. Every caller asking for the same T shares
                // one instance, so a change made to it is seen by later callers.
                return (T)m_TemplateMap[typeof(T)];
            }
            
            // the template doesn't already exist, so create a new one
            Domain.Library.DoLibPrestressedShape doLibByType = null;
            // The subtype is chosen by the same exact-type match as in Create<T>. An unsupported T
            // reports an error and adds nothing to the cache.
            if (typeof(T) == typeof(Domain.Library.DoLibPrestressedBoxShape))
            {
                doLibByType = new Domain.Library.DoLibPrestressedBoxShape();
            }
            else if (typeof(T) == typeof(Domain.Library.DoLibPrestressedIShape))
            {
                doLibByType = new Domain.Library.DoLibPrestressedIShape();
            }
            else if (typeof(T) == typeof(Domain.Library.DoLibPrestressedTeeShape))
            {
                doLibByType = new Domain.Library.DoLibPrestressedTeeShape();
            }
            else if (typeof(T) == typeof(Domain.Library.DoLibPrestressedUShape))
            {
                doLibByType = new Domain.Library.DoLibPrestressedUShape();
            }
            else
            {
                SysError.Add("Unable to get new subtype template class [" + typeof(T).Name + "] of the DoLibPrestressedShape class.", "GetTemplate", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibPrestressedShapeManager.gen.cs", 242);
                return null;
            }

            // The template is stored in the map before CreateNonPersistent runs. It is built
            // without the privilege check, payload cache or create hooks that Create<T> uses.
            m_TemplateMap.Add(typeof(T), doLibByType);
            doLibByType.CreateNonPersistent();

            return (T)doLibByType;
        }
        #endregion

        #region Protected Methods

		/// <summary>
		/// Rebuilds a stored shape from a payload cache that must be an AbwLibPsShapePayloadCache;
		/// any other cache type makes the cast throw. The LibPsShapeType of the record's current
		/// payload is mapped first to a Type and then to a new instance, so PsShapeType.Tee, for
		/// example, gives a DoLibPrestressedTeeShape. Unlike Create&lt;T&gt;, this path calls
		/// Create instead of CreateNew and makes no privilege check. It also runs no hooks, no
		/// post-create phases and no defaults.
		/// </summary>
		protected Domain.Library.DoLibPrestressedShape CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            var libPsShapePayloadRecord = ((AbwLibPsShapePayloadCache)payloadCache).LibPsShapePayloadRecord;

            var libPsShapePayload = libPsShapePayloadRecord.Current;

            Type shapeType = null;

            if (libPsShapePayload.LibPsShapeType == PsShapeType.Box)
            {
                shapeType = typeof(Domain.Library.DoLibPrestressedBoxShape);
            }
            else if (libPsShapePayload.LibPsShapeType == PsShapeType.I)
            {
                shapeType = typeof(Domain.Library.DoLibPrestressedIShape);
            }
            else if (libPsShapePayload.LibPsShapeType == PsShapeType.Tee)
            {
                shapeType = typeof(Domain.Library.DoLibPrestressedTeeShape);
            }
            else if (libPsShapePayload.LibPsShapeType == PsShapeType.U)
            {
                shapeType = typeof(Domain.Library.DoLibPrestressedUShape);
            }
            else
            {
                // A shape type value outside the four handled cases is written into the error
                // text, and the method returns null.
                SysError.Add("Unable to create new subtype class [" + libPsShapePayload.LibPsShapeType + "] of the DoLibPrestressedShape class.", "CreateDomainFromPayloadCache", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibPrestressedShapeManager.gen.cs", 283);
                return null;
            }

            Domain.Library.DoLibPrestressedShape doLibByType = null;
            if (shapeType == typeof(Domain.Library.DoLibPrestressedBoxShape))
            {
                doLibByType = new Domain.Library.DoLibPrestressedBoxShape();
            }
            else if (shapeType == typeof(Domain.Library.DoLibPrestressedIShape))
            {
                doLibByType = new Domain.Library.DoLibPrestressedIShape();
            }
            else if (shapeType == typeof(Domain.Library.DoLibPrestressedTeeShape))
            {
                doLibByType = new Domain.Library.DoLibPrestressedTeeShape();
            }
            else if (shapeType == typeof(Domain.Library.DoLibPrestressedUShape))
            {
                doLibByType = new Domain.Library.DoLibPrestressedUShape();
            }
            else
            {
                SysError.Add("Unable to create new subtype class [" + shapeType.Name + "] of the DoLibPrestressedShape class.", "CreateDomainFromPayloadCache", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibPrestressedShapeManager.gen.cs", 309);
                return null;
            }

            IDoDataControlObject doDataControlObject = doLibByType;

            // The object is created over the caller's cache and over the same current payload
            // whose shape type chose its subtype.
            if (!doDataControlObject.Create(payloadCache, libPsShapePayloadRecord.Current))
            {
                SysError.Add("Failed to create DoLibPrestressedShape in DoLibPrestressedShapeManager!", "CreateDomainFromPayloadCache", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibPrestressedShapeManager.gen.cs", 317);
                return null;
            }

            doDataControlObject.SetExternalReferenceService(new DoExternalReferenceService());

            var domainPayloadMap = new DoDomainPayloadMap();
            doDataControlObject.PopulateDomainPayloadMap(domainPayloadMap);
            doDataControlObject.CreateInternalRelationships(domainPayloadMap);

            return doLibByType;
        }


		#endregion

    }
}
