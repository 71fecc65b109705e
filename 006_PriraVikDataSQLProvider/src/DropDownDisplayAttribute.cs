using System;
using System.Linq;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Any element may carry it, at most once, since AllowMultiple defaults to false.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class DropDownDisplayAttribute : Attribute
    {
        // Private fields.
        private string _name;

        // This constructor defines one required parameter: name.
        public DropDownDisplayAttribute(string name)
        {
            this._name = name;
        }

        // Define Name property.
        public string Name

        {
            get { return this._name; }
            // A named Name argument overrides the constructor's value.
            set => this._name = value;
        }
    }
}
