using System;
using System.Collections.Generic;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.DatabaseLayer;
using BELNETEC.BrDR.Payload.DatabaseLayer.SqlBase;
using BELNETEC.BrDR.Payload.DatabaseLayer.SqlBase.Criteria;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;
using PlusSoft.PlusBDI;
using BELNETEC.BrDR.Payload.General;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    /// <summary>
    /// Provides properties and methods for managing the DoLibSteelIShapeView Domain Object
    ///  <para>This file contains the methods or functions that enable the manager class(es) to control the domain object(s).</para>
    /// </summary>
    public abstract class DoLibSteelIShapeViewManager : DoManagerBase
    {
        /// <summary>
        /// Template object to be used for defaults where we do not have an existing object.
        /// </summary>
        protected DoLibSteelIShapeView m_Template;

        /// <summary>
        /// Retrieves the collection of database representations of the VLibStlIshapeView objects in the database
        /// </summary>
        /// <returns>List</returns>
        public abstract IReadOnlyList<DoLibSteelIShapeView> RetrieveAll();

        /// <summary>
        /// Lazily builds one non-persistent template and returns the same instance on later calls,
        /// so changes made to it are seen by every caller.
        /// </summary>
        public DoLibSteelIShapeView GetTemplate()
        {
            if (this.m_Template != null)
            {
                return m_Template;
            }

            // This manager has no Create method, so the template is its only way to get an object
            // not loaded from a record.
            m_Template = new DoLibSteelIShapeView();
            ((IDoDataControlObject)this.m_Template).CreateNonPersistent();
            return m_Template;
        }
        /// <summary>
        /// Create the Domain Object from the payloadCache held within this DoManager
        /// </summary>
        /// <returns>Domain object</returns>
        protected DoLibSteelIShapeView CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            AbwVLibStlIshapePayloadRecord payloadRecord;
            DoLibSteelIShapeView newVLibStlIshapeView;

            // The cache must be an AbwVLibStlIshapePayloadCache; any other type makes this cast
            // throw InvalidCastException.
            payloadRecord = ((AbwVLibStlIshapePayloadCache)payloadCache).VLibStlIshapePayloadRecord;

            //instantiate the VLibStlIshapeView object
            newVLibStlIshapeView = new DoLibSteelIShapeView();

            // On failure null is returned and SysError holds the reason.
            if (!((IDoDataControlObject)newVLibStlIshapeView).Create(payloadCache, payloadRecord.Current))
            {
                SysError.Add("Failed to create " + "DoLibSteelIShapeView" + " in " + "DoLibSteelIShapeViewManager" + "!", "CreateDomainFromPayloadCache");
                return null;
            }

            ((IDoDataControlObject)newVLibStlIshapeView).SetExternalReferenceService(new DoExternalReferenceService());

            // The map must be populated before relationships are built from it.
            DoDomainPayloadMap VLibStlIshapeViewToPayloadMap = new DoDomainPayloadMap();
            ((IDoDataControlObject)newVLibStlIshapeView).PopulateDomainPayloadMap(VLibStlIshapeViewToPayloadMap);
            ((IDoDataControlObject)newVLibStlIshapeView).CreateInternalRelationships(VLibStlIshapeViewToPayloadMap);

            return newVLibStlIshapeView;

        }
    }
}
