namespace PriraVik.Desktop.Client.ViewModels
{
    /// <summary>
    /// Open is the default value, 0.
    /// </summary>
    public enum PopupWindowState
    {
        Open,
        Closed
    }
}
