/*
 * Defines the database scopes and a bindable model that holds one chosen scope with its numeric ID
 * and name. DatabaseType derives from BaseModel and raises a property-change notice through
 * OnPropertyChanged in every setter, so bound views refresh. The DisplayName text is derived from
 * SelectedType and Name. The DropDownDisplay and Description attributes on the enum members carry
 * the text shown for each scope.
 */
using PriraVik.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects;
using System.ComponentModel;
using DropDownDisplay = PriraVik.BusinessObjects.DropDownDisplayAttribute;

namespace PELVAVIO.Shipping.Database.GUI.Models
{
    public enum DatabaseTypes
    {
        [DropDownDisplay("Global")]
        [Description("Global")]
        Global,
        [DropDownDisplay("User")]
        [Description("User")]
        User,
        [DropDownDisplay("Group")]
        [Description("Group")]
        Group,
        [DropDownDisplay("GlobalUserGroup")]
        [Description("GlobalUserGroup")]
        GlobalUserGroup,
        // No scope chosen yet.
        Empty
    }



    public class DatabaseType : BaseModel
    {
        private DatabaseTypes _addressType;
        private int _id;
        private string _name;

        public DatabaseTypes SelectedType
        {
            get
            {
                return _addressType;
            }
            set
            {
                // DisplayName reads _addressType, so its notice is raised here as well; without
                // it, a bound label would keep showing the old scope text.
                _addressType = value;
                OnPropertyChanged("SelectedType");
                OnPropertyChanged("DisplayName");
            }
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
                OnPropertyChanged("Name");
            }
        }

        public int ID {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                OnPropertyChanged("ID");
            }
        }

        /// <summary>
        /// A new instance starts in the Global scope with ID -1 and Name "Default". The values go
        /// through the property setters, so change notices fire even during construction.
        /// </summary>
        public DatabaseType()
        {

            Name = "Default";
            ID = -1;
            SelectedType = DatabaseTypes.Global;

        }

        /// <summary>
        /// Computed from the scope and Name; its change notice is raised by SelectedType. User and
        /// Group show as "User: Name" or "Group: Name".
        /// </summary>
        public string DisplayName
        {
            get
            {
                // For example, SelectedType User with Name "Default" yields "User: Default". Empty
                // falls into the same last branch and yields "Empty: Default".
                if (_addressType == DatabaseTypes.Global)
                    return "Global";
                else if (_addressType == DatabaseTypes.GlobalUserGroup)
                    return "User, Groups, Global";
                else
                    return _addressType.ToString() + ": " + Name;
            }
        }

    }
}
