namespace PriraVik.Desktop.Client.IntegrationWizard
{
    /// <summary>
    /// The field-event handler the shell creates once at start; nothing resolves it by this name.
    /// </summary>
    public interface IIntegrationWizardHandler
    {
    }
}
