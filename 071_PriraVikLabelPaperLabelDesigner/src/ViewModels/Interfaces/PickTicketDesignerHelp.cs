/*
 * Gives the help system this module's name and help file identifier, both fixed strings; the name
 * matches ModuleNamez.Name.
 */
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Label.PaperLabelDesigner.ViewModels.Interfaces
{
    public class PickTicketDesignerHelp : IHelpFile
    {
        public string ModuleName
        {
            get
            {
                return ("Pick Ticket Designer");
            }
        }

        public string HelpFileID
        {
            get
            {
                return ("PickTicket_01142014_FE7DPTRD9FA4388");
            }
        }
    }
}
