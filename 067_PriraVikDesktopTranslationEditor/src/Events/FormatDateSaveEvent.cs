/*
 * Declares a Prism event for saving date formatting. Its payload pairs an ID, which starts empty,
 * with a DateTranslationMapping that the constructor creates, so the format object exists from
 * construction.
 */
using PriraVik.DataHelper.Translation;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.TranslationEditor.GUI.Events
{
  public class FormatDateSaveEvent : CompositePresentationEvent<FormatDatePayload>
  {
  }

  public class FormatDatePayload
  {
    public FormatDatePayload( )
    {
      ID = "";
      DateFormat = new DateTranslationMapping( );
    }
    public string ID
    {
      get;
      set;
    }

    public DateTranslationMapping DateFormat
    {
      get;
      set;
    }
  }

}
