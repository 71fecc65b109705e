using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Unity;

namespace PriraVik.Client.Infrastructure
{
    /// <summary>
    /// Base of the program's view models: joins the view and its view model (the view's
    /// ViewModel is set to this), keeps the container and the caption, and raises PropertyChanged.
    /// </summary>
    public class ViewModelBase : IViewModel, INotifyPropertyChanged
    {
        private string _Caption;

        public event PropertyChangedEventHandler PropertyChanged;

        public ViewModelBase()
        {
        }

        public ViewModelBase(IView view, IUnityContainer container, string caption)
        {
            View = view;
            Container = container;
            _Caption = caption;
            if (view != null)
            {
                view.ViewModel = this;
            }
        }

        public IView View { get; set; }

        public IUnityContainer Container { get; set; }

        private bool _IsSelected;

        /// <summary>
        /// True when the shell shows this view model's view as the selected one.
        /// </summary>
        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                _IsSelected = value;
                OnPropertyChanged();
            }
        }

        public string Caption
        {
            get { return _Caption; }
            set
            {
                _Caption = value;
                OnPropertyChanged();
            }
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            if (propertyExpression.Body is MemberExpression member)
            {
                OnPropertyChanged(member.Member.Name);
            }
        }
    }
}
