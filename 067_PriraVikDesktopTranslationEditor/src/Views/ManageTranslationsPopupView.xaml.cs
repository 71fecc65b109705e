/*
 * Builds a XAML-defined user control and implements IManageTranslationsPopupView; its view model
 * is kept in DataContext so the markup's bindings resolve against it.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
    /// Interaction logic for ManageTranslationsPopupView.xaml
    public partial class ManageTranslationsPopupView : UserControl, IManageTranslationsPopupView
    {
        #region Ctor

        public ManageTranslationsPopupView()
        {
            InitializeComponent();
        } 

        #endregion 

        #region Interface Impls

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get
            {
                // A context of any type other than IViewModel makes this cast throw; null passes
                // through.
                return ((IViewModel)this.DataContext);
            }
            set
            {
                this.DataContext = value;
            }
        }

        #endregion
    }
}
