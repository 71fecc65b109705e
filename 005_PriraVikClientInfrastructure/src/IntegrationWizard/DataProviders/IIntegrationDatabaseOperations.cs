/*
 * Persist wizard events and their sub-items. The event provider deletes, reads, inserts and
 * updates WizardEvent records and loads those of one integration. The sub-item provider does the
 * same for WizardEventSubItem, with extra calls to read and delete by event, replace an event
 * listener under a parent ID, and set a sort index.
 */
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;

namespace PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders
{
    public interface IIntegrationWizardEventProvider
    {
        void DeleteParent(int id);

        void Delete(int ID);

        List<WizardEvent> Get();

        WizardEvent Get(int ID);

        int Insert(WizardEvent evt);

        void Update(WizardEvent evt);

        List<WizardEvent> LoadIntegrationEvents(int integrationID);
    }

    public interface IIntegrationWizardEventSubItemProvider
    {
        void Delete(int ID);

        void DeleteEvent(int ID);

        WizardEventSubItem Get(int ID);

        List<WizardEventSubItem> GetEvent(int id);

        int Insert(WizardEventSubItem itemData);

        void Update(WizardEventSubItem itemToUpdate);

        int ReplaceEventListener(WizardEventSubItem item, int parentID);

        void AdjustSortIndex(int ID, int newSortIndex);
    }
}
