/*
 * Validates XML against XSD schemas in several ways. It can check a FHIR-parsed document against a
 * prepared schema set, or a fixed file pair through the older validating reader. It can also check
 * files at given paths through XmlReaderSettings, returning an XsdXmlValidatorResult, or check an
 * XmlDocument, which is the path Program uses through ValidateXMLWithXSD. Helpers load XmlSchema,
 * import and include objects, while handlers either print messages or record them in state that
 * Validate() resets on each run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;


// *** para cargar el schema del DAV *****
using Hl7.Fhir.Specification.Source;
// para parsear el xml
using Hl7.Fhir.Serialization;

namespace XSDVal.Clases
{

    public class XSDUtils
    {

        public void estaEsLaTeka()
        {
            String contenido = File.ReadAllText(@"C:\DevUser\NodeJS\Server\node_modules\Net_XSD_Validator\XSDVal\XSDVal\bin\Debug\XML\xmlRequest.xml");
            XDocument xdoc = FhirParser.XDocumentFromXml(contenido);

            String message = null;

            // Each message is appended followed by a blank line; if no event arrives, message
            // stays null and WriteLine prints only a newline.
            xdoc.Validate(SchemaCollection.ValidationSchemaSet, (source, args) =>
            {
                message = message + args.Message + Environment.NewLine + Environment.NewLine;
            });
            Console.WriteLine(message);
        }

        private static string logs = "";

        /// <summary>
        /// Shared by Validate() and ValidationError: the handler writes them and Validate() resets
        /// them at the start of each run.
        /// </summary>
        private bool isValid;
        private List<String> exceptionList;

        public bool Validate()
        {
            isValid = true;
            // The list must exist before the schema is read, because ValidationError already
            // handles schema-reading errors and adds to it.
            exceptionList = new List<string>();

            XmlTextReader xtr;

            //----------------- para cargar el XSD --------
            XmlSchema xmlSchema;
            XmlSchemaCollection xmlScmCln = new XmlSchemaCollection();
            xtr = new XmlTextReader(@"C:\DevUser\NodeJS\Server\node_modules\Net_XSD_Validator\XSDVal\XSDVal\bin\Debug\XSD\bundle.xsd");


            xmlSchema = XmlSchema.Read(xtr, new ValidationEventHandler(ValidationError));
            xtr.Close();
            xmlScmCln.Add(xmlSchema);

            //----------------- para cargar el XML --------
            xtr = new XmlTextReader(@"C:\DevUser\NodeJS\Server\node_modules\Net_XSD_Validator\XSDVal\XSDVal\bin\Debug\XML\xmlRequest.xml");
            XmlValidatingReader validador = new XmlValidatingReader(xtr);
            validador.ValidationEventHandler += new ValidationEventHandler(ValidationError);
            validador.Schemas.Add(xmlScmCln);

            // Validation runs as the reader advances, so the whole document is read to trigger
            // every check.
            while (validador.Read())
            {
            }
            validador.Close();

            return isValid;
        }
        //---------------------------------------------------------

        private void ValidationError(object sender, ValidationEventArgs e)
        {
            // Any event, warning or error, marks the run invalid.
            isValid = false;
            exceptionList.Add(e.Exception.Message);
            
            Console.WriteLine("ERROR: " + e.Exception.Message);
            Console.WriteLine(" ");

        }
        //---------------------------------------------------------

        public XsdXmlValidatorResult Validate(string xmlPath, string xsdPath, string xsdNameSpace)
        {
            // Warnings collects messages of every severity, but only errors clear IsValid; for
            // example, one warning plus one error gives two entries and IsValid false.
            var result = new XsdXmlValidatorResult();
            result.Warnings = new List<string>();
            result.IsValid = true;

            var settings = new XmlReaderSettings();
            settings.ValidationType = ValidationType.Schema;
            // Inline schemas and xsi:schemaLocation hints in the document are loaded too, so
            // checks can use schemas besides xsdPath.
            settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessInlineSchema;
            settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessSchemaLocation;

            // A null namespace takes the target namespace declared inside the XSD file.
            settings.Schemas.Add(null, xsdPath);

            settings.ValidationEventHandler += (sender, args) =>
            {
                switch (args.Severity)
                {
                    case XmlSeverityType.Warning:

                        result.Warnings.Add(args.Message);
                        break;

                    case XmlSeverityType.Error:

                        result.IsValid = false;
                        result.Warnings.Add(args.Message);
                        break;
                }
            };

            // Reading to the end drives validation; well-formedness errors throw XmlException
            // instead of reaching the handler.
            using var reader = XmlReader.Create(xmlPath, settings);
            while (reader.Read())
            {
                //nothing
            }
            return result;
        }
        //---------------------------------------------------------

        private static void ValidationEventHandle(object sender, ValidationEventArgs args)
        {
            if (args.Severity == XmlSeverityType.Warning)
                Console.Write("WARNING: ");
            else if (args.Severity == XmlSeverityType.Error)
                Console.Write("ERROR: ");

            Console.WriteLine(args.Message);
        }

        //------------------
        private XmlSchema getSchema(string pathFile)
        {
            using XmlTextReader xtr = new XmlTextReader(pathFile);
            // Loads the schema the same way XDSSchema.getSchema does, but ValidationCallback
            // prints the schema errors instead of ignoring them.
            xtr.XmlResolver = null;
            return System.Xml.Schema.XmlSchema.Read(xtr, new ValidationEventHandler(ValidationCallback));
        }

        private XmlSchemaImport getSchemaImport(string nameSpace, string pathFile)
        {
            // The import carries the namespace and the already-read schema; its SchemaLocation is
            // left unset.
            System.Xml.Schema.XmlSchemaImport import = new System.Xml.Schema.XmlSchemaImport();
            import.Namespace = nameSpace;
            import.Schema = getSchema(pathFile);
            return import;
        }

        public string ValidateXMLWithXSD(string xmlFilePath, string xsdPath)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // With no resolver, loading fetches no external DTDs or entities.
            doc.XmlResolver = null;

            doc.Load(xmlFilePath);

            System.Xml.Schema.XmlSchemaSet schemas = new System.Xml.Schema.XmlSchemaSet();

            System.Xml.Schema.XmlSchema sch = getSchema(xsdPath);
            // The target namespace is overwritten with a fixed value whatever the file declares,
            // so document elements must be in that namespace to match.
            sch.TargetNamespace = "http://hl7.org/fhir";

            // Each stage returns its XmlSchemaException message under its own label (er1, er2,
            // er3), so the caller can tell which step failed.
            try
            {
                schemas.Add(sch);
            }
            catch ( XmlSchemaException er1)
            {
                return "er1.Message = " + er1.Message;
            }

            // Compile is outside any try, so its XmlSchemaException reaches the caller; Program
            // catches only IOException.
            schemas.Compile();

            try
            {
                doc.Schemas.Add(schemas);
            }
            catch (XmlSchemaException er2)
            {
                return "er2.Message = " + er2.Message;
            }

            try
            {
                // With a handler supplied, validation errors are printed rather than thrown, so an
                // invalid document still ends in an empty return.
                doc.Validate(new System.Xml.Schema.ValidationEventHandler(ValidationCallback));
            }
            catch (XmlSchemaException er3)
            {
                return "er3.Message = " + er3.Message;
            }

            // An empty string means no exception was caught, not that the document is valid.
            return "";

        }

        /// <summary>
        /// Builds one XSDInclude per name by plain concatenation, so the root must end with a
        /// separator: "schemas/" + "a.xsd" gives "schemas/a.xsd". Each schema file is read while
        /// the list is built.
        /// </summary>
        private List<XSDObjects.XSDInclude> listIncludes(string pathRaiz, List<string> XSDFiles)
        {
            List<XSDObjects.XSDInclude> list = new List<XSDObjects.XSDInclude> ();
            foreach (string s in XSDFiles)
            {
                list.Add(new XSDObjects.XSDInclude(pathRaiz + s));
            }
            return list;
        }

        private static void RecurseExternals(XmlSchema schema)
        {
            // Includes holds include, import and redefine entries; each location is printed when
            // set, and an import also prints its namespace.
            foreach (XmlSchemaExternal e in schema.Includes)
            {
                if (e.SchemaLocation != null)
                {
                    Console.WriteLine("External SchemaLocation: {0}", e.SchemaLocation);
                }
                if (e is XmlSchemaImport i)
                {
                    Console.WriteLine("Imported namespace: {0}", i.Namespace);
                }
                if (e.Schema != null)
                {
                }
            }
        }
        //---------------


        //----------------
        private static void ValidationCallback(object sender, ValidationEventArgs args)
        {
            // Only warnings and errors are printed, each followed by an extra newline.
            if (args.Severity == XmlSeverityType.Warning)
                Console.WriteLine("WARNING:" + args.Message + System.Environment.NewLine);
            else if (args.Severity == XmlSeverityType.Error)
                Console.WriteLine("ERROR:" + args.Message + System.Environment.NewLine);
        }
    }

}
