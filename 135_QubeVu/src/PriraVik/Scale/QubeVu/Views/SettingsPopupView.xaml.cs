/*
 * Code-behind for the settings popup: it loads the XAML and exposes DataContext as ViewModel, so
 * assigning a view model binds it.
 */
namespace PriraVik.Scale.QubeVu.Views
{
    #region Using Directives

    using PriraVik.Client.Infrastructure;
    using System.Windows.Controls;

    #endregion

    #region Boiler Plate Code - You should not have to alter any of this
    /// <summary>
    /// Interaction logic for SettingsPopupPopupView.xaml
    /// </summary>
    public partial class SettingsPopupView : UserControl, ISettingsPopupView
    {
        public SettingsPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }



        #endregion
        /// <summary>
        /// The getter casts DataContext, so a DataContext that is not an IViewModel throws.
        /// </summary>
        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
