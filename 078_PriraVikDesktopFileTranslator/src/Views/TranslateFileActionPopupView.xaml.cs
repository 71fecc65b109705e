/*
 * WPF user control for the translate-file action popup; it keeps its view model in DataContext so
 * XAML bindings resolve against it.
 */
using System.Windows.Controls;

namespace PriraVik.Desktop.File.Translator.Views
{
    /// <summary>
    /// Interaction logic for TranslateFileActionPopupView.xaml
    /// </summary>
    public partial class TranslateFileActionPopupView : UserControl, ITranslateFileActionPopupView
    {
        public TranslateFileActionPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }


        /// <summary>
        /// The setter replaces DataContext directly, and the getter casts it back, throwing if
        /// DataContext holds a non-IViewModel object.
        /// </summary>
        public Client.Infrastructure.IViewModel ViewModel
        {
            get { return (Client.Infrastructure.IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
