namespace PriraVik.Desktop.Import.MySQL.Events
{
    /// <summary>
    /// A example of a publish/subscribe payload.  This can be used to pass data into an event and then updated
    /// the view models.
    /// </summary>
    public class ExampleEventPayload
    {
        /// <summary>
        /// Initialised to empty so subscribers reading YourProperty get text rather than null
        /// unless a publisher assigns null.
        /// </summary>
        public string YourProperty
        {
            get;
            set;
        }

        public ExampleEventPayload()
        {
            YourProperty = "";
        }
    }
}
