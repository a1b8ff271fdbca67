/*
 * Parses an XSD file into an XmlSchema, with the reader's resolution of external resources
 * switched off.
 */
using System.Xml;
using System.Xml.Schema;

namespace XSDVal.Clases.XSDObjects
{
    public class XDSSchema
    {
        public XmlSchema getSchema(string pathFile)
        {
            using XmlTextReader xtr = new XmlTextReader(pathFile);
            xtr.XmlResolver = null;
            // Because a handler is given, schema errors go to the empty callback instead of being
            // thrown.
            return System.Xml.Schema.XmlSchema.Read(
                xtr,
                new ValidationEventHandler(ValidationCallback));
        }
        private static void ValidationCallback(object sender, ValidationEventArgs args)
        {
        }
    }
}
