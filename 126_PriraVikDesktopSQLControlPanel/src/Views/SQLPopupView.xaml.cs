/*
 * WPF code-behind for the SQL popup that loads its XAML and exposes DisplayIndex plus a ViewModel
 * stored directly in DataContext.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;



namespace PriraVik.Desktop.SQLControlPanel.Views
{
  public partial class SQLPopupView : UserControl, ISQLPopupView
  {
    public SQLPopupView()
    {
      InitializeComponent();
    }

    public int DisplayIndex { get; set; }

    public IViewModel ViewModel
    {
      // The cast throws if DataContext holds an object that is not an IViewModel, while null
      // passes through as null.
      get { return (IViewModel)DataContext; }
      set { DataContext = value; }
    }
  }



}
