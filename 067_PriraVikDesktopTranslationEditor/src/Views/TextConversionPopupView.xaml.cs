/*
 * Code-behind for the text conversion popup. The constructor loads the XAML layout, and
 * DisplayIndex is an auto-property with no logic. ViewModel is a typed view of the WPF
 * DataContext: setting it sets DataContext, and reading it casts DataContext back to IViewModel.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.DataHelper.Translation;


namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
  /// <summary>
  /// Interaction logic for TextConversionPopupView.xaml
  /// </summary>
  public partial class TextConversionPopupView : ITextConversionPopupView
  {

    #region Constructors

    public TextConversionPopupView( )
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
