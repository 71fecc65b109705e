/*
 * Declares a Prism event whose payload pairs a default text with an ID. The payload constructor
 * starts both as empty strings rather than null.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.TranslationEditor.GUI.Events
{

  public class DefaultTextSaveEvent : CompositePresentationEvent<DefaultTextSavePayload>
  {
  }

  public class DefaultTextSavePayload
  {

    public DefaultTextSavePayload( )
    {
      Text = "";
      ID = "";
    }

    public string Text
    {
      get;
      set;
    }

    public string ID
    {
      get;
      set;
    }
  }
}
