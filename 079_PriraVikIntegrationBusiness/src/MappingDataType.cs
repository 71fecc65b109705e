using System;
using System.Linq;
using PriraVik.DataHelper.Translation;
using System.Xml.Serialization;
using System.Reflection;
using PriraVik.BusinessObjects;


namespace PriraVik.Integration.Business
{
    /// <summary>
    /// Identifies a type by name strings only, so it serializes as plain text. All three strings
    /// start empty rather than null.
    /// </summary>
    [Serializable]
    public class MappingDataType
    {
        private string _TypeString;
        private string _Assembly;
        private string _CodeBasePath;       //Attempt to load type from list of assemblies.  First It checks complete assembly path (may not equal dll file name)

        public string TypeString
        {
            get { return _TypeString; }
            set { _TypeString = value; }
        }

        public string Assembly
        {
            get { return _Assembly; }
            set { _Assembly = value; }
        }

        public string CodeBasePath
        {
            get { return _CodeBasePath; }
            set { _CodeBasePath = value; }
        }

        public MappingDataType()
        {
            TypeString = "";
            Assembly = "";
            CodeBasePath = "";
        }
    }
}
