using System.Data;
using System.IO;

namespace DalreVan.io
{
    public static class XMLutil
    {
        /// <summary>
        /// Writes the table, with its schema, to folder\name.xml, replacing any earlier file.
        /// </summary>
        public static void WriteXmlToFile(DataTable dt, string folder, string name)
        {
            dt.WriteXml(Path.Combine(folder, name + ".xml"), XmlWriteMode.WriteSchema);
        }
    }
}
