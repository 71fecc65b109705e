/*
 * Attribute that attaches a settable display name to any code element.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [AttributeUsage(AttributeTargets.All)]
    public class DropDownDisplayAttribute : Attribute
    {
        string _name;
        public string Name { get { return _name; } set { _name = value; } }

        public DropDownDisplayAttribute(string name)
        {
            _name = name;
        }
    }
}
