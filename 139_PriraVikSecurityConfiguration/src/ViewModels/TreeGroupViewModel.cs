/*
 * Builds a tree of group nodes from a TreeGroup hierarchy, creating one child view model per child
 * group by recursion inside the constructor. Every node subscribes to DeleteGroupEvent and removes
 * the published node if it is one of its direct children, so a single published deletion is
 * carried out by whichever node holds that child. A node that becomes selected publishes its ID
 * through SelectedGroupChangedEvent, and any change to a node's Children collection raises a
 * Children notice on that node.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Security.Configuration.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace PriraVik.Security.Configuration.ViewModels
{
    public class TreeGroupViewModel : baseObject
    {
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private ISecurityProvider _securityProvider;
        private string _GroupToAdd;

        private int? _ParentID;

        public int? ParentID
        {
            get { return _ParentID; }
            set
            {
                _ParentID = value;
                OnPropertyChanged("ParentID");
            }
        }

        private int _ID;

        public int ID
        {
            get { return _ID; }
            set
            {
                _ID = value;
                OnPropertyChanged("ID");
            }
        }

        private string _Name;

        public string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
        }

        private ObservableCollection<TreeGroupViewModel> _Children;

        public string GroupToAdd
        {
            get { return _GroupToAdd; }
            set
            {
                _GroupToAdd = value;
                OnPropertyChanged("GroupToAdd");
            }
        }

        public TreeGroupViewModel(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, ISecurityProvider securityProvider, TreeGroup group)
        {
            _eventaggregator = eventaggregator;
            _container = container;
            _logger = logger;
            _securityProvider = securityProvider;
            // A group with no ID is given -42, so nodes built from such groups share that ID, and
            // it is the value published when one of them is selected.
            if (group.ID != null)
            {
                this.ID = group.ID.Value;
            }
            else
            {
                this.ID = -42;
            }
            this.Name = group.Name;
            this.ParentID = group.ParentID;
            // Assigned through the property so the collection handler is attached first; each Add
            // in the loop below then raises a Children notice.
            this.Children = new ObservableCollection<TreeGroupViewModel>();
            this.IsSelected = false;
            // The root and every descendant subscribe, so every node in the tree checks each
            // published deletion.
            _eventaggregator.GetEvent<DeleteGroupEvent>().Subscribe(DeleteItemEvent);

            foreach (TreeGroup tg in group.Children)
            {
                TreeGroupViewModel vm = new TreeGroupViewModel(_eventaggregator, _container, _logger, _securityProvider, tg);
                Children.Add(vm);
            }
            // Attached after IsSelected is set to false, so building the tree publishes no
            // selection event.
            PropertyChanged += TreeGroupViewModel_PropertyChanged;
        }
        public ObservableCollection<TreeGroupViewModel> Children
        {
            get
            {
                return _Children;
            }
            set
            {
                // Detaches from the old collection so its later changes no longer raise notices on
                // this node.
                if (_Children != null) _Children.CollectionChanged -= _Children_CollectionChanged;
                _Children = value;
                _Children.CollectionChanged += _Children_CollectionChanged;
                OnPropertyChanged("Children");
            }
        }

        void _Children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("Children");
        }

        void TreeGroupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to true publishes; deselecting a node publishes nothing.
            if (e.PropertyName == "IsSelected" && IsSelected)
            {
                _eventaggregator.GetEvent<SelectedGroupChangedEvent>().Publish(this.ID);
            }
        }

        private void DeleteItemEvent(PriraVik.Security.Configuration.ViewModels.TreeGroupViewModel tgvm)
        {
            if (Children != null)
            {
                // Only direct children are checked; a deeper node is removed by its own parent's
                // handler, which is also subscribed.
                if (Children.Contains(tgvm))
                {
                    Children.Remove(tgvm);
                }

            }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
    }
}
