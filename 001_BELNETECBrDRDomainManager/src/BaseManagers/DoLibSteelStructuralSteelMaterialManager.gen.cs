/*
 * Defines the shared base for managers of structural steel material library objects. Subclasses
 * supply retrieval by id or name, listing, save, delete and name-uniqueness. Create goes through a
 * privilege check, the PreCreate hook, a fresh payload cache and its hook, binding, wiring of the
 * external reference service, payload map and relationships, the early hook, SetDefaults, the late
 * hook and PostCreate; any failed step returns null. GetTemplate lazily builds and keeps one
 * non-persistent instance. CreateDomainFromPayloadCache builds an object from an existing cache,
 * with wiring only and no checks, hooks or defaults.
 */
using System.Collections.Generic;
using System.Reflection;

using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Repository;                        // For repository classes
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Payload;                               // For payload classes
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Library;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    public abstract class DoLibStructuralSteelMaterialManager : DoManagerBase
    {
        /// <summary>
        /// Lazily set by GetTemplate and shared by all its callers on this manager.
        /// </summary>
        protected DoLibStructuralSteelMaterial m_Template;

        //
        // Manager methods that must be defined
        //
        public abstract DoLibStructuralSteelMaterial Retrieve(int iStlStructuralId);
        public abstract DoLibStructuralSteelMaterial RetrieveByName(string sName);
        public abstract IReadOnlyList<DoLibStructuralSteelMaterial> RetrieveAll();
        public abstract bool Save(DoLibStructuralSteelMaterial doLibStructuralSteelMaterial);
        public abstract bool Delete(int iStlStructuralId);
        public abstract bool IsUniqueName(string sName);
        public abstract bool IsUniqueName(string sName, int iStlStructuralId);
        public abstract string FindUniqueName(string sName, DoLibStructuralSteelMaterial doLibStructuralSteelMaterial);




        //
        // Creation methods
        //

        //
        // Create from template - must be public
        //
        public DoLibStructuralSteelMaterial Create()
        {
            // Without library create privilege, nothing is allocated; an error naming the
            // privilege and method is added and null returned.
            if (!SysSecurity.CanCreate(SysSecurity.PrivilegeType.Library))
            {
                SysError.Add("User does not have " +
                    SysSecurity.GetPrivilegeName(SysSecurity.PrivilegeType.Library) +
                    " create privilege for DoLibStructuralSteelMaterial", MethodBase.GetCurrentMethod().Name);
                return null;
            }

            // A false result from the PreCreate base hook aborts creation; no error is added by
            // this method in that case.
            if (!PreCreate())
            {
                return null;
            }

            // Each new object gets its own empty structural steel payload cache, which
            // PostCreatePayloadCache can prepare or reject.
            AbwLibMatlStlStructuralPayloadCache papLibMatlStlStructuralPayloadCache = new AbwLibMatlStlStructuralPayloadCache();
            if (!PostCreatePayloadCache(papLibMatlStlStructuralPayloadCache)) { return null; }

            DoLibStructuralSteelMaterial doLibStructuralSteelMaterial = new DoLibStructuralSteelMaterial();
            IDoDataControlObject iStructuralSteelMaterial = (IDoDataControlObject)doLibStructuralSteelMaterial;
            // The object is bound with CreateNew to the cache and the Current entry of its
            // LibMatlStlStructuralPayloadRecord. Loading from existing data calls Create instead.
            if (!iStructuralSteelMaterial.CreateNew(papLibMatlStlStructuralPayloadCache, papLibMatlStlStructuralPayloadCache.LibMatlStlStructuralPayloadRecord.Current))
            {
                SysError.Add("Failed to create new DoLibStructuralSteelMaterial class in DoLibStructuralSteelMaterialManager!",
                    MethodBase.GetCurrentMethod().Name);
                return null;
            }

            // Each object gets a new external reference service, set up before the map and
            // relationships.
            DoExternalReferenceService dosExternRefService = new DoExternalReferenceService();
            iStructuralSteelMaterial.SetExternalReferenceService(dosExternRefService);

            // The object fills the map itself, and CreateInternalRelationships then consumes it;
            // the map must be filled before relationships are created.
            DoDomainPayloadMap dopMap = new DoDomainPayloadMap();
            iStructuralSteelMaterial.PopulateDomainPayloadMap(dopMap);

            // Create relationships
            iStructuralSteelMaterial.CreateInternalRelationships(dopMap);

            // The early hook runs before SetDefaults, so any values it depends on must not come
            // from defaults.
            if (!iStructuralSteelMaterial.PostCreateNewEarly())
            {
                SysError.Add("Failed to post create new early DoLibStructuralSteelMaterial class in DoLibStructuralSteelMaterialManager",
                    MethodBase.GetCurrentMethod().Name);
                return null;
            }

            // Defaults are applied in the system default unit id, after the early hook and before
            // the late hook.
            doLibStructuralSteelMaterial.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

            // The late hook sees the defaulted object; a failure logs an error and discards it.
            if (!iStructuralSteelMaterial.PostCreateNewLate())
            {
                SysError.Add("Failed to post create new late DoLibStructuralSteelMaterial class in DoLibStructuralSteelMaterialManager",
                    MethodBase.GetCurrentMethod().Name);
                return null;
            }

            // The manager's PostCreate has the final say; false discards the finished object.
            if (!PostCreate(doLibStructuralSteelMaterial))
            {
                return null;
            }

            return doLibStructuralSteelMaterial;
        }

        //
        // Get template for details
        //
        public DoLibStructuralSteelMaterial GetTemplate()
        {
            // Returns the existing template on every call after the first.
            if (m_Template != null) { return m_Template; }

            // CreateNonPersistent is used here, and no service, map or relationships are set up
            // for the template.
            m_Template = new DoLibStructuralSteelMaterial();
            ((IDoDataControlObject)m_Template).CreateNonPersistent();

            return m_Template;
        }

        //
        // Create from cache - this is how we create from the database!
        //
        protected DoLibStructuralSteelMaterial CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            // The cache must be an AbwLibMatlStlStructuralPayloadCache; another type makes the
            // cast throw InvalidCastException.
            AbwLibMatlStlStructuralPayloadRecord papLibMatlStlStructuralPayloadCache = ((AbwLibMatlStlStructuralPayloadCache)payloadCache).LibMatlStlStructuralPayloadRecord;

            DoLibStructuralSteelMaterial doLibStructuralSteelMaterial = new DoLibStructuralSteelMaterial();
            IDoDataControlObject iStructuralSteelMaterial = (IDoDataControlObject)doLibStructuralSteelMaterial;
            // Binding uses Create with the cache's Current record. Unlike CreateNew in Create, no
            // privilege check, hooks or defaults follow.
            if (!iStructuralSteelMaterial.Create(payloadCache, papLibMatlStlStructuralPayloadCache.Current))
            {
                SysError.Add("Failed to create DoLibStructuralSteelMaterial in DoLibStructuralSteelMaterialManager!", MethodBase.GetCurrentMethod().Name);
                return null;
            }

            // Wiring matches Create: service, then map, then relationships from that map.
            DoExternalReferenceService dosExternRefService = new DoExternalReferenceService();
            iStructuralSteelMaterial.SetExternalReferenceService(dosExternRefService);

            DoDomainPayloadMap dopMap = new DoDomainPayloadMap();
            iStructuralSteelMaterial.PopulateDomainPayloadMap(dopMap);

            // Create relationships
            iStructuralSteelMaterial.CreateInternalRelationships(dopMap);

            return doLibStructuralSteelMaterial;
        }
    }
}
