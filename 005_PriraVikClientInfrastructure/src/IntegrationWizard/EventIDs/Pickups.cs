/*
 * Event IDs for pickups: before and after availability checks, creating and cancelling a pickup,
 * batches and clearing the screen, plus one before a pickup is taken from the screen. Each step
 * has a Before and an After constant except BEFORE_PICKUP_TAKEN_FROM_SCREEN, whose value is also
 * written in lower case.
 */
namespace PriraVik.Client.Infrastructure.IntegrationWizard.EventIDs
{
    public static class Pickups
    {
        public const string AFTER_CANCEL_PICKUP = "PICKUPS_AFTER_CANCEL_PICKUP_20150724";

        public const string BEFORE_PICKUP_AVAILABILITY = "BEFORE_PICKUP_AVAILABILITY_20150724";

        public const string AFTER_PICKUP_AVAILABILITY = "AFter_PICKUP_AVAILABILITY_20150724";

        public const string BEFORE_CANCEL_PICKUP = "BEFORE_CANCEL_PICKUP_20150724";

        public const string BEFORE_CREATE_PICKUP = "BEFORE_CREATE_PICKUP_20150724";

        public const string AFTER_BATCH = "PICKUPS_AFTER_BATCH_20150724";

        public const string AFTER_CLEAR_PICKUPS_SCREEN = "PICKUPS_AFTER_CLEAR_PICKUPS_SCREEN_20150724";

        public const string AFTER_CREATE_PICKUP = "PICKUP_AFTER_CREATE_20150908";

        public const string BEFORE_BATCH = "PICKUPS_BEFORE_BATCH_20150724";

        public const string BEFORE_CLEAR_SCREEN = "PICKUPS_BEFORE_CLEAR_SCREEN_20150724";

        public const string BEFORE_PICKUP_TAKEN_FROM_SCREEN = "before_pickup_taken_from_screen";
    }
}
