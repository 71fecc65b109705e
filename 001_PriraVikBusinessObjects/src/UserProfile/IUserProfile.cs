/*
 * Defines profile data holders and a base class that builds a module's list of configurable
 * profile items. DefaultProfile and Profile only carry a user or profile name and nullable
 * identifiers, which their constructors set to empty or null. ModuleProfileItemsBase gives derived
 * classes protected Add helpers for each value type. The short overloads forward to longer ones,
 * filling in a default behaviour, a default value or an empty sub-group. The longest overload for
 * each type builds a ProfileItem of that type and appends it to ProfileItems.
 */
using System;
using System.Collections.Generic;
using System.Security.AccessControl;

namespace PriraVik.BusinessObjects.UserProfile
{
    public class DefaultProfile
    {
        public string UserName { get; set; }
        public int? ProfileID { get; set; }

        public DefaultProfile()
        {
            UserName = "";
            ProfileID = null; 
        }

    }

    /// <summary>
    /// Contains information about the profile items available 
    /// </summary>
    public class ModuleProfileItemsBase : IModuleProfileItems
    {
        #region [ Attributes ]

        /// <summary>
        /// Starts as an empty list and can be replaced through ProfileItems. Every Add helper
        /// appends to whichever list is current, without checking for a repeated key.
        /// </summary>
        private List<ProfileItem> _ProfileItems;
        private string _ModuleName;

        #endregion

        #region [ Constructors ]

        public ModuleProfileItemsBase()
        {
            this._ProfileItems = new List<ProfileItem>();
            this.ModuleName = "";
        }
        #endregion

        #region [ Properties ]

        public List<ProfileItem> ProfileItems
        {
            get
            {
                return this._ProfileItems;
            }
            set
            {
                this._ProfileItems = value;
            }
        }

        public string ModuleName
        {
            get
            {
                return this._ModuleName;
            }
            set
            {
                this._ModuleName = value;
            }
        }
        #endregion

        #region [ Adding Methods ]

        /// <summary>
        /// Passes null for the allowed values, so AllowedValues stays null on the created item.
        /// </summary>
        protected void AddEnum(string key, string name, Behaviours[] behaviours, Type t)
        {
            AddEnum(key, name, behaviours, t, null);
        }

        /// <summary>
        /// A call with only three arguments binds to the overload without optional parameters. Both
        /// overloads end in the five-argument AddString with an empty sub-group.
        /// </summary>
        protected void AddString(string key, string name, Behaviours[] behaviours, Behaviours defaults = Behaviours.None)
        {
            AddString(key, name, behaviours, defaults, "");
        }
        protected void AddBool(string key, string name, Behaviours[] behaviours, bool defaultValue = false, Behaviours defaultBehaviour = Behaviours.None)
        {
            AddBool(key, name, behaviours, defaultValue, defaultBehaviour, "");
        }
        protected void AddInt(string key, string name, Behaviours[] behaviours)
        {
            AddInt(key, name, behaviours, "");
        }
        protected void AddDouble(string key, string name, Behaviours[] behaviours)
        {
            AddDouble(key, name, behaviours, "");
        }
        protected void AddDecimal(string key, string name, Behaviours[] behaviours)
        {
            AddDecimal(key, name, behaviours, "");
        }
        protected void AddString(string key, string name, Behaviours[] behaviours)
        {
            this.AddString(key, name, behaviours, Behaviours.None, "");
        }
        /// <summary>
        /// Forwards to the optional-parameter AddBool, which adds an empty sub-group, so the item's
        /// Value is "False" and its Behaviour is None.
        /// </summary>
        protected void AddBool(string key, string name, Behaviours[] behaviours)
        {
            AddBool(key, name, behaviours, false, Behaviours.None);
        }
        protected void AddEnum(string key, string name, Behaviours[] behaviours, Type t, System.Enum[] Allowed)
        {
            AddEnum(key, name, behaviours, t, Allowed, "");
        }

