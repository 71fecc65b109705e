using PriraVik.Client.Infrastructure.IntegrationWizard;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions
{
    // The resolver contracts the module registers: each resolver edits one action sub-item.
    public interface IClearResolver : ISubItemControl { }
    public interface ICancelResolver : ISubItemControl { }
    public interface IEditObjectResolver : ISubItemControl { }
    public interface IHoldFileResolver : ISubItemControl { }
}
