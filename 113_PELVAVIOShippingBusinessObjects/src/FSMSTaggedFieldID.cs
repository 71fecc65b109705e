/*
 * Attribute giving a name and an implied decimal place count, which defaults to 0. AllowMultiple
 * lets one member carry several such tags.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class FSMSTaggedFieldID : Attribute
    {
        string _name;
        int _impliedDecimalPlaces;
        public string Name { get { return _name; } set { _name = value; } }
        public int ImpliedDecimalPlaces { get { return _impliedDecimalPlaces; } set { _impliedDecimalPlaces = value; } }

        public FSMSTaggedFieldID(string name, int impliedDecimalPlaces=0)
        {
            _name = name;
            _impliedDecimalPlaces = impliedDecimalPlaces;
        }
    }
}
