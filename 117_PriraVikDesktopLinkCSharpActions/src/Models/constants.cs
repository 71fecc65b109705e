/*
 * String names for the container, event aggregator and logger services, kept as compile-time
 * constants.
 */
namespace PriraVik.Desktop.Link.CSharpActions.Models
{
    public static class constants
    {

        public const string UNITY_CONTAINER = "UnityContainer";
        public const string EVENT_AGGREGATOR = "EventAggregator";
        public const string LOGGER = "Logger";

    }
}
