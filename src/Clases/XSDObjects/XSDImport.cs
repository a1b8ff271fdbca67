/*
 * Wraps an XmlSchemaImport that is built once, in the constructor. The namespace and location are
 * copied onto it, and the schema file is read straight away through XDSSchema, so file access
 * happens at construction.
 */
using System.Xml.Schema;

namespace XSDVal.Clases.XSDObjects
{
    public class XSDImport
    {
        public string Namespace { get; set; }
        public string SchemaLocation { get; set; }

        private XmlSchemaImport import = null;

        public XSDImport(string nameSpace, string schemaLocation)
        {
            Namespace = nameSpace;

            SchemaLocation = schemaLocation;
            import = new XmlSchemaImport();
            import.Namespace = nameSpace;
            import.SchemaLocation = SchemaLocation;
            import.Schema = new XDSSchema().getSchema(schemaLocation);
        }
        /// <summary>
        /// Returns the same instance on every call; setting the properties later does not change
        /// it.
        /// </summary>
        public XmlSchemaImport getImport()
        {
            return import;
        }

    }
}
