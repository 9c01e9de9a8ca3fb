/*
 * Builds a library export file from the library items chosen in LibraryExportSettings. After a
 * read-privilege check, Export creates one LibraryImportExportDocument and passes it through a
 * fixed chain of helpers. Each helper clears one of the document's lists and refills it with
 * payload caches that the import/export manager retrieves for one id list from the settings. The
 * chain stops at the first helper that returns false, so a partly filled document is never saved.
 * Vehicles are stamped as inserted, with owner and private marking cleared, before they are
 * stored. The last helper reads the design-setting caches already in the document to find the
 * vehicles they reference, so it has to run after the design-setting step; the file is written
 * only when every step succeeds.
 */
namespace BELNETEC.BrDR.Domain.Manager.LibraryImportExport
{
    using BELNETEC.BrDR.Sys;
    using BELNETEC.BrDR.Domain.Manager.BaseManagers;
    using BELNETEC.BrDR.Payload.Cache;
    using BELNETEC.BrDR.Payload.Library;
    using BELNETEC.BrDR.Sys.Error;
    using BELNETEC.BrDR.Sys.Security;

    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Holds no per-export state besides the manager reference; each Export call builds its own
    /// document, so one driver can run several exports one after another.
    /// </summary>
    public class LibraryExportDriver
    {
        #region Fields

        /// <summary>
        /// Performs every retrieval in this class. It is fetched once in the constructor and shared
        /// by all category helpers, including the vehicle dependency pass.
        /// </summary>
        private DoLibraryImportExportManager m_LibraryImportExportManager;

        #endregion

        #region Constructors

