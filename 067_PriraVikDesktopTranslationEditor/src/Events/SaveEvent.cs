/*
 * Declares a Prism save event whose payload carries a GUID, a name and a Clone flag. GUID and name
 * start empty, and Clone starts false.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.TranslationEditor.GUI.Events
{
  public class SaveEvent : CompositePresentationEvent<SavePayload>
  {
  }

  public class SavePayload
  {
    public SavePayload( )
    {
      GUID = "";
      Name = "";
    }
    public string GUID
    {
      get;
      set;
    }
    public string Name
    {
      get;
      set;
    }
    public bool Clone
    {
      get;
      set;
    }
  }
}
