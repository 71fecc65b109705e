/*
 * Declares a Prism event for saving a text replace setting. The payload pairs an ID, which starts
 * empty, with a TextCompare instance that the constructor creates.
 */
using PriraVik.DataHelper.Translation;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.TranslationEditor.GUI.Events
{
  public class SaveTextReplaceEvent : CompositePresentationEvent<TextReplacePaylod>
  {
  }

  public class TextReplacePaylod
  {
    public TextReplacePaylod( )
    {
      ID = "";
      Compare = new TextCompare( );
    }

    public string ID
    {
      get;
      set;
    }
    public TextCompare Compare
    {
      get;
      set;
    }
  }

}
