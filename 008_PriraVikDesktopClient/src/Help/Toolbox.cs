/*
 * Supplies an IHelpFile whose module name and help file ID are fixed strings, so both stay the
 * same for the life of the program.
 */
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Desktop.Client.Help
{
    public class Toolbox : IHelpFile
    {
        public string ModuleName
        {
            get { return "Toolbox Core Features"; }
        }

        public string HelpFileID
        {
            get { return "Toolbox_01142014_FE7D67BA59FA4388"; }
        }
    }
}
