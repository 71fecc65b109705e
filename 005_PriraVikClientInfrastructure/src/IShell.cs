namespace PriraVik.Client.Infrastructure
{
    /// <summary>
    /// The main window of the program, which the bootstrapper creates and shows.
    /// </summary>
    public interface IShell
    {
    }
}
