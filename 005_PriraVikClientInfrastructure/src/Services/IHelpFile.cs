/*
 * Lets a module expose its name and a help identifier, both read-only.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public interface IHelpFile
    {
        string ModuleName { get; }
        string HelpFileID { get; }
    }
}
