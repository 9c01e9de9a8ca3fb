using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Xsl;

namespace BELNETEC.BrDR.Domain.VersionConvert
{
    /// <summary>
    /// Converts an exported file of an older database version: the conversion database (VersionConversionDatabase.xml)
    /// lists steps <c>&lt;Conversion From="7.1.0.0" To="7.2.0.1" Xslt="file.xslt"/&gt;</c>, each an XSL transform (next to
    /// the database) of a file of one version into the next, and the engine chains them from the file's version to the target.
    /// Convert returns 0 when converted, 1 when no chain of steps leads to the target, 2 when the conversion database cannot
    /// be read, 3 when a step fails, 4 on any other error and 5 for invalid arguments.
    /// </summary>
    public class CVersionConversionEngine
    {
        private string m_sDatabaseFilePath;

        public void SetVersionConversionDriver(string sDatabaseFilePath) => m_sDatabaseFilePath = sDatabaseFilePath;

        public int Convert(string sSourceFilePath, string sTargetVersion, string sTargetFilePath, object progress, object cancel)
        {
            if (string.IsNullOrEmpty(sSourceFilePath) || string.IsNullOrEmpty(sTargetVersion) || string.IsNullOrEmpty(sTargetFilePath) || !File.Exists(sSourceFilePath))
                return 5;
            XElement database;
            try
            {
                database = XElement.Load(m_sDatabaseFilePath);
            }
            catch (Exception)
            {
                return 2;
            }
            try
            {
                var document = XDocument.Load(sSourceFilePath);
                var sVersion = (string)document.Root.Attribute("Version");
                while (sVersion != sTargetVersion)
                {
                    var step = database.Elements("Conversion").FirstOrDefault(c => (string)c.Attribute("From") == sVersion);
                    if (step == null)
                        return 1;
                    try
                    {
                        var transform = new XslCompiledTransform();
                        transform.Load(Path.Combine(Path.GetDirectoryName(m_sDatabaseFilePath), (string)step.Attribute("Xslt")));
                        var converted = new XDocument();
                        using (var writer = converted.CreateWriter())
                            transform.Transform(document.CreateReader(), writer);
                        document = converted;
                        sVersion = (string)step.Attribute("To");
                        document.Root.SetAttributeValue("Version", sVersion);
                    }
                    catch (Exception)
                    {
                        return 3;
                    }
                }
                document.Save(sTargetFilePath);
                return 0;
            }
            catch (Exception)
            {
                return 4;
            }
        }
    }
}
