using BELNETEC.BrDR.Domain.ImportExport.Helpers;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Sys.Error;
using System;
using System.IO;
using System.Xml.Linq;

namespace BELNETEC.BrDR.Domain.Manager.SystemImportExport
{
   public class SystemImportExportHeader
   {

      #region Constructor
      /// <summary>
      /// Starts with every flag clear and both checksums at zero; the four version numbers keep the
      /// int default of zero until ImportXml sets them.
      /// </summary>
      public SystemImportExportHeader()
      {
         HasChecksumMismatchWarning = false;
         HasVersionWarning = false;
         HasVersionError = false;
         HasParsingError = false;

         SystemExportChecksum = 0;
         CalculatedChecksum = 0;
         HasChecksum = false;
      }

      #endregion

      #region Properties
      public int MajorVersionNumber { get; private set; }
      public int MinorVersionNumber { get; private set; }
      public int PatchNumber { get; private set; }
      public int BuildNumber { get; private set; }
      public uint SystemExportChecksum { get; private set; }
      public uint CalculatedChecksum { get; private set; }
      public bool HasChecksum { get; private set; }
      public string VersionString
      {
         get
         {
            return $"{MajorVersionNumber}.{MinorVersionNumber}.{PatchNumber}.{BuildNumber}";
         }
      }

      public bool HasChecksumMismatchWarning { get; private set; }
      public bool HasVersionWarning { get; private set; }
      public bool HasVersionError { get; private set; }
      public bool HasParsingError { get; private set; }
      /// <summary>
      /// True when any one of the four flags is set; Load can return true while this is true, so a
      /// successful load still needs this check before importing.
      /// </summary>
      public bool HasValidationWarningsOrErrors
      {
         get
         {
            // Return a value if there are any validation warning or errors
            if (HasChecksumMismatchWarning)
            {
               return true;
            }
            if (HasVersionWarning)
            {
               return true;
            }
            if (HasVersionError)
            {
               return true;
            }
            if (HasParsingError)
            {
               return true;
            }

            return false;
         }
      }

      #endregion



      #region Methods

      /// <summary>
      /// Open the xml stream and import the header data
      /// </summary>
      /// <param name="sFilePath"></param>
      /// <returns></returns>
      public bool Load(string sFilePath)
      {
         // Exceptions from reading or parsing the XML end in the catch below and give false
         // without setting HasParsingError, including a non-numeric version value rejected by
         // int.Parse inside ImportXml.
         try
         {
            // A missing file returns false with no flag set and nothing logged.
            if (!File.Exists(sFilePath))
            {
               return false;
            }

            XElement doc = XElement.Load(sFilePath);
            if (doc == null)
            {
               return false;
            }

            // ImportXml returns false only when a version element is missing, and it has already
            // set HasParsingError by then.
            if (!ImportXml(doc))
            {
               HasParsingError = true;
               return false;
            }
         }
         catch(Exception ex)
         {
            SysError.Add("Error opening System import file!", ex, "Load", "SystemImportExportHeader.cs", 91);

            return false;
         }

         return true;
      }

      /// <summary>
      /// Import the XML document
      /// </summary>
      /// <param name="doc"></param>
      /// <returns></returns>
      private bool ImportXml(XElement doc)
      {
         #region Import Version Info
         XElement majorVersionNumber = doc.Element("MajorVersionNumber");
         XElement minorVersionNumber = doc.Element("MinorVersionNumber");
         XElement patchNumber = doc.Element("PatchNumber");
         XElement buildNumber = doc.Element("BuildNumber");
         if (majorVersionNumber == null || minorVersionNumber == null || patchNumber == null || buildNumber == null)
         {
            HasParsingError = true;
            return false;
         }

         MajorVersionNumber = int.Parse(majorVersionNumber.Value);
         MinorVersionNumber = int.Parse(minorVersionNumber.Value);
         PatchNumber = int.Parse(patchNumber.Value);
         BuildNumber = int.Parse(buildNumber.Value);

         #endregion

         #region Import Checksum Info
         if (CompareToVersion(7, 1, 0, 0) < 0)
         {
            HasChecksum = false;
         }
         else
         {
            HasChecksum = true;
         }

         if (HasChecksum)
         {
            // The lambda is the only place where SystemExportChecksum is written from the file; a
            // missing or unreadable element leaves it at 0.
            ImportAttribute(doc, "SystemExportChecksum", x => SystemExportChecksum = x);
         }
         #endregion

         #region Version Checks
         // Both version flags are assigned in every branch, so a second load on the same instance
         // leaves no stale version flag from an earlier file.
         int iCompareVersion = CompareToCurrentVersion();
         if (iCompareVersion < 0)
         {
            // This is an earlier version so will require an upgrade
            HasVersionWarning = true;
            HasVersionError = false;
         }
         else if (iCompareVersion > 0)
         {
            // This version is greater than the actual so cannot be imported
            HasVersionWarning = false;
            HasVersionError = true;
         }
         else
         {
            // This is the same version
            HasVersionWarning = false;
            HasVersionError = false;
         }
         #endregion

         #region Checksum Check
         if (HasChecksum)
         {
            // The recalculated value is stored even when it matches, so both numbers can be shown;
            // a mismatch only warns and does not make ImportXml fail.
            CalculatedChecksum = ChecksumHelper.CalculateSystemChecksum(doc);
            if (CalculatedChecksum == SystemExportChecksum)
            {
               HasChecksumMismatchWarning = false;
            }
            else
            {
               HasChecksumMismatchWarning = true;
            }
         }
         else
         {
            HasChecksumMismatchWarning = false;
         }
         #endregion

         return true;
      }

