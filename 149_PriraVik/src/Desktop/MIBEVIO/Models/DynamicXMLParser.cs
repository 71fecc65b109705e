using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Xml.Linq;

namespace PriraVik.Desktop.MIBEVIO.Models
{
    /// <summary>
    /// Reads a legacy settings or profile file by element name: dx.Name is the list of every
    /// element called Name anywhere in the document (empty when there is none), and each item's
    /// Value is its text.
    /// </summary>
    public class DynamicXMLParser : DynamicObject
    {
        private readonly XElement _element;

        public DynamicXMLParser(string xml)
            : this(XElement.Parse(xml))
        {
        }

        private DynamicXMLParser(XElement element)
        {
            _element = element;
        }

        public string Value
        {
            get { return _element.Value; }
        }

        public List<DynamicXMLParser> Elements(string name)
        {
            return _element.Descendants(name).Select(e => new DynamicXMLParser(e)).ToList();
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            result = Elements(binder.Name);
            return true;
        }
    }
}