        public LibraryExportDriver()
        {
            // The manager is resolved once here and then reused by every Export call on this
            // instance, rather than being looked up again for each export.
            m_LibraryImportExportManager = BRIDGEWare.GetManager<DoLibraryImportExportManager>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns true only when the privilege check passes, every category is gathered and Save
        /// reports success. Failures are recorded through SysError.Add and reported as false rather
        /// than thrown to the caller. sFilePath is used only by the final Save.
        /// </summary>
        public bool Export(LibraryExportSettings libraryExportSettings, string sFilePath)
        {
            // The privilege check comes before any retrieval, so a user without library read
            // rights gets one error message and no document is built or file written.
            if (!SysSecurity.CanRead((int)ePrivilege.LIBRARY))
            {
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName((int)ePrivilege.LIBRARY) + " read privileges!");
                return false;
            }

            // Each helper catches its own retrieval exceptions, so this outer catch covers what
            // escapes them, such as failures while constructing the document, reading
            // design-setting records in the dependency pass, or saving.
            try
            {
                // One fresh document per call. Every helper fills a separate list on it, and the
                // dependency pass later reads back what the design-setting step stored.
                LibraryImportExportDocument exportDocument = new LibraryImportExportDocument();

                // Categories are gathered in this fixed order, and a false from any step returns
                // at once, leaving later categories unread and the file unwritten. For example, if
                // ExportLibMatlSoil fails, the railing, connector, panel, factor, range,
                // design-setting and earlier material lists are filled but nothing is saved.
                if (!ExportLibAppConcRailing(libraryExportSettings, exportDocument))
                {
                    return false;
                }

                if (!ExportLibAppStlRailing(libraryExportSettings, exportDocument))
                {
                    return false;
                }

                if (!ExportLibConnBolt(libraryExportSettings, exportDocument))
                {
                    return false;
                }

                if (!ExportLibConnNail(libraryExportSettings, exportDocument))
                {
                    return false;
                }

                if (!ExportLibCorrMetalPanel(libraryExportSettings, exportDocument))
                {
                    return false;
                }

                if (!ExportLibLfdFactor(libraryExportSettings, exportDocument))
                {
                    return false;
                }

                if (!ExportLibLrfdFactor(libraryExportSettings, exportDocument))
                {
                    return false;
                }

                if (!ExportLibLrfrFactor(libraryExportSettings, exportDocument))
                {
                    return false;
                }

                if (!ExportLibLrfdRangesOfApp(libraryExportSettings, exportDocument))
                {
                    return false;
                }

                // Must run before ExportLibVehicleDependency, which reads the design-setting
                // caches this step stores to find the vehicles they reference.
                if (!ExportLibSubLrfdDsgnSettings(libraryExportSettings, exportDocument))
                {
                    return false;
                }

                if (!ExportLibMatlConc(libraryExportSettings, exportDocument))
                {
                    return false;
                }

                if (!ExportLibMatlPsBar(libraryExportSettings, exportDocument))
                {
                    return false;
                }

                if (!ExportLibMatlPsStrand(libraryExportSettings, exportDocument))
                {
                    return false;
                }

                if (!ExportLibMatlStlReinf(libraryExportSettings, exportDocument))
                {
                    return false;
                }

                if (!ExportLibMatlSoil(libraryExportSettings, exportDocument))
                {
                    return false;
                }

                if (!ExportLibMatlStlStructural(libraryExportSettings, exportDocument))
                {
                    return false;
                }

                if (!ExportLibMatlWearingSurface(libraryExportSettings, exportDocument))
                {
                    return false;
                }

                if (!ExportLibMatlWeld(libraryExportSettings, exportDocument))
                {
                    return false;
                }

                if (!ExportLibMatlTimber(libraryExportSettings, exportDocument))
                {
                    return false;
                }

                if (!ExportLibPsShape(libraryExportSettings, exportDocument))
                {
                    return false;
                }
                
                if (!ExportLibStlShape(libraryExportSettings, exportDocument))
                {
                    return false;
                }

                if (!ExportLibTimberBeamShape(libraryExportSettings, exportDocument))
                {
                    return false;
                }

                // Stores only the vehicles the settings select explicitly, after stamping each
                // one; vehicles referenced by design settings are gathered separately by the next
                // step.
                if (!ExportLibVehicle(libraryExportSettings, exportDocument))
                {
                    return false;
                }

                // Takes no settings because its ids come entirely from the document, so it has to
                // stay after the design-setting step and is the last gathering step before Save.
                if (!ExportLibVehicleDependency(exportDocument))
                {
                    return false;
                }

                // Reached only when every category succeeded. A false from Save becomes the
                // method's result, with no further error message added here.
                if (!exportDocument.Save(sFilePath))
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // string.Format is given no arguments, so the text is used as it stands; the
                // exception is passed along with it.
                SysError.Add(string.Format("Error saving library export file!"), ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Pattern shared by every category helper: clear the target list, fetch the caches for the
        /// selected ids, copy them in, and turn a null result or an exception into false. Retrieval
        /// exceptions are logged with the category's message, while a null result returns false
        /// without adding an error here.
        /// </summary>
        private bool ExportLibAppConcRailing(LibraryExportSettings libraryExportSettings, LibraryImportExportDocument document)
        {
            // Clearing first makes the list hold only this call's results even if the document
            // already had entries. If retrieval then throws or returns null, the list stays empty.
            document.LibConcRailingRepositoryCacheList.Clear();

            try
            {
                // The id list is handed to the manager unchanged. What comes back for an empty or
                // unknown id list is decided there, and only a null result is treated as failure
                // here.
                IReadOnlyList<AbwLibConcRailingPayloadCache> railingCacheList = m_LibraryImportExportManager.RetrieveAllLibConcRailingPayloadCachesIn(libraryExportSettings.AppConcRailingIdList);

                // An empty result is not a failure: the loop adds nothing and the helper returns
                // true.
                if (railingCacheList == null)
                {
                    return false;
                }

                // Items are appended in the order the manager returns them, without re-sorting or
                // filtering by id here.
                foreach (AbwLibConcRailingPayloadCache aBridgeLibraryConcreteRailingPayloadCache in railingCacheList)
                {
                    document.LibConcRailingRepositoryCacheList.Add(aBridgeLibraryConcreteRailingPayloadCache);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwLibConcRailingPayloadCache(s) during library export!", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same clear, fetch and copy steps as the concrete railing helper, here for steel railings
        /// selected by AppStlRailingIdList into LibStlRailingPayloadCacheList.
        /// </summary>
        private bool ExportLibAppStlRailing(LibraryExportSettings libraryExportSettings, LibraryImportExportDocument document)
        {
            document.LibStlRailingPayloadCacheList.Clear();

            try
            {
                IReadOnlyList<AbwLibStlRailingPayloadCache> steelRailingCacheList = m_LibraryImportExportManager.RetrieveAllLibStlRailingPayloadCachesIn(libraryExportSettings.AppStlRailingIdList);

                if (steelRailingCacheList == null)
                {
                    return false;
                }

                foreach (AbwLibStlRailingPayloadCache aBridgeLibraryConcreteRailingPayloadCache in steelRailingCacheList)
                {
                    document.LibStlRailingPayloadCacheList.Add(aBridgeLibraryConcreteRailingPayloadCache);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwLibStlRailingPayloadCache(s) during library export!", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Collects the bolts selected by ConnectorsBoltIdList into LibBoltPayloadCacheList, with
        /// the same null and exception handling as the other category helpers.
        /// </summary>
        private bool ExportLibConnBolt(LibraryExportSettings libraryExportSettings, LibraryImportExportDocument document)
        {
            document.LibBoltPayloadCacheList.Clear();

            try
            {
                IReadOnlyList<AbwLibBoltPayloadCache> boltCacheList = m_LibraryImportExportManager.RetrieveAllLibBoltPayloadCachesIn(libraryExportSettings.ConnectorsBoltIdList);

                if (boltCacheList == null)
                {
                    return false;
                }

                foreach (AbwLibBoltPayloadCache abbreviatedBoltCache in boltCacheList)
                {
                    document.LibBoltPayloadCacheList.Add(abbreviatedBoltCache);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwLibBoltPayloadCache(s) during library export!", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Collects the nails selected by ConnectorsNailIdList into LibNailPayloadCacheList; a null
        /// result or an exception makes Export stop before any material or shape is gathered.
        /// </summary>
        private bool ExportLibConnNail(LibraryExportSettings libraryExportSettings, LibraryImportExportDocument document)
        {
            document.LibNailPayloadCacheList.Clear();

            try
            {
                IReadOnlyList<AbwLibNailPayloadCache> nailCacheList = m_LibraryImportExportManager.RetrieveAllLibNailPayloadCachesIn(libraryExportSettings.ConnectorsNailIdList);

                if (nailCacheList == null)
                {
                    return false;
                }

                foreach (AbwLibNailPayloadCache abbreviatedNailCache in nailCacheList)
                {
                    document.LibNailPayloadCacheList.Add(abbreviatedNailCache);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwLibNailPayloadCache(s) during library export!", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Collects corrugated metal panels by CorrMetalPanelIdList. It runs after the connector
        /// helpers, so it is reached only if both connector lists were filled.
        /// </summary>
        private bool ExportLibCorrMetalPanel(LibraryExportSettings libraryExportSettings, LibraryImportExportDocument document)
        {
            document.LibCorrMetalPanelPayloadCacheList.Clear();

            try
            {
                IReadOnlyList<AbwLibCorrMetalPanelPayloadCache> metalPanelCacheList = m_LibraryImportExportManager.RetrieveAllLibCorrMetalPanelPayloadCachesIn(libraryExportSettings.CorrMetalPanelIdList);

                if (metalPanelCacheList == null)
                {
                    return false;
                }

                foreach (AbwLibCorrMetalPanelPayloadCache abbreviatedMetalPanelCache in metalPanelCacheList)
                {
                    document.LibCorrMetalPanelPayloadCacheList.Add(abbreviatedMetalPanelCache);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwLibCorrMetalPanelPayloadCache(s) during library export!", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Collects LFD factor caches by LfdFactorIdList, the first of three factor helpers that
        /// Export calls back to back.
        /// </summary>
        private bool ExportLibLfdFactor(LibraryExportSettings libraryExportSettings, LibraryImportExportDocument document)
        {
            document.LibLfdFactorPayloadCacheList.Clear();

            try
            {
                IReadOnlyList<AbwLibLfdFactorPayloadCache> lfdFactorCacheList = m_LibraryImportExportManager.RetrieveAllLibLfdFactorPayloadCachesIn(libraryExportSettings.LfdFactorIdList);

                if (lfdFactorCacheList == null)
                {
                    return false;
                }

                foreach (AbwLibLfdFactorPayloadCache abbreviatedLfdFactorCache in lfdFactorCacheList)
                {
                    document.LibLfdFactorPayloadCacheList.Add(abbreviatedLfdFactorCache);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwLibLfdFactorPayloadCache(s) during library export!", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Collects LRFD factor caches by LrfdFactorIdList into LibLrfdFactorPayloadCacheList,
        /// using the same clear-then-fill steps.
        /// </summary>
        private bool ExportLibLrfdFactor(LibraryExportSettings libraryExportSettings, LibraryImportExportDocument document)
        {
            document.LibLrfdFactorPayloadCacheList.Clear();

            try
            {
                IReadOnlyList<AbwLibLrfdFactorPayloadCache> lrfdFactorCacheList = m_LibraryImportExportManager.RetrieveAllLibLrfdFactorPayloadCachesIn(libraryExportSettings.LrfdFactorIdList);

                if (lrfdFactorCacheList == null)
                {
                    return false;
                }

                foreach (AbwLibLrfdFactorPayloadCache aBridgeLibraryLrfdFactorPayloadCache in lrfdFactorCacheList)
                {
                    document.LibLrfdFactorPayloadCacheList.Add(aBridgeLibraryLrfdFactorPayloadCache);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwLibLrfdFactorPayloadCache(s) during library export!", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Collects LRFR factor caches by LrfrFactorIdList; each factor kind keeps its own list in
        /// the document.
        /// </summary>
        private bool ExportLibLrfrFactor(LibraryExportSettings libraryExportSettings, LibraryImportExportDocument document)
        {
            document.LibLrfrFactorPayloadCacheList.Clear();

            try
            {
                IReadOnlyList<AbwLibLrfrFactorPayloadCache> lrfrFactorCacheList = m_LibraryImportExportManager.RetrieveAllLibLrfrFactorPayloadCachesIn(libraryExportSettings.LrfrFactorIdList);

                if (lrfrFactorCacheList == null)
                {
                    return false;
                }

                foreach (AbwLibLrfrFactorPayloadCache aBridgeLibraryLrfrFactorPayloadCache in lrfrFactorCacheList)
                {
                    document.LibLrfrFactorPayloadCacheList.Add(aBridgeLibraryLrfrFactorPayloadCache);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwLibLrfrFactorPayloadCache(s) during library export!", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Note that the id list read here is LibLrfdRangeOfAppIdList, which carries a Lib prefix
        /// unlike most other settings lists.
        /// </summary>
        private bool ExportLibLrfdRangesOfApp(LibraryExportSettings libraryExportSettings, LibraryImportExportDocument document)
        {
            document.LibLrfdRangeOfAppPayloadCacheList.Clear();

            try
            {
                IReadOnlyList<AbwLibLrfdRangeOfAppPayloadCache> lrfdRangeOfAppCacheList = m_LibraryImportExportManager.RetrieveAllLibLrfdRangeOfAppPayloadCachesIn(libraryExportSettings.LibLrfdRangeOfAppIdList);

                if (lrfdRangeOfAppCacheList == null)
                {
                    return false;
                }

                foreach (AbwLibLrfdRangeOfAppPayloadCache aBridgeLibraryLrfdRangeOfAppPayloadCache in lrfdRangeOfAppCacheList)
                {
                    document.LibLrfdRangeOfAppPayloadCacheList.Add(aBridgeLibraryLrfdRangeOfAppPayloadCache);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwLibLrfdRangeOfAppPayloadCache(s) during library export!", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The caches stored here are later read by ExportLibVehicleDependency through their
        /// vehicle record lists, so this list is the only source of dependency vehicle ids.
        /// </summary>
        private bool ExportLibSubLrfdDsgnSettings(LibraryExportSettings libraryExportSettings, LibraryImportExportDocument document)
        {
            document.LibSubLrfdDsgnSettingPayloadCacheList.Clear();

            try
            {
                IReadOnlyList<AbwLibSubLrfdDsgnSettingPayloadCache> lrfdDesignSettingCacheList = m_LibraryImportExportManager.RetrieveAllLibSubLrfdDsgnSettingPPayloadCachesIn(libraryExportSettings.LrfdDesignSettingIdList);

                if (lrfdDesignSettingCacheList == null)
                {
                    return false;
                }

                foreach (AbwLibSubLrfdDsgnSettingPayloadCache aBridgeLibrarySubLRFDDesignSettingPayloadCache in lrfdDesignSettingCacheList)
                {
                    document.LibSubLrfdDsgnSettingPayloadCacheList.Add(aBridgeLibrarySubLRFDDesignSettingPayloadCache);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwLibSubLrfdDsgnSettingPayloadCache(s) during library export!", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// First of the material helpers; collects concrete materials by MatlConcreteIdList into
        /// LibMatlConcPayloadCacheList.
        /// </summary>
        private bool ExportLibMatlConc(LibraryExportSettings libraryExportSettings, LibraryImportExportDocument document)
        {
            document.LibMatlConcPayloadCacheList.Clear();

            try
            {
                IReadOnlyList<AbwLibMatlConcPayloadCache> matlConcCacheList = m_LibraryImportExportManager.RetrieveAllLibMatlConcPayloadCachesIn(libraryExportSettings.MatlConcreteIdList);

                if (matlConcCacheList == null)
                {
                    return false;
                }

                foreach (AbwLibMatlConcPayloadCache aBridgeLibraryMatlConcPayloadCache in matlConcCacheList)
                {
                    document.LibMatlConcPayloadCacheList.Add(aBridgeLibraryMatlConcPayloadCache);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving LibMatlConcPayloadCache(s) during library export!", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Collects prestress bar materials by MatlPrestressBarIdList into
        /// LibMatlPsBarPayloadCacheList.
        /// </summary>
        private bool ExportLibMatlPsBar(LibraryExportSettings libraryExportSettings, LibraryImportExportDocument document)
        {
            document.LibMatlPsBarPayloadCacheList.Clear();

            try
            {
                IReadOnlyList<AbwLibMatlPsBarPayloadCache> matlPSRebarCacheList = m_LibraryImportExportManager.RetrieveAllLibMatlPsBarPayloadCachesIn(libraryExportSettings.MatlPrestressBarIdList);

                if (matlPSRebarCacheList == null)
                {
                    return false;
                }

                foreach (AbwLibMatlPsBarPayloadCache aBridgeLibraryMatlPSRebarPayloadCache in matlPSRebarCacheList)
                {
                    document.LibMatlPsBarPayloadCacheList.Add(aBridgeLibraryMatlPSRebarPayloadCache);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwLibMatlPsBarPayloadCache(s) during library export!", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Collects prestress strand materials by MatlPrestressStrandIdList into
        /// LibMatlPsStrandPayloadCacheList.
        /// </summary>
        private bool ExportLibMatlPsStrand(LibraryExportSettings libraryExportSettings, LibraryImportExportDocument document)
        {
            document.LibMatlPsStrandPayloadCacheList.Clear();

            try
            {
                IReadOnlyList<AbwLibMatlPsStrandPayloadCache> matlPSStrandCacheList = m_LibraryImportExportManager.RetrieveAllLibMatlPsStrandPayloadCachesIn(libraryExportSettings.MatlPrestressStrandIdList);

                if (matlPSStrandCacheList == null)
                {
                    return false;
                }

                foreach (AbwLibMatlPsStrandPayloadCache aBridgeLibraryMatlPSStrandPayloadCache in matlPSStrandCacheList)
                {
                    document.LibMatlPsStrandPayloadCacheList.Add(aBridgeLibraryMatlPSStrandPayloadCache);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwLibMatlPsStrandPayloadCache(s) during library export!", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Collects steel reinforcement materials by MatlStlReinfIdList into
        /// LibMatlStlReinfPayloadCacheList.
        /// </summary>
        private bool ExportLibMatlStlReinf(LibraryExportSettings libraryExportSettings, LibraryImportExportDocument document)
        {
            document.LibMatlStlReinfPayloadCacheList.Clear();

            try
            {
                IReadOnlyList<AbwLibMatlStlReinfPayloadCache> matlStlReinfCacheList = m_LibraryImportExportManager.RetrieveAllLibMatlStlReinfPayloadCachesIn(libraryExportSettings.MatlStlReinfIdList);

                if (matlStlReinfCacheList == null)
                {
                    return false;
                }

                foreach (AbwLibMatlStlReinfPayloadCache aBridgeLibraryMatlStlReinfPayloadCache in matlStlReinfCacheList)
                {
                    document.LibMatlStlReinfPayloadCacheList.Add(aBridgeLibraryMatlStlReinfPayloadCache);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwLibMatlStlReinfPayloadCache(s) during library export!", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Collects soil materials by MatlSoilIdList into LibMatlSoilPayloadCacheList.
        /// </summary>
        private bool ExportLibMatlSoil(LibraryExportSettings libraryExportSettings, LibraryImportExportDocument document)
        {
            document.LibMatlSoilPayloadCacheList.Clear();

            try
            {
                IReadOnlyList<AbwLibMatlSoilPayloadCache> matlSoilCacheList = m_LibraryImportExportManager.RetrieveAllLibMatlSoilPayloadCachesIn(libraryExportSettings.MatlSoilIdList);

                if (matlSoilCacheList == null)
                {
                    return false;
                }

                foreach (AbwLibMatlSoilPayloadCache aBridgeLibraryMatlSoilPayloadCache in matlSoilCacheList)
                {
                    document.LibMatlSoilPayloadCacheList.Add(aBridgeLibraryMatlSoilPayloadCache);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwLibMatlSoilPayloadCache(s) during library export!", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Collects structural steel materials by MatlStlStructuralIdList into
        /// LibMatlStlStructuralPayloadCacheList.
        /// </summary>
        private bool ExportLibMatlStlStructural(LibraryExportSettings libraryExportSettings, LibraryImportExportDocument document)
        {
            document.LibMatlStlStructuralPayloadCacheList.Clear();

            try
            {
                IReadOnlyList<AbwLibMatlStlStructuralPayloadCache> matlStlStructuralCacheList = m_LibraryImportExportManager.RetrieveAllLibMatlStlStructuralPayloadCachesIn(libraryExportSettings.MatlStlStructuralIdList);

                if (matlStlStructuralCacheList == null)
                {
                    return false;
                }

                foreach (AbwLibMatlStlStructuralPayloadCache aBridgeLibraryMatlStlStructuralPayloadCache in matlStlStructuralCacheList)
                {
                    document.LibMatlStlStructuralPayloadCacheList.Add(aBridgeLibraryMatlStlStructuralPayloadCache);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwLibMatlStlStructuralPayloadCache(s) during library export!", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Declared here but called by Export after the wearing-surface and weld helpers; the call
        /// sequence in Export, not declaration order, fixes when timber materials are gathered.
        /// </summary>
        private bool ExportLibMatlTimber(LibraryExportSettings libraryExportSettings, LibraryImportExportDocument document)
        {
            document.LibMatlTimberPayloadCacheList.Clear();

            try
            {
                IReadOnlyList<AbwLibMatlTimberPayloadCache> matlTimberMatlCacheList = m_LibraryImportExportManager.RetrieveAllLibMatlTimberPayloadCachesIn(libraryExportSettings.MatlTimberMatlIdList);

                if (matlTimberMatlCacheList == null)
                {
                    return false;
                }

                foreach (AbwLibMatlTimberPayloadCache aBridgeLibraryMatlTimberPayloadCache in matlTimberMatlCacheList)
                {
                    document.LibMatlTimberPayloadCacheList.Add(aBridgeLibraryMatlTimberPayloadCache);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwLibMatlTimberPayloadCache(s) during library export!", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Collects wearing-surface materials by MatlWearingSurfaceIdList into
        /// LibMatlWearingSurfacePayloadCacheList.
        /// </summary>
        private bool ExportLibMatlWearingSurface(LibraryExportSettings libraryExportSettings, LibraryImportExportDocument document)
        {
            document.LibMatlWearingSurfacePayloadCacheList.Clear();

            try
            {
                IReadOnlyList<AbwLibMatlWearingSurfacePayloadCache> matlWearingSurfaceCacheList = m_LibraryImportExportManager.RetrieveAllLibMatlWearingSurfacePayloadCachesIn(libraryExportSettings.MatlWearingSurfaceIdList);

                if (matlWearingSurfaceCacheList == null)
                {
                    return false;
                }

                foreach (AbwLibMatlWearingSurfacePayloadCache aBridgeLibraryMatlWearingSurfacePayloadCache in matlWearingSurfaceCacheList)
                {
                    document.LibMatlWearingSurfacePayloadCacheList.Add(aBridgeLibraryMatlWearingSurfacePayloadCache);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwLibMatlWearingSurfacePayloadCache(s) during library export!", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Collects weld materials by MatlWeldIdList into LibMatlWeldPayloadCacheList.
        /// </summary>
        private bool ExportLibMatlWeld(LibraryExportSettings libraryExportSettings, LibraryImportExportDocument document)
        {
            document.LibMatlWeldPayloadCacheList.Clear();

            try
            {
                IReadOnlyList<AbwLibMatlWeldPayloadCache> matlWeldCacheList = m_LibraryImportExportManager.RetrieveAllLibMatlWeldPayloadCachesIn(libraryExportSettings.MatlWeldIdList);

                if (matlWeldCacheList == null)
                {
                    return false;
                }

                foreach (AbwLibMatlWeldPayloadCache aBridgeLibraryMatlWeldPayloadCache in matlWeldCacheList)
                {
                    document.LibMatlWeldPayloadCacheList.Add(aBridgeLibraryMatlWeldPayloadCache);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwLibMatlWeldPayloadCache(s) during library export!", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// First of the shape helpers; collects the shapes selected by PsShapeIdList into
        /// LibPsShapePayloadCacheList.
        /// </summary>
        private bool ExportLibPsShape(LibraryExportSettings libraryExportSettings, LibraryImportExportDocument document)
        {
            document.LibPsShapePayloadCacheList.Clear();

            try
            {
                IReadOnlyList<AbwLibPsShapePayloadCache> psBoxShapeCacheList = m_LibraryImportExportManager.RetrieveAllLibPsShapePayloadCachesIn(libraryExportSettings.PsShapeIdList);

                if (psBoxShapeCacheList == null)
                {
                    return false;
                }

                foreach (AbwLibPsShapePayloadCache abbreviatedPsBoxShapeCache in psBoxShapeCacheList)
                {
                    document.LibPsShapePayloadCacheList.Add(abbreviatedPsBoxShapeCache);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwVLibPsBoxBeamPayloadCache(s) during library export!", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Collects steel shapes by StlShapeIdList into LibStlShapePayloadCacheList.
        /// </summary>
        private bool ExportLibStlShape(LibraryExportSettings libraryExportSettings, LibraryImportExportDocument document)
        {
            document.LibStlShapePayloadCacheList.Clear();

            try
            {
                IReadOnlyList<AbwLibStlShapePayloadCache> stlShapeCacheList = m_LibraryImportExportManager.RetrieveAllLibStlShapePayloadCachesIn(libraryExportSettings.StlShapeIdList);

                if (stlShapeCacheList == null)
                {
                    return false;
                }

                foreach (AbwLibStlShapePayloadCache abbreviatedStlShapeCache in stlShapeCacheList)
                {
                    document.LibStlShapePayloadCacheList.Add(abbreviatedStlShapeCache);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwLibStlShapePayloadCache(s) during library export!", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Collects timber beam shapes by TimberbeamShapeIdList into
        /// LibTimberBeamShapePayloadCacheList, the last category taken straight from the settings
        /// before vehicles.
        /// </summary>
        private bool ExportLibTimberBeamShape(LibraryExportSettings libraryExportSettings, LibraryImportExportDocument document)
        {
            document.LibTimberBeamShapePayloadCacheList.Clear();

            try
            {
                IReadOnlyList<AbwLibTimberBeamShapePayloadCache> timberBeamShapeCacheList = m_LibraryImportExportManager.RetrieveAllLibTimberBeamShapePayloadCachesIn(libraryExportSettings.TimberbeamShapeIdList);

                if (timberBeamShapeCacheList == null)
                {
                    return false;
                }

                foreach (AbwLibTimberBeamShapePayloadCache abbreviatedTimberBeamShapeCache in timberBeamShapeCacheList)
                {
                    document.LibTimberBeamShapePayloadCacheList.Add(abbreviatedTimberBeamShapeCache);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwVLibTmbrRectBeamShapePayloadCache(s) during library export!", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Besides copying, it changes the current payload of each retrieved vehicle before adding
        /// the cache, so the exported vehicles carry the INSERTED library type and no owner or
        /// private marking.
        /// </summary>
        private bool ExportLibVehicle(LibraryExportSettings libraryExportSettings, LibraryImportExportDocument document)
        {
            document.LibVehiclePayloadCacheList.Clear();

            try
            {
                IReadOnlyList<AbwLibVehiclePayloadCache> vehicleCacheList = m_LibraryImportExportManager.RetrieveAllLibVehiclePayloadCachesIn(libraryExportSettings.VehicleIdList);

                if (vehicleCacheList == null)
                {
                    return false;
                }

                foreach (AbwLibVehiclePayloadCache aBridgeLibraryVehiclePayloadCache in vehicleCacheList)
                {
                    // Each vehicle's current payload record is stamped before its cache is added
                    // to the document.
                    var currentVehiclePayload = aBridgeLibraryVehiclePayloadCache.LibVehiclePayloadRecord.Current;
                    // Sets the type to INSERTED whatever library type the vehicle had when it was
                    // read.
                    currentVehiclePayload.LibraryType = (int)eLibraryType.INSERTED;
                    // Clearing PrivateInd and OwnerId removes the private marking and owner from
                    // the exported vehicle.
                    currentVehiclePayload.PrivateInd = null;
                    currentVehiclePayload.OwnerId = null;
                    document.LibVehiclePayloadCacheList.Add(aBridgeLibraryVehiclePayloadCache);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwLibVehiclePayloadCache(s) during library export!", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gathers every vehicle referenced by the design-setting caches already in the document
        /// and stores them in LibVehiclePayloadCacheDependencyList, kept apart from the explicitly
        /// selected vehicles.
        /// </summary>
        private bool ExportLibVehicleDependency(LibraryImportExportDocument document)
        {
            // Cleared first so that the list reflects only the design settings gathered in this
            // export.
            document.LibVehiclePayloadCacheDependencyList.Clear();

            // The list keeps ids in first-seen order for the retrieval call, and the set only
            // answers whether an id was already taken, so each vehicle is requested once. For
            // example, settings referencing 7, null, 3 and 7 give the list [7, 3].
            var subLrfdVehicleIdList = new List<int>();
            var allSubLrfdVehicles = new System.Collections.Generic.HashSet<int>();

            //Loop over all ds setting caches and get the vehicle library ids
            foreach (AbwLibSubLrfdDsgnSettingPayloadCache libSubLrfdDsgnSettingCache in document.LibSubLrfdDsgnSettingPayloadCacheList ) 
            {
                // A vehicle used by several design settings, or several times in one, is still
                // requested once because of the set check below.
                foreach (AbwLibSubLrfdDsVehiclePayloadRecord libSubLrfdDsVehicleRecord in libSubLrfdDsgnSettingCache.LibSubLrfdDsVehiclePayloadRecordList)
                {
                    var libVehicleLibId = libSubLrfdDsVehicleRecord.Current.VehicleId;
                    // Records without a VehicleId are skipped, and an id already gathered from any
                    // earlier record is not added again.
                    if (libVehicleLibId != null && !allSubLrfdVehicles.Contains(libVehicleLibId.Value))
                    {
                        subLrfdVehicleIdList.Add(libVehicleLibId.Value);
                        allSubLrfdVehicles.Add(libVehicleLibId.Value);
                    }
                }
            }

            // Only the retrieval and copy are inside this try, so an exception while reading the
            // design-setting records above is not caught here and falls to Export's catch instead.
            try
            {
                // If no design setting references a vehicle, an empty id list is passed to the
                // manager; only a null result counts as failure.
                IReadOnlyList<AbwLibVehiclePayloadCache> vehicleCacheList = m_LibraryImportExportManager.RetrieveAllLibVehiclePayloadCachesIn(subLrfdVehicleIdList);

                if (vehicleCacheList == null)
                {
                    return false;
                }

                // These caches are added as retrieved, without the stamping that ExportLibVehicle
                // applies. A vehicle that is also selected directly is retrieved into both vehicle
                // lists, since nothing here removes the overlap.
                foreach (AbwLibVehiclePayloadCache aBridgeLibraryVehiclePayloadCache in vehicleCacheList)
                {                    
                    document.LibVehiclePayloadCacheDependencyList.Add(aBridgeLibraryVehiclePayloadCache);
                }
            }
            catch (Exception ex)
            {
                // The message matches ExportLibVehicle's, so the log text alone does not tell the
                // explicit vehicle pass from the dependency pass.
                SysError.Add("Error retrieving AbwLibVehiclePayloadCache(s) during library export!", ex);
                return false;
            }

            return true;
        }
        #endregion
    }
}
