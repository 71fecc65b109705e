/*
 * Declares a Prism event for saving substring settings. The payload holds an ID, which starts
 * empty, and a SubStringSettings instance that the constructor creates, so a newly built payload
 * has no null members.
 */
using PriraVik.DataHelper.Translation;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.TranslationEditor.GUI.Events
{
  /// <summary>
  /// Event used when Saving the Sub String settings
  /// </summary>
  public class TextSubStringSaveEvent : CompositePresentationEvent<TextSubStringPayload>
  {
  }

  public class TextSubStringPayload
  {
    public TextSubStringPayload( )
    {
      ID = "";
      SubString = new SubStringSettings( );

    }

    public string ID
    {
      get;
      set;
    }
    public SubStringSettings SubString
    {
      get;
      set;
    }

  }

}
