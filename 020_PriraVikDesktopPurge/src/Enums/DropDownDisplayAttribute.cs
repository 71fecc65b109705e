/*
 * Defines an attribute, allowed on any code element, that carries a single display name string,
 * which can be replaced later through Name.
 */
using System;

namespace PriraVik.Desktop.Purge.Enums
{
    [AttributeUsage(AttributeTargets.All)]
    public class DropDownDisplayAttribute : Attribute
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// The name is stored without any check, so a null argument comes back from Name as null.
        /// </summary>
        public DropDownDisplayAttribute(string name)
        {
            _name = name;
        }
    }
}
