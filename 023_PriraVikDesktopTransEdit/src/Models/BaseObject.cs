/*
 * Base for bindable models; subclasses call OnPropertyChanged with the name of the property they
 * just changed.
 */
using System;
using System.ComponentModel;
using System.Data.Entity;

namespace PriraVik.Desktop.TransEdit.Models
{
    public class BaseObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(String propertyname)
        {
            // The local copy stops a handler detached on another thread from nulling the event
            // between the check and the call.
            PropertyChangedEventHandler temp = this.PropertyChanged;
            if (temp != null)
            {
                temp(this, new PropertyChangedEventArgs(propertyname));
            }
        }

    }
}
