/*
 * Base for bindable objects that raise PropertyChanged on the WPF UI thread.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace PriraVik.Desktop.GUI.PELVAVIO.Import
{
    public class PropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // BeginInvoke queues the notice and returns at once, so handlers run later on the
            // dispatcher thread; Application.Current must exist.
            Application.Current.Dispatcher.BeginInvoke(new System.Action(() => //this pushes the action into the UI thread
            {
                PropertyChangedEventHandler handler = this.PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }));
        }
    }
}
