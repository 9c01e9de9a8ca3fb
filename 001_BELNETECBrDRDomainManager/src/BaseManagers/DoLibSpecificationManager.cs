using System;
using System.Collections.Generic;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.DatabaseLayer;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;
using PlusSoft.PlusBDI;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Payload.General;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    /// <summary>
    /// Provides properties and methods for managing the DoLibSpecification Domain Object
    ///  <para>This file contains the methods or functions that enable the manager class(es) to control the domain object(s).</para>
    /// </summary>
    public abstract class DoLibSpecificationManager : DoManagerBase
    {
        /// <summary>
        /// Template object to be used for defaults where we do not have an existing object.
        /// </summary>
        protected DoLibSpecification m_Template;

        /// <summary>
        /// Retrieves a database representation of the specification object based on its ID
        /// </summary>
        /// <param name="iSpecId">int</param>
        /// <returns>DoLibSpecification</returns>
        public abstract DoLibSpecification Retrieve(int iSpecId);

        /// <summary>
        /// Retrieves a database representation of the specification object based on its name
        /// </summary>
        /// <param name="sName">string</param>
        /// <returns>DoLibSpecification</returns>
        public abstract DoLibSpecification RetrieveByName(string sName);

        /// <summary>
        /// Retrieves the collection of database representations of the specification objects in the database
        /// </summary>
        /// <returns>List</returns>
        public abstract IReadOnlyList<DoLibSpecification> RetrieveAll();

        /// <summary>
        /// Saves a Specification Library Payload the database
        /// </summary>
        /// <param name="doLibSpecification">DoLibSpecification</param>  
        /// <returns>bool</returns>
        public abstract bool Save(DoLibSpecification doLibSpecification);

        /// <summary>
        /// Deletes a Specification Library Domain object from the database based on its id
        /// </summary>
        /// <param name="iSpecId">int</param>
        /// <returns>bool</returns>
        public abstract bool Delete(int iSpecId);

        /// <summary>
        /// Verifies if the specification name passed in is unique
        /// </summary>
        /// <param name="sName">string</param>  
        /// <returns>bool</returns>
        public abstract bool IsUniqueName(string sName);

        /// <summary>
        /// Verifies if the specification name passed in is unique
        /// </summary>
        /// <param name="sName">string</param>  
        /// <param name="iSpecId">int</param>  
        /// <returns>bool</returns>
        public abstract bool IsUniqueName(string sName, int iSpecId);

        /// <summary>
        /// If a specification name passed in is not unique, this method returns a unique name of the appropriate format
        /// </summary>
        /// <param name="sName">string</param>  
        /// <param name="doLibSpecification">DoLibSpecification</param>  
        public abstract string FindUniqueName(string sName, DoLibSpecification doLibSpecification);

        /// <summary>
        /// Creates a new Specification Library Domain Object
        /// </summary>
        public DoLibSpecification Create()
        {
            //create a new payload
            DoLibSpecification newDoLibSpecification;
            // The payload cache is created only after the privilege check and PreCreate pass, so a
            // refused or vetoed create allocates nothing.
            AbwLibSpecPayloadCache abwLibSpecPayloadCache;

            //check that the user has create privilege
            if (!SysSecurity.CanCreate(SysSecurity.enumPrivilege.DataEntry))
            {
                // Returning null is the only failure signal to the caller; the reason is left in
                // SysError under the "Create" context.
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.enumPrivilege.DataEntry) + " create privilege for " + "DoLibSpecification", "Create");
                return null;
            }        
            //run precreate
            if (!PreCreate())
                return null;

            // A fresh, empty payload cache backs each new specification; its current record
            // becomes the new object's storage.
            abwLibSpecPayloadCache = new AbwLibSpecPayloadCache();

            //run post create with the payload cache version
            if (!PostCreatePayloadCache(abwLibSpecPayloadCache))
                return null;

            //instantiate the specification domain object
            newDoLibSpecification = new DoLibSpecification();

            // CreateNew binds the domain object to the cache's current record; every later step
            // assumes this binding exists.
            if (!((IDoDataControlObject)newDoLibSpecification).CreateNew(abwLibSpecPayloadCache, abwLibSpecPayloadCache.LibSpecPayloadRecord.Current))
            {
                SysError.Add("Failed to create new " + "DoLibSpecification" + " class in " + "DoLibSpecificationManager" + "!", "Create");
                return null;
            }

            ((IDoDataControlObject)newDoLibSpecification).SetExternalReferenceService(new DoExternalReferenceService());

            // The map must be populated before CreateInternalRelationships, which links child
            // objects through it.
            DoDomainPayloadMap specToPayloadMap = new DoDomainPayloadMap();
            ((IDoDataControlObject)newDoLibSpecification).PopulateDomainPayloadMap(specToPayloadMap);
            ((IDoDataControlObject)newDoLibSpecification).CreateInternalRelationships(specToPayloadMap);

            //Post create new early
            if (!((IDoDataControlObject)newDoLibSpecification).PostCreateNewEarly())
            {
                // Early post-create runs before defaults are applied, so anything it sets can
                // still be overwritten by SetDefaults.
                SysError.Add("Failed to post create new early " + "DoLibSpecification" + " class in " + "DoLibSpecificationManager", "Create");
                return null;
            }

            // Defaults are applied in the default system unit, between the early and late
            // post-create hooks.
            newDoLibSpecification.SetDefaults(BRIDGEWare.DefaultSystemUnitId);
      
            //Post create new late
            if (!((IDoDataControlObject)newDoLibSpecification).PostCreateNewLate())
            {
                // Late post-create sees the object with defaults already applied.
                SysError.Add("Failed to post create new late " + "DoLibSpecification" + " class in " + "DoLibSpecificationManager", "Create");
                return null;
            }

            //run post create with the new specification
            if (!PostCreate(newDoLibSpecification))
                return null;

            // A non-null result means every hook and step returned true.
            return newDoLibSpecification;
        }

        /// <summary>
        /// Lazily builds one non-persistent template and returns the same instance on later calls,
        /// so changes made to it are seen by every caller.
        /// </summary>
        public DoLibSpecification GetTemplate()
        {
            if (this.m_Template != null)
            {
                return m_Template;
            }

            // CreateNonPersistent gives the template no database backing; it only supplies default
            // values.
            m_Template = new DoLibSpecification();
            ((IDoDataControlObject)this.m_Template).CreateNonPersistent();
            return m_Template;
        }
        /// <summary>
        /// Create the Domain Object from the payloadCache held within this DoManager
        /// </summary>
        /// <returns>Domain object</returns>
        protected DoLibSpecification CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            // The cache must be an AbwLibSpecPayloadCache; any other type makes the cast below
            // throw InvalidCastException.
            AbwLibSpecPayloadRecord payloadRecord;
            DoLibSpecification newSpecification;

            payloadRecord = ((AbwLibSpecPayloadCache)payloadCache).LibSpecPayloadRecord;

            //instantiate the specification object
            newSpecification = new DoLibSpecification();

            // Create, not CreateNew, is used here because the record already holds stored data.
            if (!((IDoDataControlObject)newSpecification).Create(payloadCache, payloadRecord.Current))
            {
                // On failure null is returned and the half-built object is dropped.
                SysError.Add("Failed to create " + "DoLibSpecification" + " in " + "DoLibSpecificationManager" + "!", "CreateDomainFromPayloadCache");
                return null;
            }

            ((IDoDataControlObject)newSpecification).SetExternalReferenceService(new DoExternalReferenceService());

            // The same map-then-relationships order as in Create is required here.
            DoDomainPayloadMap specToPayloadMap = new DoDomainPayloadMap();
            ((IDoDataControlObject)newSpecification).PopulateDomainPayloadMap(specToPayloadMap);
            ((IDoDataControlObject)newSpecification).CreateInternalRelationships(specToPayloadMap);

            // No privilege check or defaults apply when loading; the stored values are kept.
            return newSpecification;

        }
    }
}
