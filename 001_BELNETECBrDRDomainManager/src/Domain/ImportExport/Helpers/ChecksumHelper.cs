using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace BELNETEC.BrDR.Domain.ImportExport.Helpers
{
    /// <summary>
    /// The checksum of a library or system export file: a CRC-32 of the names, attributes and text of every element of the
    /// document but the checksum element itself, so that the document as it is saved and the file read back give the same
    /// value, and any change to the data gives another.
    /// </summary>
    public static class ChecksumHelper
    {
        private static readonly uint[] s_CrcTable = Enumerable.Range(0, 256).Select(n =>
        {
            uint c = (uint)n;
            for (int k = 0; k < 8; k++)
                c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            return c;
        }).ToArray();

        public static uint CalculateLibraryChecksum(XElement doc) => Calculate(doc, "LibraryExportChecksum");

        public static uint CalculateSystemChecksum(XElement doc) => Calculate(doc, "SystemExportChecksum");

        private static uint Calculate(XElement doc, string sChecksumElementName)
        {
            var content = new StringBuilder();
            foreach (var element in doc.DescendantsAndSelf().Where(e => e.Parent != doc || e.Name != sChecksumElementName))
            {
                content.Append('<').Append(element.Name.LocalName);
                foreach (var attribute in element.Attributes())
                    content.Append(' ').Append(attribute.Name.LocalName).Append("=\"").Append(attribute.Value).Append('"');
                content.Append('>');
                foreach (var text in element.Nodes().OfType<XText>())
                    content.Append(text.Value.Replace("\r", ""));
            }

            uint crc = 0xFFFFFFFF;
            foreach (byte b in Encoding.UTF8.GetBytes(content.ToString()))
                crc = s_CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return ~crc;
        }
    }
}
