/*
 * Attribute carrying a display name, usable on any target; the name given to the constructor can
 * be changed later through the Name setter.
 */
using System;
using System.Linq;

namespace PriraVik.Reporting.Service
{
    [AttributeUsage(AttributeTargets.All)]
    public class DropDownDisplayAttribute : System.Attribute
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public DropDownDisplayAttribute(string name)
        {
            _name = name;
        }
    }
}
