namespace PriraVik.Desktop.Export.GUI.Events
{
    /// <summary>
    /// Outcome of an edit dialog; NotSet until Save or Cancel is chosen.
    /// </summary>
    public enum Status
    {
        Save,
        Cancel,
        NotSet,
        Retrieve,
    }
}
