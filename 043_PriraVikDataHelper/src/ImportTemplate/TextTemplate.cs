/*
 * Describes a text manipulation import template; each new instance gets a freshly generated GUID
 * string as its ManipulationGUID.
 */
using System;

namespace PriraVik.DataHelper.ImportTemplate
{
    public class TextTemplate : ImportTemplate
    {
        public const string FileEnding = "_TextManipulationTemplate.XML";

        public string ManipulationGUID { get; set; }
        public TextTemplate()
            : base()
        {
            ManipulationGUID = Guid.NewGuid().ToString();
        }
    }
}
