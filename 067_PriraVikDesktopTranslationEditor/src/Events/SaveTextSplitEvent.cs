/*
 * Declares a Prism event for saving text split settings. The payload pairs an ID, which starts
 * empty, with a SplitSettings instance that the constructor creates.
 */
using PriraVik.DataHelper.Translation;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.TranslationEditor.GUI.Events
{
  public class TextSplitSaveEvent : CompositePresentationEvent<TextSplitPayload>
  {
  }

  public class TextSplitPayload
  {
    public TextSplitPayload( )
    {
      ID = "";
      Split = new SplitSettings( );

    }

    public string ID
    {
      get;
      set;
    }
    public SplitSettings Split
    {
      get;
      set;
    }

  }

}