        /// <summary>
        /// Behaviour is assigned only when defaults is not None; otherwise the item keeps whatever
        /// ProfileItem itself starts with.
        /// </summary>
        protected void AddString(string key, string name, Behaviours[] behaviours, Behaviours defaults, string subGroupName)
        {
            ProfileItem p;
            p = new ProfileItem()
            {
                AllowedValues = null,
                Key = key,
                Name = name,
                Type = typeof(string),
                AllowedBehaviours = behaviours, 
                SubGroup = subGroupName
            };
            if (defaults != Behaviours.None) p.Behaviour = defaults;
            this._ProfileItems.Add(p);
        }
        /// <summary>
        /// Unlike the string, number and enum helpers, this one always sets Value and Behaviour.
        /// Value is the bool's ToString, so true is stored as "True".
        /// </summary>
        protected void AddBool(string key, string name, Behaviours[] behaviours, bool defaultValue, Behaviours defaultBehaviour, string subGroupName)
        {
            this._ProfileItems.Add(new ProfileItem()
            {
                AllowedValues = null,
                Key = key,
                Name = name,
                Type = typeof(bool),
                AllowedBehaviours = behaviours, 
                Value = defaultValue.ToString(), 
                Behaviour = defaultBehaviour,
                SubGroup = subGroupName
            });
        }
        /// <summary>
        /// Int, double and decimal items get no default Value or Behaviour, only their type, key,
        /// name, allowed behaviours and sub-group.
        /// </summary>
        protected void AddInt(string key, string name, Behaviours[] behaviours, string subGroupName)
        {
            this._ProfileItems.Add(new ProfileItem()
            {
                AllowedValues = null,
                Key = key,
                Name = name,
                Type = typeof(int),
                AllowedBehaviours = behaviours, 
                SubGroup = subGroupName
            });
        }
        protected void AddDouble(string key, string name, Behaviours[] behaviours, string subGroupName)
        {
            this._ProfileItems.Add(new ProfileItem()
            {
                AllowedValues = null,
                Key = key,
                Name = name,
                Type = typeof(double),
                AllowedBehaviours = behaviours,
                SubGroup = subGroupName
            });
        }
        protected void AddDecimal(string key, string name, Behaviours[] behaviours, string subGroupName)
        {
            this._ProfileItems.Add(new ProfileItem()
            {
                AllowedValues = null,
                Key = key,
                Name = name,
                Type = typeof(decimal),
                AllowedBehaviours = behaviours,
                SubGroup = subGroupName
            });
        }
        /// <summary>
        /// t is stored as the item's Type without checking that it is an enum type.
        /// </summary>
        protected void AddEnum(string key, string name, Behaviours[] behaviours, Type t, Enum[] Allowed, string subGroupName)
        {
            ProfileItem p;
            p = new ProfileItem()
            {
                AllowedValues = null,
                Key = key,
                Name = name,
                Type = t, 
                AllowedBehaviours = behaviours, 
                ResolveEnumValues = true,
                SubGroup = subGroupName
            };
            // Allowed values are kept as member names. Passing two members named A and B gives
            // AllowedValues of "A" and "B", while a null array leaves AllowedValues null.
            if (Allowed != null)
            {
                p.AllowedValues = new List<object>();
                foreach (Enum v in Allowed)
                    p.AllowedValues.Add(v.ToString());
            }            

            this._ProfileItems.Add(p);
        }
        #endregion
    }
    /// <summary>
    /// An individual profile for the user
    /// </summary>
    [Serializable()]
    public class Profile
    {
        #region [ Attributes ]
        #endregion

        #region [ Constructors ]

        /// <summary>
        /// Every identifier starts null and Name starts empty.
        /// </summary>
        public Profile()
        {
            UserID = null;
            GroupID = null;
            DatabaseID = null; 
            Name = "";
        }
        #endregion

        #region [ Properties ]
        public int? UserID { get; set; }
        public int? GroupID { get; set; }
        public int? DatabaseID { get; set; }
        public string Name { get; set; }
        #endregion
    }

}
