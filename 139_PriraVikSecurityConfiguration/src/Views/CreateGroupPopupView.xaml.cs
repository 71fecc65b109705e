/*
 * Code-behind for the create-group popup, which loads its XAML and exposes the DataContext as its
 * view model.
 */
using PriraVik.Client.Infrastructure;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Security.Configuration.Views
{
  /// <summary>
  /// Interaction logic for CreateGroupPopupView.xaml
  /// </summary>
  public partial class CreateGroupPopupView : UserControl, ICreateGroupPopupView
  {
    #region Public Constructors

    public CreateGroupPopupView()
    {
      this.InitializeComponent();
    }

    public int DisplayIndex { get; set; }

    #endregion Public Constructors

    #region Public Properties

    public IViewModel ViewModel
    {
      get
      {
        // A null DataContext reads as null; one that is not an IViewModel makes the cast throw
        // InvalidCastException.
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
