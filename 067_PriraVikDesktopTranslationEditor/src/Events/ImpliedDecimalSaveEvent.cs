/*
 * Declares a Prism event that carries implied-decimal settings keyed by an ID. The payload
 * constructor starts the ID as an empty string and creates a new ImpliedDecimalSettings instance.
 */
using PriraVik.DataHelper.Translation;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.TranslationEditor.GUI.Events
{
  public class ImpliedDecimalEvent : CompositePresentationEvent<ImpliedDecimalPayload>
  {
  }

  public class ImpliedDecimalPayload
  {
    public ImpliedDecimalPayload( )
    {
      ID = "";
      ImpliedDecimal = new ImpliedDecimalSettings( );
    }
    public string ID
    {
      get;
      set;
    }

    public ImpliedDecimalSettings ImpliedDecimal
    {
      get;
      set;
    }
  }
}
