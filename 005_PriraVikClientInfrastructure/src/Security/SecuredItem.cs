/*
 * Describes one securable item, identified by KeyName, with a description, a default value, denied
 * entries, disabled and default-allowed flags, and optional database and role IDs. Both
 * constructors create a fresh DeniedItems list and set DefaultAllowed to true and GroupBased to
 * false. IsSet and SelectionFields carry XmlIgnore, so XmlSerializer skips them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PriraVik.Client.Infrastructure.Security
{
    [System.Serializable()]
    public class SecuredItem
    {

        private string _Description;

        private string _KeyName;

        /// <summary>
        /// Both constructors create this list, so it starts empty rather than null; the public
        /// setter can still assign null.
        /// </summary>
        private List<string> _DeniedItems;

        private string _DefaultValue;

        private bool _isDiabled;

        /// <summary>
        /// Null when the item has no database ID; both constructors default it to null.
        /// </summary>
        private int? _DatabaseID;
        private bool _defaultAllowed;
        /// <summary>
        /// Null when no role ID is given, which is the default in both constructors.
        /// </summary>
        private int? _RoleID;
        private bool _GroupBased;

        [XmlIgnore()]
        private bool _isSet;

        [XmlIgnore()]
        private List<SelectionField> _SelectionFields;

        public bool GroupBased
        {
            get { return _GroupBased; }
            set { _GroupBased = value; }
        }
        public int? RoleID
        {
            get { return _RoleID; }
            set { _RoleID = value; }
        }



        public bool DefaultAllowed
        {
            get { return _defaultAllowed; }
            set { _defaultAllowed = value; }
        }

        public int? DatabaseID
        {
            get { return _DatabaseID; }
            set { _DatabaseID = value; }
        }
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public bool IsDiabled
        {
            set { _isDiabled = value; }
            get { return _isDiabled; }
        }

        [XmlIgnore()]
        public List<SelectionField> SelectionFields
        {
            set { _SelectionFields = value; }
            get { return _SelectionFields; }
        }

        [XmlIgnore()]
        public bool IsSet
        {
            set { _isSet = value; }
            get { return _isSet; }
        }


        public string KeyName
        {
            get { return _KeyName; }
            set { _KeyName = value; }
        }

        public string DefaultValue
        {
            get { return _DefaultValue; }
            set { _DefaultValue = value; }
        }

        public List<string> DeniedItems
        {
            get { return _DeniedItems; }
            set { _DeniedItems = value; }
        }


        public SecuredItem()
        {
            IsSet = false;
            KeyName = "";
            DefaultValue = "";
            DeniedItems = new List<string>();
            IsDiabled = false;
            Description = "";
            DefaultAllowed = true;
            RoleID = null;
            DatabaseID = null;
            GroupBased = false;


        }
        /// <summary>
        /// defaultz fills DefaultValue, and isSet, databaseId and roleID pass straight through to
        /// their properties.
        /// </summary>
        public SecuredItem(string key,
                    string description = "",
                    string defaultz = "",
                    bool isDisabled = false,
                    string[] Denied = null,
                    bool isSet = false,
                    int? databaseId = null,
                    int? roleID = null)

        {
            Description = description;
            DatabaseID=databaseId;
            IsSet = isSet;
            KeyName = key;
            DefaultValue = defaultz;
            DeniedItems = new List<string>();           
            IsDiabled = isDisabled;
            // These flags are not parameters, so every item built here starts allowed by default
            // and not group based.
            DefaultAllowed = true;
            RoleID = roleID;
            GroupBased = false;
            // The Denied entries are copied into the new list, so later changes to the array don't
            // reach DeniedItems. For example, Denied {"a","b"} gives two entries, and a null
            // Denied leaves the list empty.
            if (Denied != null)
                DeniedItems.AddRange(Denied);

        }

    }
}
