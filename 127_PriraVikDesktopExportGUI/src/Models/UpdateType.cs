namespace PriraVik.Desktop.Export.GUI.Models
{
    /// <summary>
    /// How an export template writes to its data source: not set, update the rows its keys name,
    /// or insert new rows (the values of Link's UpdateType that an export uses).
    /// </summary>
    public enum UpdateType
    {
        None,
        Update,
        Insert
    }
}
