using System;
using XSDVal.Clases;

namespace XSDVal
{
    class Program
    {
        static void Main(string[] args)
        {
            XSDUtils x = new XSDUtils();
            string xml = "";
            string xsd = "";
            // Arguments are lowercased before matching, so the /xml: and /xsd: prefixes are
            // case-insensitive; the paths are taken from the arguments as typed.
            foreach (string s in args) {
                string arg = s.ToLower();
                if (arg.IndexOf("/xml:") == 0) xml = s.Substring(5) ;
                else if (arg.IndexOf("/xsd:") == 0) xsd = s.Substring(5);
            }
            try
            {
                
                // A missing switch leaves the path as an empty string and passes it on as is.
                string logs = x.ValidateXMLWithXSD(xml, xsd);

                if ( logs != "")  Console.WriteLine(logs);
            }
            catch (System.IO.IOException e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }
}
