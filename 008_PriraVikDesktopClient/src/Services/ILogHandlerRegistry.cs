using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Desktop.Client.Services
{
    /// <summary>
    /// Has only an empty constructor and no members.
    /// </summary>
    public class ILogHandlerRegistry : object
    {
        public ILogHandlerRegistry()
        {
        }
    }
}
