using System;
using System.Collections.Generic;

using BELNETEC.BrDR.Domain;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.CacheManagers.Library;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Payload.Types;
using BELNETEC.BrDR.Payload.Xml.Library;
using BELNETEC.BrDR.Repository.Database.Dao.Library;
using BELNETEC.BrDR.Repository.Database.Statement.Library;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Db.Connection;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;


namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    /// <summary>
    /// Abstract base for the LRFD factor library manager. Subclasses supply retrieval, saving,
    /// deleting and name checks, and this class supplies creation and the conversion from a payload
    /// cache.
    /// </summary>
    public abstract class DoLibLrfdFactorManager : DoManagerBase
    {
        /// <summary>
        /// Cached by GetTemplate on first use and then shared by every caller of this manager
        /// instance. It is never written to the database.
        /// </summary>
        protected DoLibLrfdFactor m_Template;

        ///<summary>
        ///Retrieves the DoLibLrfdFactor class that is associated with the iLrfdFactorId parameter.
        ///</summary>
        ///<param name="iLrfdFactorId">The value of the Lrfd Factor Id field</param>
        public abstract DoLibLrfdFactor Retrieve(Int32 iLrfdFactorId);

        ///<summary>
        ///Retrieves the DoLibLrfdFactor class that is named by the sName parameter.
        ///</summary>
        ///<param name="sName">The string equivalent to the Name field</param>
        public abstract DoLibLrfdFactor RetrieveByName(String sName);

        ///<summary>
        ///Retrieves all DoLibLrfdFactor classes in the library.
        ///</summary>
        public abstract IReadOnlyList<DoLibLrfdFactor> RetrieveAll();

        ///<summary>
        ///Save DoLibLrfdFactor by calling PreSaveMethod followed by PostSaveMethods, update the task status, and save to the database.
        ///</summary>
        ///<param name="doLibLrfdFactor">DoLibLrfdFactor class that is to be saved</param>
        public abstract Boolean Save(DoLibLrfdFactor doLibLrfdFactor);

        ///<summary>
        ///Deletes the DoLibLrfdFactor class that is associated with the iLrfdFactorId.
        ///</summary>
        ///<param name="iLrfdFactorId">The value of the Lrfd Factor Id field</param>
        public abstract Boolean Delete(Int32 iLrfdFactorId);

        ///<summary>
        ///Determines whether or not the name is unique for the DoLibLrfdFactor.  This should typically be called before PreSave, since it is the responsibility
        ///of the caller to report duplicate names properly.
        ///</summary>
        ///<param name="sName">New name that the caller wants to know is taken</param>
        ///<returns>True if the name is unique</returns>
        public abstract Boolean IsUniqueName(String sName);


        ///<summary>
        ///Returns true if the name is unique for the record that matches the id.
        ///</summary>
        ///<param name="sName">A string containing the new name</param>
        ///<param name="iLrfdFactorId">The Id of the record to use for the unique test</param>
        ///<returns>True if unique, otherwise false</returns>
        public abstract Boolean IsUniqueName(String sName, Int32 iLrfdFactorId);

        ///<summary>
        ///Finds a unique name within the current context by appending a number onto the original name that was passed into the function.  This should typically be called before
        ///PreSave, since it is the responsibility of the caller to report duplicate names properly.
        ///</summary>
        ///<param name="sName">The original name the user wants to use</param>
        ///<param name="doLibLrfdFactor">The DoLibLrfdFactor to match manged names</param>
        ///<returns>The original name if no matching name is found, or a unique name that matches, but has the first number appended that is unique</returns>
        public abstract String FindUniqueName(String sName, DoLibLrfdFactor doLibLrfdFactor);

        /// <summary>
        /// Create a DoLibLrfdFactor.
        /// </summary>
        public DoLibLrfdFactor Create()
        {
            // Creation is gated by the LibraryLrfdFactors create privilege. A refused user gets a
            // SysError entry and a null return, and nothing is built.
            if (SysSecurity.CanCreate(PrivilegeId.LibraryLrfdFactors) == false)
            {
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(PrivilegeId.LibraryLrfdFactors) + " create privilege for DoLibLrfdFactor");
                return null;
            }

            // PreCreate can veto creation. It returns false without adding an error here, so the
            // hook is expected to report its own reason.
            if (PreCreate() == false)
                return null;

            var libLrfdFactorPayloadCache = new AbwLibLrfdFactorPayloadCache();
            if (PostCreatePayloadCache(libLrfdFactorPayloadCache) == false)
                return null;

            var doLibLrfdFactor = new DoLibLrfdFactor();
            var domain = doLibLrfdFactor as IDoDataControlObject;
            // CreateNew binds the new object to the fresh cache's current record. The steps that
            // follow depend on that binding.
            if (domain.CreateNew(libLrfdFactorPayloadCache, libLrfdFactorPayloadCache.LibLrfdFactorPayloadRecord.Current) == false)
            {
                SysError.Add("Failed to create new DoLibLrfdFactor class in DoLibLrfdFactorManager!");
                return null;
            }

            var domainExtRefServ = new DoExternalReferenceService();
            domain.SetExternalReferenceService(domainExtRefServ);

            var domainPayloadMap = new DoDomainPayloadMap();
            // The payload map must be filled before CreateInternalRelationships, which receives
            // it.
            domain.PopulateDomainPayloadMap(domainPayloadMap);

            domain.CreateInternalRelationships(domainPayloadMap);

            // The order matters here: the early hook, then defaults in the system unit, then the
            // late hook. The late hook sees the defaulted values.
            if (domain.PostCreateNewEarly() == false)
            {
                SysError.Add("Failed to post create new early DoLibLrfdFactor class in DoLibLrfdFactorManager");
                return null;
            }

            doLibLrfdFactor.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

            if (domain.PostCreateNewLate() == false)
            {
                SysError.Add("Failed to post create new late DoLibLrfdFactor class in DoLibLrfdFactorManager");
                return null;
            }

            // A failure in any step returns null and abandons the partly built object. Nothing
            // here saves it.
            if (PostCreate(doLibLrfdFactor) == false)
                return null;

            return doLibLrfdFactor;
        }

        ///<summary>
        ///Retrieves a non persistent singleton to be used by any code wanting to create a reference a DoLibLrfdFactor without needing to create
        ///one from the manager.
        ///</summary>
        public DoLibLrfdFactor GetTemplate()
        {
            // Lazily created once per manager instance. Later calls return the same object, so
            // changes made by one caller are seen by all.
            if (m_Template != null)
                return m_Template;

            m_Template = new DoLibLrfdFactor();

            IDoDataControlObject domain = m_Template as IDoDataControlObject;
            domain.CreateNonPersistent();

            return m_Template;
        }

        /// <summary>
        /// Builds a domain object over an existing payload cache. Unlike Create, it applies no
        /// privilege check, hooks or defaults, so stored values are kept as loaded.
        /// </summary>
        protected DoLibLrfdFactor CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            AbwLibLrfdFactorPayloadRecord libLrfdFactorPayloadRecord;
            // The cache must be an AbwLibLrfdFactorPayloadCache. Any other type throws
            // InvalidCastException.
            libLrfdFactorPayloadRecord = ((AbwLibLrfdFactorPayloadCache)(payloadCache)).LibLrfdFactorPayloadRecord;

            var doLibLrfdFactor = new DoLibLrfdFactor();
            var domain = doLibLrfdFactor as IDoDataControlObject;
            if (domain.Create(payloadCache, libLrfdFactorPayloadRecord.Current) == false)
            {
                SysError.Add("Failed to create DoLibLrfdFactor in DoLibLrfdFactorManager!");
                return null;
            }

            var domainExtRefServ = new DoExternalReferenceService();
            domain.SetExternalReferenceService(domainExtRefServ);

            var domainPayloadMap = new DoDomainPayloadMap();
            domain.PopulateDomainPayloadMap(domainPayloadMap);

            domain.CreateInternalRelationships(domainPayloadMap);

            return doLibLrfdFactor;
        }

} // End of class DoLibLrfdFactorManager
} // End of namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
