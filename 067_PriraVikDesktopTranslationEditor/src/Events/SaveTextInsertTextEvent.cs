/*
 * Declares a Prism event for saving inserted text. The payload holds an ID, which starts empty,
 * and an AddText instance that the constructor creates, so a newly built payload has no null
 * members.
 */
using PriraVik.DataHelper.Translation;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.TranslationEditor.GUI.Events
{
  /// <summary>
  /// Event used when Saving the Inserted Text
  /// </summary>
  public class SaveInsertTextEvent : CompositePresentationEvent<SaveInsertTextPayload>
  {
  }

  public class SaveInsertTextPayload
  {
    public SaveInsertTextPayload( )
    {
      ID = "";
      InsertValues = new AddText( );

    }

    public string ID
    {
      get;
      set;
    }
    public AddText InsertValues
    {
      get;
      set;
    }

  }

}
