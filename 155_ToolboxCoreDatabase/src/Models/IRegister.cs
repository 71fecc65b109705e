namespace ToolboxCoreDatabase.Models
{
    /// <summary>
    /// The module's registration of the Toolbox database source, resolved once at start so that
    /// Register subscribes to the sign-in event.
    /// </summary>
    public interface IRegister
    {
    }
}
