namespace PriraVik.Client.Infrastructure.Integration
{
    /// <summary>
    /// A value read from a batch's data source, with the description of its field.
    /// </summary>
    public class BatchImportedValue
    {
        public BatchImportedValue()
        {
            Description = "";
        }

        public string Description { get; set; }
        public object Value { get; set; }
    }
}
