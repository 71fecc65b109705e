// The contract SaveObjectActionShower declares beside ISubItemControl.
using PriraVik.Client.Infrastructure.IntegrationWizard;

namespace PriraVik.Desktop.Integration.GUI.Actions
{
    /// <summary>The editor step that attaches a save-values writeback mapping to a Link event.</summary>
    public interface ISaveObjectActionShower : ISubItemControl { }
}
