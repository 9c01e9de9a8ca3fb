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
    /// Abstract base for the corrugated metal panel library manager. Subclasses supply retrieval,
    /// saving, deleting and name checks, and this class supplies creation and the conversion from a
    /// payload cache.
    /// </summary>
    public abstract class DoLibCorrugatedMetalPanelManager : DoManagerBase
    {
        /// <summary>
        /// Cached by GetTemplate on first use and then shared by every caller of this manager
        /// instance. It is never written to the database.
        /// </summary>
        protected DoLibCorrugatedMetalPanel m_Template;

        ///<summary>
        ///Retrieves the DoLibCorrugatedMetalPanel class that is associated with the iCorrMetalPanelId parameter.
        ///</summary>
        ///<param name="iCorrMetalPanelId">The value of the Corr Metal Panel Id field</param>
        public abstract DoLibCorrugatedMetalPanel Retrieve(Int32 iCorrMetalPanelId);

        ///<summary>
        ///Retrieves the DoLibCorrugatedMetalPanel class that is named by the sName parameter.
        ///</summary>
        ///<param name="sName">The string equivalent to the Name field</param>
        public abstract DoLibCorrugatedMetalPanel RetrieveByName(String sName);

        ///<summary>
        ///Retrieves all DoLibCorrugatedMetalPanel classes in the library.
        ///</summary>
        public abstract IReadOnlyList<DoLibCorrugatedMetalPanel> RetrieveAll();

        ///<summary>
        ///Save DoLibCorrugatedMetalPanel by calling PreSaveMethod followed by PostSaveMethods, update the task status, and save to the database.
        ///</summary>
        ///<param name="doLibCorrugatedMetalPanel">DoLibCorrugatedMetalPanel class that is to be saved</param>
        public abstract Boolean Save(DoLibCorrugatedMetalPanel doLibCorrugatedMetalPanel);

        ///<summary>
        ///Deletes the DoLibCorrugatedMetalPanel class that is associated with the iCorrMetalPanelId.
        ///</summary>
        ///<param name="iCorrMetalPanelId">The value of the Corr Metal Panel Id field</param>
        public abstract Boolean Delete(Int32 iCorrMetalPanelId);

        ///<summary>
        ///Determines whether or not the name is unique for the DoLibCorrugatedMetalPanel.  This should typically be called before PreSave, since it is the responsibility
        ///of the caller to report duplicate names properly.
        ///</summary>
        ///<param name="sName">New name that the caller wants to know is taken</param>
        ///<returns>True if the name is unique</returns>
        public abstract Boolean IsUniqueName(String sName);


        ///<summary>
        ///Returns true if the name is unique for the record that matches the id.
        ///</summary>
        ///<param name="sName">A string containing the new name</param>
        ///<param name="iCorrMetalPanelId">The Id of the record to use for the unique test</param>
        ///<returns>True if unique, otherwise false</returns>
        public abstract Boolean IsUniqueName(String sName, Int32 iCorrMetalPanelId);

        ///<summary>
        ///Finds a unique name within the current context by appending a number onto the original name that was passed into the function.  This should typically be called before
        ///PreSave, since it is the responsibility of the caller to report duplicate names properly.
        ///</summary>
        ///<param name="sName">The original name the user wants to use</param>
        ///<param name="doLibCorrugatedMetalPanel">The DoLibCorrugatedMetalPanel to match manged names</param>
        ///<returns>The original name if no matching name is found, or a unique name that matches, but has the first number appended that is unique</returns>
        public abstract String FindUniqueName(String sName, DoLibCorrugatedMetalPanel doLibCorrugatedMetalPanel);

        /// <summary>
        /// Create a DoLibCorrugatedMetalPanel.
        /// </summary>
        public DoLibCorrugatedMetalPanel Create()
        {
            // The check runs before any cache or domain object is built, so a refused user leaves
            // nothing half-created. Refusal is reported only through SysError and a null return.
            if (SysSecurity.CanCreate(PrivilegeId.LibraryLrfdFactors) == false)
            {
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(PrivilegeId.LibraryLrfdFactors) + " create privilege for DoLibCorrugatedMetalPanel");
                return null;
            }

            // PreCreate can veto creation. It returns false without adding an error here, so the
            // hook is expected to report its own reason.
            if (PreCreate() == false)
                return null;

            // Each new entry gets its own fresh payload cache. The new domain object is bound to
            // that cache's current record below.
            var libCorrMetalPanelPayloadCache = new AbwLibCorrMetalPanelPayloadCache();
            if (PostCreatePayloadCache(libCorrMetalPanelPayloadCache) == false)
                return null;

            var doLibCorrugatedMetalPanel = new DoLibCorrugatedMetalPanel();
            var domain = doLibCorrugatedMetalPanel as IDoDataControlObject;
            // CreateNew binds the domain object to the cache's current record. This must succeed
            // before the reference service, payload map and relationships are set up, because they
            // act on that binding.
            if (domain.CreateNew(libCorrMetalPanelPayloadCache, libCorrMetalPanelPayloadCache.LibCorrMetalPanelPayloadRecord.Current) == false)
            {
                SysError.Add("Failed to create new DoLibCorrugatedMetalPanel class in DoLibCorrugatedMetalPanelManager!");
                return null;
            }

            // Each domain object gets its own external reference service instance. Nothing is
            // shared between entries.
            var domainExtRefServ = new DoExternalReferenceService();
            domain.SetExternalReferenceService(domainExtRefServ);

            var domainPayloadMap = new DoDomainPayloadMap();
            // The payload map must be filled before CreateInternalRelationships, which receives
            // it.
            domain.PopulateDomainPayloadMap(domainPayloadMap);

            domain.CreateInternalRelationships(domainPayloadMap);

            // The order matters here: the early hook, then defaults, then the late hook. Defaults
            // are applied only after relationships exist, and the late hook sees the defaulted
            // values.
            if (domain.PostCreateNewEarly() == false)
            {
                SysError.Add("Failed to post create new early DoLibCorrugatedMetalPanel class in DoLibCorrugatedMetalPanelManager");
                return null;
            }

            // Defaults are set in the system's default unit system.
            doLibCorrugatedMetalPanel.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

            if (domain.PostCreateNewLate() == false)
            {
                SysError.Add("Failed to post create new late DoLibCorrugatedMetalPanel class in DoLibCorrugatedMetalPanelManager");
                return null;
            }

            // A failure in any step returns null and abandons the partly built object. Nothing
            // here saves it.
            if (PostCreate(doLibCorrugatedMetalPanel) == false)
                return null;

            return doLibCorrugatedMetalPanel;
        }

        ///<summary>
        ///Retrieves a non persistent singleton to be used by any code wanting to create a reference a DoLibCorrugatedMetalPanel without needing to create
        ///one from the manager.
        ///</summary>
        public DoLibCorrugatedMetalPanel GetTemplate()
        {
            // Lazily created once per manager instance. Later calls return the same object, so
            // changes made by one caller are seen by all.
            if (m_Template != null)
                return m_Template;

            m_Template = new DoLibCorrugatedMetalPanel();

            IDoDataControlObject domain = m_Template as IDoDataControlObject;
            // The object is built without a payload cache or record. It is meant for reference use
            // only and has no payload map or relationships.
            domain.CreateNonPersistent();

            return m_Template;
        }

        /// <summary>
        /// Builds a domain object over an existing payload cache, for example one a subclass has
        /// loaded. Unlike Create, it applies no privilege check, hooks or defaults, so stored
        /// values are kept as loaded.
        /// </summary>
        protected DoLibCorrugatedMetalPanel CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            AbwLibCorrMetalPanelPayloadRecord libCorrMetalPanelPayloadRecord;
            // The cache must be an AbwLibCorrMetalPanelPayloadCache. Any other type throws
            // InvalidCastException.
            libCorrMetalPanelPayloadRecord = ((AbwLibCorrMetalPanelPayloadCache)(payloadCache)).LibCorrMetalPanelPayloadRecord;

            var doLibCorrugatedMetalPanel = new DoLibCorrugatedMetalPanel();
            var domain = doLibCorrugatedMetalPanel as IDoDataControlObject;
            if (domain.Create(payloadCache, libCorrMetalPanelPayloadRecord.Current) == false)
            {
                SysError.Add("Failed to create DoLibCorrugatedMetalPanel in DoLibCorrugatedMetalPanelManager!");
                return null;
            }

            var domainExtRefServ = new DoExternalReferenceService();
            domain.SetExternalReferenceService(domainExtRefServ);

            var domainPayloadMap = new DoDomainPayloadMap();
            domain.PopulateDomainPayloadMap(domainPayloadMap);

            domain.CreateInternalRelationships(domainPayloadMap);

            return doLibCorrugatedMetalPanel;
        }

} // End of class DoLibCorrugatedMetalPanelManager
} // End of namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
