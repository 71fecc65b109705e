/*
 * Restarts the local database instance by stopping it, then starting it.
 */
using PriraVik.Client.Infrastructure;

namespace ToolboxDatabase
{
    class Program
    {
        static void Main(string[] args)
        {
            Database.StopLocalDBServer();
            Database.StartLocalDBServer();
        }
    }
}
