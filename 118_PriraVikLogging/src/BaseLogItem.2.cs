/*
 * Common base for the settings classes: each property setter calls OnPropertyChanged, so a handler
 * on PropertyChanged learns which named property was just assigned.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace PriraVik.Logging
{
    [Serializable]
    public class BaseLogItem
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyname)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyname));
            }
        }
    }
}
