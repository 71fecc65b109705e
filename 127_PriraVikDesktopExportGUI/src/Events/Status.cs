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
        // A parameter popup's values given (049's twin publishes and reads Save): run the lookup.
        Retrieve = Save,
    }
}
