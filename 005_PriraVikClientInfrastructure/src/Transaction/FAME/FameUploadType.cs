namespace PriraVik.Client.Infrastructure.Transaction.FAME
{
    /// <summary>
    /// The HTTP method of a FAME request.
    /// </summary>
    public enum FameUploadType
    {
        GET,
        POST
    }
}
