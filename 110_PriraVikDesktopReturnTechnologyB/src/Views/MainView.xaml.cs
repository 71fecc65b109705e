using System.Windows;
using System.Windows.Controls;

using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.ValueConverters;
using PriraVik.Desktop.ReturnTechnology.Batch.Models;
using Microsoft.Practices.Prism.Regions;
using Unity;

namespace PriraVik.Desktop.ReturnTechnology.Batch.Views
{
    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : UserControl, IMainView
    {
        public MainView()
        {
            this.InitializeComponent();
        }        

        #region IView Members

        /// <summary>
        /// Gets or sets the display index of this View.
        /// </summary>
        public int DisplayIndex { get; set; }

        /// <summary>
        /// Gets or sets the ViewModel associated with this View.
        /// </summary>
        public PriraVik.Client.Infrastructure.IViewModel ViewModel
        {
            get
            {
                // An explicit cast: a null DataContext gives null, but one that is not an
                // IViewModel, including one inherited from a parent, throws InvalidCastException.
                return (PriraVik.Client.Infrastructure.IViewModel)this.DataContext;
            }
            set
            {
                // Bindings in the XAML resolve against this object.
                this.DataContext = value;
            }
        }

        #endregion
    }
}
