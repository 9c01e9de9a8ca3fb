/*
 * Defines the shared base for managers of steel reinforcement material library objects. Subclasses
 * supply lookups by id or name, listing, save, delete and name-uniqueness. Create builds a new
 * object in a fixed order: check the library create privilege and PreCreate, make a fresh payload
 * cache and pass it to PostCreatePayloadCache, bind the object, wire its external reference
 * service, payload map and relationships, then run the early hook, SetDefaults, the late hook and
 * PostCreate. A failure at any step returns null. GetTemplate keeps a single non-persistent
 * instance in m_Template. CreateDomainFromPayloadCache rebuilds an object from an existing cache,
 * with the same wiring but without the privilege check, hooks or defaults.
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
    public abstract class DoLibSteelReinforcementMaterialManager : DoManagerBase
    {
        /// <summary>
        /// Filled on the first GetTemplate call and reused afterwards; the same instance is handed
        /// to every caller.
        /// </summary>
        protected DoLibSteelReinforcementMaterial m_Template;

        //
        // Manager methods that must be defined
        //
        public abstract DoLibSteelReinforcementMaterial Retrieve(int iStlReinfId);
        public abstract DoLibSteelReinforcementMaterial RetrieveByName(string sName);
        public abstract IReadOnlyList<DoLibSteelReinforcementMaterial> RetrieveAll();
        public abstract bool Save(DoLibSteelReinforcementMaterial doLibSteelReinforcementMaterial);
        public abstract bool Delete(int iStlReinfId);
        public abstract bool IsUniqueName(string sName);
        public abstract bool IsUniqueName(string sName, int iStlReinfId);
        public abstract string FindUniqueName(string sName, DoLibSteelReinforcementMaterial doLibSteelReinforcementMaterial);




        //
        // Creation methods
        //

        //
        // Create from template - must be public
        //
        public DoLibSteelReinforcementMaterial Create()
        {
            // Checked before anything is allocated; without the library create privilege an error
            // naming the privilege is logged and null is returned.
            if (!SysSecurity.CanCreate(SysSecurity.PrivilegeType.Library))
            {
                SysError.Add("User does not have " +
                    SysSecurity.GetPrivilegeName(SysSecurity.PrivilegeType.Library) +
                    " create privilege for DoLibSteelReinforcementMaterial", MethodBase.GetCurrentMethod().Name);
                return null;
            }

            // Manager-level hook from DoManagerBase; a false result stops creation, and this
            // method logs nothing for it.
            if (!PreCreate())
            {
                return null;
            }

            // A new, empty reinforcement payload cache per call; PostCreatePayloadCache may
            // prepare it and can veto creation by returning false.
            AbwLibMatlStlReinfPayloadCache papLibMatlStlReinfPayloadCache = new AbwLibMatlStlReinfPayloadCache();
            if (!PostCreatePayloadCache(papLibMatlStlReinfPayloadCache)) { return null; }

            DoLibSteelReinforcementMaterial doLibSteelReinforcementMaterial = new DoLibSteelReinforcementMaterial();
            IDoDataControlObject iSteelReinforcementMaterial = (IDoDataControlObject)doLibSteelReinforcementMaterial;
            // Binds the new object to the cache and to the Current entry of its
            // LibMatlStlReinfPayloadRecord. The load path calls Create, not CreateNew.
            if (!iSteelReinforcementMaterial.CreateNew(papLibMatlStlReinfPayloadCache, papLibMatlStlReinfPayloadCache.LibMatlStlReinfPayloadRecord.Current))
            {
                SysError.Add("Failed to create new DoLibSteelReinforcementMaterial class in DoLibSteelReinforcementMaterialManager!",
                    MethodBase.GetCurrentMethod().Name);
                return null;
            }

            // A fresh external reference service per object, set before the map and relationships
            // are built.
            DoExternalReferenceService dosExternRefService = new DoExternalReferenceService();
            iSteelReinforcementMaterial.SetExternalReferenceService(dosExternRefService);

            // The map is filled by the object itself and only then used to create its internal
            // relationships; reversing these calls would pass an empty map.
            DoDomainPayloadMap dopMap = new DoDomainPayloadMap();
            iSteelReinforcementMaterial.PopulateDomainPayloadMap(dopMap);

            // Create relationships
            iSteelReinforcementMaterial.CreateInternalRelationships(dopMap);

            // The early hook runs before defaults are applied, so it sees the object without its
            // defaults; failure returns null.
            if (!iSteelReinforcementMaterial.PostCreateNewEarly())
            {
                SysError.Add("Failed to post create new early DoLibSteelReinforcementMaterial class in DoLibSteelReinforcementMaterialManager",
                    MethodBase.GetCurrentMethod().Name);
                return null;
            }

            // Defaults are based on the system default unit id and must land after the early hook
            // and before the late hook.
            doLibSteelReinforcementMaterial.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

            // The late hook sees the defaulted object; if it fails, the object is dropped and null
            // returned.
            if (!iSteelReinforcementMaterial.PostCreateNewLate())
            {
                SysError.Add("Failed to post create new late DoLibSteelReinforcementMaterial class in DoLibSteelReinforcementMaterialManager",
                    MethodBase.GetCurrentMethod().Name);
                return null;
            }

            // The last veto point is the manager's PostCreate; only if it passes does the caller
            // receive the object.
            if (!PostCreate(doLibSteelReinforcementMaterial))
            {
                return null;
            }

            return doLibSteelReinforcementMaterial;
        }

        //
        // Get template for details
        //
        public DoLibSteelReinforcementMaterial GetTemplate()
        {
            // Returns the cached template if one exists.
            if (m_Template != null) { return m_Template; }

            // Built with CreateNonPersistent, so it gets no external reference service or
            // relationships from this method.
            m_Template = new DoLibSteelReinforcementMaterial();
            ((IDoDataControlObject)m_Template).CreateNonPersistent();

            return m_Template;
        }

        //
        // Create from cache - this is how we create from the database!
        //
        protected DoLibSteelReinforcementMaterial CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            // The argument must be an AbwLibMatlStlReinfPayloadCache, or the cast throws
            // InvalidCastException.
            AbwLibMatlStlReinfPayloadRecord papLibMatlStlReinfPayloadCache = ((AbwLibMatlStlReinfPayloadCache)payloadCache).LibMatlStlReinfPayloadRecord;

            DoLibSteelReinforcementMaterial doLibSteelReinforcementMaterial = new DoLibSteelReinforcementMaterial();
            IDoDataControlObject iSteelReinforcementMaterial = (IDoDataControlObject)doLibSteelReinforcementMaterial;
            // Create, not CreateNew, binds the object to the cache and its record's Current entry;
            // failure logs an error and returns null.
            if (!iSteelReinforcementMaterial.Create(payloadCache, papLibMatlStlReinfPayloadCache.Current))
            {
                SysError.Add("Failed to create DoLibSteelReinforcementMaterial in DoLibSteelReinforcementMaterialManager!", MethodBase.GetCurrentMethod().Name);
                return null;
            }

            // Same wiring as in Create: service, then map, then relationships. No post-create
            // hooks or defaults follow, because the values come from the cache.
            DoExternalReferenceService dosExternRefService = new DoExternalReferenceService();
            iSteelReinforcementMaterial.SetExternalReferenceService(dosExternRefService);

            DoDomainPayloadMap dopMap = new DoDomainPayloadMap();
            iSteelReinforcementMaterial.PopulateDomainPayloadMap(dopMap);

            // Create relationships
            iSteelReinforcementMaterial.CreateInternalRelationships(dopMap);

            return doLibSteelReinforcementMaterial;
        }
    }
}
