using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

// Domain
using BELNETEC.BrDR.Domain.ImportExport.Helpers;
using BELNETEC.BrDR.Domain.ImportExport.Common;

// Sys
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Security;

// Payload
using BELNETEC.BrDR.Payload.Cache;

namespace BELNETEC.BrDR.Domain.Manager.SystemImportExport
{
    /// <summary>
    /// Represents the system import/export document.
    /// </summary>
    public class SystemImportExportDocument
    {
        /// <summary>
        /// The dependency payload lists.
        /// </summary>
        private List<AbwLibVehiclePayloadCache> m_LibVehiclePayloadCacheDependencyList;
        /// <summary>
        /// These four lists are exported under SystemDependencyObjects and read back before the
        /// system objects.
        /// </summary>
        private List<AbwSysAnalysisModulePayloadCache> m_SysAnalysisModulePayloadCacheDependencyList;
        private List<AbwSysAnalModuleComponentPayloadCache> m_SysAnalModuleComponentPayloadCacheDependencyList;
        private List<AbwSysAnalModuleFeaturePayloadCache> m_SysAnalModuleFeaturePayloadCacheDependencyList;

        /// <summary>
        /// The payload cache lists.
        /// </summary>
        private List<AbwAnalysisEventTemplatePayloadCache> m_AnalysisEventTemplatePayloadCacheList;
        /// <summary>
        /// Each list maps to one child of SystemObjects. The wrapper element names must match
        /// between the export and import methods for a round trip to work.
        /// </summary>
        private List<AbwLoadcomboSettingTemplatePayloadCache> m_LoadcomboSettingTemplatePayloadCacheList;
        private List<AbwLoadPaletteTemplatePayloadCache> m_LoadPaletteTemplatePayloadCacheList;
        /// <summary>
        /// A single object rather than a list. Null is a valid state, written as an empty
        /// LibDefault element and read back as null.
        /// </summary>
        private AbwLibDefaultPayloadCache m_LibDefaultPayloadCache;
        private List<AbwUnitTolerancePayloadCache> m_UnitTolerancePayloadCacheList;
        private List<AbwGenprefTemplatePayloadCache> m_GenprefTemplatePayloadCacheList;
        private List<AbwParameterPayloadCache> m_ParameterPayloadCacheList;
        /// <summary>
        /// This list is stored under the CustomAgencyFieldLabels element, not under a name derived
        /// from its type.
        /// </summary>
        private List<AbwSysBridgeExplorerColumnPayloadCache> m_SysBridgeExplorerColumnPayloadCachList;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemImportExportDocument" /> class.
        /// </summary> 
        public SystemImportExportDocument()
        {
            // Create the dependency payload lists.
            m_LibVehiclePayloadCacheDependencyList = new List<AbwLibVehiclePayloadCache>();
            // All lists are created here and never replaced, so callers can hold on to the
            // references returned by the properties.
            m_SysAnalysisModulePayloadCacheDependencyList = new List<AbwSysAnalysisModulePayloadCache>();
            m_SysAnalModuleComponentPayloadCacheDependencyList = new List<AbwSysAnalModuleComponentPayloadCache>();
            m_SysAnalModuleFeaturePayloadCacheDependencyList = new List<AbwSysAnalModuleFeaturePayloadCache>();

            // Create the payload cache lists.
            m_AnalysisEventTemplatePayloadCacheList = new List<AbwAnalysisEventTemplatePayloadCache>();
            m_LoadcomboSettingTemplatePayloadCacheList = new List<AbwLoadcomboSettingTemplatePayloadCache>();
            m_LoadPaletteTemplatePayloadCacheList = new List<AbwLoadPaletteTemplatePayloadCache>();
            m_UnitTolerancePayloadCacheList = new List<AbwUnitTolerancePayloadCache>();
            m_GenprefTemplatePayloadCacheList = new List<AbwGenprefTemplatePayloadCache>();
            m_ParameterPayloadCacheList = new List<AbwParameterPayloadCache>();
            m_SysBridgeExplorerColumnPayloadCachList = new List<AbwSysBridgeExplorerColumnPayloadCache>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the lib vehicle payload cache dependency list.
        /// </summary>
        public IList<AbwLibVehiclePayloadCache> LibVehiclePayloadCacheDependencyList
        {
            // Callers fill the list through this reference before Save. Load adds to the same
            // instance.
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_LibVehiclePayloadCacheDependencyList; }
        }

