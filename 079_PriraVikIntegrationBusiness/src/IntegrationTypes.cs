namespace PriraVik.Integration.Business
{
    /// <summary>
    /// None is the last member, so default(IntegrationTypes) is Batch.
    /// </summary>
    public enum IntegrationTypes
    {
        Batch,
        Integration,
        None
    }
}
