/*
 * Runs the XSDVal program and its XSDUtils class against a small sample schema and two sample
 * documents, one valid and one broken. Each test writes its inputs to disk with Escribir, then
 * checks the returned result or the console text captured by Salida. Some tests go through the
 * program's entry point with command-line switches, and others call Validate or estaEsLaTeka
 * directly. Tests that use the fixed RUTA paths overwrite the same two files, and they share the
 * redirected Console.
 */
using System;
using System.IO;
using Xunit;
using XSDVal.Clases;
using XSDVal.Clases.XSDObjects;

// Las pruebas cambian la salida de Console y escriben los archivos de rutas fijas: ninguna corre a la vez que otra.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace XSDVal.Tests
{
    public class XSDValTests
    {
        const string XSD = @"<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' xmlns='http://hl7.org/fhir'
  targetNamespace='http://hl7.org/fhir' elementFormDefault='qualified'>
  <xs:element name='Paciente'>
    <xs:complexType>
      <xs:sequence>
        <xs:element name='nombre' type='xs:string'/>
        <xs:element name='edad' type='xs:int'/>
      </xs:sequence>
    </xs:complexType>
  </xs:element>
</xs:schema>";
        const string XML_VALIDO = "<Paciente xmlns='http://hl7.org/fhir'><nombre>Ana</nombre><edad>40</edad></Paciente>";
        /// <summary>
        /// This document has two separate faults: "vieja" is not an xs:int, and &lt;extra/&gt; is
        /// not allowed by the sequence. That is why the path-based test expects exactly two
        /// warnings.
        /// </summary>
        const string XML_ROTO = "<Paciente xmlns='http://hl7.org/fhir'><nombre>Ana</nombre><edad>vieja</edad><extra/></Paciente>";

        /// <summary>
        /// The parameterless Validate and estaEsLaTeka read these two paths, so the tests must
        /// write to them before calling either method.
        /// </summary>
        const string RUTA_XSD = @"C:\DevUser\NodeJS\Server\node_modules\Net_XSD_Validator\XSDVal\XSDVal\bin\Debug\XSD\bundle.xsd";
        const string RUTA_XML = @"C:\DevUser\NodeJS\Server\node_modules\Net_XSD_Validator\XSDVal\XSDVal\bin\Debug\XML\xmlRequest.xml";

        static string Escribir(string ruta, string contenido)
        {
            string dir = Path.GetDirectoryName(ruta);
            // A bare file name such as "roto.xml" has an empty directory part, so the check skips
            // it. "Muestras/..." needs its folder created before the write.
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(ruta, contenido);
            return ruta;
        }

        static string Salida(Action accion)
        {
            TextWriter original = Console.Out;
            StringWriter sw = new StringWriter();
            Console.SetOut(sw);
            // The finally block restores the original writer even if the action throws, so later
            // tests do not keep writing into a stale StringWriter.
            try { accion(); }
            finally { Console.SetOut(original); }
            return sw.ToString();
        }

        static string Ejecutar(params string[] args)
        {
            // The arguments are wrapped in object[] so the whole string[] becomes Main's single
            // parameter instead of being spread out as several arguments.
            return Salida(() => typeof(XSDUtils).Assembly.EntryPoint.Invoke(null, new object[] { args }));
        }

        [Fact]
        public void LaLineaDeComandosImprimeLosErroresDelDocumento()
        {
            string xsd = Escribir("Muestras/Paciente.xsd", XSD);
            // The /XSD: switch here is upper-case and the one below is lower-case, so together the
            // two calls check that either spelling is accepted.
            string roto = Ejecutar("/xml:" + Escribir("Muestras/Paciente.xml", XML_ROTO), "/XSD:" + xsd);
            Assert.Contains("ERROR:", roto);
            Assert.Contains("vieja", roto);
            Assert.Contains("extra", roto);

            Assert.Equal("", Ejecutar("/xml:" + Escribir("Muestras/Valido.xml", XML_VALIDO), "/xsd:" + xsd));
        }

        [Fact]
        public void LaLineaDeComandosImprimeElMensajeSiFaltaElXml()
        {
            // A missing XML file should print a message naming the file, without printing any
            // validation errors.
            string salida = Ejecutar("/xml:Muestras/NoExiste.xml", "/xsd:" + Escribir("Muestras/Paciente.xsd", XSD));
            Assert.Contains("NoExiste.xml", salida);
            Assert.DoesNotContain("ERROR:", salida);
        }

        [Fact]
        public void ValidateConRutasDevuelveLosMensajes()
        {
            string xsd = Escribir("esquema.xsd", XSD);
            XsdXmlValidatorResult roto = new XSDUtils().Validate(Escribir("roto.xml", XML_ROTO), xsd, "http://hl7.org/fhir");
            Assert.False(roto.IsValid);
            Assert.Equal(2, roto.Warnings.Count);

            XsdXmlValidatorResult valido = new XSDUtils().Validate(Escribir("valido.xml", XML_VALIDO), xsd, "http://hl7.org/fhir");
            Assert.True(valido.IsValid);
            Assert.Empty(valido.Warnings);
        }

        [Fact]
        public void ValidateLeeLasRutasFijas()
        {
            Escribir(RUTA_XSD, XSD);
            Escribir(RUTA_XML, XML_ROTO);
            // Starting at true means the later Assert.False can only pass if the lambda really
            // assigned Validate's result.
            bool roto = true;
            Assert.Contains("ERROR: ", Salida(() => roto = new XSDUtils().Validate()));
            Assert.False(roto);

            Escribir(RUTA_XML, XML_VALIDO);
            Assert.True(new XSDUtils().Validate());
        }

        [Fact]
        public void EstaEsLaTekaValidaContraLosEsquemasFhir()
        {
            Escribir(RUTA_XML, "<Patient xmlns='http://hl7.org/fhir'><active value='maybe'/></Patient>");
            Assert.Contains("maybe", Salida(() => new XSDUtils().estaEsLaTeka()));

            Escribir(RUTA_XML, "<Patient xmlns='http://hl7.org/fhir'><active value='true'/></Patient>");
            // For a valid resource, estaEsLaTeka prints only a single empty line.
            Assert.Equal(Environment.NewLine, Salida(() => new XSDUtils().estaEsLaTeka()));
        }

        [Fact]
        public void XSDObjectsLeenElEsquemaDelArchivo()
        {
            string xsd = Escribir("objetos.xsd", XSD);
            Assert.Equal("http://hl7.org/fhir", new XSDInclude(xsd).getInclude().Schema.TargetNamespace);
            Assert.Equal("http://hl7.org/fhir", new XSDImport("http://hl7.org/fhir", xsd).getImport().Schema.TargetNamespace);
        }
    }
}
