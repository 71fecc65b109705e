/*
 * Bindable, serializable description of one batch default field: an object path and type, a group
 * name, a custom description, an optional flag and a value. Each setter stores its value and
 * raises PropertyChanged. IsVisibleInMapping has no field of its own and is computed from Value,
 * so the Value setter also announces it. A field with no value is visible in mapping; once a value
 * is set, it is hidden.
 */
using System;

namespace PriraVik.Integration.Business.Services
{
    [Serializable]
    public class BatchDefaultField : System.ComponentModel.INotifyPropertyChanged
    {
        bool _Optional;
        public bool Optional
        { 
            get
            {
                return _Optional; 
            }
            set
            {
                _Optional = value;
                OnPropertyChanged("Optional");
            }
        }

        string _GroupName;
        public string GroupName
        { 
            get
            {
                return _GroupName; 
            }
            set
            {
                _GroupName = value;
                OnPropertyChanged("GroupName");
            }
        }

        string _CustomDescription;
        public string CustomDescription
        { 
            get
            {
                return _CustomDescription; 
            }
            set
            {
                _CustomDescription = value;
                OnPropertyChanged("CustomDescription");
            }
        }

        string _ObjectPath;
        public string ObjectPath
        { 
            get
            {
                return _ObjectPath; 
            }
            set
            {
                _ObjectPath = value;
                OnPropertyChanged("ObjectPath");
            }
        }
        
        Type _ObjectType;
        public Type ObjectType
        { 
            get
            {
                return _ObjectType; 
            }
            set
            {
                _ObjectType = value;
                OnPropertyChanged("ObjectType");
            }
        }

        object _Value;
        public object Value
        { 
            get
            {
                return _Value; 
            }
            set
            {
                _Value = value;
                OnPropertyChanged("Value");
                // Bindings to IsVisibleInMapping refresh only because of this second notification,
                // since nothing else announces a change to it.
                OnPropertyChanged("IsVisibleInMapping");
            }
        }

        /// <summary>
        /// Defaults are assigned through the setters, so they raise notifications. Value starts
        /// null, so a new field is visible in mapping.
        /// </summary>
        public BatchDefaultField()
        {
            this.Optional = true;
            this.GroupName = "";
            this.CustomDescription = "";
            this.ObjectPath = "";
            this.Value = null;
            // ObjectType defaults to bool rather than null.
            this.ObjectType = typeof(bool);
        }

        /// <summary>
        /// True only while Value is null; any value, even a boxed false or an empty string, makes
        /// this false and hides the field.
        /// </summary>
        public bool IsVisibleInMapping
        {
            get
            {
                if( this.Value == null )
                {
                    return true;
                }
                return false;
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing without a handler; the names passed must match property names exactly for
        /// bindings to react.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if( PropertyChanged != null )
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
