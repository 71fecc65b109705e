namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction
{
    /// <summary>
    /// The module's Link event list, registered as one shared instance created at module load.
    /// </summary>
    public interface IRegisterEvents
    {
    }
}
