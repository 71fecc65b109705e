/*
 * Code-behind for the delimited text file popup. It loads the XAML and stores the view model as
 * DataContext, so the markup's bindings resolve against it.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Import.TextFile.Views
{
    /// <summary>
    /// Interaction logic for DelimtedTextFilePopupView.xaml
    /// </summary>
    public partial class DelimtedTextFilePopupView : UserControl, IDelimtedTextFilePopupView
    {
        public DelimtedTextFilePopupView()
        {
            this.InitializeComponent();
        }

        #region IView Members

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel {
                    get { return (IViewModel)this.DataContext; }
                    set { this.DataContext = value; }
        }

        #endregion
    }
}
