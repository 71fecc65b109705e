using PriraVik.Client.Infrastructure;


namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
  /// <summary>
  /// Interface for Manipulation View
  /// </summary>
  public interface IManipulationMappingPopupView : IView
  {
    /// <summary>
    /// An unbounded int; implementers must expose both a getter and a setter.
    /// </summary>
    int DisplayIndex
    {
      get;
      set;
    }
  }
}
