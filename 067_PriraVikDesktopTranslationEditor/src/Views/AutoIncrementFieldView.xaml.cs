/*
 * Code-behind for a user control implementing IAutoIncrementFieldView: the constructor builds the
 * element tree from XAML, and ViewModel reads and writes DataContext, the object its bindings
 * resolve against.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
    /// Interaction logic for AutoIncrementFieldView.xaml
    public partial class AutoIncrementFieldView : UserControl, IAutoIncrementFieldView
    {

        #region Ctor

        public AutoIncrementFieldView()
        {
            InitializeComponent();
        } 

        #endregion 

        #region Interface Impls

        /// <summary>
        /// Holds 0 until a caller sets it; nothing in this class reads it.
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
