/*
 * Declares a Prism event for saving text removal settings. The payload holds an ID, which starts
 * empty, and a list of strings to remove, which starts as an empty list rather than null.
 */
using System.Collections.Generic;
using PriraVik.DataHelper.Translation;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.TranslationEditor.GUI.Events
{
  /// <summary>
  /// Event used when Saving the Text Removal
  /// </summary>
  public class TextRemovalSaveEvent : CompositePresentationEvent<TextRemovalPayload>
  {
  }

  public class TextRemovalPayload
  {
    public TextRemovalPayload( )
    {
      ID = "";
      RemovalItems = new List<string>( );

    }

    public string ID
    {
      get;
      set;
    }

    public List<string> RemovalItems
    {
      get;
      set;
    }

  }

}
