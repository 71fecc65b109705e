/*
 * Module name constant, used as the logging category and as the menu security key name.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Token;

namespace PELVAVIO.Shipping.IntegrationInteraction.Models
{
    public class ModuleName
    {
        public const string Name = "PELVAVIO.Shipping.IntegrationInteraction";

    }
}
