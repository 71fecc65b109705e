/*
 * A named, numbered tree node whose Children hold further nodes of the same type. Every set of ID,
 * Name or Children raises a change notification, and so does any add, remove or replace inside
 * Children, so a bound tree view refreshes.
 */
using System.Collections.ObjectModel;

namespace PriraVik.Security.Configuration.Models
{
    public class HierarchalGroup: baseObject
    {
        private int _ID;
        private ObservableCollection<HierarchalGroup> _Children;
        private string _Name;

        public ObservableCollection<HierarchalGroup> Children
        {
            get { return _Children; }
            // Detaches from the old collection before attaching to the new one; a null value
            // cannot be assigned because the handler is attached to it directly.
            set {
                if (_Children != null)
                    _Children.CollectionChanged -= _Children_CollectionChanged;
                _Children = value;
                _Children.CollectionChanged += _Children_CollectionChanged;
                OnPropertyChanged("Children"); }
        }

        void _Children_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("Children");
        }


        public int ID { 
            get { return _ID; }
            set { _ID = value; OnPropertyChanged("ID"); }
        }

        public string Name { 
            get { return _Name; }
            set { _Name = value; OnPropertyChanged("Name"); }
        }

        public HierarchalGroup()
        {
            this.ID = -1;
            this.Name = "";
            this.Children = new ObservableCollection<HierarchalGroup>();
        }
    }
}
