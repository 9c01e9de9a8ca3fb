using BELNETEC.BrDR.Domain.ImportExport.Helpers;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Sys.Error;
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace BELNETEC.BrDR.Domain.Manager.LibraryImportExport
{
    /// <summary>
    /// The export summary information for the Library File
    /// </summary>
    public class LibraryImportExportHeader
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public LibraryImportExportHeader()
        {
            // All four validation flags start false, so a header that was never loaded reports no
            // warnings or errors through HasValidationWarningsOrErrors.
            HasChecksumMismatchWarning = false;
            HasVersionWarning = false;
            HasVersionError = false;
            HasParsingError = false;

            // Both checksums start at zero so they compare equal until a 7.1 or later file is read
            // and both are set.
            LibraryExportChecksum = 0;
            CalculatedChecksum = 0;

            HasChecksum = false;
        }

        /// <summary>
        /// The major version of the export file
        /// </summary>
        public int MajorVersionNumber { get; private set; }

        /// <summary>
        /// The minor version of the export file
        /// </summary>
        public int MinorVersionNumber { get; private set; }

        /// <summary>
        /// The patch number of the export file
        /// </summary>
        public int PatchNumber { get; private set; }

        /// <summary>
        /// The build number of the export file
        /// </summary>
        public int BuildNumber { get; private set; }

        /// <summary>
        /// The checksum for the exported library items
        /// </summary>
        public uint LibraryExportChecksum { get; private set; }

        /// <summary>
        /// The calculated checksum for checking against the one when the export was performed
        /// </summary>
        public uint CalculatedChecksum { get; private set; }

        /// <summary>
        /// The checksum is part of the version 7.1 and above library export files
        /// </summary>
        public bool HasChecksum { get; private set; }

        /// <summary>
        /// The version string of the export file in the format MAJOR.MINOR.PATCH.BUILD
        /// </summary>
        public string VersionString { get { return String.Format("{0}.{1}.{2}.{3}", MajorVersionNumber, MinorVersionNumber, PatchNumber, BuildNumber); } }

        /// <summary>
        /// There is a checksum mismatch warning data was changed in an exported file
        /// </summary>
        public bool HasChecksumMismatchWarning { get; private set; }

        /// <summary>
        /// There is a warning on the export file version
        /// The file is older then the current version
        /// The export file is not supported and will not be imported
        /// </summary>
        public bool HasVersionWarning { get; private set; }

        /// <summary>
        /// There is an error on the export file version
        /// The export file version is newer then the current BrDR software
        /// The export file is not supported and will not be imported
        /// </summary>
        public bool HasVersionError { get; private set; }

        /// <summary>
        /// There is an error parsing the export file
        /// The export file is not supported and will not be imported
        /// </summary>
        public bool HasParsingError { get; private set; }

        /// <summary>
        /// This export file has validation Warnings or Errors
        /// </summary>
        public bool HasValidationWarningsOrErrors
        {
            // Any one of the four flags makes the file count as invalid; order does not matter
            // because every branch returns true.
            get
            {
                if (HasChecksumMismatchWarning)
                { return true; }

                if (HasVersionWarning)
                { return true; }

                if (HasVersionError)
                { return true; }

                if (HasParsingError)
                { return true; }

                return false;
            }
        }

        /// <summary>
        /// Load the data from an xlm file
        /// </summary>
        /// <param name="sFilePath">The path to the file containing the export data</param>
        /// <returns></returns>
        public bool Load(string sFilePath)
        {
            XElement xmlDoc;

            try
            {
                // A missing file returns false without setting HasParsingError, so callers cannot
                // tell it apart from a load exception by the flags alone.
                if (File.Exists(sFilePath) == false)
                { return false; } // File was not found

                xmlDoc = XElement.Load(sFilePath);

                if (xmlDoc == null)
                { return false; } // Error loading xml document

                // ImportXml already sets HasParsingError when version elements are missing;
                // setting it here also covers any future false return.
                if (ImportXml(xmlDoc) == false)
                {
                    HasParsingError = true;
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Malformed XML or a non-numeric version element throws here; the error is logged
                // and false is returned, but HasParsingError stays false.
                SysError.Add("Error opening system import file!", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Import the data from the xlm document
        /// </summary>
        /// <param name="doc">The xlm document</param>
        /// <returns>true = success, false ==> parsing error</returns>
        private bool ImportXml(XElement doc)
        {
            // Version elements are looked up as direct children of the root; a nested or
            // misspelled element counts as missing.
            XElement xMajorVersionNumber = doc.Element("MajorVersionNumber");
            XElement xMinorVersionNumber = doc.Element("MinorVersionNumber");
            XElement xPatchNumber = doc.Element("PatchNumber");
            XElement xBuildNumber = doc.Element("BuildNumber");

            // Validate the version number
            if (xMajorVersionNumber == null || xMinorVersionNumber == null || xPatchNumber == null || xBuildNumber == null)
            {
                HasParsingError = true;
                return false; // parsing error
            }

            // Get the version
            MajorVersionNumber = int.Parse(xMajorVersionNumber.Value);
            // int.Parse throws on empty or non-numeric text, which escapes to the catch in Load
            // rather than setting HasParsingError.
            MinorVersionNumber = int.Parse(xMinorVersionNumber.Value);
            PatchNumber = int.Parse(xPatchNumber.Value);
            BuildNumber = int.Parse(xBuildNumber.Value);

            if (CompareToVersion(7, 1, 0, 0) < 0)
            { // The current version is less then the Version 7.1 export version
                HasChecksum = false;
            }
            else
            { // A Version 7.1 or higher export version
                HasChecksum = true;
            }

            // Get the export checksum if there is one set
            if (HasChecksum)
            {
                // A missing, empty or unparsable checksum element leaves LibraryExportChecksum at
                // zero, which later shows as a mismatch unless the calculated value is also zero.
                this.ImportAttribute(doc, "LibraryExportChecksum", (hexString) =>
                {
                    this.LibraryExportChecksum = hexString;
                });
            }

            // Compare the version number to see if we can import this file
            var compareVersion = this.CompareToCurrentVersion();
            if (compareVersion < 0)
            { // The export file version is less then the current version
                HasVersionWarning = true;
                HasVersionError = false;
            }
            else if (compareVersion > 0)
            { // The export file version is newer then the current version
                HasVersionWarning = false;
                HasVersionError = true;
            }
            else
            { // It is the same version
                HasVersionWarning = false;
                HasVersionError = false;
            }

            // Calculate a checksum based on the xml data if the export version has a checksum 
            if (HasChecksum)
            {
                // The checksum is calculated over the whole loaded element, so any edit to the
                // file's data makes this differ from the stored value.
                CalculatedChecksum = ChecksumHelper.CalculateLibraryChecksum(doc);

                if (CalculatedChecksum == LibraryExportChecksum)
                { // Checksums are equal
                    HasChecksumMismatchWarning = false;
                }
                else
                { // Checksums don't match - data altered
                    HasChecksumMismatchWarning = true;
                }
            }
            else
            {
                // Files older than 7.1 carry no checksum, so they can never raise a mismatch
                // warning.
                HasChecksumMismatchWarning = false;
            }

            // Version and checksum problems still return true; they are reported only through the
            // flags.
            return true;
        }

        /// <summary>
        /// Compare the given version to this export files version
        /// </summary>
        /// <param name="iMajorVersion">the major version of the compare to version</param>
        /// <param name="iMinorVersion">the minor version of the compare to version</param>
        /// <param name="iPatchNumber">the patch version of the compare to version</param>
        /// <param name="iBuildNumber">the build version of the compare to version</param>
        /// <returns>less then zero compare less, zero if there the same, greater then zero if compare greater</returns>
        private int CompareToVersion(int iMajorVersion, int iMinorVersion, int iPatchNumber, int iBuildNumber)
        {
            // Compare the major version numbers
            int iCompareMajorNumber = this.MajorVersionNumber.CompareTo(iMajorVersion);
            if (iCompareMajorNumber != 0)
            {
                return iCompareMajorNumber;
            }

            // Compare the minor version numbers
            int iCompareMinorNumber = this.MinorVersionNumber.CompareTo(iMinorVersion);
            if (iCompareMinorNumber != 0)
            {
                return iCompareMinorNumber;
            }

            // Compare the patch version numbers
            int iComparePatchNumber = this.PatchNumber.CompareTo(iPatchNumber);
            if (iComparePatchNumber != 0)
            {
                return iComparePatchNumber;
            }

            // Compare the build version numbers
            int iCompareBuildNumber = this.BuildNumber.CompareTo(iBuildNumber);
            if (iCompareBuildNumber != 0)
            {
                return iCompareBuildNumber;
            }

            // Zero only when all four parts are equal.
            return 0;
        }

        /// <summary>
        /// Compare the export version to the current import version
        /// </summary>
        /// <returns></returns>
        private int CompareToCurrentVersion()
        {
            // Compare the major version numbers
            int iCompareMajorNumber = this.MajorVersionNumber.CompareTo(Convert.ToInt16(SystemDefines.ABW_DB_REQD_MAJOR_VERSION));
            // The installed version parts come from SystemDefines and are converted with
            // Convert.ToInt16, so each must be text or a number that fits in a short, or this
            // throws.
            if (iCompareMajorNumber != 0)
            {
                return iCompareMajorNumber;
            }

            // Compare the minor version numbers
            int iCompareMinorNumber = this.MinorVersionNumber.CompareTo(Convert.ToInt16(SystemDefines.ABW_DB_REQD_MINOR_VERSION));
            if (iCompareMinorNumber != 0)
            {
                return iCompareMinorNumber;
            }

            // Compare the patch version numbers
            int iComparePatchNumber = this.PatchNumber.CompareTo(Convert.ToInt16(SystemDefines.ABW_DB_REQD_PATCH_VERSION));
            if (iComparePatchNumber != 0)
            {
                return iComparePatchNumber;
            }

            // Compare the build version numbers
            int iCompareBuildNumber = this.BuildNumber.CompareTo(Convert.ToInt16(SystemDefines.ABW_DB_REQD_BUILD_VERSION));
            if (iCompareBuildNumber != 0)
            {
                return iCompareBuildNumber;
            }

            return 0;
        }

        /// <summary>
        /// Import the attribute from the xml file
        /// </summary>
        /// <param name="attributeElement"></param>
        /// <param name="sElementName"></param>
        /// <param name="action"></param>
        private void ImportAttribute(XElement attributeElement, string sElementName, Action<uint> action)
        {
            // Every failure path calls the action with zero instead of skipping it, so the target
            // value is always overwritten.
            if (attributeElement == null || String.IsNullOrWhiteSpace(sElementName))
            {
                action(0);
                return;
            }

            // Get the element
            XElement element = attributeElement.Element(sElementName);

            if (element == null)
            {
                action(0);
                return;
            }

            uint iValue = 0;

            // Check if it is hex or decimal
            XAttribute hexAttributeElement = element.Attribute("HEX");
            // Without a HEX attribute, or with HEX="false", the text is read as decimal; the
            // comparison is case-sensitive, so "False" or "TRUE" falls to the zero branch.
            if (hexAttributeElement == null || hexAttributeElement.Value == "false")
            { // Decimal Number
                // Check for empty string
                if (String.IsNullOrEmpty(element.Value))
                {
                    action(0);
                    return;
                }

                // Check if there is a valid or not valid number string
                if (!uint.TryParse(element.Value, out iValue))
                {
                    action(0);
                    return;
                }
            }
            else if (hexAttributeElement.Value == "true")
            { // It is a hex number
                // Hex text is converted by ConvertHexHelper without the empty or invalid checks
                // used for decimals.
                iValue = ConvertHexHelper.ConvertUIntFromHex(element.Value);
            }
            else
            {
                action(0);
                return;
            }

            action(iValue);
        }
    }
}
