namespace PriraVik.Client.Infrastructure.Security
{
    /// <summary>
    /// The display name and the fixed key of a secured item, as a module declares it for its
    /// menu and commands.
    /// </summary>
    public class SecuredKeyDescription
    {
        public string Name { get; set; }
        public string Key { get; set; }
    }
}
