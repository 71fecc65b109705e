/*
 * Pairs a string key with a name, and both default to empty strings.
 */
using System;
using System.Xml.Serialization;


namespace PriraVik.Client.Infrastructure.Security
{
    [System.Serializable()]
    public class SelectionField
    {
        private string _Key;

        private string _Name;

        public string Key
        {
            get { return _Key; }
            set { _Key = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public SelectionField()
        {
            _Key = "";
            _Name = "";
        }

        /// <summary>
        /// A call with no arguments binds to the parameterless constructor, since C# prefers it
        /// over filling in defaults. Both give empty strings either way.
        /// </summary>
        public SelectionField(string key = "", string name = "")
        {
            _Key = key;
            _Name = name;
        }
    }
}
