namespace PriraVik.BusinessObjects.Pickup.Models
{
    /// <summary>
    /// The reply an integration hook gets after a pickup call; the same integration reply the other
    /// screens use, under the name the pickup hooks give it.
    /// </summary>
    public class IntegrationReply : PriraVik.Client.Infrastructure.Integration.IntegrationReply
    {
    }
}
