/*
 * Adds one EventItem per pickup wizard event to the container's IIntegrationWizardEventCollection.
 * Each item gets a display description and its event ID, and all are marked not publishable.
 */
using PriraVik.Client.Infrastructure.IntegrationWizard;
using Unity;

namespace PriraVik.Desktop.Integration.Wizard.PickupsInteraction
{
    public static class RegisterEvents
    {

        /// <summary>
        /// Register the events.
        /// </summary>
        /// <param name="_Container"></param>
        public static void Register(IUnityContainer _Container)
        {
            // The collection must already be registered; otherwise Resolve throws to the caller,
            // and in ModuleBootstrapper that ends the rest of its registration.
            IIntegrationWizardEventCollection evtCollection = _Container.Resolve<IIntegrationWizardEventCollection>();

            // Each EventGUID must equal, character for character, the name of an IEvent
            // registration in ModuleBootstrapper. All eleven here do, and those raised by
            // LinkIntegrationImplementation hooks use the same strings.
            evtCollection.Add(new EventItem()
            {
                Description = "Pickups: Before Create Pickup",
                EventGUID = "BEFORE_CREATE_PICKUP_20150724",
                Publishable = false
            });

            // Uses the ID the after-create hook raises and ModuleBootstrapper registers.
            evtCollection.Add(new EventItem()
            {
                Description = "Pickups: After Create Pickup",
                EventGUID = "PICKUP_AFTER_CREATE_20150908",
                Publishable = false
            });

            evtCollection.Add(new EventItem()
            {
                Description = "Pickups: Before Cancel Pickup",
                EventGUID = "BEFORE_CANCEL_PICKUP_20150724",
                Publishable = false
            });

            evtCollection.Add(new EventItem()
            {
                Description = "Pickups: After Cancel Pickup",
                EventGUID = "PICKUPS_AFTER_CANCEL_PICKUP_20150724",
                Publishable = false
            });

            evtCollection.Add(new EventItem()
            {
                Description = "Pickups: Before Pickup Availability",
                EventGUID = "BEFORE_PICKUP_AVAILABILITY_20150724",
                Publishable = false
            });

            evtCollection.Add(new EventItem()
            {
                Description = "Pickups: After Pickup Availability",
                EventGUID = "AFter_PICKUP_AVAILABILITY_20150724",
                Publishable = false
            });

            evtCollection.Add(new EventItem()
            {
                Description = "Pickups: Before Batch",
                EventGUID = "PICKUPS_BEFORE_BATCH_20150724",
                Publishable = false
            });

            evtCollection.Add(new EventItem()
            {
                Description = "Pickups: After Batch",
                EventGUID = "PICKUPS_AFTER_BATCH_20150724",
                Publishable = false
            });
            evtCollection.Add(new EventItem()
            {
                Description = "Pickups: Before Clear Screen",
                EventGUID = "PICKUPS_BEFORE_CLEAR_SCREEN_20150724",
                Publishable = false
            });
            evtCollection.Add(new EventItem()
            {
                Description = "Pickups: After Clear Pickups Screen",
                EventGUID = "PICKUPS_AFTER_CLEAR_PICKUPS_SCREEN_20150724",
                Publishable = false
            });
            // Lower-case ID; it matches its ModuleBootstrapper registration exactly as written.
            evtCollection.Add(new EventItem()
            {
                Description = "Pickups: Before Taken From Screen",
                EventGUID = "before_pickup_taken_from_screen",
                Publishable = false
            });
        }
    }
}
