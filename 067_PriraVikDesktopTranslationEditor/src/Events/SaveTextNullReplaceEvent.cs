/*
 * Declares a Prism event for saving a null-replacement value. Unlike most payloads here, it is
 * keyed by GUID rather than ID; both strings start empty.
 */
using PriraVik.DataHelper.Translation;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.TranslationEditor.GUI.Events
{
  public class SaveNullReplaceEvent : CompositePresentationEvent<SaveNullReplacPayload>
  {
  }

  public class SaveNullReplacPayload
  {
    public SaveNullReplacPayload( )
    {
      GUID = "";
      ReplaceValue = "";
    }
    public string GUID
    {
      get;
      set;
    }

    public string ReplaceValue
    {
      get;
      set;
    }
  }

}
