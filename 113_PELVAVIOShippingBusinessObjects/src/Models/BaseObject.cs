/*
 * Implements INotifyPropertyChanged with a single protected helper that raises PropertyChanged for
 * a given property name when any handler is subscribed.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    public class BaseObject : System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(String propertyname)
        {
            // Copying the delegate to a local first means a subscriber removed on another thread
            // between the null check and the call cannot cause a null invocation.
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) { handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyname)); }
        }
    }
}
