/*
 * A serializable, cloneable model holding a unique ID, a name and a nullable integer. Each setter
 * raises a change notification, and cloning goes through ReflectionCopy.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    [Serializable]
    public class TemplateName : BaseModel, ICloneable 
    {
        private string _UniqueID;
        private string _Name;
        private int? _DatabaseName;
        public string UniqueID { get { return _UniqueID; } set { _UniqueID = value; OnPropertyChanged("UniqueID"); } }
        public string Name { get { return _Name; } set { _Name = value; OnPropertyChanged("Name"); } }
        public int? DatabaseName { get { return _DatabaseName; } set { _DatabaseName = value; OnPropertyChanged("DatabaseName"); } }
        public TemplateName()
        {
            DatabaseName = null;
            Name = "";
            // A new GUID string is generated on every construction, so two new instances never
            // share an ID unless one is assigned.
            UniqueID = System.Guid.NewGuid().ToString();
        }
        public object Clone()
        {
            // Delegates to CloneObject so the ICloneable form and the typed form return the same
            // copy.
            return this.CloneObject();
        }

        public TemplateName CloneObject()
        {
            return (TemplateName)ReflectionCopy.DeepCopy(this);
        }
    }
}
