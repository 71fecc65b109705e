/*
 * Code-behind for the save-file-name popup. The constructor loads the XAML layout, and
 * DisplayIndex is a plain stored number. ViewModel reads and writes the view's DataContext.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
  public partial class SaveFileNamePopupView : ISaveFileNamePopupView
  {

    #region Constructors

    public SaveFileNamePopupView( )
    {
      InitializeComponent( );
    }

    #endregion

    #region IView Members

    public int DisplayIndex
    {
      get;
      set;
    }

    public IViewModel ViewModel
    {
      get
      {
        // The cast throws if DataContext holds something that is not an IViewModel; a null
        // DataContext returns null.
        return (IViewModel)DataContext;
      }

      set
      {
        DataContext = value;
      }
    }

    #endregion

  }
}
