// Stand-in for Hl7.Fhir.Serialization.FhirParser, which no served version of the FHIR SDK still
// has: only the member XSDUtils calls, handing on to the SDK's own XML parsing.
using System.Xml.Linq;
using Hl7.Fhir.Utility;

namespace Hl7.Fhir.Serialization
{
    public static class FhirParser
    {
        public static XDocument XDocumentFromXml(string xml)
        {
            return SerializationUtil.XDocumentFromXmlText(xml);
        }
    }
}
