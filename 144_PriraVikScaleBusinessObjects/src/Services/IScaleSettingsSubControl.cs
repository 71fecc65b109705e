namespace PriraVik.Scale.BusinessObjects.Services
{
    /// <summary>
    /// A provider's settings editor, hosted inside the scale settings popup.
    /// </summary>
    public interface IScaleSettingsSubControl
    {
        string ValidationErrors { get; }
        bool CanSave { get; }

        void LoadSettings();
        void SaveSettings();
        void Clear();
    }
}
