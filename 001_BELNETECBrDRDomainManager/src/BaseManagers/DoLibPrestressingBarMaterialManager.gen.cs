/*
 * Creates prestressing bar material domain objects in three ways. Create builds a new one on a
 * fresh AbwLibMatlPsBarPayloadCache, GetTemplate keeps one lazily made non-persistent instance for
 * metadata queries, and CreateDomainFromPayloadCache wraps an already loaded cache. Create runs a
 * fixed sequence: privilege check, PreCreate, cache setup, CreateNew, reference service and
 * relationship wiring, early post-create, defaults, late post-create and PostCreate. A failing
 * step stops the sequence and returns null. Retrieval, saving, deletion and name checks are left
 * to a subclass.
 */
using System.Collections.Generic;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    public abstract class DoLibPrestressingBarMaterialManager : DoManagerBase
    {
        #region Public Methods
		
        public abstract Domain.Library.DoLibPrestressingBarMaterial Retrieve(int iPsBarId);
        public abstract Domain.Library.DoLibPrestressingBarMaterial RetrieveByName(string sName);

        public abstract IReadOnlyList<Domain.Library.DoLibPrestressingBarMaterial> RetrieveAll();

		public abstract bool Save(Domain.Library.DoLibPrestressingBarMaterial doLibPrestressingBarMaterial);

        public abstract bool Delete(int iPsBarId);
        public abstract bool IsUniqueName(string sName);
        public abstract bool IsUniqueName(string sName, int iPsBarId);

        public abstract string FindUniqueName(string sName, Domain.Library.DoLibPrestressingBarMaterial doLibPrestressingBarMaterial);
		
        public Domain.Library.DoLibPrestressingBarMaterial Create()
        {
            // The privilege check runs before any cache or object exists, so a user without
            // EditBridge create rights gets null and a SysError message, and nothing is built.
            if (!SysSecurity.CanCreate(Privilege.EditBridge))
            {
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(Privilege.EditBridge) + " create privilege for DoLibPrestressingBarMaterial", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibPrestressingBarMaterialManager.gen.cs", 57);
                return null;
            }

            // PreCreate and PostCreatePayloadCache are inherited hooks. A false result from either
            // returns null with no message added here.
            if (!PreCreate())
                return null;

            var libMatlPsBarPayloadCache = new AbwLibMatlPsBarPayloadCache();

            if (!PostCreatePayloadCache(libMatlPsBarPayloadCache))
                return null;

            var doLibPrestressingBarMaterial = new Domain.Library.DoLibPrestressingBarMaterial();
            
            IDoDataControlObject doDataControlObject = doLibPrestressingBarMaterial;

            // CreateNew binds the new material to the fresh cache's current payload record. It
            // must succeed before the wiring below runs.
            if (!doDataControlObject.CreateNew(libMatlPsBarPayloadCache, libMatlPsBarPayloadCache.LibMatlPsBarPayloadRecord.Current))
            {
                SysError.Add("Failed to create new DoLibPrestressingBarMaterial class in DoLibPrestressingBarMaterialManager!", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibPrestressingBarMaterialManager.gen.cs", 79);
                return null;
            }

            doDataControlObject.SetExternalReferenceService(new DoExternalReferenceService());

            // The map is filled first and then passed to CreateInternalRelationships, so these two
            // calls must keep this order.
            var domainPayloadMap = new DoDomainPayloadMap();
            doDataControlObject.PopulateDomainPayloadMap(domainPayloadMap);
            doDataControlObject.CreateInternalRelationships(domainPayloadMap);

            // Defaults for the default system unit are applied after the early post-create step
            // and before the late one. A failure in either phase discards the object.
            if (!doDataControlObject.PostCreateNewEarly())
            {
                SysError.Add("Failed to post create new early DoLibPrestressingBarMaterial class in DoLibPrestressingBarMaterialManager", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibPrestressingBarMaterialManager.gen.cs", 97);
                return null;
            }

            doLibPrestressingBarMaterial.SetDefaults(BRIDGEWare.DefaultSystemUnitId);
            if (!doDataControlObject.PostCreateNewLate())
            {
                SysError.Add("Failed to post create new late DoLibPrestressingBarMaterial class in DoLibPrestressingBarMaterialManager", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibPrestressingBarMaterialManager.gen.cs", 107);
                return null;
            }

            // PostCreate is the last inherited hook and can still reject the finished material.
            if (!PostCreate(doLibPrestressingBarMaterial))
                return null;

            return doLibPrestressingBarMaterial;
        }

		
		/// <summary>
        /// Creates a domain with default values.  Used for metadata purposes, such as for the UI framework.
        /// </summary>
		public Domain.Library.DoLibPrestressingBarMaterial GetTemplate()
        {
            // create a new template if it doesn't already exist
            if (m_Template != null)
                return m_Template;

            // The template is assigned only here, so every caller after the first shares this one
            // instance. It is built without the privilege check, payload cache or hooks that
            // Create uses.
            m_Template = new Domain.Library.DoLibPrestressingBarMaterial();
            m_Template.CreateNonPersistent();
            return m_Template;
        }


        /// <summary>
        /// Cached template that's used for inquiry purposes
        /// and avoids the overhead of creating a domain object.
        /// </summary>
        protected Domain.Library.DoLibPrestressingBarMaterial m_Template;

        #endregion

        #region Protected Methods

		/// <summary>
		/// Wraps an existing record instead of making a new one. The argument must be an
		/// AbwLibMatlPsBarPayloadCache, or the cast throws. There is no privilege check, no hook
		/// and no default step.
		/// </summary>
		protected Domain.Library.DoLibPrestressingBarMaterial CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            var libMatlPsBarPayloadRecord = ((AbwLibMatlPsBarPayloadCache)payloadCache).LibMatlPsBarPayloadRecord;

            var doLibPrestressingBarMaterial = new Domain.Library.DoLibPrestressingBarMaterial();

            IDoDataControlObject doDataControlObject = doLibPrestressingBarMaterial;

            // Create is used here instead of CreateNew, binding the material to the caller's cache
            // and to its current payload.
            if (!doDataControlObject.Create(payloadCache, libMatlPsBarPayloadRecord.Current))
            {
                SysError.Add("Failed to create DoLibPrestressingBarMaterial in DoLibPrestressingBarMaterialManager!", "CreateDomainFromPayloadCache", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibPrestressingBarMaterialManager.gen.cs", 200);
                return null;
            }

            doDataControlObject.SetExternalReferenceService(new DoExternalReferenceService());

            var domainPayloadMap = new DoDomainPayloadMap();
            doDataControlObject.PopulateDomainPayloadMap(domainPayloadMap);
            doDataControlObject.CreateInternalRelationships(domainPayloadMap);

            return doLibPrestressingBarMaterial;
        }


		#endregion

    }
}
