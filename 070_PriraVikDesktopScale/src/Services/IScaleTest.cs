namespace PriraVik.Desktop.Scale.Services
{
    /// <summary>
    /// Restarts the chosen providers, reads them once and returns a text report for the settings
    /// screen's Test button.
    /// </summary>
    public interface IScaleTest
    {
        string Test();
    }
}
