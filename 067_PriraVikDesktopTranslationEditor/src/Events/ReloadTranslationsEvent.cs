/*
 * Declares a Prism event whose payload is a single string.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.TranslationEditor.GUI.Events
{

  public class ReloadTranslationsEvent : CompositePresentationEvent<string>
  {
  }
}
