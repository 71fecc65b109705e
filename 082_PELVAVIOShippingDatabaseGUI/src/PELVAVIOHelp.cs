/*
 * Identifies this module's help file; HelpFileID equals the name under which PELVAVIOHelp is
 * registered as an IHelpFile.
 */
using PriraVik.Client.Infrastructure.Services;


namespace PELVAVIO.Shipping.Database.GUI
{
    public class PELVAVIOHelp : IHelpFile
  {
    public string ModuleName
    {
      get { return "PELVAVIO Shipping"; }
    }

    public string HelpFileID
    {
      get { return "PELVAVIOShip_20210208_FE7DPTRD9FA4388"; }
    }
  }
}
