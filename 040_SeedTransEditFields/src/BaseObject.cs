/*
 * Base class that raises PropertyChanged with the given property name so bound views can refresh.
 * When no handler is attached, nothing is raised.
 */
namespace SeedTransEditFields
{
    using System.ComponentModel;

    public class BaseObject : INotifyPropertyChanged
    {
        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged( string propertyname )
        {
            if ( PropertyChanged != null )
            {
                PropertyChanged( this , new PropertyChangedEventArgs( propertyname ) );
            }
        }
        #endregion
    }
}
