// Stand-in for Prism 4's regions (IRegion, Region, AllActiveRegion, SingleActiveRegion,
// IViewsCollection), written from this program's callers: a named list of views, some of them active.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>A region's views, in the order they were added; a control bound to it follows its changes.</summary>
    public interface IViewsCollection : IEnumerable<object>, INotifyCollectionChanged
    {
        bool Contains(object value);
    }

    public interface IRegion
    {
        string Name { get; set; }

        IViewsCollection Views { get; }

        IViewsCollection ActiveViews { get; }

        void Add(object view);

        void Remove(object view);

        void Activate(object view);

        void Deactivate(object view);
    }

    /// <summary>A region whose views become active only when activated.</summary>
    public class Region : IRegion
    {
        private readonly ViewsCollection _views = new ViewsCollection();
        private readonly ViewsCollection _activeViews = new ViewsCollection();

        public string Name { get; set; }

        public IViewsCollection Views
        {
            get { return _views; }
        }

        public IViewsCollection ActiveViews
        {
            get { return _activeViews; }
        }

        public virtual void Add(object view)
        {
            _views.Add(view);
        }

        /// <summary>A removed view stops being active too.</summary>
        public virtual void Remove(object view)
        {
            _activeViews.Remove(view);
            _views.Remove(view);
        }

        public virtual void Activate(object view)
        {
            if (!_activeViews.Contains(view))
                _activeViews.Add(view);
        }

        public virtual void Deactivate(object view)
        {
            _activeViews.Remove(view);
        }
    }

    /// <summary>A region in which every view is active from the moment it is added.</summary>
    public class AllActiveRegion : Region
    {
        public override void Add(object view)
        {
            base.Add(view);
            Activate(view);
        }
    }

    /// <summary>A region with at most one active view: activating one deactivates the other.</summary>
    public class SingleActiveRegion : Region
    {
        public override void Activate(object view)
        {
            foreach (object active in ActiveViews.Where(v => !Equals(v, view)).ToList())
                Deactivate(active);
            base.Activate(view);
        }
    }

    /// <summary>
    /// A region's views; with SortComparison set they are listed in that order, and each change is
    /// told as a Reset, as the indexes of the added order are not those of the sorted one.
    /// </summary>
    public sealed class ViewsCollection : IViewsCollection
    {
        private readonly ObservableCollection<object> _items = new ObservableCollection<object>();
        private Comparison<object> _sortComparison;

        /// <summary>Orders the views; a bound control is told to read them again.</summary>
        public Comparison<object> SortComparison
        {
            get { return _sortComparison; }
            set
            {
                _sortComparison = value;
                NotifyCollectionChangedEventHandler handler = CollectionChanged;
                if (handler != null)
                    handler(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        public ViewsCollection()
        {
            _items.CollectionChanged += (sender, e) =>
            {
                NotifyCollectionChangedEventHandler handler = CollectionChanged;
                if (handler != null)
                    handler(this, _sortComparison == null ? e : new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            };
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public bool Contains(object value)
        {
            return _items.Contains(value);
        }

        internal void Add(object view)
        {
            _items.Add(view);
        }

        internal void Remove(object view)
        {
            _items.Remove(view);
        }

        public IEnumerator<object> GetEnumerator()
        {
            if (_sortComparison == null)
                return _items.GetEnumerator();
            return _items.OrderBy(v => v, Comparer<object>.Create(_sortComparison)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
