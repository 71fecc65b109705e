/*
 * Declares a Prism event for saving a numeric conversion. The payload holds an ID, which starts
 * empty, and a NumericGreaterLessThan instance that the constructor creates, so a newly built
 * payload has no null members.
 */
using PriraVik.DataHelper.Translation;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.TranslationEditor.GUI.Events
{
  /// <summary>
  /// Event used when Saving the Numeric Conversion
  /// </summary>
  public class SaveNumericEvent : CompositePresentationEvent<SaveNumericPayload>
  {
  }

  public class SaveNumericPayload
  {
    public SaveNumericPayload( )
    {
      ID = "";
      Convert = new NumericGreaterLessThan( );

    }

    public string ID
    {
      get;
      set;
    }
    public NumericGreaterLessThan Convert
    {
      get;
      set;
    }

  }

}
