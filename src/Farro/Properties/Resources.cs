/*
 * Each property reads its embedded .docx template again on every access and returns a new byte
 * array. The resource name is built as "Farro.Resources." plus the name plus ".docx". If no
 * resource has that name, the stream is null and CopyTo throws.
 */
using System.IO;

namespace Farro.Properties
{
    /// <summary>
    /// The Word report templates, embedded in the assembly from Resources/*.docx.
    /// </summary>
    internal static class Resources
    {
        internal static byte[] fplate_report_template { get { return Read("fplate_report_template"); } }
        internal static byte[] rbeam_report_template { get { return Read("rbeam_report_template"); } }
        internal static byte[] rcolumn_report_template { get { return Read("rcolumn_report_template"); } }
        internal static byte[] tbeam_report_template { get { return Read("tbeam_report_template"); } }
        internal static byte[] wall_report_template { get { return Read("wall_report_template"); } }

        private static byte[] Read(string name)
        {
            using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("Farro.Resources." + name + ".docx"))
            using (MemoryStream memory = new MemoryStream())
            {
                // MemoryStream.ToArray gives a fresh copy, so a caller may change the bytes
                // without affecting later reads.
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }
    }
}
