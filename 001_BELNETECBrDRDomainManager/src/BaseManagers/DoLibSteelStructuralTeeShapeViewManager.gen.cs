/*
 * Defines the base for managers of the steel structural tee shape view objects. Subclasses supply
 * only RetrieveAll; there is no Create, save, delete or lookup by id. GetTemplate lazily builds
 * one non-persistent instance and keeps it in m_Template. CreateDomainFromPayloadCache builds a
 * view object from an existing AbwVLibStlStructTeePayloadCache and wires its external reference
 * service, payload map and internal relationships.
 */
using System.Collections.Generic;
using System.Reflection;

using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Repository;                        // For repository classes
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Payload;                               // For payload classes
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.General;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    public abstract class DoLibSteelStructuralTeeShapeViewManager : DoManagerBase
    {
        /// <summary>
        /// Holds the template built on the first GetTemplate call; every later call returns this
        /// same instance.
        /// </summary>
        protected DoLibSteelStructuralTeeShapeView m_Template;

        //
        // Manager methods that must be defined
        //
        public abstract IReadOnlyList<DoLibSteelStructuralTeeShapeView> RetrieveAll();




        //
        // Creation methods
        //

        //
        // Get template for details
        //
        public DoLibSteelStructuralTeeShapeView GetTemplate()
        {
            // Only the first call reaches the construction below.
            if (m_Template != null) { return m_Template; }

            // Built with CreateNonPersistent and given no service, map or relationships here.
            m_Template = new DoLibSteelStructuralTeeShapeView();
            ((IDoDataControlObject)m_Template).CreateNonPersistent();

            return m_Template;
        }

        //
        // Create from cache - this is how we create from the database!
        //
        protected DoLibSteelStructuralTeeShapeView CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            // The cache must be an AbwVLibStlStructTeePayloadCache, or the cast throws
            // InvalidCastException.
            AbwVLibStlStructTeePayloadRecord papVLibStlStructTeePayloadCache = ((AbwVLibStlStructTeePayloadCache)payloadCache).VLibStlStructTeePayloadRecord;

            DoLibSteelStructuralTeeShapeView doLibSteelStructuralTeeShapeView = new DoLibSteelStructuralTeeShapeView();
            IDoDataControlObject iSteelStructuralTeeShapeView = (IDoDataControlObject)doLibSteelStructuralTeeShapeView;
            // Binds the object to the cache and the Current entry of its
            // VLibStlStructTeePayloadRecord; failure logs an error and returns null.
            if (!iSteelStructuralTeeShapeView.Create(payloadCache, papVLibStlStructTeePayloadCache.Current))
            {
                SysError.Add("Failed to create DoLibSteelStructuralTeeShapeView in DoLibSteelStructuralTeeShapeViewManager!", MethodBase.GetCurrentMethod().Name);
                return null;
            }

            // Each view object gets its own external reference service before its map is filled.
            DoExternalReferenceService dosExternRefService = new DoExternalReferenceService();
            iSteelStructuralTeeShapeView.SetExternalReferenceService(dosExternRefService);

            // The map is filled by the object and then used to create its internal relationships,
            // so this order must hold.
            DoDomainPayloadMap dopMap = new DoDomainPayloadMap();
            iSteelStructuralTeeShapeView.PopulateDomainPayloadMap(dopMap);

            // Create relationships
            iSteelStructuralTeeShapeView.CreateInternalRelationships(dopMap);

            return doLibSteelStructuralTeeShapeView;
        }
    }
}
