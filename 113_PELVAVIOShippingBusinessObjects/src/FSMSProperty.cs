/*
 * Attribute carrying one settable name. It can be applied to any code element, but only once per
 * target.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [AttributeUsage(AttributeTargets.All)]
    public class FSMSProperty : Attribute
    {
        string _name;
        public string Name { get { return _name; } set { _name = value; } }
        public FSMSProperty(string name)
        {
            _name = name;
        }
    }
}
