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
    /// Abstract base for the LFD factor library manager. Subclasses supply retrieval, saving,
    /// deleting and name checks, and this class supplies creation and the conversion from a payload
    /// cache.
    /// </summary>
    public abstract class DoLibLfdFactorManager : DoManagerBase
    {
        /// <summary>
        /// Cached by GetTemplate on first use and then shared by every caller of this manager
        /// instance. It is never written to the database.
        /// </summary>
        protected DoLibLfdFactor m_Template;

        ///<summary>
        ///Retrieves the DoLibLfdFactor class that is associated with the iLfdFactorId parameter.
        ///</summary>
        ///<param name="iLfdFactorId">The value of the Lfd Factor Id field</param>
        public abstract DoLibLfdFactor Retrieve(Int32 iLfdFactorId);

        ///<summary>
        ///Retrieves the DoLibLfdFactor class that is named by the sName parameter.
        ///</summary>
        ///<param name="sName">The string equivalent to the Name field</param>
        public abstract DoLibLfdFactor RetrieveByName(String sName);

        ///<summary>
        ///Retrieves all DoLibLfdFactor classes in the library.
        ///</summary>
        public abstract IReadOnlyList<DoLibLfdFactor> RetrieveAll();

        ///<summary>
        ///Save DoLibLfdFactor by calling PreSaveMethod followed by PostSaveMethods, update the task status, and save to the database.
        ///</summary>
        ///<param name="doLibLfdFactor">DoLibLfdFactor class that is to be saved</param>
        public abstract Boolean Save(DoLibLfdFactor doLibLfdFactor);

        ///<summary>
        ///Deletes the DoLibLfdFactor class that is associated with the iLfdFactorId.
        ///</summary>
        ///<param name="iLfdFactorId">The value of the Lfd Factor Id field</param>
        public abstract Boolean Delete(Int32 iLfdFactorId);

        ///<summary>
        ///Determines whether or not the name is unique for the DoLibLfdFactor.  This should typically be called before PreSave, since it is the responsibility
        ///of the caller to report duplicate names properly.
        ///</summary>
        ///<param name="sName">New name that the caller wants to know is taken</param>
        ///<returns>True if the name is unique</returns>
        public abstract Boolean IsUniqueName(String sName);


        ///<summary>
        ///Returns true if the name is unique for the record that matches the id.
        ///</summary>
        ///<param name="sName">A string containing the new name</param>
        ///<param name="iLfdFactorId">The Id of the record to use for the unique test</param>
        ///<returns>True if unique, otherwise false</returns>
        public abstract Boolean IsUniqueName(String sName, Int32 iLfdFactorId);

        ///<summary>
        ///Finds a unique name within the current context by appending a number onto the original name that was passed into the function.  This should typically be called before
        ///PreSave, since it is the responsibility of the caller to report duplicate names properly.
        ///</summary>
        ///<param name="sName">The original name the user wants to use</param>
        ///<param name="doLibLfdFactor">The DoLibLfdFactor to match manged names</param>
        ///<returns>The original name if no matching name is found, or a unique name that matches, but has the first number appended that is unique</returns>
        public abstract String FindUniqueName(String sName, DoLibLfdFactor doLibLfdFactor);

        /// <summary>
        /// Create a DoLibLfdFactor.
        /// </summary>
        public DoLibLfdFactor Create()
        {
            // Creation is gated by the LibraryLrfdFactors create privilege. A refused user gets a
            // SysError entry and a null return, and nothing is built.
            if (SysSecurity.CanCreate(PrivilegeId.LibraryLrfdFactors) == false)
            {
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(PrivilegeId.LibraryLrfdFactors) + " create privilege for DoLibLfdFactor");
                return null;
            }

            // PreCreate can veto creation. It returns false without adding an error here, so the
            // hook is expected to report its own reason.
            if (PreCreate() == false)
                return null;

            var libLfdFactorPayloadCache = new AbwLibLfdFactorPayloadCache();
            if (PostCreatePayloadCache(libLfdFactorPayloadCache) == false)
                return null;

            var doLibLfdFactor = new DoLibLfdFactor();
            var domain = doLibLfdFactor as IDoDataControlObject;
            // CreateNew binds the new object to the fresh cache's current record. The steps that
            // follow depend on that binding.
            if (domain.CreateNew(libLfdFactorPayloadCache, libLfdFactorPayloadCache.LibLfdFactorPayloadRecord.Current) == false)
            {
                SysError.Add("Failed to create new DoLibLfdFactor class in DoLibLfdFactorManager!");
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
                SysError.Add("Failed to post create new early DoLibLfdFactor class in DoLibLfdFactorManager");
                return null;
            }

            doLibLfdFactor.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

            if (domain.PostCreateNewLate() == false)
            {
                SysError.Add("Failed to post create new late DoLibLfdFactor class in DoLibLfdFactorManager");
                return null;
            }

            // A failure in any step returns null and abandons the partly built object. Nothing
            // here saves it.
            if (PostCreate(doLibLfdFactor) == false)
                return null;

            return doLibLfdFactor;
        }

        ///<summary>
        ///Retrieves a non persistent singleton to be used by any code wanting to create a reference a DoLibLfdFactor without needing to create
        ///one from the manager.
        ///</summary>
        public DoLibLfdFactor GetTemplate()
        {
            // Lazily created once per manager instance. Later calls return the same object, so
            // changes made by one caller are seen by all.
            if (m_Template != null)
                return m_Template;

            m_Template = new DoLibLfdFactor();

            IDoDataControlObject domain = m_Template as IDoDataControlObject;
            domain.CreateNonPersistent();

            return m_Template;
        }

        /// <summary>
        /// Builds a domain object over an existing payload cache. Unlike Create, it applies no
        /// privilege check, hooks or defaults, so stored values are kept as loaded.
        /// </summary>
        protected DoLibLfdFactor CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            AbwLibLfdFactorPayloadRecord libLfdFactorPayloadRecord;
            // The cache must be an AbwLibLfdFactorPayloadCache. Any other type throws
            // InvalidCastException.
            libLfdFactorPayloadRecord = ((AbwLibLfdFactorPayloadCache)(payloadCache)).LibLfdFactorPayloadRecord;

            var doLibLfdFactor = new DoLibLfdFactor();
            var domain = doLibLfdFactor as IDoDataControlObject;
            if (domain.Create(payloadCache, libLfdFactorPayloadRecord.Current) == false)
            {
                SysError.Add("Failed to create DoLibLfdFactor in DoLibLfdFactorManager!");
                return null;
            }

            var domainExtRefServ = new DoExternalReferenceService();
            domain.SetExternalReferenceService(domainExtRefServ);

            var domainPayloadMap = new DoDomainPayloadMap();
            domain.PopulateDomainPayloadMap(domainPayloadMap);

            domain.CreateInternalRelationships(domainPayloadMap);

            return doLibLfdFactor;
        }

} // End of class DoLibLfdFactorManager
} // End of namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
