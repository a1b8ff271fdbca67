/*
 * Outcome of Validate: overall validity plus the text of both warnings and errors.
 */
using System.Collections.Generic;

namespace XSDVal.Clases
{
    public class XsdXmlValidatorResult
    {
        public List<string> Warnings { get; set; }
        public bool IsValid { get; set; }
    }
}
