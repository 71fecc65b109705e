namespace PriraVik.Client.Infrastructure.IntegrationWizard
{
    /// <summary>
    /// The Link wizard's shipping integration (012 registers it as one shared instance). Callers
    /// resolve it and use whichever shipping integration interfaces it implements.
    /// </summary>
    public interface IShippingIntegrationWizard
    {
    }
}
