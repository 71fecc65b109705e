/*
 * Code-behind for the create-external-group popup; it loads the XAML content and exposes the
 * DataContext as its view model.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Security.Configuration.Views
{
    /// <summary>
    /// Interaction logic for CreateExternalGroupPopupView.xaml
    /// </summary>
    public partial class CreateExternalGroupPopupView : UserControl, ICreateExternalGroupPopupView
    {
        #region Public Constructors

        public CreateExternalGroupPopupView()
        {
            this.InitializeComponent();
        }

        #endregion Public Constructors

        public int DisplayIndex { get; set; }

        #region Public Properties

        public IViewModel ViewModel
        {
            get
            {
                // Reading gives null when no DataContext is set and throws InvalidCastException
                // when it is not an IViewModel.
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }

        #endregion Public Properties
    }
}
