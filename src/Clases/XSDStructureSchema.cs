/*
 * Holds a target namespace, an XSD path and XML content for one schema; the public XMLSchema field
 * starts null and the constructor never sets it.
 */
using System.Xml.Schema;

namespace XSDVal.Clases
{
    public class XSDStructureSchema
    {
        public string TargetNameSpace { get; set; } 
        public string XsdFilePath { get; set; }
        public string ContentXML { get; set; }
        public XmlSchema XMLSchema = null;

        public XSDStructureSchema(string _targetNameSapace, string _xsdFilePath,  string _contentXML)
        {
            TargetNameSpace = _targetNameSapace;
            XsdFilePath = _xsdFilePath ;
            ContentXML = _contentXML ;
        }
    }
}