      /// <summary>
      /// Compare the current header version to a version specified in the parameters
      /// </summary>
      /// <param name="iMajorVersion"></param>
      /// <param name="iMinorVersion"></param>
      /// <param name="iPatchNumber"></param>
      /// <param name="iBuildNumber"></param>
      /// <returns></returns>
      private int CompareToVersion(int iMajorVersion, int iMinorVersion, int iPatchNumber, int iBuildNumber)
      {
         // Major
         int iResult = MajorVersionNumber.CompareTo(iMajorVersion);
         if (iResult != 0)
         {
            return iResult;
         }

         // Minor
         iResult = MinorVersionNumber.CompareTo(iMinorVersion);
         if (iResult != 0)
         {
            return iResult;
         }

         // Patch
         iResult = PatchNumber.CompareTo(iPatchNumber);
         if (iResult != 0)
         {
            return iResult;
         }

         // Build
         iResult = BuildNumber.CompareTo(iBuildNumber);
         if (iResult != 0)
         {
            return iResult;
         }

         return 0;
      }

      /// <summary>
      /// Compare the current header version to the system defines version
      /// </summary>
      /// <returns></returns>
      private int CompareToCurrentVersion()
      {
         // Major
         int iResult = MajorVersionNumber.CompareTo(Convert.ToInt16(SystemDefines.ABW_DB_REQD_MAJOR_VERSION));
         // Same ordering as CompareToVersion, but each required value is first converted with
         // Convert.ToInt16.
         if (iResult != 0)
         {
            return iResult;
         }

         // Minor
         iResult = MinorVersionNumber.CompareTo(Convert.ToInt16(SystemDefines.ABW_DB_REQD_MINOR_VERSION));
         if (iResult != 0)
         {
            return iResult;
         }

         // Patch
         iResult = PatchNumber.CompareTo(Convert.ToInt16(SystemDefines.ABW_DB_REQD_PATCH_VERSION));
         if (iResult != 0)
         {
            return iResult;
         }

         // Build
         iResult = BuildNumber.CompareTo(Convert.ToInt16(SystemDefines.ABW_DB_REQD_BUILD_VERSION));
         if (iResult != 0)
         {
            return iResult;
         }

         return 0;
      }


      /// <summary>
      /// Import an attribute using an input action
      /// </summary>
      /// <param name="attributeElement"></param>
      /// <param name="sElementName"></param>
      /// <param name="action"></param>
      private void ImportAttribute(XElement attributeElement, string sElementName, Action<uint> action)
      {
         // Every early exit still calls the action with 0, so the target property is always
         // written, even when nothing usable is found.
         if (attributeElement == null || string.IsNullOrWhiteSpace(sElementName))
         {
            action((uint)0);
            return;
         }

         XElement varElement = attributeElement.Element(sElementName);

         if (varElement == null)
         {
            action((uint)0);
            return;
         }

         uint id = 0;

         // Find if it is stored as hex or raw uint
         var isHexAttribute = varElement.Attribute("HEX");
         // A HEX attribute that is absent or exactly "false" means decimal, exactly "true" means
         // hex, and any other text, such as "True", yields 0.
         if (isHexAttribute == null || isHexAttribute.Value == "false")
         {
            // Verify it's not empty
            if (string.IsNullOrEmpty(varElement.Value))
            {
               action((uint)0);
               return;
            }

            // Parse id
            if (!uint.TryParse(varElement.Value, out id))
            {
               // Text that is not a plain unsigned decimal, such as a negative or too-large
               // number, yields 0 rather than an exception.
               action((uint)0);
               return;
            }
         }
         else if (isHexAttribute.Value == "true")
         {
            id = ConvertHexHelper.ConvertUIntFromHex(varElement.Value);
         }
         else
         {
            action((uint)0);
            return;
         }

         // Perform the action
         action(id);
      }

      #endregion
   }
}
