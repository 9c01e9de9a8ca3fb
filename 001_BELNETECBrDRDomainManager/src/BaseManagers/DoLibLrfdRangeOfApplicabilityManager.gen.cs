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
    /// Abstract base for the LRFD range-of-applicability library manager. Subclasses supply
    /// retrieval, saving, deleting and name checks, and this class supplies creation and the
    /// conversion from a payload cache.
    /// </summary>
    public abstract class DoLibLrfdRangeOfApplicabilityManager : DoManagerBase
    {
        /// <summary>
        /// Cached by GetTemplate on first use and then shared by every caller of this manager
        /// instance. It is never written to the database.
        /// </summary>
        protected DoLibLrfdRangeOfApplicability m_Template;

        ///<summary>
        ///Retrieves the DoLibLrfdRangeOfApplicability class that is associated with the iLibLrfdRangeOfAppId parameter.
        ///</summary>
        ///<param name="iLibLrfdRangeOfAppId">The value of the Lib Lrfd Range Of Application Id field</param>
        public abstract DoLibLrfdRangeOfApplicability Retrieve(Int32 iLibLrfdRangeOfAppId);

        ///<summary>
        ///Retrieves the DoLibLrfdRangeOfApplicability class that is named by the sName parameter.
        ///</summary>
        ///<param name="sName">The string equivalent to the Name field</param>
        public abstract DoLibLrfdRangeOfApplicability RetrieveByName(String sName);

        ///<summary>
        ///Retrieves all DoLibLrfdRangeOfApplicability classes in the library.
        ///</summary>
        public abstract IReadOnlyList<DoLibLrfdRangeOfApplicability> RetrieveAll();

        ///<summary>
        ///Save DoLibLrfdRangeOfApplicability by calling PreSaveMethod followed by PostSaveMethods, update the task status, and save to the database.
        ///</summary>
        ///<param name="doLibLrfdRangeOfApplicability">DoLibLrfdRangeOfApplicability class that is to be saved</param>
        public abstract Boolean Save(DoLibLrfdRangeOfApplicability doLibLrfdRangeOfApplicability);

        ///<summary>
        ///Deletes the DoLibLrfdRangeOfApplicability class that is associated with the iLibLrfdRangeOfAppId.
        ///</summary>
        ///<param name="iLibLrfdRangeOfAppId">The value of the Lib Lrfd Range Of Application Id field</param>
        public abstract Boolean Delete(Int32 iLibLrfdRangeOfAppId);

        ///<summary>
        ///Determines whether or not the name is unique for the DoLibLrfdRangeOfApplicability.  This should typically be called before PreSave, since it is the responsibility
        ///of the caller to report duplicate names properly.
        ///</summary>
        ///<param name="sName">New name that the caller wants to know is taken</param>
        ///<returns>True if the name is unique</returns>
        public abstract Boolean IsUniqueName(String sName);


        ///<summary>
        ///Returns true if the name is unique for the record that matches the id.
        ///</summary>
        ///<param name="sName">A string containing the new name</param>
        ///<param name="iLibLrfdRangeOfAppId">The Id of the record to use for the unique test</param>
        ///<returns>True if unique, otherwise false</returns>
        public abstract Boolean IsUniqueName(String sName, Int32 iLibLrfdRangeOfAppId);

        ///<summary>
        ///Finds a unique name within the current context by appending a number onto the original name that was passed into the function.  This should typically be called before
        ///PreSave, since it is the responsibility of the caller to report duplicate names properly.
        ///</summary>
        ///<param name="sName">The original name the user wants to use</param>
        ///<param name="doLibLrfdRangeOfApplicability">The DoLibLrfdRangeOfApplicability to match manged names</param>
        ///<returns>The original name if no matching name is found, or a unique name that matches, but has the first number appended that is unique</returns>
        public abstract String FindUniqueName(String sName, DoLibLrfdRangeOfApplicability doLibLrfdRangeOfApplicability);

        /// <summary>
        /// Create a DoLibLrfdRangeOfApplicability.
        /// </summary>
        public DoLibLrfdRangeOfApplicability Create()
        {
            // Creation is gated by the LibraryLrfdFactors create privilege. A refused user gets a
            // SysError entry and a null return, and nothing is built.
            if (SysSecurity.CanCreate(PrivilegeId.LibraryLrfdFactors) == false)
            {
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(PrivilegeId.LibraryLrfdFactors) + " create privilege for DoLibLrfdRangeOfApplicability");
                return null;
            }

            // PreCreate can veto creation. It returns false without adding an error here, so the
            // hook is expected to report its own reason.
            if (PreCreate() == false)
                return null;

            var libLrfdRangeOfAppPayloadCache = new AbwLibLrfdRangeOfAppPayloadCache();
            if (PostCreatePayloadCache(libLrfdRangeOfAppPayloadCache) == false)
                return null;

            var doLibLrfdRangeOfApplicability = new DoLibLrfdRangeOfApplicability();
            var domain = doLibLrfdRangeOfApplicability as IDoDataControlObject;
            // CreateNew binds the new object to the fresh cache's current record. The steps that
            // follow depend on that binding.
            if (domain.CreateNew(libLrfdRangeOfAppPayloadCache, libLrfdRangeOfAppPayloadCache.LibLrfdRangeOfAppPayloadRecord.Current) == false)
            {
                SysError.Add("Failed to create new DoLibLrfdRangeOfApplicability class in DoLibLrfdRangeOfApplicabilityManager!");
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
                SysError.Add("Failed to post create new early DoLibLrfdRangeOfApplicability class in DoLibLrfdRangeOfApplicabilityManager");
                return null;
            }

            doLibLrfdRangeOfApplicability.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

            if (domain.PostCreateNewLate() == false)
            {
                SysError.Add("Failed to post create new late DoLibLrfdRangeOfApplicability class in DoLibLrfdRangeOfApplicabilityManager");
                return null;
            }

            // A failure in any step returns null and abandons the partly built object. Nothing
            // here saves it.
            if (PostCreate(doLibLrfdRangeOfApplicability) == false)
                return null;

            return doLibLrfdRangeOfApplicability;
        }

        ///<summary>
        ///Retrieves a non persistent singleton to be used by any code wanting to create a reference a DoLibLrfdRangeOfApplicability without needing to create
        ///one from the manager.
        ///</summary>
        public DoLibLrfdRangeOfApplicability GetTemplate()
        {
            // Lazily created once per manager instance. Later calls return the same object, so
            // changes made by one caller are seen by all.
            if (m_Template != null)
                return m_Template;

            m_Template = new DoLibLrfdRangeOfApplicability();

            IDoDataControlObject domain = m_Template as IDoDataControlObject;
            domain.CreateNonPersistent();

            return m_Template;
        }

        /// <summary>
        /// Builds a domain object over an existing payload cache. Unlike Create, it applies no
        /// privilege check, hooks or defaults, so stored values are kept as loaded.
        /// </summary>
        protected DoLibLrfdRangeOfApplicability CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            AbwLibLrfdRangeOfAppPayloadRecord libLrfdRangeOfAppPayloadRecord;
            // The cache must be an AbwLibLrfdRangeOfAppPayloadCache. Any other type throws
            // InvalidCastException.
            libLrfdRangeOfAppPayloadRecord = ((AbwLibLrfdRangeOfAppPayloadCache)(payloadCache)).LibLrfdRangeOfAppPayloadRecord;

            var doLibLrfdRangeOfApplicability = new DoLibLrfdRangeOfApplicability();
            var domain = doLibLrfdRangeOfApplicability as IDoDataControlObject;
            if (domain.Create(payloadCache, libLrfdRangeOfAppPayloadRecord.Current) == false)
            {
                SysError.Add("Failed to create DoLibLrfdRangeOfApplicability in DoLibLrfdRangeOfApplicabilityManager!");
                return null;
            }

            var domainExtRefServ = new DoExternalReferenceService();
            domain.SetExternalReferenceService(domainExtRefServ);

            var domainPayloadMap = new DoDomainPayloadMap();
            domain.PopulateDomainPayloadMap(domainPayloadMap);

            domain.CreateInternalRelationships(domainPayloadMap);

            return doLibLrfdRangeOfApplicability;
        }

} // End of class DoLibLrfdRangeOfApplicabilityManager
} // End of namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
