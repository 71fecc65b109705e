/*
 * Fixed module name that SocketServer passes with each transaction log entry.
 */
namespace PriraVik.Shipping.LormeVik
{
    public static class ModuleName
    {
        public const string Name = "Shipping FSMS Transaction Engine";
    }

}
