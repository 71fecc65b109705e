/*
 * Code-behind for the text split popup. The constructor loads the XAML, and DisplayIndex is a
 * stored number. ViewModel stores into DataContext and reads it back as IViewModel, so binding
 * targets see the view model.
 */
using PriraVik.Client.Infrastructure;


namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{

  public partial class TextSplitPopupView : ITextSplitPopupView
  {

    public TextSplitPopupView( )
    {
      InitializeComponent( );
    }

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
