using PriraVik.Client.Infrastructure.IntegrationWizard;

namespace PriraVik.Integration.Business.DataProviders
{
    /// <summary>
    /// A logic item of a Link event as the event provider (062) reads it into
    /// WizardEvent.LogicSettings: its settings object and how it joins the items before it.
    /// </summary>
    public class LogicItem
    {
        public object Setting { get; set; }
        public SubItemJoinType JoinType { get; set; }
    }
}
