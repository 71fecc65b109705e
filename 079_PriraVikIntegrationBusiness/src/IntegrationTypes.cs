namespace PriraVik.Integration.Business
{
    /// <summary>
    /// None is the last member, so default(IntegrationTypes) is Batch.
    /// </summary>
    public enum IntegrationTypes
    {
        Batch,
        Integration,
        None,
        // Names that the Link data provider (062) uses; no member of this enum stands for them yet.
        InstanceIntegration = 3,
    }
}
