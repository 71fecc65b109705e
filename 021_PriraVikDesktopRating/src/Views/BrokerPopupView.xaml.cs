/*
 * Backs a WPF user control that keeps its view model in DataContext, so its XAML bindings resolve
 * against it.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Rating.Views
{
    /// <summary>
    /// Interaction logic for BrokerPopupView.xaml
    /// </summary>
    public partial class BrokerPopupView : UserControl, IBrokerPopupView
    {
        public BrokerPopupView()
        {
            InitializeComponent();
        }

        #region IView Members

        public int DisplayIndex
        {
            get;
            set;
        }

        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                // Assigning here replaces the DataContext that child elements inherit, so their
                // bindings re-evaluate against the new view model.
                this.DataContext = value;
            }
        }

        #endregion
    }
}
