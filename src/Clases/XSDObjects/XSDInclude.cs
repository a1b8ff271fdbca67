/*
 * Wraps an XmlSchemaInclude that the constructor builds with the given location, reading that
 * schema file at once; getInclude hands back that single object.
 */
using System.Xml.Schema;

namespace XSDVal.Clases.XSDObjects
{
    public class XSDInclude
    {
        public string SchemaLocation { get; set; }

        private XmlSchemaInclude include = null;
        public XSDInclude(string schemaLocation)
        {
            SchemaLocation = schemaLocation;
            include = new XmlSchemaInclude();
            include.SchemaLocation = SchemaLocation;
            include.Schema = new XDSSchema().getSchema(schemaLocation);
        }

        public XmlSchemaInclude getInclude() {
            return include;
        }
    }
}
