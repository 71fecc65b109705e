/*
 * WPF user control that implements both the main file parser view and the translate-file action
 * popup contracts, so the one DisplayIndex property serves both interfaces.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Desktop.File.Translator.Views;

namespace PriraVik.Desktop.File.Translator.Views
{
    /// <summary>
    /// Interaction logic for MainFileParserView.xaml
    /// </summary>
    public partial class MainFileParserView : UserControl, IMainFileParserView, ITranslateFileActionPopupView
    {
        public MainFileParserView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        /// <summary>
        /// Uses the same DataContext cast as the popup views, so reading it throws when another
        /// object type was assigned.
        /// </summary>
        public Client.Infrastructure.IViewModel ViewModel
        {
            get { return (Client.Infrastructure.IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
