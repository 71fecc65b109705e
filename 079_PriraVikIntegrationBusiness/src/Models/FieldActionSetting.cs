/*
 * Bindable, serializable pairing of an IntegrationWizardField with a FieldAction and a string
 * value. Each setter stores the new value and then raises PropertyChanged with that property's
 * name.
 */
using System;

namespace PriraVik.Integration.Business.Models
{
    [System.Serializable]
    public class FieldActionSetting : System.ComponentModel.INotifyPropertyChanged
    {
        FieldAction _Action;
        IntegrationWizardField _Field;
        string _Value;

        #region INotifyPropertyChanged Members
        public string Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                OnPropertyChanged("Value");
            }
        }

        public IntegrationWizardField Field
        {
            get { return _Field; }
            set
            {
                _Field = value;
                OnPropertyChanged("Field");
            }
        }

        public FieldAction Action
        {
            get { return _Action; }
            set
            {
                _Action = value;
                OnPropertyChanged("Action");
            }
        }

        /// <summary>
        /// Defaults are assigned through the setters, so they raise PropertyChanged, but no handler
        /// can be attached yet at that point.
        /// </summary>
        public FieldActionSetting()
        {
            this.Value = "";
            // Field starts as a new IntegrationWizardField, so it is not null on a new instance.
            this.Field = new IntegrationWizardField();
            this.Action = FieldAction.None;
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached; the name passed must match the property name
        /// exactly for bound views to refresh.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

    }
}
