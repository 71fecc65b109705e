/*
 * Code-behind for a UserControl implementing IManipulationMappingPopupView, whose constructor
 * loads the XAML layout and whose ViewModel property reads and writes DataContext as the binding
 * source for that layout.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
    /// Interaction logic for ManipulationMappingPopupView.xaml
    public partial class ManipulationMappingPopupView : UserControl, IManipulationMappingPopupView
    {
        #region Ctor

        public ManipulationMappingPopupView()
        {
            InitializeComponent();
        } 

        #endregion 

        #region Interface Impls

        /// <summary>
        /// Defaults to 0; the class itself only stores it.
        /// </summary>
        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get
            {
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