        /// <summary>
        /// Gets the sys analysis module payload cache dependency list.
        /// </summary>
        public IList<AbwSysAnalysisModulePayloadCache> SysAnalysisModulePayloadCacheDependencyList
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_SysAnalysisModulePayloadCacheDependencyList; }
        }

        /// <summary>
        /// Gets the sys analysis module component payload cache dependency list.
        /// </summary>
        public IList<AbwSysAnalModuleComponentPayloadCache> SysAnalModuleComponentPayloadCacheDependencyList
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_SysAnalModuleComponentPayloadCacheDependencyList; }
        }

        /// <summary>
        /// Gets the sys analysis module feature payload cache dependency list.
        /// </summary>
        public IList<AbwSysAnalModuleFeaturePayloadCache> SysAnalModuleFeaturePayloadCacheDependencyList
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_SysAnalModuleFeaturePayloadCacheDependencyList; }
        }

        /// <summary>
        /// Gets the analysis event template payload cache list.
        /// </summary>
        public IList<AbwAnalysisEventTemplatePayloadCache> AnalysisEventTemplatePayloadCacheList
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_AnalysisEventTemplatePayloadCacheList; }
        }

        /// <summary>
        /// Gets the loadcombo setting template payload cache list.
        /// </summary>
        public IList<AbwLoadcomboSettingTemplatePayloadCache> LoadcomboSettingTemplatePayloadCacheList
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_LoadcomboSettingTemplatePayloadCacheList; }
        }

        /// <summary>
        /// Gets the load palette template payload cache list.
        /// </summary>
        public IList<AbwLoadPaletteTemplatePayloadCache> LoadPaletteTemplatePayloadCacheList
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_LoadPaletteTemplatePayloadCacheList; }
        }

        /// <summary>
        /// Gets or sets the lib default payload cache.
        /// </summary>
        public AbwLibDefaultPayloadCache LibDefaultPayloadCache
        {
            // Unlike the lists, this may be null after construction and after a load whose
            // LibDefault element has no payload child.
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_LibDefaultPayloadCache; }
            [System.Diagnostics.DebuggerStepThrough]
            set { m_LibDefaultPayloadCache = value; }
        }

        /// <summary>
        /// Gets the unit tolerance payload cache list.
        /// </summary>
        public IList<AbwUnitTolerancePayloadCache> UnitTolerancePayloadCacheList
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_UnitTolerancePayloadCacheList; }
        }

        /// <summary>
        /// Gets the general preferences template payload cache list.
        /// </summary>
        public IList<AbwGenprefTemplatePayloadCache> GenprefTemplatePayloadCacheList
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_GenprefTemplatePayloadCacheList; }
        }

        /// <summary>
        /// Gets the parameter payload cache list.
        /// </summary>
        public IList<AbwParameterPayloadCache> ParameterPayloadCacheList
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_ParameterPayloadCacheList; }
        }

        /// <summary>
        /// Gets the sys bridge explorer column payload cache list.
        /// </summary>
        public IList<AbwSysBridgeExplorerColumnPayloadCache> SysBridgeExplorerColumnPayloadCachList
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_SysBridgeExplorerColumnPayloadCachList; }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Loads the specified file path.
        /// </summary>
        /// <param name="sFilePath">The file path.</param>
        /// <returns></returns>
        public bool Load(string sFilePath)
        {
            try
            {
                // A missing file returns false without logging anything. Only exceptions reach the
                // error log.
                if (File.Exists(sFilePath) == false) return false;
                // The stream is opened read-only while the file is parsed by path on the next
                // line. This holds a read handle on the file for the duration of the parse.
                using (FileStream fsIn = new FileStream(sFilePath, FileMode.Open, FileAccess.Read))
                {
                    // Malformed XML throws here and is caught below, so the caller sees only
                    // false.
                    XElement docIn = XElement.Load(sFilePath);
                    // Load appends to the existing lists and never clears them. Loading twice into
                    // the same instance duplicates every item, and a failed load leaves whatever
                    // sections were read before the failure.
                    if (ImportXml(docIn) == false) return false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown by a payload cache's own ImportXml also end up here.
                SysError.Add("Error opening system import file!", ex);
                return false;
            }

            // Only the SystemDependencyObjects and SystemObjects elements are read. Version,
            // timestamp and checksum elements are not examined during load.
            return true;
        }

        /// <summary>
        /// Saves the document to the specified file path.
        /// </summary>
        /// <param name="sFilePath">The s file path.</param>
        /// <returns></returns>
        public bool Save(string sFilePath)
        {
            try
            {
                // A null, empty or whitespace-only path fails at once, before anything is built or
                // written.
                if (string.IsNullOrWhiteSpace(sFilePath)) return false;
                // The document is written to a sibling temporary file first, so the target is only
                // replaced once a complete file exists. For example, "settings.xml" is first saved
                // as "settings.xml~".
                string sTempFileName = sFilePath + "~";

                // The root element name is the only marker of this file type. Load does not check
                // it, but other readers of the exchange format may.
                XElement xmlDoc = new XElement("BridgeDesignRatingSystemExport");

                // major version number    
                XElement xmlMajorVersionNumber = new XElement("MajorVersionNumber");
                // The four version numbers record the database version this build requires, not
                // anything read from the settings being exported.
                xmlMajorVersionNumber.Value = SystemDefines.ABW_DB_REQD_MAJOR_VERSION.ToString();
                xmlDoc.Add(xmlMajorVersionNumber);

                // minor version number   
                XElement xmlMinorVersionNumber = new XElement("MinorVersionNumber");
                xmlMinorVersionNumber.Value = SystemDefines.ABW_DB_REQD_MINOR_VERSION.ToString();
                xmlDoc.Add(xmlMinorVersionNumber);

                // patch number   
                XElement xmlPatchNumber = new XElement("PatchNumber");
                xmlPatchNumber.Value = SystemDefines.ABW_DB_REQD_PATCH_VERSION.ToString();
                xmlDoc.Add(xmlPatchNumber);

                // build number   
                XElement xmlBuildNumber = new XElement("BuildNumber");
                xmlBuildNumber.Value = SystemDefines.ABW_DB_REQD_BUILD_VERSION.ToString();
                xmlDoc.Add(xmlBuildNumber);

                // export time stamp
                XElement exportTimeStamp = new XElement("ExportTimestamp");
                // The timestamp uses local time, formatted with the current culture. The CDATA
                // wrapper keeps its characters from being escaped.
                exportTimeStamp.Add(new XCData(DateTime.Now.ToString()));
                xmlDoc.Add(exportTimeStamp);

                // export obj xml
                ExportXml(xmlDoc);

                // calculate checksum
                System.UInt32 checksum = ChecksumHelper.CalculateSystemChecksum(xmlDoc);
                // The checksum element must stay the last child added before saving, or the stored
                // value no longer matches the content it describes.
                XElement xmlCheckSum = new XElement("SystemExportChecksum");
                xmlCheckSum.Value = checksum.ToString();
                xmlDoc.Add(xmlCheckSum);

                // formats and saves the xml file
                xmlDoc.Save(sTempFileName);

                // The existing file is removed first because File.Move on .NET Framework will not
                // overwrite an existing destination.
                if (File.Exists(sFilePath))
                    File.Delete(sFilePath);

                // The temporary file only exists here if the save above succeeded.
                if (File.Exists(sTempFileName))
                    File.Move(sTempFileName, sFilePath);

            }
            catch (Exception ex)
            {
                // Any failure is logged and reported as false, never thrown. The target file stays
                // as it was if the failure happens before the delete.
                SysError.Add("Error saving system export file!", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Imports the XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ImportXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Import the <SystemDependencyObjects> element.
            if (ImportSystemDependencyObjectsXml(doc.Element("SystemDependencyObjects")) == false) return false;

            // Import the <SystemObjects> element.
            if (ImportSystemObjectsXml(doc.Element("SystemObjects")) == false) return false;

            // Return success.
            return true;
        }

        /// <summary>
        /// Imports the system dependency object XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ImportSystemDependencyObjectsXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Import the <LibVehicle> element.
            XElement docLibVehicle = doc.Element("LibVehicle");
            // Every section must be present, even if empty. A missing wrapper element makes the
            // whole load fail at that point, and later sections are not read.
            if (ImportLibVehicleDependencyXml(docLibVehicle) == false) return false;

            // Import the <SysAnalysisModule> element.
            XElement docSysAnalysisModule = doc.Element("SysAnalysisModule");
            if (ImportSysAnalysisModuleDependencyXml(docSysAnalysisModule) == false) return false;

            // Import the <SysAnalModuleComponent> element.
            XElement docSysAnalModuleComponent = doc.Element("SysAnalModuleComponent");
            if (ImportSysAnalModuleComponentDependencyXml(docSysAnalModuleComponent) == false) return false;

            // Import the <SysAnalModuleFeature> element.
            XElement docSysAnalModuleFeature = doc.Element("SysAnalModuleFeature");
            if (ImportSysAnalModuleFeatureDependencyXml(docSysAnalModuleFeature) == false) return false;

            // Return success.
            return true;
        }

        /// <summary>
        /// Imports the lib vehicle dependency XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ImportLibVehicleDependencyXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Import all the payload caches.
            foreach (XElement docPayloadCache in doc.Elements())
            {
                // All child elements are taken in document order whatever their name. Only the
                // wrapper element's name is checked.
                AbwLibVehiclePayloadCache payloadCache = new AbwLibVehiclePayloadCache();
                payloadCache.ImportXml(docPayloadCache);
                // Items are appended without any duplicate check.
                m_LibVehiclePayloadCacheDependencyList.Add(payloadCache);
            }

            // Return success.
            return true;
        }

        /// <summary>
        /// Imports the sys analysis module dependency XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ImportSysAnalysisModuleDependencyXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Import all the payload caches.
            foreach (XElement docPayloadCache in doc.Elements())
            {
                // All children are imported regardless of element name, and appended without any
                // duplicate check.
                AbwSysAnalysisModulePayloadCache payloadCache = new AbwSysAnalysisModulePayloadCache();
                payloadCache.ImportXml(docPayloadCache);
                m_SysAnalysisModulePayloadCacheDependencyList.Add(payloadCache);
            }

            // Return success.
            return true;
        }

        /// <summary>
        /// Imports the sys analysis module component dependency XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ImportSysAnalModuleComponentDependencyXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Import all the payload caches.
            foreach (XElement docPayloadCache in doc.Elements())
            {
                // All children are imported regardless of element name, and appended without any
                // duplicate check.
                AbwSysAnalModuleComponentPayloadCache payloadCache = new AbwSysAnalModuleComponentPayloadCache();
                payloadCache.ImportXml(docPayloadCache);
                m_SysAnalModuleComponentPayloadCacheDependencyList.Add(payloadCache);
            }

            // Return success.
            return true;
        }

        /// <summary>
        /// Imports the sys analysis module feature dependency XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ImportSysAnalModuleFeatureDependencyXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Import all the payload caches.
            foreach (XElement docPayloadCache in doc.Elements())
            {
                // All children are imported regardless of element name, and appended without any
                // duplicate check.
                AbwSysAnalModuleFeaturePayloadCache payloadCache = new AbwSysAnalModuleFeaturePayloadCache();
                payloadCache.ImportXml(docPayloadCache);
                m_SysAnalModuleFeaturePayloadCacheDependencyList.Add(payloadCache);
            }

            // Return success.
            return true;
        }
      

        /// <summary>
        /// Imports the system objects XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ImportSystemObjectsXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Import the <AnalysisEventTemplate> element.
            XElement docAnalysisEventTemplate = doc.Element("AnalysisEventTemplate");
            // The sections are read in the same order Save writes them. A missing section stops
            // the load and leaves the remaining lists untouched.
            if (ImportAnalysisEventTemplateXml(docAnalysisEventTemplate) == false) return false;

            // Import the <LoadcomboSettingTemplate> element.
            XElement docLoadcomboSettingTemplate = doc.Element("LoadcomboSettingTemplate");
            if (ImportLoadcomboSettingTemplateXml(docLoadcomboSettingTemplate) == false) return false;

            // Import the <LoadPaletteTemplate> element.
            XElement docLoadPaletteTemplate = doc.Element("LoadPaletteTemplate");
            if (ImportLoadPaletteTemplateXml(docLoadPaletteTemplate) == false) return false;

            // Import the <LibDefault> element.
            XElement docLibDefault = doc.Element("LibDefault");
            // LibDefault is the one section whose child is looked up by a fixed name,
            // LibDefaultPayloadCache. Any other children are ignored.
            if (ImportLibDefaultXml(docLibDefault) == false) return false;

            // Import the <UnitTolerance> element.
            XElement docUnitTolerance = doc.Element("UnitTolerance");
            if (ImportUnitToleranceXml(docUnitTolerance) == false) return false;

            // Import the <GenPrefTemplate> element.
            XElement docGenPrefTemplate = doc.Element("GenPrefTemplate");
            if (ImportGenPrefTemplateXml(docGenPrefTemplate) == false) return false;

            // Import the <Parameter> element.
            XElement docParameter = doc.Element("Parameter");
            if (ImportParameterXml(docParameter) == false) return false;

            // Import the <CustomAgencyFieldLabels> element.
            XElement docSysBridgeExplorerColumn = doc.Element("CustomAgencyFieldLabels");
            // The wrapper is named CustomAgencyFieldLabels but fills the bridge explorer column
            // list. The name must match the one used in ExportSystemObjectsXml.
            if (ImportSysBridgeExplorerColumnXml(docSysBridgeExplorerColumn) == false) return false;

            // Return success.
            return true;
        }

        /// <summary>
        /// Imports the analysis event template XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ImportAnalysisEventTemplateXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Import all the payload caches.
            foreach (XElement docPayloadCache in doc.Elements())
            {
                // An empty section succeeds with no items added.
                AbwAnalysisEventTemplatePayloadCache payloadCache = new AbwAnalysisEventTemplatePayloadCache();
                payloadCache.ImportXml(docPayloadCache);
                m_AnalysisEventTemplatePayloadCacheList.Add(payloadCache);
            }

            // Return success.
            return true;
        }

        /// <summary>
        /// Imports the loadcombo setting template XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ImportLoadcomboSettingTemplateXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Import all the payload caches.
            foreach (XElement docPayloadCache in doc.Elements())
            {
                // All children are imported regardless of element name.
                AbwLoadcomboSettingTemplatePayloadCache payloadCache = new AbwLoadcomboSettingTemplatePayloadCache();
                payloadCache.ImportXml(docPayloadCache);
                m_LoadcomboSettingTemplatePayloadCacheList.Add(payloadCache);
            }

            // Return success.
            return true;
        }

        /// <summary>
        /// Imports the load palette template XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ImportLoadPaletteTemplateXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Import all the payload caches.
            foreach (XElement docPayloadCache in doc.Elements())
            {
                // All children are imported regardless of element name.
                AbwLoadPaletteTemplatePayloadCache payloadCache = new AbwLoadPaletteTemplatePayloadCache();
                payloadCache.ImportXml(docPayloadCache);
                m_LoadPaletteTemplatePayloadCacheList.Add(payloadCache);
            }

            // Return success.
            return true;
        }

        /// <summary>
        /// Imports the lib default XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ImportLibDefaultXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Import the payload cache.
            XElement docPayloadCache = doc.Element("LibDefaultPayloadCache");
            // An empty LibDefault element is valid and means no defaults were exported.
            if (docPayloadCache != null)
            {
                AbwLibDefaultPayloadCache payloadCache = new AbwLibDefaultPayloadCache();
                payloadCache.ImportXml(docPayloadCache);
                m_LibDefaultPayloadCache = payloadCache;
            }
            else
            {
                // An existing value is cleared here, unlike the lists, which are only ever
                // appended to.
                m_LibDefaultPayloadCache = null;
            }

            // Return success.
            return true;
        }

        /// <summary>
        /// Imports the unit tolerance XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ImportUnitToleranceXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Import all the payload caches.
            foreach (XElement docPayloadCache in doc.Elements())
            {
                // All children are imported regardless of element name.
                AbwUnitTolerancePayloadCache payloadCache = new AbwUnitTolerancePayloadCache();
                payloadCache.ImportXml(docPayloadCache);
                m_UnitTolerancePayloadCacheList.Add(payloadCache);
            }

            // Return success.
            return true;
        }

        /// <summary>
        /// Imports the gen pref template XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ImportGenPrefTemplateXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Import all the payload caches.
            foreach (XElement docPayloadCache in doc.Elements())
            {
                // All children are imported regardless of element name.
                AbwGenprefTemplatePayloadCache payloadCache = new AbwGenprefTemplatePayloadCache();
                payloadCache.ImportXml(docPayloadCache);
                m_GenprefTemplatePayloadCacheList.Add(payloadCache);
            }

            // Return success.
            return true;
        }

        /// <summary>
        /// Imports the parameter XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ImportParameterXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Import all the payload caches.
            foreach (XElement docPayloadCache in doc.Elements())
            {
                // All children are imported regardless of element name.
                AbwParameterPayloadCache payloadCache = new AbwParameterPayloadCache();
                payloadCache.ImportXml(docPayloadCache);
                m_ParameterPayloadCacheList.Add(payloadCache);
            }

            // Return success.
            return true;
        }

        /// <summary>
        /// Imports the sys bridge explorer column XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ImportSysBridgeExplorerColumnXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Import all the payload caches.
            foreach (XElement docPayloadCache in doc.Elements())
            {
                // All children are imported regardless of element name.
                AbwSysBridgeExplorerColumnPayloadCache payloadCache = new AbwSysBridgeExplorerColumnPayloadCache();
                payloadCache.ImportXml(docPayloadCache);
                m_SysBridgeExplorerColumnPayloadCachList.Add(payloadCache);
            }

            // Return success.
            return true;
        }

        /// <summary>
        /// Exports the XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ExportXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Export the <SystemDependencyObjects> element.
            XElement docSystemDependencyObjects = new XElement("SystemDependencyObjects");
            // Each section is filled before it is attached, so a section whose export fails is
            // never added to the document.
            if (ExportSystemDependencyObjectsXml(docSystemDependencyObjects) == false) return false;
            doc.Add(docSystemDependencyObjects);

            // Export the <SystemObjects> element.
            XElement docSystemObjects = new XElement("SystemObjects");
            if (ExportSystemObjectsXml(docSystemObjects) == false) return false;
            doc.Add(docSystemObjects);

            // Return success.
            return true;
        }

        /// <summary>
        /// Exports the system dependency object XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ExportSystemDependencyObjectsXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Export the <LibVehicle> element.
            XElement docLibVehicle = new XElement("LibVehicle");
            // Every wrapper is written even when its list is empty, because import treats a
            // missing wrapper as a failure.
            if (ExportLibVehicleDependencyXml(docLibVehicle) == false) return false;
            doc.Add(docLibVehicle);

            // Export the <SysAnalysisModule> element.
            XElement docSysAnalysisModule = new XElement("SysAnalysisModule");
            if (ExportSysAnalysisModuleDependencyXml(docSysAnalysisModule) == false) return false;
            doc.Add(docSysAnalysisModule);

            // Export the <SysAnalModuleComponent> element.
            XElement docSysAnalModuleComponent = new XElement("SysAnalModuleComponent");
            if (ExportSysAnalModuleComponentDependencyXml(docSysAnalModuleComponent) == false) return false;
            doc.Add(docSysAnalModuleComponent);

            // Export the <SysAnalModuleFeature> element.
            XElement docSysAnalModuleFeature = new XElement("SysAnalModuleFeature");
            if (ExportSysAnalModuleFeatureDependencyXml(docSysAnalModuleFeature) == false) return false;
            doc.Add(docSysAnalModuleFeature);

            // Return success.
            return true;
        }

        /// <summary>
        /// Exports the lib vehicle dependency XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ExportLibVehicleDependencyXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Export all the payload caches.
            foreach (AbwLibVehiclePayloadCache payloadCache in m_LibVehiclePayloadCacheDependencyList)
            {
                // The per-item element name is informational for import, which reads every child
                // of the wrapper.
                XElement docPayloadCache = new XElement("LibVehiclePayloadCache");
                payloadCache.ExportXml(docPayloadCache);
                doc.Add(docPayloadCache);
            }

            // Return success.
            return true;
        }

        /// <summary>
        /// Exports the sys analysis module dependency XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ExportSysAnalysisModuleDependencyXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Export all the payload caches.
            foreach (AbwSysAnalysisModulePayloadCache payloadCache in m_SysAnalysisModulePayloadCacheDependencyList)
            {
                // The per-item element name is informational for import, which reads every child
                // of the wrapper.
                XElement docPayloadCache = new XElement("SysAnalysisModulePayloadCache");
                payloadCache.ExportXml(docPayloadCache);
                doc.Add(docPayloadCache);
            }

            // Return success.
            return true;
        }

        /// <summary>
        /// Exports the sys analysis module component dependency XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ExportSysAnalModuleComponentDependencyXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Export all the payload caches.
            foreach (AbwSysAnalModuleComponentPayloadCache payloadCache in m_SysAnalModuleComponentPayloadCacheDependencyList)
            {
                // The per-item element name is informational for import, which reads every child
                // of the wrapper.
                XElement docPayloadCache = new XElement("SysAnalModuleComponentPayloadCache");
                payloadCache.ExportXml(docPayloadCache);
                doc.Add(docPayloadCache);
            }

            // Return success.
            return true;
        }

     
        /// <summary>
        /// Exports the sys analysis module feature dependency XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ExportSysAnalModuleFeatureDependencyXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Export all the payload caches.
            foreach (AbwSysAnalModuleFeaturePayloadCache payloadCache in m_SysAnalModuleFeaturePayloadCacheDependencyList)
            {
                // The per-item element name is informational for import, which reads every child
                // of the wrapper.
                XElement docPayloadCache = new XElement("SysAnalModuleFeaturePayloadCache");
                payloadCache.ExportXml(docPayloadCache);
                doc.Add(docPayloadCache);
            }

            // Return success.
            return true;
        }

        /// <summary>
        /// Exports the system objects XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ExportSystemObjectsXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Export the <AnalysisEventTemplate> element.
            XElement docAnalysisEventTemplate = new XElement("AnalysisEventTemplate");
            // The write order here matches the read order in ImportSystemObjectsXml.
            if (ExportAnalysisEventTemplateXml(docAnalysisEventTemplate) == false) return false;
            doc.Add(docAnalysisEventTemplate);

            // Export the <LoadcomboSettingTemplate> element.
            XElement docLoadcomboSettingTemplate = new XElement("LoadcomboSettingTemplate");
            if (ExportLoadcomboSettingTemplateXml(docLoadcomboSettingTemplate) == false) return false;
            doc.Add(docLoadcomboSettingTemplate);

            // Export the <LoadPaletteTemplate> element.
            XElement docLoadPaletteTemplate = new XElement("LoadPaletteTemplate");
            if (ExportLoadPaletteTemplateXml(docLoadPaletteTemplate) == false) return false;
            doc.Add(docLoadPaletteTemplate);

            // Export the <LibDefault> element.
            XElement docLibDefault = new XElement("LibDefault");
            // The LibDefault wrapper is always written, even when there is no payload, so import
            // can find the section.
            if (ExportLibDefaultXml(docLibDefault) == false) return false;
            doc.Add(docLibDefault);

            // Export the <UnitTolerance> element.
            XElement docUnitTolerance = new XElement("UnitTolerance");
            if (ExportUnitToleranceXml(docUnitTolerance) == false) return false;
            doc.Add(docUnitTolerance);

            // Export the <GenPrefTemplate> element.
            XElement docGenPrefTemplate = new XElement("GenPrefTemplate");
            if (ExportGenPrefTemplateXml(docGenPrefTemplate) == false) return false;
            doc.Add(docGenPrefTemplate);

            // Export the <Parameter> element.
            XElement docParameter = new XElement("Parameter");
            if (ExportParameterXml(docParameter) == false) return false;
            doc.Add(docParameter);

            // Export the <CustomAgencyFieldLabels> element.
            XElement docCustomAgencyFieldLabels = new XElement("CustomAgencyFieldLabels");
            // Written under the CustomAgencyFieldLabels name, which ImportSystemObjectsXml looks
            // up to refill the bridge explorer column list.
            if (ExportCustomAgencyFieldLabelsXml(docCustomAgencyFieldLabels) == false) return false;
            doc.Add(docCustomAgencyFieldLabels);
            // Return success.
            return true;
        }

        /// <summary>
        /// Exports the analysis event template XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ExportAnalysisEventTemplateXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Export all the payload caches.
            foreach (AbwAnalysisEventTemplatePayloadCache payloadCache in m_AnalysisEventTemplatePayloadCacheList)
            {
                // The per-item element name is informational for import, which reads every child
                // of the wrapper.
                XElement docPayloadCache = new XElement("AnalysisEventTemplatePayloadCache");
                payloadCache.ExportXml(docPayloadCache);
                doc.Add(docPayloadCache);
            }

            // Return success.
            return true;
        }

        /// <summary>
        /// Exports the loadcombo setting template XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ExportLoadcomboSettingTemplateXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Export all the payload caches.
            foreach (AbwLoadcomboSettingTemplatePayloadCache payloadCache in m_LoadcomboSettingTemplatePayloadCacheList)
            {
                XElement docPayloadCache = new XElement("LoadcomboSettingTemplatePayloadCache");
                payloadCache.ExportXml(docPayloadCache);
                doc.Add(docPayloadCache);
            }

            // Return success.
            return true;
        }

        /// <summary>
        /// Exports the load palette template XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ExportLoadPaletteTemplateXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Export all the payload caches.
            foreach (AbwLoadPaletteTemplatePayloadCache payloadCache in m_LoadPaletteTemplatePayloadCacheList)
            {
                XElement docPayloadCache = new XElement("LoadPaletteTemplatePayloadCache");
                payloadCache.ExportXml(docPayloadCache);
                doc.Add(docPayloadCache);
            }

            // Return success.
            return true;
        }

        /// <summary>
        /// Exports the lib default XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ExportLibDefaultXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Export the payload cache.
            if (m_LibDefaultPayloadCache != null)
            {
                // This child name is required. ImportLibDefaultXml looks for exactly
                // LibDefaultPayloadCache.
                XElement docPayloadCache = new XElement("LibDefaultPayloadCache");
                m_LibDefaultPayloadCache.ExportXml(docPayloadCache);
                doc.Add(docPayloadCache);
            }

            // Return success.
            return true;
        }

        /// <summary>
        /// Exports the unit tolerance XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ExportUnitToleranceXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Export all the payload caches.
            foreach (AbwUnitTolerancePayloadCache payloadCache in m_UnitTolerancePayloadCacheList)
            {
                XElement docPayloadCache = new XElement("UnitTolerancePayloadCache");
                payloadCache.ExportXml(docPayloadCache);
                doc.Add(docPayloadCache);
            }

            // Return success.
            return true;
        }

        /// <summary>
        /// Exports the gen pref template XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ExportGenPrefTemplateXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Export all the payload caches.
            foreach (AbwGenprefTemplatePayloadCache payloadCache in m_GenprefTemplatePayloadCacheList)
            {
                XElement docPayloadCache = new XElement("GenprefTemplatePayloadCache");
                payloadCache.ExportXml(docPayloadCache);
                doc.Add(docPayloadCache);
            }

            // Return success.
            return true;
        }

        /// <summary>
        /// Exports the parameter XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ExportParameterXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Export all the payload caches.
            foreach (AbwParameterPayloadCache payloadCache in m_ParameterPayloadCacheList)
            {
                XElement docPayloadCache = new XElement("ParameterPayloadCache");
                payloadCache.ExportXml(docPayloadCache);
                doc.Add(docPayloadCache);
            }

            // Return success.
            return true;
        }

        /// <summary>
        /// Exports the CustomAgencyFieldLabels XML.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <returns></returns>
        private bool ExportCustomAgencyFieldLabelsXml(XElement doc)
        {
            // Validate the document element.
            if (doc == null) return false;

            // Export all the payload caches.
            foreach (AbwSysBridgeExplorerColumnPayloadCache payloadCache in m_SysBridgeExplorerColumnPayloadCachList)
            {
                // The per-item element name is informational for import, which reads every child
                // of the wrapper.
                XElement docPayloadCache = new XElement("SysBridgeExplorerColumnPayloadCache");
                payloadCache.ExportXml(docPayloadCache);
                doc.Add(docPayloadCache);
            }

            // Return success.
            return true;
        }   
        #endregion
    }
}
