/*
 * Defines the shared base for managers of steel railing library objects. Subclasses supply
 * retrieval, save, delete and name-uniqueness; this class builds the domain objects. Create makes
 * a new object: it checks the library create privilege and the PreCreate hook, makes a fresh
 * payload cache, binds the object to it, wires services and relationships, then runs the early
 * hooks, the defaults, the late hooks and PostCreate. GetTemplate builds one non-persistent
 * instance once and keeps it in m_Template. CreateDomainFromPayloadCache builds an object from a
 * cache that already exists, with the same wiring but none of Create's checks, hooks or defaults.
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
    public abstract class DoLibSteelRailingManager : DoManagerBase
    {
        /// <summary>
        /// Template cached by GetTemplate; once set it is never rebuilt here, so every caller of
        /// GetTemplate on this manager gets the same instance.
        /// </summary>
        protected DoLibSteelRailing m_Template;

        //
        // Manager methods that must be defined
        //
        public abstract DoLibSteelRailing Retrieve(int iStlRailingId);
        public abstract DoLibSteelRailing RetrieveByName(string sName);
        public abstract IReadOnlyList<DoLibSteelRailing> RetrieveAll();
        public abstract bool Save(DoLibSteelRailing doLibSteelRailing);
        public abstract bool Delete(int iStlRailingId);
        public abstract bool IsUniqueName(string sName);
        public abstract bool IsUniqueName(string sName, int iStlRailingId);
        public abstract string FindUniqueName(string sName, DoLibSteelRailing doLibSteelRailing);




        //
        // Creation methods
        //

        //
        // Create from template - must be public
        //
        public DoLibSteelRailing Create()
        {
            // The privilege check comes first, so a user without library create privilege gets
            // null and an error entry, and no cache or object is built.
            if (!SysSecurity.CanCreate(SysSecurity.PrivilegeType.Library))
            {
                SysError.Add("User does not have " +
                    SysSecurity.GetPrivilegeName(SysSecurity.PrivilegeType.Library) +
                    " create privilege for DoLibSteelRailing", MethodBase.GetCurrentMethod().Name);
                return null;
            }

            // PreCreate is a DoManagerBase hook; if it returns false, Create returns null without
            // adding an error of its own.
            if (!PreCreate())
            {
                return null;
            }

            // Each Create makes its own empty payload cache, and the hook sees it before any
            // domain object is bound to it.
            AbwLibStlRailingPayloadCache papLibStlRailingPayloadCache = new AbwLibStlRailingPayloadCache();
            if (!PostCreatePayloadCache(papLibStlRailingPayloadCache)) { return null; }

            DoLibSteelRailing doLibSteelRailing = new DoLibSteelRailing();
            IDoDataControlObject iSteelRailing = (IDoDataControlObject)doLibSteelRailing;
            // CreateNew gets both the cache and the Current entry of its railing record.
            // CreateDomainFromPayloadCache calls Create instead, for data that already exists.
            if (!iSteelRailing.CreateNew(papLibStlRailingPayloadCache, papLibStlRailingPayloadCache.LibStlRailingPayloadRecord.Current))
            {
                SysError.Add("Failed to create new DoLibSteelRailing class in DoLibSteelRailingManager!",
                    MethodBase.GetCurrentMethod().Name);
                return null;
            }

            // Each object gets its own new external reference service instance; none is shared
            // between objects.
            DoExternalReferenceService dosExternRefService = new DoExternalReferenceService();
            iSteelRailing.SetExternalReferenceService(dosExternRefService);

            // The object fills the map first, and CreateInternalRelationships then reads that
            // filled map, so these two calls must stay in this order.
            DoDomainPayloadMap dopMap = new DoDomainPayloadMap();
            iSteelRailing.PopulateDomainPayloadMap(dopMap);

            // Create relationships
            iSteelRailing.CreateInternalRelationships(dopMap);

            // If the early hook fails, the method returns null before SetDefaults runs. The object
            // built so far is dropped.
            if (!iSteelRailing.PostCreateNewEarly())
            {
                SysError.Add("Failed to post create new early DoLibSteelRailing class in DoLibSteelRailingManager",
                    MethodBase.GetCurrentMethod().Name);
                return null;
            }

            // Defaults use the system default unit id. They are applied between the early and late
            // hooks, so only the late hook sees the defaulted values.
            doLibSteelRailing.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

            if (!iSteelRailing.PostCreateNewLate())
            {
                SysError.Add("Failed to post create new late DoLibSteelRailing class in DoLibSteelRailingManager",
                    MethodBase.GetCurrentMethod().Name);
                return null;
            }

            // The PostCreate manager hook runs last; false discards the fully built object and
            // returns null with no error added here.
            if (!PostCreate(doLibSteelRailing))
            {
                return null;
            }

            return doLibSteelRailing;
        }

        //
        // Get template for details
        //
        public DoLibSteelRailing GetTemplate()
        {
            // Lazy creation: only the first call builds the template.
            if (m_Template != null) { return m_Template; }

            // The template is made with CreateNonPersistent rather than CreateNew, so it gets no
            // payload cache, services or relationships from this method.
            m_Template = new DoLibSteelRailing();
            ((IDoDataControlObject)m_Template).CreateNonPersistent();

            return m_Template;
        }

        //
        // Create from cache - this is how we create from the database!
        //
        protected DoLibSteelRailing CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            // The cast requires an AbwLibStlRailingPayloadCache; any other cache type throws
            // InvalidCastException rather than returning null.
            AbwLibStlRailingPayloadRecord papLibStlRailingPayloadCache = ((AbwLibStlRailingPayloadCache)payloadCache).LibStlRailingPayloadRecord;

            DoLibSteelRailing doLibSteelRailing = new DoLibSteelRailing();
            IDoDataControlObject iSteelRailing = (IDoDataControlObject)doLibSteelRailing;
            // Unlike Create, this path checks no privilege and runs no hooks or defaults; the
            // object takes its values from the cache's Current record.
            if (!iSteelRailing.Create(payloadCache, papLibStlRailingPayloadCache.Current))
            {
                SysError.Add("Failed to create DoLibSteelRailing in DoLibSteelRailingManager!", MethodBase.GetCurrentMethod().Name);
                return null;
            }

            DoExternalReferenceService dosExternRefService = new DoExternalReferenceService();
            iSteelRailing.SetExternalReferenceService(dosExternRefService);

            DoDomainPayloadMap dopMap = new DoDomainPayloadMap();
            iSteelRailing.PopulateDomainPayloadMap(dopMap);

            // Create relationships
            iSteelRailing.CreateInternalRelationships(dopMap);

            return doLibSteelRailing;
        }
    }
}
