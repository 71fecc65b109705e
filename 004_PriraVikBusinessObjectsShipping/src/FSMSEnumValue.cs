/*
 * Two attribute types that attach a text name to code elements. FSMSEnumValue's Name is what
 * GetFSMSEnumValue returns for an enum member, and FSMSEnumValue also carries a Carrier value.
 */
using System;

namespace PriraVik.BusinessObjects.Shipping
{
    [AttributeUsage(AttributeTargets.All)]
    public class FSMSEnumValue : Attribute
    {

        private string _name;
        private CarrierType _Carrier;

        public CarrierType Carrier
        {
            get { return _Carrier; }
            set { _Carrier = value; }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }


        public FSMSEnumValue(string name)
        {
            _name = name;
            // Carrier stays None unless the attribute usage sets it as a named argument.
            _Carrier = CarrierType.None;
        }

    }

    [AttributeUsage(AttributeTargets.All)]
    public class FSMSProperty : Attribute
    {

        private string _name;

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// The name is the only constructor argument, so every usage must supply one.
        /// </summary>
        public FSMSProperty(string name)
        {
            _name = name;
        }
    }
}
