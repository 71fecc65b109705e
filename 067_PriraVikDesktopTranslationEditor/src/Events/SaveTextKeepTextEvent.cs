/*
 * Declares a Prism event for saving keep-text settings. The payload holds an ID, which starts
 * empty, and a KeepText instance that the constructor creates, so a newly built payload has no
 * null members.
 */
using PriraVik.DataHelper.Translation;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.TranslationEditor.GUI.Events
{
  /// <summary>
  /// Event used when Saving the Keep Text settings
  /// </summary>
  public class SaveKeepTextEvent : CompositePresentationEvent<SaveKeepTextPayload>
  {
  }

  public class SaveKeepTextPayload
  {
    public SaveKeepTextPayload( )
    {
      ID = "";
      KeepText = new KeepText( );

    }

    public string ID
    {
      get;
      set;
    }
    public KeepText KeepText
    {
      get;
      set;
    }

  }

}
