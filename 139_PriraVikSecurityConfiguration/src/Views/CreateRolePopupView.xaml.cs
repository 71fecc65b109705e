/*
 * Code-behind for the create-role popup: it loads the XAML content and maps the ViewModel property
 * onto the DataContext.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Security.Configuration.Views
{
    /// <summary>
    /// Interaction logic for CreateRolePopupView.xaml
    /// </summary>
    public partial class CreateRolePopupView : UserControl, ICreateRolePopupView
    {
        #region Public Constructors

        public CreateRolePopupView()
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
                // The getter is a direct cast, so a DataContext that is not an IViewModel throws
                // InvalidCastException, while a null one returns null.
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
