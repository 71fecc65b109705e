using System;

namespace PriraVik.DataHelper.Translation
{
    [Serializable]
    public class CustomScriptMapping
    {
        public string Name { get; set; }
        public string UniqueID { get; set; }
        public CustomScriptMapping()
        {
            Name = "";
            UniqueID = "";
        }
    }

}
