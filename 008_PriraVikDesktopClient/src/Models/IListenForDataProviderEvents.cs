namespace PriraVik.Desktop.Client.Models
{
    /// <summary>
    /// The shell's listener that opens the data-provider connection editor on EditDataProviderEvent.
    /// It is only built and held, so it has no members.
    /// </summary>
    public interface IListenForDataProviderEvents
    {
    }
}
