/*
 * Holds the same three settings that TextManipulation.Split takes as parameters. Index counts from
 * 1, so by default only the first piece is selected and returned.
 */
using System;



using System.Xml.Serialization;


namespace PriraVik.DataHelper.Translation
{
    [Serializable()]
    public class SplitSettings
    {
        public string SplitValue
        {
            get;
            set;
        }
        public int Index
        {
            get;
            set;
        }
        public bool ReturnEverythingafterIndex
        {
            get;
            set;
        }
        public SplitSettings()
        {
            SplitValue = "";
            Index = 1;
            ReturnEverythingafterIndex = false;
        }
    }
}
