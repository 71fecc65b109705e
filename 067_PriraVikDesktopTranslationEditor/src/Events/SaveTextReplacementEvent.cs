/*
 * Declares a Prism event for saving text replacements. The payload holds an ID, which starts
 * empty, and a list of ConversionItem entries, referred to through the Conv alias. The list starts
 * empty rather than null.
 */
using System.Collections.Generic;
using PriraVik.DataHelper.Translation;
using Microsoft.Practices.Prism.Events;
using  Conv = PriraVik.DataHelper.Translation.ConversionItem;

namespace PriraVik.Desktop.TranslationEditor.GUI.Events
{
  /// <summary>
  /// Event used when Saving the Text Replacement
  /// </summary>
  public class TextReplacementSaveEvent : CompositePresentationEvent<TextReplacementPayload>
  {
  }

  public class TextReplacementPayload
  {
    public TextReplacementPayload( )
    {
      ID = "";
      TextReplacement = new List<Conv>();

    }

    public List<Conv> TextReplacement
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
