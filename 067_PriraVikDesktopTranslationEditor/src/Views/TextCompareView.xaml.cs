/*
 * Code-behind for the text compare view. The constructor loads the XAML, and DisplayIndex is a
 * stored number. ViewModel maps straight onto DataContext, casting to IViewModel on read.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{

  public partial class TextCompareView : ITextCompareView
  {

    public TextCompareView( )
    {
      InitializeComponent( );
    }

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

  }
}
