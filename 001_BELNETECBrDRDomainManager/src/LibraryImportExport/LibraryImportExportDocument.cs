/*
 * Reads and writes a library exchange XML file that is held in memory as twenty-four lists of
 * payload cache objects. Vehicles appear twice: once as dependency objects and once as library
 * objects. Load parses the file, and ImportXml walks the LibraryDependencyObjects section and then
 * the LibraryObjects section, giving each child element to a new cache's ImportXml and appending
 * the cache to the matching list. Save writes a BridgeDesignRatingLibraryExport root with version
 * numbers and a timestamp, has ExportXml emit the lists in the same section order, appends a
 * checksum, then writes through a scratch file. Properties expose the live lists, so callers fill
 * them before Save or read them after Load.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using BELNETEC.BrDR.Domain.ImportExport.Helpers;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using System.IO;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.Manager.LibraryImportExport
{
    /// <summary>
    /// An instance starts with every list empty, and the lists only grow. Import methods append,
    /// and nothing here removes entries, so loading two files into one instance merges their
    /// contents.
    /// </summary>
    public class LibraryImportExportDocument
    {
        /// <summary>
        /// Holds the vehicles under the LibVehicle element inside LibraryDependencyObjects. It is
        /// kept apart from m_LibVehiclePayloadCacheList, which has the same element type but comes
        /// from LibVehicle inside LibraryObjects.
        /// </summary>
        private List<AbwLibVehiclePayloadCache> m_LibVehiclePayloadCacheDependencyList;
        /// <summary>
        /// Backs the LibAppConcRailing section, and each entry is written as a
        /// LibConcRailingPayloadCache element.
        /// </summary>
        private List<AbwLibConcRailingPayloadCache> m_LibConcRailingRepositoryCacheList;
        private List<AbwLibStlRailingPayloadCache> m_LibStlRailingPayloadCacheList;
        private List<AbwLibBoltPayloadCache> m_LibBoltPayloadCacheList;
        private List<AbwLibNailPayloadCache> m_LibNailPayloadCacheList;
        private List<AbwLibCorrMetalPanelPayloadCache> m_LibCorrMetalPanelPayloadCacheList;
        private List<AbwLibLfdFactorPayloadCache> m_LibLfdFactorPayloadCacheList;
        private List<AbwLibLrfdFactorPayloadCache> m_LibLrfdFactorPayloadCacheList;
        private List<AbwLibLrfrFactorPayloadCache> m_LibLrfrFactorPayloadCacheList;
        private List<AbwLibLrfdRangeOfAppPayloadCache> m_LibLrfdRangeOfAppPayloadCacheList;
        /// <summary>
        /// Backs the LibSubLrfdDsgnSettings section, and each entry is written as a
        /// LibSubLrfdDsgnSettingPayloadCache element.
        /// </summary>
        private List<AbwLibSubLrfdDsgnSettingPayloadCache> m_LibSubLrfdDsgnSettingPayloadCacheList;
        private List<AbwLibMatlConcPayloadCache> m_LibMatlConcPayloadCacheList;
        private List<AbwLibMatlPsBarPayloadCache> m_LibMatlPsBarPayloadCacheList;
        private List<AbwLibMatlPsStrandPayloadCache> m_LibMatlPsStrandPayloadCacheList;
        private List<AbwLibMatlStlReinfPayloadCache> m_LibMatlStlReinfPayloadCacheList;
        private List<AbwLibMatlSoilPayloadCache> m_LibMatlSoilPayloadCacheList;
        private List<AbwLibMatlStlStructuralPayloadCache> m_LibMatlStlStructuralPayloadCacheList;
        /// <summary>
        /// Backs the LibMatlTimberSawn section. The section name and the list name differ, so keep
        /// the importer, the exporter and this field in step when renaming any of them.
        /// </summary>
        private List<AbwLibMatlTimberPayloadCache> m_LibMatlTimberPayloadCacheList;
        private List<AbwLibMatlWearingSurfacePayloadCache> m_LibMatlWearingSurfacePayloadCacheList;
        private List<AbwLibMatlWeldPayloadCache> m_LibMatlWeldPayloadCacheList;
        private List<AbwLibPsShapePayloadCache> m_LibPsShapePayloadCacheList;
        private List<AbwLibStlShapePayloadCache> m_LibStlShapePayloadCacheList;
        private List<AbwLibTimberBeamShapePayloadCache> m_LibTimberBeamShapePayloadCacheList;
        /// <summary>
        /// Holds the vehicles under LibraryObjects. The separate copy under
        /// LibraryDependencyObjects lives in m_LibVehiclePayloadCacheDependencyList.
        /// </summary>
        private List<AbwLibVehiclePayloadCache> m_LibVehiclePayloadCacheList;


        /// <summary>
        /// Creates every list up front, so the properties, importers and exporters never see null.
        /// A new instance saved at once writes every section with no children.
        /// </summary>
        public LibraryImportExportDocument()
        {
            m_LibVehiclePayloadCacheDependencyList = new List<AbwLibVehiclePayloadCache>();
            m_LibConcRailingRepositoryCacheList = new List<AbwLibConcRailingPayloadCache>();
            m_LibStlRailingPayloadCacheList = new List<AbwLibStlRailingPayloadCache>();
            m_LibBoltPayloadCacheList = new List<AbwLibBoltPayloadCache>();
            m_LibNailPayloadCacheList = new List<AbwLibNailPayloadCache>();
            m_LibCorrMetalPanelPayloadCacheList = new List<AbwLibCorrMetalPanelPayloadCache>();
            m_LibLfdFactorPayloadCacheList = new List<AbwLibLfdFactorPayloadCache>();
            m_LibLrfdFactorPayloadCacheList = new List<AbwLibLrfdFactorPayloadCache>();
            m_LibLrfrFactorPayloadCacheList = new List<AbwLibLrfrFactorPayloadCache>();
            m_LibLrfdRangeOfAppPayloadCacheList = new List<AbwLibLrfdRangeOfAppPayloadCache>();
            m_LibSubLrfdDsgnSettingPayloadCacheList = new List<AbwLibSubLrfdDsgnSettingPayloadCache>();
            m_LibMatlConcPayloadCacheList = new List<AbwLibMatlConcPayloadCache>();
            m_LibMatlPsBarPayloadCacheList = new List<AbwLibMatlPsBarPayloadCache>();
            m_LibMatlPsStrandPayloadCacheList = new List<AbwLibMatlPsStrandPayloadCache>();
            m_LibMatlStlReinfPayloadCacheList = new List<AbwLibMatlStlReinfPayloadCache>();
            m_LibMatlSoilPayloadCacheList = new List<AbwLibMatlSoilPayloadCache>();
            m_LibMatlStlStructuralPayloadCacheList = new List<AbwLibMatlStlStructuralPayloadCache>();
            m_LibMatlTimberPayloadCacheList = new List<AbwLibMatlTimberPayloadCache>();
            m_LibMatlWearingSurfacePayloadCacheList = new List<AbwLibMatlWearingSurfacePayloadCache>();
            m_LibMatlWeldPayloadCacheList = new List<AbwLibMatlWeldPayloadCache>();
            m_LibPsShapePayloadCacheList = new List<AbwLibPsShapePayloadCache>();
            m_LibStlShapePayloadCacheList = new List<AbwLibStlShapePayloadCache>();
            m_LibTimberBeamShapePayloadCacheList = new List<AbwLibTimberBeamShapePayloadCache>();
            m_LibVehiclePayloadCacheList = new List<AbwLibVehiclePayloadCache>();
        }


        /// <summary>
        /// Each getter hands out the private List itself, typed as IList. Adds, removals or clears
        /// made by a caller change what the next Save writes, because no copy is made.
        /// </summary>
        public IList<AbwLibVehiclePayloadCache> LibVehiclePayloadCacheDependencyList
        {
            get { return m_LibVehiclePayloadCacheDependencyList; }
        }
        /// <summary>
        /// This list is filled from the LibAppConcRailing section on import and written back to it
        /// on export.
        /// </summary>
        public IList<AbwLibConcRailingPayloadCache> LibConcRailingRepositoryCacheList
        {
            get { return m_LibConcRailingRepositoryCacheList; }
        }
        public IList<AbwLibStlRailingPayloadCache> LibStlRailingPayloadCacheList
        {
            get { return m_LibStlRailingPayloadCacheList; }
        }
        public IList<AbwLibBoltPayloadCache> LibBoltPayloadCacheList
        {
            get { return m_LibBoltPayloadCacheList; }
        }
        public IList<AbwLibNailPayloadCache> LibNailPayloadCacheList
        {
            get { return m_LibNailPayloadCacheList; }
        }
        public IList<AbwLibCorrMetalPanelPayloadCache> LibCorrMetalPanelPayloadCacheList
        {
            get { return m_LibCorrMetalPanelPayloadCacheList; }
        }
        public IList<AbwLibLfdFactorPayloadCache> LibLfdFactorPayloadCacheList
        {
            get { return m_LibLfdFactorPayloadCacheList; }
        }
        public IList<AbwLibLrfdFactorPayloadCache> LibLrfdFactorPayloadCacheList
        {
            get { return m_LibLrfdFactorPayloadCacheList; }
        }
        public IList<AbwLibLrfrFactorPayloadCache> LibLrfrFactorPayloadCacheList
        {
            get { return m_LibLrfrFactorPayloadCacheList; }
        }
        public IList<AbwLibLrfdRangeOfAppPayloadCache> LibLrfdRangeOfAppPayloadCacheList
        {
            get { return m_LibLrfdRangeOfAppPayloadCacheList; }
        }
        public IList<AbwLibSubLrfdDsgnSettingPayloadCache> LibSubLrfdDsgnSettingPayloadCacheList
        {
            get { return m_LibSubLrfdDsgnSettingPayloadCacheList; }
        }
        public IList<AbwLibMatlConcPayloadCache> LibMatlConcPayloadCacheList
        {
            get { return m_LibMatlConcPayloadCacheList; }
        }
        public IList<AbwLibMatlPsBarPayloadCache> LibMatlPsBarPayloadCacheList
        {
            get { return m_LibMatlPsBarPayloadCacheList; }
        }
        public IList<AbwLibMatlPsStrandPayloadCache> LibMatlPsStrandPayloadCacheList
        {
            get { return m_LibMatlPsStrandPayloadCacheList; }
        }
        public IList<AbwLibMatlStlReinfPayloadCache> LibMatlStlReinfPayloadCacheList
        {
            get { return m_LibMatlStlReinfPayloadCacheList; }
        }
        public IList<AbwLibMatlSoilPayloadCache> LibMatlSoilPayloadCacheList
        {
            get { return m_LibMatlSoilPayloadCacheList; }
        }
        public IList<AbwLibMatlStlStructuralPayloadCache> LibMatlStlStructuralPayloadCacheList
        {
            get { return m_LibMatlStlStructuralPayloadCacheList; }
        }
        /// <summary>
        /// Holds timber material entries, read from and written to the LibMatlTimberSawn section.
        /// </summary>
        public IList<AbwLibMatlTimberPayloadCache> LibMatlTimberPayloadCacheList
        {
            get { return m_LibMatlTimberPayloadCacheList; }
        }
        public IList<AbwLibMatlWearingSurfacePayloadCache> LibMatlWearingSurfacePayloadCacheList
        {
            get { return m_LibMatlWearingSurfacePayloadCacheList; }
        }
        public IList<AbwLibMatlWeldPayloadCache> LibMatlWeldPayloadCacheList
        {
            get { return m_LibMatlWeldPayloadCacheList; }
        }
        public IList<AbwLibPsShapePayloadCache> LibPsShapePayloadCacheList
        {
            get { return m_LibPsShapePayloadCacheList; }
        }
        public IList<AbwLibStlShapePayloadCache> LibStlShapePayloadCacheList
        {
            get { return m_LibStlShapePayloadCacheList; }
        }
        public IList<AbwLibTimberBeamShapePayloadCache> LibTimberBeamShapePayloadCacheList
        {
            get { return m_LibTimberBeamShapePayloadCacheList; }
        }
        /// <summary>
        /// Holds library vehicles only. Dependency vehicles are reached through
        /// LibVehiclePayloadCacheDependencyList.
        /// </summary>
        public IList<AbwLibVehiclePayloadCache> LibVehiclePayloadCacheList
        {
            get { return m_LibVehiclePayloadCacheList; }
        }

        /// <summary>
        /// Returns true only when the file exists, parses as XML and contains both top-level
        /// sections with every subsection. A missing file gives false without logging, while parse
        /// or import exceptions are logged through SysError. Entries read before a failure stay in
        /// the lists.
        /// </summary>
        public bool Load(string sFilePath)
        {
            try
            {
                // File.Exists also returns false for a null or empty path, so those cases end here
                // instead of throwing.
                if (!File.Exists(sFilePath))
                    return false;

                // The read-only stream stays open while the file is parsed and imported, and the
                // using block releases it even on an early return.
                using (FileStream fs = new FileStream(sFilePath, FileMode.Open, FileAccess.Read))
                {
                    // XElement.Load returns the root element, so ImportXml receives
                    // BridgeDesignRatingLibraryExport itself and looks up its sections as direct
                    // children. The version, timestamp and checksum elements that Save writes are
                    // not read on this path.
                    XElement doc = XElement.Load(sFilePath);
                    if (!ImportXml(doc))
                    {
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is logged together with a fixed message and turned into a false
                // result, so callers only see the boolean.
                BrDR.Sys.Error.SysError.Add("Error opening library import file!", e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the whole document in memory before touching disk, so the target file changes
        /// only after serialization succeeds. Returns false for a blank path or when any step
        /// throws.
        /// </summary>
        public bool Save(string sFilePath)
        {
            try
            {
                // Rejects null, empty and whitespace-only paths without logging. Other unusable
                // paths reach the catch block through the file calls below.
                if (string.IsNullOrWhiteSpace(sFilePath))
                    return false;

                // The scratch name is the target plus a tilde, for example library.xml becomes
                // library.xml~, so it sits in the same folder as the final file.
                string scratchPath = sFilePath + "~";
                XElement doc = new XElement("BridgeDesignRatingLibraryExport");

                // The four version elements come from the SystemDefines required database version
                // constants, written as decimal strings, and they precede the data sections.
                var majVerNum = new XElement("MajorVersionNumber");
                majVerNum.Value = SystemDefines.ABW_DB_REQD_MAJOR_VERSION.ToString();
                doc.Add(majVerNum);

                var minVerNum = new XElement("MinorVersionNumber");
                minVerNum.Value = SystemDefines.ABW_DB_REQD_MINOR_VERSION.ToString();
                doc.Add(minVerNum);

                var patchNum = new XElement("PatchNumber");
                patchNum.Value = SystemDefines.ABW_DB_REQD_PATCH_VERSION.ToString();
                doc.Add(patchNum);

                var buildNum = new XElement("BuildNumber");
                buildNum.Value = SystemDefines.ABW_DB_REQD_BUILD_VERSION.ToString();
                doc.Add(buildNum);

                // The timestamp is local time formatted with the current culture and wrapped in
                // CDATA, so its text depends on the machine that exports.
                var timestamp = new XElement("ExportTimestamp");
                timestamp.Add(new XCData(System.DateTime.Now.ToString()));
                doc.Add(timestamp);

                // Appends LibraryDependencyObjects and then LibraryObjects after the header
                // elements.
                ExportXml(doc);
                // The checksum is computed before its own element is added. It covers the header
                // elements and both data sections but not LibraryExportChecksum, and anything
                // appended to doc afterwards falls outside it.
                var checksum = ChecksumHelper.CalculateLibraryChecksum(doc);
                var checksumNode = new XElement("LibraryExportChecksum");
                checksumNode.Value = checksum.ToString();
                doc.Add(checksumNode);

                // Writing the scratch file first means a failure during serialization leaves any
                // existing file at sFilePath unchanged.
                doc.Save(scratchPath);
                // File.Move throws when the destination already exists, so the old file is deleted
                // before the rename.
                if (System.IO.File.Exists(sFilePath))
                    System.IO.File.Delete(sFilePath);

                // After a successful doc.Save the scratch file is present, and the move renames it
                // to the requested path.
                if (System.IO.File.Exists(scratchPath))
                    System.IO.File.Move(scratchPath, sFilePath);
            }
            catch (Exception e)
            {
                // Any IO or serialization exception is logged and reported as false. A scratch
                // file written before the exception can remain on disk.
                BrDR.Sys.Error.SysError.Add("Error saving library export file!", e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Dependency objects are imported before library objects. If LibraryDependencyObjects is
        /// absent, the method stops at once and LibraryObjects is never read.
        /// </summary>
        private bool ImportXml(XElement doc)
        {
            if (doc == null)
                return false;

            // XElement.Element returns null for an absent child, and each importer treats null as
            // failure, so a missing section turns into false.
            if (!ImportLibraryDependencyObjectsXml(doc.Element("LibraryDependencyObjects")))
                return false;

            if (!ImportLibraryObjectsXml(doc.Element("LibraryObjects")))
                return false;

            return true;
        }

        /// <summary>
        /// Reads only the LibVehicle child, and any other children of LibraryDependencyObjects are
        /// ignored.
        /// </summary>
        private bool ImportLibraryDependencyObjectsXml(XElement doc)
        {
            if (doc == null)
                return false;

            XElement xLibVehicle = doc.Element("LibVehicle");
            if (!ImportLibVehicleDependencyXml(xLibVehicle))
                return false;

            return true;
        }
        /// <summary>
        /// Every child element becomes one dependency vehicle, whatever its name. An empty
        /// LibVehicle element succeeds and adds nothing, and children are appended in document
        /// order after any existing entries.
        /// </summary>
        private bool ImportLibVehicleDependencyXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (XElement xPayloadCache in doc.Elements())
            {
                var payloadCache = new AbwLibVehiclePayloadCache();
                // Once the section exists, this loop has no failure path of its own. An exception
                // raised by the cache's ImportXml propagates to the catch block in Load.
                payloadCache.ImportXml(xPayloadCache);
                m_LibVehiclePayloadCacheDependencyList.Add(payloadCache);
            }

            return true;
        }

        /// <summary>
        /// Checks twenty-three subsections in a fixed order and stops at the first one that is
        /// missing, while lists filled so far keep their new entries. For example, a file without
        /// LibMatlSoil fills the railing, connection, panel, factor, range, design setting,
        /// concrete, bar, strand and reinforcement lists, then returns false.
        /// </summary>
        private bool ImportLibraryObjectsXml(XElement doc)
        {
            if (doc == null)
                return false;

            XElement xLibAppConcRailing = doc.Element("LibAppConcRailing");
            if (!ImportLibAppConcRailingXml(xLibAppConcRailing))
                return false;

            XElement xLibAppStlRailing = doc.Element("LibAppStlRailing");
            if (!ImportLibAppStlRailingXml(xLibAppStlRailing))
                return false;

            XElement xLibConnBolt = doc.Element("LibConnBolt");
            if (!ImportLibConnBoltXml(xLibConnBolt))
                return false;

            XElement xLibConnNail = doc.Element("LibConnNail");
            if (!ImportLibConnNailXml(xLibConnNail))
                return false;

            XElement xLibCorrMetalPanel = doc.Element("LibCorrMetalPanel");
            if (!ImportLibCorrMetalPanelXml(xLibCorrMetalPanel))
                return false;

            XElement xLibLfdFactor = doc.Element("LibLfdFactor");
            if (!ImportLibLfdFactorXml(xLibLfdFactor))
                return false;

            XElement xLibLrfdFactor = doc.Element("LibLrfdFactor");
            if (!ImportLibLrfdFactorXml(xLibLrfdFactor))
                return false;

            XElement xLibLrfrFactor = doc.Element("LibLrfrFactor");
            if (!ImportLibLrfrFactorXml(xLibLrfrFactor))
                return false;

            XElement xLibLrfdRangeOfApp = doc.Element("LibLrfdRangeOfApp");
            if (!ImportLibLrfdRangeOfAppXml(xLibLrfdRangeOfApp))
                return false;

            XElement xLibSubLrfdDsgnSettings = doc.Element("LibSubLrfdDsgnSettings");
            if (!ImportLibSubLrfdDsgnSettingsXml(xLibSubLrfdDsgnSettings))
                return false;

            XElement xLibMatlConc = doc.Element("LibMatlConc");
            if (!ImportLibMatlConcXml(xLibMatlConc))
                return false;

            XElement xLibMatlPsBar = doc.Element("LibMatlPsBar");
            if (!ImportLibMatlPsBarXml(xLibMatlPsBar))
                return false;

            XElement xLibMatlPsStrand = doc.Element("LibMatlPsStrand");
            if (!ImportLibMatlPsStrandXml(xLibMatlPsStrand))
                return false;

            XElement xLibMatlStlReinf = doc.Element("LibMatlStlReinf");
            if (!ImportLibMatlStlReinfXml(xLibMatlStlReinf))
                return false;

            XElement xLibMatlSoil = doc.Element("LibMatlSoil");
            if (!ImportLibMatlSoilXml(xLibMatlSoil))
                return false;

            XElement xLibMatlStlStructural = doc.Element("LibMatlStlStructural");
            if (!ImportLibMatlStlStructuralXml(xLibMatlStlStructural))
                return false;

            XElement xLibMatlTimberSawn = doc.Element("LibMatlTimberSawn");
            if (!ImportLibMatlTimberSawnXml(xLibMatlTimberSawn))
                return false;

            XElement xLibMatlWearingSurface = doc.Element("LibMatlWearingSurface");
            if (!ImportLibMatlWearingSurfaceXml(xLibMatlWearingSurface))
                return false;

            XElement xLibMatlWeld = doc.Element("LibMatlWeld");
            if (!ImportLibMatlWeldXml(xLibMatlWeld))
                return false;

            XElement xLibPsShape = doc.Element("LibPsShape");
            if (!ImportLibPsShapeXml(xLibPsShape))
                return false;

            XElement xLibStlShape = doc.Element("LibStlShape");
            if (!ImportLibStlShapeXml(xLibStlShape))
                return false;

            XElement xLibTimberBeamShape = doc.Element("LibTimberBeamShape");
            if (!ImportLibTimberBeamShapeXml(xLibTimberBeamShape))
                return false;

            // LibVehicle also appears under LibraryDependencyObjects. doc.Element searches only
            // direct children, so each lookup finds the element in its own section.
            XElement xLibVehicle = doc.Element("LibVehicle");
            if (!ImportLibVehicleXml(xLibVehicle))
                return false;

            return true;
        }
        /// <summary>
        /// Each child of LibAppConcRailing becomes one concrete railing cache. Save writes these
        /// children as LibConcRailingPayloadCache elements, but their names are not checked here.
        /// </summary>
        private bool ImportLibAppConcRailingXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (XElement xPayloadCache in doc.Elements())
            {
                var payloadCache = new AbwLibConcRailingPayloadCache();
                payloadCache.ImportXml(xPayloadCache);
                m_LibConcRailingRepositoryCacheList.Add(payloadCache);
            }

            return true;
        }
        /// <summary>
        /// Each child of LibAppStlRailing becomes one steel railing cache, matching the
        /// LibStlRailingPayloadCache elements that Save writes.
        /// </summary>
        private bool ImportLibAppStlRailingXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (XElement xPayloadCache in doc.Elements())
            {
                var payloadCache = new AbwLibStlRailingPayloadCache();
                payloadCache.ImportXml(xPayloadCache);
                m_LibStlRailingPayloadCacheList.Add(payloadCache);
            }

            return true;
        }
        /// <summary>
        /// Children of LibConnBolt become bolt caches. The section name and the cache type differ,
        /// so keep both in step when renaming.
        /// </summary>
        private bool ImportLibConnBoltXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (XElement xPayloadCache in doc.Elements())
            {
                var payloadCache = new AbwLibBoltPayloadCache();
                payloadCache.ImportXml(xPayloadCache);
                m_LibBoltPayloadCacheList.Add(payloadCache);
            }

            return true;
        }
        /// <summary>
        /// Children of LibConnNail become nail caches in m_LibNailPayloadCacheList, appended in
        /// document order.
        /// </summary>
        private bool ImportLibConnNailXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (XElement xPayloadCache in doc.Elements())
            {
                var payloadCache = new AbwLibNailPayloadCache();
                payloadCache.ImportXml(xPayloadCache);
                m_LibNailPayloadCacheList.Add(payloadCache);
            }

            return true;
        }
        /// <summary>
        /// Each child of LibCorrMetalPanel becomes one corrugated metal panel cache. An empty
        /// section is accepted and adds nothing.
        /// </summary>
        private bool ImportLibCorrMetalPanelXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (XElement xPayloadCache in doc.Elements())
            {
                var payloadCache = new AbwLibCorrMetalPanelPayloadCache();
                payloadCache.ImportXml(xPayloadCache);
                m_LibCorrMetalPanelPayloadCacheList.Add(payloadCache);
            }

            return true;
        }
        /// <summary>
        /// Fills m_LibLfdFactorPayloadCacheList from LibLfdFactor, one cache per child element
        /// regardless of the child's name.
        /// </summary>
        private bool ImportLibLfdFactorXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (XElement xPayloadCache in doc.Elements())
            {
                var payloadCache = new AbwLibLfdFactorPayloadCache();
                payloadCache.ImportXml(xPayloadCache);
                m_LibLfdFactorPayloadCacheList.Add(payloadCache);
            }

            return true;
        }
        /// <summary>
        /// Fills m_LibLrfdFactorPayloadCacheList from LibLrfdFactor. This is a separate section
        /// from LibLfdFactor and LibLrfrFactor, even though the names differ by a single letter.
        /// </summary>
        private bool ImportLibLrfdFactorXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (XElement xPayloadCache in doc.Elements())
            {
                var payloadCache = new AbwLibLrfdFactorPayloadCache();
                payloadCache.ImportXml(xPayloadCache);
                m_LibLrfdFactorPayloadCacheList.Add(payloadCache);
            }

            return true;
        }
        /// <summary>
        /// Fills m_LibLrfrFactorPayloadCacheList from LibLrfrFactor, the last of the three factor
        /// sections in the import order.
        /// </summary>
        private bool ImportLibLrfrFactorXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (XElement xPayloadCache in doc.Elements())
            {
                var payloadCache = new AbwLibLrfrFactorPayloadCache();
                payloadCache.ImportXml(xPayloadCache);
                m_LibLrfrFactorPayloadCacheList.Add(payloadCache);
            }

            return true;
        }
        /// <summary>
        /// Each child of LibLrfdRangeOfApp becomes one range-of-application cache. Save writes
        /// these children as LibLrfdRangeOfAppPayloadCache elements.
        /// </summary>
        private bool ImportLibLrfdRangeOfAppXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (XElement xPayloadCache in doc.Elements())
            {
                var payloadCache = new AbwLibLrfdRangeOfAppPayloadCache();
                payloadCache.ImportXml(xPayloadCache);
                m_LibLrfdRangeOfAppPayloadCacheList.Add(payloadCache);
            }

            return true;
        }
        /// <summary>
        /// Reads the plural-named LibSubLrfdDsgnSettings section into the singular-named setting
        /// list, one cache per child.
        /// </summary>
        private bool ImportLibSubLrfdDsgnSettingsXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (XElement xPayloadCache in doc.Elements())
            {
                var payloadCache = new AbwLibSubLrfdDsgnSettingPayloadCache();
                payloadCache.ImportXml(xPayloadCache);
                m_LibSubLrfdDsgnSettingPayloadCacheList.Add(payloadCache);
            }

            return true;
        }
        /// <summary>
        /// Each child of LibMatlConc becomes one concrete material cache. This section starts the
        /// run of material sections.
        /// </summary>
        private bool ImportLibMatlConcXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (XElement xPayloadCache in doc.Elements())
            {
                var payloadCache = new AbwLibMatlConcPayloadCache();
                payloadCache.ImportXml(xPayloadCache);
                m_LibMatlConcPayloadCacheList.Add(payloadCache);
            }

            return true;
        }
        /// <summary>
        /// Children of LibMatlPsBar become bar material caches, appended after any entries already
        /// present from an earlier Load.
        /// </summary>
        private bool ImportLibMatlPsBarXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (XElement xPayloadCache in doc.Elements())
            {
                var payloadCache = new AbwLibMatlPsBarPayloadCache();
                payloadCache.ImportXml(xPayloadCache);
                m_LibMatlPsBarPayloadCacheList.Add(payloadCache);
            }

            return true;
        }
        /// <summary>
        /// Children of LibMatlPsStrand become strand material caches. The strand and bar sections
        /// are separate, even though their names differ only in the last word.
        /// </summary>
        private bool ImportLibMatlPsStrandXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (XElement xPayloadCache in doc.Elements())
            {
                var payloadCache = new AbwLibMatlPsStrandPayloadCache();
                payloadCache.ImportXml(xPayloadCache);
                m_LibMatlPsStrandPayloadCacheList.Add(payloadCache);
            }

            return true;
        }
        /// <summary>
        /// Each child of LibMatlStlReinf becomes one reinforcing steel material cache.
        /// </summary>
        private bool ImportLibMatlStlReinfXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (XElement xPayloadCache in doc.Elements())
            {
                var payloadCache = new AbwLibMatlStlReinfPayloadCache();
                payloadCache.ImportXml(xPayloadCache);
                m_LibMatlStlReinfPayloadCacheList.Add(payloadCache);
            }

            return true;
        }
        /// <summary>
        /// Children of LibMatlSoil become soil material caches. A file without this section stops
        /// the import here, after the reinforcement list is already filled.
        /// </summary>
        private bool ImportLibMatlSoilXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (XElement xPayloadCache in doc.Elements())
            {
                var payloadCache = new AbwLibMatlSoilPayloadCache();
                payloadCache.ImportXml(xPayloadCache);
                m_LibMatlSoilPayloadCacheList.Add(payloadCache);
            }

            return true;
        }
        /// <summary>
        /// Each child of LibMatlStlStructural becomes one structural steel material cache.
        /// </summary>
        private bool ImportLibMatlStlStructuralXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (XElement xPayloadCache in doc.Elements())
            {
                var payloadCache = new AbwLibMatlStlStructuralPayloadCache();
                payloadCache.ImportXml(xPayloadCache);
                m_LibMatlStlStructuralPayloadCacheList.Add(payloadCache);
            }

            return true;
        }
        /// <summary>
        /// Reads the LibMatlTimberSawn section into m_LibMatlTimberPayloadCacheList. Save writes
        /// the children as LibMatlTimberPayloadCache elements.
        /// </summary>
        private bool ImportLibMatlTimberSawnXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (XElement xPayloadCache in doc.Elements())
            {
                var payloadCache = new AbwLibMatlTimberPayloadCache();
                payloadCache.ImportXml(xPayloadCache);
                m_LibMatlTimberPayloadCacheList.Add(payloadCache);
            }

            return true;
        }
        /// <summary>
        /// Each child of LibMatlWearingSurface becomes one wearing surface material cache.
        /// </summary>
        private bool ImportLibMatlWearingSurfaceXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (XElement xPayloadCache in doc.Elements())
            {
                var payloadCache = new AbwLibMatlWearingSurfacePayloadCache();
                payloadCache.ImportXml(xPayloadCache);
                m_LibMatlWearingSurfacePayloadCacheList.Add(payloadCache);
            }

            return true;
        }
        /// <summary>
        /// Children of LibMatlWeld become weld material caches. This is the last material section
        /// before the shape sections.
        /// </summary>
        private bool ImportLibMatlWeldXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (XElement xPayloadCache in doc.Elements())
            {
                var payloadCache = new AbwLibMatlWeldPayloadCache();
                payloadCache.ImportXml(xPayloadCache);
                m_LibMatlWeldPayloadCacheList.Add(payloadCache);
            }

            return true;
        }
        /// <summary>
        /// Each child of LibPsShape becomes one shape cache in m_LibPsShapePayloadCacheList.
        /// </summary>
        private bool ImportLibPsShapeXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (XElement xPayloadCache in doc.Elements())
            {
                var payloadCache = new AbwLibPsShapePayloadCache();
                payloadCache.ImportXml(xPayloadCache);
                m_LibPsShapePayloadCacheList.Add(payloadCache);
            }

            return true;
        }
        /// <summary>
        /// Each child of LibStlShape becomes one steel shape cache in
        /// m_LibStlShapePayloadCacheList.
        /// </summary>
        private bool ImportLibStlShapeXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (XElement xPayloadCache in doc.Elements())
            {
                var payloadCache = new AbwLibStlShapePayloadCache();
                payloadCache.ImportXml(xPayloadCache);
                m_LibStlShapePayloadCacheList.Add(payloadCache);
            }

            return true;
        }
        /// <summary>
        /// Each child of LibTimberBeamShape becomes one timber beam shape cache.
        /// </summary>
        private bool ImportLibTimberBeamShapeXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (XElement xPayloadCache in doc.Elements())
            {
                var payloadCache = new AbwLibTimberBeamShapePayloadCache();
                payloadCache.ImportXml(xPayloadCache);
                m_LibTimberBeamShapePayloadCacheList.Add(payloadCache);
            }

            return true;
        }
        /// <summary>
        /// Fills the library vehicle list, not the dependency list, even though both use
        /// AbwLibVehiclePayloadCache and both read an element named LibVehicle.
        /// </summary>
        private bool ImportLibVehicleXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (XElement xPayloadCache in doc.Elements())
            {
                var payloadCache = new AbwLibVehiclePayloadCache();
                payloadCache.ImportXml(xPayloadCache);
                m_LibVehiclePayloadCacheList.Add(payloadCache);
            }

            return true;
        }


        /// <summary>
        /// Mirrors ImportXml. Each section is filled before it is attached to doc, and the
        /// dependency section comes first, in the same order ImportXml reads them.
        /// </summary>
        private bool ExportXml(XElement doc)
        {
            if (doc == null)
                return false;

            var xLibraryDependencyObjects = new XElement("LibraryDependencyObjects");
            // A section is attached only after its exporter returns true, so a false result leaves
            // doc without that section and without every later one.
            if (!ExportLibraryDependencyObjectsXml(xLibraryDependencyObjects))
                return false;

            doc.Add(xLibraryDependencyObjects);

            var xLibraryObjects = new XElement("LibraryObjects");
            if (!ExportLibraryObjectsXml(xLibraryObjects))
                return false;

            doc.Add(xLibraryObjects);

            return true;
        }

        /// <summary>
        /// Writes only the LibVehicle section, because that is the only child
        /// ImportLibraryDependencyObjectsXml reads back.
        /// </summary>
        private bool ExportLibraryDependencyObjectsXml(XElement doc)
        {
            if (doc == null)
                return false;

            XElement xLibVehicle = new XElement("LibVehicle");
            if (!ExportLibVehicleDependencyXml(xLibVehicle))
                return false;

            doc.Add(xLibVehicle);

            return true;
        }
        /// <summary>
        /// Writes one LibVehiclePayloadCache element per dependency vehicle, in list order. An
        /// empty list still yields an empty LibVehicle element, which Load accepts.
        /// </summary>
        private bool ExportLibVehicleDependencyXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (AbwLibVehiclePayloadCache payloadCache in m_LibVehiclePayloadCacheDependencyList)
            {
                var xPayloadCache = new XElement("LibVehiclePayloadCache");
                // The cache fills the element it is given. The name chosen here is what appears in
                // the file, while import ignores child names.
                payloadCache.ExportXml(xPayloadCache);
                doc.Add(xPayloadCache);
            }

            return true;
        }

        /// <summary>
        /// Creates all twenty-three subsections, in the order ImportLibraryObjectsXml checks them,
        /// even when their lists are empty. A file written here therefore contains every section
        /// that import requires.
        /// </summary>
        private bool ExportLibraryObjectsXml(XElement doc)
        {
            if (doc == null)
                return false;

            var xLibAppConcRailing = new XElement("LibAppConcRailing");
            if (!ExportLibAppConcRailingXml(xLibAppConcRailing))
                return false;

            doc.Add(xLibAppConcRailing);

            var xLibAppStlRailing = new XElement("LibAppStlRailing");
            if (!ExportLibAppStlRailingXml(xLibAppStlRailing))
                return false;

            doc.Add(xLibAppStlRailing);

            var xLibConnBolt = new XElement("LibConnBolt");
            if (!ExportLibConnBoltXml(xLibConnBolt))
                return false;

            doc.Add(xLibConnBolt);

            var xLibConnNail = new XElement("LibConnNail");
            if (!ExportLibConnNailXml(xLibConnNail))
                return false;

            doc.Add(xLibConnNail);

            var xLibCorrMetalPanel = new XElement("LibCorrMetalPanel");
            if (!ExportLibCorrMetalPanelXml(xLibCorrMetalPanel))
                return false;

            doc.Add(xLibCorrMetalPanel);

            var xLibLfdFactor = new XElement("LibLfdFactor");
            if (!ExportLibLfdFactorXml(xLibLfdFactor))
                return false;

            doc.Add(xLibLfdFactor);

            var xLibLrfdFactor = new XElement("LibLrfdFactor");
            if (!ExportLibLrfdFactorXml(xLibLrfdFactor))
                return false;

            doc.Add(xLibLrfdFactor);

            var xLibLrfrFactor = new XElement("LibLrfrFactor");
            if (!ExportLibLrfrFactorXml(xLibLrfrFactor))
                return false;

            doc.Add(xLibLrfrFactor);

            var xLibLrfdRangeOfApp = new XElement("LibLrfdRangeOfApp");
            if (!ExportLibLrfdRangeOfAppXml(xLibLrfdRangeOfApp))
                return false;

            doc.Add(xLibLrfdRangeOfApp);

            var xLibSubLrfdDsgnSettings = new XElement("LibSubLrfdDsgnSettings");
            if (!ExportLibSubLrfdDsgnSettingsXml(xLibSubLrfdDsgnSettings))
                return false;

            doc.Add(xLibSubLrfdDsgnSettings);

            var xLibMatlConc = new XElement("LibMatlConc");
            if (!ExportLibMatlConcXml(xLibMatlConc))
                return false;

            doc.Add(xLibMatlConc);

            var xLibMatlPsBar = new XElement("LibMatlPsBar");
            if (!ExportLibMatlPsBarXml(xLibMatlPsBar))
                return false;

            doc.Add(xLibMatlPsBar);

            var xLibMatlPsStrand = new XElement("LibMatlPsStrand");
            if (!ExportLibMatlPsStrandXml(xLibMatlPsStrand))
                return false;

            doc.Add(xLibMatlPsStrand);

            var xLibMatlStlReinf = new XElement("LibMatlStlReinf");
            if (!ExportLibMatlStlReinfXml(xLibMatlStlReinf))
                return false;

            doc.Add(xLibMatlStlReinf);

            var xLibMatlSoil = new XElement("LibMatlSoil");
            if (!ExportLibMatlSoilXml(xLibMatlSoil))
                return false;

            doc.Add(xLibMatlSoil);

            var xLibMatlStlStructural = new XElement("LibMatlStlStructural");
            if (!ExportLibMatlStlStructuralXml(xLibMatlStlStructural))
                return false;

            doc.Add(xLibMatlStlStructural);

            var xLibMatlTimberSawn = new XElement("LibMatlTimberSawn");
            if (!ExportLibMatlTimberSawnXml(xLibMatlTimberSawn))
                return false;

            doc.Add(xLibMatlTimberSawn);

            var xLibMatlWearingSurface = new XElement("LibMatlWearingSurface");
            if (!ExportLibMatlWearingSurfaceXml(xLibMatlWearingSurface))
                return false;

            doc.Add(xLibMatlWearingSurface);

            var xLibMatlWeld = new XElement("LibMatlWeld");
            if (!ExportLibMatlWeldXml(xLibMatlWeld))
                return false;

            doc.Add(xLibMatlWeld);

            var xLibPsShape = new XElement("LibPsShape");
            if (!ExportLibPsShapeXml(xLibPsShape))
                return false;

            doc.Add(xLibPsShape);

            var xLibStlShape = new XElement("LibStlShape");
            if (!ExportLibStlShapeXml(xLibStlShape))
                return false;

            doc.Add(xLibStlShape);

            var xLibTimberBeamShape = new XElement("LibTimberBeamShape");
            if (!ExportLibTimberBeamShapeXml(xLibTimberBeamShape))
                return false;

            doc.Add(xLibTimberBeamShape);

            var xLibVehicle = new XElement("LibVehicle");
            if (!ExportLibVehicleXml(xLibVehicle))
                return false;

            doc.Add(xLibVehicle);

            return true;
        }
        /// <summary>
        /// Writes each concrete railing cache as a LibConcRailingPayloadCache element inside
        /// LibAppConcRailing.
        /// </summary>
        private bool ExportLibAppConcRailingXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (AbwLibConcRailingPayloadCache payloadCache in m_LibConcRailingRepositoryCacheList)
            {
                var xPayloadCache = new XElement("LibConcRailingPayloadCache");
                payloadCache.ExportXml(xPayloadCache);
                doc.Add(xPayloadCache);
            }

            return true;
        }
        /// <summary>
        /// Writes each steel railing cache as a LibStlRailingPayloadCache element, preserving list
        /// order.
        /// </summary>
        private bool ExportLibAppStlRailingXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (AbwLibStlRailingPayloadCache payloadCache in m_LibStlRailingPayloadCacheList)
            {
                var xPayloadCache = new XElement("LibStlRailingPayloadCache");
                payloadCache.ExportXml(xPayloadCache);
                doc.Add(xPayloadCache);
            }

            return true;
        }
        /// <summary>
        /// Writes bolt caches as LibBoltPayloadCache elements inside the LibConnBolt section.
        /// </summary>
        private bool ExportLibConnBoltXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (AbwLibBoltPayloadCache payloadCache in m_LibBoltPayloadCacheList)
            {
                var xPayloadCache = new XElement("LibBoltPayloadCache");
                payloadCache.ExportXml(xPayloadCache);
                doc.Add(xPayloadCache);
            }

            return true;
        }
        /// <summary>
        /// Writes nail caches as LibNailPayloadCache elements inside the LibConnNail section.
        /// </summary>
        private bool ExportLibConnNailXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (AbwLibNailPayloadCache payloadCache in m_LibNailPayloadCacheList)
            {
                var xPayloadCache = new XElement("LibNailPayloadCache");
                payloadCache.ExportXml(xPayloadCache);
                doc.Add(xPayloadCache);
            }

            return true;
        }
        /// <summary>
        /// Writes each corrugated metal panel cache as a LibCorrMetalPanelPayloadCache element. An
        /// empty list leaves LibCorrMetalPanel with no children.
        /// </summary>
        private bool ExportLibCorrMetalPanelXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (AbwLibCorrMetalPanelPayloadCache payloadCache in m_LibCorrMetalPanelPayloadCacheList)
            {
                var xPayloadCache = new XElement("LibCorrMetalPanelPayloadCache");
                payloadCache.ExportXml(xPayloadCache);
                doc.Add(xPayloadCache);
            }

            return true;
        }
        /// <summary>
        /// Writes LibLfdFactorPayloadCache elements. Their count equals the list count, because
        /// each cache yields exactly one element.
        /// </summary>
        private bool ExportLibLfdFactorXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (AbwLibLfdFactorPayloadCache payloadCache in m_LibLfdFactorPayloadCacheList)
            {
                var xPayloadCache = new XElement("LibLfdFactorPayloadCache");
                payloadCache.ExportXml(xPayloadCache);
                doc.Add(xPayloadCache);
            }

            return true;
        }
        /// <summary>
        /// Writes LibLrfdFactorPayloadCache elements into the LibLrfdFactor section.
        /// </summary>
        private bool ExportLibLrfdFactorXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (AbwLibLrfdFactorPayloadCache payloadCache in m_LibLrfdFactorPayloadCacheList)
            {
                var xPayloadCache = new XElement("LibLrfdFactorPayloadCache");
                payloadCache.ExportXml(xPayloadCache);
                doc.Add(xPayloadCache);
            }

            return true;
        }
        /// <summary>
        /// Writes LibLrfrFactorPayloadCache elements into the LibLrfrFactor section.
        /// </summary>
        private bool ExportLibLrfrFactorXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (AbwLibLrfrFactorPayloadCache payloadCache in m_LibLrfrFactorPayloadCacheList)
            {
                var xPayloadCache = new XElement("LibLrfrFactorPayloadCache");
                payloadCache.ExportXml(xPayloadCache);
                doc.Add(xPayloadCache);
            }

            return true;
        }
        /// <summary>
        /// Writes each range-of-application cache as a LibLrfdRangeOfAppPayloadCache element.
        /// </summary>
        private bool ExportLibLrfdRangeOfAppXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (AbwLibLrfdRangeOfAppPayloadCache payloadCache in m_LibLrfdRangeOfAppPayloadCacheList)
            {
                var xPayloadCache = new XElement("LibLrfdRangeOfAppPayloadCache");
                payloadCache.ExportXml(xPayloadCache);
                doc.Add(xPayloadCache);
            }

            return true;
        }
        /// <summary>
        /// Writes each setting cache as a singular LibSubLrfdDsgnSettingPayloadCache element inside
        /// the plural LibSubLrfdDsgnSettings section.
        /// </summary>
        private bool ExportLibSubLrfdDsgnSettingsXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (AbwLibSubLrfdDsgnSettingPayloadCache payloadCache in m_LibSubLrfdDsgnSettingPayloadCacheList)
            {
                var xPayloadCache = new XElement("LibSubLrfdDsgnSettingPayloadCache");
                payloadCache.ExportXml(xPayloadCache);
                doc.Add(xPayloadCache);
            }

            return true;
        }
        /// <summary>
        /// Writes concrete material caches as LibMatlConcPayloadCache elements.
        /// </summary>
        private bool ExportLibMatlConcXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (AbwLibMatlConcPayloadCache payloadCache in m_LibMatlConcPayloadCacheList)
            {
                var xPayloadCache = new XElement("LibMatlConcPayloadCache");
                payloadCache.ExportXml(xPayloadCache);
                doc.Add(xPayloadCache);
            }

            return true;
        }
        /// <summary>
        /// Writes bar material caches as LibMatlPsBarPayloadCache elements.
        /// </summary>
        private bool ExportLibMatlPsBarXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (AbwLibMatlPsBarPayloadCache payloadCache in m_LibMatlPsBarPayloadCacheList)
            {
                var xPayloadCache = new XElement("LibMatlPsBarPayloadCache");
                payloadCache.ExportXml(xPayloadCache);
                doc.Add(xPayloadCache);
            }

            return true;
        }
        /// <summary>
        /// Writes strand material caches as LibMatlPsStrandPayloadCache elements.
        /// </summary>
        private bool ExportLibMatlPsStrandXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (AbwLibMatlPsStrandPayloadCache payloadCache in m_LibMatlPsStrandPayloadCacheList)
            {
                var xPayloadCache = new XElement("LibMatlPsStrandPayloadCache");
                payloadCache.ExportXml(xPayloadCache);
                doc.Add(xPayloadCache);
            }

            return true;
        }
        /// <summary>
        /// Writes reinforcing steel material caches as LibMatlStlReinfPayloadCache elements.
        /// </summary>
        private bool ExportLibMatlStlReinfXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (AbwLibMatlStlReinfPayloadCache payloadCache in m_LibMatlStlReinfPayloadCacheList)
            {
                var xPayloadCache = new XElement("LibMatlStlReinfPayloadCache");
                payloadCache.ExportXml(xPayloadCache);
                doc.Add(xPayloadCache);
            }

            return true;
        }
        /// <summary>
        /// Writes soil material caches as LibMatlSoilPayloadCache elements.
        /// </summary>
        private bool ExportLibMatlSoilXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (AbwLibMatlSoilPayloadCache payloadCache in m_LibMatlSoilPayloadCacheList)
            {
                var xPayloadCache = new XElement("LibMatlSoilPayloadCache");
                payloadCache.ExportXml(xPayloadCache);
                doc.Add(xPayloadCache);
            }

            return true;
        }
        /// <summary>
        /// Writes structural steel material caches as LibMatlStlStructuralPayloadCache elements.
        /// </summary>
        private bool ExportLibMatlStlStructuralXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (AbwLibMatlStlStructuralPayloadCache payloadCache in m_LibMatlStlStructuralPayloadCacheList)
            {
                var xPayloadCache = new XElement("LibMatlStlStructuralPayloadCache");
                payloadCache.ExportXml(xPayloadCache);
                doc.Add(xPayloadCache);
            }

            return true;
        }
        /// <summary>
        /// Writes the timber material list under the LibMatlTimberSawn section, naming each child
        /// LibMatlTimberPayloadCache.
        /// </summary>
        private bool ExportLibMatlTimberSawnXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (AbwLibMatlTimberPayloadCache payloadCache in m_LibMatlTimberPayloadCacheList)
            {
                var xPayloadCache = new XElement("LibMatlTimberPayloadCache");
                payloadCache.ExportXml(xPayloadCache);
                doc.Add(xPayloadCache);
            }

            return true;
        }
        /// <summary>
        /// Writes wearing surface material caches as LibMatlWearingSurfacePayloadCache elements.
        /// </summary>
        private bool ExportLibMatlWearingSurfaceXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (AbwLibMatlWearingSurfacePayloadCache payloadCache in m_LibMatlWearingSurfacePayloadCacheList)
            {
                var xPayloadCache = new XElement("LibMatlWearingSurfacePayloadCache");
                payloadCache.ExportXml(xPayloadCache);
                doc.Add(xPayloadCache);
            }

            return true;
        }
        /// <summary>
        /// Writes weld material caches as LibMatlWeldPayloadCache elements.
        /// </summary>
        private bool ExportLibMatlWeldXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (AbwLibMatlWeldPayloadCache payloadCache in m_LibMatlWeldPayloadCacheList)
            {
                var xPayloadCache = new XElement("LibMatlWeldPayloadCache");
                payloadCache.ExportXml(xPayloadCache);
                doc.Add(xPayloadCache);
            }

            return true;
        }
        /// <summary>
        /// Writes shape caches from m_LibPsShapePayloadCacheList as LibPsShapePayloadCache
        /// elements.
        /// </summary>
        private bool ExportLibPsShapeXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (AbwLibPsShapePayloadCache payloadCache in m_LibPsShapePayloadCacheList)
            {
                var xPayloadCache = new XElement("LibPsShapePayloadCache");
                payloadCache.ExportXml(xPayloadCache);
                doc.Add(xPayloadCache);
            }

            return true;
        }
        /// <summary>
        /// Writes steel shape caches as LibStlShapePayloadCache elements.
        /// </summary>
        private bool ExportLibStlShapeXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (AbwLibStlShapePayloadCache payloadCache in m_LibStlShapePayloadCacheList)
            {
                var xPayloadCache = new XElement("LibStlShapePayloadCache");
                payloadCache.ExportXml(xPayloadCache);
                doc.Add(xPayloadCache);
            }

            return true;
        }
        /// <summary>
        /// Writes timber beam shape caches as LibTimberBeamShapePayloadCache elements.
        /// </summary>
        private bool ExportLibTimberBeamShapeXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (AbwLibTimberBeamShapePayloadCache payloadCache in m_LibTimberBeamShapePayloadCacheList)
            {
                var xPayloadCache = new XElement("LibTimberBeamShapePayloadCache");
                payloadCache.ExportXml(xPayloadCache);
                doc.Add(xPayloadCache);
            }

            return true;
        }
        /// <summary>
        /// Library vehicles use the same LibVehiclePayloadCache element name as dependency
        /// vehicles. Only the enclosing LibraryObjects or LibraryDependencyObjects section tells
        /// them apart.
        /// </summary>
        private bool ExportLibVehicleXml(XElement doc)
        {
            if (doc == null)
                return false;

            foreach (AbwLibVehiclePayloadCache payloadCache in m_LibVehiclePayloadCacheList)
            {
                var xPayloadCache = new XElement("LibVehiclePayloadCache");
                payloadCache.ExportXml(xPayloadCache);
                doc.Add(xPayloadCache);
            }

            return true;
        }
    }
}
