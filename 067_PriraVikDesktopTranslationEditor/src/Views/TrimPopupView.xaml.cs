/*
 * Code-behind for the trim popup. The constructor loads the XAML layout, and DisplayIndex is an
 * auto-property. ViewModel wraps DataContext: the setter assigns it, and the getter casts it to
 * IViewModel, which throws if it holds any other type.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
  /// <summary>
  /// Interaction logic for TrimPopupView.xaml
  /// </summary>
  public partial class TrimPopupView : ITrimPopupView
  {

    #region Constructors

    public TrimPopupView( )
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
