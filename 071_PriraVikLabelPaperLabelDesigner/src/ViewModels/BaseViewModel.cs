/*
 * Base class for view models: derived classes call OnPropertyChanged with a property name so that
 * WPF bindings refresh.
 */
using PriraVik.Label.PaperLabel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Markup;
namespace PriraVik.Label.PaperLabelDesigner.ViewModels {
    public class BaseViewModel: INotifyPropertyChanged {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyname) {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot cause a null invocation.
            var eh = PropertyChanged;
            if (eh != null) eh(this, new PropertyChangedEventArgs(propertyname));
        }
    }
}
