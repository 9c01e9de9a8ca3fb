using System;
using System.Collections.Generic;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.DatabaseLayer;
using BELNETEC.BrDR.Payload.DatabaseLayer.SqlBase;
using BELNETEC.BrDR.Payload.DatabaseLayer.SqlBase.Criteria;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;
using PlusSoft.PlusBDI;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Payload.General;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    /// <summary>
    /// Provides properties and methods for managing the DoLibStandardLoadGroup Domain Object
    ///  <para>This file contains the methods or functions that enable the manager class(es) to control the domain object(s).</para>
    /// </summary>
    public abstract class DoLibStandardLoadGroupManager : DoManagerBase
    {
        /// <summary>
        /// Template object to be used for defaults where we do not have an existing object.
        /// </summary>
        protected DoLibStandardLoadGroup m_Template;

        /// <summary>
        /// Retrieves a database representation of the loadGroup object based on its ID
        /// </summary>
        /// <param name="iLoadGroupId">int</param>
        /// <returns>DoLibStandardLoadGroup</returns>
        public abstract DoLibStandardLoadGroup Retrieve(int iLoadGroupId);

        /// <summary>
        /// Retrieves a database representation of the loadGroup object based on its name
        /// </summary>
        /// <param name="sName">string</param>
        /// <returns>DoLibStandardLoadGroup</returns>
        public abstract DoLibStandardLoadGroup RetrieveByName(string sName);

        /// <summary>
        /// Retrieves the collection of database representations of the loadGroup objects in the database
        /// </summary>
        /// <returns>List</returns>
        public abstract IReadOnlyList<DoLibStandardLoadGroup> RetrieveAll();

        /// <summary>
        /// Saves a Standard LoadGroup Library Payload the database
        /// </summary>
        /// <param name="doLibStandardLoadGroup">DoLibStandardLoadGroup</param>  
        /// <returns>bool</returns>
        public abstract bool Save(DoLibStandardLoadGroup doLibStandardLoadGroup);

        /// <summary>
        /// Deletes a Standard LoadGroup Library Domain object from the database based on its id
        /// </summary>
        /// <param name="iLoadGroupId">int</param>
        /// <returns>bool</returns>
        public abstract bool Delete(int iLoadGroupId);

        /// <summary>
        /// Verifies if the loadGroup name passed in is unique
        /// </summary>
        /// <param name="sName">string</param>  
        /// <returns>bool</returns>
        public abstract bool IsUniqueName(string sName);

        /// <summary>
        /// Verifies if the loadGroup name passed in is unique
        /// </summary>
        /// <param name="sName">string</param>  
        /// <param name="iLoadGroupId">int</param>  
        /// <returns>bool</returns>
        public abstract bool IsUniqueName(string sName, int iLoadGroupId);

        /// <summary>
        /// If a loadGroup name passed in is not unique, this method returns a unique name of the appropriate format
        /// </summary>
        /// <param name="sName">string</param>  
        /// <param name="doLibStandardLoadGroup">DoLibStandardLoadGroup</param>  
        public abstract string FindUniqueName(string sName, DoLibStandardLoadGroup doLibStandardLoadGroup);

        /// <summary>
        /// Creates a new Standard LoadGroup Library Domain Object
        /// </summary>
        public DoLibStandardLoadGroup Create()
        {
            //create a new payload
            DoLibStandardLoadGroup newDoLibStandardLoadGroup;
            // The payload cache is created only after the privilege check and PreCreate pass, so a
            // refused or vetoed create allocates nothing.
            AbwLibStandardLoadGroupPayloadCache abwLibStandardLoadGroupPayloadCache;

            //check that the user has create privilege
            if (!SysSecurity.CanCreate(SysSecurity.enumPrivilege.DataEntry))
            {
                // Returning null is the only failure signal to the caller; the reason is left in
                // SysError under the "Create" context.
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.enumPrivilege.DataEntry) + " create privilege for " + "DoLibStandardLoadGroup", "Create");
                return null;
            }        
            //run precreate
            if (!PreCreate())
                return null;

            // A fresh, empty payload cache backs each new load group; its current record becomes
            // the new object's storage.
            abwLibStandardLoadGroupPayloadCache = new AbwLibStandardLoadGroupPayloadCache();

            //run post create with the payload cache version
            if (!PostCreatePayloadCache(abwLibStandardLoadGroupPayloadCache))
                return null;

            //instantiate the loadGroup domain object
            newDoLibStandardLoadGroup = new DoLibStandardLoadGroup();

            // CreateNew binds the domain object to the cache's current record; every later step
            // assumes this binding exists.
            if (!((IDoDataControlObject)newDoLibStandardLoadGroup).CreateNew(abwLibStandardLoadGroupPayloadCache, abwLibStandardLoadGroupPayloadCache.LibStandardLoadGroupPayloadRecord.Current))
            {
                SysError.Add("Failed to create new " + "DoLibStandardLoadGroup" + " class in " + "DoLibStandardLoadGroupManager" + "!", "Create");
                return null;
            }

            ((IDoDataControlObject)newDoLibStandardLoadGroup).SetExternalReferenceService(new DoExternalReferenceService());

            // The map must be populated before CreateInternalRelationships, which links child
            // objects through it.
            DoDomainPayloadMap loadGroupToPayloadMap = new DoDomainPayloadMap();
            ((IDoDataControlObject)newDoLibStandardLoadGroup).PopulateDomainPayloadMap(loadGroupToPayloadMap);
            ((IDoDataControlObject)newDoLibStandardLoadGroup).CreateInternalRelationships(loadGroupToPayloadMap);

            //Post create new early
            if (!((IDoDataControlObject)newDoLibStandardLoadGroup).PostCreateNewEarly())
            {
                // Early post-create runs before defaults are applied, so anything it sets can
                // still be overwritten by SetDefaults.
                SysError.Add("Failed to post create new early " + "DoLibStandardLoadGroup" + " class in " + "DoLibStandardLoadGroupManager", "Create");
                return null;
            }

            // Defaults are applied in the default system unit, between the early and late
            // post-create hooks.
            newDoLibStandardLoadGroup.SetDefaults(BRIDGEWare.DefaultSystemUnitId);
      
            //Post create new late
            if (!((IDoDataControlObject)newDoLibStandardLoadGroup).PostCreateNewLate())
            {
                // Late post-create sees the load group with defaults already applied.
                SysError.Add("Failed to post create new late " + "DoLibStandardLoadGroup" + " class in " + "DoLibStandardLoadGroupManager", "Create");
                return null;
            }

            //run post create with the new loadGroup
            if (!PostCreate(newDoLibStandardLoadGroup))
                return null;

            // A non-null result means every hook and step returned true.
            return newDoLibStandardLoadGroup;
        }

        /// <summary>
        /// Lazily builds one non-persistent template and returns the same instance on later calls,
        /// so changes made to it are seen by every caller.
        /// </summary>
        public DoLibStandardLoadGroup GetTemplate()
        {
            if (this.m_Template != null)
            {
                return m_Template;
            }

            // CreateNonPersistent gives the template no database backing; it only supplies default
            // values.
            m_Template = new DoLibStandardLoadGroup();
            ((IDoDataControlObject)this.m_Template).CreateNonPersistent();
            return m_Template;
        }
        /// <summary>
        /// Create the Domain Object from the payloadCache held within this DoManager
        /// </summary>
        /// <returns>Domain object</returns>
        protected DoLibStandardLoadGroup CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            AbwLibStandardLoadGroupPayloadRecord payloadRecord;
            DoLibStandardLoadGroup newLoadGroup;

            // The cache must be an AbwLibStandardLoadGroupPayloadCache; any other type makes this
            // cast throw InvalidCastException.
            payloadRecord = ((AbwLibStandardLoadGroupPayloadCache)payloadCache).LibStandardLoadGroupPayloadRecord;

            //instantiate the loadGroup object
            newLoadGroup = new DoLibStandardLoadGroup();

            // Create, not CreateNew, is used here because the record already holds stored data.
            if (!((IDoDataControlObject)newLoadGroup).Create(payloadCache, payloadRecord.Current))
            {
                SysError.Add("Failed to create " + "DoLibStandardLoadGroup" + " in " + "DoLibStandardLoadGroupManager" + "!", "CreateDomainFromPayloadCache");
                return null;
            }

            ((IDoDataControlObject)newLoadGroup).SetExternalReferenceService(new DoExternalReferenceService());

            // The map must be populated before relationships are built from it.
            DoDomainPayloadMap loadGroupToPayloadMap = new DoDomainPayloadMap();
            ((IDoDataControlObject)newLoadGroup).PopulateDomainPayloadMap(loadGroupToPayloadMap);
            ((IDoDataControlObject)newLoadGroup).CreateInternalRelationships(loadGroupToPayloadMap);

            // No privilege check or defaults apply when loading; the stored values are kept.
            return newLoadGroup;

        }
    }
}
